/*
 * Part of the notes editor control that wires its text view to the rest of the app: it applies the
 * active brain's note style sheet, inserts timestamps, tables, lines and separators at the caret,
 * and forwards clipboard, lookup, undo and theme operations to the Organizer, Layout and
 * wrapperView objects. SubscribeToEvents hooks ActiveBrainChanged once and applies the style
 * immediately. Dispose undoes that hook and runs Shutdown. OnSelectionChanged watches each single
 * line-break insertion in this control's own node. When the text around the caret matches a fixed
 * pattern, it hands the edit to the line-break command after a short delay.
 */
#nullable enable

using System;
using System.Text;
using Ixlerio;
using Ixlerio.Documents;
using Ixlerio.Notes;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.NotesEditor;

public partial class NotesEditorControl : VBox, IIxlerioNotesEditor
{
    /// <summary>
    /// Read-only means an id has been assigned but no note item is loaded for it. With no id at
    /// all, the editor is not read-only.
    /// </summary>
    public bool IsReadOnly => CurrentId != Guid.Empty && CurrentNote == null;
    public Guid? OptionalNoteId => CurrentNote?.Id;

    private WelreLio.NodeModel.AttachmentItem? CurrentNote
    {
        get => currentNote;
        set
        {
            // Preferences.NoNoteSelected is written only when the note switches between null and
            // non-null, so swapping one note for another leaves the preference untouched.
            if (currentNote == null && value != null || currentNote != null && value == null)
                Preferences.NoNoteSelected = value == null;
            currentNote = value;
        }
    }

    public void OnNoteChanged(object? sender, EventArgs e)
    {
        if (((WelreLio.BrainHost.BrainService)Service).ActiveBrain != null)
        {
            var noteStyle = ((WelreLio.BrainHost.BrainService)Service).ActiveBrain.NotesStyle;
            // A blank style resets to a default style sheet and returns early, so the toolbar is
            // not notified in that case.
            if (string.IsNullOrWhiteSpace(noteStyle))
            {
                Organizer.SetStyleSheet(new IxlerioStyleSheet(), false);
                return;
            }

            // A style text is first looked up as a known mode. Only if that fails is it parsed as
            // style-sheet text, and the toolbar is notified only when one of the two yields a
            // sheet.
            var styleSheet = Mode.Find(noteStyle)
                                          ?? IxlerioStyleSheet.Parse(noteStyle);
            if (styleSheet != null)
            {
                Organizer.SetStyleSheet(styleSheet, false);
                MainWindow.Instance?.Toolbar?.OnStyleSheetChanged(this, EventArgs.Empty);
            }
            else
            {
                logger.Error(WelreLio.Common.Logging.LogFormat.Format(XorDecode("\u009E¾\u008F\u0081\u0091\u009F#~~8sILP\u001B6!5:;E\n\u0001\u0015ì¨üóéÐÂÜÞ³ýî", "\neülXPï") + noteStyle, Array.Empty<object>()), 1169);
            }
        }
    }

    #region IIxlerioNotesEditor

    public void InsertTimestamp()
    {
        var now = DateTime.Now;
        string timestamp;
        // The custom format is used only when it is both enabled and valid. An invalid custom
        // format silently falls back to the standard formatter.
        if (AppSettings.NoteSettings.UseCustomDateFormat &&
            WelreLio.Common.TextFormatter.IsValidDateFormat(AppSettings.NoteSettings.CustomDateFormat))
            timestamp = now.ToString(WelreLio.Common.TextFormatter.ToNetDateFormat(AppSettings.NoteSettings.CustomDateFormat));
        else
            timestamp = WelreLio.NodeModel.DateFormatter.Format(now, false, true, true, true, false);
        // With CR/LF line endings, the current selection range is replaced explicitly; otherwise
        // the timestamp goes through InsertText at the caret.
        if (Organizer.UsesCrLf)
            Organizer.ReplaceText(timestamp,
                Organizer.Selection.Start,
                Organizer.Selection.End,
                out _,
                false);
        else
            Organizer.InsertText(timestamp, out _, false);
    }

    public void InsertTable(int columns, int rows)
    {
        // Tables are not inserted on read-only lines or inside an existing table.
        if (Layout.IsReadOnlyLine(Organizer.Selection.Start.Line) ||
            Layout.IsTableLine(Organizer.Selection.Start.Line)) return;
        var tableBuilder = new StringBuilder();
        tableBuilder.Append(XorDecode("l", ""));
        // Each row gets one cell fragment per column followed by a row terminator, all after a
        // single leading prefix. For example, 3 columns and 2 rows give the prefix, then three
        // cells and a terminator, twice. Zero rows yields just the prefix.
        for (var row = 0; row < rows; row++)
        {
            for (var column = 0; column < columns; column++)
                tableBuilder.Append(XorDecode("c", "\u008C®\u001BÈü"));
            tableBuilder.Append(XorDecode("FK", "Í\u000Bnò\u0095\u0016þ¼j0\u0081¾\u00ADÃ\u00ADÒ´"));
        }

        var tableText = tableBuilder.ToString();
        var start = Organizer.Selection.Start;
        Organizer.InsertText(tableText, out _, false);
        // The caret goes to column 1 of the line below the original insertion line, measured from
        // the position captured before inserting.
        var caret = new IxlerioPosition(start.Line + 1, 1);
        Organizer.MoveCaret(caret, false, false);
    }
    #endregion

    public void PasteText()
    {
        // The read-only check happens only when the text is requested; the callback inserts
        // whenever the clipboard service delivers the text.
        if (Layout.IsReadOnlyLine(Organizer.Selection.Start.Line)) return;

        ServiceLocator.Get<WelreLio.Clipboard.ClipboardTextService>().RequestText(text =>
        {
            Organizer.InsertClipboardText(text, false);
        });
    }

    public void InsertLine()
    {
        if (Layout.IsReadOnlyLine(Organizer.Selection.Start.Line) ||
            Layout.IsTableLine(Organizer.Selection.Start.Line)) return;
        var lineText = IxlerioTextLayout.LineMarkup + XorDecode("Ñ", "Jûó¡3Ý©6°\u0081&");
        // When the caret is not at column 0, an extra prefix is placed before the line markup.
        if (Organizer.Selection.Start.Column > 0)
            lineText = XorDecode("©", "ÓæÊ\u001Eà") + lineText;
        Organizer.InsertText(lineText, out _, false);
    }

    public void InsertSeparator()
    {
        if (Layout.IsReadOnlyLine(Organizer.Selection.Start.Line)) return;
        var separatorText = XorDecode("\u0093\u009A", "f°d<\u0015F") + IxlerioTextLayout.SeparatorMarkup + XorDecode("RY", "~½@ùL/Éêvâ'\u0085");
        Organizer.InsertText(separatorText, out _, false);
    }

    public void ShowHelp() =>
        AppSettings.Lookup.Open();

    public void CopySelection()
    {
        if (!AppSettings.Lookup.IsAvailable)
            return;

        // With nothing selected, the word at the caret is selected first so the lookup has
        // something to search for.
        if (!Organizer.Selection.HasText)
            Organizer.SelectWord(false, false);

        var selectedText = GetSelectedText();
        AppSettings.Lookup.Search(selectedText);
    }

    private string GetSelectedText()
    {
        if (!Organizer.Selection.HasText)
            return "";
        var selectedText =
            Layout.GetText(Organizer.Selection.Start, Organizer.Selection.End, false);
        // Both an empty selection and a null result from Layout come back as an empty string, so
        // callers never get null.
        if (selectedText == null) return "";

        return selectedText;
    }

    public void ResetState()
    {
        if (Preferences.SpellChecker != null)
            Preferences.SpellChecker.Enabled = AppSettings.NoteSettings.SpellCheck;

        // The organizer's spell-check flag is updated only when the view reports modifications;
        // the spell checker's Enabled flag is updated whenever one exists.
        if (IsModified)
            Organizer.SpellCheck = AppSettings.NoteSettings.SpellCheck;
    }

    #region

    public void SetFocus() => wrapperView.GrabFocus();

    public bool Sensitive
    {
        get => Layout.IsEditable;

        set => Layout.IsEditable = value;
    }


    public bool CanPaste2()
    {
        var cb = false;

        // Plain-text paste is requested only when the preference is on and the clipboard holds
        // neither an image nor a URI. The method pastes and always returns true.
        if (AppSettings.NoteSettings.PastePlainText &&
            !Xwt.Clipboard.ContainsData(TransferDataType.Image) && !Xwt.Clipboard.ContainsData(TransferDataType.Uri))
            cb = true;
        wrapperView.Paste(cb, AppSettings.NoteSettings.KeepLinks);

        return true;
    }

    public bool CanCopy()
    {
        var cb = false;
        if (!AppSettings.NoteSettings.PastePlainText)
            cb = true;
        wrapperView.Paste(cb, AppSettings.NoteSettings.KeepLinks);
        return true;
    }


    public bool OpenLink()
    {
        // When StoredContent is non-empty, the app-wide cut command is sent; otherwise the view
        // cuts directly. The result is always true.
        if (!string.IsNullOrEmpty(StoredContent))
            ServiceLocator.Get<WelreLio.Clipboard.CutCommand>().Send(new IxlerioMessage(CommandKind.Run));
        else
            wrapperView.Cut();
        return true;
    }

    public bool OpenLinkExternal()
    {
        // Same routing as OpenLink, but through the copy command or a standard copy in the view.
        if (!string.IsNullOrEmpty(StoredContent))
            ServiceLocator.Get<WelreLio.Clipboard.CopyCommand>().Send(new IxlerioMessage(CommandKind.Run));
        else
            wrapperView.Copy(IxlerioCopyType.Standard);
        return true;
    }

    internal void CopyPlainText()
    {
        if (!Layout.HasSelection) return;
        wrapperView.Copy(IxlerioCopyType.PlainText);
    }

    internal void CopyHtml()
    {
        if (!Organizer.ActiveLayout.HasSelection) return;
        wrapperView.Copy(IxlerioCopyType.Html);
    }

    internal void CopyRtf()
    {
        wrapperView.Copy(IxlerioCopyType.Rtf);
    }

    internal void CopyBitmap()
    {
        wrapperView.Copy(IxlerioCopyType.Bitmap);
    }

    public bool CanEdit => Layout.CanEdit;
    public bool CanUndo => Layout.CanUndo;

    #region

    public void Undo() => Organizer.Undo();

    public void Redo() => Organizer.Redo();

    public bool CreateNewNote()
    {
        // The whole document is selected by jumping to its start and then extending to its end.
        // The diff patch is built from that selection and applied as an organizer command.
        Organizer.MoveCaret(IxlerioCaretMove.DocumentStart, false, false);
        Organizer.MoveCaret(IxlerioCaretMove.DocumentEnd, true, false);

        var dmp = new IxlerioDiffMatchPatch();
        dmp.Load(Organizer.Selection);
        dmp.Build();

        Organizer.Execute(new IxlerioPatchCommand(dmp), false);
        return true;
    }

    #endregion
    
    public void SetWordWrap(bool wordWrap)=>
        Preferences.SaveWordWrap(wordWrap);

    #endregion

    public Color TextColor
    {
        get => WidgetLayout.ToXwtColor(Organizer.Theme.TextColor);
        set => Organizer.Theme.TextColor =
            WidgetLayout.FromXwtColor(value);
    }


    public Color BackgroundColor
    {
        get => WidgetLayout.ToXwtColor(Organizer.Theme.BackgroundColor);
        set => Organizer.Theme.BackgroundColor =
            WidgetLayout.FromXwtColor(value);
    }


    public Font Font
    {
        get => Font
            .FromName(Organizer.FontFamily)
            .WithSize(Organizer.FontSize);
        set
        {
            Organizer.FontFamily = value.Family;
            // Xwt font sizes are double, while the organizer stores float, so the size is narrowed
            // here.
            Organizer.FontSize = (float)value.Size;
        }
    }

    private void OnSelectionChanged(object? sender, IxlerioSelectionChangedEventArgs e)
    {
        // A line break is two characters with CR/LF and one otherwise. The check fires only when
        // exactly one break was inserted, the caret column leaves room for it, and the line
        // belongs to this control's node.
        var breakLength = Organizer.UsesCrLf ? 2 : 1;
        if (e.InsertedLength == breakLength && e.Position.Column > breakLength - 1 &&
            Layout.GetNodeIdAt(e.Position.Line) == NodeId)
        {
            var lineText = Layout.GetLineText(e.Position.Line);
            try
            {
                // The substring is taken from one break-length before the caret to one after it.
                // With LF at column 5, this reads 2 characters starting at 4; with CR/LF at column
                // 5, it reads 4 characters starting at 3. A line too short for this throws, and
                // the exception is logged below.
                var aroundCaret = lineText.Substring(e.Position.Column - breakLength, breakLength * 2);
                if (!Organizer.UsesCrLf && aroundCaret == XorDecode("ÔÍ", "ÎóUwî±e9\u0008\u0011E") ||
                    Organizer.UsesCrLf && aroundCaret == XorDecode("\u00AD£\\\\", "\u0001ä\u0001\u000B"))
                    navigator.Delay(50, () =>
                    {
                        // Inside the delayed callback, one break-length on each side of the
                        // position is removed, the caret collapses to the start of that span, and
                        // the line-break command takes over.
                        var from = IxlerioPosition.Offset(e.Position, -breakLength);
                        var to = IxlerioPosition.Offset(e.Position, breakLength);
                        Organizer.ReplaceText("", from, to, out _, false);
                        Organizer.SetSelection(from, from, false);
                        ServiceLocator.Get<WelreLio.Clipboard.LineBreakCommand>().Send(new IxlerioMessage(CommandKind.Run));
                        return false;
                    });
                // Once the substring is read without error, the method returns here whether or not
                // the pattern matched. In that case SearchRequested and history recording are
                // skipped.
                return;
            }
            catch (Exception ex)
            {
                logger.Error(WelreLio.Common.Logging.LogFormat.Format(XorDecode("¾{ithkOBZ\u001B5!9;;E\0\u001C\u0015êááñ½ÂÄÀ\u0099´¾¾°¸Ã\u009E\u0094\u0080t=.", "®1ÚAÙ") + ex.Message, Array.Empty<object>()), 1443);
            }
        }

        SearchRequested?.Invoke(this, e);
        Clipboard.Record(((WelreLio.BrainHost.BrainService)Service).History.CurrentEntry);
    }

    protected override void Dispose(bool disposing)
    {
        // Shutdown runs with flushing enabled, so pending edits are flushed before teardown when
        // the editor is dirty.
        Shutdown(false);
        // The unsubscribe is guarded by isLoaded, matching SubscribeToEvents, which only
        // subscribes when it sets that flag.
        if (isLoaded)
            ((WelreLio.BrainHost.BrainService)Service).ActiveBrainTracker.ActiveBrainChanged -= OnNoteChanged;
        base.Dispose(disposing);
        Layout.SelectionChanged -= OnSelectionChanged;
        wrapperView?.Detach();
    }

    public bool IsModified => wrapperView.IsModified;

    public bool HasFocus => wrapperView.HasFocus;

    public bool IsEmpty
    {
        get
        {
            // Empty means either no lines or a single line of zero length; two or more lines count
            // as non-empty even if both are blank.
            var lineCount = Layout.LineCount;
            if (lineCount == 0) return true;
            if (lineCount > 1) return false;
            return Layout.GetLineText(0).Length == 0;
        }
    }

    #region

    public Guid NodeId => Formatter.NodeId;


    public Guid RootId => Formatter.RootId;


    public Guid FocusId => Formatter.FocusId;


    public Guid ModifiedId => Formatter.ModifiedId;


    public Guid FolderId => Formatter.FolderId;


    public Guid ThemeId => Formatter.ThemeId;


    public Guid StyleId => Formatter.StyleId;


    public Guid ViewId => Formatter.ViewId;

    public Guid CurrentId
    {
        get => currentId;
        private set
        {
            // Assigning the same id is a no-op, so syncState is only touched on a real change.
            if (value == currentId) return;

            currentId = value;
            syncState.CurrentNoteId = currentId;
        }
    }

    public WelreLio.NodeModel.Attachments.NodeSyncKind.SyncTarget SyncTarget { get; private set; }


    public bool IsBusy { get; private set; }

    private void SubscribeToEvents()
    {
        // The subscription happens at most once and only once the tracker exists. The immediate
        // OnNoteChanged call applies the current style without waiting for a brain change.
        if (!isLoaded)
            if (((WelreLio.BrainHost.BrainService)Service).ActiveBrainTracker != null)
            {
                isLoaded = true;
                ((WelreLio.BrainHost.BrainService)Service).ActiveBrainTracker.ActiveBrainChanged += OnNoteChanged;
                OnNoteChanged(null, EventArgs.Empty);
            }

        // Link highlighting is re-read from settings on every call, even when the subscription
        // already exists.
        syncState.HighlightLinks = AppSettings.NoteSettings.HighlightLinks;
    }


    internal void Shutdown(bool skipFlush = false)
    {
        // Teardown runs only for a dirty editor and in a fixed order: optional flush, page cache
        // refresh, history clear, document detach, resource release, then formatter reset.
        if (isDirty)
        {
            if (!skipFlush)
                Organizer.Flush();
            RefreshPageCache();
            ClearHistory();
            DetachDocument();
            ReleaseResources();
            Formatter.Reset();
            return;
        }

        // A clean editor is not torn down; the call only logs an error.
        logger.Error(WelreLio.Common.Logging.LogFormat.Format(XorDecode("Êäæ¹ÓÆØÜÒ¤ê¿·«\u0083\u009EÔ\u0088jdr}?REQBb-93~\u000B\u0003\u0007ZçááÿîÌ\u008BÞÖ¡£§»»Í", ""), Array.Empty<object>()), 1568);
    }

    #endregion
}
