/*
 * Implements the notes editor's editing commands, clipboard, speech, appearance and saving by
 * forwarding them to the wrapped objects _x_xxxxxxxx_xxx_xx_, ____xx___xx_x_____ and
 * _x_xxx_xxxxxx_x_x___xx. Most insert commands read the selection start, return early on a code
 * line (and for some, a table line), then insert or replace text. Edits pass through
 * OnTextChanged, which either handles a short input on a line tagged with InputTagId or raises
 * TextChanged and schedules a delayed save. Flush, which Dispose calls first, commits pending
 * input, edits, remaining tagged text, formatting and view state in that order. Remaining text is
 * saved under NoteId and TextVersion or sent to the owner of a linked note.
 */
using System;
using System.Text;
using Ixlerio;
using Ixlerio.Editor;
using Ixlerio.Text;

using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;

using WelreLio.Common;
using WelreLio.Common.Logging;

using WelreLio.Core;
using WelreLio.Core.Text;

using WelreLio.Desktop.Events;

using IEditor = Ixlerio.Editor.IIxlerioNotesEditor;

namespace WelreLio.Desktop {

	public partial class IxlerioNotesEditor : VBox, IEditor
	{
		public void InsertDate()
		{
			var now = DateTime.Now;
			string text;
			// The custom format is used only when it is both enabled and passes
			// DateFormat.IsValid. Otherwise the built-in DateTimeText format is used, so a bad
			// custom pattern never reaches ToString.
			if (DesktopApp.Preferences.UseCustomDateFormat
				&& DateFormat.IsValid(DesktopApp.Preferences.CustomDateFormat))
			{
				text = now.ToString(DateFormat.ToNetFormat(DesktopApp.Preferences.CustomDateFormat));
			}
			else
			{
				text = DateTimeText.Format(now, false, true, true, true, false);
			}
			// Plain text inserts at the caret. Rich text replaces the span from SelectionStart to
			// SelectionEnd, so any selected text is overwritten by the date.
			if (!_x_xxxxxxxx_xxx_xx_.IsRichText)
			{
				_x_xxxxxxxx_xxx_xx_.InsertText(text, out _);
				return;
			}
			_x_xxxxxxxx_xxx_xx_.ReplaceText(text
				, _x_xxxxxxxx_xxx_xx_.TextView.SelectionStart
				, _x_xxxxxxxx_xxx_xx_.TextView.SelectionEnd
				, out _
				, false);
		}

		public void InsertTable(int columns, int rows)
		{
			// Tables are not inserted inside a code line or an existing table line.
			if (____xx___xx_x_____.IsCodeLine(_x_xxxxxxxx_xxx_xx_.TextView.SelectionStart.Line)
				|| ____xx___xx_x_____.IsTableLine(_x_xxxxxxxx_xxx_xx_.TextView.SelectionStart.Line))
				return;
			var table = new StringBuilder();
			table.Append(Decrypt("\n", "ßªE0\u0018¢Ùô©é\u009C"));
			// Builds one leading fragment, then columns cell fragments and one row-ending fragment
			// per row. For example, columns 3 and rows 2 append six cell fragments and two row
			// endings.
			for (int k = 0; k < rows; k++)
			{
				for (int i = 0; i < columns; i++)
					table.Append(Decrypt("\u0002", ""));
				table.Append(Decrypt("+T", "\u0017®)h°\u009C³ûÆ¹"));
			}
			string tableText = table.ToString();
			// The selection start is captured before inserting, because InsertText moves the
			// caret.
			var selection = _x_xxxxxxxx_xxx_xx_.TextView.SelectionStart;
			_x_xxxxxxxx_xxx_xx_.InsertText(tableText, out _);
			// The caret goes to column 1 of the line after the original selection line, whatever
			// the line count of the inserted text.
			selection = new TextPosition(selection.Line + 1, 1);
			_x_xxxxxxxx_xxx_xx_.MoveCaret(selection, false, false);
		}

		public void InsertLink()
		{
			if (____xx___xx_x_____.IsCodeLine(_x_xxxxxxxx_xxx_xx_.TextView.SelectionStart.Line))
				return;
			// The URL comes back asynchronously through the event bus callback. The link is
			// inserted only when a requester calls it back, possibly after the caret has moved.
			EventBus.Get<LinkUrlRequestEvent>().Request(linkUrl =>
				{
					_x_xxxxxxxx_xxx_xx_.InsertLink(linkUrl
						, false
					);
				}
				);
		}

		public void InsertSeparator()
		{
			if (____xx___xx_x_____.IsCodeLine(_x_xxxxxxxx_xxx_xx_.TextView.SelectionStart.Line)
				|| ____xx___xx_x_____.IsTableLine(_x_xxxxxxxx_xxx_xx_.TextView.SelectionStart.Line))
			{
				return;
			}
			string result = NoteEditorService.SeparatorMarkup + Decrypt("[", "ÊÕ\u009E\u0012Aº");
			// When the caret is not at the start of its line, a prefix fragment is put before the
			// separator markup.
			if (_x_xxxxxxxx_xxx_xx_.TextView.SelectionStart.Column > 0)
				result = Decrypt(">", "\u0095~±n¼Ë") + result;
			_x_xxxxxxxx_xxx_xx_.InsertText(result, out _);
		}

		public void InsertPageBreak()
		{
			if (____xx___xx_x_____.IsCodeLine(_x_xxxxxxxx_xxx_xx_.TextView.SelectionStart.Line))
			{
				return;
			}
			string result = Decrypt("£ª", "") + NoteEditorService.PageBreakMarkup + Decrypt("\u0082\u0089", "e1[´\u00AD}éIÇ");
			_x_xxxxxxxx_xxx_xx_.InsertText(result, out _);
		}

		public void StopSpeaking()
		{
			DesktopApp.Speech.Stop();
		}

		public void SpeakSelection()
		{
			if (!DesktopApp.Speech.IsAvailable)
			{
				return;
			}
			// With no selection, the whole note is selected first, so the full text is spoken. The
			// selection stays in place afterwards.
			if (!_x_xxxxxxxx_xxx_xx_.TextView.HasSelection)
			{
				_x_xxxxxxxx_xxx_xx_.SelectAll(false
					, false
				);
			}
			string selectedText = GetSelectedText();
			DesktopApp.Speech.Speak(selectedText);
		}

		string GetSelectedText()
		{
			if (!_x_xxxxxxxx_xxx_xx_.TextView.HasSelection)
			{
				return "";
			}
			// A null result from GetText is turned into an empty string, so callers never receive
			// null.
			string result = ____xx___xx_x_____.GetText(_x_xxxxxxxx_xxx_xx_.TextView.SelectionStart,
				_x_xxxxxxxx_xxx_xx_.TextView.SelectionEnd, false);
			if (result == null)
				return "";
			return result;
		}

		public void ApplySpellCheckSetting()
		{
			if (____xx_xx_xxx__xxx___xx_.SpellChecker != null)
			{
				____xx_xx_xxx__xxx___xx_.SpellChecker.Enabled = DesktopApp.Preferences.SpellCheckEnabled;
			}
			// The view's own setting is changed only after the view is realized.
			if (IsRealized)
				_x_xxxxxxxx_xxx_xx_.SpellCheckEnabled = DesktopApp.Preferences.SpellCheckEnabled;
		}

		public void SetFocus()
		{
			_x_xxx_xxxxxx_x_x___xx.SetFocus();
		}

		public bool Sensitive
		{
			get => ____xx___xx_x_____.Sensitive;
			set => ____xx___xx_x_____.Sensitive = true;
		}

		public bool Paste()
		{
			bool plainText = false;
			// Plain-text paste applies only when the preference is on and the clipboard holds
			// neither an image nor a URI. Those two kinds always paste in their native form.
			if (DesktopApp.Preferences.PastePlainText
				&& !Clipboard.ContainsData(TransferDataType.Image)
				&& !Clipboard.ContainsData(TransferDataType.Uri))
			{
				plainText = true;
			}
			_x_xxx_xxxxxx_x_x___xx.Paste(plainText, DesktopApp.Preferences.PasteFormat);
			return true;
		}

		public bool PasteAlternate()
		{
			bool plainText = false;
			// The alternate paste inverts the plain-text preference and ignores the clipboard's
			// content kind.
			if (!DesktopApp.Preferences.PastePlainText)
			{
				plainText = true;
			}
			_x_xxx_xxxxxx_x_x___xx.Paste(plainText, DesktopApp.Preferences.PasteFormat);
			return true;
		}

		public bool Copy()
		{
			// A non-empty __x_x__x__xxx_xxxxxx_x__ blocks copying and publishes an informational
			// message instead. Cut uses the same check.
			if (!String.IsNullOrEmpty(__x_x__x__xxx_xxxxxx_x__))
				EventBus.Get<CopyBlockedEvent>().Publish(new BusMessage(MessageLevel.Info));
			else
				_x_xxx_xxxxxx_x_x___xx.Copy();
			return true;
		}

		public bool Cut()
		{
			if (!String.IsNullOrEmpty(__x_x__x__xxx_xxxxxx_x__))
				EventBus.Get<CutBlockedEvent>().Publish(new BusMessage(MessageLevel.Info));
			else
				_x_xxx_xxxxxx_x_x___xx.ExecuteCommand(EditorCommand.Cut);
			return true;
		}

		internal void Indent()
		{
			if (!____xx___xx_x_____.IsEditable)
				return;
			_x_xxx_xxxxxx_x_x___xx.ExecuteCommand(EditorCommand.Indent);
		}

		internal void Outdent()
		{
			if (!_x_xxxxxxxx_xxx_xx_.Document.IsEditable)
				return;
			_x_xxx_xxxxxx_x_x___xx.ExecuteCommand(EditorCommand.Outdent);
		}

		internal void MoveLineUp()
		{
			_x_xxx_xxxxxx_x_x___xx.ExecuteCommand(EditorCommand.MoveLineUp);
		}

		internal void MoveLineDown()
		{
			_x_xxx_xxxxxx_x_x___xx.ExecuteCommand(EditorCommand.MoveLineDown);
		}

		public bool CanUndo
			=> ____xx___xx_x_____.CanUndo;

		public bool CanRedo
			=> ____xx___xx_x_____.CanRedo;

		public void Undo()
		{
			_x_xxxxxxxx_xxx_xx_.Undo();
		}

		public void Redo()
		{
			_x_xxxxxxxx_xxx_xx_.Redo();
		}

		public bool FormatCurrentLine()
		{
			// Moves to line start and then extends to line end, so the LineCommand works on the
			// whole current line as the selection.
			_x_xxxxxxxx_xxx_xx_.MoveCaret(CaretMovement.LineStart
				, false
				, false
			);
			_x_xxxxxxxx_xxx_xx_.MoveCaret(CaretMovement.LineEnd
				, true
				, false
			);
			var lineCommand = new LineCommand();
			lineCommand.Initialize(_x_xxxxxxxx_xxx_xx_.TextView);
			lineCommand.Execute();
			// Adding the undo entry after Execute lets the line formatting be undone as one step.
			_x_xxxxxxxx_xxx_xx_.AddUndo(new UndoEntry(lineCommand)
				, false
			);
			return true;
		}

		public void SetToolbarVisible(bool visible)
		{
			____xx_xx_xxx__xxx___xx_.SetToolbarVisible(visible);
		}

		public Color TextColor
		{
			get => IxlerioColorConverter.ToXwt(_x_xxxxxxxx_xxx_xx_.Style.ForegroundColor);
			set => _x_xxxxxxxx_xxx_xx_.Style.ForegroundColor = IxlerioColorConverter.ToIxlerio(value);
		}

		public Color BackgroundColor
		{
			get => IxlerioColorConverter.ToXwt(_x_xxxxxxxx_xxx_xx_.Style.BackgroundColor);
			set => _x_xxxxxxxx_xxx_xx_.Style.BackgroundColor = IxlerioColorConverter.ToIxlerio(value);
		}

		public Font Font
		{
			get => Font.FromName(_x_xxxxxxxx_xxx_xx_.FontFamily).WithSize(_x_xxxxxxxx_xxx_xx_.FontSize);
			set
			{
				_x_xxxxxxxx_xxx_xx_.FontFamily = value.Family;
				// Xwt reports the font size as a double, and the editor stores it as a float.
				_x_xxxxxxxx_xxx_xx_.FontSize = (float)value.Size;
			}
		}

		void OnTextChanged(object sender, TextChangedEventArgs args)
		{
			// Rich text counts two units per typed action and plain text one. The check below
			// needs exactly that many inserted units, not at the line start, on a line tagged with
			// InputTagId.
			int actionLength = _x_xxxxxxxx_xxx_xx_.IsRichText ? 2 : 1;
			if (args.InsertedLength == actionLength
				&& args.Position.Column > actionLength - 1
				&& ____xx___xx_x_____.GetLineTag(args.Position.Line) == InputTagId)
			{
				string oldText = ____xx___xx_x_____.GetLineText(args.Position.Line);
				try
				{
					// Reads actionLength characters before the column and actionLength from it.
					// For example, plain text at column 5 reads the characters at 4 and 5. If the
					// line is too short, Substring throws, and the catch logs the error and goes
					// on normally.
					string insert = oldText.Substring(args.Position.Column - actionLength, actionLength * 2);
					if (!_x_xxxxxxxx_xxx_xx_.IsRichText && insert == Decrypt("Âû", "Eé\u0081è$vÅà½YD\r")
						|| _x_xxxxxxxx_xxx_xx_.IsRichText && insert == Decrypt("¨\u00A0_Q", ""))
					{
						// The replacement is deferred by 50 ms rather than made inside the change
						// handler. It removes actionLength units on each side of the position and
						// leaves the caret at the removal start.
						SafeDispatcher.StartTimer(50, () =>
						{
							var cursorSelectionBegin = TextPosition.Offset(args.Position, -actionLength);
							var cursorSelectionEnd = TextPosition.Offset(args.Position, actionLength);
							_x_xxxxxxxx_xxx_xx_.ReplaceText("", cursorSelectionBegin, cursorSelectionEnd, out _, false);
							_x_xxxxxxxx_xxx_xx_.Select(cursorSelectionBegin, cursorSelectionBegin, false);
							EventBus.Get<TabReplacedEvent>().Publish(new BusMessage(MessageLevel.Info));
							return false; // should not repeat
						});
					}
					// For a matching input line, TextChanged is not raised and no save is
					// scheduled, whether or not the text matched.
					return;
				}
				catch (Exception e)
				{
					____xx_x_xxx_xxx_xxx__xx.Error(LogMessage.Format(Decrypt("", "Á\u0086iOýÊ\u008AË¢") + e.Message));
				}
			}
			TextChanged?.Invoke(this, args);
			// Each ordinary change reschedules a save after the configured SaveDelay.
			__xxxxx_x___xxxxx_x_____.Schedule(___xx_xx_____xx____x_xxx.Settings.SaveDelay);
		}

		protected override void Dispose(bool disposing)
		{
			// Pending edits are flushed before the session handler is removed and the base class
			// is disposed.
			Flush(false);
			if (_xx_xxx__xxxxx_xx___xxx)
				___xx_xx_____xx____x_xxx.Session.StateChanged
					-= OnSessionStateChanged
				;
			base.Dispose(disposing);
			____xx___xx_x_____.TextChanged
				-= OnTextChanged
			;
			_x_xxx_xxxxxx_x_x___xx?.Release();
		}

		public bool IsRealized
			=> _x_xxx_xxxxxx_x_x___xx.IsRealized;

		public bool HasFocus
			=> _x_xxx_xxxxxx_x_x___xx.HasFocus;

		public bool IsEmpty
		{
			get
			{
				int noteNumberOfLines = ____xx___xx_x_____.LineCount;
				// Zero lines, or a single line with no characters, counts as empty. More than one
				// line is never empty, even when every line is blank.
				if (noteNumberOfLines == 0)
					return true;
				if (noteNumberOfLines > 1)
					return false;
				string firstLine = ____xx___xx_x_____.GetLineText(0);
				return firstLine.Length == 0;
			}
		}

		public Guid InputTagId
			=> _____x_x_xx_xxx_xxxxxx_x.InputTagId;

		public Guid LinkTagId
			=> _____x_x_xx_xxx_xxxxxx_x.LinkTagId;

		public Guid ImageTagId
			=> _____x_x_xx_xxx_xxxxxx_x.ImageTagId;

		public Guid AttachmentTagId
			=> _____x_x_xx_xxx_xxxxxx_x.AttachmentTagId;

		public Guid TableTagId
			=> _____x_x_xx_xxx_xxxxxx_x.TableTagId;

		public Guid CodeTagId
			=> _____x_x_xx_xxx_xxxxxx_x.CodeTagId;

		public Guid QuoteTagId
			=> _____x_x_xx_xxx_xxxxxx_x.QuoteTagId;

		public Guid TaskTagId
			=> _____x_x_xx_xxx_xxxxxx_x.TaskTagId;

		public Guid NoteId
		{
			get => ____xxx__x__x_xx__x__;
			private set
			{
				// The ID is copied to __xxx__x__xx_____x_xxx_x only when it actually changes.
				if (value != ____xxx__x__x_xx__x__)
				{
					____xxx__x__x_xx__x__ = value;
					__xxx__x__xx_____x_xxx_x.NoteId = ____xxx__x__x_xx__x__;
				}
			}
		}

		public TextPart.Version TextVersion { get; private set; }

		public bool CanSaveDirectly
			=> NoteId != Guid.Empty && LinkedNote == null;

		public Guid? LinkedNoteId
			=> LinkedNote == null ? (Guid?)null : LinkedNote.Id;

		NoteLink LinkedNote
		{
			get => _xx_x_xx_x__x__xx_x_xx_;
			set
			{
				// IsStandalone is updated only when the link goes between null and non-null.
				// Swapping one link for another leaves it as it is.
				if
				(
					(_xx_x_xx_x__x__xx_x_xx_ == null && value != null) 
					||
					(_xx_x_xx_x__x__xx_x_xx_ != null && value == null)
				)
				{
					____xx_xx_xxx__xxx___xx_.IsStandalone = value == null;
				}
				_xx_x_xx_x__x__xx_x_xx_ = value;
			}
		}

		void AttachSession()
		{
			// The flag makes sure the session handler is subscribed at most once. The immediate
			// call syncs with the session's current state. AutoSaveInterval is reapplied on every
			// call.
			if (!_xx_xxx__xxxxx_xx___xxx && ___xx_xx_____xx____x_xxx.Session != null)
			{
				_xx_xxx__xxxxx_xx___xxx = true;
				___xx_xx_____xx____x_xxx.Session.StateChanged
					+= OnSessionStateChanged
				;
				OnSessionStateChanged(null, EventArgs.Empty);
			}
			__xxx__x__xx_____x_xxx_x.AutoSaveInterval = DesktopApp.Preferences.AutoSaveInterval;
		}

		internal void Flush(bool skipCommit = false)
		{
			// When the flag is false nothing is committed, and only an error is logged.
			if (_x__x___x_xx_x___xxxx__x)
			{
				if (!skipCommit)
				{
					_x_xxxxxxxx_xxx_xx_.CommitPendingInput();
				}
				CommitPendingEdits();
				ApplyRemainingText();
				CommitFormatting();
				CommitViewState();
				_____x_x_xx_xxx_xxxxxx_x.Flush();
				return;
			}
			____xx_x_xxx_xxx_xxx__xx.Error(LogMessage.Format(Decrypt("", "Ñ\rÎç½í\u0092Ùê0")));
		}

		public bool IsApplyingRemainingText { get; private set; }

		void ApplyRemainingText()
		{
			// The tag is removed before saving, so the tagged text is taken only once, even if
			// saving or forwarding then throws.
			if (____xx___xx_x_____.HasTag(InputTagId))
			{
				string remaining = ____xx___xx_x_____.GetTaggedText(InputTagId);
				____xx___xx_x_____.RemoveTag(InputTagId);
				if (CanSaveDirectly)
				{
					// IsApplyingRemainingText is true only while SetNoteText runs, and the finally
					// block clears it even when SetNoteText throws.
					IsApplyingRemainingText = true;
					try
					{
						___xx_xx_____xx____x_xxx.SetNoteText(NoteId
							, TextVersion
							, remaining
							, false
							, TextSetMode.CorrectOnly
						);
					}
					finally
					{
						IsApplyingRemainingText = false;
					}
				}
				else
				{
					if (LinkedNote != null)
					{
						ForwardRemainingText(LinkedNote.Owner, remaining);
						return;
					}
					// This is reached only when NoteId is empty and there is no linked note, so
					// the text has nowhere to go.
					throw new Exception
					(
						Decrypt("j[M02r=\u000F\u0004\u001B\u0018\u0019íþ±ë÷ÉØØßâ§µ¡»\u0097Ì\u0091\u009F\"myej\\", "\u008CX\u00155Ú¤")
					);
				}
			}
		}
	}
}
