/*
 * Connects the notes editor widget to the application: it reacts to note selection, inserts
 * generated text such as times, tables and link prefixes, routes clipboard and undo actions, and
 * exposes the editor's colours, font, zones and identity. Most members act through one editor
 * widget field (_xx_x_x_x__x_xxx__x__), while another document field (_x__x___xxx_x__x____x_)
 * answers zone, line and editability questions. InitializeEditor subscribes to note selection
 * changes once, and Dispose removes that subscription. RefreshEditor re-reads preferences into the
 * widget and runs only while its availability flag is set.
 */
using System;
using System.Text;
using Ixlerio;
using CalsaVia.Notes;
using Ixlerio.Desktop;
using WelreLio.Core;
using WelreLio.Core.Notes;
using WelreLio.Desktop.Commands;
using WelreLio.Util;
using WelreLio.Util.Logging;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;

namespace WelreLio.Desktop {
    public partial class NotesEditor : VBox, IIxlerioNotesEditor {
        #region Event handlers

        /// <summary>
        /// Resolves the selected note's href into a thing reference for the editor. The converter
        /// is tried first and the static HrefToThingRef parser is the fallback. Only when both give
        /// null is the failure logged.
        /// </summary>
        public void OnSelectedNoteChanged(object sender, EventArgs e) {
            // With no selected note the editor keeps its current reference.
            if (_x___x__x_____x_xxxx__xx.SelectedNote is null) {
                return;
            }

            var href = _x___x__x_____x_xxxx__xx.SelectedNote.Href;

            // A blank or whitespace href clears the reference with an empty ThingRefItem instead
            // of trying to convert it.
            if (string.IsNullOrWhiteSpace(href)) {
                _xx_x_x_x__x_xxx__x__.SetThingRef(new ThingRefItem(), false);

                return;
            }

            var thingRefItem = _xx_x_x_x__xxx___x___x.ConvertToThingRef(href);

            if (thingRefItem is null) {
                thingRefItem = ThingRefItem.HrefToThingRef(href);
            }

            if (thingRefItem is not null) {
                _xx_x_x_x__x_xxx__x__.SetThingRef(thingRefItem, false);

                // The notes panel is told after the editor holds the new reference, so it reads
                // the updated one; a missing view or panel skips this.
                MasterTab.MasterView?.NotesPanel?.OnThingRefChanged(this, EventArgs.Empty);

                return;
            }

            _x__x_x_x__xx__x_x.Error(LogMessage.Format(SR.Warn_CanNotConvertHrefToThingRef + href), 1175);
        }

        /// <summary>
        /// Writes the current local time at the caret, or replaces the selection with it when one
        /// exists.
        /// </summary>
        public void InsertCurrentTime() {
            var now = DateTime.Now;

            string stringTime;

            // The custom format is used only when it is enabled and TimeFormats knows a pattern
            // for it; otherwise the fixed DateTimeUtil layout applies.
            if (AppState.Preferences.UseCustomTimeFormat && TimeFormats.HasTimeFormatCustomString(AppState.Preferences.CustomTimeFormat)) {
                stringTime = now.ToString(TimeFormats.GetTimeFormatCustomString(AppState.Preferences.CustomTimeFormat));
            } else {
                stringTime = DateTimeUtil.ToStringCustom(now, false, true, true, true, false);
            }

            bool success;

            if (!_xx_x_x_x__x_xxx__x__.HasSelection) {
                _xx_x_x_x__x_xxx__x__.InsertText(stringTime, out success, false);
                return;
            }

            _xx_x_x_x__x_xxx__x__.ReplaceText(stringTime, _xx_x_x_x__x_xxx__x__.Selection.Start, _xx_x_x_x__x_xxx__x__.Selection.End, out success, false);
        }

        /// <summary>
        /// Inserts a grid of pipe characters, one line per row, and does nothing while the caret is
        /// in the links or hidden zone.
        /// </summary>
        public void InsertTable(int _columnsNb, int _rowsNb) {
            if (_x__x___xxx_x__x____x_.IsInLinksZone(_xx_x_x_x__x_xxx__x__.Selection.Start.Line) || _x__x___xxx_x__x____x_.IsInHiddenZone(_xx_x_x_x__x_xxx__x__.Selection.Start.Line)) {
                return;
            }

            string table;

            var sb = new StringBuilder();

            sb.Append(Environment.NewLine);

            EditDocumentPosition position;

            int row;

            // Each row gets one pipe per column plus a closing pipe. For 3 columns and 2 rows the
            // text is a newline followed by "||||" twice, each on its own line.
            for (row = 0; row < _rowsNb; row++) {
                int col;

                for (col = 0; col < _columnsNb; col++) {
                    sb.Append("|");
                }

                sb.Append("|" + Environment.NewLine);
            }

            table = sb.ToString();

            // The start is captured before insertion so the caret can be put at column 1 of the
            // line after it, which is the first table row because of the leading newline.
            position = _xx_x_x_x__x_xxx__x__.Selection.Start;

            var success = false;

            _xx_x_x_x__x_xxx__x__.InsertText(table, out success, false);

            position = new EditDocumentPosition(position.Line + 1, 1);

            _xx_x_x_x__x_xxx__x__.MoveCaret(position, false, false);
        }

        /// <summary>
        /// Asks the quote command for the text to quote and inserts it through the callback;
        /// nothing happens inside the links zone.
        /// </summary>
        public void Quotes() {
            if (_x__x___xxx_x__x____x_.IsInLinksZone(_xx_x_x_x__x_xxx__x__.Selection.Start.Line)) {
                return;
            }

            Dependency.Get<QuoteCommand>().RequestQuote(selectedText => {
                _xx_x_x_x__x_xxx__x__.InsertQuote(selectedText, false);
            });
        }

        public void InsertIxlerioLink() {
            if (_x__x___xxx_x__x____x_.IsInLinksZone(_xx_x_x_x__x_xxx__x__.Selection.Start.Line) || _x__x___xxx_x__x____x_.IsInHiddenZone(_xx_x_x_x__x_xxx__x__.Selection.Start.Line)) {
                return;
            }

            // Builds the link prefix from the document's href prefix.
            var ixlerioPrefix = NotesDocument.HrefPrefix + Ixlerio.SR.Empty;

            // When the caret is not at column 0 a newline comes first, so the prefix always starts
            // its own line.
            if (_xx_x_x_x__x_xxx__x__.Selection.Start.Column > 0) {
                ixlerioPrefix = Environment.NewLine + ixlerioPrefix;
            }

            _xx_x_x_x__x_xxx__x__.InsertText(ixlerioPrefix, out _, false);
        }

        public void InsertIxlerioTable() {
            if (_x__x___xxx_x__x____x_.IsInLinksZone(_xx_x_x_x__x_xxx__x__.Selection.Start.Line)) {
                return;
            }

            // The table prefix is wrapped in newlines so it sits on a line by itself.
            var text = Environment.NewLine + NotesDocument.IxlerioTablePrefix + Environment.NewLine;

            _xx_x_x_x__x_xxx__x__.InsertText(text, out _, false);
        }

        public void OpenWordLookup() {
            AppState.WordLookup.Open();
        }

        /// <summary>
        /// Does nothing unless the lookup window is open. With no selection the word at the caret
        /// is selected first, so the search uses that word.
        /// </summary>
        public void LookupSelectedWord() {
            if (!AppState.WordLookup.IsOpen) {
                return;
            }

            if (!_xx_x_x_x__x_xxx__x__.Selection.IsSet) {
                _xx_x_x_x__x_xxx__x__.SelectWord(false, false);
            }

            var selectedText = GetSelectedText();

            AppState.WordLookup.Search(selectedText);
        }

        /// <summary>
        /// Never returns null: an unset selection or a null result from the document both give an
        /// empty string.
        /// </summary>
        private string GetSelectedText() {
            if (!_xx_x_x_x__x_xxx__x__.Selection.IsSet) {
                return "";
            }

            var text = _x__x___xxx_x__x____x_.GetText(_xx_x_x_x__x_xxx__x__.Selection.Start, _xx_x_x_x__x_xxx__x__.Selection.End, false);

            if (text == null) {
                return "";
            }

            return text;
        }

        /// <summary>
        /// Pushes the zoom preference to the toolbar combo box if it exists, and to the editor only
        /// once it has loaded.
        /// </summary>
        public void UpdateZoom() {
            if (___xxx_x_x__xx_x_x_x__.ZoomComboBox is not null) {
                ___xxx_x_x__xx_x_x_x__.ZoomComboBox.SelectedItem = AppState.Preferences.NotesZoom;
            }

            if (IsEditorLoaded) {
                _xx_x_x_x__x_xxx__x__.Zoom = AppState.Preferences.NotesZoom;
            }
        }

        public void SetFocus() {
            __x_x_xxx_x__x_xxx____x.SetFocus();
        }

        public bool Sensitive {
            get {
                return _x__x___xxx_x__x____x_.Sensitive;
            }

            set {
                _x__x___xxx_x__x____x_.Sensitive = true;
            }
        }

        /// <summary>
        /// The paste-image action is enabled only when paste-as-plain-text is on and the clipboard
        /// holds neither an image nor a URI.
        /// </summary>
        public bool IsSupportedClipboardContent() {
            var isSupported = false;

            if (AppState.Preferences.PasteAsPlainText && !Clipboard.ContainsData(TransferDataType.Image) && !Clipboard.ContainsData(TransferDataType.Uri)) {
                isSupported = true;
            }

            __x_x_xxx_x__x_xxx____x.EnableOrDisableActionPasteImage(isSupported, AppState.Preferences.PasteImagesInline);

            return true;
        }

        /// <summary>
        /// Enables the paste-image action whenever paste-as-plain-text is off.
        /// </summary>
        public bool CanPasteImages() {
            var isSupported = false;

            if (!AppState.Preferences.PasteAsPlainText) {
                isSupported = true;
            }

            __x_x_xxx_x__x_xxx____x.EnableOrDisableActionPasteImage(isSupported, AppState.Preferences.PasteImagesInline);

            return true;
        }

        /// <summary>
        /// When the __xxxx___x_x_xxx__x_xx string is non-empty, pasting goes through the shared
        /// PasteCommand; otherwise the widget pastes itself.
        /// </summary>
        public bool MenuPasteCommand() {
            if (!string.IsNullOrEmpty(__xxxx___x_x_xxx__x_xx)) {
                Dependency.Get<PasteCommand>().Execute(new CommandArgs(CommandSource.NotesEditor));
            } else {
                __x_x_xxx_x__x_xxx____x.MenuPasteCommand();
            }

            return true;
        }

        /// <summary>
        /// Uses the same routing as paste: the shared CopyCommand when the string is set, the
        /// widget's plain copy otherwise.
        /// </summary>
        public bool MenuCopyCommand() {
            if (!string.IsNullOrEmpty(__xxxx___x_x_xxx__x_xx)) {
                Dependency.Get<CopyCommand>().Execute(new CommandArgs(CommandSource.NotesEditor));
            } else {
                __x_x_xxx_x__x_xxx____x.MenuCopyCommand(CopyType.Copy);
            }

            return true;
        }

        /// <summary>
        /// Cutting removes text, so it is skipped when the document is not editable.
        /// </summary>
        internal void Cut() {
            if (!_x__x___xxx_x__x____x_.IsEditable) {
                return;
            }

            __x_x_xxx_x__x_xxx____x.MenuCopyCommand(CopyType.Cut);
        }

        /// <summary>
        /// Deleting is also skipped for a non-editable document; this check reads the editor's
        /// Document rather than the document field.
        /// </summary>
        internal void Delete() {
            if (!_xx_x_x_x__x_xxx__x__.Document.IsEditable) {
                return;
            }

            __x_x_xxx_x__x_xxx____x.MenuCopyCommand(CopyType.Delete);
        }

        internal void CopyPlainText() {
            __x_x_xxx_x__x_xxx____x.MenuCopyCommand(CopyType.CopyPlainText);
        }

        internal void CopyRichText() {
            __x_x_xxx_x__x_xxx____x.MenuCopyCommand(CopyType.CopyRichText);
        }

        public bool CanUndo => _x__x___xxx_x__x____x_.CanUndo;

        public bool CanRedo => _x__x___xxx_x__x____x_.CanRedo;

        public void Undo() {
            _xx_x_x_x__x_xxx__x__.Undo();
        }

        public void Redo() {
            _xx_x_x_x__x_xxx__x__.Redo();
        }

        /// <summary>
        /// Moves to the document start and then extends to the end with selection on. The range is
        /// normalized so its start comes before its end before it is set as the selection.
        /// </summary>
        public bool SelectAll() {
            _xx_x_x_x__x_xxx__x__.MoveCaret(CaretMovement.DocumentStart, false, false);
            _xx_x_x_x__x_xxx__x__.MoveCaret(CaretMovement.DocumentEnd, true, false);

            var range = new TextRange();
            range.SetFrom(_xx_x_x_x__x_xxx__x__.Selection);
            range.Normalize();

            _xx_x_x_x__x_xxx__x__.SetSelection(new TextSelection(range), false);

            return true;
        }

        public void SetToolbarVisible(bool visible) {
            ___xxx_x_x__xx_x_x_x__.SetVisible(visible);
        }

        public Color TextColor {
            get => ColorUtil.ToXwt(_xx_x_x_x__x_xxx__x__.Style.TextColor);
            set => _xx_x_x_x__x_xxx__x__.Style.TextColor = ColorUtil.FromXwt(value);
        }

        public Color BackgroundColor {
            get => ColorUtil.ToXwt(_xx_x_x_x__x_xxx__x__.Style.BackgroundColor);
            set => _xx_x_x_x__x_xxx__x__.Style.BackgroundColor = ColorUtil.FromXwt(value);
        }

        public Font Font {
            // The font is rebuilt from the editor's family name and size.
            get => Font.FromName(_xx_x_x_x__x_xxx__x__.FontFamily).WithSize(_xx_x_x_x__x_xxx__x__.FontSize);
            set {
                _xx_x_x_x__x_xxx__x__.FontFamily = value.Family;
                // The editor stores its size as a float, so the double from the font is narrowed.
                _xx_x_x_x__x_xxx__x__.FontSize = (float)value.Size;
            }
        }

        /// <summary>
        /// Turns a typed link trigger in the text zone into the insert-link dialog. The number of
        /// characters checked is 1 without a selection and 2 with one.
        /// </summary>
        private void WidgetNotesEditor_TabArrowKeyPressed(object sender, NotesEditorArrowArgs e) {
            var indentationCount = _xx_x_x_x__x_xxx__x__.HasSelection ? 2 : 1;
            // The caret column must be at least that count, and the key event must report exactly
            // that many characters.
            if (e.CharCount == indentationCount && e.DocumentPosition.Column > indentationCount - 1 && _x__x___xxx_x__x____x_.GetLineZoneId(e.DocumentPosition.Line) == TextZoneId) {
                var lineText = _x__x___xxx_x__x____x_.GetLineText(e.DocumentPosition.Line);

                try {
                    // Reads twice the count, centred on the caret. Without a selection at column 5
                    // this is Substring(4, 2); with a selection it is Substring(3, 4). A line too
                    // short for this throws, and the catch logs the error.
                    var settingState = lineText.Substring(e.DocumentPosition.Column - indentationCount, indentationCount * 2);

                    if ((!_xx_x_x_x__x_xxx__x__.HasSelection && settingState == SR.IxlerioHrefPrefix1) || (_xx_x_x_x__x_xxx__x__.HasSelection && settingState == SR.IxlerioHrefPrefix3)) {
                        // The trigger text is removed later rather than inside the key handler.
                        // The span from caret minus count to caret plus count is deleted, the
                        // caret is collapsed at its start, and then the insert-link command runs.
                        Dispatcher.RunDelayed(50, () => {
                            var documentPosition1 = EditDocumentPosition.Offset(e.DocumentPosition, -indentationCount);
                            var documentPosition2 = EditDocumentPosition.Offset(e.DocumentPosition, indentationCount);

                            _xx_x_x_x__x_xxx__x__.ReplaceText("", documentPosition1, documentPosition2, out _, false);

                            _xx_x_x_x__x_xxx__x__.SelectRange(documentPosition1, documentPosition1, false);

                            Dependency.Get<InsertLinkCommand>().Execute(new CommandArgs(CommandSource.NotesEditor));

                            return false;
                        });
                    }

                    // Once the checks in the try pass without throwing, the method returns whether
                    // or not the text matched, so listeners are not told about this key and no
                    // activity is recorded.
                    return;
                } catch (Exception ex) {
                    _x__x_x_x__xx__x_x.Error(LogMessage.Format(SR.Warn_FailHandlingTabKey + ex.Message), 1449);
                }
            }

            // Other keys reach subscribers and are recorded as activity against the active
            // thought.
            TabArrowKeyPressed?.Invoke(this, e);
            __x_xx__xx_xx_x__x_.RegisterActivity(_x___x__x_____x_xxxx__xx.Brain.ActiveThought);
        }

        /// <summary>
        /// Refreshes the editor with a reload before teardown. The selection handler is removed
        /// only if InitializeEditor added it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            RefreshEditor(false);

            if (_x__x_xx_xxxx__x_xxx___x) {
                _x___x__x_____x_xxxx__xx.NoteSelection.Changed -= OnSelectedNoteChanged;
            }

            base.Dispose(disposing);

            _x__x___xxx_x__x____x_.KeyTyped -= WidgetNotesEditor_TabArrowKeyPressed;
            __x_x_xxx_x__x_xxx____x?.Dispose();
        }

        #endregion

        public bool IsEditorLoaded => __x_x_xxx_x__x_xxx____x.IsLoaded;

        public bool HasFocus => __x_x_xxx_x__x_xxx____x.HasFocus;

        /// <summary>
        /// Treats a document with no lines, or with one line of zero length, as empty; more than
        /// one line is never empty.
        /// </summary>
        public bool IsEmptyPage {
            get {
                var pageCount = _x__x___xxx_x__x____x_.LineCount;
                if (pageCount == 0) {
                    return true;
                }

                if (pageCount > 1) {
                    return false;
                }

                return _x__x___xxx_x__x____x_.GetLineText(0).Length == 0;
            }
        }

        public Guid TextZoneId => ___x___x_x_x__x_xxxx__x_.TextZoneId;

        public Guid LinksZoneId => ___x___x_x_x__x_xxxx__x_.LinksZoneId;

        public Guid HiddenZoneId => ___x___x_x_x__x_xxxx__x_.HiddenZoneId;

        public Guid TableZoneId => ___x___x_x_x__x_xxxx__x_.TableZoneId;

        public Guid CodeZoneId => ___x___x_x_x__x_xxxx__x_.CodeZoneId;

        public Guid QuoteZoneId => ___x___x_x_x__x_xxxx__x_.QuoteZoneId;

        public Guid HeaderZoneId => ___x___x_x_x__x_xxxx__x_.HeaderZoneId;

        public Guid FooterZoneId => ___x___x_x_x__x_xxxx__x_.FooterZoneId;

        public Guid EditorId {
            get => _xxxxxx__xxxxxxx__xx__xx;
            // The value is copied to the spell-check component's NoteId only when it changes.
            private set {
                if (value != _xxxxxx__xxxxxxx__xx__xx) {
                    _xxxxxx__xxxxxxx__xx__xx = value;
                    _xxxx__x__x__x__x__x__x.NoteId = _xxxxxx__xxxxxxx__xx__xx;
                }
            }
        }

        public NoteHistory.Entry HistoryEntry { get; private set; }

        /// <summary>
        /// An editor that has an id but no organizer counts as an orphan; an editor with an empty
        /// id never does.
        /// </summary>
        public bool IsOrphan => EditorId != Guid.Empty && Organizer is null;

        public Guid? OrganizerId => Organizer is null ? null : new Guid?(Organizer.Id);

        private Organizer Organizer {
            get => _x__x__x__xxxx__xx_x__x_;
            set {
                // The toolbar's standalone mode changes only when the organizer goes from null to
                // set or from set to null, and is true when it is null.
                if ((_x__x__x__xxxx__xx_x__x_ is null && value is not null) || (_x__x__x__xxxx__xx_x__x_ is not null && value is null)) {
                    ___xxx_x_x__xx_x_x_x__.IsStandalone = value is null;
                }

                _x__x__x__xxxx__xx_x__x_ = value;
            }
        }

        /// <summary>
        /// The flag makes the subscription happen once. The handler is called right away so the
        /// editor matches the note that is already selected.
        /// </summary>
        private void InitializeEditor() {
            if (!_x__x_xx_xxxx__x_xxx___x && _x___x__x_____x_xxxx__xx.NoteSelection is not null) {
                _x__x_xx_xxxx__x_xxx___x = true;
                _x___x__x_____x_xxxx__xx.NoteSelection.Changed += OnSelectedNoteChanged;
                OnSelectedNoteChanged(null, EventArgs.Empty);
            }

            _xxxx__x__x__x__x__x__x.SpellCheckEnabled = AppState.Preferences.SpellCheckNotes;
        }

        /// <summary>
        /// With the availability flag set, this optionally reloads and then reapplies font, colours
        /// and sensitivity before notifying change listeners. Without the flag it only logs an
        /// error.
        /// </summary>
        internal void RefreshEditor(bool skipReload = false) {
            if (_x__x__x_x_x__x_xx___xx) {
                if (!skipReload) {
                    _xx_x_x_x__x_xxx__x__.Reload();
                }

                UpdateFont();
                UpdateTextColor();
                UpdateBackgroundColor();
                UpdateSensitiveStatus();
                ___x___x_x_x__x_xxxx__x_.NotifyChanged();
                return;
            }

            _x__x_x_x__xx__x_x.Error(LogMessage.Format(SR.Warn_NotesEditorMemoryNotAvailable), 1574);
        }

        public bool IsSuspended { get; private set; }
    }
}
