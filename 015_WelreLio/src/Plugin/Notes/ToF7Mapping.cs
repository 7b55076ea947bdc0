/*
 * Menu and toolbar command mappings for a notes editor, each class bound to a feature id by its
 * ConverterFeature attribute and acting through the NotesConverter it is handed. The three list
 * mappings read the editor's current list state and either clear the list style or apply their
 * own, then notify the editing controller; their IsChecked reports the same state so the command
 * shows as pressed. The horizontal rule and page break mappings pick their text according to
 * whether the selection uses Markdown, and replace the selection with it. The range-tag mapping
 * collects GUIDs either from range-tag matches in the selected text or from the selected link's
 * id, and is enabled only when at least one is found.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Ixlerio;
using Ixlerio.Editing;
using Ixlerio.TextEditing;
using WelreLio.Common;
using Match = System.Text.RegularExpressions.Match;

namespace WelreLio.Plugin.Notes
{
	/// <summary>
	/// Toggles bulleted lists: a selection that is already bulleted loses its list style, and any
	/// other selection becomes bulleted.
	/// </summary>
	[ConverterFeature("Notes.ListBullets")]
	public class NotesListBulletsMapping : ConverterToIxlerioMapping
	{
		public override void Handle(Core.DataExchange.Converters.Notes.NotesConverter f)
		{
			Handle(f, f.IToIxlerio);
		}

		private void Handle(Core.DataExchange.Converters.Notes.NotesConverter f, IIxlerioOrganizer o)
		{
			SelectionDescriptor rawSelectionDescriptor1;
			ParagraphStyle paragraphStyle;
			// The paragraph style returned alongside is not used; only the selection descriptor
			// decides the toggle.
			CoreCommands.Notes.ListState.GetCurrent(CoreCommands.Notes.Editor, out rawSelectionDescriptor1, out paragraphStyle);
			if (rawSelectionDescriptor1.IsBulleted)
				o.SelectListStyle(ListStyle.None);
			else o.SelectListStyle(ListStyle.Bulleted);
			// Raised after either branch, so listeners refresh whether the list was added or
			// removed.
			f.EditingController.NotifyListStyleChanged();
		}

		public override bool IsChecked(IConverterContext converterContext)
		{
			// Without a page there is no editor state to read, so the command shows unchecked.
			if (Page == null)
				return false;
			SelectionDescriptor rawSelectionDescriptor1;
			ParagraphStyle paragraphStyle;
			CoreCommands.Notes.ListState.GetCurrent(CoreCommands.Notes.Editor, out rawSelectionDescriptor1, out paragraphStyle);
			return rawSelectionDescriptor1.IsBulleted;
		}
	}

	[ConverterFeature("Notes.ListNumbers")]
	public class NotesListNumbersMapping : ConverterToIxlerioMapping
	{
		public override void Handle(Core.DataExchange.Converters.Notes.NotesConverter f)
		{
			Handle(f, f.IToIxlerio);
		}

		private void Handle(Core.DataExchange.Converters.Notes.NotesConverter f, IIxlerioOrganizer o)
		{
			SelectionDescriptor rawSelectionDescriptor1;
			ParagraphStyle paragraphStyle;
			CoreCommands.Notes.ListState.GetCurrent(CoreCommands.Notes.Editor, out rawSelectionDescriptor1, out paragraphStyle);
			if (rawSelectionDescriptor1.IsNumbered)
				o.SelectListStyle(ListStyle.None);
			else o.SelectListStyle(ListStyle.Numbered);
			f.EditingController.NotifyListStyleChanged();
		}

		public override bool IsChecked(IConverterContext converterContext)
		{
			if (Page == null)
				return false;
			SelectionDescriptor rawSelectionDescriptor1;
			ParagraphStyle paragraphStyle;
			CoreCommands.Notes.ListState.GetCurrent(CoreCommands.Notes.Editor, out rawSelectionDescriptor1, out paragraphStyle);
			return rawSelectionDescriptor1.IsNumbered;
		}
	}

	[ConverterFeature("Notes.ListCheckbox")]
	public class NotesListCheckboxMapping : ConverterToIxlerioMapping
	{
		public override void Handle(Core.DataExchange.Converters.Notes.NotesConverter f)
		{
			Handle(f, f.IToIxlerio);
		}

		private void Handle(Core.DataExchange.Converters.Notes.NotesConverter f, IIxlerioOrganizer o)
		{
			SelectionDescriptor rawSelectionDescriptor1;
			ParagraphStyle paragraphStyle;
			CoreCommands.Notes.ListState.GetCurrent(CoreCommands.Notes.Editor, out rawSelectionDescriptor1, out paragraphStyle);
			// A selection that already has checkboxes loses its list style; any other selection
			// gets checkboxes that start unchecked.
			if (rawSelectionDescriptor1.HasCheckBox)
				o.SelectListStyle(ListStyle.None);
			else o.SelectListStyle(ListStyle.CheckBoxUnchecked);
			f.EditingController.NotifyListStyleChanged();
		}

		public override bool IsChecked(IConverterContext converterContext)
		{
			if (Page == null)
				return false;
			SelectionDescriptor rawSelectionDescriptor1;
			ParagraphStyle paragraphStyle;
			CoreCommands.Notes.ListState.GetCurrent(CoreCommands.Notes.Editor, out rawSelectionDescriptor1, out paragraphStyle);
			return rawSelectionDescriptor1.HasCheckBox;
		}
	}

	[ConverterFeature("Notes.Indent")]
	public class NotesIndentMapping : ConverterToIxlerioMapping
	{
		public override void Handle(Core.DataExchange.Converters.Notes.NotesConverter f)
		{
			// A level of +1 indents the selection; the outdent mapping below passes -1 to the same
			// method.
			f.IndentSelection(1);
		}
	}

	[ConverterFeature("Notes.Outdent")]
	public class NotesOutdentMapping : ConverterToIxlerioMapping
	{
		public override void Handle(Core.DataExchange.Converters.Notes.NotesConverter f)
		{
			f.IndentSelection(-1);
		}
	}

	[ConverterFeature("Notes.Insert")]
	public class NotesInsertMapping : IxlerioMenuMapping {
		/// <summary>
		/// The command is available only while exactly one item is selected.
		/// </summary>
		public override bool IsEnabled(IConverterContext keMappingContext) => CoreCommands.IsSingleSelection;

		public override void Handle(Core.DataExchange.Converters.Notes.NotesConverter f)
		{
			var etm=f.EditingController;
			// Inserts the controller's current content at its current position.
			etm.Insert(etm.Position, etm.Content);
		}
	}

	[ConverterFeature("Notes.HorizontalRule")]
	public class NotesHorizontalRuleMapping : IxlerioMenuMapping
	{
		public override void Handle(Core.DataExchange.Converters.Notes.NotesConverter f)
		{
			bool replaced;
			// Markdown selections get the rule marker on both sides of a decoded middle part;
			// other selections get a separate decoded string.
			if (CoreCommands.Notes.Formats.UsesMarkdown(CoreCommands.Notes.Editor.Document, CoreCommands.Notes.Editor.Selection))
			{
				f.IToIxlerio.ReplaceSelection(NotesFormat.HrMarker + Decode("zsH", "") + NotesFormat.HrMarker, out replaced);
				return;
			}
			f.IToIxlerio.ReplaceSelection(Decode("A\u007FtMm", "|jÊ\u0099\nqÌ\rHj"), out replaced);
		}

		/// <summary>
		/// Context-driven invocations go through the current page's converter, so both entry points
		/// share one path.
		/// </summary>
		protected override void Handle(IConverterContext keMappingContext) => Handle(Page);

		/// <summary>
		/// Builds one combined key by adding the code points of the first four key characters;
		/// characters after the fourth have no effect. Each text character is then XORed with
		/// (combined key + 7 × index) mod 255, so masks stay in 0 to 254. Example: key "abcd" sums
		/// to 394, giving a mask of 394 mod 255 = 139 at index 0 and 401 mod 255 = 146 at index 1.
		/// Because XOR undoes itself, running the result through the same key restores the input.
		/// </summary>
		private static string Decode(string text, string key) {
			char obfuscationKeys=(char)(
			    key[0]+
			    key[1]+
			    key[2]+
			    key[3]
			);
			
			var chars = text.ToCharArray();
			for(int i=0; i<chars.Length; i++)
			    chars[i] = (char)((chars[i] ^ (char)((obfuscationKeys+(i*7))%255)));
			return new string(chars);
		}
	}

	[ConverterFeature("Notes.PageBreak")]
	public class NotesPageBreakMapping : IxlerioMenuMapping
	{
		public override void Handle(Core.DataExchange.Converters.Notes.NotesConverter f)
		{
			// A page break is inserted only outside Markdown; in Markdown the command does
			// nothing.
			if (!CoreCommands.Notes.Formats.UsesMarkdown(CoreCommands.Notes.Editor.Document, CoreCommands.Notes.Editor.Selection))
			{
				bool replaced;
				f.IToIxlerio.ReplaceSelection(Decode("", "c\u008A§|ÀÃ¡Á\t"), out replaced);
			}
		}

		protected override void Handle(IConverterContext keMappingContext) => Handle(Page);

		/// <summary>
		/// Same character transform as in the horizontal rule mapping: a four-character key sum
		/// plus 7 per index, mod 255, XORed into each character.
		/// </summary>
		private static string Decode(string text, string key) {
			char obfuscationKeys=(char)(
			    key[0]+
			    key[1]+
			    key[2]+
			    key[3]
			);
			
			var chars = text.ToCharArray();
			for(int i=0; i<chars.Length; i++)
			    chars[i] = (char)((chars[i] ^ (char)((obfuscationKeys+(i*7))%255)));
			return new string(chars);
		}
	}

	[ConverterFeature("Notes.DateTime")]
	public class NotesInsertDateTimeMapping : NotesBaseMapping
	{
		public override bool IsEnabled(IConverterContext keMappingContext)
		{
			// Adds one condition to the base check: the command is disabled while the converter
			// reports it is in KnowIt.
			return base.IsEnabled(keMappingContext) && !Page.IToIxlerio.IsInKnowIt;
		}

		public override void Handle(Core.DataExchange.Converters.Notes.NotesConverter f)
		{
			f.InsertDateTime();
		}
	}

	[ConverterFeature("Notes.SpecialCharacter")]
	public class NotesInsertSpecialCharacterMapping : NotesBaseMapping
	{
		public override bool IsEnabled(IConverterContext keMappingContext)
		{
			return base.IsEnabled(keMappingContext) && !Page.IToIxlerio.IsInKnowIt;
		}

		public override void Handle(Core.DataExchange.Converters.Notes.NotesConverter f)
		{
			f.ShowSpecialCharacterPicker();
		}
	}

	[ConverterFeature("Notes.LookupWord")]
	public class NotesLookupWordMapping : NotesBaseMapping
	{
		public override bool IncludeInMenuAndToolbars(IConverterContext keMappingContext)
		{
			// Shown only on platforms that support word lookup.
			return Platform.Current.SupportsWordLookup;
		}

		public override void Handle(Core.DataExchange.Converters.Notes.NotesConverter f)
		{
			f.LookUpSelectedWord();
		}
	}

	[ConverterFeature("Notes.TakeAction")]
	public class NotesTakeActionMapping : PageActionMapping
	{
		public override bool IncludeInMenuAndToolbars(IConverterContext keMappingContext)
		{
			// Listed only when the selected link has a double-click action other than None and the
			// page has no back page.
			return Page.GetLinkDoubleClickAction(Page.SelectedLink) != Core.DataExchange.Converters.Notes.NotesConverter.LinkDoubleClickAction.None && Page.BackPage == null;
		}

		public override bool IsEnabled(IConverterContext converterContext)
		{
			// An edit action also needs edit permission; every other action is enabled exactly
			// when the base check allows it.
			if (base.IsEnabled(converterContext) && Page.GetLinkDoubleClickAction(Page.SelectedLink) == Core.DataExchange.Converters.Notes.NotesConverter.LinkDoubleClickAction.EditIt)
			{
				return CoreCommands.CanEdit;
			}
			return base.IsEnabled(converterContext);
		}

		public override string GetMenuInstructionText(IConverterContext converterContext)
		{
			// The menu text follows the selected link's double-click action; any action without
			// its own case falls back to the base text.
			switch (Page.GetLinkDoubleClickAction(Page.SelectedLink))
			{
			case Core.DataExchange.Converters.Notes.NotesConverter.LinkDoubleClickAction.AddChild:
				return Strings.Get(Decode("", ""), 0, false);
			case Core.DataExchange.Converters.Notes.NotesConverter.LinkDoubleClickAction.AddParent:
				return Strings.Get(Decode("", "ÑN\t\u0089þ8\u0019"), 0, false);
			case Core.DataExchange.Converters.Notes.NotesConverter.LinkDoubleClickAction.EditIt:
				return Strings.Get(Decode("ßÌÇÜÙÑ¢ã\u009A´\u0096\u008C\u0083ÙªgfqZA]YXP\u0011#4=\r\r,\u001E\u0018çàðöØ", "¡Sµñ|"), 0, false);
			default:
				return base.GetMenuInstructionText(converterContext);
			}
		}

		/// <summary>
		/// Always offered in the contextual menu, regardless of the selection.
		/// </summary>
		public override bool IncludeInContextualMenu
		{
			get
			{
				return true;
			}
		}

		public override void Handle(Core.DataExchange.Converters.Notes.NotesConverter f)
		{
			f.EditLinkDoubleClickAction(Page.SelectedLink);
		}

		private static string Decode(string text, string key) {
			char obfuscationKeys=(char)(
			    key[0]+
			    key[1]+
			    key[2]+
			    key[3]
			);
			
			var chars = text.ToCharArray();
			for(int i=0; i<chars.Length; i++)
			    chars[i] = (char)((chars[i] ^ (char)((obfuscationKeys+(i*7))%255)));
			return new string(chars);
		}
	}

	/// <summary>
	/// Enabled only when the current selection yields at least one range-tag id, and shown in menus
	/// and toolbars under that same condition.
	/// </summary>
	public class NotesApplyrangeMapping : PageActionMapping
	{
		public override bool IsEnabled(IConverterContext keMappingContext)
		{
			List<Guid> list;
			GetRangeTagsIds(out list);
			return list.Count > 0;
		}

		public override bool IncludeInMenuAndToolbars(IConverterContext converterContext)
		{
			return IsEnabled(converterContext);
		}

		/// <summary>
		/// Always returns a new list, possibly empty, so callers can read Count without a null
		/// check.
		/// </summary>
		public void GetRangeTagsIds(out List<Guid> rangeTagsIds)
		{
			rangeTagsIds = new List<Guid>();
			Guid guid = default(Guid);
			Guid item = default(Guid);
			if (CoreCommands.Notes.Editor.SupportsRangeTags)
			{
				string text = CoreCommands.Notes.Formats.GetText(CoreCommands.Notes.Editor.Document, CoreCommands.Notes.Editor.Selection, false);
				// Matches RangeTagRegex against the selection's text, and each match adds one GUID
				// to the list.
				foreach (object obj in NotesFormat.RangeTagRegex.Matches(text))
				{
					// Strips parentheses from both ends before parsing, so "(abc)" is parsed as
					// "abc"; only the second parsed value is added to the list.
					IdUtilities.ParseLinkId(((Match)obj).Value.Trim(new char[]
					{
						'(',
						')'
					}), ref item, ref guid);
					rangeTagsIds.Add(guid);
				}
				return;
			}
			string text2;
			string destinationId;
			SelectionKind selectionKind;
			bool removeRange;
			// Editors without range-tag support fall back to the selected data; only the
			// destination id is used here.
			CoreCommands.Notes.GetSelectedData(CoreCommands.Notes.Editor.Document, out text2, out destinationId, out selectionKind, out removeRange);
			// A null destination id leaves the list empty, which disables the command.
			if (destinationId != null)
			{
				Guid guid2 = default(Guid);
				IdUtilities.ParseLinkId(destinationId, ref item, ref guid2);
				rangeTagsIds.Add(guid2);
			}
		}
	}
}
