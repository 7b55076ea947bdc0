/*
 * A registered command whose Execute does nothing, and which is hidden from both the menus and the
 * command palette.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.ToplevelStyleLabel")]
	public class ToplevelStyleLabelCommand : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
		}

		public override bool ShowInMenu
		{
			get
			{
				return false;
			}
		}

		public override bool ShowInCommandPalette
		{
			get
			{
				return false;
			}
		}
	}
}
