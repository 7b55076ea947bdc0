/*
 * Toggles italic on the notes editor's selection, and shows the command as checked while the
 * selection style includes italic.
 */
using Xwt;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.Italic")]
	public class ItalicCommand : TextStyleCommand
	{
		public override void Execute(NotesEditorContext context)
		{
			context.Editor.ToggleTextStyle(Ixlerio.TextStyle.Italic);
			// Refreshes the selection style so that IsChecked, which queries it, reflects the
			// toggle.
			context.SelectionStyle.Refresh();
		}

		public override bool IsChecked(CommandContext context)
		{
			// Shows unchecked when no editor context is active.
			return ActiveContext != null && ActiveContext.SelectionStyle.Has(Ixlerio.TextStyle.Italic);
		}
	}
}
