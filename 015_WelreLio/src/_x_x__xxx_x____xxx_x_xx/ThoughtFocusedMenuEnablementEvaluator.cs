using WelreLio._x_x__xxx_x____xxx_x_xx.___x_x__xx____xx___xx;
using WelreLio.___xx_xxx_________xx_x__;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
	[_____xxx__x___x_xxx__x("ThoughtFocused")]
	public class ThoughtFocusedMenuEnablementEvaluator : __xx_xx___xx__xxxxx
	{
		public override bool __xxx_xx__xx___x___x_x__ => true;

		public override bool ___x_x___x_xxxx_x_x_x_x_(__x___x_x__xxxx_xx_x___x target)
		{
			return target != null && target.Brain != null && target.Brain.ActiveUser.ActiveHt.ActiveThought != null;
		}
	}
}
