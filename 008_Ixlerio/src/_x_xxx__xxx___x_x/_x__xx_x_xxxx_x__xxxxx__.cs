/*
 * Subclass of the base view that sets up its state in the constructor; whenever the
 * width-and-height override runs, the base handling runs first and fixed settings are then applied
 * to one member.
 */
using Inv;
using Inv.Support;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;

namespace Ixlerio._x_xxx__xxx___x_x
{
    public class _x__xx_x_xxxx_x__xxxxx__ : __xxxx_x_xx___xxx_x_
    {
        public _x__xx_x_xxxx_x__xxxxx__( IIxlerioWrapperView wrapperView ) : base( wrapperView )
        {
            _x___xxxxxx_xx_xxx_x_x = new _x_x___xxx_xx_xxx_xx____(_xxxxx____x__x____x_xxxx._xxxx_xx_x_x_x__xxx_x_xx, true);
            __xxx__x___xx__x___x_x__.__x_x_x___xxxxx_____x___ = __xxx__x___xx__x___x_x__._x__x___xxx_xx___x__x_x_;
            // Called last, after both assignments above have taken effect.
            wrapperView.___x_____x_xxxx___x____();
        }
        override public bool __xx_xx_x__x___x_x_xxx__ { get; set; }
        override public void _x_xxxxxx____xxx___xxx_( int width, int height )
        {
            // Base runs first, so the three lines below replace anything it sets on the same
            // values.
            base._x_xxxxxx____xxx___xxx_( width, height );
            _xx____x__x_xx_xx__x_x_._x____x__x_x_x_xx_____xx(5, 15, 4, 5);
            _xx____x__x_xx_xx__x_x_._xxx____xx__xxxxx_x__x=true;
            _xx____x__x_xx_xx__x_x_._____x__xxx__xxx_x_xxx__(0);
        }
    }

}
