/*
 * Builds a popup for choosing a time filter: four mutually exclusive radio buttons (anytime,
 * created, modified, visited) and a from/to date range that is shown only when a kind other than
 * anytime is picked. The current kind lives in one field, and the two date controls hold the
 * range. Every radio or date change reports the full (from, to, kind) triple through
 * __xx_xxxx_xx__xxxxxx_. TabStateSnapshot and WindowStateSnapshot copy tab and window state, and
 * the window snapshot turns each source tab into a TabStateSnapshot kept in its own list.
 */
using System;
using System.Collections.Generic;
using Xwt;
using TimeFilterKind = WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.____xx_x______xx_xxx_xx_;

namespace WelreLio._x_x_x_________xx_____x
{
    public partial class ___x_x____x_x__xxx__xx_x : VBox
    {
        private partial class _x_x_x_xx__x___x____xx__ : ___x_x____x_x__xxx__xx_x._xx___xx__xx__x_xx_x___
        {
            public _x_x_x_xx__x___x____xx__(Widget owner, Button anchorButton, DateTime from, DateTime to, TimeFilterKind kind)
                : base(owner, false)
            {
                // The anchor button is stored because the radio handler reads its bounds again
                // after every change.
                ___xxx_xxx_xxx_x_x_xx___ = anchorButton;

                // Each label string is passed through Unscramble and then through
                // _x_x__x_xx_xx__x___x___ before it reaches the radio button.
                var SelectAnytimeRadioButton = new __xxxx_xxxx_xxxx___xxxx_(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("0› ©Á5Ü", "\"LÒ(º"), 0, false));
                var SelectCreatedRadioButton = new __xxxx_xxxx_xxxx___xxxx_(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("[ugqWX\u001Dw.,&04\u0001\u000F", "Ê\u0011õ7i\u008B£"), 0, false));
                var SelectModifiedRadioButton = new __xxxx_xxxx_xxxx___xxxx_(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("2u£q}ðÁÖ¢M³", "r\u0092\t¡Àð%¿ÜÖæ¥"), 0, false));
                var SelectVisitedRadioButton = new __xxxx_xxxx_xxxx___xxxx_(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("¼\u0090\u008Ckyf7eQK[H", "ÉÀþºè"), 0, false));

                // The chained assignment gives Created and Modified the same group object as
                // Visited, and the next line adds Anytime to it, so only one of the four can be
                // active.
                SelectCreatedRadioButton.Group = SelectModifiedRadioButton.Group = SelectVisitedRadioButton.Group;
                SelectAnytimeRadioButton.Group = SelectCreatedRadioButton.Group;

                _x_xx_xx_xx_x__xx__x.PackStart(SelectAnytimeRadioButton);
                var kindBox = new HBox();
                var menuButton = new _______xx__xx_xx____xx_x(Unscramble("U\\urÑZ×Ó", "³ßÖ"), null);
                kindBox.PackStart(SelectCreatedRadioButton);
                kindBox.PackStart(SelectModifiedRadioButton);
                kindBox.PackStart(SelectVisitedRadioButton);
                _x_xx_xx_xx_x__xx__x.PackStart(kindBox);

                var today = DateTime.Today;
                _xxxxx_xx_x___xxx___x_x_ = new _________xxxx_xx__xx__xx()
                {
                    WidthRequest = 75
                };
                // The default range starts one calendar month before today's midnight.
                _xxxxx_xx_x___xxx___x_x_._xx___x____xxx__xxxxx__x = today.AddMonths(-1);

                var rangeBox = new HBox()
                {
                    MarginLeft = 20,
                    MarginRight = 5,
                    MarginBottom = 5
                };
                rangeBox.PackStart(_xxxxx_xx_x___xxx___x_x_);
                rangeBox.PackStart(new __xx_xx___xx_xx__xx___(_xx__xx__x_x_x___x__xxx_._____xx_xxxx_x_x_xxxxxx._x_x__x_xx_xx__x___x___(Unscramble("ßñëÍÛÄ\u0099êª", ""), 0, false)));
                _xxxx__x_xxxxx____xx__x = new _________xxxx_xx__xx__xx()
                {
                    WidthRequest = 75
                };
                // The end defaults to midnight at the start of tomorrow, so all of today falls
                // inside the range.
                _xxxx__x_xxxxx____xx__x._xx___x____xxx__xxxxx__x = today + TimeSpan.FromDays(1);

                rangeBox.PackStart(_xxxx__x_xxxxx____xx__x);
                _x_xx_xx_xx_x__xx__x.PackStart(rangeBox);

                // This is packed after rangeBox joined its parent, so it still sits after the end
                // date and hides along with the range row.
                rangeBox.PackStart(menuButton);
                menuButton._x_xx_xx_xxx____x_x_xx += (sender, e) =>
                {
                    var menu = __xxx___x_x_xxxxxxx_x_x_._x_xxxxxxxxxxxx___x_(menuButton);

                    // On Windows only, the button's flag is set while the menu is open and cleared
                    // by the menu's Closed event.
                    if (_xx__xx__x_x_x___x__xxx_._x_x___x_x_xx_xx_x_xx__x.IsWindows)
                    {
                        menuButton._xxx__x__xx_x_xxxx_xxxx = true;
                        menu.Closed += (closedSender, closedArgs) =>
                        {
                            menuButton._xxx__x__xx_x_xxxx_xxxx = false;
                        };
                    }
                };

                // The radio is set before any change handlers are attached, so the initial
                // selection never triggers the callback.
                switch (kind)
                {
                    case TimeFilterKind.Created:
                        SelectCreatedRadioButton.Active = true;
                        break;
                    case TimeFilterKind.Modified:
                        SelectModifiedRadioButton.Active = true;
                        break;
                    case TimeFilterKind.Visited:
                        SelectVisitedRadioButton.Active = true;
                        break;
                    // None and any unlisted value both fall back to Anytime and hide the range
                    // row.
                    case TimeFilterKind.None:
                    default:
                        SelectAnytimeRadioButton.Active = true;
                        rangeBox.Visible = false;
                        break;
                }
                // The caller's dates are used only for a real kind. With None the one-month
                // default stays, so switching to a kind later shows a sensible range.
                if (kind != TimeFilterKind.None)
                {
                    _xxxxx_xx_x___xxx___x_x_._xx___x____xxx__xxxxx__x = from;
                    _xxxx__x_xxxxx____xx__x._xx___x____xxx__xxxxx__x = to;
                }
                _x_xx__x_x________x_xx = kind;

                // Maps the active radio back to a kind. Any button that is not one of the three
                // kinds counts as None.
                SelectAnytimeRadioButton.Group.ActiveRadioButtonChanged += (sender, e) =>
                {
                    if (SelectAnytimeRadioButton.Group.ActiveRadioButton == SelectCreatedRadioButton)
                    {
                        _x_xx__x_x________x_xx = TimeFilterKind.Created;
                    }
                    else if (SelectAnytimeRadioButton.Group.ActiveRadioButton == SelectModifiedRadioButton)
                    {
                        _x_xx__x_x________x_xx = TimeFilterKind.Modified;
                    }
                    else if (SelectAnytimeRadioButton.Group.ActiveRadioButton == SelectVisitedRadioButton)
                    {
                        _x_xx__x_x________x_xx = TimeFilterKind.Visited;
                    }
                    else
                    {
                        _x_xx__x_x________x_xx = TimeFilterKind.None;
                    }

                    // Anytime reports DateTime.MinValue for both ends instead of the hidden dates.
                    // The other kinds report the dates currently shown.
                    if (SelectAnytimeRadioButton.Group.ActiveRadioButton == SelectAnytimeRadioButton)
                    {
                        rangeBox.Visible = false;

                        __xx_xxxx_xx__xxxxxx_(DateTime.MinValue, DateTime.MinValue, _x_xx__x_x________x_xx);
                    }
                    else
                    {
                        rangeBox.Visible = true;

                        __xx_xxxx_xx__xxxxxx_(_xxxxx_xx_x___xxx___x_x_._xx___x____xxx__xxxxx__x,
                            _xxxx__x_xxxxx____xx__x._xx___x____xxx__xxxxx__x, _x_xx__x_x________x_xx);
                    }

                    // Runs after the range row is shown or hidden, passing the anchor's fresh
                    // bounds and Screen to _x__xxx____x_xxx___xx___ so the changed content gets
                    // laid out against the anchor again.
                    var anchorBounds = _x___xx___xx__x___xxxx__._______x___xx_____x____x(___xxx_xxx_xxx_x_x_xx___);

                    _x__xxx____x_xxx___xx___(anchorBounds, Screen);
                };

                // A change to either date resends both dates together with the current kind, so
                // the receiver always gets a complete triple.
                _xxxxx_xx_x___xxx___x_x_.____xx__xxxx__x___ +=
                    (object sender, _________xxxx_xx__xx__xx._xx___x_x_xxxxx__ e) =>
                    {
                        __xx_xxxx_xx__xxxxxx_(_xxxxx_xx_x___xxx___x_x_._xx___x____xxx__xxxxx__x,
                            _xxxx__x_xxxxx____xx__x._xx___x____xxx__xxxxx__x, _x_xx__x_x________x_xx);
                    };

                _xxxx__x_xxxxx____xx__x.____xx__xxxx__x___ +=
                    (object sender, _________xxxx_xx__xx__xx._xx___x_x_xxxxx__ e) =>
                    {
                        __xx_xxxx_xx__xxxxxx_(_xxxxx_xx_x___xxx___x_x_._xx___x____xxx__xxxxx__x,
                            _xxxx__x_xxxxx____xx__x._xx___x____xxx__xxxxx__x, _x_xx__x_x________x_xx);
                    };
            }

            /// <summary>
            /// Builds a seed from the sum of the first four key characters and XORs each text
            /// character with (seed + 7·index) % 255. For example, with a seed of 300, index 0 uses
            /// 45 and index 1 uses 307 % 255 = 52. Applying the same key twice gives back the
            /// input, and empty text returns an empty string.
            /// </summary>
            private static string Unscramble(string text, string key)
            {
                var seed = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = text.ToCharArray();
                for (var index = 0; index < chars.Length; ++index)
                {
                    chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
                }
                return new string(chars);
            }

            /// <summary>
            /// Yields 0 to 2 rectangles, one for each date control whose __x__x_x_xxx_x_x_xxxx has
            /// a value, start control first.
            /// </summary>
            public override IEnumerable<Rectangle> _x_xx___x__x___xxxx___
            {
                get
                {
                    if (_xxxxx_xx_x___xxx___x_x_.__x__x_x_xxx_x_x_xxxx.HasValue)
                    {
                        yield return _xxxxx_xx_x___xxx___x_x_.__x__x_x_xxx_x_x_xxxx.Value;
                    }
                    if (_xxxx__x_xxxxx____xx__x.__x__x_x_xxx_x_x_xxxx.HasValue)
                    {
                        yield return _xxxx__x_xxxxx____xx__x.__x__x_x_xxx_x_x_xxxx.Value;
                    }
                }
            }

            /// <summary>
            /// Has the same parameter order as the callback calls above: from, to, kind.
            /// </summary>
            public delegate void SelectTime(DateTime from, DateTime to, TimeFilterKind kind);
        }
    }

    /// <summary>
    /// Copies a tab's settings field by field from an existing _xx_x_xx_xx_x_x_____ at construction
    /// time.
    /// </summary>
    public class TabStateSnapshot : _xx_x_xx_xx_x_x_____
    {
        public WelreLio.__x__x_xx____x______x_x_.______x____xx_xx_xx__xxx ViewData;

        public TabStateSnapshot(_xx_x_xx_xx_x_x_____ source)
        {
            IsInboxTab = source.IsInboxTab;
            SelectBrain = source.SelectBrain;
            BrainId = source.BrainId;
            ___x_xxxx___xx___x_x_x__ = source.___x_xxxx___xx___x_x_x__;
            ShowForgottenThoughts = source.ShowForgottenThoughts;
            ShouldHidePrivateThoughts = source.ShouldHidePrivateThoughts;
            MainSplitterState = source.MainSplitterState;
            MainSplitterPosition = source.MainSplitterPosition;
            MainSplitterSwapped = source.MainSplitterSwapped;
            ContentSplitterPosition = source.ContentSplitterPosition;
            MainSplitterIsHorizontal = source.MainSplitterIsHorizontal;
            RightPanelIsOpen = source.RightPanelIsOpen;
            RightPanelSelectedTab = source.RightPanelSelectedTab;
            RightPanelSpitterPosition = source.RightPanelSpitterPosition;
            TimelinePanelIsOpen = source.TimelinePanelIsOpen;
            AttachmentId = source.AttachmentId;
            PlexPersistentUserState = source.PlexPersistentUserState;
            NotesEditorTextZoomRatio = source.NotesEditorTextZoomRatio;
            UserId = source.UserId;
            SelectedThoughtIds = source.SelectedThoughtIds;
            AttachmentsListSplitterIsHorizontal = source.AttachmentsListSplitterIsHorizontal;
            // A zero splitter position is replaced with 250 on the source itself as well as in the
            // copy. For example, 0 becomes 250 in both, while 180 is kept unchanged.
            if (source.AttachmentsListSplitterPosition == 0)
            {
                source.AttachmentsListSplitterPosition = 250;
            }
            AttachmentsListSplitterPosition = source.AttachmentsListSplitterPosition;
        }
    }

    /// <summary>
    /// Holds tabs as TabStateSnapshot objects in TabSnapshots, separate from the inherited tab
    /// list.
    /// </summary>
    public class WindowStateSnapshot : __xx__xx___x_x_x__xxxx_
    {
        /// <summary>
        /// The getter always throws InvalidOperationException and the setter discards its value, so
        /// tab data can only be reached through TabSnapshots.
        /// </summary>
        public override List<_xx_x_xx_xx_x_x_____> _x__x__xxx_____xxxx_x_x
        {
            get
            {
                throw new InvalidOperationException(Unscramble("", "\u0019}ðÂÙ\u009A"));
            }
            set
            {
            }
        }

        public List<TabStateSnapshot> TabSnapshots { get; set; }

        public WindowStateSnapshot(__xx__xx___x_x_x__xxxx_ source)
        {
            _x__xx_xxxxx___x__x_x_xx = source._x__xx_xxxxx___x__x_x_xx;
            ___x_xx_xx_xx_xxx_x_____ = source.___x_xx_xx_xx_xxx_x_____;
            ___xxx__x_____xxx_xx___x = source.___xxx__x_____xxx_xx___x;
            __x_x__xxxxxx_____xxx_xx = source.__x_x__xxxxxx_____xxx_xx;
            // The overridden setter ignores this assignment. Reading the property back would still
            // throw.
            _x__x__xxx_____xxxx_x_x = null;
            _______xx_x___x__x_x____ = source._______xx_x___x__x_x____;
            ____x_x__x_x_xxx_xx = source.____x_x__x_x_xxx_xx;
            _xxx_x_______x___xx_x_ = source._xxx_x_______x___xx_x_;

            TabSnapshots = new List<TabStateSnapshot>();

            // Each source tab is wrapped in its own TabStateSnapshot, in the same order as the
            // source list.
            foreach (var tab in source._x__x__xxx_____xxxx_x_x)
            {
                TabSnapshots.Add(new TabStateSnapshot(tab));
            }
        }

        /// <summary>
        /// Uses the same seed and XOR scheme as the popup's Unscramble: the seed is the sum of the
        /// first four key characters, and each character is XORed with (seed + 7·index) % 255.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; ++index)
            {
                chars[index] = (char)(chars[index] ^ ((seed + (index * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
