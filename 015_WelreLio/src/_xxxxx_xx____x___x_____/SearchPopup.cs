/*
 * A popup that hosts a view widget obtained from the window manager along with its wrapper view.
 * The wrapper's settings are set before BuildLayout runs. Text read from the context is then
 * passed to the view's filter object. The popup starts BaseHeight tall and resizes whenever the
 * wrapper reports a size change. Any item activation marks the event handled and disposes the
 * popup; activations with a specific prefix first forward the rest of their text to the context.
 * Disposal also tears down the wrapper view.
 */
using System;
using Ixlerio;
using Ixlerio.____xxxxxx__x___x__x___;
using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;
using Xwt;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class SearchPopup : ____xxx_xx___xxxxx__x
    {
        readonly ____xx__xx_____x_x___xxx context;
        IIxlerioWrapperView wrapperView;
        readonly Widget viewWidget;

        const int BaseHeight = 10;
        const int MaxHeight = 400;

        public SearchPopup(____xx__xx_____x_x___xxx context)
            : base(context)
        {
            this.context = context;

            // The out argument is the only place wrapperView is assigned. The following lines
            // dereference it unchecked, so this call must set it.
            viewWidget = _x_xxx____x___x__x_____x.WindowManager._xxx_x_xxxxxx____x_xx__(__xxxxx__x___xxxx___x__x.Window,
                                                                                                 true,
                                                                                                 out wrapperView);
            wrapperView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_._xxxxxxx__x__x_x_____xx = __xxxx__xxx__xx_xx_xxx.FilterOnLocalField;
            wrapperView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_._x_x_x______xxx__xx_xxx = true;
            wrapperView._x_xxx_x_x__xxx_xx_xxx_.__x_xxxxxxxx___xx_x_xxxx = true;
            wrapperView._x_xxx_x_x__xxx_xx_xxx_._xx__x__xx_x___x_x__x_x = true;
            wrapperView._x_xxx_x_x__xxx_xx_xxx_.__xxxxxx_x_x_xx_x_xxx___ = false;
            wrapperView._x_xxx_x_x__xxx_xx_xxx_._x_x_xx__x_xx_______x__ = true;
            wrapperView._x_xxx_x_x__xxx_xx_xxx_._x__x__x_x__xx___x___x = 90;
            wrapperView._x_xxx_x_x__xxx_xx_xxx_._x_x____xxx_x_xxxxx_xxxx(this.context.___xxxxx_xxxxx_xxxx_xxx_._x_x____xx__x__x_xxxx_x_, false);
            wrapperView._x_xxx_x_x__xxx_xx_xxx_._xx__x_____x_xx__x__xx_(5, 5, 5, 5);
            wrapperView.____xxx___xx_______x__xx += OnItemActivated;
            // BuildLayout reads both viewWidget and wrapperView, so it must run after both are
            // assigned.
            BuildLayout();
            var filterText = this.context._xxx__x_xxx________xx_x.___xx___xx___x_xx_xxxxx(this.context._x__x_xxxxxx____xxxx__x._x_xxx_x____xxxx_x____, 0);
            wrapperView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_._x_x___x__x__xxxx_____x_(wrapperView._x_xxx_x_x__xxx_xx_xxx_._xx_xx_x_x___xx__x_.__xxxxxxx__x_xxx_____xx_, filterText);
            wrapperView.__x_xx_x___xxx_x_xxx_x_ += (sender, args) =>
            {
                // If the event reports 150, the height becomes 10 + 150 = 160. If it reports 500,
                // the result 510 is capped to MaxHeight, 400.
                Height = Math.Min(MaxHeight, BaseHeight + args.__x_xxx__xxx_x_x__x_xx__);
            };
        }

        void OnItemActivated(object sender, _x___x_xx_x_xxx__xxxx args)
        {
            // The encoded prefix is one character long, so Substring(1) forwards exactly the text
            // after it.
            if (args._x___xxx_____xxxx___x__.StartsWith(DecodeString("\u009A", "\u001B¹ùê6`\u0010÷.ºb\u001C|")))
            {
                context.___xxxxx_xxxxx_xxxx_xxx_.__xx__x_x__x_xx_x__x_(args._x___xxx_____xxxx___x__.Substring(1));
            }

            // This is set for every activation, forwarded or not, and always before the popup
            // disposes itself.
            args.___xx_______x___xx_xxxxx = true;
            Dispose();
        }
        /// <summary>
        /// Same XOR scheme as in ActiveSection: the seed comes from the key's first four characters
        /// and the mask is (seed + 7·i) mod 255.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        void BuildLayout()
        {
            // The initial size is 250 wide by 10 tall. Only the height changes later, through the
            // size-change handler.
            base.Height = BaseHeight;
            base.Width = 250;

            viewWidget.Margin = 4;

            BackgroundColor = __xxxx__xx____x_x_x____x._x__x___xxx_xxxx_x__xx(wrapperView._x_xxx_x_x__xxx_xx_xxx_._x_x____xx__x__x_xxxx_x_._x_____x____x__xx_xxx_x);

            var box = new HBox();
            box.PackStart(viewWidget, true, true);
            Content = box;
        }

        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first. The null-conditional skips the wrapper teardown
            // when wrapperView was never assigned.
            base.Dispose(disposing);

            wrapperView?._xxx____xx_x___xx_x___x();
        }
    }
}
