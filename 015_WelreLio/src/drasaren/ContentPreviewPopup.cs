/*
 * Shows a 250-wide popup around a view obtained from the window manager, configures that view,
 * loads text from the host into it, and grows the popup's height as the view reports its size. A
 * link click passes the link, minus its first character, to the host only if the link starts with
 * a decoded prefix, and then closes the popup. Disposal also releases the wrapper view.
 */
using System;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Framework.TBTasks;
using AIDream;
using Base;
using Ixlerio;

namespace WelreLio.drasaren
{
    public class ContentPreviewPopup : __xxx_x___x_xx____x_x_x
    {
        private _x____xxxxx__xxx____xxx _host;

        private Ixlerio._xxxx_x___xxx_x__x_xx_xx.IIxlerioWrapperView _wrapperView;

        private Widget _viewWidget;

        /// <summary>
        /// These are height bounds: the size handler adds MinimumHeight to the reported value and
        /// caps the sum at MaximumHeight.
        /// </summary>
        private const int MinimumHeight = 10;

        private const int MaximumHeight = 400;

        public ContentPreviewPopup(_x____xxxxx__xxx____xxx host)
            : base(host)
        {
            _host = host;
            // The out parameter assigns _wrapperView, which every later step configures, so this
            // call must come first.
            _viewWidget = ___x__x___xxx__xxxx_____.WindowManager._____x_xxx__x_x___xx__x_((____xx__xxx_x___x_xxx)1, true, out _wrapperView);
            _wrapperView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__._x_x___xx____xxxxx_xx__ = Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__._____xxxx___x_x__xx__x_x;
            _wrapperView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__._x_x____peltenexx_x_x___x = true;
            _wrapperView._x_x___xxx_xxxx_xxx_x_xx.____xxx__xxx_xx__xxxx = true;
            _wrapperView._x_x___xxx_xxxx_xxx_x_xx._x_xx___xx__xx_x__x___ = true;
            _wrapperView._x_x___xxx_xxxx_xxx_x_xx.___x_xxxxx_xx________x_ = false;
            _wrapperView._x_x___xxx_xxxx_xxx_x_xx.___xx_x_x_x_xxx__x____x_ = true;
            _wrapperView._x_x___xxx_xxxx_xxx_x_xx._xxxx___x__xx_xx___x_x__ = 90;
            _wrapperView._x_x___xxx_xxxx_xxx_x_xx.___xx_x_x_x_x__xx(_host.__xx__xxxxx_x__xx___xxx_._x__xxxx___xxx_x_x__x_, false);
            _wrapperView._x_x___xxx_xxxx_xxx_x_xx._x_x__x_xx___x__x___(5, 5, 5, 5);
            _wrapperView._x__xxx_x_x___x_x__xx_ += OnLinkClicked;
            BuildLayout();
            string text = _host._x_x______xx_x_xxx__xxx._____xxxxxx__x_x_x__x__(_host.____xxxx___xx._xx___________peltenexx__, 0);
            _wrapperView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__.__xx__xx__x_xx_xx_x__x_(_wrapperView._x_x___xxx_xxxx_xxx_x_xx.____xx___xx_x_xxx___xx__.__xx____x______x___, text);
            _wrapperView._xx__xxx_x_x___x_x____ += delegate (object sender, Ixlerio._xxxx_x___xxx_x__x_xx_xx.____x_xx_x_x___x___xxxx e)
            {
                // For example, a reported 150 gives 160, and a reported 500 gives 510, which is
                // capped to 400.
                base.Height = Math.Min(MaximumHeight, MinimumHeight + e._x___xxxxx_xxxx___x);
            };
        }

        private void OnLinkClicked(object sender, Ixlerio._xxxx_x___xxx_x__x_xx_xx._xxx_x____xxxxxx___x_x_ e)
        {
            // Substring(1) below drops one character to match the decoded prefix, since decoding
            // keeps the input's length.
            if (e._x_xxx__x____xx___xxx__.StartsWith(DecodeString("³", "C\r«\u0094þQÆÔ")))
            {
                _host.__xx__xxxxx_x__xx___xxx_.___x__xxx__xxxx__x_xxxx_(e._x_xxx__x____xx___xxx__.Substring(1));
            }
            e.__xxxxxx_xxx_xx_xxx_x = true;
            // The popup is disposed after every link click, whether or not the link was passed to
            // the host.
            Dispose();
        }

        private void BuildLayout()
        {
            // The popup starts at the minimum height and then grows through the size handler set
            // up in the constructor.
            base.Height = 10.0;
            base.Width = 250.0;
            _viewWidget.Margin = 4.0;
            BackgroundColor = ____xx____xx_x__xx_xxx_x._xx___xx____x_xxx_xx_xxx(_wrapperView._x_x___xxx_xxxx_xxx_x_xx._x__xxxx___xxx_x_x__x_.__x__xx__x_xxxx__x__x__x);
            HBox hBox = new HBox();
            hBox.PackStart(_viewWidget, expand: true, fill: true);
            base.Content = hBox;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Base disposal runs first, and the null-conditional skips the wrapper call if
            // _wrapperView was never assigned.
            _wrapperView?._xx___x__xxx_x__xxx_x_x_();
        }

        private static string DecodeString(string data, string key)
        {
            // The key must have at least four characters, and their sum wraps within the 16-bit
            // char range.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7i) mod 255, so index 0 uses seed mod 255
                // and index 1 uses (seed + 7) mod 255. Applying the same step twice restores the
                // input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
