/*
 * Restores a note's scroll position and selection when it loads, turns the text scale into editor
 * zoom and padding, answers selection queries used by formatting commands, and routes clicks on
 * the text to link, embedded-thought or checkbox handling. Per-note view state is looked up by
 * UniqueId in LoadNoteContents, and scrolling then runs on the application thread. Setting
 * TextScale clamps and stores the value, then ApplyTextScale reads it back through the getter. A
 * click goes through HandleClick, then GetClickTarget, which uses IsOnLink and IsOnCheckbox.
 * EditLink opens a ThoughtPicker whose Accepted handler writes the new link back with SetLink.
 */
using System;
using System.Text.RegularExpressions;
using SkiaSharp;
using Xwt;

namespace WelreLio.NotesEditor
{
    public partial class IxlerioNotesEditor : VBox, Ixlerio.Editing.IIxlerioNotesEditor
    {
        /// <summary>
        /// The saved state is skipped when _xxx__x__xx_xx_xxx_xx__ is non-null, or when
        /// RememberNotePosition is off and forceRestore is false. Because &amp;&amp; binds tighter
        /// than ||, forceRestore overrides only the setting, never a non-null field.
        /// </summary>
        public void LoadNoteContents(bool forceRestore = false)
        {
            float offset;

            if (_xxx__x__xx_xx_xxx_xx__ != null || !Desktop.AppSettings.RememberNotePosition && !forceRestore)
            {
                ResetSelection();
                offset = 0f;
            }
            else
            {
                // If the visible width equals the saved EditorWidth, the saved pixel offset is
                // reused unchanged. Otherwise line wrapping may differ, so the offset is rebuilt
                // from the saved TopLine's layout bounds.
                SKRect area = _xx___xx_x_xx_xx__xx__x_.GetVisibleBounds();

                // With no saved entry for this note, the view starts at the top with a reset
                // selection.
                if (_xx_xx_xxxxx_x_x__x__x_x.ContainsKey(UniqueId))
                {
                    var oldInfo = _xx_xx_xxxxx_x_x__x__x_x[UniqueId];

                    if (area.Width == oldInfo.EditorWidth)
                    {
                        offset = oldInfo.ScrollOffset;
                    }
                    else if (oldInfo.TopLine == 0)
                    {
                        offset = 0f; // first line
                    }
                    else
                    {
                        SKRect layout = ____x___xx_xx_x_xxxx__.GetLineBounds(new Ixlerio.Document.TextPosition(oldInfo.TopLine, 0));

                        // An empty rectangle for the saved top line means it cannot be placed, so
                        // both the offset and the selection fall back to their defaults.
                        if (layout == SKRect.Empty)
                        {
                            ResetSelection();
                            offset = 0f;
                        }
                        else
                        {
                            offset = layout.Top;
                        }
                    }

                    // The saved selection is restored only when the document accepts its start and
                    // end; otherwise the selection is reset.
                    if (!__xx______x_xxxx___x___.IsRangeInvalid(oldInfo.Selection.Start, oldInfo.Selection.End, false, false))
                    {
                        ____x___xx_xx_x_xxxx__.RestoreSelection(oldInfo.Selection, false);
                    }
                    else
                    {
                        ResetSelection();
                    }
                }
                else
                {
                    ResetSelection();
                    offset = 0f;
                }
            }

            // Scrolling is queued on the application thread and is skipped if the editor view is
            // not shown. The target rectangle runs from the offset down one view height, so offset
            // 300 with height 500 asks for 300 to 800. IsRestoringScroll is set before the scroll
            // request.
            Application.ExecuteOnApplicationThread(() =>
            {
                if (WidgetVisibility.IsShown(_editorView))
                {
                    ____x___xx_xx_x_xxxx__.IsRestoringScroll = true;
                    _xx___xx_x_xx_xx__xx__x_.ScrollToVisible(new SKRect(0f, offset, 1f, offset + (float)_editorView.ScreenBounds.Height));
                }
            }, true);
        }

        internal void ShowLine(int lineIndex)
        {
            ____x___xx_xx_x_xxxx__.ScrollToLine(lineIndex);
        }

        /// <summary>
        /// Each indicator captures one popup variable, so clicks while that popup is visible are
        /// ignored. The popup works on TextScale minus 0.5: a scale of 1.0 shows as 0.5, and a
        /// popup value of 0.2 sets the scale to 0.7. The setter's clamp to 0.5–1.5 therefore
        /// corresponds to popup values 0 to 1.
        /// </summary>
        public static void AttachTextScalePopup(TextScaleIndicator indicator)
        {
            TextScalePopup messagePopup = null;

            indicator.Clicked += (sender, e) =>
            {
                if (messagePopup != null && messagePopup.IsVisible)
                {
                    return;
                }

                var ixlerio = GetIxlerioNotesEditor(indicator);

                if (ixlerio == null)
                {
                    return;
                }

                messagePopup = new TextScalePopup(ixlerio, ixlerio.TextScale - 0.5, value => { ixlerio.TextScale = value + 0.5; });
                var location = Desktop.WidgetLocator.GetScreenPosition(indicator);
                // Moving down by the indicator's height places the popup just below it rather than
                // over it.
                location.Y += indicator.ScreenBounds.Height;
                messagePopup.Location = location;
                messagePopup.Show();
            };
        }

        /// <summary>
        /// The editor is taken as the third ancestor of the indicator. The as cast yields null when
        /// that ancestor is another widget type, and callers return early on null.
        /// </summary>
        private static IxlerioNotesEditor GetIxlerioNotesEditor(TextScaleIndicator indicator)
        {
            return indicator.Parent.Parent.Parent as IxlerioNotesEditor;
        }

        public double TextScale
        {
            get
            {
                // A stored value of zero counts as unset, so the app-wide TextScale is used
                // instead.
                if (__x_xxx_xx____xxxx_x___x != null)
                {
                    if (__x_xxx_xx____xxxx_x___x.TextScale != 0d)
                    {
                        return __x_xxx_xx____xxxx_x___x.TextScale;
                    }
                    return Desktop.AppSettings.TextScale;
                }
                return Desktop.AppSettings.TextScale;
            }
            set
            {
                // When __x_xxx_xx____xxxx_x___x is null nothing is stored, but ApplyTextScale
                // still runs with the app-wide value. Otherwise the value is clamped to 0.5–1.5
                // (2.0 becomes 1.5) and written to both places.
                if (__x_xxx_xx____xxxx_x___x != null)
                {
                    double a = value;
                    if (a < 0.5)
                    {
                        a = 0.5;
                    }
                    if (a > 1.5)
                    {
                        a = 1.5;
                    }
                    __x_xxx_xx____xxxx_x___x.TextScale = a;
                    Desktop.AppSettings.TextScale = a;
                }
                ApplyTextScale();
            }
        }

        public bool SelectionHasHeading
        {
            get
            {
                // Lines from start to end are scanned inclusively, and the first heading line
                // found returns true.
                for (int line = ____x___xx_xx_x_xxxx__.Selection.Start.Line; line <= ____x___xx_xx_x_xxxx__.Selection.End.Line; line++)
                {
                    if (__xx______x_xxxx___x___.IsHeadingLine(line))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Only the paragraph style at the selection start is compared, even when the selection
        /// spans several paragraphs.
        /// </summary>
        public bool StartsWithDefaultStyle => __xx______x_xxxx___x___.GetParagraphStyleId(____x___xx_xx_x_xxxx__.Selection.Start) == __xxxxx_x_x_x_x______x;

        public bool StartsWithAlternateStyle => __xx______x_xxxx___x___.GetParagraphStyleId(____x___xx_xx_x_xxxx__.Selection.Start) == _xx__xx__xxxx__xxxx__xxx;

        /// <summary>
        /// This is the same range check LoadNoteContents uses before restoring a saved selection.
        /// </summary>
        public bool HasInvalidSelection =>
            __xx______x_xxxx___x___.IsRangeInvalid(____x___xx_xx_x_xxxx__.Selection.Start,
                ____x___xx_xx_x_xxxx__.Selection.End, false, false);

		public bool CanChangeListLevel
        {
            get
            {
                // The check runs once, at the first list line found. Any non-list line in the
                // range gives false. Otherwise it gives true unless the selection spans several
                // paragraphs and covers the whole list. A selection with no list line gives false.
                for (int line = ____x___xx_xx_x_xxxx__.Selection.Start.Line; line <= ____x___xx_xx_x_xxxx__.Selection.End.Line; line++)
                {
                    if (__xx______x_xxxx___x___.IsListLine(line))
                    {
                        if (__xx______x_xxxx___x___.ContainsNonListLines(____x___xx_xx_x_xxxx__.Selection.Start, ____x___xx_xx_x_xxxx__.Selection.End))
                        {
                            return false;
                        }
                        return !____x___xx_xx_x_xxxx__.Selection.IsMultiParagraph || !____x___xx_xx_x_xxxx__.IsEntireListSelected(____x___xx_xx_x_xxxx__.Selection);
                    }
                }
                return false;
            }
        }

		public bool IsSelectionInsideMarkedText
        {
            get
            {
                // Marked ranges are mapped separately for the start line and the end line, so
                // columns are tested against their own line's text.
                string startText = __xx______x_xxxx___x___.GetLineText(____x___xx_xx_x_xxxx__.Selection.Start.Line);
                string endText = __xx______x_xxxx___x___.GetLineText(____x___xx_xx_x_xxxx__.Selection.End.Line);
                var startRanges = Ixlerio.Document.TextAnalysis.MapMarkedRanges(startText);
                var endRanges = Ixlerio.Document.TextAnalysis.MapMarkedRanges(endText);
                // The start counts only when the characters at and before its column are both
                // marked, so it lies strictly inside a marked run. For a run covering columns 3 to
                // 8, start column 5 gives true and column 3 gives false. The end checks its column
                // and the next one.
                bool atStart = startRanges.IsMarked(____x___xx_xx_x_xxxx__.Selection.Start.Column) && startRanges.IsMarked(____x___xx_xx_x_xxxx__.Selection.Start.Column - 1);
                bool atEnd = endRanges.IsMarked(____x___xx_xx_x_xxxx__.Selection.End.Column) && endRanges.IsMarked(____x___xx_xx_x_xxxx__.Selection.End.Column + 1);
                // The non-short-circuit | evaluates both flags; either one makes the result true.
                return atStart | atEnd;
            }
        }

		public bool SelectionContainsLink
        {
            get
            {
                Ixlerio.Document.LinkSpan link;
                // A link touching either end of the selection is enough, and the text scan below
                // is skipped.
                if (__xx______x_xxxx___x___.TryGetLinkSpan(____x___xx_xx_x_xxxx__.Selection.Start, out link) || __xx______x_xxxx___x___.TryGetLinkSpan(____x___xx_xx_x_xxxx__.Selection.End, out link))
                {
                    return true;
                }

                string text = __xx______x_xxxx___x___.GetText(____x___xx_xx_x_xxxx__.Selection.Start, ____x___xx_xx_x_xxxx__.Selection.End, false);
                foreach (Match match in Ixlerio.Document.TextAnalysis.UrlPattern.Matches(text))
                {
                    // Each URL match index is added to the start column on the start line, and a
                    // link span must exist at that position to count.
                    if (__xx______x_xxxx___x___.TryGetLinkSpan(new Ixlerio.Document.TextPosition(____x___xx_xx_x_xxxx__.Selection.Start.Line, ____x___xx_xx_x_xxxx__.Selection.Start.Column + match.Index), out link))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private void ApplyTextScale()
        {
            // Zoom is (scale − 0.25) × 200, so scale 0.5 gives 50, 1.0 gives 150 and 1.5 gives
            // 250.
            ____x___xx_xx_x_xxxx__.ZoomPercent = (int)((TextScale - 0.25) * 200d);
            var padding = PaddingSize;
            ____x___xx_xx_x_xxxx__.SetPadding(padding, padding, padding, padding);
        }

        /// <summary>
        /// The result is truncated to an int: scale 1.0 gives 40, 0.5 gives 20 and 1.5 gives 60. It
        /// is applied equally to all four sides.
        /// </summary>
        private int PaddingSize => (int)(TextScale * 40d);

        public Ixlerio.Editing.EditorContext Context { get; internal set; }

        internal ClickTarget GetClickTarget(Ixlerio.Document.TextPosition position)
        {
            bool isLink, isCheckbox, isEmbedded, isOnPrefix;
            Ixlerio.Document.TextPosition linkStart;
            isLink = IsOnLink(position, out linkStart);
            isCheckbox = IsOnCheckbox(position);
            isEmbedded = ____x___xx_xx_x_xxxx__.GetEmbeddedThoughtAt(position) != null;
            isOnPrefix = false;

            // Only on a checkbox line is the list prefix measured. A column up to and including
            // the prefix length, such as column 2 with prefix length 4, counts as on the prefix.
            if (isCheckbox)
            {
                Ixlerio.ParagraphFormat format;
                string marker;
                int prefixLength = Ixlerio.Document.TextAnalysis.GetListPrefixLength(__xx______x_xxxx___x___.GetLineText(position.Line), out format, out marker);
                isOnPrefix = position.Column <= prefixLength;
            }

            // Order of priority: the prefix wins even over a link or embedded thought. Next comes
            // a checkbox with neither, then a link, then an embedded thought.
            if (isOnPrefix || isCheckbox && !isLink && !isEmbedded)
            {
                return ClickTarget.Checkbox;
            }
            if (isLink)
            {
                return ClickTarget.Link;
            }
            if (isEmbedded)
            {
                return ClickTarget.EmbeddedThought;
            }
            return ClickTarget.None;
        }

        internal bool IsOnLink(Ixlerio.Document.TextPosition position, out Ixlerio.Document.TextPosition linkStart)
        {
            string name, url;
            Ixlerio.Document.TextPosition linkEnd;
            bool isExternal;
            // A link is taken to be present whenever GetLinkAt gives a non-null url. The other
            // outputs are discarded, apart from linkStart, which passes through.
            ____x___xx_xx_x_xxxx__.GetLinkAt(position, out name, out url, out linkStart, out linkEnd, out isExternal);
            return url != null;
        }

        internal bool IsOnBrainLink(Ixlerio.Document.TextPosition position)
        {
            string name, url;
            Ixlerio.Document.TextPosition linkStart, linkEnd;
            bool isExternal;
            ____x___xx_xx_x_xxxx__.GetLinkAt(position, out name, out url, out linkStart, out linkEnd, out isExternal);
            // Brain links are recognised by their prefix, matched case-insensitively.
            return url != null && url.StartsWith(WelreLio.Model.BrainLinks.Prefix, StringComparison.OrdinalIgnoreCase);
        }

        internal bool IsOnCheckbox(Ixlerio.Document.TextPosition position)
        {
            // A zero-length range at the position is hit-tested through the layout to learn what
            // lies under it.
            var range = new Ixlerio.Document.TextRange(new Ixlerio.Document.TextRangePoints() { Anchor = position, Start = position, End = position });
            Ixlerio.Document.HitTestResult hit;
            Ixlerio.Document.HitTestDetail detail;
            ____x___xx_xx_x_xxxx__.Layout.HitTest(range, out hit, out detail);
            return hit.IsCheckbox;
        }

        internal void EditLinkAtCaret()
        {
            EditLink(__x_x_xx_____xx______xx);
        }

        internal void HandleClick(Ixlerio.Document.TextPosition position)
        {
            ClickTarget target = GetClickTarget(position);

            switch (target)
            {
                case ClickTarget.Link:
                    string linkName;
                    string linkUrl;
                    Ixlerio.Document.TextPosition linkStart, linkEnd;
                    bool isExternal;
                    // The url is fetched again here because GetClickTarget only reports the kind.
                    // The activation carries zero coordinates and an empty position.
                    ____x___xx_xx_x_xxxx__.GetLinkAt(position, out linkName, out linkUrl, out linkStart, out linkEnd, out isExternal);
                    var activation = new Ixlerio.Editing.LinkActivation(linkUrl, 0f, 0f, Ixlerio.Document.TextPosition.Empty, false);
                    OnLinkClicked(this, activation);
                    return;
                case ClickTarget.EmbeddedThought:
                    ____x___xx_xx_x_xxxx__.GetEmbeddedThoughtAt(position);

                    // The chosen thought id is activated through __x_xxx_xx____xxxx_x___x.
                    PickThought(thoughtId =>
                    {
                        __x_xxx_xx____xxxx_x___x.ActivateThought(thoughtId, true, null);
                    });
                    return;
                case ClickTarget.Checkbox:
                    var range = new Ixlerio.Document.TextRange(new Ixlerio.Document.TextRangePoints() { Anchor = position, Start = position, End = position });
                    Ixlerio.Document.HitTestResult hit;
                    Ixlerio.Document.HitTestDetail detail;
                    ____x___xx_xx_x_xxxx__.Layout.HitTest(range, out hit, out detail);

                    // The checkbox toggles: a checked item becomes unchecked, and any other line
                    // kind becomes checked.
                    if (hit.LineKind == Ixlerio.Document.LineKind.CheckedItem)
                    {
                        ____x___xx_xx_x_xxxx__.ApplyParagraphFormat(Ixlerio.ParagraphFormat.UncheckedItem);
                        return;
                    }
                    ____x___xx_xx_x_xxxx__.ApplyParagraphFormat(Ixlerio.ParagraphFormat.CheckedItem);
                    return;
                case ClickTarget.None:
                default:
                    // Clicks on nothing actionable show a localized information notice centred
                    // over the owner window.
                    var notice = WelreLio.Model.Notice.Create(WelreLio.Model.Localization.GetText(DecodeString("ÞøêÀßöÞ¨¼\u00A0¤óª\u0084³\u009Aua`xMKXAP\"++", ">=\u009Byð,I"), 0, false), __x_xxx_xx____xxxx_x___x.OwnerWindow, WelreLio.Model.Notice.Severity.Information, WelreLio.Model.NoticeLocation.Center);
                    Desktop.Notifications.Show(notice);
                    return;
            }
        }

        internal void EditLink(Ixlerio.Document.TextPosition position)
        {
            string name;
            string url;
            Ixlerio.Document.TextPosition linkStart;
            string extraInfoText;
            Ixlerio.Document.TextPosition linkEnd;
            bool isExternal;
            ____x___xx_xx_x_xxxx__.GetLinkAt(position, out name, out url, out linkStart, out linkEnd, out isExternal);

            // Without a link at the position no picker opens.
            if (url == null)
            {
                return;
            }
            extraInfoText = "";

            // A brain link with an empty brain id or this brain's id prefills the picker with the
            // target thought's name when lookup succeeds; otherwise the raw url is shown.
            if (url.StartsWith(WelreLio.Model.BrainLinks.Prefix, StringComparison.OrdinalIgnoreCase))
            {
                Guid brainId, thoughtId;
                WelreLio.Model.BrainLinks.Parse(url, out brainId, out thoughtId);
                if (brainId == Guid.Empty || brainId == __x_xxx_xx____xxxx_x___x.BrainId)
                {
                    var destination = __x_xxx_xx____xxxx_x___x.GetThought(thoughtId);
                    if (destination.Succeeded())
                    {
                        extraInfoText = destination.Thought.Name;
                    }
                }
            }
            var picker = new ThoughtPicker(ThoughtPickerMode.LinkTarget, true, true, true);

            picker.SetLocation(GetScreenLocation(linkStart, false));

            if (extraInfoText != "")
            {
                picker.SearchBox.Text = extraInfoText;
            }
            else
            {
                picker.SearchBox.Text = url;
            }

            // Selecting the prefilled text lets typing replace it at once.
            picker.SearchBox.SelectAll();
            picker.Accepted += (sender, args) =>
            {
                // A single picked thought wins. Each SetLink call keeps the link's existing name
                // and replaces only its target.
                if (picker.SelectedItems.Count == 1) {

                    var thought = __x_xxx_xx____xxxx_x___x.GetThought(picker.SelectedItems[0].Id).Thought;

                    var link = CreateBelleRen(thought);

                    ____x___xx_xx_x_xxxx__.SetLink(position, name, link);
                    return;
                }

                if (picker.SearchText != null) {

                    // With no single selection but search text, a names-only search links the
                    // first result. With no results, nothing changes.
                    var results = __x_xxx_xx____xxxx_x___x.Search(__x_xxx_xx____xxxx_x___x.Brain.Id, Searching.SearchRequest.NewId(),
                        picker.SearchText, WelreLio.Model.Entities.SearchMode.NamesOnly, default(Guid?), Desktop.AppSettings.SearchResultLimit, false, Desktop.AppSettings.SearchScope);

                    if (results.Thoughts.Count > 0) {

                        var link = CreateBelleRen(results.Thoughts[0]);

                        ____x___xx_xx_x_xxxx__.SetLink(position, name, link);
                        return;
                    }
                } else {

                    // extern selection
                    if (!string.IsNullOrEmpty(picker.ExternalUrl)) {

                        ____x___xx_xx_x_xxxx__.SetLink(position, name, picker.ExternalUrl);
                        return;
                    }
                    // With no search text, a non-empty external url is set; otherwise empty
                    // entered text makes SetLink receive null as the target.
                    if (string.IsNullOrEmpty(picker.EnteredText))  {

                        ____x___xx_xx_x_xxxx__.SetLink(position, name, null);

                    }
                }
            };
            picker.Show();
        }

    }
}
