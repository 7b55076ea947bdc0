/*
 * Hands the "NotesTheme.Copy" command's action straight to Notes.CopyTheme; this class adds no
 * checks of its own.
 */
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[WelreLio.CommandName("NotesTheme.Copy")]
	public class CopyNotesThemeCommand : WelreLio.Desktop.Options.NotesThemeCommand
	{
		public override void ExecuteNotesAction()
		{
			Notes.CopyTheme();
		}
	}
}
