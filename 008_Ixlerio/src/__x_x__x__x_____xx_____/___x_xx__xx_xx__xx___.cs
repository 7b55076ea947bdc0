/*
 * Stores four edge values, set to 5, 15, 0 and 0 at construction, and passes them to an inherited
 * member. On each size change it sets a flag on that member and passes it 0.
 */
namespace Ixlerio.__x_x__x__x_____xx_____;

public class ___x_xx__xx_xx__xx___ : _xx_____x__x_xx____x
{
	private int _left = 0;

	private int _top = 0;

	private int _right;

	private int _bottom;

	public ___x_xx__xx_xx__xx___(IIxlerioWrapperView view)
		: base(view)
	{
		__x_x__x___xx_xx_x_xxxx_._x_xx_x_x_x_x_xxx__x_xx_ = __x_x__x___xx_xx_x_xxxx_._xx_xxxx_x__xx_x__x__x_;
		view.__x__xxxxxx_____xxx__x_x();
		_xx__xx_x____x_x_xxxxx(5, 15, 0, 0);
	}

	public override void _x_xxxxxxxxx_xx_x_x(int width, int height)
	{
		base._x_xxxxxxxxx_xx_x_x(width, height);
		_x_xx__x_x__xx___xx_.______x_____xxxx_xxx____ = true;
		_x_xx__x_x__xx___xx_._xx_xxx_xx__xxxxxx_xxxx_(0);
	}

	public override void _xx__xx_x____x_x_xxxxx(int left, int top, int right, int bottom)
	{
		_left = left;
		_top = top;
		_right = right;
		_bottom = bottom;
		// Each call replaces all four edges at once before applying them.
		ApplyLayout();
	}

	private void ApplyLayout()
	{
		// If the member is null, the edges are skipped but the next call still runs.
		_x_xx__x_x__xx___xx_?.__x_x____x_x__xxx____(_left, _top, _right, _bottom);
		_xxx___________x_x__xx_x();
	}
}
