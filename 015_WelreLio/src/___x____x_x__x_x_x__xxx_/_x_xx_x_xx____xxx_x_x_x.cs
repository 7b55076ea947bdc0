/*
 * Draws one tab of a tab strip as an Xwt canvas with an icon, a title label and a close button.
 * The tab keeps its content widget in a hidden popup. Button press, mouse move and release
 * handlers let the user click to select, drag to reorder within the strip, tear the tab off into a
 * floating window, or drop that window on a target. The press handler records press offsets and
 * the tab's bounds, and the move and release handlers read them, so every drag starts with a
 * press. The static drag flag is shared by all tabs and suppresses hover highlighting in each of
 * them while any drag runs.
 */
using WelreLio.Design;
namespace WelreLio.___x____x_x__x_x_x__xxx_ {
    using System;
    using WelreLio._xx_xx_x__xx______x____x;
    using WelreLio._xxxx__x__xxx_xx_xx_x_x_;

    using Xwt;
    using Xwt.Drawing;

    public class _x_xx_x_xx____xxx_x_x_x : Canvas, ITitleBarWidget {
        /// <summary>
        /// The tab returns itself, so its own surface is the titlebar area that takes drag input.
        /// </summary>
        public Widget TitlebarWidget => this;

        /// <summary>
        /// Inactive dims the label and icon to half opacity, and only Hovered shows the close
        /// button.
        /// </summary>
        private enum TabState {
            Inactive,
            Active,
            Hovered,
        }

        /// <summary>
        /// Drop-target rectangles and the strip's hit area are grown by this many pixels above and
        /// below when a pointer is hit-tested against them.
        /// </summary>
        const int DropTargetMargin = 30;
        private static double FloatingOffsetX => WelreLio.Common.ClientInfo.IsMacOS ? 1.0d : 0.0d;
        /// <summary>
        /// Like the offsets below, this picks the macOS value first, then the value for the static
        /// flag, then the fallback.
        /// </summary>
        private static double FloatingOffsetY => WelreLio.Common.ClientInfo.IsMacOS ? -10.0d : _xxxxx_____x_xxxx___x._x___x_x_xx__xxxxxxxxxxx ? 0: 24;
        private static double DragOffsetX => WelreLio.Common.ClientInfo.IsMacOS ? 0.0d : _xxxxx_____x_xxxx___x._x___x_x_xx__xxxxxxxxxxx ? -5.0d : 4;
        private static double DragOffsetY => WelreLio.Common.ClientInfo.IsMacOS ? 10.0d : _xxxxx_____x_xxxx___x._x___x_x_xx__xxxxxxxxxxx ? 3.0d : 27;
        private static double SnapOffsetY => WelreLio.Common.ClientInfo.IsMacOS ? 22.0d : _xxxxx_____x_xxxx___x._x___x_x_xx__xxxxxxxxxxx ? 6.0d : 53;
        /// <summary>
        /// Height of the row the icon is centred in, and the height given to the label and close
        /// button in LayoutChildren.
        /// </summary>
        public const int ____xxx__xxx__xxx_x__xx_ = 23;
        const int CloseButtonWidth = 20;
        public const int __xx_x_xx_x_xx_xx__xx__x = 3;
        const int IconMargin = 8;

        __xxx______xxxxxxx__x_x contentPopup;
        ImageView iconView;
        Label titleLabel;
        _xx__xx_____xxxx_ closeButton;

        public __xxx______xxxxxxx__x_x ___xx____x____xxx__x_xx_ => contentPopup;
        readonly Widget contentWidget;
        public Widget __x_xxx___xx___x__x_xx_x => contentWidget;

        private TabState state = TabState.Inactive;
        private string title;
        public string _xxx___xx___x_xxx__x__x_ {
            get => title;
            // On Windows, setting the title re-lays out the children, but only while the tab
            // belongs to a strip.
            set {
                title = value;
                titleLabel.Text = value;
                if (WelreLio.Common.ClientInfo.IsWindows && tabStrip != null) LayoutChildren(tabStrip);
            }
        }

        private _xx_xx_x__xx______x____x.__x____x___x_xxxx_x__x iconKind;
        public WelreLio._xx_xx_x__xx______x____x.__x____x___x_xxxx_x__x _xxxxx_x____x_xxx__x__x {
            // Write-only: storing the kind reloads the icon image at once.
            set {
                iconKind = value;
                UpdateIcon();
            }
        }

        private _xx___x____xx_xx_xx_x__x tabStrip;
        public _xx___x____xx_xx_xx_x__x _____xxxxxxx_xxxxxx_x__ {
            get => tabStrip;
            set => tabStrip = value;
        }

        /// <summary>
        /// Filled on button press with this tab's bounds inside the strip, and copied onto the
        /// detached copy when floating starts.
        /// </summary>
        public Rectangle _x_xx_x_x__xxxxxxxx___xx;
        public Rectangle _xxxx__xxxx_x__x_xx__x__;
        private _x__x_xxx_xxxxxxxxxxx floatingWindow;
        private _x_xx_x_xx____xxx_x_x_x detachedCopy;
        /// <summary>
        /// Static, so one drag anywhere blocks the hover state of all tabs until a button release
        /// clears it.
        /// </summary>
        private static bool isDragging;
        private bool isMouseDown;
        private bool dragStarted;
        /// <summary>
        /// Press point shifted by the sender's platform origin, compared with later move points for
        /// the 4-pixel drag threshold.
        /// </summary>
        private Point pressPosition;
        /// <summary>
        /// Press point relative to the parent window's top-left corner, so a moved window or
        /// floating window stays at the same spot under the cursor.
        /// </summary>
        private Point pressOffsetInWindow;
        /// <summary>
        /// Screen press point minus the tab's origin, used to turn cursor X into the tab's left
        /// edge while reordering and to align the snapped floating window.
        /// </summary>
        private double pressOffsetX;
        private double pressOffsetY;
        private bool isSelected;

        protected override void Dispose(bool disposing) {
            // The popup is owned by this tab and is disposed before the base canvas.
            contentPopup.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Clears this tab's popup first so the content is no longer held there when the new tab's
        /// constructor places it in its own popup. The copy is built with the current strip because
        /// the constructor reads the owner's width and lays out against it. The initializer then
        /// sets the private strip field to null before marking the copy selected, so the selection
        /// step in the selected property skips notifying any strip.
        /// </summary>
        public _x_xx_x_xx____xxx_x_x_x ______xx___xx____x____xx() {
            contentPopup._xxxxxx__x_xx___x_xx___(null);

            return new _x_xx_x_xx____xxx_x_x_x(title, tabStrip, contentWidget, iconKind) {
                tabStrip = null,
                __xxxxxxxx_xx_x_x__x_ = true
            };
        }

        /// <summary>
        /// Picks an image by icon kind, and a kind matching none of the four checks leaves the
        /// current image as it is.
        /// </summary>
        private void UpdateIcon() {
            if (iconKind == _xx_xx_x__xx______x____x.__x____x___x_xxxx_x__x.Notes) {
                iconView.Image = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(DecodeString("·\u0082\u0094ºrfg{2gOBSK)=z\u0012\u000F\u0008\u0017\u0012\r«ÎáûÈÆüÂÜ°¾¡÷²\u0082\u0083\u009A\u0088a%bwG", ".âîãý¥\u000CO_"), true);
                return;
            }
            if (iconKind == _xx_xx_x__xx______x____x.__x____x___x_xxxx_x__x.Attachments) {
                iconView.Image = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(DecodeString("\"\u0015áÉàøÉÉ\u0080ñÙ°¡¥·¯È¤\u0099\u009Adob6]TL]U\u0011=1#+\u0016B \u0003ïëêò³ÔÅÕ", "\u0081»6\u0003ä"), true);
                return;
            }
            if (iconKind == _xx_xx_x__xx______x____x.__x____x___x_xxxx_x__x.Search) {
                iconView.Image = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(DecodeString("+îèÖéÃÀÞ\u0099ú\u00A0¿¸®\u008E\u0098Á¿\u0090dkvi\u000Fj]WT*\u0018&8\u0014\u0012\u001D[0ìéðô±ÖÃÓ", "|\u007F\tz EÅE\u0090\u0098öCx"), true);
                return;
            }
            if (iconKind == _xx_xx_x__xx______x____x.__x____x___x_xxxx_x__x.None) {
                iconView.Image = _x_x_x__xxx__x___x_x_.____x_x__xxx____xxx_xx_x(DecodeString("\t\u000C\u000E0\u000Báîà»ØÆÙÚÌÐ¶ã\u009D¶\u0083\u008E\u0095\u0084ÐD\u007FurLzDVJ0?}\u0018\u0013\t\u0006\u0018]Èâáí\u008E×ÀÒ", "½A:$ëSr"), true);
            }
        }

        /// <summary>
        /// Builds a string by XOR-ing each character with a value taken from the key. The seed is
        /// the sum of the key's first four characters, so keys shorter than four throw. Each
        /// character is XOR-ed with (seed + 7·i) mod 255, because % binds tighter than ^. For
        /// example, with a seed of 100, index 2 uses (100 + 14) % 255 = 114.
        /// </summary>
        private static string DecodeString(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The owner must be non-null, since its width and layout are read at once. Its reference
        /// is also captured by the BoundsChanged handler, so later layouts keep using this owner
        /// even if the field is changed.
        /// </summary>
        public _x_xx_x_xx____xxx_x_x_x(string titleText, _xx___x____xx_xx_xx_x__x owner, Widget content, WelreLio._xx_xx_x__xx______x____x.__x____x___x_xxxx_x__x icon) {
            title = titleText;
            iconKind = icon;
            tabStrip = owner;

            // The image view must exist before UpdateIcon, which assigns its image.
            iconView = new ImageView();
            UpdateIcon();

            titleLabel = new _x_x__xxxx_x_xx_xx_x____(titleText) {
                Ellipsize = EllipsizeMode.End,
                TextColor = _x__xx__xx__xxxx_xx__x_._xx_x_xx____xxxx_____x,
            };

            closeButton = new _xx__xx_____xxxx_(DecodeString("KNHvI# >y\u001A\0\u001F\u0018\u000Eîø¡ßðÅÌ×Êî\u0084¢º¯\u0086¾\u0090\u009A.w`r", "Ê¾t!4Ñ+pö"), ButtonStyle.AlwaysBorderless) {
                CanGetFocus = false
            };
            closeButton._x_xxxx______x_xx___xxxx += OnCloseClicked;
            // The close button starts invisible and appears only in the Hovered state.
            closeButton.Opacity = 0;

            WidthRequest = owner.__x_x_x__xxx____x_xxx__x;

            AddChild(iconView);
            AddChild(titleLabel);
            AddChild(closeButton);

            LayoutChildren(owner);

            // Every size change repeats the layout, because the close button is placed from the
            // tab's current width.
            BoundsChanged += (sender, e) => LayoutChildren(owner);

            // The state already starts as Inactive, so SetState returns at its first check here
            // and changes no opacity.
            SetState(TabState.Inactive);

            contentWidget = content;

            contentPopup = new __xxx______xxxxxxx__x_x(this);
            contentPopup._xxxxxx__x_xx___x_xx___(content);
            // The content is kept in a hidden popup rather than added to the tab canvas.
            contentPopup.Visible = false;

            ButtonPressed += TitlebarWidget_MouseCaptured;
            ButtonReleased += TitlebarWidget_MouseButtonReleased;
            MouseMoved += TitlebarWidget_MouseMoved;
            MouseEntered += __xx__x_xxxx_xxx_____x__;
            MouseExited += _x__x__x_xx_x___xx____;
        }


        /// <summary>
        /// With the 23-pixel row and a 14-pixel icon, the icon sits at x = 8, y = floor(1.5 + 4.5)
        /// = 6. The label starts at 24 and is the owner width minus 37 wide, e.g. 163 for a
        /// 200-pixel owner. The close button starts 23 pixels in from the tab's right edge. A
        /// platform call on this tab runs after all children are placed.
        /// </summary>
        void LayoutChildren(_xx___x____xx_xx_xx_x__x owner) {
            var iconSize = 14.0;
            SetChildBounds(iconView, new Rectangle(8, Math.Floor(1.5 + (____xxx__xxx__xxx_x__xx_ - iconSize) / 2), iconSize, iconSize));

            var labelLeft = 8.0 + iconSize + 2;
            SetChildBounds(titleLabel, new Rectangle(labelLeft, Math.Floor(1.5), owner.__x_x_x__xxx____x_xxx__x - 8 - labelLeft - 5, ____xxx__xxx__xxx_x__xx_));

            SetChildBounds(closeButton, new Rectangle(Bounds.Width - 8 - 15, Math.Floor(1.5), 20, ____xxx__xxx__xxx_x__xx_));

            _xxxxx_____x_xxxx___x.Platform.__xxxxx__xxxxxx__x_x_xxx(this);
        }


        /// <summary>
        /// Makes a detached copy of this tab and puts it in a new floating window. The window is
        /// placed at the parent window's position plus the platform floating offset and given the
        /// parent screen's size.
        /// </summary>
        void StartFloating() {
            detachedCopy = ______xx___xx____x____xx();

            detachedCopy._x_xx_x_x__xxxxxxxx___xx = _x_xx_x_x__xxxxxxxx___xx;
            detachedCopy._xxxx__xxxx_x__x_xx__x__ = tabStrip.___xxxx____x_xxxxxxxxxx.____x__valleren___;

            var windowX = ParentWindow.X + FloatingOffsetX;
            var windowY = ParentWindow.Y + FloatingOffsetY;

            floatingWindow = new _x__x_xxx_xxxxxxxxxxx(detachedCopy, windowX, windowY, ParentWindow.ScreenBounds.Size);

            // When the strip holds only this tab, the source window is hidden instead of changed:
            // by zero opacity on macOS, elsewhere by moving it off the desktop. With more tabs,
            // this tab is passed to the strip's member.
            if (tabStrip.___xxxxxx__xx_xx___xx_ == 1) {
                if (WelreLio.Common.ClientInfo.IsMacOS)
                    ((Widget)tabStrip).ParentWindow.Opacity = 0;
                else {
                    // 1000 pixels left of the leftmost screen, e.g. screens starting at 0 and
                    // −1920 give −2920.
                    double offscreenX = System.Linq.Enumerable.Min(Xwt.Desktop.Screens, screen => screen.Bounds.X) - 1000d;
                    ((Widget)tabStrip).ParentWindow.ScreenBounds = new Rectangle(offscreenX, 0, 0, 0);
                }
            } else
                tabStrip.___xxxx____x_xxxxxxxxxx._x_x__xxx__xx_xxxx_xx_x_(this);

            floatingWindow.Present();
        }

        /// <summary>
        /// Returns early on an unchanged state, so repeated enter or exit events cause no redraw.
        /// </summary>
        void SetState(TabState newState) {
            if (state == newState) return;

            if (newState == TabState.Hovered)
                closeButton.Opacity = 1;
            else
                closeButton.Opacity = 0;

            if (newState == TabState.Inactive) {
                titleLabel.Opacity = 0.5;
                iconView.Opacity = 0.5;
            } else {
                titleLabel.Opacity = 1;
                iconView.Opacity = 1;
            }

            state = newState;

            QueueDraw();
        }

        protected override void OnDraw(Context context, Rectangle dirtyRect) {
            // Redraws the whole tab each time and ignores the dirty rectangle.
            DrawTab(context, Bounds);
        }

        void DrawTab(Context context, Rectangle bounds) {
            double height = bounds.Height;

            var left = 2.5;
            var top = 2.5;
            var width = bounds.Width - 5;

            // Total bottom trim is −5, or −4.5 on macOS when the visible window's screen scale is
            // not 1.
            var bottomAdjust = -3.5;
            if (WelreLio.Common.ClientInfo.IsMacOS && ParentWindow.Visible && ParentWindow.Screen != null) {
                bottomAdjust += ParentWindow.Screen.ScaleFactor == 1 ? -1.5d : -1d;
            } else {
                bottomAdjust += -1.5d;
            }

            context.Save();

            // The outline passes are clipped to the bounds, shortened by the trim plus 2.5, e.g.
            // 30 − 5 + 2.5 = 27.5 for a 30-pixel tab.
            context.Rectangle(left - 2.5, top - 2.5, width + 5, height + bottomAdjust + 2.5);
            context.Clip();

            var selected = isSelected;

            context.SetLineWidth(2);
            // Strokes the outline at offsets −1 and −0.5 in one colour, then at +1 and +0.5 in the
            // other, and selection swaps the two colours.
            context.SetColor(selected ? _x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(_x__xx__xx__xxxx_xx__x_._xx_xx_x__xxxxxxxx___x__, .5) : _x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(_x__xx__xx__xxxx_xx__x_._x_x___x__x___xxx_x____, .35));
            TabPath(context, left, top, width, height - 2, -1);
            context.Stroke();
            TabPath(context, left, top, width, height - 2, -.5);
            context.Stroke();

            context.SetLineWidth(2);
            context.SetColor(selected ? _x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(_x__xx__xx__xxxx_xx__x_._x_x___x__x___xxx_x____, .5) : _x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(_x__xx__xx__xxxx_xx__x_._xx_xx_x__xxxxxxxx___x__, .35));
            TabPath(context, left, top, width, height - 2, 1);
            context.Stroke();
            TabPath(context, left, top, width, height - 2, .5);
            context.Stroke();

            // Thin half-pixel lines at ±0.5 are drawn over the wider strokes.
            context.SetLineWidth(.5);
            context.SetColor(selected ? _x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(_x__xx__xx__xxxx_xx__x_._x_x___x__x___xxx_x____, 1) : _x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(_x__xx__xx__xxxx_xx__x_._x_x___x__x___xxx_x____, 1));
            TabPath(context, left, top, width, height - 2, .5);
            context.Stroke();
            context.SetLineWidth(.5);
            context.SetColor(selected ? _x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(_x__xx__xx__xxxx_xx__x_._xx_xx_x__xxxxxxxx___x__, 1) : _x_x_x_x_x_xxx_xx_____x._x_x_x__x____xxxx_xxxx_x(_x__xx__xx__xxxx_xx__x_._xx_xx_x__xxxxxxxx___x__, 1));
            TabPath(context, left, top, width, height - 2, -.5);
            context.Stroke();

            context.Restore();

            // A selected tab's fill reaches the full bounds height, while an unselected fill stops
            // 4.5 to 5 pixels short.
            if (isSelected) bottomAdjust = 0;

            context.Rectangle(left - 2, top, width + 4, height + bottomAdjust);
            context.Clip();
            TabPath(context, left, top, width, height - 2, 0);
            // TabPath leaves the path open along the bottom, so closing it here lets the fill
            // cover the tab shape.
            context.ClosePath();
            context.SetColor(_x__xx__xx__xxxx_xx__x_._xx__x_x_xx__x_xxxx__xxx);
            context.Fill();
        }

        /// <summary>
        /// Traces an open outline: up the left side, a Bézier corner, across the top, a second
        /// corner and down the right side. The path is inset 2 pixels on each side and shifted
        /// diagonally by the offset. Corner size scales with height, e.g. height 28 gives y2 = 7
        /// and y3 = 3.5.
        /// </summary>
        void TabPath(Context context, double x, double y, double width, double height, double offset) {
            double y2 = height * 0.25;
            double y3 = height * 0.125;
            x += offset;
            y += offset;

            x += 2;
            width -= 4;

            context.MoveTo(x, y + height);
            context.LineTo(x, y + 1 + y2);
            context.CurveTo(x, y + 1 + y3, x + y3, y + 1, x + y2, y + 1);
            context.LineTo(x + width - y2, y + 1);
            context.CurveTo(x + width - y3, y + 1, x + width, y + 1 + y3, x + width, y + 1 + y2);
            context.LineTo(x + width, y + height);
        }

        void OnCloseClicked(object sender, EventArgs e) {
            _x_xx_x_____xxxxx____x_();
        }

        /// <summary>
        /// Does nothing for a tab without a strip; otherwise it passes the tab to the strip's
        /// member and then makes the static call.
        /// </summary>
        public void _x_xx_x_____xxxxx____x_() {
            if (tabStrip != null) {
                tabStrip.___xxxx____x_xxxxxxxxxx.___xxxx_x_x_xxx__xxxx__x(this);
                ___x_x____xxxx_x_xx_____.__xx_x_xxxxxxxx_x__xx__();
            }
        }

        /// <summary>
        /// Ignored while the button is held, so a drag that leaves the tab keeps its look until
        /// release.
        /// </summary>
        public void _x__x__x_xx_x___xx____(object sender, EventArgs e) {
            if (isMouseDown) return;

            SetState(isSelected ? TabState.Active : TabState.Inactive);
        }

        public void TitlebarWidget_MouseCaptured(object sender, ButtonEventArgs e) {
            dragStarted = false;

            // Saved before the branch so the threshold test in the move handler has a start point.
            pressPosition = e.Position;

            var origin = _xxxxx_____x_xxxx___x.Platform._x_xx_x_x_xx_xx_xxx_x((Widget)sender);

            pressPosition.X += origin.X;
            pressPosition.Y += origin.Y;

            // In the menu branch, the tab is marked on the strip's member and the flag is set
            // there until the menu closes. On Windows the menu's Closed event clears it; elsewhere
            // a callback does.
            if (_xx_xxxx_____x____xx_x__._____xx___x_x_xx_xxx_x_(e)) {
                if (tabStrip != null) {
                    tabStrip.___xxxx____x_xxxxxxxxxx._x_xxxx__x_xxxx___xxx = this;
                    tabStrip.___xxxx____x_xxxxxxxxxx.____x___xxxx__x____x_xx = true;
                }

                var menu = __xxx_x__xx_x_x__xx_xx__._x_x___xx__x_____xx_x_();

                if (WelreLio.Common.ClientInfo.IsWindows) {
                    menu.Closed += (menuSender, menuArgs) => tabStrip.___xxxx____x_xxxxxxxxxx.____x___xxxx__x____x_xx = false;
                } else {
                    __xxx_x__xx_x_x__xx_xx__._x_xx_x___x_x__x__xx___(() => tabStrip.___xxxx____x_xxxxxxxxxx.____x___xxxx__x____x_xx = false);
                }
            } else {
                // Marks the press so the move handler acts on later moves.
                isMouseDown = true;

                var screenPoint = ToScreen(e.Position, (Widget)sender);
                var tabOrigin = _xxxxx_____x_xxxx___x.Platform._x_xx_x_x_xx_xx_xxx_x(this);

                pressOffsetInWindow = new Point() {
                    X = screenPoint.X - ParentWindow.ScreenBounds.X,
                    Y = screenPoint.Y - ParentWindow.ScreenBounds.Y,
                };

                pressOffsetX = screenPoint.X - tabOrigin.X;
                pressOffsetY = screenPoint.Y - tabOrigin.Y;

                // Needs a strip: GetChildBounds is called on it without a null check.
                _x_xx_x_x__xxxxxxxx___xx = tabStrip.GetChildBounds(this);

                _xxxxx_____x_xxxx___x.Platform._xx_xx___x__x_xxxxx_x_x_((Widget)sender);

                if (__x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__ != null) __x_xx_x_____xx_x_xxxx_x.___x___x_x__x__x__xxxx__._xx_x____x_x_x_____xx.__x_x___xx_x_xx____xxxxx();
            }
        }

        public void TitlebarWidget_MouseButtonReleased(object sender, ButtonEventArgs e) {
            // A release that started no drag, on an owned tab with no detached copy, counts as a
            // click and is passed to the strip's member.
            if (detachedCopy == null && tabStrip != null && !dragStarted) tabStrip.___xxxx____x_xxxxxxxxxx._x__xx__x____xx___x___(this, true);
            isMouseDown = false;
            isDragging = false;
            // A release outside the tab runs the exit handler, because exit events were ignored
            // while the button was down.
            if (!Bounds.Contains(e.Position)) _x__x__x_xx_x___xx____(sender, e);

            if (floatingWindow != null) {
                bool docked = false;
                Point releasePoint = ToScreen(e.Position, (Widget)sender);

                var targets = __x_xx_x_____xx_x_xxxx_x._xx___x_xx__x________xx();
                foreach (Rectangle targetBounds in targets.Keys) {
                    // Targets are tested with the same 30-pixel vertical margin used while moving,
                    // and every target whose grown bounds hold the release point gets the floating
                    // window and is presented.
                    if (targetBounds.Inflate(0, DropTargetMargin).Contains(releasePoint)) {
                        var target = targets[targetBounds];

                        floatingWindow.__xxx___xx_xxxx_x_xx____(target);
                        target.Present();

                        docked = true;
                    }
                }

                // With no matching target, the floating window gets the other call instead.
                if (!docked) floatingWindow._xxx_xx___xxx_xx_x_xxxxx();

                tabStrip.___xxxx____x_xxxxxxxxxx.__xxxxx____xx______xxx(this, true);

                floatingWindow = null;
            } else {
                // Without a floating window, the release is passed to the strip with null, then
                // the platform call on the sender.
                tabStrip.__xxxx____xxxxxxxxx_xx_(null, true);

                _xxxxx_____x_xxxx___x.Platform.____x_xxxxxx___xx_xx_x_x((Widget)sender);
            }
        }

        Point ToScreen(Point position, Widget widget) {
            Point origin = _xxxxx_____x_xxxx___x.Platform._x_xx_x_x_xx_xx_xxx_x(widget);
            // Converts a point local to the widget into screen space by adding the widget's
            // platform origin.
            return new Point(origin.X + position.X, origin.Y + position.Y);
        }

        /// <summary>
        /// Adds the widget's origin and, for a widget other than this tab, the tab's own origin
        /// too. The result is hit-tested against the strip-sized rectangle in the move handler.
        /// </summary>
        Point ToTabStrip(Point position, Widget widget) {
            Point origin = _xxxxx_____x_xxxx___x.Platform.__x_x__xx_x__xx____xxxx_(widget);
            if (widget != this) {
                Point ownOrigin = _xxxxx_____x_xxxx___x.Platform.__x_x__xx_x__xx____xxxx_(this);
                origin.X += ownOrigin.X;
                origin.Y += ownOrigin.Y;
            }
            return new Point(position.X + origin.X, position.Y + origin.Y);
        }

        /// <summary>
        /// True only for a lone tab in its strip while the static count is exactly 1. A drag then
        /// moves the whole parent window, on macOS only, instead of floating the tab.
        /// </summary>
        private bool MovesWholeWindow => tabStrip != null && tabStrip.___xxxxxx__xx_xx___xx_ == 1 && __x_xx_x_____xx_x_xxxx_x._x__x_x_xxxxxxx__x__xxxx == 1;

        public void TitlebarWidget_MouseMoved(object sender, MouseMovedEventArgs e) {
            if (!isMouseDown) return;

            e.Handled = true;
            // Set on every move while pressed, before the threshold test, so hover effects stop as
            // soon as the pointer moves.
            isDragging = true;

            if (isMouseDown && !dragStarted) {
                var origin = _xxxxx_____x_xxxx___x.Platform._x_xx_x_x_xx_xx_xxx_x((Widget)sender);
                var x = e.Position.X + origin.X;
                var y = e.Position.Y + origin.Y;

                var dx = pressPosition.X - x;
                var dy = pressPosition.Y - y;

                // The drag starts at a 4-pixel distance, e.g. (3, 3) gives 4.24 and starts it,
                // while (3, 2) gives 3.61 and does not. This gate only affects click detection on
                // release, because the reorder and float logic below runs on every move.
                if (Math.Sqrt(dx * dx + dy * dy) >= 4)
                    dragStarted = true;
            }

            var screenPoint = ToScreen(e.Position, (Widget)sender);

            if (MovesWholeWindow) {
                if (WelreLio.Common.ClientInfo.IsMacOS) {
                    var windowX = screenPoint.X - pressOffsetInWindow.X;
                    var windowY = screenPoint.Y - pressOffsetInWindow.Y;

                    ParentWindow.Location = new Point(windowX, windowY);
                }
            } else {
                if (floatingWindow != null) {
                    // The floating window follows the cursor at the press offset plus the platform
                    // drag offset.
                    var floatingX = screenPoint.X - pressOffsetInWindow.X + DragOffsetX;
                    var floatingY = screenPoint.Y - pressOffsetInWindow.Y + DragOffsetY;

                    var targets = __x_xx_x_____xx_x_xxxx_x._xx___x_xx__x________xx();
                    foreach (var targetBounds in targets.Keys) {
                        if (targetBounds.Inflate(0, DropTargetMargin).Contains(screenPoint)) {
                            // Over a target, Y snaps to a fixed height no matter where the cursor
                            // is. For example, the fallback offsets (snap 53, drag 27) with target
                            // top 100, pressOffsetInWindow.Y 15 and pressOffsetY 5 give 100 + 53 −
                            // 42 + 5 = 116.
                            floatingY = targetBounds.Top + SnapOffsetY - (pressOffsetInWindow.Y + DragOffsetY) + pressOffsetY;

                            var target = targets[targetBounds];
                            // The snapped Y is still applied for this target, but neither window
                            // is brought forward.
                            if (target == __x_xx_x_____xx_x_xxxx_x._____xxx__xx_xxxxxxx_xxx) break;

                            target.Present();
                            floatingWindow.Present();

                            break;
                        }
                    }

                    floatingWindow.Location = new Point(floatingX, floatingY);
                } else if (tabStrip != null) {
                    var stripPoint = ToTabStrip(e.Position, (Widget)sender);

                    // The strip's area grown by 30 above and below, e.g. y from −30 to 60 for a
                    // 30-pixel strip.
                    Rectangle stripArea = new Rectangle(0, -DropTargetMargin, tabStrip.Size.Width, tabStrip.Size.Height + (DropTargetMargin * 2));

                    // Reorders using the tab's screen left edge (cursor X minus press offset). A
                    // lone tab never reorders, so it floats even inside the area.
                    if (stripArea.Contains(stripPoint) && tabStrip.___xxxxxx__xx_xx___xx_ > 1) {
                        tabStrip._x_____xxxx______x___xx(this, screenPoint.X - pressOffsetX);
                    } else if (detachedCopy == null)
                    {
                        // Runs once per tab, because the detached copy is kept and later moves
                        // skip this branch.
                        StartFloating();
                    }
                }
            }
        }

        public void __xx__x_xxxx_xxx_____x__(object sender, EventArgs e) {
            // Any tab's active drag stops this tab from showing hover.
            if (isDragging) return;

            SetState(TabState.Hovered);
        }

        public bool __xxxxxxxx_xx_x_x__x_ {
            get => isSelected;
            set {
                isSelected = value;

                // Setting the value also updates the tab's look, but only a true value on an owned
                // tab notifies the strip.
                SetState(isSelected ? TabState.Active : TabState.Inactive);

                if (isSelected && tabStrip != null) tabStrip.__xxxxxx_xx_x_x_xx__x(this);
            }
        }
    }
}
