/*
 * Adds editing commands to a notes editor widget and routes them to the wrapped text editor, the
 * note document and the app's command services. Insert commands first check whether the caret's
 * block is read-only or locked, then build a snippet and insert it. Clipboard callbacks choose a
 * paste mode from preferences, and cut and copy go either to the thought commands or to the
 * editor. Typing a trigger sequence in the notes block is caught in the text-changed handler,
 * which replaces it with the insert-link command. Saving writes the title, notes, label and
 * properties and then resets `_x_xx_xxx_xx___xx___xxx_`; pending notes text either updates the
 * current note target or creates a new child thought.
 */
using System;
using System.Text;
using Ixlerio;
using Ixlerio.Notes;
using Ixlerio.Text;
using WelreLio.Client;
using WelreLio.Client.Thoughts;
using WelreLio.Client.Thoughts.Links;
using WelreLio.Desktop.Commands;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop
{
	public partial class MacNotesEditor : Xwt.VBox, IIxlerioNotesEditor
	{
		public void InsertDateTime()
		{
			DateTime now = DateTime.Now;
			string text;
			// The custom format is used only when it is both enabled and valid; an enabled but
			// invalid format falls back to the default display format.
			if (DesktopApp.Preferences.UseCustomDateFormat && DateFormats.IsValidFormat(DesktopApp.Preferences.CustomDateFormat))
			{
				text = now.ToString(DateFormats.ToDotNetFormat(DesktopApp.Preferences.CustomDateFormat));
			}
			else
			{
				text = DateDisplay.Format(now, false, true, true, true, false);
			}

			// Plain text is inserted at the caret, while rich text replaces the range from
			// selection start to selection end.
			if (!__x_xxxx___xxxx_x_xxx.IsRichText)
			{
				__x_xxxx___xxxx_x_xxx.InsertText(text, out bool _);
				return;
			}
			__x_xxxx___xxxx_x_xxx.ReplaceText(text, __x_xxxx___xxxx_x_xxx.TextView.SelectionStart, __x_xxxx___xxxx_x_xxx.TextView.SelectionEnd, out bool _, false);
		}

		public void InsertTable(int _numberOfCols, int _numberOfRows)
		{
			if (______x_xx_xx_xx_xxxxxxx.IsBlockReadOnly(__x_xxxx___xxxx_x_xxx.TextView.SelectionStart.Block) || ______x_xx_xx_xx_xxxxxxx.IsBlockLocked(__x_xxxx___xxxx_x_xxx.TextView.SelectionStart.Block))
			{
				return;
			}
			// The snippet is one opening fragment, then for each row one fragment per column plus
			// a row-ending fragment; for example 3 columns and 2 rows give 1 + 2 × (3 + 1) = 9
			// appends. Zero rows give only the opening fragment.
			var extrMarkdown = new StringBuilder();
			extrMarkdown.Append(DecodeString("L", "\u0007É\u001EWôäi"));
			for (int i = 0; i < _numberOfRows; i++)
			{
				for (int j = 0; j < _numberOfCols; j++)
				{
					extrMarkdown.Append(DecodeString("Q", "Mîì\u0004ùR*"));
				}
				extrMarkdown.Append(DecodeString("Ý¢", "á¡\u0008\u0016#nàÆùÊ¸¯?\u0090\u0007AÆ"));
			}
			var str = extrMarkdown.ToString();
			TextPosition position = __x_xxxx___xxxx_x_xxx.TextView.SelectionStart;
			__x_xxxx___xxxx_x_xxx.InsertText(str, out bool _);
			// The caret goes to column 1 of the block after the one where insertion began, using
			// the position saved before the insert.
			position = new TextPosition(position.Block + 1, 1);
			__x_xxxx___xxxx_x_xxx.MoveCaret(position, false, false);
		}

		public void InsertComment()
		{
			if (______x_xx_xx_xx_xxxxxxx.IsBlockReadOnly(__x_xxxx___xxxx_x_xxx.TextView.SelectionStart.Block))
			{
				return;
			}
			ServiceLocator.Get<InsertCommentCommand>().Run(delegate(string _comment)
			{
				__x_xxxx___xxxx_x_xxx.InsertComment(_comment, false);
			});
		}

		public void SubSuperScript()
		{
			if (______x_xx_xx_xx_xxxxxxx.IsBlockReadOnly(__x_xxxx___xxxx_x_xxx.TextView.SelectionStart.Block) || ______x_xx_xx_xx_xxxxxxx.IsBlockLocked(__x_xxxx___xxxx_x_xxx.TextView.SelectionStart.Block))
			{
				return;
			}
			
			// The inserted text carries the editor's selection marker; a prefix is added only when
			// the caret is not at the start of its line.
			var str = IxlerioTextEditor.SelectionMarker + DecodeString("7", "");
			if (__x_xxxx___xxxx_x_xxx.TextView.SelectionStart.Column > 0)
			{
				str = DecodeString("þ", "") + str;
			}
			__x_xxxx___xxxx_x_xxx.InsertText(str, out bool _);
		}

		public void Colorize()
		{
			if (______x_xx_xx_xx_xxxxxxx.IsBlockReadOnly(__x_xxxx___xxxx_x_xxx.TextView.SelectionStart.Block))
			{
				return;
			}
			// The placeholder sits between an opening and a closing fragment. Unlike table and
			// script insertion, only read-only blocks are refused here, not locked ones.
			var str = DecodeString("ÃÊ", ",éÇ\nòÒÎ\u0090") + IxlerioTextEditor.PlaceholderText + DecodeString("p\u007F", "Tih.Óòeey+8");
			__x_xxxx___xxxx_x_xxx.InsertText(str, out bool _);
		}

		public void OpenContentWindow()
		{
			DesktopApp.MainWindow.OpenContentWindow();
		}

		public void OpenRawWindow()
		{
			if (!DesktopApp.MainWindow.CanOpenRawWindow)
			{
				return;
			}
			// The editor is shown first because GetPadSelection returns an empty string while the
			// text view is hidden.
			if (!__x_xxxx___xxxx_x_xxx.TextView.IsVisible)
			{
				__x_xxxx___xxxx_x_xxx.ShowEditor(false, false);
			}
			
			var text = this.GetPadSelection();
			DesktopApp.MainWindow.OpenRawWindow(text);
		}

		/// <summary>
		/// Returns the text between selection start and end, or an empty string when the view is
		/// hidden or the document returns null, so callers never get null.
		/// </summary>
		private string GetPadSelection()
		{
			if (!__x_xxxx___xxxx_x_xxx.TextView.IsVisible)
			{
				return "";
			}

			var text = ______x_xx_xx_xx_xxxxxxx.GetText(__x_xxxx___xxxx_x_xxx.TextView.SelectionStart, __x_xxxx___xxxx_x_xxx.TextView.SelectionEnd, false);
			if (text == null)
			{
				return "";
			}
			return text;
		}

		public void ApplyPreferenceValues()
		{
			// The spell checker's Enabled flag is set only when one exists; the editor's own
			// CheckSpelling flag is set only when spell checking is available.
			if (_xxx___x_x__xx_x__x_____.SpellChecker != null)
			{
				_xxx___x_x__xx_x__x_____.SpellChecker.Enabled = DesktopApp.Preferences.CheckSpelling;
			}

			if (SpellCheckAvailable)
			{
				__x_xxxx___xxxx_x_xxx.CheckSpelling = DesktopApp.Preferences.CheckSpelling;
			}
		}

		public void SetFocus()
		{
			__x_xx_xxxx___xxxx_.FocusEditor();
		}
		
		public new bool Sensitive
		{
			get => ______x_xx_xx_xx_xxxxxxx.IsEditable;
			set => ______x_xx_xx_xx_xxxxxxx.IsEditable = true;
		}

		public bool OnClipboardTextChanged()
		{
			var handle = false;
			// Plain-text handling is chosen only when the preference is on and the clipboard holds
			// neither an image nor a URI. The method returns true in all cases.
			if (DesktopApp.Preferences.PreferPlainTextPaste && !Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Image) && !Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Uri))
			{
				handle = true;
			}

			__x_xx_xxxx___xxxx_.UpdatePasteState(handle, DesktopApp.Preferences.PasteFormat);
			return true;
		}

		public bool OnClipboardRichTextChanged()
		{
			var handle = false;
			// Rich-text handling is chosen whenever plain-text paste is not preferred.
			if (!DesktopApp.Preferences.PreferPlainTextPaste)
			{
				handle = true;
			}

			__x_xx_xxxx___xxxx_.UpdatePasteState(handle, DesktopApp.Preferences.PasteFormat);
			return true;
		}

		public bool OnCutNoteBlocksToClipboard()
		{
			// A non-empty `___x__x__x___x_x___x____` sends the cut to the thought command;
			// otherwise the editor cuts its own selection.
			if (!string.IsNullOrEmpty(___x__x__x___x_x___x____))
			{
				ServiceLocator.Get<CutThoughtsCommand>().Execute(new CommandParameter(CommandSource.NotesEditor));
			}
			else
			{
				__x_xx_xxxx___xxxx_.Cut();
			}
			return true;
		}

		public bool OnCopyNoteBlocksToClipboard()
		{
			// Same routing as the cut handler: the thought copy command when the string is
			// non-empty, the editor's Copy command otherwise.
			if (!string.IsNullOrEmpty(___x__x__x___x_x___x____))
			{
				ServiceLocator.Get<CopyThoughtsCommand>().Execute(new CommandParameter(CommandSource.NotesEditor));
			}
			else
			{
				__x_xx_xxxx___xxxx_.ExecuteCommand(IxlerioEditorCommand.Copy);
			}
			return true;
		}

		internal void FindNext()
		{
			if (!______x_xx_xx_xx_xxxxxxx.HasSearchResults)
			{
				return;
			}
			__x_xx_xxxx___xxxx_.ExecuteCommand(IxlerioEditorCommand.FindNext);
		}

		internal void FindPrevious()
		{
			if (!__x_xxxx___xxxx_x_xxx.FindBar.HasSearchResults)
			{
				return;
			}
			__x_xx_xxxx___xxxx_.ExecuteCommand(IxlerioEditorCommand.FindPrevious);
		}

		internal void ZoomIn()
		{
			__x_xx_xxxx___xxxx_.ExecuteCommand(IxlerioEditorCommand.ZoomIn);
		}

		internal void ZoomOut()
		{
			__x_xx_xxxx___xxxx_.ExecuteCommand(IxlerioEditorCommand.ZoomOut);
		}

		public bool IsReadOnly
		{
			get
			{
				return ______x_xx_xx_xx_xxxxxxx.IsReadOnly;
			}
		}

		public bool NotesModified
		{
			get => ______x_xx_xx_xx_xxxxxxx.IsModified;
		}

		public void Undo()
		{
			__x_xxxx___xxxx_x_xxx.Undo();
		}

		public void Redo()
		{
			__x_xxxx___xxxx_x_xxx.Redo();
		}

		public bool SelectAllNotesContents()
		{
			// Moves the caret to the document start, extends it to the end, then captures the
			// resulting selection from the view and applies it as a selection state.
			__x_xxxx___xxxx_x_xxx.MoveCaret(IxlerioCaretMovement.DocumentStart, false, false);
			__x_xxxx___xxxx_x_xxx.MoveCaret(IxlerioCaretMovement.DocumentEnd, true, false);
			var selection = new IxlerioSelectionBuilder();
			selection.CaptureFrom(__x_xxxx___xxxx_x_xxx.TextView);
			selection.Complete();
			__x_xxxx___xxxx_x_xxx.ApplySelection(new IxlerioSelectionState(selection), false);
			return true;
		}

		public void SetToolbarVisible(bool visible)
		{
			_xxx___x_x__xx_x__x_____.ShowToolbar(visible);
		}

		public Xwt.Drawing.Color TextColor
		{
			get => IxlerioColors.ToXwtColor(__x_xxxx___xxxx_x_xxx.Style.ForegroundColor);
			set => __x_xxxx___xxxx_x_xxx.Style.ForegroundColor = IxlerioColors.ToIxlerioColor(value);
		}

		public new Xwt.Drawing.Color BackgroundColor
		{
			get => IxlerioColors.ToXwtColor(__x_xxxx___xxxx_x_xxx.Style.BackgroundColor);
			set => __x_xxxx___xxxx_x_xxx.Style.BackgroundColor = IxlerioColors.ToIxlerioColor(value);
		}

		public new Xwt.Drawing.Font Font
		{
			// Builds the font from the editor's family name and size; the setter narrows the
			// double size to float.
			get => Xwt.Drawing.Font.FromName(__x_xxxx___xxxx_x_xxx.FontFamily).WithSize(__x_xxxx___xxxx_x_xxx.FontSize);
			set
			{
				__x_xxxx___xxxx_x_xxx.FontFamily = value.Family;
				__x_xxxx___xxxx_x_xxx.FontSize = (float)value.Size;
			}
		}

		private void OnEditorTextChanged(object sender, IxlerioTextChangedEventArgs args)
		{
			// Rich text uses a two-character trigger and plain text a one-character one. The
			// column check keeps the substring start, column minus triggerLength, at zero or
			// above.
			int triggerLength = __x_xxxx___xxxx_x_xxx.IsRichText ? 2 : 1;
			if (args.InsertedLength == triggerLength && args.Position.Column > triggerLength - 1 && ______x_xx_xx_xx_xxxxxxx.GetBlockId(args.Position.Block) == NotesBlockId)
			{
				string blockText = ______x_xx_xx_xx_xxxxxxx.GetBlockText(args.Position.Block);
				try
				{
					// Takes triggerLength characters on each side of the insertion point; for rich
					// text at column 5 that is 4 characters starting at index 3. When fewer
					// characters follow, Substring throws, and the catch logs the error.
					string candidate = blockText.Substring(args.Position.Column - triggerLength, triggerLength * 2);
					if (!__x_xxxx___xxxx_x_xxx.IsRichText && candidate == DecodeString("\u008A\u0083", "ªn={") || __x_xxxx___xxxx_x_xxx.IsRichText && candidate == DecodeString("", "+É\u001A»"))
					{
						// After a 50 ms delay, the trigger characters around the position are
						// deleted, the caret is collapsed to where they began, and the insert-link
						// command runs.
						DelayedAction.Run(50, () =>
						{
							TextPosition start = TextPosition.Offset(args.Position, -triggerLength);
							TextPosition end = TextPosition.Offset(args.Position, triggerLength);
							__x_xxxx___xxxx_x_xxx.ReplaceText("", start, end, out bool _, false);
							__x_xxxx___xxxx_x_xxx.SetSelection(start, start, false);
							ServiceLocator.Get<InsertLinkCommand>().Execute(new CommandParameter(CommandSource.NotesEditor));
							return false;
						});
					}
					return;
				}
				catch (Exception ex)
				{
					___xxxxx______x_xx_xx__.Log(LogText.Format(DecodeString("\t+9\u0004\u0018\u001B\u001F\u0012ê«åñÉËË\u0095Ð¬¥º±±\u0081Í\u0092\u0094q*eaoCI\u0014O'1$m~", "H·\u0083ÈÊNnà1Ð6;t") + ex.Message, Array.Empty<object>()), 1431);
				}
			}
			NotesTextChanged?.Invoke(this, args);
			_x__x_x__x_x___x_x__x.NoteChanged(_x_x_x__xxxxxx_xx__x___x.ActiveThought.Id);
		}

		protected override void Dispose(bool disposing)
		{
			// Pending notes are saved, with edits committed, before the handlers are detached and
			// the editor is disposed.
			SaveNotes(false);
			if (___x__x_xxxxx___xx_xx_)
			{
				_x_x_x__xxxxxx_xx__x___x.Session.Initialized -= OnSessionInitialized;
			}
			base.Dispose(disposing);
			______x_xx_xx_xx_xxxxxxx.TextChanged -= OnEditorTextChanged;
			__x_xx_xxxx___xxxx_?.Dispose();
		}

		public bool SpellCheckAvailable
		{
			get
			{
				return __x_xx_xxxx___xxxx_.SpellCheckAvailable;
			}
		}
		
		public new bool HasFocus
		{
			get
			{
				return __x_xx_xxxx___xxxx_.HasFocus;
			}
		}
		
		/// <summary>
		/// Empty means no blocks, or exactly one block whose text has length zero; any second block
		/// counts as content even if blank.
		/// </summary>
		public bool IsNotesEmpty
		{
			get
			{
				int count = ______x_xx_xx_xx_xxxxxxx.BlockCount;
				if (count == 0)
				{
					return true;
				}
				if (count > 1)
				{
					return false;
				}
				return ______x_xx_xx_xx_xxxxxxx.GetBlockText(0).Length == 0;
			}
		}
		
		public Guid NotesBlockId
		{
			get
			{
				return _x_xx_xxx_xx___xx___xxx_.NotesBlockId;
			}
		}
		
		public Guid TitleBlockId
		{
			get
			{
				return _x_xx_xxx_xx___xx___xxx_.TitleBlockId;
			}
		}
		
		public Guid LabelBlockId
		{
			get
			{
				return _x_xx_xxx_xx___xx___xxx_.LabelBlockId;
			}
		}
		
		public Guid TagsBlockId
		{
			get
			{
				return _x_xx_xxx_xx___xx___xxx_.TagsBlockId;
			}
		}
		
		public Guid TypeBlockId
		{
			get
			{
				return _x_xx_xxx_xx___xx___xxx_.TypeBlockId;
			}
		}
		
		public Guid LinksBlockId
		{
			get
			{
				return _x_xx_xxx_xx___xx___xxx_.LinksBlockId;
			}
		}
		
		public Guid AttachmentsBlockId
		{
			get
			{
				return _x_xx_xxx_xx___xx___xxx_.AttachmentsBlockId;
			}
		}
		
		public Guid PropertiesBlockId
		{
			get
			{
				return _x_xx_xxx_xx___xx___xxx_.PropertiesBlockId;
			}
		}

		public Guid PlexId
		{
			get => __x_x______xxxxxx_xxx_x_;
			private set
			{
				// The value is copied to `___x_x___x_xx_xx_x___x__` only when it differs, so
				// setting the same id again has no effect.
				if (value != __x_x______xxxxxx_xxx_x_)
				{
					__x_x______xxxxxx_xxx_x_ = value;
					___x_x___x_xx_xx_x___x__.PlexId = __x_x______xxxxxx_xxx_x_;
				}
			}
		}

		public ThoughtReference SourceThought { get; private set; }

		/// <summary>
		/// True when a plex is set but no note target exists; SavePendingNotes then creates a new
		/// thought instead of updating an existing note.
		/// </summary>
		public bool ThoughtChanged => PlexId != Guid.Empty && NoteTarget == null;

		public Guid? PlexVersionId => NoteTarget?.VersionId;

		private ThoughtNotesTarget NoteTarget
		{
			get => _xx____xx_x_____xx_x_x_;
			set
			{
				// Hidden is toggled only when the target changes between null and non-null;
				// replacing one target with another leaves it as it was.
				if (_xx____xx_x_____xx_x_x_ == null && value != null || _xx____xx_x_____xx_x_x_ != null && value == null)
				{
					_xxx___x_x__xx_x__x_____.Hidden = value == null;
				}
				_xx____xx_x_____xx_x_x_ = value;
			}
		}

		private void AttachSession()
		{
			// The flag keeps the Initialized handler from being attached twice. Calling the
			// handler right away applies session state even when the session is already
			// initialized.
			if (!___x__x_xxxxx___xx_xx_ && _x_x_x__xxxxxx_xx__x___x.Session != null)
			{
				___x__x_xxxxx___xx_xx_ = true;
				_x_x_x__xxxxxx_xx__x___x.Session.Initialized += OnSessionInitialized;
				OnSessionInitialized(null, EventArgs.Empty);
			}
			// AutoFormat is refreshed from preferences on every call, including when the session
			// was already attached.
			___x_x___x_xx_xx_x___x__.AutoFormat = DesktopApp.Preferences.AutoFormat;
		}

		internal void SaveNotes(bool skipCommit = false)
		{
			// When the flag is not set, nothing is saved and a log entry is written. Otherwise
			// pending edits are committed unless skipCommit is true, the four parts are saved in
			// order, and the block tracker is reset.
			if (___x____x__xxx__x_x_x_xx)
			{
				if (!skipCommit)
				{
					__x_xxxx___xxxx_x_xxx.CommitPendingEdits();
				}
				SaveTitle();
				SavePendingNotes();
				SaveLabel();
				SaveProperties();
				_x_xx_xxx_xx___xx___xxx_.Reset();
				return;
			}
			___xxxxx______x_xx_xx__.Log(LogText.Format(DecodeString("UM]\u0010D_3%==A\u0006\0\u0002\u0018÷«áðÎÄË\u0095È«¯¨ø»\u008F\u0089Ô\u0095l~1~vHDGSb%?6:\u000C\u0002\u0014T", "!tªÚ8àä\u0082\u0005<"), Array.Empty<object>()), 1556);
		}

		public bool IsCreatingThought { get; private set; }

		private void SavePendingNotes()
		{
			if (______x_xx_xx_xx_xxxxxxx.HasPendingText(NotesBlockId))
			{
				// The pending text is read and cleared before it is used, so a later save will not
				// write the same text again.
				var text = ______x_xx_xx_xx_xxxxxxx.GetPendingText(NotesBlockId);
				______x_xx_xx_xx_xxxxxxx.ClearPendingText(NotesBlockId);
				if (ThoughtChanged)
				{
					// IsCreatingThought is true only while CreateThoughtWithNote runs, and the
					// finally block clears it even if that call throws.
					IsCreatingThought = true;
					try
					{
						_x_x_x__xxxxxx_xx__x___x.CreateThoughtWithNote(PlexId, SourceThought, text, false, CreateBelleRenType.Child);
					}
					finally
					{
						IsCreatingThought = false;
					}
				}
				else
				{
					// With no new thought to create and no note target, the pending text has no
					// destination and an exception is thrown.
					if (NoteTarget != null)
					{
						SetNoteText(NoteTarget.ThoughtId, text);
						return;
					}
					throw new Exception(DecodeString("÷Ô°³·õ¸\u008C\u0089\u0084\u0095eiz5oKEDT[f#1-\u0007\u001BP\u0015\u001B¥èúèÕÑ", ""));
				}
			}
		}
	}
}
