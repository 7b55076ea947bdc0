/*
 * Abstract base whose subclasses supply a read-only flag and a yes-or-no test on one argument.
 */
using WelreLio;
using WelreLio.___Framework___;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
	public abstract class _x_x___x_x______x___
	{
		public abstract bool _xx___x__xx__x___x { get; }

		public abstract bool ___x_x___xxxxxxx_x__x__x(___x__xx_x____x___x_xxx_ ___x___x_xxx_xxx_x___xx_);
	}
}
