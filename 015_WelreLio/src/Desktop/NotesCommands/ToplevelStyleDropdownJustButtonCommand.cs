/*
 * A registered command with an empty Execute, kept out of both the menus and the command palette
 * by its overrides.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.ToplevelStyleDropdownJustButton")]
	public class ToplevelStyleDropdownJustButtonCommand : EditorCommand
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
