/*
 * Condition registered under the name LinkFocused whose property always returns true. Its check
 * holds only when the window, its _x_xx__xx__x__x_x_xx_ and the nested __xx_x__xx_x____x_x_x___
 * value are all non-null.
 */
using WelreLio.__x__x_xx____x______x_x_;
namespace WelreLio._x_x_x_________xx_____x;
[__xxxxxx_x_xxxxx___x_x_("LinkFocused")]
public class _xxxxxx_________x_xxx__ : _x___x_xx__xx_x____x__
{
	public override bool _xx__x_____x_xx___x_xx_ => true;

	public override bool ___x___x__x_x_x_xxx__x_x(__x_xx__xxxx_x___xxxx__ window)
	{
		if (window != null && window._x_xx__xx__x__x_x_xx_ != null && ((_xxx_x_xx_xxxx_x_xxxxxx)window._x_xx__xx__x__x_x_xx_._xx_x_xxxxxx_xxx__x_x_xx)._xx_xx__xx___xxxxxx_xx_x.__xx_x__xx_x____x_x_x___ != null)
		{
			return true;
		}
		return false;
	}
}
