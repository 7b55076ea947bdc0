using Xwt;
using CalsaVia.Models;
using Ixlerio.Helpers;
using WelreLio.Core.Extensions;
using WelreLio.Core.Models;
using WelreLio.Core.Service;
using WelreLio.ValviDex.Windows;
using WelreLio.UX;

namespace WelreLio.ValviDex.Keyboard
{
	[___xx_xx__xx_xx_xx_x___x("BrainVisible")]
	public class BrainVisbleMenuEnablementEvaluator : __x_x_x_x_x_x__x___xx__x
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
			return context != null && context._x__xxx___x__x_____xxxx_ != null;
		}
	}
}
