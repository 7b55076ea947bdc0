/*
 * Command "TableTheme.Paste" is allowed only when the current table theme exists and one query on
 * it returns non-null.
 */
using WelreLio._xxx______xxxxx_xx__xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[_x_xx_xxx____x__xxxx_xxx("TableTheme.Paste")]
	public class PasteTableThemeCommand : TableThemeCommandBase
	{
		public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x commandArgs)
		{
			if (CurrentTableTheme?.___x_____x__x__xx_xx__x() != null)
			{
				return true;
			}
			return false;
		}

		public override void RunThemeCommand()
		{
			// Expects the check above to have passed, so CurrentTableTheme is non-null here.
			CurrentTableTheme._x__xxxx_xxxxxxxxx__xxxx();
		}
	}
}
