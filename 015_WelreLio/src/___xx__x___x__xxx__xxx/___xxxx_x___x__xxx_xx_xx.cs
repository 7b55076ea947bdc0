/*
 * A three-button strip shown over a parent view when windows have unsaved changes. The constructor
 * hands the parent view a copy of the unsaved window ids, and the Disposed handler clears it
 * again. Each button marks the strip handled. Dismiss just disposes it. The other two first check
 * an edit permission for the current application's Id. Open builds, places and shows a new window,
 * then passes the unsaved list to the title-bar state and disposes. Confirm does the same without
 * the new window.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class ___xxxx_x___x__xxx_xx_xx : _xxxx___x___xx__x__xx__x
    {
        private readonly Xwt.Screen _mappedScreen;
        private readonly WelreLio.___x__xx_xxx__x__xx_xx_._x___x__xx_x_xxx_xxxxx_._x__xx_xx_xxx___xx_____ _desktopService;
        private readonly WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx _titleBarState;
        private readonly __x__xxx_xx___x_xx__x___ _parentView;
        private readonly System.Collections.Generic.List<System.Guid> _unsavedWindows;

        private bool _isHandled;

        private Xwt.VBox _layout;
        private Xwt.HBox _buttonRow;
        private _xxx__xxxx__xxxx_xx_xx__ _dismissButton;
        private _xxx__xxxx__xxxx_xx_xx__ _openButton;
        private _xxx__xxxx__xxxx_xx_xx__ _confirmButton;
        private Xwt.Canvas _canvas;

        /// <summary>
        /// Re-evaluated on every read, because it is expression-bodied. It asks the title-bar state
        /// for Edit permission on the Id of the application held in the static member set by the
        /// constructor. The cast throws if that member holds another type.
        /// </summary>
        private bool CanProceed =>
            _titleBarState._xxxxx_xx_x_x__xx_xx___x(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____xxxx_x__xx_xx__xx___.Edit,
                ((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x_x_xxxx__x_______x)_xx_____xx_xxxx_xx__xxx_.___x_x_xx_______xx___xx._xxx_x_xxxxxxxx_xx__x___).Id);

        public override bool _x_x_____xxx__xxx_x_xxxx => false;

        public override bool _x_x_xxxx__xxxxx_x_x__x_ => false;

        /// <summary>
        /// Reports true as soon as any button is clicked, even when the permission check then stops
        /// the action.
        /// </summary>
        public override bool _xxx____xxxxxxx__x___x => _isHandled;

        public ___xxxx_x___x__xxx_xx_xx(
            Screen mappedScreen,
            WelreLio.___x__xx_xxx__x__xx_xx_._x___x__xx_x_xxx_xxxxx_._x__xx_xx_xxx___xx_____ desktopService,
            Widget parentWidget,
            WelreLio.___x__xx_xxx__x__xx_xx_.__xx__xxx__xx__xxx titleBarState,
            List<Guid> unsavedWindowsOpenModal,
            WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x_______xxx__xx_xx application)
            : base(parentWidget)
        {
            _mappedScreen = mappedScreen;
            _desktopService = desktopService;
            // The 'as' cast yields null for any other widget type, and the call two lines below
            // would then throw, so parentWidget must be of this view type.
            _parentView = parentWidget as __x__xxx_xx___x_xx__x___;
            _titleBarState = titleBarState;
            _unsavedWindows = unsavedWindowsOpenModal;
            // Stores the application in a static member, so it is shared with every other reader
            // of that member, including CanProceed.
            _xx_____xx_xxxx_xx__xxx_.___x_x_xx_______xx___xx = application;
            // The HashSet is a separate copy with duplicates removed, so later changes to the
            // stored list do not reach the parent view.
            _parentView.___x__xx_x_xxx_xxxxxxxx_(new System.Collections.Generic.HashSet<System.Guid>(unsavedWindowsOpenModal));

            InitializeMetrics();
            InitializeEventHandlers();
        }

        private void OnDismissClicked(object sender, System.EventArgs e)
        {
            _isHandled = true;
            Dispose();
        }

        private void OnOpenWindowClicked(object sender, System.EventArgs e)
        {
            _isHandled = true;
            // When permission is denied, the strip stays open and nothing is passed to the
            // title-bar state.
            if (!CanProceed)
            {
                return;
            }

            _xxx_x____xxx__x__xx_ newWindow = new _xxx_x____xxx__x__xx_(
                _mappedScreen,
                _desktopService,
                _parentView,
                _titleBarState,
                _xx_____xx_xxxx_xx__xxx_.___x_x_xx_______xx___xx);
            // The new window is configured and placed on the mapped screen before Show, so it
            // first appears in its final position.
            newWindow._xx______x_xx_x___xx__xx(_parentView, _desktopService);
            newWindow.___x_xxx__xx__xx_xxx_x(_mappedScreen);
            newWindow.Show();
            _titleBarState.__x_xx__x___xx__xx_x_xxx(_unsavedWindows);
            // Disposing raises OnDisposed, which clears the id set given to the parent view; this
            // happens after the new window is already shown.
            Dispose();
        }

        private void OnConfirmClicked(object sender, System.EventArgs e)
        {
            _isHandled = true;
            if (!CanProceed)
            {
                return;
            }

            _titleBarState.__x_xx__x___xx__xx_x_xxx(_unsavedWindows);
            Dispose();
        }

        private void OnDisposed(object sender, System.EventArgs e)
        {
            if (_x_xxx____x_x_x_xxxx_xxx.__x_xx_x___x_x_x_xxxx_ is not null)
            {
                // The cast on null selects the overload that takes that parameter type.
                _x_xxx____x_x_x_xxxx_xxx.__x_xx_x___x_x_x_xxxx_.___x_xxx__x_xxx_xxx_xxx((WelreLio.___x__xx_xxx__x__xx_xx_._x___x__xx_x_xxx_xxxxx_.__xxx_xx_x____xxxxx_)null);
            }

            // Undoes the set passed in the constructor, so the parent view stops holding the
            // unsaved ids once the strip is gone.
            _parentView.___x__xx_x_xxx_xxxxxxxx_(null);
        }

        private void InitializeMetrics()
        {
            Width = 350;
            Height = WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac ? 30 : 40;

            _layout = new Xwt.VBox();
            _buttonRow = new Xwt.HBox();

            _buttonRow.Spacing = (double)(WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac ? 40 : 20);
            _buttonRow.HorizontalPlacement = WidgetPlacement.Center;
            _buttonRow.VerticalPlacement = WidgetPlacement.Center;
            _buttonRow.HeightRequest = (double)(WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac ? 30 : 40);

            // The widths fit the 350-unit strip: on Mac 3×80 + 2×40 spacing = 320; elsewhere 3×100
            // + 2×20 = 340.
            double btnWidth = WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac ? 80 : 100;

            _dismissButton = new _xxx__xxxx__xxxx_xx_xx__(
                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                    DecodeText("µ\u0091akar2bCePP3*</%\u000C\u001E\u0012\u000CäøúõÏëÀØÛ\u00AD¹¿\u009D\u0089\u0086\u0082\u009A\u009B*JqzEWZ", "éF\u0082?ÞÏ>'\u000EÌt"), 0, false))
            {
                WidthRequest = btnWidth
            };
            _dismissButton.TooltipText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                DecodeText("+eÌt", "Ãµ²*×ª="), 0, false);
            _dismissButton.Clicked += this.OnDismissClicked;
            _dismissButton.VerticalPlacement = WidgetPlacement.Center;
            _buttonRow.PackStart(_dismissButton);

            _openButton = new _xxx__xxxx__xxxx_xx_xx__(
                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                    DecodeText("\u000E893\t\nZ:ëÝøøëÂÄÇý¤¦ª¤¼\u0090\u0082\u009D\u0097BgaptVFvP!+!2r1\u000F\u0015\u0017", "\u0090x8\t\nN"), 0, false))
            {
                WidthRequest = btnWidth
            };
            _openButton.TooltipText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                DecodeText("Hz{MGH\u0018|-\u001F:6\u0015\0\u0006\u0001;æäôêþÒÄÛÕ\u0081¦¾±·\u0097\u0081·\u0093ce\u007Fp0wIWU\u0015' :)\r\u001B", "&ë³F\u0084"), 0, false);
            _openButton.Clicked += this.OnOpenWindowClicked;
            _openButton.VerticalPlacement = WidgetPlacement.Center;
            _buttonRow.PackStart(_openButton);

            _confirmButton = new _xxx__xxxx__xxxx_xx_xx__(
                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                    DecodeText("", "\u000BÖÚl|Ý"), 0, false))
            {
                WidthRequest = btnWidth
            };
            _confirmButton.TooltipText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(
                DecodeText(")\u001D\u001Aîæ÷¹ßÌøÛÕ´¯§¢\u009A\u0081\u0085\u0097\u008B`|fysgD\\_)5#\u00115\u0002\u0006\u001E\u001FQÂäçøÃÛÔãÑª\u00A0§³\u0091", "\u001A\u00A0ÓÞ{s½\rk"), 0, false);
            _confirmButton.Clicked += this.OnConfirmClicked;
            _confirmButton.VerticalPlacement = WidgetPlacement.Center;
            _buttonRow.PackStart(_confirmButton);

            _layout.PackStart(_buttonRow);

            _canvas = new Xwt.Canvas();
            double yOffset = WelreLio._x_x___xxx_xx___xxx__x_._______x_xx__xx_x.IsMac ? 10 : 19;
            // Places the layout near the vertical middle: on Mac the top is 30/2 − 10 = 5,
            // elsewhere 40/2 − 19 = 1.
            _canvas.AddChild(_layout, new Rectangle(0, Height / 2d - yOffset, Width, Height));

            Content = _canvas;
        }

        private void InitializeEventHandlers()
        {
            Disposed += this.OnDisposed;
        }

        /// <summary>
        /// Moves the window to the converted position of the given view, offset by five units on each axis.
        /// </summary>
        public void __x_x_xxxxxx_xx___x_xx_x(__x__xxx_xx___x_xx__x___ source)
        {
            Xwt.Point loc = _xx_____xx_xxxx_xx__xxx_._xxxxxx_x__xxxx_xx___xx_.GetScreenPosition(
                source._x____xx_xx__x_xx_xx___x);
            double x = loc.X + 5;
            double y = loc.Y + 5;
            Location = new Xwt.Point(x, y);
        }

        /// <summary>
        /// XORs each character of text with a value built from the key's first four characters and
        /// the index. Applying it twice with the same key returns the input.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            // The key must have at least four characters, or indexing throws. Their sum wraps when
            // cast to char.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so each char is XORed with (seed + 7·i) mod 255. For
                // example, with seed 100 and i = 2, the mask is 114.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
