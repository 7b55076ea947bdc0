/*
 * Subclass of ___x_x_x__x_xxx_x__x___ that sets up its own state in the constructor and then calls
 * the wrapper view. Its two-int override runs the base logic first, then applies fixed values to
 * _xxxx_xx____xx__xx__x.
 */
using Ixlerio._xx_xxx__x_xxx__x_x;
using _xxxxx_xx_x___x____x;
using _xx__xxx_x_xxxxx___;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using SkiaSharp;

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx
{
    public class _xxxx_xxx_xxxx__x_x_xxx : ___x_x_x__x_xxx_x__x___
    {
        public _xxxx_xxx_xxxx__x_x_xxx(IIxlerioWrapperView _xx______xx______xx)
            : base(_xx______xx______xx)
        {
            ___x_x_x_x_x_xxx__xxx_xx = new _xx__xxxxxx___x_x_x_xxx(__x_x__x_xx_xxxxxx___x_.____x_xxxxx__x__xxx__xxx, true);
            _xxx_xx__x_x_x_____x_xxx.___x_____x_xx_x____x__xx = _xxx_xx__x_x_x_____x_xxx._x____x___x___x_x_xx__x;

            // This call comes last, after the base constructor and both assignments above.
            _xx______xx______xx._xxx___x__x_x___xxxx_x_x();
        }

        public override void ___xx_xx_x_xx_xx_xx___x(int ___xx___x_xx_x_x__x__xx, int ___x_____xxx___xxx_)
        {
            // The base runs first, so the settings below are applied after whatever it does.
            base.___xx_xx_x_xx_xx_xx___x(___xx___x_xx_x_x__x__xx, ___x_____xxx___xxx_);

            _xxxx_xx____xx__xx__x.____xx_xx__x_x___x_x_x(5, 15, 4, 5);

            _xxxx_xx____xx__xx__x._xx_xxx_x_x_______x___ = true;
            _xxxx_xx____xx__xx__x.__x___x_xx___x_xx__xx_x_(0);
        }

        /// <summary>
        /// Plain auto-property override that holds the last value set and is false by default.
        /// </summary>
        public override bool _xxx_x_x___xx____xxx_xxx { get; set; }
    }
}
