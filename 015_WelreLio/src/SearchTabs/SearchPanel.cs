/*
 * Builds the search panel's time-filter popup. Four radio buttons choose a
 * SearchCriteria.TimeFilter, and a row with two date pickers and a menu button sets the date
 * range. The constructor first sets the controls from its arguments and then attaches the
 * handlers. After that, each radio or date change stores the filter in _x_x_x___x___x_x__x_xx_ and
 * invokes __xxx_xx_x__x__x_x_xxxxx with from, to and the filter. A radio change also shows or
 * hides the range row and places the popup again around the anchor button.
 */
using Xwt;
using WelreLio.Shared;

namespace WelreLio.SearchTabs;

public partial class SearchPanel : VBox
{
    private partial class TimeFilterPopup : PopupPanel
    {
        public delegate void SelectTime(DateTime from, DateTime to, SearchCriteria.TimeFilter filter);

        /// <summary>
        /// Yields the screen bounds of each date picker popup that currently has bounds, the
        /// from-picker first and then the to-picker, so the result holds zero, one or two
        /// rectangles.
        /// </summary>
        public override IEnumerable<Rectangle> ChildPopupBounds
        {
            get
            {
                if (____x___x__xx_x__x____.PopupBounds.HasValue)
                {
                    yield return ____x___x__xx_x__x____.PopupBounds.Value;
                }

                if (_x__x_xxxx__x_xxxxx__xx.PopupBounds.HasValue)
                {
                    yield return _x__x_xxxx__x_xxxxx__xx.PopupBounds.Value;
                }
            }
        }
        /// <summary>
        /// XORs each char with ((sum of the first four key chars) + i*7) % 255, since % binds
        /// tighter than ^. For example, with a key sum of 400, index 2 uses (400 + 14) % 255 = 159.
        /// Running the result through again with the same key gives back the input.
        /// </summary>
        private static string Decrypt(string data, string key)
        {
            char chKey = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chData = data.ToCharArray();
            for (int i = 0; i < chData.Length; i++)
            {
                chData[i] = (char)(chData[i] ^ (chKey + i * 7) % 255);
            }

            return new string(chData);
        }

        #region user derived

        public TimeFilterPopup(Widget parent, Button anchorButton, DateTime from,
            DateTime to, SearchCriteria.TimeFilter timeFilter) :
            base(parent, false)
        {
            // Kept so the radio handler can place the popup again around this button.
            _x_xxx_xx_xx___x__x__xx_ = anchorButton;
            RadioButton anyTimeRadio = new StyledRadioButton(Localization.GetText(Decrypt("Pl`xlQ\u0002rV-", ""), 0, false));
            RadioButton allRadio = new StyledRadioButton(Localization.GetText(Decrypt("ÖîâöÒÓ\u0080øÓ§£·±º\u0082", "à+Ó¤îthø¨Ú"), 0, false));
            RadioButton createdBeforeRadio = new StyledRadioButton(Localization.GetText(Decrypt("7\t\u0003\u0015óü¡ÕïÁÊÆÜ¤", ""), 0, false));
            RadioButton blankRadio = new StyledRadioButton(Localization.GetText(Decrypt("", ""), 0, false));
            RadioButton defaultRadio = anyTimeRadio;
            // All four radios join blankRadio's group, so only one is active at a time and a
            // single group event covers every change.
            RadioButtonGroup group = blankRadio.Group;
            createdBeforeRadio.Group = group;
            allRadio.Group = group;
            defaultRadio.Group = group;
            ContentBox.PackStart(anyTimeRadio);
            var kindRow = new HBox();
            var menuButton = new PopupMenuButton(Decrypt("®jlRe\u007FLB\u001D~$;$\"2\u0014E;\u0014áàëæ²áßÅÌÐ¨¾ú\u009A\u0081\u009D\u0099\u0098\u0090(}z|", ""), null);
            kindRow.PackStart(allRadio);
            kindRow.PackStart(createdBeforeRadio);
            kindRow.PackStart(blankRadio);
            ContentBox.PackStart(kindRow);
            var today = System.DateTime.Today;
            // The from-picker starts one month before today and the to-picker starts tomorrow.
            // These defaults stay only when the incoming filter is CreatedBetween or an unlisted
            // value.
            ____x___x__xx_x__x____ = new DatePicker
            {
                Date = today.AddMonths(-1), WidthRequest = 75d
            };
            var rangeRow = new HBox
            {
                MarginLeft = 20, MarginRight = 5, MarginBottom = 5
            };
            rangeRow.PackStart(____x___x__xx_x__x____);
            rangeRow.PackStart(new StyledLabel(Localization.GetText(Decrypt("", "\\°lNÒ"), 0, false)));
            _x__x_xxxx__x_xxxxx__xx = new DatePicker{ Date = today + System.TimeSpan.FromDays(1), WidthRequest = 75d };
            rangeRow.PackStart(_x__x_xxxx__x_xxxxx__xx);
            ContentBox.PackStart(rangeRow);
            // Packed at the end of the range row, so the menu button hides and shows together with
            // the dates.
            rangeRow.PackStart(menuButton);
            menuButton.MenuRequested += (sender, e) =>
            {
                Menu menu = SearchMenus.ShowFor(menuButton);
                // On macOS only, the button's IsMenuOpen is held true until the menu's Closed
                // event clears it.
                if (Platform.IsMacOS)
                {
                    menuButton.IsMenuOpen = true;
                    menu.Closed += (closedSender, closedArgs) =>
                    {
                        menuButton.IsMenuOpen = false;
                    };
                }
            };
            // The filter is stored before any handler exists, and the handlers below keep it in
            // step with the active radio.
            _x_x_x___x___x_x__x_xx_ = timeFilter;
            // CreatedBetween and any unlisted value select the first radio and hide the range row,
            // while the other three filters each activate their own radio.
            switch (timeFilter)
            {
                case SearchCriteria.TimeFilter.All:
                    allRadio.Active = true;
                    break;
                case SearchCriteria.TimeFilter.CreatedBefore:
                    createdBeforeRadio.Active = true;
                    break;
                case SearchCriteria.TimeFilter.Blank:
                    blankRadio.Active = true;
                    break;
                case SearchCriteria.TimeFilter.CreatedBetween:
                default:
                    anyTimeRadio.Active = true;
                    rangeRow.Visible = false;
                    break;
            }

            // The incoming dates replace the picker defaults only for All, CreatedBefore and
            // Blank.
            if (timeFilter != SearchCriteria.TimeFilter.CreatedBetween)
            {
                ____x___x__xx_x__x____.Date = from;
                _x__x_xxxx__x_xxxxx__xx.Date = to;
            }

            // Attached after the initial Active and Date assignments, so building the popup never
            // invokes __xxx_xx_x__x__x_x_xxxxx.
            anyTimeRadio.Group.ActiveRadioButtonChanged += (sender, e) =>
            {
                if (anyTimeRadio.Group!.ActiveRadioButton == allRadio)
                {
                    _x_x_x___x___x_x__x_xx_ = SearchCriteria.TimeFilter.All;
                }
                else if (anyTimeRadio.Group.ActiveRadioButton == createdBeforeRadio)
                {
                    _x_x_x___x___x_x__x_xx_ = SearchCriteria.TimeFilter.CreatedBefore;
                }
                else if (anyTimeRadio.Group.ActiveRadioButton == blankRadio)
                {
                    _x_x_x___x___x_x__x_xx_ = SearchCriteria.TimeFilter.Blank;
                }
                else
                {
                    _x_x_x___x___x_x__x_xx_ = SearchCriteria.TimeFilter.CreatedBetween;
                }

                // Choosing the first radio reports DateTime.MinValue for both dates, and any other
                // choice reports the pickers' current dates.
                if (anyTimeRadio.Group.ActiveRadioButton == anyTimeRadio)
                {
                    rangeRow.Visible = false;
                    __xxx_xx_x__x__x_x_xxxxx(DateTime.MinValue, DateTime.MinValue, _x_x_x___x___x_x__x_xx_);
                }
                else
                {
                    rangeRow.Visible = true;
                    __xxx_xx_x__x__x_x_xxxxx(____x___x__xx_x__x____.Date, _x__x_xxxx__x_xxxxx__xx.Date, _x_x_x___x___x_x__x_xx_);
                }

                // Showing or hiding the range row may change the popup's size, so the popup is
                // positioned again around the anchor's screen bounds.
                var anchorBounds = WidgetBounds.GetScreenBounds(_x_xxx_xx_xx___x__x__xx_);
                PopupAround(anchorBounds, ((WindowFrame) this).Screen);
            };
            // A change in either picker reports both current dates with the stored filter, even
            // while the range row is hidden.
            ____x___x__xx_x__x____.DateChanged += (sender,
                e) =>
            {
                __xxx_xx_x__x__x_x_xxxxx(____x___x__xx_x__x____.Date, _x__x_xxxx__x_xxxxx__xx.Date, _x_x_x___x___x_x__x_xx_);
            };
            _x__x_xxxx__x_xxxxx__xx.DateChanged += (sender,
                e) =>
            {
                __xxx_xx_x__x__x_x_xxxxx(____x___x__xx_x__x____.Date, _x__x_xxxx__x_xxxxx__xx.Date, _x_x_x___x___x_x__x_xx_);
            };
        }
        #endregion
    }
}
