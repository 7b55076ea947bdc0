using WelreLio._xxx______xxxxx_xx__xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("TableTheme.ClearAttributes")]
	public class ClearTableThemeAttributesCommand : TableThemeCommandBase
	{
		public override void RunThemeCommand()
		{
			CurrentTableTheme.__xxxx___xx__x_x______x();
		}
	}
}
