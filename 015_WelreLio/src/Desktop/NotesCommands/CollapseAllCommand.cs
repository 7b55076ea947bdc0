/*
 * Asks the notes editor to collapse the folds of the context's current document.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.CollapseAll")]
	public class CollapseAllCommand : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.CollapseAll(context.Document);
		}
	}
}
