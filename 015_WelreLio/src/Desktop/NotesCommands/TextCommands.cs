/*
 * Inline formatting commands fall into two kinds. The toggles call ToggleTextStyle on the editor
 * and then refresh the format bar. Their IsChecked asks the format bar whether the style is active
 * and returns false when there is no current context. The font and colour commands do not change
 * text directly; they open a dialog or picker on the format bar.
 */
using Ixlerio;
using WelreLio.Commands;

namespace WelreLio.Desktop.NotesCommands
{
	[Command("Notes.Bold")]
	public class BoldCommand : TextFormatCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Editor.ToggleTextStyle(TextStyle.Bold);
			// The refresh follows the toggle so that the format bar shows the new state, which
			// IsChecked then reads.
			context.FormatBar.Refresh();
		}

		public override bool IsChecked(CommandParameter parameter)
		{
			// The null check short-circuits, so with no current context the item shows unchecked
			// instead of dereferencing null.
			return CurrentContext != null && CurrentContext.FormatBar.IsStyleActive(TextStyle.Bold);
		}
	}

	[Command("Notes.Italic")]
	public class ItalicCommand : TextFormatCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Editor.ToggleTextStyle(TextStyle.Italic);
			context.FormatBar.Refresh();
		}

		public override bool IsChecked(CommandParameter parameter)
		{
			return CurrentContext != null && CurrentContext.FormatBar.IsStyleActive(TextStyle.Italic);
		}
	}

	[Command("Notes.Code")]
	public class CodeCommand : TextFormatCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Editor.ToggleTextStyle(TextStyle.Code);
			context.FormatBar.Refresh();
		}

		public override bool IsChecked(CommandParameter parameter)
		{
			return CurrentContext != null && CurrentContext.FormatBar.IsStyleActive(TextStyle.Code);
		}
	}

	[Command("Notes.Font")]
	public class FontCommand : TextFormatCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// The callback reads AppCommand.FocusedEditor when the dialog reports a font, not when
			// the command runs. It does not use context.Editor, so the font goes to whichever
			// editor has focus at that moment.
			context.FormatBar.ShowFontDialog(AppCommand.FocusedEditor, (sender, e) =>
			{
				AppCommand.FocusedEditor.ApplyFont(e.Font);
			});
		}
	}

	[Command("Notes.ColorFore")]
	public class ForeColorCommand : TextFormatCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// Only the picker is opened here; unlike the toggles, this command makes no Refresh
			// call.
			context.FormatBar.ShowTextColorPicker();
		}
	}

	[Command("Notes.ColorBack")]
	public class BackColorCommand : TextFormatCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.FormatBar.ShowHighlightColorPicker();
		}
	}

	[Command("Notes.Underline")]
	public class UnderlineCommand : TextFormatCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Editor.ToggleTextStyle(TextStyle.Underline);
			context.FormatBar.Refresh();
		}

		public override bool IsChecked(CommandParameter parameter)
		{
			return CurrentContext != null && CurrentContext.FormatBar.IsStyleActive(TextStyle.Underline);
		}
	}

	[Command("Notes.Strikethrough")]
	public class StrikethroughCommand : TextFormatCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// Same toggle-then-refresh order as the other style toggles.
			context.Editor.ToggleTextStyle(TextStyle.Strikethrough);
			context.FormatBar.Refresh();
		}

		public override bool IsChecked(CommandParameter parameter)
		{
			return CurrentContext != null && CurrentContext.FormatBar.IsStyleActive(TextStyle.Strikethrough);
		}
	}
}
