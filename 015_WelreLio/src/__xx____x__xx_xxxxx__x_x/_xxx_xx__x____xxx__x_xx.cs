/*
 * Xwt container that hosts an Ixlerio wrapper view. The constructor creates and configures the
 * view, wires link clicks, builds the layout, loads content taken from the context, and then
 * follows the height the view reports. A clicked link is forwarded to the context only when it
 * starts with a decoded prefix, and any click then disposes the container, which also releases the
 * wrapper view.
 */
using System;
using Ixlerio;
using Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;
using Ixlerio.______xxxx_xx__xx_x____;
using WelreLio.__x___xx__x_x_x_xx__.__xx__xxx___x_xxx__x;
using WelreLio.__xx____x__xx_xxxxx__x_x;
using Xwt;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class _xxx_xx__x____xxx__x_xx : __xx_xx_xxxxxxx_____xx_x
    {
        private _xx_xx_x_xxxx____x_x__ _context;

        private IIxlerioWrapperView _wrapperView;

        private Widget _viewWidget;

        private const int HeightPadding = 10;

        private const int MaxHeight = 400;

        public _xxx_xx__x____xxx__x_xx(_xx_xx_x_xxxx____x_x__ context)
            : base(context)
        {
            _context = context;
            // This call fills _wrapperView through the out parameter, so it must come before every
            // later step that reads the wrapper.
            _viewWidget = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._xxxxx__xxxx__x_xx_x_xx((Ixlerio._xx_xxx__x_xxxxx__x__x__)1, true, out _wrapperView);
            _wrapperView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._x_x_xxxxxx__x_x___xx_x = (Ixlerio._x_xx_xx__x_x_xxxxx_xx_x._______x__x__xx_x_x_x___)2;
            _wrapperView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._x_xx_x__x_____xxx__x_ = true;
            _wrapperView.__x__xx_xxxxxx__xx___x_._x__xx_x__xxx_x_x______x = true;
            _wrapperView.__x__xx_xxxxxx__xx___x_._x___x__xxxxx__x____x_x_ = true;
            _wrapperView.__x__xx_xxxxxx__xx___x_.__x__xxx__xxxx_xxx_ = false;
            _wrapperView.__x__xx_xxxxxx__xx___x_.__xxxxx_x___xxxxxxx__x_x = true;
            _wrapperView.__x__xx_xxxxxx__xx___x_._xx_xxxxxx________x_xxx_ = 90;
            _wrapperView.__x__xx_xxxxxx__xx___x_.__x___xxxxxx____x__xx___(_context._xxxx_xx__x_x___xx_x__x.___x_xxx_xx_x_xxx___xxxx, false);
            _wrapperView.__x__xx_xxxxxx__xx___x_.___x_____xx_xxxxx_x__xxx(5.0, 5.0, 5.0, 5.0);
            _wrapperView.___x_x_xx__xxx_xxxx_xxx_ += OnLinkClicked;
            // BuildLayout runs after the wrapper is configured because it packs _viewWidget and
            // reads a colour from the wrapper's settings object.
            BuildLayout();
            string content = _context.___x____xxxx___x____xx__._xxx___x_xxx___xx____xx_(_context.___x_xxx___x_x__xxxxxxx.__xx__xx_xxx__xx_xx_xx_x, 0);
            _wrapperView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._xxxxx_x______x___x_xx__(_wrapperView.__x__xx_xxxxxx__xx___x_._______x_____x_xx_xxx_x_._xx__x_xxxx_x_x_xxx__x_, content);
            // Each reported content height adds HeightPadding and is capped at MaxHeight: a report
            // of 150 gives 160, while 500 gives 510 and is cut to 400.
            _wrapperView._________x_xx__x___xx_x += (sender, e) =>
            {
                base.Height = Math.Min(MaxHeight, HeightPadding + e.__xx________xxxx_xx_xxxx);
            };
        }

        private void OnLinkClicked(object sender, ___xxx__xxx_x_xx___x_x_x e)
        {
            // The decoded prefix is one character long, which matches Substring(1) stripping
            // exactly one character before the rest is passed to the context.
            if (e._xxxxx__x_xx______xx___x.StartsWith(Decode("J", "ùê<H4\u0010\u0084ã¤,\u0087îf")))
            {
                _context._xxxx_xx__x_x___xx_x__x.__xxx__x__x_xx_x__xxxxx(e._xxxxx__x_xx______xx___x.Substring(1));
            }
            // The event flag is set for every link, whether forwarded or not, and disposal
            // follows, so any click closes this container.
            e._xx____x___xxx_x__x___xx = true;
            Dispose();
        }

        private void BuildLayout()
        {
            // The starting height of 10 is replaced once the view reports its content height
            // through the handler in the constructor.
            base.Height = 10.0;
            base.Width = 250.0;
            _viewWidget.Margin = 4.0;
            BackgroundColor = _x__xxx_xx____xx__x__x._x_x__xxx__x_x_x____(_wrapperView.__x__xx_xxxxxx__xx___x_.___x_xxx_xx_x_xxx___xxxx.__x_xx___xx_____x_xx_xx_);
            HBox hBox = new HBox();
            ((Box)hBox).PackStart(_viewWidget, true, true);
            Content = hBox;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The release call on the wrapper runs only after base disposal and only when a
            // wrapper exists.
            if (_wrapperView != null)
            {
                _wrapperView._xxx_xxxx__xx__xxxx__();
            }
        }

        private static string Decode(string data, string key)
        {
            // Works the same way as the routine in the sibling class: the seed is the sum of the
            // first four key characters, and character i is XORed with (seed + 7i) mod 255.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
