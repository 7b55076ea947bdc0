/*
 * Maps note-editor command ids to small command classes that act on the CommandContext's Editor
 * and FormatPanel. Inline-style commands toggle one InlineStyle on the editor, refresh the format
 * panel, and read their checked state back from that panel through CurrentContext. Font and color
 * commands open a picker on the panel, and OnActivated forwards to Execute with CurrentContext.
 * Alignment commands set or cycle the editor's TextAlignment and decide whether they are checked
 * by comparing the inherited CurrentAlignment.
 */
namespace WelreLio.Desktop.NoteEditing
{
	using Ixlerio;
	using CalsaVia;

	/// <summary>
	/// Bold, italic, code, underline, strikethrough, superscript and subscript share one pattern:
	/// Execute toggles the style, then asks the panel to refresh its buttons.
	/// </summary>
	[CommandId("Notes.Bold")]
	public class BoldCommand : NoteFormatCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			// A toggle adds the style if it is absent and removes it if present, so one command
			// serves both directions.
			context.Editor.ToggleInlineStyle(InlineStyle.Bold);
			// The panel is refreshed after the editor change so its buttons match the new style
			// state, which IsChecked later reads through IsStyleActive.
			context.FormatPanel.UpdateButtons();
		}

		public override bool IsChecked( 
			CommandQuery query)
		{
			// The null check lets the command report unchecked while no context is current,
			// instead of dereferencing a missing panel.
			return CurrentContext != null && CurrentContext.FormatPanel.IsStyleActive(InlineStyle.Bold);
		}
	}

	[CommandId("Notes.Italic")]
	public class ItalicCommand : NoteFormatCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			context.Editor.ToggleInlineStyle(InlineStyle.Italic);
			context.FormatPanel.UpdateButtons();
		}

		public override bool IsChecked( 
			CommandQuery query)
		{
			// Same guard as the bold command: with no current context, the state is unchecked.
			return CurrentContext != null && CurrentContext.FormatPanel.IsStyleActive(InlineStyle.Italic);
		}
	}

	[CommandId("Notes.Code")]
	public class CodeCommand : NoteFormatCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			context.Editor.ToggleInlineStyle(InlineStyle.Code);
			context.FormatPanel.UpdateButtons();
		}

		public override bool IsChecked( 
			CommandQuery query)
		{
			return CurrentContext != null && CurrentContext.FormatPanel.IsStyleActive(InlineStyle.Code);
		}
	}

	[CommandId("Notes.Font")]
	public class FontCommand : NoteFormatCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			// The panel receives the current font settings, and the callback writes the chosen
			// e.Font back into FontSettings.Current, so the change happens only when the picker
			// raises it.
			context.FormatPanel.ChooseFont( 
				FontSettings.Current,
				 (sender, e) => FontSettings.Current.Apply(e.Font));
		}

		protected override void OnActivated(
			CommandQuery query)
		{
			// Activation runs the same path as Execute, but against CurrentContext rather than a
			// passed-in context.
			Execute(CurrentContext);
		}
	}

	[CommandId("Notes.ColorFore")]
	public class ForeColorCommand : NoteFormatCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			// Picking the foreground color is left entirely to the panel; this command passes no
			// value.
			context.FormatPanel.PickForeColor();
		}

		protected override void OnActivated(
			CommandQuery query)
		{
			Execute(CurrentContext);
		}
	}


	[CommandId("Notes.ColorBack")]
	public class BackColorCommand : NoteFormatCommand
	{
		public override 
			void  Execute(
			CommandContext context)
		{
			// This mirrors ForeColorCommand but asks the panel for the background color.
			context.FormatPanel.PickBackColor();
		}
		
		protected override void OnActivated(
			CommandQuery query)
		{
			Execute(CurrentContext);
		}
	}

	[CommandId("Notes.Underline")]
	public class UnderlineCommand : NoteFormatCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			context.Editor.ToggleInlineStyle(InlineStyle.Underline);
			context.FormatPanel.UpdateButtons();
		}

		public override bool IsChecked( 
			CommandQuery query)
		{
			return CurrentContext != null && CurrentContext.FormatPanel.IsStyleActive(InlineStyle.Underline);
		}
	}

	[CommandId("Notes.Strikethrough")]
	public class StrikethroughCommand : NoteFormatCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			// Strikethrough follows the same toggle-then-refresh order as the other inline styles.
			context.Editor.ToggleInlineStyle(InlineStyle.Strikethrough);
			context.FormatPanel.UpdateButtons();
		}

		public override bool IsChecked( 
			CommandQuery query)
		{
			return CurrentContext != null && CurrentContext.FormatPanel.IsStyleActive(InlineStyle.Strikethrough);
		}
	}

	[CommandId("Notes.Superscript")]
	public class SuperscriptCommand : NoteFormatCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			context.Editor.ToggleInlineStyle(InlineStyle.Superscript);
			context.FormatPanel.UpdateButtons();
		}

		public override bool IsChecked( 
			CommandQuery query)
		{
			return CurrentContext != null && CurrentContext.FormatPanel.IsStyleActive(InlineStyle.Superscript);
		}
	}

	[CommandId("Notes.Subscript")]
	public class SubscriptCommand : NoteFormatCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			// Subscript is toggled as its own InlineStyle, separate from superscript.
			context.Editor.ToggleInlineStyle(InlineStyle.Subscript);
			context.FormatPanel.UpdateButtons();
		}

		public override bool IsChecked( 
			CommandQuery query)
		{
			return CurrentContext != null && CurrentContext.FormatPanel.IsStyleActive(InlineStyle.Subscript);
		}
	}

	[CommandId("Notes.RemoveInline")]
	public class RemoveInlineCommand : NoteFormatCommand
	{
		/// <summary>
		/// This clears inline styles in one call on the editor and makes no panel refresh here.
		/// </summary>
		public override 
			void Execute( 
				CommandContext context) =>
		context.Editor.RemoveInlineStyles();
	}

	/// <summary>
	/// Each justify command sets one fixed alignment and reports checked only while
	/// CurrentAlignment equals that value, so at most one of Left, Center and Right shows as
	/// checked at a time.
	/// </summary>
	[CommandId("Notes.JustLeft")]
	public class JustifyLeftCommand : NoteJustifyCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			context.Editor.SetAlignment(
				TextAlignment.Left
				);
		}

		/// <summary>
		/// The comparison uses CurrentAlignment from NoteJustifyCommand, not the query argument.
		/// </summary>
		public override bool IsChecked( 
			CommandQuery query) =>
				CurrentAlignment == TextAlignment.Left;
	}

	[CommandId("Notes.JustCenter")]
	public class JustifyCenterCommand : NoteJustifyCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			context.Editor.SetAlignment(
				TextAlignment.Center
				);
		}

		public override bool IsChecked( 
			CommandQuery query) =>
				CurrentAlignment == TextAlignment.Center;
	}

	[CommandId("Notes.JustRight")]
	public class JustifyRightCommand : NoteJustifyCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			context.Editor.SetAlignment(
				TextAlignment.Right
				);
		}

		public override bool IsChecked( 
			CommandQuery query) =>
				CurrentAlignment == TextAlignment.Right;
	}

	/// <summary>
	/// This derives from NoteFormatCommand rather than NoteJustifyCommand, yet it still reads
	/// CurrentAlignment.
	/// </summary>
	[CommandId("Notes.SwitchJustification")]
	public class SwitchJustificationCommand : NoteFormatCommand
	{
		public override void Execute( 
			CommandContext context)
		{
			// The editor decides the next alignment in the cycle; this command passes no target.
			context.Editor.CycleAlignment();
		}

		/// <summary>
		/// The checked state is true only for Center, so the command looks checked only while the
		/// text is centered.
		/// </summary>
		public override bool IsChecked( 
			CommandQuery query) =>
				CurrentAlignment == TextAlignment.Center;
	}
}
