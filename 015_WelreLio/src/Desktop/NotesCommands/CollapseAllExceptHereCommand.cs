/*
 * Collapses the notes document except around the selection, passing the editor the paragraphs at
 * the selection's start and end.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.CollapseAllExceptHere")]
	public class CollapseAllExceptHereCommand : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.CollapseAllExcept(context.Editor.Selection.Start.Paragraph, context.Editor.Selection.End.Paragraph);
		}
	}
}
