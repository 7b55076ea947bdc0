/*
 * Keeps four spacing values, passes them on to a member whenever they change, and starts every
 * instance at left 5, top 15, right 0, bottom 0.
 */
using System.Net.Http;

namespace Ixlerio._x_xx_xxxxx_x_x_x____xxx;

public class ____x__xx___xx___x__x : __xxx_x___x______xx_xx_x
{
    int _spacingLeft;
    int _spacingTop;
    int _spacingRight;
    int _spacingBottom;
    public ____x__xx___xx___x__x( IIxlerioWrapperView wrapperView ) : base( wrapperView )
    {
        _xx_x__xx_xx__x____xxxx.__x_____x__xx__x_x_xxx = _xx_x__xx_xx__x____xxxx._____x_xx_x___xxx__xx___;
		wrapperView._x___x_x_x___x_______xx_( );
        // Goes through the override below, so the initial values are stored and applied during
        // construction.
        ____x_x_x_x_x_xxx__x___( 5, 15, 0, 0 );
    }

    public override void _xx__xxxxxxx_x_xx__x__xx( int width, int height )
    {
        // The base version runs before the flag is set and the call with 0.
        base._xx__xxxxxxx_x_xx__x__xx( width, height );
        _xx__xxxx_x_x_xx_x_x_x_x._xx_____xxx_x_x_xxxxxxxx = true;
        _xx__xxxx_x_x_xx_x_x_x_x.___x__x_x_xx_x_xxxx_x( 0 );
    }

    override public void ____x_x_x_x_x_xxx__x___( int left, int top, int right,
        int bottom )
    {
        _spacingLeft = left;
         _spacingTop = top;
         _spacingRight = right;
         _spacingBottom = bottom;
         ApplySpacing ( );
    }

    private void ApplySpacing()
    {
        // When this member is null, nothing is applied but the stored values remain, and the next
        // call still runs.
        _xx__xxxx_x_x_xx_x_x_x_x?._x___xx__xx_x___xx_xx__( _spacingLeft, _spacingTop,
       _spacingRight, _spacingBottom );
        _xx_xxx__xx_x_x____x___( );
    }
}
