/*
 * Base window for dialogs that the caller shows modally through RunModal or non-modally through
 * Present. Both share PrepareToShow, which builds the layout, lets WindowManager act on the
 * parent, positions the window and then calls a further setup method, in that order. Subclasses
 * set Content and can fill the button lists. BuildLayout then wraps that content with a
 * platform-ordered button row, or uses it directly when there are no buttons. Closing undoes the
 * modal state once, and the isModal flag keeps OnClosed and Dispose from repeating it.
 */
using System;
using System.Linq;
using Xwt;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public class DialogWindow : _x___xx__xx_xx____x___x
    {
        /// <summary>
        /// Lower bound, in pixels, that EqualizeWidths applies even when every button prefers a
        /// narrower width.
        /// </summary>
        const double MinButtonWidth = 75;

        /// <summary>
        /// Set only by RunModal and cleared by whichever of OnClosed or Dispose handles it first,
        /// so WindowManager is told about the modal close once.
        /// </summary>
        bool isModal;
        Widget rootWidget;
        /// <summary>
        /// The widget subclasses assign through Content. When there are no buttons it also becomes
        /// the window's actual root.
        /// </summary>
        Widget contentWidget;

        protected string result;
        protected Button cancelButton;
        protected Action dialogAction;
        protected Button okButton;

        protected System.Collections.Generic.List<Button> buttons = new System.Collections.Generic.List<Button>();
        protected System.Collections.Generic.List<Button> leftButtons = new System.Collections.Generic.List<Button>();

        /// <summary>
        /// The window is hidden from the taskbar and not resizable by default, and RunModal turns
        /// the taskbar entry back on when there is no parent.
        /// </summary>
        public DialogWindow()
        {
            ___x__x___xxx__xxxx_____.WindowManager._x_____xx_x_____x_x_x_xx(this);
            ShowInTaskbar = false;
            Resizable = false;

            _xxx_x_x_x_x_x_xxx_x__xx = () => Close();
        }

        /// <summary>
        /// Returns null without showing anything when the check returns non-null. Otherwise it
        /// returns whatever result holds once the WindowManager call returns.
        /// </summary>
        public string RunModal(Window parent)
        {
            if (__xxxx___xx__xxx___xxx_x() != null)
                return null;

            PrepareToShow(parent);

            isModal = true;

            if (parent == null)
                ShowInTaskbar = true;

            ___x__x___xxx__xxxx_____.WindowManager.__x__xx__x__x_xx____x__x(this, parent);

            return result;
        }

        public void Present(Window parent)
        {
            if (__xxxx___xx__xxx___xxx_x() != null)
                return;

            PrepareToShow(parent);

            isModal = false;

            // The parent's own Window content widget, or null, is passed rather than the parent
            // window itself.
            ___x__x___xxx__xxxx_____.WindowManager._x__x_x__x__x_xx_x_xx_x(this, (parent == null) ? null : parent.Content);
        }

        void PrepareToShow(Window parent)
        {
            // The layout must exist before PositionWindow, because centering measures the
            // content's preferred size.
            BuildLayout();

            if (___x__x___xxx__xxxx_____.WindowManager._xxxxx_x___xx__x__xxxx_x(parent))
                ___x__x___xxx__xxxx_____.WindowManager._xx____xxxxx_x_xx__x_xx(parent);

            PositionWindow(parent);

            _x___x__x_xxxx____xxxx__();
        }

        void BuildLayout()
        {
            // Only cancelButton or the right-hand buttons trigger the button row. leftButtons on
            // their own are never packed.
            if (cancelButton != null || buttons.Count > 0)
            {
                rootWidget = new VBox();

                Box rootBox = rootWidget as VBox;

                rootBox.PackStart(contentWidget, true);

                var buttonRow = new HBox
                {
                    ExpandHorizontal = true
                };

                var rightButtonBox = new HBox
                {
                    HorizontalPlacement = WidgetPlacement.End,
                    Margin = new WidgetSpacing(5)
                };

                var leftButtonBox = new HBox
                {
                    HorizontalPlacement = WidgetPlacement.Start,
                    Margin = new WidgetSpacing(5)
                };

                buttonRow.PackStart(leftButtonBox);
                // The expanding empty box pushes the left group to the start and the right group
                // to the end.
                buttonRow.PackStart(new HBox(), true);
                buttonRow.PackStart(rightButtonBox);

                rootBox.PackStart(buttonRow);

                EqualizeWidths(buttons.Concat(new System.Collections.Generic.List<Button> { cancelButton }));

                // Cancel is packed before the action buttons on Windows and after them on Mac. On
                // any other platform it is not packed at all.
                if (WelreLio.Platform.IsWindows)
                    rightButtonBox.PackStart(cancelButton);

                foreach (var button in buttons)
                    rightButtonBox.PackStart(button);

                if (WelreLio.Platform.IsMac)
                    rightButtonBox.PackStart(cancelButton);

                foreach (var leftButton in leftButtons)
                    leftButtonBox.PackStart(leftButton);
            }

            else
                rootWidget = contentWidget;

            // base.Content is needed because the Content property below hides the window's own
            // content and only stores contentWidget.
            base.Content = rootWidget;
        }


        protected virtual void PositionWindow(Window parent)
        {
            CenterOnParent(parent);
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, and each character is XORed with
        /// (seed + 7 × index) % 255. For example, a seed of 10 at index 2 gives a mask of 24.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = encoded.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
                chars[index] = (char)(chars[index] ^ ((seed + index * 7) % 255));

            return new string(chars);
        }

        /// <summary>
        /// Window position = centre − max(preferred, current size) / 2. With centre X 500,
        /// preferred width 300 and Width 400, X becomes 500 − 200 = 300. Without a parent, the
        /// primary screen's visible area is used.
        /// </summary>
        protected void CenterOnParent(Window parent)
        {
            Point center;
            Screen screen;

            if (parent != null)
            {
                center = parent.ScreenBounds.Center;
                screen = parent.Screen;
            }

            else
            {
                center = global::Xwt.Desktop.PrimaryScreen.VisibleBounds.Center;
                screen = global::Xwt.Desktop.PrimaryScreen;
            }

            var location = new Point();

            // This measures contentWidget through the hiding property, not the root that includes
            // the button row.
            var preferredSize = Content.Surface.GetPreferredSize();

            location.X = center.X - Math.Max(preferredSize.Width, Width) / 2;
            location.Y = center.Y - Math.Max(preferredSize.Height, Height) / 2;

            Location = location;

            if (parent != null && Visible)
                _xx_xxx_xx__x_xxxxxxx_x(screen);
        }

        public Widget Content
        {
            get { return contentWidget; }
            set { contentWidget = value; }
        }

        /// <summary>
        /// After the modal cleanup, isModal is false, so the later Dispose call skips the second
        /// WindowManager notification.
        /// </summary>
        protected override void OnClosed()
        {
            base.OnClosed();

            if (isModal)
            {
                ___x__x___xxx__xxxx_____.WindowManager.__xxxx___xxx_x__xxxx__x(this);
                isModal = false;
            }

            _xxxx_x_xx_x_x___x_();

            Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            Logger._x_xxx_xx__xxx______x__(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(DecodeString("\u00124\u0017\u001B\u001D\néééµÞÑËØÖû¯¬¸´\u0085ÓÐ", "\u0017CW¤é") + GetType().Name, Array.Empty<object>()), 167);
            base.Dispose(disposing);

            if (isModal)
            {
                // The notification is marshalled to the UI thread, since Dispose may run outside
                // it.
                Application.Invoke(() => ___x__x___xxx__xxxx_____.WindowManager.__xxxx___xxx_x__xxxx__x(this), true);
                isModal = false;
            }

            _xxxx_x_xx_x_x___x_();
        }

        /// <summary>
        /// The widgets are enumerated twice, so a lazy sequence is evaluated twice. Preferred
        /// widths of 60 and 90 give every widget 90, and widths all below 75 give each 75.
        /// </summary>
        public static void EqualizeWidths(System.Collections.Generic.IEnumerable<Widget> widgets)
        {
            double width = MinButtonWidth;

            foreach (var widget in widgets)
                width = Math.Max(widget.Surface.GetPreferredSize(true).Width, width);

            foreach (var widget in widgets)
                widget.WidthRequest = width;
        }

        static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger Logger = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(DecodeString("Ì÷ÃïÆÚ«§þ\u0093»\u0096\u0087\u0087\u0095r'Re\u007FLBwS $ 1", "Ù¤9àZ\u0088\u001CN"));
    }
}
