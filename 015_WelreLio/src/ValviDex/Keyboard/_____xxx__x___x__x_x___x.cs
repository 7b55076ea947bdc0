using Xwt;
using WelreLio.Core.Models;
using Ixlerio.Helpers;
using WelreLio.ValviDex.Windows;

namespace WelreLio.ValviDex.Keyboard
{
	[___xx_xx__xx_xx_xx_x___x("LinkFocused")]
	public class _____xxx__x___x__x_x___x : __x_x_x_x_x_x__x___xx__x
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
			return context != null && context.Brain != null && context.Brain.ActiveUser.ActiveHt.ActiveLink != null;
		}
	}
}
