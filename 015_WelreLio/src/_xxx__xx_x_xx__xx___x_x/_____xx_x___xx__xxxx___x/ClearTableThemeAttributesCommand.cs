/*
 * Runs TableStyles.ClearAttributes as the action of the command tagged
 * "TableTheme.ClearAttributes", adding no checks of its own.
 */
using WelreLio._xxx______xxxxx_xx__xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[WelreLio.CommandName("TableTheme.ClearAttributes")]
	public class ClearTableThemeAttributesCommand : WelreLio.Desktop.Options.TableThemeCommand
	{
		public override void ExecuteAction()
		{
			TableStyles.ClearAttributes();
		}
	}
}
