/*
 * Subclass that sets up state and calls into the wrapper view on construction, then runs the base
 * width and height handling before applying its own settings.
 */
using SkiaSharp;
using WelreLio.Sys;
using Ixlerio.__x__x_xx__xx___x_x__xx;
using Ixlerio._x________xxx_xx;
namespace Ixlerio._xxxxxx_xxxxx_xx_xx;
public class ______xxxx___________x__ : ___xx_x___x_xxx__xxxxx_
{
	public ______xxxx___________x__(IIxlerioWrapperView wrapperView) : base(wrapperView)
	{
		__xx___x_xxx__x_____ = new __x__x_xx__xx___x_x__xx._xxxxx_x_x_____xx__x_xx(__x__x_xx__xx___x_x__xx._x_x__x_xxxxx_xxxxx_x__x._x__xxx_xxx__xx_x___x_x_, true);
		__xxxxx___xxxx__x_____x.___xx_______xxx_______x_ = __xxxxx___xxxx__x_____x._xxx__xx__x___xxx__x___;
		// Called last, once both assignments above are done.
		wrapperView.__xx_x_xx___xx_xx_xxx_();
	}
	public override void _x____x_x_______xxx____x(int width, int height)
	{
		// Base handling runs first, so the three settings below are applied after it.
		base._x____x_x_______xxx____x(width, height);
		_x___x___xx_xxxx___x__.__x__x____xxxx___xxx___(5, 15, 4, 5);
		_x___x___xx_xxxx___x__._x_x_xx___xxxxxx_x_xx__ = true;
		_x___x___xx_xxxx___x__.____x__x_x_____xx_x_xxx(0);
	}
	/// <summary>
	/// Plain auto-property override with no extra logic.
	/// </summary>
	public override bool __xxx__xx_x__xx___x___x_ { get; set;}
}
