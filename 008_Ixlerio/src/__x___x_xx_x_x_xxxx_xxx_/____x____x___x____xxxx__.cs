/*
 * Subclass of a base view type: construction replaces a field with a new instance, reassigns a
 * member on another type and calls the wrapper view. The overridden two-integer method runs the
 * base logic, then applies fixed values to one member.
 */
using Ixlerio._____xx_xx_x_x____________x_xx;
using Ixlerio.____x_x_xxxxxx___x_x;

namespace Ixlerio.__x___x_xx_x_x_xxxx_xxx_
{
    public class ____x____x___x____xxxx__ : ___x___xx_x__xxx____x_x
    {
        public ____x____x___x____xxxx__(IIxlerioWrapperView wrapperView) : base(wrapperView)
        {
            ____x_xx___x____xxx_x_xx=new _xxxxxxx_______x_xx_(__x___x_x___x_______x__x._x____x___xxx___x_x_x,true);
            _xx_xx_xx__x______xxx_xx.___xx___xxx_xxx_x_xx_xx=_xx_xx_xx__x______xxx_xx._x_xx_____xxx_____xx_xx;
            wrapperView._____xx__x_x_x_x__x___();
        }

        public override void ____x____x_xx___xx_xxx_(int ______x_x_xxxxxxxxxx__x, int __xxxxx_x__x_x_xxxx__)
        {
            // The base call comes first, so the fixed values below are applied after whatever the
            // base sets.
            base.____x____x_xx___xx_xxx_(______x_x_xxxxxxxxxx__x, __xxxxx_x__x_x_xxxx__);

            ___xxx_xx__x___xx_xx___._x_xxx_xxx__xxx_xxx_(5,15,4,5);
            ___xxx_xx__x___xx_xx___._xx_x__xxx__xx_xxxxx_xx = true;
            ___xxx_xx__x___xx_xx___.__xx_x_xx_xxxxx__x_xx__(0);
            
        }

        /// <summary>
        /// A plain auto-property override, so it holds whatever is assigned and starts as false.
        /// </summary>
        public override bool ___xx_xxx_x_x_xx____ { get; set; }
    }

}
