/*
 * Keeps four edge values (left, top, right, bottom) and passes them to a member of the base class
 * whenever they are set. The constructor starts them at 5, 15, 0, 0. A size change also sets a
 * flag on that member and passes it 0.
 */
namespace Ixlerio.__x___x_xx_x_x_xxxx_xxx_ ;

public class _x__xxxx_x______x___x : ___x___xx_x__xxx____x_x
{
  private int _left;
  private int _top;
  private int _right;
  private int _bottom;

  public _x__xxxx_x______x___x ( IIxlerioWrapperView view )
  : base ( view )
  {
    _xx_xx_xx__x______xxx_xx.___xx___xxx_xxx_x_xx_xx =
    _xx_xx_xx__x______xxx_xx._x_xx_____xxx_____xx_xx ;

    view.
    _____xx__x_x_x_x__x___();

    // Goes through the overridable setter, so the starting edges are stored and applied in one
    // step.
    _x_x____x__xxx_xxxx__xxx ( 5, 15, 0, 0 ) ;
  }

  public override void ____x____x_xx___xx_xxx_ (
  int width,
  int height )
  {
    base.____x____x_xx___xx_xxx_( 
    width, 
    height );

    this.
    ___xxx_xx__x___xx_xx___._xx_x__xxx__xx_xxxxx_xx = true ;

    this.
    ___xxx_xx__x___xx_xx___.__xx_x_xx_xxxxx__x_xx__( 0 ) ;
  }

  public override void _x_x____x__xxx_xxxx__xxx (
  int left, 
  int top,
  int right,
  int bottom )
  {
    // Kept in fields so ApplyEdgeValues can send the same values again.
    _left   = left ;
    _top    = top ;
    _right  = right ;
    _bottom = bottom ;

    this.ApplyEdgeValues();
  }

  private void ApplyEdgeValues()
  {
    // When the member is null, the edges are not passed on, but the call below still runs.
    this.
    ___xxx_xx__x___xx_xx___?._x_xxx_xxx__xxx_xxx_(
    _left,
    _top,
    _right,
    _bottom ) ; 

    this.
    __xxx_x_____xxx_xxxxx___();
  }
}
