/*
 * Defines a view class built on an IIxlerioWrapperView. The constructor sets up the object's own
 * state and then calls a method on the wrapper view. The override that takes a width and height
 * first runs the base version, then applies further settings.
 */
using Ixlerio._xxxx______x_xxxx_x_xxx;
using Ixlerio._x_xx_xxxxx_xx_x__xx__x__;
using Ixlerio._x__x_x_x_xxx__xx_xx_x;
using Ixlerio._xx_xxxxxxxx__xxxx___xx;
using System.Diagnostics.CodeAnalysis;
using Ixlerio._xxxxx___x__x_____x_x.____x__x__xx_xxxxx_xx;
using Ixlerio._xx___xxxxx_________x;
using SkiaSharp;
using Ixlerio._xx_x_x_______xx_x_xx;

namespace Ixlerio._xxxx______x_xxxx_x_xxx
{
    public class IxlerioUIText : _x_xxx_x__x___x___x__x_x
    {
        /// <summary>
        /// The field and the shared value are assigned before the wrapper view's method is called,
        /// so that call runs only after this object's own setup.
        /// </summary>
        public IxlerioUIText(IIxlerioWrapperView wrapperView) : base(wrapperView)
        {
            _xx__xxx_____x_x__xxx__x = new Ixlerio._xx_xxxxxxxx__xxxx___xx.___x_xx_xxx_x_x_x___x_x_(Ixlerio._xx_xxxxxxxx__xxxx___xx._x_xx_xx__x__xx_xx__xx_._____xx__xxx__xx_x__xx_, true);
            ______xx__x_x___xx__.__xx__x_x__xx__x_____x = ______xx__x_x___xx__.__xx__xxx_xxx__x_x_x_xx_;
            wrapperView._xxxxxxxx__x__x_____xx__();
        }

        public override void ____x_____xxx__x_xx_x__(int width, int height)
        {
            // The base version runs first with the same width and height. Any setting it shares
            // with the lines below ends up with the values assigned here.
            base.____x_____xxx__x_xx_x__(width, height);
            __xx_x_xxxxxxxx_______xx._xxx_xxxxx_xx_____x_xxx_(5, 15, 4, 5);
            __xx_x_xxxxxxxx_______xx.___x___xx_xx__x_x____xx_ = true;
            __xx_x_xxxxxxxx_______xx._x______x_xx___xx_xx____(0);
        }
        /// <summary>
        /// Silences the CA1416 platform-compatibility analyzer warning for this property only.
        /// </summary>
        [SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "<Pending>")]
        public override bool ___x_xxx_xx___xx_x__xxx { get; set; }
    }
}
