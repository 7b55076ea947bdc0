/*
 * Abstract condition made of a fixed boolean property and a check evaluated against a given
 * window.
 */
using WelreLio.__x__x_xx____x______x_x_;
namespace WelreLio._x_x_x_________xx_____x;
public abstract class _x___x_xx__xx_x____x__
{
	public abstract bool _xx__x_____x_xx___x_xx_ { get; }

	public abstract bool ___x___x__x_x_x_xxx__x_x(__x_xx__xxxx_x___xxxx__ window);
}
