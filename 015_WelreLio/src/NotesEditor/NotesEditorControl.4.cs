/*
 * Link editing for a note body: opening a thought picker over an existing link, choosing among
 * thoughts that share a title, finding where a link preview should appear, and turning the
 * selection into a link. ShowEditor, ChooseThought and GetPopupPosition all place popups through
 * ComputePopupLocation, which maps a text position to screen coordinates. RefreshTargets checks
 * the selection and hands off to ChooseThought, whose callback rewrites the selected range. Popup
 * results arrive through Closed and ItemActivated handlers, so the document changes after the
 * popup finishes, not while the calling method is still running.
 */
using Ixlerio.Editing;
using Ixlerio.Text;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Diagnostics.Logging;
using Xwt;
using BrainService = WelreLio.BrainHost.BrainService;
using ChangeKind = WelreLio.BrainHost.SyncMessages.ChangeKind;
using DateFormatter = WelreLio.NodeModel.DateFormatter;
using LinkSearchFilter = WelreLio.Clipboard.LinkSearchFilter;
using LinkSearchMode = WelreLio.NodeModel.Attachments.LinkSearchMode;
using Note = WelreLio.NodeModel.Attachments.Note;
using SearchKind = WelreLio.NodeModel.Attachments.SearchKind;
using SearchResult = WelreLio.NodeModel.SearchResult;
using Thought = WelreLio.NodeModel.Attachments.Thought;
using ThoughtUrls = WelreLio.NodeModel.ThoughtUrls;

namespace WelreLio.NotesEditor
{
    public partial class NotesEditorControl : VBox, IIxlerioNotesEditor
    {
        internal void ShowEditor(TextPosition position)
        {
            Organizer.GetLinkAt(position, out var name, out var href, out var range, out _, out _);
            // Without a link at the position there is nothing to edit, so no popup is shown.
            if (href == null) return;

            // CalculateIdFromHref fills these through ref; an empty source id counts as the
            // current brain, so the title lookup also runs for hrefs that name no source.
            Guid sourceId = Guid.Empty;
            Guid thoughtId = Guid.Empty;
            string title = "";
            if (href.StartsWith(ThoughtUrls.ThoughtsProtocol, StringComparison.OrdinalIgnoreCase))
            {
                ThoughtUrls.CalculateIdFromHref(href, ref sourceId, ref thoughtId);
                if (sourceId == Guid.Empty || sourceId == ((BrainService)Service).BrainId)
                {
                    var thought = ((BrainService)Service).GetThought(thoughtId);
                    if (thought.IsConnected())
                    {
                        title = thought.Thought.Title;
                    }
                }
            }

            var popup = new ThoughtPickerPopup(MainWindow.Instance, true, true, true);
            popup.SetLocation(ComputePopupLocation(range, false));
            // The search box starts from the connected thought's title when one was found,
            // otherwise from the raw href.
            if (title != "")
                popup.SearchBox.Text = title;
            else
                popup.SearchBox.Text = href;
            popup.SearchBox.StartSearch();
            // Outcomes are tried in order: exactly one picked item; otherwise, if SearchText is
            // non-null, the first title-search hit; otherwise a non-empty UrlText used verbatim;
            // and if InputText is also empty, the link is cleared. A search with no hits, or typed
            // input without a URL, leaves the link unchanged.
            popup.Closed += (_, args) =>
            {
                if (popup.SelectedItems.Count == 1)
                {
                    Thought selected = ((BrainService)Service).GetThought(popup.SelectedItems[0].Id).Thought;
                    string newHref = GetThoughtHref(selected);
                    Organizer.SetLink(position, name, newHref);
                    return;
                }

                if (popup.SearchText != null)
                {
                    var page = ((BrainService)Service).SearchThoughts(((Note)((BrainService)Service).ActiveNote).Id, LinkSearchFilter.Create(), popup.SearchText, LinkSearchMode.Titles, null, AppSettings.NoteSettings.LinkSearchScope, false, AppSettings.NoteSettings.LinkSearchOptions);
                    if (page.Thoughts.Count > 0)
                    {
                        string newHref2 = GetThoughtHref(page.Thoughts[0]);
                        Organizer.SetLink(position, name, newHref2);
                        return;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(popup.UrlText))
                    {
                        Organizer.SetLink(position, name, popup.UrlText);
                        return;
                    }

                    if (string.IsNullOrEmpty(popup.InputText))
                        Organizer.SetLink(position, name, (string)null);
                }
            };

            popup.Show();
        }

        /// <summary>
        /// The caret rectangle is shifted into absolute coordinates by adding the body widget's
        /// bounds and subtracting the scroll offset; true anchors at the caret's top, false at its
        /// bottom.
        /// </summary>
        private Point ComputePopupLocation(TextPosition rectangle, bool positionIsBelow)
        {
            var r = Organizer.GetCaretRect(rectangle);
            var rr = AppSettings.WidgetHelper.GetAbsoluteBounds(BodyWidget);
            var t = positionIsBelow ? r.Top : r.Bottom;
            var yp = t + rr.Top - wrapperView.ScrollOffset;
            List<SKRect> selectionLine = Organizer.GetLineRects();
            int index = 0;
            // Each time the y value is past the widget's bottom, one widget height is removed and
            // the line-rect index advances. With Top 100, Height 400 and Bottom 500, a y of 1150
            // becomes 750 and then 350, giving index 2, so GetLineRects needs at least three
            // entries.
            while (yp > rr.Bottom)
            {
                yp -= rr.Height;
                index++;
            }

            return new Point(r.Left + rr.Left + selectionLine[index].Left, yp);
        }

        internal void ChooseThought(Action<Guid> onChosen)
        {
            Guid thoughtId;
            TextPosition position;
            // A stored SelectionState takes priority over the live selection at Context; either
            // Tag must hold a boxed Guid or the cast throws.
            if (SelectionState == null)
            {
                var selection = Organizer.GetSelection(Context);
                thoughtId = (Guid)selection.Tag;
                position = selection.Start;
            }
            else
            {
                thoughtId = (Guid)SelectionState.Tag;
                position = SelectionState.Start;
            }

            Thought thought = ((BrainService)Service).GetThought(thoughtId).Thought;
            int width = 250;
            // When the thought cannot be resolved, onChosen is never called.
            if (thought != null)
            {
                // Result blocks this thread until the name search finishes; at most 100 results
                // come back and only exact title matches are kept.
                List<SearchResult> results = Service.SearchAsync(thought.Title, 100, SearchKind.Name, null, null).Result;
                List<SearchResult> matches = results.Where(result => result.Entry.NameForSearch == thought.Title).ToList();
                // A list is shown only when the title is ambiguous; with zero or one match the
                // original id is passed straight to onChosen.
                if (matches.Count > 1)
                {
                    Rectangle area = default;
                    area.Location = ComputePopupLocation(position, false);
                    // The popup starts 250 wide and grows to the longest display-name length,
                    // capped at the window width: a longest name of 300 in a 280-wide window gives
                    // 280.
                    int widest = matches.Find(result => result.DisplayName.Length == matches.Max(match => match.DisplayName.Length)).DisplayName.Length;
                    area.Width = width;
                    if (widest > width)
                    {
                        area.Width = widest <= ((WindowFrame)MainWindow.Current).Width ? widest : ((WindowFrame)MainWindow.Current).Width;
                    }

                    listState = new ThoughtListPopup(this, this, false, area, ParentWindow, Service, null, true);
                    listState.ShowOnScreen(((WindowFrame)MainWindow.Current).Screen);
                    var items = new List<PageItem>();
                    items.AddRange(MainWindow.Instance.ItemFactory.CreatePageItems(matches, false));
                    listState.SetItems(items);
                    listState.ItemActivated += (sender, e) =>
                    {
                        // Every activation is recorded, but onChosen fires only for Thought items
                        // activated with a click count above zero, and the popup is then disposed.
                        lastSelection = e.Selection;
                        if (e.Selection.Item is Thought && e.ClickCount > 0)
                        {
                            Guid id = ((Note)e.Selection.Item).Id;
                            onChosen(id);
                            listState.Dispose();
                        }
                    };
                    listState.Disposed += (sender, e) =>
                    {
                        // Clearing the field on disposal keeps listState from referring to a
                        // closed popup.
                        listState = null;
                    };
                    return;
                }

                onChosen(thoughtId);
            }
        }

        internal Point? GetPopupPosition(Guid id)
        {
            // Null means no preview: previews are off, the tracker is inactive, or the link is not
            // inside the note range of ModifiedId.
            if (!AppSettings.NoteSettings.ShowLinkPreviews || !eventTracker.IsActive) return null;
            Layout.GetNoteRange(ModifiedId, false, out var p1, out var p2);
            TextPosition link = Layout.FindLink(id.ToString(), p1, p2);
            if (link == TextPosition.Empty)
            {
                return null;
            }

            // The anchor moves back to the last occurrence of the decoded text at or before the
            // link offset; if there is none, the error is logged with the id and the link position
            // itself is used.
            var pos = Layout.GetText(link.Path).LastIndexOf(XorDecode("\0C2-_", "Ó\u0012\u0007n3)"), link.Offset);
            if (pos == -1)
            {
                logger.Error(LogEntry.Format(XorDecode("\u0082§ºº¹Ä\u0085\u009D\u008D!k`{mHNF\\`!';8\n\u0004\u0016X\u000Còìæï\u0082ÅßÔß±¥¼´Á\u0087\u0089Ö\u009CqxryIEJXId", "Á%(²\u009B\u009E{") + $"{id}"), 2357);
            }
            else
            {
                link = new TextPosition(link.Path, pos);
            }

            // Passing true places the preview from the caret's top edge.
            return ComputePopupLocation(link, true);
        }

        internal void RefreshTargets()
        {
            var selection = Organizer.GetSelection(Organizer.Cursor.Position);
            // With no selection at the cursor, a pending Text request is re-parsed instead and no
            // link is made.
            if (selection == null)
            {
                if (Request != null && Request.Kind == ChangeKind.Text)
                {
                    ParseTextRecord(Request);
                }

                return;
            }

            if (!Organizer.CanCreateLink(selection.Start, selection.End))
            {
                // Both dialog strings come from DateFormatter.TextStyle with indexes 0 and 1.
                string title = DateFormatter.TextStyle(XorDecode("\u0010\n\u0018\u0016\tÄìæâòÖ\u0085û×¶¦¢¼¸°\u008F\u009D\u009DcsgzreECtV(&", "{ic\u0016NªCGv"), 0, false);
                string message = DateFormatter.TextStyle(XorDecode("íÅÅÝÌ\u0083©½¯\u008D\u009BÞ¾\u0090plxrFzU[[&8:5\u000F.\0\u00041íåù", ""), 1, false);
                AppSettings.Dialogs.ShowMessage(title, message);
                return;
            }

            ChooseThought(thoughtId =>
            {
                // The plain text is read when the callback runs, which may be after the list popup
                // closes, and is then wrapped with the decoded pieces and the thought's href to
                // replace the selected range.
                string text = Layout.GetPlainText(selection.Start, selection.End, false);
                Thought thought = ((BrainService)Service).GetThought(thoughtId).Thought;
                string href = GetThoughtHref(thought);
                Organizer.ReplaceRange(XorDecode("Ó", "\u000Bxë\u0019xjU") + text + XorDecode("\u007F\u0001", "") + href + XorDecode("é", "MÃ*\u0085ú"), selection.Start, selection.End, out bool replaced, false);
            });
        }
    }
}
