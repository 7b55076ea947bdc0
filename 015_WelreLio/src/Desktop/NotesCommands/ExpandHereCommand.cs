/*
 * Expands the fold at the paragraph that holds the editor's caret.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.ExpandHere")]
	public class ExpandHereCommand : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.Expand(context.Editor.Selection.Caret.Paragraph);
		}
	}
}
