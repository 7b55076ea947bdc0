/*
 * Asks the notes editor to expand the folds of the context's current document.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.ExpandAll")]
	public class ExpandAllCommand : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.ExpandAll(context.Document);
		}
	}
}
