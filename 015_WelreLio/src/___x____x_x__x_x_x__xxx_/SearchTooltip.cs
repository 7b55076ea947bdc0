using System;
using System.Linq;
using Ixlerio;
using Ixlerio._x___x_x____x___x____x__;
using Ixlerio._x___x_x____x___x____x___xx_x_xxx_x_x___xx__;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
    public class SearchTooltip : RoundedPopupWindow
    {
        private _xxxx_xx____x_xx__xx _context;
        private IIxlerioWrapperView _wrapperView;

        private Widget _viewWidget;

        private const int MinHeight = 10;
        private const int MaxHeight = 400;

        public SearchTooltip(_xxxx_xx____x_xx__xx context) : base(context)
        {
            _context = context;

            _viewWidget = _xxxxx_____x_xxxx___x.Platform._xx_x_xxxx______x_x___x(
                (_x_xxxx_xxx_xx_______x) 1, true, out _wrapperView);

            _wrapperView._xxx_x__x____xxxx_xx_xx_.__x___garvabex_x.___x_xx__xxxxxxx__xx_xx_ =
                (___xx_x___xx_xx___xx___) 2;
            _wrapperView._xxx_x__x____xxxx_xx_xx_.__x___garvabex_x.__xxxxxx____x___x____x_ = true;

            _wrapperView._xxx_x__x____xxxx_xx_xx_._xxx___x_xxxx_x__x__x_x_ = true;
            _wrapperView._xxx_x__x____xxxx_xx_xx_.__xx_x______xx__xx__xxx = true;
            _wrapperView._xxx_x__x____xxxx_xx_xx_._xxx____x_xxxx__x_xxx_xx = false;
            _wrapperView._xxx_x__x____xxxx_xx_xx_.__xxxx_xxx_x__x____x_xx = true;
            _wrapperView._xxx_x__x____xxxx_xx_xx_._x_xxx__xx__xxxx____x_x = 90;

            _wrapperView._xxx_x__x____xxxx_xx_xx_.____x__xx__xx___x__x__x(
                _context._xxxxx_x__x__xxx_xxx_x_x.___x__x______x__xx__x_x_, false);

            _wrapperView._xxx_x__x____xxxx_xx_xx_.__x__x_xx_xxxxxxx______x(5, 5, 5, 5);
            _wrapperView.__x_x__xxxx_____xxxx_x_x +=
                (sender, @event) =>
                {
                    if (@event._xxxxxxxx_x___x_xx_x_x.StartsWith(DecodeText("\u0006", "º#\u0005Bm&\u009B")))
                    {
                        _context
                            ._xxxxx_x__x__xxx_xxx_x_x
                            ._____xxxxx_xx_x__x_x_(@event._xxxxxxxx_x___x_xx_x_x.Substring(1));
                    }

                    @event._x__x____xx__xxx___xx_xx = true;

                    Dispose();
                };

            BuildLayout();

            var content = _context._xxxxxx_x____x_x__xx._xx_xx_xx__x_x_x_xxxxxx(
                _context._x_____x_x__xx_xxx.__x__x__xx__x_xx_xxx___x, 0);

            _wrapperView._xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._xx_x_xx_xx_xx_x_x_xxx_(
                _wrapperView._xxx_x__x____xxxx_xx_xx_.__x___garvabex_x._x___x___x____x_x__x_x,
                content);
            _wrapperView.___x_x_xx_x_xxx_xxx_ +=
                (sender, args) =>
                {
                    Height = System.Math.Min(MaxHeight, MinHeight +
                                                        args.__x_x_x_xx_xxxxxxxxx_);
                };
        }

        private void BuildLayout()
        {
            Height = MinHeight;
            Width = 250;
            _viewWidget.Margin = 4;
            BackgroundColor =
                _x_x_x_x_x_xxx_xx_____x.___xx___xxxxxxx_______x(
                    _wrapperView._xxx_x__x____xxxx_xx_xx_.___x__x______x__xx__x_x_.__x__x_x______xx_xxxx_x_);

            var box = new HBox();
            box.PackStart(_viewWidget, true, true);
            Content = box;
        }

        private static string DecodeText(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _wrapperView?._xxx_x_x__x___x__xxx__x();
        }
    }
}
