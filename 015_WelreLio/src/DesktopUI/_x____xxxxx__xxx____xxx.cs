/*
 * Implements the notes-editor half of a partial VBox class, covering clipboard copy and paste,
 * insertion of dates, tables, symbols, dividers and markers, speech, undo and redo, colour and
 * font access, and export actions. Most insert commands first check the line at the selection
 * start through _x_x______xx_x_xxx__xxx and then edit through __xx__xxxxx_x__xx___xxx_. Clipboard
 * and export work goes through _x___x_xx____x_x_xxx_x__. OnDocumentTextChanged watches edits on
 * code-style lines, where a matched typed pair is replaced after a delay; other edits raise
 * NotesTextChanged and mark the thought changed. HookViewSelection subscribes to view changes
 * once, and Dispose commits content through UpdateContent before unsubscribing.
 */
using Xwt;
using System;
using System.Linq;
using System.Text;

using Ixlerio.Views;
using Ixlerio.Text;
using WelreLio.DesktopUI.Commands;
using WelreLio.Common;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Ixlerio;


namespace WelreLio.DesktopUI {

	public partial class _x____xxxxx__xxx____xxx : VBox, IIxlerioNotesEditor {

		/// <summary>
		/// When _xx_xxxxxx_xx__xxx_xxx_x holds text, the copy goes through the shared
		/// CopyNotesTextCommand with a Notes origin. Otherwise the document's TextOnly action runs.
		/// The method returns true in both cases.
		/// </summary>
		public bool CopyAsText() {
			
			if(!string.IsNullOrEmpty(_xx_xxxxxx_xx__xxx_xxx_x)) {
				ServiceLocator.Get<CopyNotesTextCommand>().Execute(new CommandContext(CommandOrigin.Notes));
			} else {
				_x___x_xx____x_x_xxx_x__.RunAction(DocumentAction.TextOnly);
			}
			return true;
		}

		/// <summary>
		/// Uses the same branching as CopyAsText, but calls CopyNotesCommand or the document's own
		/// Copy.
		/// </summary>
		public bool Copy() {
			if(!string.IsNullOrEmpty(_xx_xxxxxx_xx__xxx_xxx_x)) {
				
				ServiceLocator.Get<CopyNotesCommand>().Execute(new CommandContext(CommandOrigin.Notes));
			} else {
				_x___x_xx____x_x_xxx_x__.Copy();
			}
			return true;
		}

		public bool PasteAlternate() {
			bool plainText = false;
			// The alternate paste uses plain text exactly when PastePlainTextByDefault is false,
			// the inverse of the default. Unlike PasteDefault, it never inspects the clipboard
			// contents.
			if(!DesktopApp.Preferences.PastePlainTextByDefault) {plainText = true;}
			_x___x_xx____x_x_xxx_x__.Paste(plainText,DesktopApp.Preferences.PasteMatchStyle);
			return true;
		}

		public bool PasteDefault() {
			bool plainText = false;
			// Even when plain text is the default, an image or URI on the clipboard keeps
			// plainText false. The formatted paste path is used for those.
			if(DesktopApp.Preferences.PastePlainTextByDefault && !Clipboard.ContainsData(TransferDataType.Image)
			   && !Clipboard.ContainsData(TransferDataType.Uri)) {plainText = true;}
			_x___x_xx____x_x_xxx_x__.Paste(plainText,DesktopApp.Preferences.PasteMatchStyle);
			return true;
		}

		public bool IsBusy { get; private set; }

		public void OnViewSelectionChanged(object sender, EventArgs e) {
			// A null CurrentViewSetting leaves the current view untouched.
			if(__x_x_x_xxxx_____x____x_.CurrentViewSetting != null) {
				
				var viewName = __x_x_x_xxxx_____x____x_.CurrentViewSetting.ViewName;
				// A blank or whitespace view name falls back to a fresh default IxlerioFolderView,
				// and NotesPane is not notified in that case.
				if(string.IsNullOrWhiteSpace(viewName)) {
					__xx__xxxxx_x__xx___xxx_.SetView(new IxlerioFolderView(), false);
				} else {
					// The name is first looked up among the registered views and only then parsed
					// with FromName. NotesPane is told of the change only when either step yields
					// a view; otherwise just a warning is logged.
					var view = _xx_xx___x____xx_x___x__.FindView(viewName);
					if(view == null) {	view = IxlerioFolderView.FromName(viewName); }

					if(view != null) {
						__xx__xxxxx_x__xx___xxx_.SetView(view,false);
						DesktopWindow.Current?.NotesPane?.OnViewChanged(this,EventArgs.Empty);
					} else {
						__x_x_x_x_x__x__x___x__x.Warn(LogMessage.Create("Warning: View not found: " + viewName));
					}
				}
			}
		}
		
		public void InsertDate() {
			var necRefresh = DateTime.Now;
			var currentDateString = "";
			// The custom format is used only when it is enabled and DateFormatUtil accepts it. An
			// invalid custom format silently falls back to DateText.Format.
			if(DesktopApp.Preferences.UseCustomDateFormat && DateFormatUtil.IsValidFormat(DesktopApp.Preferences.CustomDateFormat)) {
				currentDateString = necRefresh.ToString(
					DateFormatUtil.ToDotNetFormat(DesktopApp.Preferences.CustomDateFormat));
			} else {
				currentDateString = DateText.Format(necRefresh, false, true, true, true, false);
			}
			// In markup mode the date replaces the span from Selection.Start to Selection.End.
			// Otherwise it goes through InsertText.
			if(!__xx__xxxxx_x__xx___xxx_.IsMarkupMode) {
				__xx__xxxxx_x__xx___xxx_.InsertText(currentDateString, out var inserted, false);
			} else {
				__xx__xxxxx_x__xx___xxx_.ReplaceText(
					currentDateString,
					__xx__xxxxx_x__xx___xxx_.Selection.Start,
					__xx__xxxxx_x__xx___xxx_.Selection.End, 
					out var inserted, false);
			}
		}

		public void InsertTable(int columns, int rows) {
			// Does nothing when the start line is locked or already belongs to a table.
			if(_x_x______xx_x_xxx__xxx.IsLockedLine(__xx__xxxxx_x__xx___xxx_.Selection.Start.Line) || _x_x______xx_x_xxx__xxx.IsTableLine(__xx__xxxxx_x__xx___xxx_.Selection.Start.Line)) {return;}
			var builder = new StringBuilder();
			builder.Append(Unscramble("ª", "}Gev¤®äfð"));
			// A header piece comes first, then each row appends one cell piece per column and a
			// row ending. For example, columns 3 and rows 2 yield 6 cell pieces and 2 row endings.
			for(int i = 0; i < rows; i++) {
				for(int j = 0; j < columns; j++) builder.Append(Unscramble("\0", "Ô}y°qû7\u008BË\u0016?[G\u0098w"));
				builder.Append(Unscramble("\u000Bt", ")\u0012\n2\u0017`C_"));
			}
			var tableText = builder.ToString();
			var start = __xx__xxxxx_x__xx___xxx_.Selection.Start;
			__xx__xxxxx_x__xx___xxx_.InsertText(tableText, out var inserted, false);
			// The caret goes to column 1 of the line after the original start line, counted from
			// the position captured before insertion.
			var caret = new DocIndex(start.Line+1,1);
			__xx__xxxxx_x__xx___xxx_.Apply(caret, false, false);
		}

		public void InsertSymbol() {
			// The lock check runs only when the picker opens. The callback inserts the chosen
			// symbol as markup at whatever selection exists when it fires.
			if(_x_x______xx_x_xxx__xxx.IsLockedLine(__xx__xxxxx_x__xx___xxx_.Selection.Start.Line)) {return;}

			ServiceLocator.Get<SymbolPicker>().Show(
				(string symbol) => {
					__xx__xxxxx_x__xx___xxx_.InsertMarkup(symbol,false);
				});
		}

		public void InsertDivider() {
			if(_x_x______xx_x_xxx__xxx.IsLockedLine(__xx__xxxxx_x__xx___xxx_.Selection.Start.Line) || _x_x______xx_x_xxx__xxx.IsTableLine(__xx__xxxxx_x__xx___xxx_.Selection.Start.Line)) {return;}

			// The divider line is always followed by a fixed suffix. A prefix is added in front
			// only when the caret is past column 0.
			var dividerText = NoteDocument.DividerLine + Unscramble("Í", "\u000BP£Èæa\u001D>´\u0008/");
			if(__xx__xxxxx_x__xx___xxx_.Selection.Start.Column > 0) {
				dividerText = Unscramble("W", "§jI\u0002+\u001AÖ") + dividerText;
			}
			__xx__xxxxx_x__xx___xxx_.InsertText(dividerText, out var inserted, false);
		}

		public void InsertIgnoreMarker() {
			// The ignore marker is wrapped between two fixed pieces and inserted at the caret,
			// unless the line is locked.
			if(_x_x______xx_x_xxx__xxx.IsLockedLine(__xx__xxxxx_x__xx___xxx_.Selection.Start.Line)) {return;}

			var markerText = Unscramble("\u0087\u008E", "ª\u001C+±\u000EfY¸YCâ\u008FÜ") + NoteDocument.IgnoreMarker + Unscramble("ÖÝ", "[\r¿Ê\u0004");
			__xx__xxxxx_x__xx___xxx_.InsertText(markerText, out var inserted, false);
		}

		public void StopSpeaking() {
			DesktopApp.Speech.Stop();
		}

		public void SpeakSelection() {
			// Does nothing when speech is unavailable.
			if(!DesktopApp.Speech.IsAvailable) {
				return;
			}
			// With no range selected, the whole note is selected first. This leaves the user's
			// selection changed after speaking.
			if(!__xx__xxxxx_x__xx___xxx_.Selection.HasRange) {
				__xx__xxxxx_x__xx___xxx_.SelectAll(false,false);
			}
			var selectedText = GetSelectedText();
			DesktopApp.Speech.Speak(selectedText);
		}

		/// <summary>
		/// Returns an empty string, never null, when there is no range or the document returns null
		/// text.
		/// </summary>
		private string GetSelectedText() {
			if(!__xx__xxxxx_x__xx___xxx_.Selection.HasRange) {
				return "";
			}
			var selectedText = _x_x______xx_x_xxx__xxx.GetText(__xx__xxxxx_x__xx___xxx_.Selection.Start,__xx__xxxxx_x__xx___xxx_.Selection.End,false);
			if(selectedText == null) {return "";}
			return selectedText;
		}

		public bool CanUndo {
			get {return _x_x______xx_x_xxx__xxx.CanUndo;}
		}

		public bool CanRedo {
			get {return _x_x______xx_x_xxx__xxx.CanRedo;}
		}

		public void Undo() {
			__xx__xxxxx_x__xx___xxx_.Undo();
		}

		public void Redo() {
			__xx__xxxxx_x__xx___xxx_.Redo();
		}

		public void ApplySpellCheckPreference() {
			// The format bar's spell checker follows the preference only if one exists. The
			// editor's own flag is set only for the native editor.
			if(___x__x___x_x_xx___xxxx.SpellChecker != null) {
				___x__x___x_x_xx___xxxx.SpellChecker.Enabled = DesktopApp.Preferences.SpellCheckEnabled;
			}
			if(IsNativeEditor) {
				__xx__xxxxx_x__xx___xxx_.SpellCheckEnabled = DesktopApp.Preferences.SpellCheckEnabled;
			}
		}

		public bool ShowMarkdown() {
			
			// ExportMarkdownString and ExportMarkdown are applied before the entry loads from the
			// editor's Selection. The panel therefore shows the selection as those commands leave
			// it.
			__xx__xxxxx_x__xx___xxx_.Apply(EditorCommand.ExportMarkdownString,false,false);
			__xx__xxxxx_x__xx___xxx_.Apply(EditorCommand.ExportMarkdown,true,false);

			var markdownEntry = new BrainMultiLineTextEntry();
			markdownEntry.LoadFrom(__xx__xxxxx_x__xx___xxx_.Selection);
			markdownEntry.SelectAll();
			
			__xx__xxxxx_x__xx___xxx_.ShowPanel(new IxlerioControlView(markdownEntry),false);
			return true;
		}

		public void ShowFormatBar(bool visible) {
			___x__x___x_x_xx___xxxx.SetVisible(visible);
		}

		public Xwt.Drawing.Color TextColor {
			
			get {
				// Both accessors convert through ColorMapping, so callers only ever see Xwt
				// colours.
				return ColorMapping.ToXwt(__xx__xxxxx_x__xx___xxx_.Style.TextColor);
			}
			set {
				__xx__xxxxx_x__xx___xxx_.Style.TextColor = ColorMapping.FromXwt(value);
			}
		}

		public Xwt.Drawing.Color BackgroundColor {
			
			get {
				return ColorMapping.ToXwt(__xx__xxxxx_x__xx___xxx_.Style.BackgroundColor);
			}
			set {
				__xx__xxxxx_x__xx___xxx_.Style.BackgroundColor = ColorMapping.FromXwt(value);
			}
		}

		public Xwt.Drawing.Font Font {
			get {
				
				// A new Font is built on every get from the editor's family and size. The setter
				// narrows the double Size to float.
				return (Xwt.Drawing.Font.FromName(__xx__xxxxx_x__xx___xxx_.FontFamily)).WithSize(__xx__xxxxx_x__xx___xxx_.FontSize);
			}
			set {
				__xx__xxxxx_x__xx___xxx_.FontFamily = value.Family;
				__xx__xxxxx_x__xx___xxx_.FontSize = (float)value.Size;
			}
		}

		private void OnDocumentTextChanged(object sender, TextChangeEventArgs e) {
			// A typed pair is two characters wide in markup mode and one otherwise.
			int pairWidth = __xx__xxxxx_x__xx___xxx_.IsMarkupMode ? 2 : 1;
			// The check applies only to insertions exactly pairWidth long, at a column of at least
			// pairWidth, on a line styled with CodeStyleId.
			if(e.Length == pairWidth && e.Position.Column > pairWidth - 1 && _x_x______xx_x_xxx__xxx.GetLineStyleId(e.Position.Line) == CodeStyleId) {
				var lineText = _x_x______xx_x_xxx__xxx.GetLineText(e.Position.Line);
				try {
					// Reads pairWidth*2 characters starting pairWidth before the change. In plain
					// mode at column 5 this is Substring(4, 2). A line too short makes Substring
					// throw, which is caught and logged below.
					var typed = lineText.Substring(e.Position.Column - pairWidth, pairWidth * 2);
					if((!__xx__xxxxx_x__xx___xxx_.IsMarkupMode && typed == Unscramble("{|", "4¨\u000E5\u0088 ²Bt\u000B")) || (__xx__xxxxx_x__xx___xxx_.IsMarkupMode && typed == Unscramble("phf\u001A", "Þ\u0086\u00960CN¥Ì(È,"))) {
						// After 50 ms, the text from pairWidth before to pairWidth after the
						// position is removed and the caret collapses at that start.
						// AutoPairCommand then runs.
						UiTimer.After(50, () => {
							var start = DocIndex.Offset(e.Position, -pairWidth);
							var end = DocIndex.Offset(e.Position, pairWidth);
							__xx__xxxxx_x__xx___xxx_.ReplaceText("", start, end, out var replaced, false);
							__xx__xxxxx_x__xx___xxx_.SetSelection(start, start, false);
							ServiceLocator.Get<AutoPairCommand>().Execute(new CommandContext(CommandOrigin.Notes));
							return false;
						});
					}
					// Once the substring is read, the method returns whether or not the pair
					// matched, so NotesTextChanged and MarkChanged are skipped. Only a failed read
					// falls through to them.
					return;
				} catch(Exception ex) {
					__x_x_x_x_x__x__x___x__x.Warn(LogMessage.Create(Unscramble("", "¶Jl,PÔJ\u0012\u0098A") + ex.Message));
				}
			}
			NotesTextChanged?.Invoke(this, e);
			__xxx______xxxx_xx_x_x__.MarkChanged(__x_x_x_xxxx_____x____x_.Thought.Id);
		}

		protected override void Dispose(bool disposing) {
			// Content is committed before teardown. The view-selection handler is removed only if
			// HookViewSelection attached it.
			UpdateContent(false);
			if(_xxxxx_xxx_xx_xxxx_xx___) {
				__x_x_x_xxxx_____x____x_.ViewSelector.SelectionChanged -= new EventHandler(OnViewSelectionChanged);
			}
			base.Dispose(disposing);
			_x_x______xx_x_xxx__xxx.TextChanged -= new EventHandler<TextChangeEventArgs>(OnDocumentTextChanged);
			_x___x_xx____x_x_xxx_x__?.Detach();
		}

		private void HookViewSelection() {
			
			// _xxxxx_xxx_xx_xxxx_xx___ keeps the handler from being subscribed twice. The
			// immediate call applies the current view at once instead of waiting for a change.
			if(!_xxxxx_xxx_xx_xxxx_xx___ && __x_x_x_xxxx_____x____x_.ViewSelector != null) {
				_xxxxx_xxx_xx_xxxx_xx___ = true;
				
				__x_x_x_xxxx_____x____x_.ViewSelector.SelectionChanged += new EventHandler(OnViewSelectionChanged);
				
				
				OnViewSelectionChanged(null,EventArgs.Empty);
			}
			
			// The line-number preference is reapplied on every call, even when the hook is already
			// in place.
			___x_x__xxx__x_xx__xx___.ShowLineNumbers = DesktopApp.Preferences.ShowLineNumbers;
		}

		public bool HasFocus {
			get {return _x___x_xx____x_x_xxx_x__.HasFocus;}
		}

		public bool Sensitive {
			get {
				return _x_x______xx_x_xxx__xxx.Editable;
			}
			set {
				_x_x______xx_x_xxx__xxx.Editable = true;
			}
		}

		public void SetFocus() {
			_x___x_xx____x_x_xxx_x__.SetFocus();
		}



		public bool IsNativeEditor {
			get {return _x___x_xx____x_x_xxx_x__.IsNative;}
		}

		public bool IsEmpty {
			get {
				// A note counts as empty with zero lines, or with a single line of zero length.
				// Two blank lines are not empty.
				int lineCount = _x_x______xx_x_xxx__xxx.LineCount;
				if(lineCount == 0) {
					return true;
				}
				if(lineCount > 1) {
					return false;
				}
				return _x_x______xx_x_xxx__xxx.GetLineText(0).Length == 0;
			}
		}

		public Guid CodeStyleId {
			get {return ____xxxx___xx.CodeStyleId;}
		}

		public Guid QuoteStyleId {
			get {return ____xxxx___xx.QuoteStyleId;}
		}

		public Guid Heading1StyleId {
			get {return ____xxxx___xx.Heading1StyleId;}
		}

		public Guid Heading2StyleId {
			get {return ____xxxx___xx.Heading2StyleId;}
		}

		public Guid Heading3StyleId {
			get {return ____xxxx___xx.Heading3StyleId;}
		}

		public Guid BulletStyleId {
			get {return ____xxxx___xx.BulletStyleId;}
		}

		public Guid NumberedStyleId {
			get {return ____xxxx___xx.NumberedStyleId;}
		}

		public Guid ChecklistStyleId {
			get {return ____xxxx___xx.ChecklistStyleId;}
		}

		public Guid OwnerId {
			get {return _xxx___x_x_x____xxx__x_;}
			private set {
				// Only an actual change is stored and passed on to
				// ___x_x__xxx__x_xx__xx___.OwnerId.
				if(value != _xxx___x_x_x____xxx__x_) {
					_xxx___x_x_x____xxx__x_ = value;
					___x_x__xxx__x_xx__xx___.OwnerId = _xxx___x_x_x____xxx__x_;
				}
			}
		}

		public WelreLio.Common.Model.Attachments.AttachmentInfo CurrentAttachment { get; private set; }

		public bool IsNoteMissing {
			// True when an owner is set but no note content is loaded.
			get {return OwnerId != Guid.Empty && LoadedNote == null;}
		}

		public Guid? LoadedNoteId {
			get {
				if(LoadedNote == null) {
					return null;
				}
				return LoadedNote.Id;
			}
		}

		private NoteContent LoadedNote {
			get {return _xxx___x_xxx___xx_______;}
			set {
				// IsDisabled changes only when LoadedNote moves between null and non-null.
				// Replacing one note with another leaves it unchanged.
				if((_xxx___x_xxx___xx_______ == null && value != null) || (_xxx___x_xxx___xx_______ != null && value == null)) {
					___x__x___x_x_xx___xxxx.IsDisabled = value == null;
				}
				_xxx___x_xxx___xx_______ = value;
			}
		}


		internal void UpdateContent(bool skipCommit = false) {
			// When __x_x_x___x__x_xx_____x_ is false, nothing is committed or refreshed and only a
			// warning is logged.
			if((__x_x_x___x__x_xx_____x_)) {
				if(!skipCommit) {
					// The commit happens before the refreshes, so they see the committed content.
					__xx__xxxxx_x__xx___xxx_.Commit();
				}
				RefreshToolbar();
				RefreshStyles();
				RefreshLinks();
				RefreshAttachments();
				____xxxx___xx.Refresh();
			} else {
				__x_x_x_x_x__x__x___x__x.Warn(LogMessage.Create(Unscramble("ðª¸ó©\u0080\u009E\u0086\u0098\u009A%b|nD[\u000FET*(7y\u0014\u000F\u000B\u000C\\çãõ¸ñÉÙ\u0094Ý«§¹¤¶Å\u0080\u009C\u009Bf`~p0", "Ü~K\u0018\u00083")));
			}
		}

		internal void ExportHtmlFile() {
			// HTML export and HTML copy are skipped for a document with no content. Text and web
			// export below run without that check.
			if(!_x_x______xx_x_xxx__xxx.HasContent) {return;}
			_x___x_xx____x_x_xxx_x__.RunAction(DocumentAction.DocumentExportHtmlAsFile);
		}

		internal void CopyHtml() {
			if(!__xx__xxxxx_x__xx___xxx_.Document.HasContent) {return;}
			_x___x_xx____x_x_xxx_x__.RunAction(DocumentAction.DocumentExportHtmlAsCopy);
		}

		internal void ExportText() {
			_x___x_xx____x_x_xxx_x__.RunAction(DocumentAction.DocumentExportText);
		}

		internal void ExportWeb() {
			_x___x_xx____x_x_xxx_x__.RunAction(DocumentAction.DocumentExportWeb);
		}

	}
}
