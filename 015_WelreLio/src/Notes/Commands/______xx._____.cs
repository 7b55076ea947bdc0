/*
 * Defines the note editor's commands, each tagged with a Command id and exposing visibility,
 * enablement and label checks alongside an Execute that takes the active NotePanel. Most Execute
 * methods hand straight off to a NotePanel or editor-bar method; the larger ones first work out a
 * text range from the editor selection or look up a thought through the host's repository. Four
 * classes carry identical private Decode helpers that build label keys, icon suffixes and messages
 * at run time. The commands keep no state of their own and read only the Host and NoteView members
 * they inherit.
 */
using System;
using System.Linq;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Notes;
using WelreLio.Core.Results;
using WelreLio.Data;

namespace WelreLio.Notes.Commands
{
	[Command("Notes.ExtractChildThought")]
	public class ExtractChildThoughtCommand : NoteEditorCommand
	{
		/// <summary>
		/// Adds a read-only check on top of the base conditions, so the command is never enabled in
		/// a read-only editor.
		/// </summary>
		public override bool IsEnabled(CommandEvent commandEvent)
		{
			return base.IsEnabled(commandEvent) &&
				!Host.TextEditor.IsReadOnly;
		}

		public override bool IsVisible(CommandEvent commandEvent)
		{
			bool hasLineBreak;

			// A selection on one document line counts only if its text contains a soft line break;
			// a selection across document lines always counts.
			if (Host.TextEditor.Document.IsSingleLine(Host.TextEditor.Selection.Start,
				Host.TextEditor.Selection.End))
			{
				hasLineBreak = Host.TextEditor.Document.GetText(Host.TextEditor.Selection.Start,
					Host.TextEditor.Selection.End, false)
					.Contains(Ixlerio.Text.TextUtils.SoftLineBreak);
			}
			else
			{
				hasLineBreak = NoteView.Editor.Selection.Start.Line != NoteView.Editor.Selection.End.Line;
			}

			return hasLineBreak
				&& NoteView.Mode == NoteViewState.DisplayMode.Edit
				&& NoteView.HasFocus();
		}

		public override void Execute(NotePanel panel)
		{
			// Both branches fill start, end and text before the single hand-off to the panel.
			Ixlerio.TextModel.TextPosition start, end;
			string text;

			if (Host.TextEditor.Document.IsSingleLine(Host.TextEditor.Selection.Start,
				Host.TextEditor.Selection.End))
			{
				start = Host.TextEditor.Selection.Start;
				end = Host.TextEditor.Selection.End;

				var lineText = Host.TextEditor.Document.GetLineText(
					start.Line);

				var firstColumn = start.Column;
				var lastColumn = end.Column;

				// Widens the selection to whole soft-break parts of the first segment that
				// overlaps it. For example, if a segment holds "ab", a break, then "cd" from
				// column 0 and the selection spans columns 3 to 4, "ab" ends at 2 and is skipped.
				// "cd" starts at 3 and ends at 5, so firstColumn stays 3 and lastColumn becomes 5.
				foreach (var segment in Ixlerio.Text.TextUtils.SplitSegments(lineText, false).ToList())
				{
					// A segment overlaps when it reaches the selection start and begins no later
					// than the selection end; touching edges count as overlap because both tests
					// are inclusive.
					if (lineText.IndexOf(segment) + segment.Length >= start.Column
						&& lineText.IndexOf(segment) <= end.Column)
					{
						foreach (var part in segment.Split(Ixlerio.Text.TextUtils.SoftLineBreak).ToList())
						{
							if (lineText.IndexOf(part) + part.Length >= start.Column
								&& lineText.IndexOf(part) <= end.Column)
							{
								firstColumn = Math.Min(firstColumn, lineText.IndexOf(part));

								lastColumn = Math.Max(lastColumn, lineText.IndexOf(part) + part.Length);
							}
						}

						// Only the first overlapping segment is widened; later segments are never
						// examined.
						break;
					}
				}

				start = new Ixlerio.TextModel.TextPosition(start.Line, firstColumn);
				end = new Ixlerio.TextModel.TextPosition(end.Line, lastColumn);

				text = Host.TextEditor.Document.GetText(start, end, true);
				// Each soft line break in the extracted text is replaced by the decoded string
				// before the text is handed on.
				text = text.Replace(Ixlerio.Text.TextUtils.SoftLineBreak, Decode("\u0080", "V)f¤ßå\u00ADÊ"));
			}
			else
			{
				int endLine = Host.TextEditor.Selection.End.Line;

				// Across several lines the range always grows to whole lines: column 0 of the
				// first line through the full length of the last line.
				start = new Ixlerio.TextModel.TextPosition(Host.TextEditor.Selection.Start.Line,
					0);

				end = new Ixlerio.TextModel.TextPosition(endLine,
					Host.TextEditor.Document.GetLineText(endLine).Length);

				text = Host.TextEditor.Document.GetText(start, end, true);
			}

			panel.ExtractChildThought
				(start,
				end,
				text);
		}

		/// <summary>
		/// Sums the first four key characters into a seed, so the key needs at least four
		/// characters. It XORs character i with (seed + 7·i) % 255; a seed of 100 gives masks 100,
		/// 107, 114 and so on. Each mask is below 255, so only the low eight bits change, and
		/// applying it a second time restores the input.
		/// </summary>
		private static string Decode(string encoded, string key)
		{
			var seed = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}

			return new string(chars);
		}
	}

	[Command("Notes.PopUpTOC")]
	public class PopUpTocCommand : NoteViewCommand
	{
		public override bool IsEnabled(CommandEvent commandEvent)
		{
			if (base.IsEnabled(commandEvent))
			{
				// Builds the table of contents with the view's configured style and a second
				// argument of 0. The command is enabled only when the result is neither the empty
				// marker nor a zero-length string.
				var tableOfContents = NoteView.Content.GetTableOfContents(
					NoteView.Options.TocStyle, 0
				);

				return tableOfContents != Ixlerio.Text.TextDefaults.EmptyMarker
					&& tableOfContents.Length > 0;
			}

			return false;
		}

		public override void Execute(NotePanel panel)
		{
			TocPopup popup = new TocPopup(NoteView);
			popup.Open();
		}
	}

	[Command("Notes.ActivateMentionedThought")]
	public class ActivateMentionedThoughtCommand : NoteViewCommand
	{
		public override bool IsVisible(CommandEvent commandEvent)
		{
			// Visible only when the view has a mentioned link and the repository can resolve its
			// thought, so a link to a missing thought hides the command.
			return 
				NoteView.MentionedLink != null
				&& ((IThoughtRepository)Host.Brain)
					.GetThought(NoteView.MentionedLink.ThoughtId)
				.IsSuccess();
		}

		public override bool ShowsIcon
		{
			get { return false; }
		}

		public override string GetLabel(CommandEvent commandEvent)
		{
			string thoughtName = "";

			// Repeats the lookup done for visibility; if it fails, the label is still built but
			// with an empty name.
			ThoughtResult result = 
				((IThoughtRepository)Host.Brain)
					.GetThought(NoteView.MentionedLink.ThoughtId);

			if (result.IsSuccess())
			{
				thoughtName = result.Thought.Name;
			}

			// The decoded key plus LabelKeySuffix picks the localized label, and the thought name
			// fills its single placeholder.
			return Localizer.GetText(
				Decode("I~urGCP\u0015", "Þñ'\u0012ð") + LabelKeySuffix,
				new[] { thoughtName }
			);
		}

		public override void Execute(NotePanel panel)
		{
			// Activation is deferred: the panel lets the user pick a thought and then calls
			// OnThoughtChosen with its id.
			panel.ChooseThought(OnThoughtChosen);
		}

		private static string Decode(string encoded, string key)
		{
			var seed = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}

			return new string(chars);
		}

		void OnThoughtChosen(Guid thoughtId)
		{
			((IThoughtRepository)Host.Brain).ActivateThought(thoughtId, true, null);
		}
	}

	[Command("Notes.LinkMentionedThought")]
	public class LinkMentionedThoughtCommand : NoteEditorCommand
	{
		public override bool IsVisible(CommandEvent commandEvent)
		{
			Ixlerio.Links.BelleRen link =
				Host.TextEditor.GetLinkAt(
					Host.TextEditor.Selection.Start
				);

			// Because && binds tighter than ||, the command is visible either when the link
			// resolves to a thought or whenever an element is selected.
			return link != null
				&&
				((IThoughtRepository)Host.Brain)
					.GetThought(link.ThoughtId)
				.IsSuccess()
					||
				NoteView.SelectedElement != null;
		}

		public override string IconName
		{
			get
			{
				// The icon name is the base icon name with a decoded suffix appended.
				return base.IconName
					+ Decode(
						"¾mevpN@",
						"\u0094$Zé"
					);
			}
		}

		public override bool IsEnabled(CommandEvent commandEvent)
		{
			if (base.IsEnabled(commandEvent))
			{
				Host.TextEditor.GetLinkAt(
					Host.TextEditor.Selection.Start
				);

				Ixlerio.Text.ParagraphFormat paragraphFormat;
				Ixlerio.Text.CharacterFormat characterFormat;

				// Reads the formatting of the whole selection; the command is disabled when that
				// text is monospace or sits in a code block.
				Host.TextEditor.Formatting
					.GetFormat
					(Host.TextEditor.Selection,
							out paragraphFormat,
							out characterFormat);

				return !characterFormat.IsMonospace
						&& !paragraphFormat.IsCodeBlock;
			}

			return false;
		}
		
		private static string Decode(string encoded, string key)
		{
			var seed = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}

			return new string(chars);
		}

		public override string GetLabel(CommandEvent commandEvent)
		{
			Ixlerio.Links.BelleRen link = Host.TextEditor.GetLinkAt(Host.TextEditor.Selection.Start);

			// Labels fall into three cases. A link at the selection start gives a thought label, a
			// selected image gives a fixed label, and any other element kind throws with the kind
			// appended to the message.
			if (link != null)
			{
				string thoughtName = "";

				Guid thoughtId = link.ThoughtId;

				ThoughtResult result = ((IThoughtRepository)Host.Brain).GetThought(thoughtId);

				if (result.IsSuccess())
				{
					thoughtName = result.Thought.Name;
				}

				return Localizer.GetText(
					Decode("¶\u0093ifswD\t", "£]{ì")
					+ LabelKeySuffix,
					new[] { thoughtName }
				);
			}
			else if (NoteView.SelectedElement.Kind == NoteElement.ElementKind.Image)
			{
				return Localizer.GetText(
					Decode("y.%\"73\0E<\u0016ôâý»ÐÊÄÚì×¯¾\u0099¾\u008C\u009D\u0099\u0098\u0090", "+\u00A0\u001DQAÃ·ãéã"),
					0, false
				);
			}
			else
			{
				throw new Exception(
					Decode(",îâöåùÀÞÔÜ\u009F¥¢¹¶\u0083\u0087\u0094×", "û«²µÄŶ±â")
					+ $"{NoteView.SelectedElement.Kind}");
			}
		}

		public override bool ShowsShortcut
		{
			get { return false; }
		}

		public override void Execute(NotePanel panel)
		{
			panel.LinkMentionedThought();
		}
	}

	[Command("Notes.InsertLink")]
	public class InsertLinkCommand : NoteInsertCommand
	{
		public override bool IsVisible(CommandEvent commandEvent)
		{
			return NoteView != null;
		}
		
		public override bool IsEnabled(CommandEvent commandEvent)
		{
			// The checks run in order: base conditions, read-only editor, then link info at the
			// selection start, and only after those Host.CanEdit.
			if (!base.IsEnabled(commandEvent) ||
				Host.TextEditor.IsReadOnly)
			{
				return false;
			}

			string linkText,
				linkTarget;

			bool isInvalid;

			Ixlerio.TextModel.TextPosition linkStart,
			linkEnd;

			NoteView.Editor.GetLinkInfo(Host.TextEditor.Selection.Start,
										out linkText,
										out linkTarget,
										out linkStart,
										out linkEnd,
										out isInvalid);

			// An invalid link at the selection start disables insertion even when editing is
			// otherwise allowed.
			if (isInvalid) {
				return false;
			}

			return Host.CanEdit;
		}


		public override string GetLabel(CommandEvent commandEvent)
		{
			Ixlerio.TextModel.TextPosition linkPosition;

			// The label key depends on whether a link is found at the caret. When NoteView is null
			// the first test fails, so the second label is used.
			if (NoteView != null &&
				!NoteView.TryFindLink(
					NoteView.Caret,
					out linkPosition)
				)
			{
				return Localizer.GetText(
					Decode(
						"",
						"ÛKJt\u0094ë\u0008Â"), 0, false);
			}

			return Localizer.GetText(
				Decode(
					"ÔñÈÁÒÔ¥æ\u0081¹©\u0081\u0098Ü¼ea{ZtJ@",
					""), 0, false);
		}

		private static string Decode(string encoded, string key)
		{
			char seed = (char)(key[0]
				+ key[1]
				+ key[2]
				+ key[3]);
			var chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}

			return new string(chars);
		}

		public override string IconName
		{
			get
			{
				return base.IconName
					+ Decode(
						"äÄÚß«§·",
						"\u0082`vMNõOL");
			}
		}

		public override bool OpensDialog {
			get
			{
				return true;
			}
		}

		public override void Execute(NotePanel panel)
		{
			panel.InsertLink();
		}
	}

	[Command("Notes.InsertTable")]
	public class InsertTableCommand : NoteInsertCommand
	{
		public override bool IsEnabled(CommandEvent commandEvent)
		{
			// A table cannot be inserted when the selection starts on a line that is already part
			// of a table.
			if (!base.IsEnabled(commandEvent) ||
				Host.TextEditor.Document.IsTableLine(
					Host.TextEditor.Selection.Start.Line))
			{
				return false;
			}

			return Host.CanEdit;
		}

		public override void Execute(NotePanel panel)
		{
			WindowFrame picker = new TablePicker(panel.EditorBar.TableButton, panel);
			// Places the picker directly below the table button: for a button at screen y 100 and
			// height 24, the picker opens at y 124.
			Point location = WidgetHelper.Current.GetScreenLocation(
				panel.EditorBar.TableButton);

			location.Y +=
				panel.EditorBar.TableButton.ScreenBounds.Height;

			picker.Location = location;
			picker.Show();
		}
	}

	[Command("Notes.InsertMathematicalExpression")]
	public class InsertMathematicalExpressionCommand : NoteInsertCommand
	{
		public override void Execute(NotePanel panel)
		{
			panel.InsertMathExpression();
		}
	}

	[Command("Notes.InsertImage")]
	public class InsertImageCommand : NoteInsertCommand
	{
		public override void Execute(NotePanel panel)
		{
			panel.InsertImage();
		}
	}

	[Command("Notes.InsertTOC")]
	public class InsertTocCommand : NoteInsertCommand
	{
		public override void Execute(NotePanel panel)
		{
			panel.InsertTableOfContents();
		}
	}

	[Command("Notes.FindReplace")]
	public class FindReplaceCommand : NoteFindCommand
	{
		public override void Execute(NotePanel panel)
		{
			panel.EditorBar.ShowFindReplace();
		}
	}

	[Command("Notes.FindNext")]
	public class FindNextCommand : NoteFindCommand
	{
		public override void Execute(NotePanel panel)
		{
			// FindNext(true) and FindPrevious's FindNext(false) differ only in this flag; the same
			// holds for the two replace commands below.
			panel.EditorBar.FindNext(true);
		}
	}

	[Command("Notes.FindPrevious")]
	public class FindPreviousCommand : NoteFindCommand
	{
		public override void Execute(NotePanel panel)
		{
			panel.EditorBar.FindNext(false);
		}
	}

	[Command("Notes.ReplaceNext")]
	public class ReplaceNextCommand : NoteFindCommand
	{
		public override void Execute(NotePanel panel)
		{
			panel.EditorBar.ReplaceNext(true);
		}
	}

	[Command("Notes.ReplacePrevious")]
	public class ReplacePreviousCommand : NoteFindCommand
	{
		public override void Execute(NotePanel panel)
		{
			panel.EditorBar.ReplaceNext(false);
		}
	}
}
