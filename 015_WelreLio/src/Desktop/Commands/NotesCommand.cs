/*
 * Defines named notes commands, each registered under a CommandName string, in two kinds: settings
 * toggles and editor actions. The NotesCommand subclasses flip a boolean in Globals.Settings in
 * Submit and report that same flag from IsChecked. They then walk the NotesWindow instances
 * returned by WindowManager.GetWindows(Guid.Empty) so windows already open pick up the change. The
 * NotesEditorCommand and NotesRichCommand subclasses receive a NotesEditor and forward to its
 * Notes object or its formatting toolbar, mostly acting on the current selection. Paragraph-style
 * commands also build their label at run time through a private DecodeLabel helper that each class
 * repeats.
 */
using System;

namespace WelreLio.Desktop.Commands
{
	[CommandName("Notes.CompactToolbar")]
	public class NotesCompactToolbarCommand : NotesCommand
	{
		/// <summary>
		/// Reads the same flag that Submit flips, so the checked state always mirrors the stored
		/// setting.
		/// </summary>
		public override bool IsChecked(CommandInfo info)
		{
			return Globals.Settings.gShowCompactNotesToolbar;
		}

		/// <summary>
		/// Only this settings command overrides IsToggle; the three settings commands below report
		/// IsChecked without it.
		/// </summary>
		public override bool IsToggle(CommandInfo info)
		{
			return true;
		}

		protected override void Submit(CommandInfo info)
		{
			// The flag is flipped before the loop, so every window is refreshed after the new
			// value is already stored.
			Globals.Settings.gShowCompactNotesToolbar = !Globals.Settings.gShowCompactNotesToolbar;
			// Each window's notes_widget gets RefreshToolbar(true), not PostConfigure as in the
			// link-display commands below.
			foreach (NotesWindow nw in WindowManager.GetWindows(Guid.Empty))
			{
				nw.notes_widget.RefreshToolbar(true);
			}
		}
	}

	[CommandName("Notes.ShowMappedLinks")]
	public class NotesRTShowAssociationsCommand : NotesCommand
	{
		public override bool IsChecked(CommandInfo info)
		{
			return Globals.Settings.gShowMappedLinks;
		}

		protected override void Submit(CommandInfo info)
		{
			// Same flip-then-update order as the toolbar command, but each window's notes_widget
			// is reconfigured with PostConfigure instead of a toolbar refresh.
			Globals.Settings.gShowMappedLinks = !Globals.Settings.gShowMappedLinks;
			foreach (NotesWindow nw in WindowManager.GetWindows(Guid.Empty))
			{
				nw.notes_widget.PostConfigure();
			}
		}
	}

	[CommandName("Notes.ShowBacklinks")]
	public class NotesRTShowBacklinksCommand : NotesCommand
	{
		public override bool IsChecked(CommandInfo info)
		{
			return Globals.Settings.gShowBacklinks;
		}

		protected override void Submit(CommandInfo info)
		{
			// The backlinks flag follows the same pattern: store the new value, then call
			// PostConfigure on every notes window.
			Globals.Settings.gShowBacklinks = !Globals.Settings.gShowBacklinks;
			foreach (NotesWindow nw in WindowManager.GetWindows(Guid.Empty))
			{
				nw.notes_widget.PostConfigure();
			}
		}
	}

	[CommandName("Notes.ShowUnlinkedMentions")]
	public class NotesRTShowUnlinkedMentionsCommand : NotesCommand
	{
		public override bool IsChecked(CommandInfo info)
		{
			return Globals.Settings.gShowUnlinkedMentions;
		}

		protected override void Submit(CommandInfo info)
		{
			// The unlinked-mentions flag is handled like the other two link-display settings.
			Globals.Settings.gShowUnlinkedMentions = !Globals.Settings.gShowUnlinkedMentions;
			foreach (NotesWindow nw in WindowManager.GetWindows(Guid.Empty))
			{
				nw.notes_widget.PostConfigure();
			}
		}
	}

	[CommandName("Notes.NotesStyle")]
	public class NotesHideNotesStyleCommand : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			// The editor argument is ignored; the style editor is opened through a static call.
			NotesStyleEditor.Open();
		}
	}

	[CommandName("Notes.ToplevelStyleLabel")]
	public class NotesHideToplevelStyleLabelCommand : NotesEditorCommand
	{
		/// <summary>
		/// Submit has an empty body, and both CanSet and CanModify return false; the next two
		/// commands have exactly the same shape.
		/// </summary>
		public override void Submit(NotesEditor editor)
		{
		}

		public override bool CanSet
		{
			get
			{
				return false;
			}
		}

		public override bool CanModify
		{
			get
			{
				return false;
			}
		}
	}

	[CommandName("Notes.ToplevelStyleDropdownJustButton")]
	public class NotesHideToplevelStyleDropdownJustButtonCommand : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
		}

		public override bool CanSet
		{
			get
			{
				return false;
			}
		}

		public override bool CanModify
		{
			get
			{
				return false;
			}
		}
	}

	[CommandName("Notes.ToplevelStyleDropdown")]
	public class NotesHideToplevelStyleDropdownCommand : NotesEditorCommand
	{
		/// <summary>
		/// Identical to the two commands above apart from its command name.
		/// </summary>
		public override void Submit(NotesEditor editor)
		{
		}

		public override bool CanSet
		{
			get
			{
				return false;
			}
		}

		public override bool CanModify
		{
			get
			{
				return false;
			}
		}
	}

	[CommandName("Notes.NormalParagraph")]
	public class NotesNormalParagraphCommand : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			// Applies the Normal paragraph style through the editor's Notes object; the later
			// paragraph commands differ only in the style value and label data.
			editor.Notes.MIParagraphStyleSelect(Ixlerio.ParagraphStyle.Normal);
		}

		/// <summary>
		/// The label is rebuilt by DecodeLabel from constant data and key on every read; nothing is
		/// cached.
		/// </summary>
		public override string ParagraphStyleDynamicLabel
		{
			get
			{
				return DecodeLabel("y.%\"73\0E<\u0016ôâý»ÒÌØÜÙÓ\u0096¬¦º\u0085\u009B\u0091\u0087\u0096Ddz\u007FKGW", "º\u0010\u0080î");
			}
		}

		/// <summary>
		/// Transforms each character of data with a mask derived from key and the character's
		/// position, returning a new string of the same length.
		/// </summary>
		private static string DecodeLabel(string data, string key)
		{
			// Only the first four key characters are summed, so longer keys ignore the rest and a
			// key shorter than four throws IndexOutOfRangeException; the cast to char wraps the
			// sum modulo 65536.
			char seed = (char) (key [0] + key [1] + key [2] + key [3]);
			var chars = data.ToCharArray ();
			for(int i=0;i < chars.Length; i ++){
				// % binds tighter than ^, so the mask is (seed + i * 7) % 255, in 0..254, and only
				// the low byte of each character changes. With a seed of 300, index 0 uses mask 45
				// and index 2 uses (300 + 14) % 255 = 59. Because XOR undoes itself, running the
				// same data and key through twice restores the input.
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	[CommandName("Notes.Heading4")]
	public class NotesHeading4Command : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			editor.Notes.MIParagraphStyleSelect(Ixlerio.ParagraphStyle.Heading4);
		}

		public override string ParagraphStyleDynamicLabel
		{
			get
			{
				return DecodeLabel("}*!>;\u000F\u000CA8\u0012ðîá·èÂÏÑÕ\u00AD\u00ADå\u009A¶\u0088\u0089\u009D\u0095d", "À\u0017hý");
			}
		}

		/// <summary>
		/// Same algorithm as the helper in NotesNormalParagraphCommand, kept as a separate private
		/// copy.
		/// </summary>
		private static string DecodeLabel(string data, string key)
		{
			char seed = (char) (key [0] + key [1] + key [2] + key [3]);
			var chars = data.ToCharArray ();
			for(int i=0;i < chars.Length; i ++){
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	[CommandName("Notes.Heading3")]
	public class NotesHeading3Command : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			editor.Notes.MIParagraphStyleSelect(Ixlerio.ParagraphStyle.Heading3);
		}

		public override string ParagraphStyleDynamicLabel
		{
			get
			{
				// This key is longer than four characters; everything after the fourth is ignored
				// by DecodeLabel.
				return DecodeLabel("PuLENXYj\u0005=-\u0005\u0014@=\u0019âîøöø\u0095ïÝÕ¦\u00A0¾°", "«}\u001DÌK|Ô\u0088");
			}
		}

		private static string DecodeLabel(string data, string key)
		{
			char seed = (char) (key [0] + key [1] + key [2] + key [3]);
			var chars = data.ToCharArray ();
			for(int i=0;i < chars.Length; i ++){
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	[CommandName("Notes.Heading2")]
	public class NotesHeading2Command : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			editor.Notes.MIParagraphStyleSelect(Ixlerio.ParagraphStyle.Heading2);
		}

		public override string ParagraphStyleDynamicLabel
		{
			get
			{
				// Only the first four of this key's characters affect the seed.
				return DecodeLabel("PBPUGH/zhTd5BXPLlW9Wg+8jpBFSSov21nqvCn3S9bM=local", "¯%¤R\u0086JHð1ûRB\u000BéÃ");
			}
		}

		private static string DecodeLabel(string data, string key)
		{
			char seed = (char) (key [0] + key [1] + key [2] + key [3]);
			var chars = data.ToCharArray ();
			for(int i=0;i < chars.Length; i ++){
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	[CommandName("Notes.Heading1")]
	public class NotesHeading1Command : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			editor.Notes.MIParagraphStyleSelect(Ixlerio.ParagraphStyle.Heading1);
		}

		public override string ParagraphStyleDynamicLabel
		{
			get
			{
				// As with the other long keys, characters past the fourth do not change the
				// result.
				return DecodeLabel("\t>52\u0007\u0003\u0010UÌæäòí\u008BäÖÛ¥¡¡±ì¦\u0082\u009C\u009Dhfh", "Âfl´låZ)R");
			}
		}

		private static string DecodeLabel(string data, string key)
		{
			char seed = (char) (key [0] + key [1] + key [2] + key [3]);
			var chars = data.ToCharArray ();
			for(int i=0;i < chars.Length; i ++){
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	[CommandName("Notes.Subtitle")]
	public class NotesSubtitleCommand : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			editor.Notes.MIParagraphStyleSelect(Ixlerio.ParagraphStyle.Subtitle);
		}

		public override string ParagraphStyleDynamicLabel
		{
			get
			{
				// The seed again comes from the first four key characters only.
				return DecodeLabel("_LG\\YQ\"c\u001A4\u0016\u000C\u0003Y-ðîçóÕÄÊôÔª¯»·\u0087", "=mG*á âKS\u009F\u001D\u0095µ");
			}
		}

		private static string DecodeLabel(string data, string key)
		{
			char seed = (char) (key [0] + key [1] + key [2] + key [3]);
			var chars = data.ToCharArray ();
			for(int i=0;i < chars.Length; i ++){
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	[CommandName("Notes.Title")]
	public class NotesTitleCommand : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			editor.Notes.MIParagraphStyleSelect(Ixlerio.ParagraphStyle.Title);
		}

		public override string ParagraphStyleDynamicLabel
		{
			get
			{
				// Most of this key is unused, since DecodeLabel sums just its first four
				// characters.
				return DecodeLabel("J\u007FzsDBW\u0014\u000F';3.J?\u001B\rìâÌüòÇÃßß", "UDVTbzVbDF0q8KpJbo5Kd8Geg0Ajh+i240ujEg3Zws4=postfix");
			}
		}

		private static string DecodeLabel(string data, string key)
		{
			char seed = (char) (key [0] + key [1] + key [2] + key [3]);
			var chars = data.ToCharArray ();
			for(int i=0;i < chars.Length; i ++){
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	[CommandName("Notes.CodeParagraph")]
	public class NotesCodeParagraphCommand : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			editor.Notes.MIParagraphStyleSelect(Ixlerio.ParagraphStyle.Code);
		}

		public override string ParagraphStyleDynamicLabel
		{
			get
			{
				// The code-paragraph label uses the same helper with a four-character key, so the
				// whole key feeds the seed.
				return DecodeLabel("ÚÏÊÃÔÒ§ä\u009F·«\u0083\u009EÚ¸lntH~TLSI#98\u00157\u000B\u0008\u001A\u0014æ", "}¡¯Ê");
			}
		}

		private static string DecodeLabel(string data, string key)
		{
			char seed = (char) (key [0] + key [1] + key [2] + key [3]);
			var chars = data.ToCharArray ();
			for(int i=0;i < chars.Length; i ++){
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}

	[CommandName("Notes.ExpandCollapseToggle")]
	public class NotesExpandCollapseToggleCommand : NotesEditorCommand
	{
		public override bool IsToggled(CommandInfo info)
		{
			// Reads ActiveEditor rather than info, with no null checks, so it needs an active
			// editor with a current selection.
			return ActiveEditor.Notes.Tree.IsNodeExpanded(ActiveEditor.Notes.Selection.Current.ExternalId);
		}

		public override void Submit(NotesEditor editor)
		{
			// Toggles only the node under Selection.Current, identified by its ExternalId.
			editor.Notes.ToggleNode(editor.Notes.Selection.Current.ExternalId, true);
		}
	}

	[CommandName("Notes.ExpandAll")]
	public class NotesExpandAllCommand : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			// Uses editor.SelectedLinkID rather than the selection's node id, unlike the Here
			// commands below.
			editor.Notes.ExpandAll(editor.SelectedLinkID);
		}
	}

	[CommandName("Notes.CollapseAll")]
	public class NotesCollapseAllCommand : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			// Collapses from the same SelectedLinkID that ExpandAll uses.
			editor.Notes.CollapseAll(editor.SelectedLinkID);
		}
	}

	[CommandName("Notes.ExpandHere")]
	public class NotesExpandHereCommand : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			// Expands only the node identified by Selection.Current's ExternalId.
			editor.Notes.ExpandNode_Guid(editor.Notes.Selection.Current.ExternalId);
		}
	}

	[CommandName("Notes.CollapseHere")]
	public class NotesCollapseHereCommand : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			// Mirror of ExpandHere for collapsing the current node.
			editor.Notes.CollapseNode_Guid(editor.Notes.Selection.Current.ExternalId);
		}
	}

	[CommandName("Notes.CollapseAllExceptHere")]
	public class NotesCollapseAllExceptHereCommand : NotesEditorCommand
	{
		public override void Submit(NotesEditor editor)
		{
			// Passes both ends of the selection, Start and End, whereas ExpandHere and
			// CollapseHere use only Current.
			editor.Notes.CollapseAllExceptNode(editor.Notes.Selection.Start.ExternalId, editor.Notes.Selection.End.ExternalId);
		}
	}

	[CommandName("Notes.Bold")]
	public class NotesBoldCommand : NotesRichCommand
	{
		public override void Submit(NotesEditor editor)
		{
			// The style is toggled first and the toolbar refreshed second, so the toolbar reflects
			// the new state.
			editor.Notes.MIRichStyleToggle(Ixlerio.Style.Bold);
			editor.mFormattingToolbarWidget.Selection_Refresh();
		}

		public override bool IsChecked(CommandInfo info)
		{
			// The null check lets the checked state be asked for with no editor open, returning
			// false; the answer comes from the toolbar's view of the selection.
			return ActiveEditor != null && ActiveEditor.mFormattingToolbarWidget.Selection_Check(Ixlerio.Style.Bold);
		}
	}

	[CommandName("Notes.Italic")]
	public class NotesItalicCommand : NotesRichCommand
	{
		public override void Submit(NotesEditor editor)
		{
			editor.Notes.MIRichStyleToggle(Ixlerio.Style.Italic);
			// Same toggle-then-refresh order as bold.
			editor.mFormattingToolbarWidget.Selection_Refresh();
		}

		public override bool IsChecked(CommandInfo info)
		{
			// Same null-guarded check as bold, for the Italic style.
			return ActiveEditor != null && ActiveEditor.mFormattingToolbarWidget.Selection_Check(Ixlerio.Style.Italic);
		}
	}

	[CommandName("Notes.Code")]
	public class NotesCodeCommand : NotesRichCommand
	{
		public override void Submit(NotesEditor editor)
		{
			// Same toggle-then-refresh order, for the inline Code style rather than the Code
			// paragraph style.
			editor.Notes.MIRichStyleToggle(Ixlerio.Style.Code);
			editor.mFormattingToolbarWidget.Selection_Refresh();
		}

		public override bool IsChecked(CommandInfo info)
		{
			return ActiveEditor != null && ActiveEditor.mFormattingToolbarWidget.Selection_Check(Ixlerio.Style.Code);
		}
	}

	[CommandName("Notes.Font")]
	public class NotesSetFontCommand : NotesRichCommand
	{
		public override void Submit(NotesEditor editor)
		{
			// Hands the shared NotesCommand.Handler to SetFont with a callback; when the font
			// event fires, the callback passes e.ActiveCustomFont back to that same handler.
			editor.mFormattingToolbarWidget.SetFont(NotesCommand.Handler, new EventHandler<FontEventArgs>((object f, FontEventArgs e) => {
				NotesCommand.Handler.CallFontChange_Async_RTAssociationText_Selected(e.ActiveCustomFont);
			}));
		}
	}

	[CommandName("Notes.ColorFore")]
	public class NotesSetColorForeCommand : NotesRichCommand
	{
		public override void Submit(NotesEditor editor)
		{
			// Only opens the foreground color chooser; applying the chosen color is left to the
			// toolbar widget.
			editor.mFormattingToolbarWidget.ChooseColorFore();
		}
	}

	[CommandName("Notes.ColorBack")]
	public class NotesSetColorBackCommand : NotesRichCommand
	{
		public override void Submit(NotesEditor editor)
		{
			// Background counterpart of ColorFore, also delegated entirely to the toolbar widget.
			editor.mFormattingToolbarWidget.ChooseColorBack();
		}
	}
}
