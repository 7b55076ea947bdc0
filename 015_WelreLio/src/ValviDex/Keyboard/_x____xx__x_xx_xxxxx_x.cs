/*
 * Keyboard condition, tagged ThoughtFocused, whose check passes only when the context, its
 * _x__xxx___x__x_____xxxx_ member and the _x_x_x___x_xx____xx_xx_ value at the end of that chain
 * are all non-null.
 */
using Xwt;
using WelreLio.Core.Models;
using Ixlerio.Helpers;

namespace WelreLio.ValviDex.Keyboard
{
	[___xx_xx__xx_xx_xx_x___x("ThoughtFocused")]
	public class _x____xx__x_xx_xxxxx_x : __x_x_x_x_x_x__x___xx__x
	{
		public override bool ______xxxx_xx_xx____xx_x
		{
			get
			{
				return true;
			}
		}

		public override bool _xxxx_xx___x___xxxx___x_(_x__x__x___x_x__xxxx_x context)
		{
			return context != null && context._x__xxx___x__x_____xxxx_ != null && context._x__xxx___x__x_____xxxx_.__xx_x___x__x__x____xx.___xxxx_xx_xxx__x__xx_x_._x_x_x___x_xx____xx_xx_ != null;
		}
	}
}
