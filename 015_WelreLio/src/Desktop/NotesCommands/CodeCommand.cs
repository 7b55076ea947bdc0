/*
 * Toggles inline code style on the notes editor's selection, and shows the command as checked
 * while the selection style includes code.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.Code")]
	public class CodeCommand : TextStyleCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.ToggleTextStyle(Ixlerio.TextStyle.Code);
			// Refreshes the selection style so that IsChecked, which queries it, matches the
			// toggled text.
			context.SelectionStyle.Refresh();
		}

		public override bool IsChecked(CommandContext context)
		{
			// Shows unchecked when no editor context is active, so no style lookup is attempted.
			return ActiveContext != null && ActiveContext.SelectionStyle.Has(Ixlerio.TextStyle.Code);
		}
	}
}
