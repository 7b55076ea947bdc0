/*
 * Builds a tab header from a wrapper view: the constructor sets its state and calls the wrapper
 * once, and the width-and-height override runs the base logic before setting fixed values.
 */
using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;

namespace Ixlerio.ViewComponents
{
	public class TabHeader : _x_xx_xxxx_xxx_xx____x
	{
		public TabHeader(IIxlerioWrapperView wrapperView) : base(wrapperView)
		{
			_xx_xx_x_x___xx__x_ = new _x_____xx_x__x_x__x_(__xxxx__xxx__xx_xx_xxx.__xx_x_x___x__x_x___, true);
			_xx_____xxxx____xxx_x.__x__x___xxxx_x_xxx_ = _xx_____xxxx____xxx_x._x___x_xxx____x_xx_x_;
			wrapperView.___xx_xx__xx_x______x_xx();
		}

		public override void _x_xxxxxx___xx__xx_x_x_x(int width, int height)
		{
			base._x_xxxxxx___xx__xx_x_x_x(width, height);
			// These fixed values come after the base call, so they override whatever it set for
			// this size.
			_xxxxxx_x_____x__xx__x._xx__xx_x_x_xxx__xx___x_(5, 15, 4, 5);
			_xxxxxx_x_____x__xx__x._x_x__xxx____x_x___xx__x = true;
			_xxxxxx_x_____x__xx__x._xx_xx___x_x___x___xxx(0);
		}

		public override bool ___x_xxx_xxxx____xx___xx { get; set; }
	}
}
