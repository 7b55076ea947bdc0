using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.CollapseHere")]
	public class CollapseHereCommand : EditorCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			// Acts at the caret paragraph only, whatever range the selection covers.
			context.Editor.Collapse(context.Editor.Selection.Caret.Paragraph);
		}
	}
}
