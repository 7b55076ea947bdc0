/*
 * Connects the notes editor to scroll restoration, zoom, selection queries and link handling for
 * the notes tab. RestoreScrollPosition reads a saved ScrollState keyed by NotesOwnerId, works out
 * a vertical offset and selection, and queues the scroll on the UI thread. Zoom is kept between
 * 0.5 and 1.5 and turned into the editor's zoom percent and padding by ApplyZoom. Clicks go
 * through GetClickTarget, which ranks checkbox over link over thought reference, and HandleClick
 * toggles a check state, shows a link tooltip, activates a thought or warns. ShowLinkEditor
 * prefills a dialog from the link under a position and rewrites that link when the dialog is
 * accepted.
 */
using System;
using System.Text.RegularExpressions;
using Ixlerio;
using CalsaVia;
using Ixlerio.Editor;
using SkiaSharp;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using Xwt;

namespace WelreLio.Desktop
{
    public partial class IxlerioNotesTab : VBox, IIxlerioNotesEditor
    {
        public void RestoreScrollPosition(bool force = false)
        {
            float top;
            // Because && binds tighter than ||, force only overrides the RememberNotesScroll
            // setting; a non-null field still resets the state and scrolls to the top even when
            // force is true.
            if (__xx_xx__xx_x_x_xx__x__x != null || !DesktopApp.Settings.RememberNotesScroll && !force)
            {
                ResetScrollState();
                top = 0f;
            }
            else
            {
                SKRect viewport = _x_xxxxx_xx_x_x_x__xxx.GetViewportRect();
                if (___x_xx__x___xx_xxxxx___.ContainsKey(NotesOwnerId))
                {
                    ScrollState state = ___x_xx__x___xx_xxxxx___[NotesOwnerId];
                    // The saved Top is only reused when the viewport width is unchanged, since a
                    // new width rewraps text and moves the pixel offsets; otherwise the saved
                    // paragraph's current bounds are used.
                    if (viewport.Width == state.Width)
                    {
                        top = state.Top;
                    }
                    else if (state.Paragraph == 0)
                    {
                        top = 0f;
                    }
                    else
                    {
                        SKRect bounds = __xxx_____xx__x_x___x.GetParagraphBounds(new TextPosition(state.Paragraph, 0));
                        // Empty bounds mean the saved paragraph could not be located, so the saved
                        // state is dropped and the view starts at the top.
                        if (bounds == SKRect.Empty)
                        {
                            ResetScrollState();
                            top = 0f;
                        }
                        else
                        {
                            top = bounds.Top;
                        }
                    }
                    // This check runs after top has been chosen, so an empty saved selection
                    // clears the stored state without changing where the view scrolls.
                    if (_x_x_xxx___x_x__.IsRangeEmpty(state.Selection.Start, state.Selection.End, false, false))
                    {
                        ResetScrollState();
                    }
                    else
                    {
                        __xxx_____xx__x_x___x.SetSelection(state.Selection, false);
                    }
                }
                else
                {
                    ResetScrollState();
                    top = 0f;
                }
            }
            // The scroll is queued on the application thread and skipped if the scroller is not
            // realized yet; IsRestoringScroll is set first so the editor can tell this
            // programmatic scroll from a user scroll.
            Xwt.Application.ExecuteOnApplicationThread(() =>
            {
                if (WidgetHelper.IsRealized(NotesScroller))
                {
                    __xxx_____xx__x_x___x.IsRestoringScroll = true;
                    // The target rect is one unit wide and one screen-height tall starting at top,
                    // so ScrollToRect brings that offset into view.
                    _x_xxxxx_xx_x_x_x__xxx.ScrollToRect(new SKRect(0f, top, 1f, top + (float)NotesScroller.ScreenBounds.Height));
                }
            }, true);
        }

        internal void ScrollToParagraph(int paragraph)
        {
            __xxx_____xx__x_x___x.ScrollToParagraph(paragraph);
        }

        public static void AttachZoomPopup(ZoomButton button)
        {
            // Each attached button keeps its own popup in this captured variable, which lets a
            // second click be ignored while the first popup is still open.
            ZoomPopup popup = null;
            button.Clicked += delegate (object sender, EventArgs e)
            {
                if (popup != null && popup.IsOpen)
                {
                    return;
                }
                IxlerioNotesTab tab = FindNotesTab(button);
                if (tab == null)
                {
                    return;
                }

                // The popup works on values 0.0 to 1.0 while Zoom is 0.5 to 1.5, so it gets Zoom
                // minus 0.5 and adds 0.5 back; a popup value of 0.3 sets Zoom to 0.8.
                popup = new ZoomPopup(tab, tab.Zoom - 0.5, (double value) => {
                    tab.Zoom = value + 0.5;
                });
                Point location = DesktopApp.Screens.GetScreenLocation(button);
                // The popup is placed just below the button by adding the button's height to its
                // screen location.
                location.Y += button.ScreenBounds.Height;
                popup.Location = location;
                popup.Show();
            };
        }

        private static IxlerioNotesTab FindNotesTab(ZoomButton button)
        {
            // The button is expected three parents below the tab; any other nesting makes the cast
            // return null and the click does nothing.
            return button.Parent.Parent.Parent as IxlerioNotesTab;
        }

        public double Zoom
        {
            get
            {
                if (___xx_______xx___xx_x_ != null)
                {
                    // A view-level NotesZoom of zero counts as unset, and the global setting is
                    // used instead.
                    if (((BrainView)___xx_______xx___xx_x_).NotesZoom != 0.0)
                    {
                        return ((BrainView)___xx_______xx___xx_x_).NotesZoom;
                    }
                    return DesktopApp.Settings.NotesZoom;
                }
                else
                {
                    return DesktopApp.Settings.NotesZoom;
                }
            }
            set
            {
                // With no view the value is neither clamped nor stored, and ApplyZoom just
                // reapplies the zoom the getter currently returns.
                if (___xx_______xx___xx_x_ != null)
                {
                    double zoom = value;
                    // Clamped to 0.5 to 1.5, so 2.0 becomes 1.5 and 0.2 becomes 0.5, and the
                    // result is written to both the view and the global setting.
                    if (zoom < 0.5)
                    {
                        zoom = 0.5;
                    }
                    if (zoom > 1.5)
                    {
                        zoom = 1.5;
                    }
                    ((BrainView)___xx_______xx___xx_x_).NotesZoom = zoom;
                    DesktopApp.Settings.NotesZoom = zoom;
                }
                ApplyZoom();
            }
        }

        public bool SelectionHasListItems
        {
            get
            {
                int paragraph = __xxx_____xx__x_x___x.Selection.Start.Paragraph;
                // Walks every paragraph from the selection start through its end inclusive, so a
                // collapsed caret checks only its own paragraph.
                while (paragraph <= __xxx_____xx__x_x___x.Selection.End.Paragraph)
                {
                    if (_x_x_xxx___x_x__.IsListItem(paragraph))
                    {
                        return true;
                    }
                    paragraph++;
                }
                return false;
            }
        }

        public bool IsSelectionInFirstNote
        {
            get
            {
                return _x_x_xxx___x_x__.GetNoteIdAt(__xxx_____xx__x_x___x.Selection.Start) == __x_x___x____xx_x_xxx;
            }
        }

        public bool IsSelectionInSecondNote
        {
            get
            {
                return _x_x_xxx___x_x__.GetNoteIdAt(__xxx_____xx__x_x___x.Selection.Start) == __x__x____xx__x____x__x_;
            }
        }

        public bool IsSelectionEmpty
        {
            get
            {
                return _x_x_xxx___x_x__.IsRangeEmpty(__xxx_____xx__x_x___x.Selection.Start, __xxx_____xx__x_x___x.Selection.End, false, false);
            }
        }

        public bool IsHeadingSelected
        {
            get
            {
                int paragraph = __xxx_____xx__x_x___x.Selection.Start.Paragraph;
                while (paragraph <= __xxx_____xx__x_x___x.Selection.End.Paragraph)
                {
                    if (_x_x_xxx___x_x__.IsHeading(paragraph))
                    {
                        // The result depends only on the first heading paragraph found, and a
                        // selection spanning several paragraphs always reports false.
                        if (_x_x_xxx___x_x__.SpansParagraphs(__xxx_____xx__x_x___x.Selection.Start, __xxx_____xx__x_x___x.Selection.End))
                        {
                            return false;
                        }
                        // Within one heading paragraph this is true for any non-collapsed
                        // selection, and for a caret unless IsWholeParagraph reports the caret's
                        // selection as the whole paragraph.
                        return !__xxx_____xx__x_x___x.Selection.IsCollapsed || !__xxx_____xx__x_x___x.IsWholeParagraph(__xxx_____xx__x_x___x.Selection);
                    }
                    paragraph++;
                }
                return false;
            }
        }

        public bool IsSelectionInsideWord
        {
            get
            {
                string startText = _x_x_xxx___x_x__.GetParagraphText(__xxx_____xx__x_x___x.Selection.Start.Paragraph);
                string endText = _x_x_xxx___x_x__.GetParagraphText(__xxx_____xx__x_x___x.Selection.End.Paragraph);
                TextParser.WordMap startMap = TextParser.MapWords(startText);
                TextParser.WordMap endMap = TextParser.MapWords(endText);
                // The start counts as inside a word when the characters at its offset and just
                // before it are both word characters; the end uses the characters at its offset
                // and just after it.
                bool startInside = startMap.IsWordChar(__xxx_____xx__x_x___x.Selection.Start.Offset) && startMap.IsWordChar(__xxx_____xx__x_x___x.Selection.Start.Offset - 1);
                bool endInside = endMap.IsWordChar(__xxx_____xx__x_x___x.Selection.End.Offset) && endMap.IsWordChar(__xxx_____xx__x_x___x.Selection.End.Offset + 1);
                return startInside || endInside;
            }
        }

        public bool SelectionContainsLinks
        {
            get
            {
                LinkInfo link;
                // A link touching either end of the selection is caught first, before scanning the
                // text between them.
                if (_x_x_xxx___x_x__.TryGetLinkAt(__xxx_____xx__x_x___x.Selection.Start, out link) || _x_x_xxx___x_x__.TryGetLinkAt(__xxx_____xx__x_x___x.Selection.End, out link))
                {
                    return true;
                }
                string text = _x_x_xxx___x_x__.GetText(__xxx_____xx__x_x___x.Selection.Start, __xxx_____xx__x_x___x.Selection.End, false);
                foreach (Match match in TextParser.LinkPattern.Matches(text))
                {
                    // Each regex match is mapped back to a document position by adding its index
                    // to the start offset in the start paragraph, and only matches the editor also
                    // sees as a link count.
                    if (_x_x_xxx___x_x__.TryGetLinkAt(new TextPosition(__xxx_____xx__x_x___x.Selection.Start.Paragraph, __xxx_____xx__x_x___x.Selection.Start.Offset + match.Index), out link))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        private void ApplyZoom()
        {
            // ZoomPercent is (Zoom − 0.25) × 200, so the clamped range 0.5, 1.0 and 1.5 gives 50,
            // 150 and 250.
            __xxx_____xx__x_x___x.ZoomPercent = (int)((Zoom - 0.25) * 200.0);
            int margin = ScaledMargin;
            __xxx_____xx__x_x___x.SetPadding(margin, margin, margin, margin);
        }

        private int ScaledMargin
        {
            get
            {
                // Padding scales linearly with zoom: 0.5 gives 20, 1.0 gives 40 and 1.5 gives 60
                // on every side.
                return (int)(Zoom * 40.0);
            }
        }

        public NotesToolState ToolState { get; internal set; }

        internal ClickTarget GetClickTarget(TextPosition position)
        {
            bool isLink;
            bool isChecklist;
            TextPosition linkStart;
            isLink = IsLinkAt(position, out linkStart);
            isChecklist = IsChecklistAt(position);
            bool isReference = __xxx_____xx__x_x___x.GetThoughtReferenceAt(position) != null;
            bool onCheckbox = false;
            ClickTarget result;
            // Only checklist paragraphs parse a list prefix; the returned prefix length marks how
            // far into the paragraph the checkbox area reaches.
            if (isChecklist)
            {
                int prefixLength;
                IxlerioCommand listCommand = default;
                string marker = default;
                prefixLength = TextParser.ParseListPrefix(_x_x_xxx___x_x__.GetParagraphText(position.Paragraph), ref listCommand, ref marker);
                // An offset at or before the prefix end counts as the checkbox, so with a prefix
                // of 2, offsets 0 to 2 toggle the box even where a link starts there.
                onCheckbox = (position.Offset <= prefixLength);
            }
            // Outside the prefix, a checklist paragraph still yields Checkbox unless a link or
            // thought reference is at the position, which then take priority in that order.
            if (onCheckbox || (isChecklist && !isLink && !isReference))
            {
                result = ClickTarget.Checkbox;
            }
            else if (isLink)
            {
                result = ClickTarget.Link;
            }
            else if (isReference)
            {
                result = ClickTarget.ThoughtReference;
            }
            else
            {
                result = ClickTarget.None;
            }
            return result;
        }

        internal bool IsLinkAt(TextPosition position, out TextPosition linkStart)
        {
            string name;
            string url;
            TextPosition linkEnd;
            bool isAutoLink;
            __xxx_____xx__x_x___x.GetLinkAt(position, out name, out url, out linkStart, out linkEnd, out isAutoLink);
            // A position counts as a link only when GetLinkAt returns a non-null URL; the name and
            // range outputs are ignored.
            return url != null;
        }

        internal bool IsBelleRenAt(TextPosition position)
        {
            string name;
            string url;
            TextPosition linkStart;
            TextPosition linkEnd;
            bool isAutoLink;
            __xxx_____xx__x_x___x.GetLinkAt(position, out name, out url, out linkStart, out linkEnd, out isAutoLink);
            // Narrows IsLinkAt to URLs whose scheme matches BrainLink.Scheme, ignoring case.
            return url != null && url.StartsWith(BrainLink.Scheme, StringComparison.OrdinalIgnoreCase);
        }

        internal bool IsChecklistAt(TextPosition position)
        {
            // A collapsed range at the position makes GetFormat report the format of that single
            // paragraph.
            TextRange range = new TextRange(new SelectionSpec
            {
                Anchor = position,
                Start = position,
                End = position
            });
            ParagraphFormat paragraphFormat;
            CharacterFormat characterFormat;
            __xxx_____xx__x_x___x.Formatting.GetFormat(range, out paragraphFormat, out characterFormat);
            return paragraphFormat.IsChecklist;
        }

        internal void EditLinkAtCaret()
        {
            ShowLinkEditor(____xx_x_x___xxxxxx__x_x);
        }

        internal void HandleClick(TextPosition position)
        {
            ClickTarget target = GetClickTarget(position);
            switch (target)
            {
                case ClickTarget.Link:
                    {
                        string name;
                        string url;
                        TextPosition linkStart;
                        TextPosition linkEnd;
                        bool isAutoLink;
                        // Only the URL is used; the tooltip gets zero coordinates and an invalid
                        // position.
                        __xxx_____xx__x_x___x.GetLinkAt(position, out name, out url, out linkStart, out linkEnd, out isAutoLink);
                        LinkToolTip toolTip = new LinkToolTip(url, 0f, 0f, TextPosition.Invalid, false);
                        ShowToolTip(this, toolTip);
                        break;
                    }
                case ClickTarget.ThoughtReference:
                    {
                        __xxx_____xx__x_x___x.GetThoughtReferenceAt(position);
                        // The activation callback uses the thought id supplied by
                        // ActivateReferencedThought and passes true when activating it in the
                        // view.
                        ActivateReferencedThought(delegate (Guid thoughtId)
                        {
                            ((BrainView)___xx_______xx___xx_x_).ActivateThought(thoughtId, true, null);
                        });
                        break;
                    }
                case ClickTarget.Checkbox:
                    {
                        TextRange range = new TextRange(new SelectionSpec
                        {
                            Anchor = position,
                            Start = position,
                            End = position
                        });
                        ParagraphFormat paragraphFormat;
                        CharacterFormat characterFormat;
                        __xxx_____xx__x_x___x.Formatting.GetFormat(range, out paragraphFormat, out characterFormat);
                        // The check state is read at the click position and the opposite command
                        // runs, so a checked item is unchecked and any other state is checked.
                        if (paragraphFormat.CheckState == CheckState.Checked)
                        {
                            __xxx_____xx__x_x___x.Execute(IxlerioCommand.Uncheck);
                            return;
                        }
                        __xxx_____xx__x_x___x.Execute(IxlerioCommand.Check);
                        return;
                    }
                default:
                    // Any position with no clickable target shows a warning with a single OK
                    // button, owned by the view's message owner.
                    UserMessage message = UserMessage.Create(Localizer.GetText(DecodeString("", "\u0015æ\u009BR/yp"), 0, false), ((BrainView)___xx_______xx___xx_x_).MessageOwner, UserMessage.Kind.Warning, MessageButtons.Ok);
                    DesktopApp.Messages.Show(message);
                    break;
            }
        }

        internal void ShowLinkEditor(TextPosition position)
        {
            string name;
            string url;
            TextPosition linkStart;
            TextPosition linkEnd;
            bool isAutoLink;
            __xxx_____xx__x_x___x.GetLinkAt(position, out name, out url, out linkStart, out linkEnd, out isAutoLink);
            // Positions without a link open no dialog.
            if (url == null)
            {
                return;
            }
            string thoughtName = "";
            Guid brainId = default(Guid);
            Guid thoughtId = default(Guid);
            if (url.StartsWith(BrainLink.Scheme, StringComparison.OrdinalIgnoreCase))
            {
                BrainLink.Parse(url, ref brainId, ref thoughtId);
                // A thought name is only looked up when the brain link has no brain id or points
                // at the current brain; links into another brain keep the raw URL as the search
                // text.
                if (brainId == Guid.Empty || brainId == ((BrainView)___xx_______xx___xx_x_).BrainId)
                {
                    ThoughtResult thoughtResult = ((BrainView)___xx_______xx___xx_x_).GetThought(thoughtId);
                    if (thoughtResult.Succeeded())
                    {
                        thoughtName = thoughtResult.Thought.Name;
                    }
                }
            }
            LinkEditorDialog dialog = new LinkEditorDialog(UiText.LinkEditorTitle, true, true, true);
            // Suggestions are built from the link's start position, not from the clicked position.
            dialog.SetSuggestions(GetLinkSuggestions(linkStart, false));
            // The search box is prefilled with the thought name when one was found, else with the
            // URL, and fully selected so typing replaces it.
            if (thoughtName != "")
            {
                dialog.SearchBox.Text = thoughtName;
            }
            else
            {
                dialog.SearchBox.Text = url;
            }
            dialog.SearchBox.SelectAll();
            dialog.Accepted += delegate (object sender, EventArgs args)
            {
                // Accepting resolves the new target in order: one selected suggestion, then the
                // first name match for a typed query, then a typed URL.
                if (dialog.SelectedItems.Count == 1)
                {
                    Thought thought = ((BrainView)___xx_______xx___xx_x_).GetThought(dialog.SelectedItems[0].Id).Thought;
                    string thoughtUrl = GetThoughtUrl(thought);
                    __xxx_____xx__x_x___x.SetLink(position, name, thoughtUrl);
                    return;
                }
                if (dialog.SearchQuery != null)
                {
                    // The search covers thought names in the current brain with a copy of the
                    // default filter, the configured result limit and the setting for forgotten
                    // thoughts; if nothing matches, the link is left as it was.
                    SearchResult found = ((BrainView)___xx_______xx___xx_x_).SearchThoughts(((BrainInfo)((BrainView)___xx_______xx___xx_x_).CurrentBrain).Id, ThoughtFilter.Default.Copy(), dialog.SearchQuery, SearchScope.Names, null, DesktopApp.Settings.SearchResultLimit, false, DesktopApp.Settings.SearchIncludeForgotten);
                    if (found.Thoughts.Count > 0)
                    {
                        string foundUrl = GetThoughtUrl(found.Thoughts[0]);
                        __xxx_____xx__x_x___x.SetLink(position, name, foundUrl);
                        return;
                    }
                }
                else
                {
                    // A non-empty URL replaces the link's target while keeping its existing name.
                    if (!string.IsNullOrEmpty(dialog.Url))
                    {
                        __xxx_____xx__x_x___x.SetLink(position, name, dialog.Url);
                        return;
                    }
                    // With neither a URL nor link text, SetLink gets a null URL; if link text
                    // remains, the link is left unchanged.
                    if (string.IsNullOrEmpty(dialog.LinkText))
                    {
                        __xxx_____xx__x_x___x.SetLink(position, name, null);
                    }
                }
            };
            // Show returns right away, and all link changes happen later in the Accepted handler.
            dialog.Show();
        }
    }
}
