/*
 * Toggles folding of the paragraph holding the caret, and shows the command as active while that
 * paragraph is expanded.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.ExpandCollapseToggle")]
	public class ExpandCollapseToggleCommand : EditorCommand
	{
		public override bool IsActive(CommandContext context)
		{
			// Reads folding state from ActiveContext rather than from the context argument.
			return ActiveContext.Editor.Folding.IsExpanded(ActiveContext.Editor.Selection.Caret.Paragraph);
		}

		public override void Execute(NotesEditorContext context)
		{
			context.Editor.ToggleExpanded(context.Editor.Selection.Caret.Paragraph, true);
		}
	}
}
