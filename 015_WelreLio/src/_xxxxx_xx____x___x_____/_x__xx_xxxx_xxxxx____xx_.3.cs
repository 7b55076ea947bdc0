/*
 * Builds the pop-up panel for choosing a time range and defines two settings types. The panel
 * offers four radio options: today, one week ahead, one month ahead and a custom range. Any choice
 * other than today shows a row with two date pickers. Every radio change and every date edit
 * reports the from date, the to date and the current range through one call, and radio changes
 * also re-anchor the pop-up to the button. The two settings classes are copy constructors: the
 * second turns each tab state of its source into an instance of the first.
 */
using System;
using System.Collections.Generic;

using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class _x__xx_xxxx_xxxxx____xx_ : Xwt.VBox
    {
        private partial class _xxx__x____x_xxxx____x : _x__xx_xxxx_xxxxx____xx_.___xx_xxx____x_x_xx
        {
            /// <summary>
            /// Callback signature carrying a from date, a to date and a range value, in the same
            /// order as the report calls in the constructor.
            /// </summary>
            public delegate void SelectTime(
                DateTime fromDate,
                DateTime toDate,
                WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x timeRange);

            /// <summary>
            /// Widgets are built and packed first and the initial selection is applied next; the
            /// change handlers are attached only after that, so the initial selection does not
            /// trigger a report.
            /// </summary>
            public _xxx__x____x_xxxx____x(
                Xwt.Widget parent,
                Xwt.Button anchorButton,
                DateTime fromDate,
                DateTime toDate,
                WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x timeRange
                ) : base(parent, false)
            {
                // Kept so that the radio-change handler can compute a fresh anchor from this
                // button each time the selection changes.
                ___x_xx__xx_xxxx__xxx = anchorButton;

                // Each option label comes from GetText, called with 0 and false, on text that is
                // either decoded or passed as a literal.
                var selectTodayRadioButton = new _xx___x_xx_____xxx__xx(
                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                        DecodeString("ÞöêÎÚÛ\u0098ü¨§", "¾·Ö?Dò"), 0, false));
                var selectOneWeekAheadRadio = new _xx___x_xx_____xxx__xx(
                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                        "", 0, false));
                var selectOneMonthAheadRadio = new _xx___x_xx_____xxx__xx(
                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                        DecodeString("\u0093\u00AD¿¹¯\u0090Å±\u008Bdi{sy", ""), 0, false));
                var selectCustomDateRangeRadio = new _xx___x_xx_____xxx__xx(
                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                        "", 0, false));

                var optionsRadios = new RadioButton[]
                {
                    selectTodayRadioButton,
                    selectOneWeekAheadRadio,
                    selectOneMonthAheadRadio,
                    selectCustomDateRangeRadio
                };

                // The chained assignment first sets the week and month radios to the custom
                // radio's group and then assigns that same group to the current item. After the
                // loop all four radios share one group, so only one of them can be active at a
                // time.
                foreach (var it in optionsRadios)
                    it.Group = selectOneWeekAheadRadio.Group =
                        selectOneMonthAheadRadio.Group =
                        selectCustomDateRangeRadio.Group;

                // Today sits alone on the first row; the three forward-looking options share the
                // horizontal box on the second row.
                _xx_x_x__x____xxx_xx_x.PackStart(selectTodayRadioButton);

                var selectAheadRadioButtonsHBox = new HBox();
                var chooseDateRangeButton = new ____x__x_xxxx____xx_xx__(
                    DecodeString("\u0095\u00A0ª\u0094¯\u0085\u0082\u009C×Em|}iK[\u001Cp-&)0/M(\u0004\u000C\u000BéãçµãÊÄÞÑ«â£´\u0086", "mAÔ>;\u0085¡+"),
                    (string)null);
                selectAheadRadioButtonsHBox.PackStart(selectOneWeekAheadRadio);
                selectAheadRadioButtonsHBox.PackStart(selectOneMonthAheadRadio);
                selectAheadRadioButtonsHBox.PackStart(selectCustomDateRangeRadio);
                _xx_x_x__x____xxx_xx_x.PackStart(selectAheadRadioButtonsHBox);

                // Taken once so that both default dates use the same day.
                var today = DateTime.Today;

                // Default start date is one month before today. It is kept only when the incoming
                // range is Today.
                __xxx_x_x__x_xx_x__xxx__ = new ____xxxx__xx____x_x_()
                {
                    WidthRequest = 75,
                    __xx__xxxx_xxxxx__x_x = today.AddMonths(-1)
                };

                var dateRangeBox = new Xwt.HBox()
                {
                    MarginLeft = 20,
                    MarginRight = 5,
                    MarginBottom = 5
                };
                dateRangeBox.PackStart(__xxx_x_x__x_xx_x__xxx__);
                dateRangeBox.PackStart(new _xxxx__xxx_xx_____xxx_(
                    WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(
                        DecodeString("ãÝÏ©¿\u00A0õ¶\u0086", "cSr\u0088_2´\u0083¨Ò"), 0, false)));

                // Default end date is the day after today, made by adding one whole day to
                // midnight today.
                __x_____xxxx_xxxx__x_x_x = new ____xxxx__xx____x_x_()
                {
                    WidthRequest = 75,
                    __xx__xxxx_xxxxx__x_x = today + TimeSpan.FromDays(1)
                };
                dateRangeBox.PackStart(__x_____xxxx_xxxx__x_x_x);
                _xx_x_x__x____xxx_xx_x.PackStart(dateRangeBox);

                // Added after the row is already packed into the parent, so the button appears at
                // the right end of the date row, after the second picker.
                dateRangeBox.PackStart(chooseDateRangeButton);

                // Each click builds a contextual menu for this button through AppController. On
                // Windows a flag on the button is set while the menu exists and is cleared in the
                // menu's Closed handler.
                chooseDateRangeButton.____xx______xxxx_xx_ += (sender, e) =>
                {
                    var contextualMenu = AppController.__x__x___xx_xx__x__xx__(chooseDateRangeButton);

                    if (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows)
                    {
                        chooseDateRangeButton.__x__x__x___x_xx_x_xx_x = true;
                        contextualMenu.Closed += (closedSender, closedArgs) =>
                        {
                            chooseDateRangeButton.__x__x__x___x_xx_x_xx_x = false;
                        };
                    }
                };

                // Any value not listed, including Today, falls to the default branch. There Today
                // is selected and the date row is hidden, since fixed ranges that start today have
                // no visible dates.
                switch (timeRange)
                {
                    case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.OneMonthAhead:
                        selectOneMonthAheadRadio.Active = true;
                        break;
                    case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.Custom:
                        selectCustomDateRangeRadio.Active = true;
                        break;
                    case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.OneWeekAhead:
                        selectOneWeekAheadRadio.Active = true;
                        break;
                    case WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.Today:
                    default:
                        selectTodayRadioButton.Active = true;
                        dateRangeBox.Visible = false;
                        break;
                }

                // For every range except Today, including unknown values, the caller's dates
                // replace the defaults in both pickers.
                if (timeRange != WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.Today)
                {
                    __xxx_x_x__x_xx_x__xxx__.__xx__xxxx_xxxxx__x_x = fromDate;
                    __x_____xxxx_xxxx__x_x_x.__xx__xxxx_xxxxx__x_x = toDate;
                }

                _x_xx__x__xxx__x__x_x_xx = timeRange;
                // The handler is attached through the Today radio's group, which all four radios
                // share, so it runs on every change of the active radio. The new range is chosen
                // by comparing the active radio with each option, and Today is the fallback.
                selectTodayRadioButton.Group.ActiveRadioButtonChanged += (sender, e) =>
                {
                    if (selectTodayRadioButton.Group.ActiveRadioButton == selectOneWeekAheadRadio)
                    {
                        _x_xx__x__xxx__x__x_x_xx =
                            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.OneWeekAhead;
                    }
                    else if (selectTodayRadioButton.Group.ActiveRadioButton ==
                        selectOneMonthAheadRadio)
                    {
                        _x_xx__x__xxx__x__x_x_xx =
                            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.OneMonthAhead;
                    }
                    else if (selectTodayRadioButton.Group.ActiveRadioButton ==
                        selectCustomDateRangeRadio)
                    {
                        _x_xx__x__xxx__x__x_x_xx =
                            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.Custom;
                    }
                    else
                    {
                        _x_xx__x__xxx__x__x_x_xx =
                            WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx___x__xx_x_x___x_x.Today;
                    }

                    // Today reports DateTime.MinValue for both dates and hides the pickers. Every
                    // other option shows the pickers and reports their current values. For
                    // example, choosing one week ahead with the default pickers reports one month
                    // back to tomorrow, together with the OneWeekAhead range.
                    if (selectTodayRadioButton.Group.ActiveRadioButton == selectTodayRadioButton)
                    {
                        dateRangeBox.Visible = false;
                        __x__x_xx_x___x_xxxx_(
                            DateTime.MinValue, DateTime.MinValue,
                            _x_xx__x__xxx__x__x_x_xx);
                    }
                    else
                    {
                        dateRangeBox.Visible = true;
                        __x__x_xx_x___x_xxxx_(
                            __xxx_x_x__x_xx_x__xxx__.__xx__xxxx_xxxxx__x_x,
                            __x_____xxxx_xxxx__x_x_x.__xx__xxxx_xxxxx__x_x,
                            _x_xx__x__xxx__x__x_x_xx);
                    }

                    // The anchor is recomputed from the stored button on each change and passed
                    // with Screen to the base method.
                    var anchor = __x_x___xx_xxx_xxx_xx___.__x_xx_x____x__x(___x_xx__xx_xxxx__xxx);
                    _xx___xx____x__x_xxxxxxx(anchor, Screen);
                };

                // Editing either picker reports both current dates with the range most recently
                // stored by the radio handler.
                __xxx_x_x__x_xx_x__xxx__.___x__x___xx____x_xx_xx_ += (sender, e) =>
                {
                    __x__x_xx_x___x_xxxx_(
                        __xxx_x_x__x_xx_x__xxx__.__xx__xxxx_xxxxx__x_x,
                        __x_____xxxx_xxxx__x_x_x.__xx__xxxx_xxxxx__x_x,
                        _x_xx__x__xxx__x__x_x_xx);
                };

                __x_____xxxx_xxxx__x_x_x.___x__x___xx____x_xx_xx_ += (sender, e) =>
                {
                    __x__x_xx_x___x_xxxx_(
                        __xxx_x_x__x_xx_x__xxx__.__xx__xxxx_xxxxx__x_x,
                        __x_____xxxx_xxxx__x_x_x.__xx__xxxx_xxxxx__x_x,
                        _x_xx__x__xxx__x__x_x_xx);
                };
            }

            /// <summary>
            /// The rectangles to preserve when 'move to fit' is performed.
            /// </summary>
            public override IEnumerable<Xwt.Rectangle> _______x_xx_xx_xxx_xxx
            {
                // Yields the rectangle of each picker that currently has one, so the sequence
                // holds zero, one or two items, from picker first.
                get
                {
                    if (__xxx_x_x__x_xx_x__xxx__.____x__x___x__x_x_xxx_x_.HasValue)
                        yield return __xxx_x_x__x_xx_x__xxx__.____x__x___x__x_x_xxx_x_.Value;
                    if (__x_____xxxx_xxxx__x_x_x.____x__x___x__x_x_xxx_x_.HasValue)
                        yield return __x_____xxxx_xxxx__x_x_x.____x__x___x__x_x_xxx_x_.Value;
                }
            }

            /// <summary>
            /// Reads key[0] to key[3], so the key needs at least four characters. Their sum, cast
            /// to char, wraps modulo 65536 and forms the seed. Because % binds tighter than ^, each
            /// char is XORed with (seed + 7i) % 255. For example, with a seed of 100 the char at
            /// index 2 is XORed with 114. Applying the same key again restores the input.
            /// </summary>
            private static string DecodeString(string encoded, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = encoded.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                return new string(chars);
            }
        }
    }

    /// <summary>
    /// Settings for one tab, copied field by field from a base instance, plus a public
    /// OpenBrainInfo field that the constructor leaves unset.
    /// </summary>
    public class __x_xx_xx____x_xx_x__ : ______x___x_xx__x__xxxx
    {
        public WelreLio.___xxxx____x___x___xx_x_.OpenBrainInfo __xx__xx_xx_xx_xx_xx_x;

        public __x_xx_xx____x_xx_x__(______x___x_xx__x__xxxx source)
        {
            IsInboxTab = source.IsInboxTab;
            SelectBrain = source.SelectBrain;
            BrainId = source.BrainId;
            _x_x__x_xxx__xx__xxxxx__ =
                source._x_x__x_xxx__xx__xxxxx__;
            ShowForgottenThoughts = source.ShowForgottenThoughts;
            ShouldHidePrivateThoughts = source.ShouldHidePrivateThoughts;
            MainSplitterState = source.MainSplitterState;
            MainSplitterPosition = source.MainSplitterPosition;
            MainSplitterSwapped = source.MainSplitterSwapped;
            ContentSplitterPosition = source.ContentSplitterPosition;
            MainSplitterIsHorizontal = source.MainSplitterIsHorizontal;
            RightPanelIsOpen = source.RightPanelIsOpen;
            RightPanelSelectedTab = source.RightPanelSelectedTab;
            RightPanelSpitterPosition =
                source.RightPanelSpitterPosition;
            TimelinePanelIsOpen = source.TimelinePanelIsOpen;
            AttachmentId = source.AttachmentId;
            PlexPersistentUserState =
                source.PlexPersistentUserState;
            NotesEditorTextZoomRatio =
                source.NotesEditorTextZoomRatio;
            UserId = source.UserId;
            SelectedThoughtIds = source.SelectedThoughtIds;
            AttachmentsListSplitterIsHorizontal =
                source.AttachmentsListSplitterIsHorizontal;
            // A zero splitter position is replaced by 250. The replacement is written into the
            // source object as well as into this copy, so the caller's instance changes too.
            if (source.AttachmentsListSplitterPosition == 0)
            {
                source.AttachmentsListSplitterPosition = 250;
            }
            AttachmentsListSplitterPosition =
                source.AttachmentsListSplitterPosition;
        }
    }

    /// <summary>
    /// Settings container that keeps its tab states in its own typed list instead of the inherited
    /// list property.
    /// </summary>
    public class _xx_x_x___xxxx_x_xx__x_x : _x_x_____xx_xxxx_x_x_x
    {
        /// <summary>
        /// Reading this override always throws InvalidOperationException with a message built by
        /// DecodeString, and the setter discards any value. Code holding this type must therefore
        /// use the typed list instead.
        /// </summary>
        public override List<______x___x_xx__x__xxxx> ___x_xxxxxx_x___xxx__xxx
        {
            get => throw new InvalidOperationException(DecodeString(
                "¬ae]a}WOB\u0018^4(t5\r\u001DP\u0016\u000EõàúùÀÊÃÓ\u009D°¤ò\u008F\u0081\u008B\u0087\u0091«mevvWtZTH&d", "¥$\u0082¬p"));
            set {}
        }

        /// <summary>
        /// Filled only by the constructor, with one entry per tab state of the source, in source
        /// order.
        /// </summary>
        public List<__x_xx_xx____x_xx_x__> _xx___x__xx__x___x_xx_x_ { get; set; }

        public _xx_x_x___xxxx_x_xx__x_x(
            _x_x_____xx_xxxx_x_x_x source)
        {
            __x_x_xx_x__x___x_xx__ =
                source.__x_x_xx_x__x___x_xx__;
            __x_xxx__xxxxx____x_x___ =
                source.__x_xxx__xxxxx____x_x___;
            _x___x_______xxxxxx____x =
                source._x___x_______xxxxxx____x;
            __x_______xxxxxx_x__x_ =
                source.__x_______xxxxxx_x__x_;
            ___x_xxxxxx_x___xxx__xxx = null;
            __xxxx____x_x_xx_xx_xx__ =
                source.__xxxx____x_x_xx_xx_xx__;
            ___x__x__x__xxx_x_xxx___ =
                source.___x__x__x__xxx_x_xxx___;
            _xxxxxxx___xx_x_x__x_x__ =
                source._xxxxxxx___xx_x_x__x_x__;

            // Reads the source's tab-state list, so passing an instance of this class as the
            // source throws from the overridden getter. Each entry is wrapped through the tab copy
            // constructor, which may also change a zero splitter position inside the source entry.
            _xx___x__xx__x___x_xx_x_ = new List<__x_xx_xx____x_xx_x__>();
            foreach (var tabState in
                source.___x_xxxxxx_x___xxx__xxx
                )
            {
                _xx___x__xx__x___x_xx_x_.Add(
                    new __x_xx_xx____x_xx_x__(tabState));
            }
        }

        /// <summary>
        /// Same XOR scheme as the panel's decoder: the seed is the sum of the first four key
        /// characters, and each char is XORed with (seed + 7i) % 255. It is used here only to build
        /// the getter's exception message.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
