/*
 * Wraps a caller-supplied content widget in a non-resizable window kept out of the taskbar,
 * optionally adding a bottom bar of buttons, and shows it modally or not. Both show methods return
 * early if _xx_xx_x____xx_xx__xxx() is non-null. Otherwise PrepareToShow builds the layout, runs
 * the overridable placement step (centering by default), then calls _xxxxx__x__xx_xxxx__xxxx. The
 * _isModal flag, set only by the modal path, tells OnClosed and Dispose whether
 * WindowManager._x_x_xx__xxx_x__xx_x_xx must be called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class _xxx_x_x_xx_xxx__x______ : _xx____xx_xx_x_xxx__x___
    {
        private static readonly _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log = _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(DecodeString(
                "", "ôåà|&t"));

        /// <summary>
        /// Set by the modal path; OnClosed and Dispose each clear it after unregistering, so the
        /// second of them does not unregister again.
        /// </summary>
        private bool _isModal;
        private const double MinButtonWidth = 75;
        /// <summary>
        /// What actually becomes base.Content: either _content alone or a VBox holding _content
        /// above the button bar.
        /// </summary>
        private Widget _rootWidget;
        private Widget _content;

        protected string _xx_x__x_x_xxxx__x_;
        protected Button __x__xxx_x__xx__x_x___;

        /// <summary>
        /// Buttons packed into the right-hand group.
        /// </summary>
        protected List<Button> __x___xx___x_xx_xx___xx_ = new List<Button>();
        /// <summary>
        /// Buttons packed into the left-hand group.
        /// </summary>
        protected List<Button> __xx__x_x___xx_xxx_x____ = new List<Button>();

        protected Action _xx_xxxx_xxx_xx_x;
        protected Button we;

        public _xxx_x_x_xx_xxx__x______()
        {
            _x_xxx____x___x__x_____x.WindowManager.___xx__xx_xx_x_xxxx__x__(this);
            ShowInTaskbar = false;
            Resizable = false;

            _x___xxxxxxxx__x_xx___xx = () => Close();
        }

        /// <summary>
        /// Returns null without showing if _xx_xx_x____xx_xx__xxx() is non-null; otherwise returns
        /// whatever _xx_x__x_x_xxxx__x_ holds once the WindowManager call returns.
        /// </summary>
        public string _x_xxxxxxx__xxx__x_xx_(Window owner)
        {
            if (_xx_xx_x____xx_xx__xxx() != null)
            {
                return null;
            }

            PrepareToShow(owner);
            _isModal = true;
            // With no owner the window has nothing to sit behind, so it is put back in the
            // taskbar.
            if (owner == null)
            {
                ShowInTaskbar = true;
            }
            _x_xxx____x___x__x_____x.WindowManager.__xx__x__x___x_x_x_x_x(this, owner);
            return _xx_x__x_x_xxxx__x_;
        }

        public void __xxxx_xx___x_x_xxxxx_x_(Window owner)
        {
            if (_xx_xx_x____xx_xx__xxx() != null)
            {
                return;
            }

            PrepareToShow(owner);
            _isModal = false;
            // Passes the owner's Content widget, not the owner window, or null when there is no
            // owner.
            _x_xxx____x___x__x_____x.WindowManager._xxx___xxxx__xx_x_xx_x(this, owner == null ? null : owner.Content);
        }

        private void PrepareToShow(Window owner)
        {
            // Must run first: the placement step measures the content, and base.Content is only
            // assigned here.
            BuildContent();
            if (_x_xxx____x___x__x_____x.WindowManager.__xx_xx_xxxxxx__x__xxxx_(owner))
            {
                _x_xxx____x___x__x_____x.WindowManager._x_x__x_x__x___xxx__xxxx(owner);
            }
            _x_x_x_xx_xxx_xx_xxxxx(owner);
            _xxxxx__x__xx_xxxx__xxxx();
        }

        private void BuildContent()
        {
            // Only __x__xxx_x__xx__x_x___ or right-hand buttons trigger the bar; left-hand buttons
            // alone are never shown.
            if (__x__xxx_x__xx__x_x___ != null || __x___xx___x_xx_xx___xx_.Count > 0)
            {
                _rootWidget = new VBox();
                Box layout = (Box)(_rootWidget as VBox);
                layout.PackStart(_content, true);
                HBox buttonBar = new HBox
                {
                    ExpandHorizontal = true
                };
                HBox rightButtons = new HBox
                {
                    HorizontalPlacement = WidgetPlacement.End
                };
                rightButtons.Margin = 5;
                HBox leftButtons = new HBox
                {
                    HorizontalPlacement = WidgetPlacement.Start
                };
                leftButtons.Margin = 5;
                buttonBar.PackStart(leftButtons);
                // The expanding empty HBox fills the gap, pushing the left group to the left edge
                // and the right group to the right edge.
                buttonBar.PackStart(new HBox(), true);
                buttonBar.PackStart(rightButtons);
                layout.PackStart(buttonBar);
                // Equal widths apply to the right-hand buttons plus __x__xxx_x__xx__x_x___;
                // left-hand buttons keep their own widths.
                _______xx_x___xx_____x_x(__x___xx___x_xx_xx___xx_.Concat(new List<Button> { __x__xxx_x__xx__x_x___ }));
                // On Windows __x__xxx_x__xx__x_x___ goes before the right-hand buttons; when
                // AppDescription._x_x___xx__x_xxx_____x_ is true it goes after them.
                if (AppDescription.IsWindows)
                    rightButtons.PackStart(__x__xxx_x__xx__x_x___);
                foreach (Button button in __x___xx___x_xx_xx___xx_)
                {
                    rightButtons.PackStart(button);
                }
                if (AppDescription._x_x___xx__x_xxx_____x_)
                    rightButtons.PackStart(__x__xxx_x__xx__x_x___);
                foreach (Button button in __xx__x_x___xx_xxx_x____)
                {
                    leftButtons.PackStart(button);
                }
            }
            else
            {
                _rootWidget = _content;
            }
            base.Content = _rootWidget;
        }

        protected virtual void _x_x_x_xx_xxx_xx_xxxxx(Window owner)
        {
            ______________xxx__xxxxx(owner);
        }

        private static string DecodeString(string value, string key)
        {
            // Needs a key of at least four characters; the seed is their summed code values. Each
            // character is XORed with (seed + 7·index) % 255, so applying it twice with the same
            // key restores the input.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        protected void ______________xxx__xxxxx(Window owner)
        {
            Point center;
            Screen screen;
            if (owner != null)
            {
                center = owner.ScreenBounds.Center;
                screen = owner.Screen;
            }
            else
            {
                center = Desktop.PrimaryScreen.VisibleBounds.Center;
                screen = Desktop.PrimaryScreen;
            }

            Point location = default(Point);
            // Content here is the property below, so the size is measured on _content alone,
            // without the button bar.
            Size preferred = Content.Surface.GetPreferredSize(false);
            // Example: center.X 500, preferred width 300, Width 200 gives X = 500 − 300/2 = 350.
            location.X = center.X - (Math.Max(preferred.Width, Width) / 2);
            location.Y = center.Y - (Math.Max(preferred.Height, Height) / 2);
            Location = location;

            if (owner != null && Visible)
                __xx___xx__xxx_xx_xx_x_(screen);
        }

        /// <summary>
        /// Hides Window.Content: setting it only stores the widget, which reaches the window when
        /// BuildContent runs during a show.
        /// </summary>
        public new Widget Content
        {
            get { return _content; }
            set { _content = value; }
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            if (_isModal)
            {
                _x_xxx____x___x__x_____x.WindowManager._x_x_xx__xxx_x__xx_x_xx(this);
                _isModal = false;
            }
            __x___xx_x__xxxxx___x_x_();
            // Disposing here means a closed instance is not meant to be shown again.
            Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            Log.___x_x_x___xx_x_xxx___x_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(
                DecodeString("ØÊÙÁ×Ì¯£³û\u00A0\u009B\u0091\u009E\u0090BduwMN\n\u0017", "´oé\u008EUy\u001D") + GetType().Name), 158);
            base.Dispose(disposing);
            if (_isModal)
            {
                // Unregistering is marshalled onto the UI thread.
                Application.Invoke(() =>
                {
                    _x_xxx____x___x__x_____x.WindowManager._x_x_xx__xxx_x__xx_x_xx(this);
                }, true);
                _isModal = false;
            }
            __x___xx_x__xxxxx___x_x_();
        }

        /// <summary>
        /// Enumerates widgets twice, so a lazy sequence is evaluated twice.
        /// </summary>
        public static void _______xx_x___xx_____x_x(IEnumerable<Widget> widgets)
        {
            // Example: preferred widths 60 and 90 give every widget 90; widths 40 and 50 give
            // every widget the 75 minimum.
            double width = MinButtonWidth;
            foreach (Widget widget in widgets)
            {
                width = System.Math.Max(widget.Surface.GetPreferredSize(true).Width, width);
            }
            foreach (Widget widget in widgets)
            {
                widget.WidthRequest = width;
            }
        }
    }
}
