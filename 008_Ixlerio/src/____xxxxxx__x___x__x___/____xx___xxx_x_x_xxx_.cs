namespace Ixlerio.____xxxxxx__x___x__x___;

/// <summary>
/// Holds a position and size, passes them to the wrapped content, and redraws afterwards.
/// </summary>
public class ____xx___xxx_x_x_xxx_ : _x_xx_xxxx_xxx_xx____x
{
    // Layout variables for maintaining current dimensions and positions
    private int       _left;
    private int       _top;
    private int       _width;
    private int       _height;

    public ____xx___xxx_x_x_xxx_(IIxlerioWrapperView                wrapperView ) : 
        base( wrapperView )
    {
        // Runs before the wrapper view is initialised and before the first layout call below, so
        // both see this value already set.
        _xx_____xxxx____xxx_x.__x__x___xxxx_x_xxx_=_xx_____xxxx____xxx_x._x___x_xxx____x_xx_x_;
        // Initialize the layout
        wrapperView.___xx_xx__xx_x______x_xx();

        // Notify layout that its size or position changed
        this._xx__x_____x_xx__x__xx_(5,15,0,0);
    }

    public override void _x_xxxxxx___xx__xx_x_x_x( int            width,
                                                   int            height )
    {
        base._x_xxxxxx___xx__xx_x_x_x(width,height);

        // Set before the call on the next line so that call sees the content marked as changed.
        _xxxxxx_x_____x__xx__x._x_x__xxx____x_x___xx__x = true;
        _xxxxxx_x_____x__xx__x._xx_xx___x_x___x___xxx(0);
    }

    // Stores the target position and size and lays out the content.
    public override void _xx__x_____x_xx__x__xx_( int           left,
                                                  int           top,
                                                  int           width,
                                                  int           height )
    {
        // Kept in fields so LayoutWidget can reapply the last position and size without the caller
        // passing them again.
        _left    =   left;
        _top     =   top;
        _width   =   width;
        _height  =   height;

        this.LayoutWidget();
    }

    // Lays out the widget to fit the predetermined size.
    private void LayoutWidget()
    { 
        // The null-conditional skips layout when there is no content, but the redraw call below
        // still runs.
        _xxxxxx_x_____x__xx__x?._xx__xx_x_x_xxx__xx___x_(_left,
                                      _top,
                                      _width,
                                      _height); 
        _xx_xx_xxxxx_xx___x__x_x();
    }
}
