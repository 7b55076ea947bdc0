/*
 * The "TableTheme.Copy" command calls one method on CurrentTableTheme, which TableThemeCommandBase
 * reaches through its execute override.
 */
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("TableTheme.Copy")]
	public class CopyTableThemeCommand : TableThemeCommandBase
	{
		public override void RunThemeCommand()
		{
			CurrentTableTheme._____x__x________x__xx__();
		}
	}
}
