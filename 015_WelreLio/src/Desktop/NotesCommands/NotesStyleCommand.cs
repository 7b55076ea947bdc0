/*
 * Opens the notes style dialog without touching the editor or its selection.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.NotesStyle")]
	public class NotesStyleCommand : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			NotesStyleDialog.Show();
		}
	}
}
