using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______ 
{
    public class MenuPopup : __x__xxxx_xxx_x____xx_x_
    {
        private static readonly ILogger Logger = _x_x_xxxx_x__xxxxx____x_.GetLogger(DecodeString("", ""));

        protected Nullable<DateTime> _x__x_x___xx_xx_x__xxx_;

        private Widget ownerWidget;

        public EventHandler __x__xx____x____x_x__x_;

        public override bool _x_____x__x__xxx_x___x__ 
        {
            get 
            {
                return false;
            }
        }

        private static int ButtonOffsetX
        {
            get
            {
                return WelreLio.Common.PlatformInfo.IsGtk 
                    ? 6 
                    : 0;
            }
        }

        private static int ButtonOffsetY
        {
            get
            {
                return WelreLio.Common.PlatformInfo.IsGtk 
                    ? 7 
                    : 0;
            }
        }

        private static int ButtonWidthAdjustment
        {
            get
            {
                return WelreLio.Common.PlatformInfo.IsGtk
                    ? -12 
                    : 0;
            }
        }

        private static int ButtonHeightAdjustment
        {
            get
            {
                return WelreLio.Common.PlatformInfo.IsGtk
                    ? -16
                    : 0;
            }
        }

        public static Rectangle ____x___x_xx__xxxx_x__xx(Widget widget)
        {
            var parentBounds = _xx__xx__x_x_xxx_xx_x_x_. ____x_____xx_x____xxxx__.__xxx_x_xxx___x_xxxxxxx_(widget);

            if (widget is Button)
            {
                return new Rectangle(
                    parentBounds.X + ButtonOffsetX, 
                    parentBounds.Y + ButtonOffsetY,
                    parentBounds.Width + ButtonWidthAdjustment, 
                    parentBounds.Height + ButtonHeightAdjustment);
            }

            return parentBounds;
        }

        public void _xx_x_x_x__xx_xxx__x_xx_()
        {
            __xx_x__xx__x_xx_____x__();
            Show();
        }

        public void __xx_x__xx__x_xx_____x__()
        {
            var location = Desktop.MouseLocation;
            location.X -= Width / 2;
            location.Y -= Height / 2;
            Location = location;
            __x__x_xx_x_x_x_x_x_x__();
        }

        public void _x_x_xxxx________x_xxx__(Widget widget)
        {
            _x_xxx_x_____x__x_xx(widget);
            Show();
        }

        public void _x_xxx_x_____x__x_xx(Widget widget)
        {
            Rectangle widgetBounds = _xx__xx__x_x_xxx_xx_x_x_. ____x_____xx_x____xxxx__.__xxx_x_xxx___x_xxxxxxx_(widget);

            var location = new Point(
                widgetBounds.Left * 0.5 + widgetBounds.Right * 0.5,
                widgetBounds.Top * 0.5 + widgetBounds.Bottom * 0.5);
            location.X -= Width / 2;
            location.Y -= Height / 2;
            Location = location;
            __x__x_xx_x_x_x_x_x_x__();
        }

        public void ____xx__x_____xxx____xx_(Point location)
        {
            Location = location;
        }

        protected void __x__x_xx_x_x_x_x_x_x__()
        {
            if (__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___ != null)
            {
                __x__x_xx_x_x_x_x_x_x__((__xxxx_xxxx___x__xxx_xx_._xx_x_xx_xx_xxx_xxxx___ as WindowFrame).Screen);
            }
        }

        public MenuPopup(Widget ___xxxxx_x_x_x____x____)
        {
            _xx__xx__x_x_xxx_xx_x_x_. ____x_____xx_x____xxxx__._xxx__xxxxx__xx____(this);
            ownerWidget = ___xxxxx_x_x_x____x____;

            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText &&
                ___xxxxx_x_x_x____x____ != null)
            {
                _xx__xx__x_x_xxx_xx_x_x_. ____x_____xx_x____xxxx__._____xxxx_xxx_xxx____x_x(
                    this,
                    ___xxxxx_x_x_x____x____);
            }

            Shown += this.OnShown;
            Closed += this.OnClosedOrHidden;
            Hidden += this.OnClosedOrHidden;

            this.____x_xxxx____xxx___xxxx = () =>
            {
                Dispose();
            };
        }

        private void OnShown(Object sender, EventArgs e)
        {
            var nodeA = __xxx_xx__xx_x_xxxx___xx();

            if (nodeA != null)
            {
                nodeA.Close();
            }

            if (WelreLio.Common.PlatformInfo.IsGtk &&
                ownerWidget != null)
            {
                _xx__xx__x_x_xxx_xx_x_x_. ____x_____xx_x____xxxx__._____xxxx_xxx_xxx____x_x(
                    this,
                    ownerWidget);
            }

            __xx_xxx_______x___x_x();

            _xx__xx__x_x_xxx_xx_x_x_. ____x_____xx_x____xxxx__.___xxx_xx__xxx_x_xx_xx_(this);
        }

        public virtual void __x_xx____xxx__x_x_xxxxx(bool ___x_x_x__x_x_xx_xx_x__)
        {
            Dispose();
        }

        private void OnClosedOrHidden(Object sender, EventArgs e)
        {
            _xxx__xxx____xx_x___x__x();

            _x__x_x___xx_xx_x__xxx_ = DateTime.Now;
        }

        protected override void Dispose(bool disposing)
        {
            __x__xx____x____x_x__x_?.Invoke(this, EventArgs.Empty);
            Logger.____xx___x_x__xxxx__xx_x(
                _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(DecodeString("", "\u0007ïNU\u001B¢") + GetType().Name, Array.Empty<object>()),
                153);
            base.Dispose(disposing);
        }

        public virtual bool _____xxx_x__xxxx__x_x_xx
        {
            get { return true; }
        }

        public virtual Rectangle _x_x_xx__x__x_xxxxx_x_ 
        {
            get { return ScreenBounds; }
        }

        public virtual IEnumerable<Rectangle> __xx________x_____xx_x
        {
            get { return new List<Rectangle>(); }
        }

        public bool __x_x___x__x_x__x_____x_
        {
            get
            {
                if (_x__x_x___xx_xx_x__xxx_.HasValue)
                {
                    return DateTime.Now.Ticks - _x__x_x___xx_xx_x__xxx_.Value.Ticks < 3333333L;
                }

                return false;
            }
        }

        public bool __x_x_x___x__x_xx_xxxx
        {
            get
            {
                return _x__x_x___xx_xx_x__xxx_.HasValue;
            }
        }

        public Command Run()
        {
            return Run(null);
        }

        public Command Run(WindowFrame parent)
        {
            throw new InvalidOperationException(DecodeString("<\u0010¦ãûï\u0082ÊÑÛÒå\u009E¦´Á\u0087\u0081Ö\u009C%\\|jTXk_\\($5w@*\u0001\0\u000FæÎþïñ\u0086ÈÂÞ¬½£÷©\u008C\u0080\u009FÚlfd7|@\u000C@_/<o\"2D\u001F\u001A\u001C\u00A0ÊáàïÆîÞÏÑ\u008E¬º¿\u008E\u008C\u0082×\u009Fhi4KMYEG\u001E2%?6A\u0006\0\u0002]æî²éÒÈÞÐÎ¯³ñ¼¶\u0095\u0080\u009D\u0088pou6", "ó\u0098Ù\u0012À"));
        }

        public static Rectangle _x__xx_xx__xxxxxxxxxxxx_(Rectangle anchorBounds, double preferredHeight, int minimumHeight, Screen screen, Boolean fitOnScreen = false)
        {
            var popoutBounds = new Rectangle(anchorBounds.Left, anchorBounds.Bottom, anchorBounds.Width, preferredHeight);

            if (anchorBounds.Bottom + preferredHeight > screen.VisibleBounds.Bottom)
            {
                if (fitOnScreen)
                {
                    popoutBounds.Height = Math.Min(screen.VisibleBounds.Height, preferredHeight);
                    popoutBounds.Top = screen.VisibleBounds.Bottom - popoutBounds.Height;
                }
                else if (anchorBounds.Bottom + minimumHeight <= screen.VisibleBounds.Bottom)
                {
                    popoutBounds.Height = screen.VisibleBounds.Bottom - anchorBounds.Bottom;
                }
                else if (anchorBounds.Top - preferredHeight >= screen.VisibleBounds.Top)
                {
                    popoutBounds.Y = anchorBounds.Top - preferredHeight;
                }
                else if (anchorBounds.Top - minimumHeight >= screen.VisibleBounds.Top)
                {
                    popoutBounds.Height = anchorBounds.Top - screen.VisibleBounds.Top;
                    popoutBounds.Y = anchorBounds.Top - popoutBounds.Height;
                }
                else
                {
                    Logger._x___xxx__xxxxxxx____xx_(
                        _xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                            DecodeString("XrQ]\u0010GQ5#%?\u0013H\u000B\u0019\u0018÷«üöÔ\u0087ÈÜÈã«³·©\u0083Í\u009B\u0089#httpQ\rDZ0,>#~\u0017\t\u0010\u000E\u00A0", "Fòõäûc3%"),
                            new object[] { screen.Bounds.Height }),
                        242);
                }
            }

            if (popoutBounds.X < screen.VisibleBounds.Left)
            {
                popoutBounds.X = screen.VisibleBounds.Left;
            }

            if (popoutBounds.X + popoutBounds.Width > screen.VisibleBounds.Right)
            {
                popoutBounds.X = screen.VisibleBounds.Right - popoutBounds.Width;
            }

            return popoutBounds;
        }

        public void __x_x_xxx_xx__xx_x_xx_xx(Double offsetX, Double offsetY, Widget widget)
        {
            Rectangle widgetBounds = _xx__xx__x_x_xxx_xx_x_x_. ____x_____xx_x____xxxx__.__xxx_x_xxx___x_xxxxxxx_(widget);
            Rectangle screenBounds = widget.ParentWindow.Screen.VisibleBounds;

            var newX = widgetBounds.X + offsetX - Width / 2;
            newX = Math.Max(newX, screenBounds.X);
            newX = Math.Min(newX, screenBounds.Right - Width);

            var newY = widgetBounds.Y + offsetY - Height / 2;
            newY = Math.Max(newY, screenBounds.Y);
            newY = Math.Min(newY, screenBounds.Bottom - Height);

            Location = new Point(newX, newY);
        }

        private static string DecodeString(string encoded, string key)
        {
            char num = (char)(key[0]
                + key[1]
                + key[2]
                + key[3]);

            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)((uint)chars[i] ^ ((uint)(num + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
