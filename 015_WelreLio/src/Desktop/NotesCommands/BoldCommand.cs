/*
 * Toggles bold on the notes editor's selection, and shows the command as checked while the
 * selection style includes bold.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.Bold")]
	public class BoldCommand : TextStyleCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.ToggleTextStyle(Ixlerio.TextStyle.Bold);
			// Refreshes the selection style after the toggle, because IsChecked reads bold back
			// through that style object.
			context.SelectionStyle.Refresh();
		}

		public override bool IsChecked(CommandContext context)
		{
			// Reads the base class's ActiveContext, not the argument, and shows unchecked when no
			// editor context is active.
			return ActiveContext != null && ActiveContext.SelectionStyle.Has(Ixlerio.TextStyle.Bold);
		}
	}
}
