/*
 * Defines the Notes commands that are bound by name through CommandName attributes. The toggle
 * commands flip a boolean in UserSettings.Notes and then update the NotesView of each window that
 * WindowManager.GetWindows(Guid.Empty) returns. The paragraph-style commands pass a ParagraphStyle
 * to the current outline, and each one builds its ShortcutText with its own private Decode
 * routine. The expansion and formatting commands act on the outline and editor of the
 * NotesCommandContext, and they read the caret or selection for their target item.
 */
using Ixlerio;
using System;
using WelreLio.Commands;
using WelreLio.Settings;
using WelreLio.Windows;
using WelreLio.Layout;
using WelreLio.Notes.Outline;

namespace WelreLio.Notes.Plugins
{
	#region Showing Plugins
	[CommandName("Notes.ShowLabel")]
	public class ShowLabelCommand : ToggleCommand
	{
		/// <summary>
		/// A true setting still shows as unchecked while the command is disabled, so the check mark
		/// disappears when the notes panel is hidden or not visible.
		/// </summary>
		public override bool IsChecked(CommandTarget target)
		{
			return UserSettings.Notes.ShowLabel && IsEnabled(target);
		}

		public override bool IsEnabled(CommandTarget target)
		{
			// The base check runs first and short-circuits, so the active window is cast and its
			// layout read only when the base class allows the command.
			if (!base.IsEnabled(target)
				||
				((MainWindow)WindowManager.ActiveWindow).Layout.Notes.Mode == NotesPanelSettings.DisplayMode.Hidden)
			{
				return false;
			}
			// The display mode is not Hidden at this point, so the result now depends only on the
			// NotesVisible setting.
			return UserSettings.Notes.NotesVisible;
		}

		protected override void OnExecute(CommandTarget target)
		{
			// The setting is flipped before the loop so that each refreshed view reads the new
			// value.
			UserSettings.Notes.ShowLabel = !UserSettings.Notes.ShowLabel;

			foreach (var window in WindowManager.GetWindows(Guid.Empty))
			{
				window.NotesView.Refresh();
			}
		}
	}

	[CommandName("Notes.CompactToolbar")]
	public class CompactToolbarCommand : ToggleCommand
	{
		public override bool IsChecked(CommandTarget target)
		{
			return UserSettings.Notes.CompactToolbar;
		}

		/// <summary>
		/// This command is always enabled, unlike ShowLabel, so the toolbar style can be changed
		/// even while the notes panel is hidden.
		/// </summary>
		public override bool IsEnabled(CommandTarget target)
		{
			return true;
		}

		protected override void OnExecute(CommandTarget target)
		{
			UserSettings.Notes.CompactToolbar = !UserSettings.Notes.CompactToolbar;

			foreach (var window in WindowManager.GetWindows(Guid.Empty))
			{
				// Only the toolbar is rebuilt here, not the whole view, because the setting
				// affects the toolbar layout alone.
				window.NotesView.UpdateToolbar(true);
			}
		}
	}

	[CommandName("Notes.ShowMappedLinks")]
	public class ShowMappedLinksCommand : ToggleCommand
	{
		/// <summary>
		/// Without an IsEnabled override, this command and the next two use ToggleCommand's
		/// enablement.
		/// </summary>
		public override bool IsChecked(CommandTarget target)
		{
			return UserSettings.Notes.ShowMappedLinks;
		}

		protected override void OnExecute(CommandTarget target)
		{
			UserSettings.Notes.ShowMappedLinks = !UserSettings.Notes.ShowMappedLinks;

			foreach (var window in WindowManager.GetWindows(Guid.Empty))
			{
				window.NotesView.Refresh();
			}
		}
	}

	[CommandName("Notes.ShowBacklinks")]
	public class ShowBacklinksCommand : ToggleCommand
	{
		public override bool IsChecked(CommandTarget target)
		{
			return UserSettings.Notes.ShowBacklinks;
		}

		protected override void OnExecute(CommandTarget target)
		{
			UserSettings.Notes.ShowBacklinks = !UserSettings.Notes.ShowBacklinks;

			foreach (var window in WindowManager.GetWindows(Guid.Empty))
			{
				window.NotesView.Refresh();
			}
		}
	}

	[CommandName("Notes.ShowUnlinkedMentions")]
	public class ShowUnlinkedMentionsCommand : ToggleCommand
	{
		public override bool IsChecked(CommandTarget target)
		{
			return UserSettings.Notes.ShowUnlinkedMentions;
		}

		protected override void OnExecute(CommandTarget target)
		{
			UserSettings.Notes.ShowUnlinkedMentions = !UserSettings.Notes.ShowUnlinkedMentions;

			foreach (var window in WindowManager.GetWindows(Guid.Empty))
			{
				window.NotesView.Refresh();
			}
		}
	}
	#endregion

	#region Outline and Document describing
	[CommandName("Notes.NotesStyle")]
	public class NotesStyleCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// Opening the style window is the whole action; the command context is not used.
			NotesStyleWindow.Open();
		}
	}

	/// <summary>
	/// Each of the three Toplevel style commands below has an empty Execute and is hidden from both
	/// menu and toolbar, so they exist only as named command entries.
	/// </summary>
	[CommandName("Notes.ToplevelStyleLabel")]
	public class ToplevelStyleLabelCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
		}

		public override bool ShowInMenu
		{
			get { return false; }
		}

		public override bool ShowInToolbar
		{
			get { return false; }
		}
	}

	[CommandName("Notes.ToplevelStyleDropdownJustButton")]
	public class ToplevelStyleDropdownJustButtonCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
		}

		public override bool ShowInMenu
		{
			get { return false; }
		}

		public override bool ShowInToolbar
		{
			get { return false; }
		}
	}

	[CommandName("Notes.ToplevelStyleDropdown")]
	public class ToplevelStyleDropdownCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
		}

		public override bool ShowInMenu
		{
			get { return false; }
		}

		public override bool ShowInToolbar
		{
			get { return false; }
		}
	}

	[CommandName("Notes.NormalParagraph")]
	public class NormalParagraphCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Outline.SetParagraphStyle(ParagraphStyle.Normal);
		}

		/// <summary>
		/// Decode runs on every read, so the text is rebuilt each time and never cached.
		/// </summary>
		public override string ShortcutText
		{
			get { return Decode("®éô÷³ü÷", "<9rÏNþ"); }
		}
		/// <summary>
		/// The key seeds a value c from the sum of its first four chars (truncated to char), and
		/// any further key chars are ignored. Each text char at index i is XORed with (c + 7i) %
		/// 255. The key must have at least four chars, or indexing throws.
		/// </summary>
		static string Decode(string text, string key)
		{
			// Example: if the four chars sum to 300, c is 300 and the masks for i = 0, 1 and 2 are
			// 45, 52 and 59.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] ch = text.ToCharArray();
			for (int i = 0; i < ch.Length; i++)
				ch[i] = (char)(ch[i] ^ (c + i * 7) % 255);
			return new string(ch);
		}
	}

	[CommandName("Notes.Heading4")]
	public class Heading4Command : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Outline.SetParagraphStyle(ParagraphStyle.Heading4);
		}

		public override string ShortcutText
		{
			// This getter uses the same Decode scheme as NormalParagraphCommand, but with its own
			// text and key.
			get { return Decode("¿ÁüµØ¨³ôô", "dcñ¶ùu\u000B\u00167nË\u0015b\u001F"); }
		}
		/// <summary>
		/// This is a copy of NormalParagraphCommand.Decode, so any change to the scheme must be
		/// made in every copy.
		/// </summary>
		static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] ch = text.ToCharArray();
			for (int i = 0; i < ch.Length; i++)
				ch[i] = (char)(ch[i] ^ (c + i * 7) % 255);
			return new string(ch);
		}
	}

	[CommandName("Notes.Heading3")]
	public class Heading3Command : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Outline.SetParagraphStyle(ParagraphStyle.Heading3);
		}

		public override string ShortcutText
		{
			// The text and key here are passed to the same per-class Decode routine as in the
			// other style commands.
			get { return Decode("UrIFSW$i\0:(\u0006\u0019_0\u001AçéýõÅ\u009AòÞÐ¡¥½½", "IáU\u0095·h;*"); }
		}
		static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] ch = text.ToCharArray();
			for (int i = 0; i < ch.Length; i++)
				ch[i] = (char)(ch[i] ^ (c + i * 7) % 255);
			return new string(ch);
		}
	}

	[CommandName("Notes.Heading2")]
	public class Heading2Command : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Outline.SetParagraphStyle(ParagraphStyle.Heading2);
		}

		public override string ShortcutText
		{
			// The only key chars that matter are the first four, because Decode ignores the rest.
			get { return Decode("×°òàì°", "¥S\u0083am\u0018Ç-"); }
		}
		static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] ch = text.ToCharArray();
			for (int i = 0; i < ch.Length; i++)
				ch[i] = (char)(ch[i] ^ (c + i * 7) % 255);
			return new string(ch);
		}
	}

	[CommandName("Notes.Heading1")]
	public class Heading1Command : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Outline.SetParagraphStyle(ParagraphStyle.Heading1);
		}

		public override string ShortcutText
		{
			// The shortcut text comes from Decode in the same way as for the other heading
			// commands.
			get { return Decode("÷òñïßùµ×÷", "|@Y×¥gô\u0091°"); }
		}
		static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] ch = text.ToCharArray();
			for (int i = 0; i < ch.Length; i++)
				ch[i] = (char)(ch[i] ^ (c + i * 7) % 255);
			return new string(ch);
		}
	}

	[CommandName("Notes.Subtitle")]
	public class SubtitleCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Outline.SetParagraphStyle(ParagraphStyle.Subtitle);
		}

		public override string ShortcutText
		{
			// The key has five chars, but only the first four contribute to c.
			get { return Decode("¬÷ôÝâ", "²\r\u0082\u009Cñ"); }
		}
		static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] ch = text.ToCharArray();
			for (int i = 0; i < ch.Length; i++)
				ch[i] = (char)(ch[i] ^ (c + i * 7) % 255);
			return new string(ch);
		}
	}

	[CommandName("Notes.Title")]
	public class TitleCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Outline.SetParagraphStyle(ParagraphStyle.Title);
		}

		public override string ShortcutText
		{
			get { return Decode("Ò÷òËÌÚßì\u0087¿£»\u0096Â§\u0093veuUwKHZT&", ""); }
		}
		static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] ch = text.ToCharArray();
			for (int i = 0; i < ch.Length; i++)
				ch[i] = (char)(ch[i] ^ (c + i * 7) % 255);
			return new string(ch);
		}
	}

	[CommandName("Notes.CodeParagraph")]
	public class CodeParagraphCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Outline.SetParagraphStyle(ParagraphStyle.CodeParagraph);
		}

		public override string ShortcutText
		{
			// The text and key are decoded by the same routine as in the other paragraph-style
			// commands.
			get { return Decode("§\u0084\u009F\u0094`fk8SK_WJn\u0004!193\u000B\u0003\u0019\u0018ôìäóàÀÞÓ×««", "à8ïÛC#"); }
		}
		static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] ch = text.ToCharArray();
			for (int i = 0; i < ch.Length; i++)
				ch[i] = (char)(ch[i] ^ (c + i * 7) % 255);
			return new string(ch);
		}
	}
	#endregion

	#region Single outline item describing
	[CommandName("Notes.ExpandCollapseToggle")]
	public class ExpandCollapseToggleCommand : NotesCommand
	{
		/// <summary>
		/// This reads CurrentContext rather than the target and reports whether the item under the
		/// caret is expanded, which gives the active state of the toggle.
		/// </summary>
		public override bool IsActive(CommandTarget target)
		{
			return CurrentContext.Outline.Expansion.IsExpanded(CurrentContext.Outline.Selection.Caret.Item);
		}

		public override void Execute(NotesCommandContext context)
		{
			// Only the caret's item is toggled, not every item in the selection.
			context.Outline.ToggleExpanded(context.Outline.Selection.Caret.Item, true);
		}
	}

	[CommandName("Notes.ExpandAll")]
	public class ExpandAllCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// The whole document is passed, so expansion covers more than the caret's item.
			context.Outline.ExpandAll(context.Document);
		}
	}

	[CommandName("Notes.CollapseAll")]
	public class CollapseAllCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Outline.CollapseAll(context.Document);
		}
	}

	[CommandName("Notes.ExpandHere")]
	public class ExpandHereCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Outline.ExpandItem(context.Outline.Selection.Caret.Item);
		}
	}

	[CommandName("Notes.CollapseHere")]
	public class CollapseHereCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Outline.CollapseItem(context.Outline.Selection.Caret.Item);
		}
	}

	[CommandName("Notes.CollapseAllExceptHere")]
	public class CollapseAllExceptHereCommand : NotesCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// Unlike the other commands in this region, this one passes the items at both the
			// start and end of the selection instead of the caret item.
			context.Outline.CollapseAllExcept(context.Outline.Selection.Start.Item, context.Outline.Selection.End.Item);
		}
	}
	#endregion

	#region Single item editing
	[CommandName("Notes.Bold")]
	public class BoldCommand : FormattingCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// The format is toggled before UpdateState runs, so the editor state reflects the new
			// formatting.
			context.Outline.ToggleFormat(TextFormat.Bold);
			context.Editor.UpdateState();
		}

		public override bool IsChecked(CommandTarget target)
		{
			// The null check short-circuits, so the command reads as unchecked when there is no
			// current context, instead of dereferencing null.
			return CurrentContext != null && CurrentContext.Editor.HasFormat(TextFormat.Bold);
		}
	}

	[CommandName("Notes.Italic")]
	public class ItalicCommand : FormattingCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			context.Outline.ToggleFormat(TextFormat.Italic);
			context.Editor.UpdateState();
		}

		public override bool IsChecked(CommandTarget target)
		{
			return CurrentContext != null && CurrentContext.Editor.HasFormat(TextFormat.Italic);
		}
	}

	[CommandName("Notes.Code")]
	public class CodeCommand : FormattingCommand
	{
		public override void Execute(NotesCommandContext context)
		{
			// The code format uses the same toggle-then-UpdateState order as Bold and Italic.
			context.Outline.ToggleFormat(TextFormat.Code);
			context.Editor.UpdateState();
		}

		public override bool IsChecked(CommandTarget target)
		{
			// The check state comes from the editor's view of the current format, not from the
			// outline.
			return CurrentContext != null && CurrentContext.Editor.HasFormat(TextFormat.Code);
		}
	}
	#endregion
}
