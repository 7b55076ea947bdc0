/*
 * Subclass that, when built, sets an inherited field and a static value before calling into the
 * view; its override runs the base logic first and then applies fixed settings to another object.
 */
using Ixlerio._xx_xxx__x_x____x__xx_xx;

namespace Ixlerio.belretec
{
    public class __x______xxx________x_x_ : __x__x____xxx_x__x__xxx
    {
        public __x______xxx________x_x_(IIxlerioWrapperView view) : base(view)
        {
            __xx__x_x_x_x_xx__x_x = new _xxxxx_x_x_x_xxx_____xx_(_xxxxx_xxxx__xxx_xx_xx_._x___x__x_x__xx_xx_, true);
            __xx________xxx___x____.__xx_x__x_x___xxxxx____ = __xx________xxx___x____.____x____xx____x_xx_x_xx;

            view.__x_x_x_x_x_xxxx_xxxxx_();
        }

        public override void ____xx_xxx_____________(int firstValue, int secondValue)
        {
            base.____xx_xxx_____________(firstValue, secondValue);

            // These fixed values are applied only after the base method has returned.
            __xx_x_xxx_____xxx_x._x_x________xx__x_xx__x_(5, 15, 4, 5);
            __xx_x_xxx_____xxx_x._x_x_xx__x__xxxx___xx_x = true;
            __xx_x_xxx_____xxx_x._xxxx__xx_xx_xx_____x__x(0);
        }

        /// <summary>
        /// An auto-property that replaces the inherited accessors with its own storage.
        /// </summary>
        public override bool __xx_x_x___x_xxxxx_xxx_x { get; set; }
    }
}
