/*
 * Builds a notes editor document as fixed sections around the notes body: a title, a link,
 * attachments, a separator, and a related area listing neighbour thoughts, notes that link to the
 * thought, and notes that mention its name. The constructor creates the section ids once.
 * RefreshHeader, RefreshAttachments and RefreshRelatedAsync then rewrite their own sections with
 * SetSectionText, using private-use glyph characters to mark fields, line ends, list items and
 * empty sections. RefreshRelatedAsync starts RefreshNotesLinksAsync, which starts
 * RefreshMentionsAsync if the editor still shows the same thought; both search on a worker thread
 * and write results only while that thought is current. The last step, RestoreCollapseState,
 * reapplies the collapse flags that StoreCollapseState saved. A static cache filled by CacheNotes
 * is merged into every notes search, so recently passed notes are found as well as indexed ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Ixlerio;
using Ixlerio.Text;
using Ixlerio.Text.Links;
using Ixlerio.UI;
using SkiaSharp;
using WelreLio.Client.Calendar;
using WelreLio.Client.Sorting;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Drawing;
using WelreLio.SkiaCommon;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Ixlerio
{
    /// <summary>
    /// Holds no document of its own. Organizer and Document are read through NotesEditor on every
    /// access, so all section ids refer to whatever document the editor's organizer holds at that
    /// moment.
    /// </summary>
    public class IxlerioWebViewAssistant
    {
        /// <summary>
        /// Supplies names, links, notes, attachments, neighbours and search results for thoughts in
        /// the current brain.
        /// </summary>
        private IxlerioAppCore AppCore;
        /// <summary>
        /// Supplies the organizer, the display options (Show*, sort order, attachment layout) and
        /// the id of the thought being shown, which the async refreshes compare against before
        /// writing.
        /// </summary>
        private IIxlerioNotesEditor NotesEditor;

        /// <summary>
        /// Mention matching cuts a paragraph to this many characters before running the regex, so
        /// one huge paragraph costs at most 10000 characters of matching.
        /// </summary>
        private const int MaxParagraphLength = 10000;
        /// <summary>
        /// The mentions scan stops reading a thought's notes after this many matched paragraphs, so
        /// one note can add at most 10 mention entries.
        /// </summary>
        private const int MaxMentionsPerThought = 10;
        /// <summary>
        /// An attachment list with more calendar events than this is sorted newest first and cut to
        /// 50, and a "shown of total" line is then rendered.
        /// </summary>
        private const int MaxCalendarEvents = 50;
        /// <summary>
        /// When CacheNotes adds an entry and the cache then holds more than 10, the entry with the
        /// oldest LastUpdateUtc is removed.
        /// </summary>
        private const int MaxCachedNotes = 10;

        /// <summary>
        /// False from BeginRender until RestoreCollapseState runs. While false, StoreCollapseState
        /// returns at once, so sections that are still empty or half written cannot overwrite the
        /// saved collapse flags.
        /// </summary>
        private bool CollapseStateRestored;

        /// <summary>
        /// Frames a field. GetField returns the text between a pair of these, and the title and
        /// link renderers put one on each side of the value.
        /// </summary>
        private const char UnicodeDividerGlyphChar = '\uF400';
        /// <summary>
        /// Used as the line end inside generated section text, in place of a newline.
        /// </summary>
        private const char UnicodeEOLGlyphChar = '\uF401';
        /// <summary>
        /// Ends each entry in the notes-links and mentions lists.
        /// </summary>
        private const char UnicodeEndOfItemGlyphChar = '\uF402';
        /// <summary>
        /// Written alone into a section to leave it visually empty; the body is cleared with ""
        /// instead.
        /// </summary>
        private const char UnicodeEmptyGlyphChar = '\uF403';
        /// <summary>
        /// Placed on both sides of a linked mention in the mentions list.
        /// </summary>
        private const char UnicodeMentionGlyphChar = '\uF404';
        /// <summary>
        /// Wraps the running attachment file index in rendered attachment markup.
        /// </summary>
        private const char UnicodeIndexGlyphChar = '\uF407';
        /// <summary>
        /// Wraps the divider-framed title and link values.
        /// </summary>
        private const char UnicodeTitleGlyphChar = '\uF408';
        /// <summary>
        /// U+2009 thin space, placed between an attachment or event icon and its name.
        /// </summary>
        private const char UnicodeNarrowSpaceGlyphChar = '\u2009';

        /// <summary>
        /// One-character strings built once from the glyphs above, so render code can concatenate
        /// them directly.
        /// </summary>
        private readonly string EOLString = string.Format("{0}", UnicodeEOLGlyphChar);
        private readonly string EndOfItemString = string.Format("{0}", UnicodeEndOfItemGlyphChar);
        private readonly string SpaceMarkString = string.Format("{0}", UnicodeNarrowSpaceGlyphChar);
        private readonly string IndexMarkString = string.Format("{0}", UnicodeIndexGlyphChar);
        private readonly string EmptyMarkString = string.Format("{0}", UnicodeEmptyGlyphChar);
        private readonly string TitleMarkString = string.Format("{0}", UnicodeTitleGlyphChar);

        /// <summary>
        /// The class logger. Its name is produced by DecodeString while the type initializer runs,
        /// before any instance exists.
        /// </summary>
        private static readonly ILogger Log = LogManager.GetLogger(DecodeString("½\u0098\u0092¼tl}u\u000CmUDU1##t/\u0007\u001B\u0013\u000EÉîæøôÂÖÁô¦¦¡½\u00AD", "èïk¥\u008DØjh?\u0089½È\u0083L"));
        /// <summary>
        /// Built once and compiled. RefreshMentionsAsync uses it to take markup out of a paragraph
        /// before matching a name and to put the removed pieces back afterwards.
        /// </summary>
        private static readonly Regex MarkupRegex = new Regex(DecodeString("6*VU¹ÑÉÇ\u008AËÂÖ×«ö\u008Fõ½ÇÁÜÂY%", "¼À\u009CP\u001A¾ã"), RegexOptions.Compiled);
        /// <summary>
        /// Static, so it is shared by every instance and lives as long as the process. Keys are
        /// thought ids only; each entry also stores its brain id, which SearchCachedNotes checks
        /// against the current brain.
        /// </summary>
        private static Dictionary<Guid, CachedNotes> NotesCache = new Dictionary<Guid, CachedNotes>();

        /// <summary>
        /// Calls CreateSections right away, so the editor's document must still hold no more than
        /// its root section when the assistant is constructed. Otherwise CreateSections throws.
        /// </summary>
        public IxlerioWebViewAssistant(IxlerioAppCore pAppCore, IIxlerioNotesEditor pNotesEditor)
        {
            this.AppCore = pAppCore;
            this.NotesEditor = pNotesEditor;
            this.CreateSections();
        }

        /// <summary>
        /// Read through NotesEditor on every access rather than stored.
        /// </summary>
        private IIxlerioOrganizer Organizer
        {
            get
            {
                return this.NotesEditor.Organizer;
            }
        }

        /// <summary>
        /// Every SetSectionText in this class goes through this property, that is, through the
        /// current organizer's document.
        /// </summary>
        private IxlerioDocument Document
        {
            get
            {
                return this.Organizer.Document;
            }
        }

        /// <summary>
        /// Set only by CreateSections. The title reuses the document's root section, and the others
        /// are sections added after it.
        /// </summary>
        public Guid TitleSectionId { get; private set; }
        public Guid LinkSectionId { get; private set; }
        public Guid AttachmentsSectionId { get; private set; }
        public Guid BodySectionId { get; private set; }
        public Guid SeparatorSectionId { get; private set; }
        public Guid RelatedHeaderSectionId { get; private set; }
        public Guid RelatedThoughtsSectionId { get; private set; }
        public Guid NotesLinksSectionId { get; private set; }
        public Guid MentionsSectionId { get; private set; }

        /// <summary>
        /// Throws or fails in whatever way AppCore.CurrentBrain does when no brain is open; the
        /// value is read fresh on every call.
        /// </summary>
        public Guid BrainId
        {
            get
            {
                return this.AppCore.CurrentBrain.Id;
            }
        }

        /// <summary>
        /// Remember whether each part of the related area was collapsed, across renders in this
        /// instance. StoreCollapseState writes them and RestoreCollapseState reads them.
        /// </summary>
        public bool IsRelatedCollapsed { get; private set; }
        public bool IsRelatedThoughtsCollapsed { get; private set; }
        public bool IsNotesLinksCollapsed { get; private set; }
        public bool IsMentionsCollapsed { get; private set; }

        /// <summary>
        /// Produces a string of the same length as pText by XOR-ing each character with a mask
        /// taken from the key. Because XOR undoes itself, the same call with the same key turns the
        /// result back into the input.
        /// </summary>
        private static string DecodeString(string pText, string pKey)
        {
            // Only the first four key characters count. Their sum is cast to char, so it wraps at
            // 65536. For example, key characters summing to 300 give a seed of 300.
            char seed = (char)(pKey[0] + pKey[1] + pKey[2] + pKey[3]);
            char[] chars = pText.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so the mask is (seed + i*7) % 255, which is
                // always between 0 and 254. With seed 300, index 0 uses mask 45 and index 1 uses
                // mask 52. Only the low eight bits of each character can change.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Sets every section except the body to the empty glyph, so the notes text is kept while
        /// all generated parts disappear.
        /// </summary>
        public void ClearSections()
        {
            this.Document.SetSectionText(this.TitleSectionId, this.EmptyMarkString);
            this.Document.SetSectionText(this.LinkSectionId, this.EmptyMarkString);
            this.Document.SetSectionText(this.AttachmentsSectionId, this.EmptyMarkString);
            this.Document.SetSectionText(this.SeparatorSectionId, this.EmptyMarkString);
            this.Document.SetSectionText(this.RelatedHeaderSectionId, this.EmptyMarkString);
            this.Document.SetSectionText(this.RelatedThoughtsSectionId, this.EmptyMarkString);
            this.Document.SetSectionText(this.NotesLinksSectionId, this.EmptyMarkString);
            this.Document.SetSectionText(this.MentionsSectionId, this.EmptyMarkString);
        }

        /// <summary>
        /// Also empties the body (with "", not the empty glyph) and then relays out the organizer,
        /// so the cleared sections are shown.
        /// </summary>
        public void Clear()
        {
            this.ClearSections();
            this.Document.SetSectionText(this.BodySectionId, "");
            this.Organizer.RefreshLayout();
        }

        /// <summary>
        /// Turns the root section into the title and appends eight sections in display order: link,
        /// attachments, body, separator, related header, related thoughts, notes links, mentions.
        /// The order of the AddSection calls sets the order on screen.
        /// </summary>
        private void CreateSections()
        {
            // Refuses a document that already has added sections, so sections are never created
            // twice. The message ends with the section count that was found.
            if (this.Document.Sections.Count > 1)
            {
                throw new Exception(DecodeString("\u0097µ\u0082\u009D\u0082\u0093\u0093q,~oR\\\u000FTXd*r*\t\t\t\u0019\u0019£ùôûëÏÂÚ\u0095â\u008A±»²Å¨\u009C\u0099wduyj\u000Bo__ :g\u007F}\u0006\u000E\u0014\u0016òâ®öîÆËÅÑÑ¡í\u009A´\u0096\u008C\u0083º\u009Brl@~Z]xRR5)!tA;\n\u0015\tíäü¹ÃÈÛÛÈùê", "") + string.Format("{0}", this.Document.Sections.Count));
            }
            // The root section becomes the title section, so it must exist before anything is
            // added.
            if (!this.Document.ContainsSection(this.Document.RootSectionId))
            {
                throw new Exception(DecodeString("", ""));
            }
            this.TitleSectionId = this.Document.RootSectionId;
            this.LinkSectionId = this.Document.AddSection(0, null);
            this.AttachmentsSectionId = this.Document.AddSection(0, null);
            // Only the body gets 100 as the first AddSection argument; every generated section
            // gets 0.
            this.BodySectionId = this.Document.AddSection(100, null);
            this.SeparatorSectionId = this.Document.AddSection(0, null);
            this.RelatedHeaderSectionId = this.Document.AddSection(0, null);
            this.RelatedThoughtsSectionId = this.Document.AddSection(0, null);
            this.NotesLinksSectionId = this.Document.AddSection(0, null);
            this.MentionsSectionId = this.Document.AddSection(0, null);
            // The four related sections get the same spacing value, 0.08; the header and body
            // sections keep the default.
            this.Document.SetSectionSpacing(this.RelatedHeaderSectionId, 0.08);
            this.Document.SetSectionSpacing(this.RelatedThoughtsSectionId, 0.08);
            this.Document.SetSectionSpacing(this.NotesLinksSectionId, 0.08);
            this.Document.SetSectionSpacing(this.MentionsSectionId, 0.08);
            // All eight generated sections are marked not saved and not searchable, so only the
            // body is stored and indexed. The body is the one added section left out of these
            // calls, so it keeps the document's defaults.
            this.Document.SetSectionSaved(this.TitleSectionId, false);
            this.Document.SetSectionSaved(this.LinkSectionId, false);
            this.Document.SetSectionSaved(this.AttachmentsSectionId, false);
            this.Document.SetSectionSaved(this.SeparatorSectionId, false);
            this.Document.SetSectionSaved(this.RelatedHeaderSectionId, false);
            this.Document.SetSectionSaved(this.NotesLinksSectionId, false);
            this.Document.SetSectionSaved(this.RelatedThoughtsSectionId, false);
            this.Document.SetSectionSaved(this.MentionsSectionId, false);
            this.Document.SetSectionSearchable(this.TitleSectionId, false);
            this.Document.SetSectionSearchable(this.LinkSectionId, false);
            this.Document.SetSectionSearchable(this.AttachmentsSectionId, false);
            this.Document.SetSectionSearchable(this.SeparatorSectionId, false);
            this.Document.SetSectionSearchable(this.RelatedHeaderSectionId, false);
            this.Document.SetSectionSearchable(this.NotesLinksSectionId, false);
            this.Document.SetSectionSearchable(this.RelatedThoughtsSectionId, false);
            this.Document.SetSectionSearchable(this.MentionsSectionId, false);
            // Only the three sections above the body are marked not undoable; the separator and
            // related sections keep the default.
            this.Document.SetSectionUndoable(this.TitleSectionId, false);
            this.Document.SetSectionUndoable(this.LinkSectionId, false);
            this.Document.SetSectionUndoable(this.AttachmentsSectionId, false);
        }

        /// <summary>
        /// Copies the organizer's current collapse state into the Is*Collapsed properties, so the
        /// next render can reapply it.
        /// </summary>
        public void StoreCollapseState()
        {
            // Skipped between BeginRender and RestoreCollapseState, when the sections may not yet
            // hold their final text.
            if (!this.CollapseStateRestored)
            {
                return;
            }
            // The related header is read one paragraph past its start, which is the same offset
            // RestoreCollapseState passes to CollapseSection for it. A null result, from a
            // one-paragraph section or a missing paragraph, leaves the previous flag unchanged.
            bool? collapsed = this.IsSectionCollapsed(this.RelatedHeaderSectionId, 1);
            if (collapsed.HasValue)
            {
                this.IsRelatedCollapsed = collapsed.Value;
            }
            // The three lists are read at their first paragraph (offset 0).
            collapsed = this.IsSectionCollapsed(this.RelatedThoughtsSectionId, 0);
            if (collapsed.HasValue)
            {
                this.IsRelatedThoughtsCollapsed = collapsed.Value;
            }
            collapsed = this.IsSectionCollapsed(this.NotesLinksSectionId, 0);
            if (collapsed.HasValue)
            {
                this.IsNotesLinksCollapsed = collapsed.Value;
            }
            collapsed = this.IsSectionCollapsed(this.MentionsSectionId, 0);
            if (collapsed.HasValue)
            {
                this.IsMentionsCollapsed = collapsed.Value;
            }
        }

        /// <summary>
        /// Rewrites the title and link sections for the given owner. It avoids rewriting text under
        /// the caret when the content has not changed.
        /// </summary>
        public void RefreshHeader(Guid pThoughtId, Attachment.SourceKind pOwnerType, bool pShowLinkPlaceholder)
        {
            // While the user is editing the title or the link, neither is touched, so typing is
            // not replaced in the middle of an edit.
            if (this.Document.IsSectionEditing(this.TitleSectionId) || this.Document.IsSectionEditing(this.LinkSectionId))
            {
                return;
            }
            // Fetched before the sections are read, so they can be compared with what is currently
            // shown.
            string name = this.AppCore.GetName(pThoughtId, pOwnerType);
            string link = this.AppCore.GetLink(pThoughtId, pOwnerType);
            // The current values are the divider-framed field 0 of each section, trimmed. An empty
            // or one-character section gives "".
            string currentTitle = this.GetTitleSectionText().Trim();
            string currentLink = this.GetLinkSectionText().Trim();
            if (this.NotesEditor.ShowTitle)
            {
                // The title is rewritten if the name changed, if the name is empty, or if the
                // caret is outside the title. If the caret is inside the title and the text
                // already matches, the section is left as is, so the caret is not disturbed.
                if (name != currentTitle || name.Length == 0 || this.Document.GetSectionId(this.Organizer.Selection.Start) != this.TitleSectionId)
                {
                    this.Document.SetSectionText(this.TitleSectionId, this.RenderTitle(pThoughtId, pOwnerType));
                }
            }
            else
            {
                // When titles are hidden, the title section only holds the empty glyph.
                this.Document.SetSectionText(this.TitleSectionId, this.EmptyMarkString);
            }
            // The link section is shown only when both title and link are enabled; otherwise the
            // last line of the method empties it.
            if (this.NotesEditor.ShowTitle && this.NotesEditor.ShowLink)
            {
                TextPosition start;
                TextPosition end;
                this.Document.GetSectionRange(this.LinkSectionId, true, out start, out end);
                // Only paragraph numbers are compared, so a caret anywhere on the link section's
                // first paragraph counts as being in the link.
                bool selectionInLink = this.Organizer.Selection.Start.Paragraph == start.Paragraph;
                // Link-type owners always get an empty link section, and the four-way choice stops
                // at this case.
                if (pOwnerType == Attachment.SourceKind.Link)
                {
                    this.Document.SetSectionText(this.LinkSectionId, this.EmptyMarkString);
                }
                else if (pShowLinkPlaceholder && string.IsNullOrEmpty(link) && !selectionInLink)
                {
                    // With no link and the caret elsewhere, the placeholder frame is an empty
                    // divider pair between title marks. GetField on it therefore returns "".
                    this.Document.SetSectionText(this.LinkSectionId, DecodeString("lu~D", "") + string.Format("{0}{1}{2}{3}", this.TitleMarkString, UnicodeDividerGlyphChar, UnicodeDividerGlyphChar, this.TitleMarkString));
                }
                else if (string.IsNullOrEmpty(link) && !selectionInLink)
                {
                    // No link and the caret elsewhere: the section is emptied.
                    this.Document.SetSectionText(this.LinkSectionId, this.EmptyMarkString);
                }
                else if (link != currentLink || this.Document.GetSectionId(this.Organizer.Selection.Start) != this.LinkSectionId)
                {
                    // A link exists, or the caret is in the link section. The section is
                    // re-rendered only if the text differs or the caret is not there, so an
                    // unchanged link under the caret is kept.
                    this.Document.SetSectionText(this.LinkSectionId, this.RenderLink(pThoughtId, pOwnerType));
                }
                // For link-type owners, the title placeholder is the link label and the link
                // placeholder is not set, because of the early return.
                if (pOwnerType == Attachment.SourceKind.Link)
                {
                    this.Document.SetSectionPlaceholder(this.TitleSectionId, this.AppCore.GetLinkLabel(pThoughtId));
                    return;
                }
                // Otherwise the title placeholder is the thought's name, and the link placeholder
                // is a localized text.
                this.Document.SetSectionPlaceholder(this.TitleSectionId, name);
                this.Document.SetSectionPlaceholder(this.LinkSectionId, Localizer.GetText(DecodeString("mEE]L\u0003)=/\r\u001B^2\u0010ñéáÖÀÊÊÚí¨ª±¼\u0088\u0088\u0082\u0091\u0099v", "×\nÞb\u00186%17\u0002"), 0, false));
                return;
            }
            // Reached only when ShowTitle or ShowLink is off. For example, ShowTitle on with
            // ShowLink off shows a title and leaves the link section empty.
            this.Document.SetSectionText(this.LinkSectionId, this.EmptyMarkString);
        }

        /// <summary>
        /// Builds the title section text: optional icon markup, then the name framed as title mark,
        /// divider, name, divider, title mark. GetTitleSectionText later reads the name back as
        /// field 0.
        /// </summary>
        public string RenderTitle(Guid pThoughtId, Attachment.SourceKind pOwnerType)
        {
            // Non-null only for thought owners whose icon is a file.
            string iconPath = this.GetThoughtIconPath(pThoughtId, pOwnerType);
            string inlineIcon = "";
            string iconAbove = "";
            string iconAfter = "";
            if (iconPath != null)
            {
                // Backslashes become forward slashes before the two further replacements, so a
                // Windows path also works as a markup path.
                iconPath = iconPath.Replace('\\', '/');
                iconPath = iconPath.Replace(DecodeString("u", "dm¯Û\u0084®e\tÎÉ"), DecodeString("H@K", "B\u0003ô3V¼q8"));
                iconPath = iconPath.Replace(DecodeString("þ", ""), DecodeString("\u0091\u008Fó", "Õúxk5?c\u000E3îb"));
                // One of three placements is used. Any other TitleIconPlacement value renders the
                // title with no icon.
                if (this.NotesEditor.TitleIconPlacement == IconPlacement.Inline)
                {
                    inlineIcon = DecodeString("»úõ\u0087", "g_\u000CÇ>÷") + iconPath + DecodeString("", "");
                }
                else if (this.NotesEditor.TitleIconPlacement == IconPlacement.Above)
                {
                    iconAbove = DecodeString("ø»ºÆ", "É¼¯£\u0096ùØ") + iconPath + DecodeString("", "b\u001F\u0002Tx7Àç\u0014týÛ¾CÇ") + this.EOLString + DecodeString("ê", "¯i4\u0093\\÷µ¸µú");
                }
                else if (this.NotesEditor.TitleIconPlacement == IconPlacement.Trailing)
                {
                    iconAfter = DecodeString("ò!\\S=", "d\u001AE5h") + iconPath + DecodeString("8\u0006^YSJ-q`i\u0011LF", "~\u0015u\u0012\u00ADýí.5");
                }
            }
            // The name goes between dividers without escaping. A name holding a divider glyph
            // would shift the fields that GetField finds.
            string name = this.AppCore.GetName(pThoughtId, pOwnerType);
            // iconAbove comes first and iconAfter comes after the closing title mark, so inline,
            // above and trailing icons all stay outside the divider pair.
            return iconAbove + DecodeString("éñ", "ÆJ¿ùwa¢Ð\u000Ehy") + string.Format("{0}{1}{2}{3}{4}{5}{6}", inlineIcon, this.TitleMarkString, UnicodeDividerGlyphChar, name, UnicodeDividerGlyphChar, this.TitleMarkString, iconAfter);
        }

        /// <summary>
        /// Renders a preview of the link under the caret. It returns null, with a null background
        /// colour, when no link is there. Thought links get the target's label, colours and icon;
        /// other links get an attachment-style icon and the raw URL as the label.
        /// </summary>
        public string RenderLinkAtSelection(out SKColor? pBackgroundColor)
        {
            string text;
            string url;
            TextPosition position;
            bool isImage;
            // Only the selection start is used, so for a range selection the link at its start is
            // previewed.
            this.Organizer.GetLinkAt(this.Organizer.Selection.Start, out text, out url, out position, out isImage);
            Guid thoughtId = default(Guid);
            string preview;
            string label;
            Guid brainId = default(Guid);
            // A null URL means GetLinkAt found no link, which gives the null result at the end.
            if (url != null)
            {
                LinkTarget target = BrainText.ParseLink(url, ref brainId, ref thoughtId);
                preview = "";
                // Both same-brain and other-brain thought links take this branch. Other-brain
                // targets are still looked up with GetThoughtInfo in the current AppCore.
                if (target == LinkTarget.Thought || target == LinkTarget.ThoughtInOtherBrain)
                {
                    SKColor textColor = ToSKColor(this.AppCore.Brain.Settings.Theme.ThoughtTextColor);
                    SKColor fillColor = ToSKColor(this.AppCore.Brain.Settings.Theme.ThoughtFillColor);
                    // The thought may be missing, and the code tests for null below. Theme colours
                    // stay in place unless the thought has its own colour set.
                    Thought thought = this.AppCore.GetThoughtInfo(thoughtId).Thought;
                    if (thought != null)
                    {
                        // Loads the thought before its colours and icon are read.
                        this.AppCore.GetThoughtRepository().EnsureLoaded(thought);
                        textColor = thought.ForegroundColor.HasValue ? ToSKColor(thought.ForegroundColor.Value) : textColor;
                        fillColor = thought.BackgroundColor.HasValue ? ToSKColor(thought.BackgroundColor.Value) : fillColor;
                    }
                    // The fill colour is blended with the theme background by factor 0.4, while
                    // the returned background colour is the plain theme background.
                    fillColor = IxlerioColors.Blend(fillColor, ToSKColor(this.AppCore.Brain.Settings.Theme.BackgroundColor), 0.4f);
                    pBackgroundColor = ToSKColor(this.AppCore.Brain.Settings.Theme.BackgroundColor);
                    string style;
                    // A missing thought still gets styled output, with a localized label and no
                    // icon preview.
                    if (thought != null)
                    {
                        string iconPath = this.GetThoughtIconPath(thoughtId, Attachment.SourceKind.Thought);
                        if (iconPath != null)
                        {
                            iconPath = iconPath.Replace('\\', '/');
                            iconPath = iconPath.Replace(DecodeString("W", ""), DecodeString("×Í1", "räðªõ/>,¹"));
                            iconPath = iconPath.Replace(DecodeString("÷", "dE\u0083±¹\u000B"), DecodeString("ÁßÃ", ""));
                            preview = string.Concat(DecodeString("\u0090ãâî", ""), iconPath, DecodeString("", "y_²7^¹D^ÈF"));
                        }
                        label = thought.Label;
                    }
                    else
                    {
                        // This label is used when the linked thought is not found.
                        label = Localizer.GetText(DecodeString("", "Ux\u0097¾Á\u009F"), 0, false);
                    }
                    // The style text, including both HTML colour values, is appended to the label
                    // rather than kept separate, so it ends up inside the final wrapper.
                    style = string.Concat(new string[] { DecodeString("ns\u0011\u001D\t\u001B\u001B¸®ðõÍÇÝ\u008C", ""), ColorExtensions.ToHtml(textColor), DecodeString("o9\u0003\n\u001B\u0010\u000Cêùýþ\u008CËÀÚÒ¶ñ", "\u0096\u0003@zS"), ColorExtensions.ToHtml(fillColor), DecodeString("!#+", "eøÞÅÁúÒ\u0019`(¸á") });
                    label += style;
                }
                else
                {
                    // Non-thought links leave the caller's background colour unset.
                    pBackgroundColor = null;
                    // A throwaway attachment describing the URL as an external URL is built only
                    // to ask NotesEditor which icon such an attachment would get. It is never
                    // saved.
                    AttachmentItem item = new AttachmentItem(new Attachment(this.BrainId, thoughtId, Attachment.SourceKind.Thought, text, url, 0L, null, AttachmentType.ExternalUrl, 0d), "");
                    string iconPath = this.GetAttachmentIconPath(item);
                    if (iconPath != null)
                    {
                        iconPath = iconPath.Replace('\\', '/');
                        iconPath = iconPath.Replace(DecodeString("j", "\u0008\u0005Àt"), DecodeString("}kV", "\nWx~ìè"));
                        iconPath = iconPath.Replace(DecodeString("H", "\u0085ñ·237«©"), DecodeString("éçë", "\u0011=Â»\u0099]"));
                        preview = string.Concat(DecodeString("ã\u0092\u008Dÿ", "\u0005\u0003\r\u00AD´"), iconPath, DecodeString("VX÷ïéì²ÎÈÝÜª½íæïÕ\u009C×Ó", "\u0018ÁÜ¾ãm+©_"));
                    }
                    // External links show the full URL as their label.
                    label = url;
                }
                // With an icon, the preview and label are wrapped together; without one, only the
                // label is wrapped.
                if (!string.IsNullOrEmpty(preview))
                {
                    return string.Concat(new string[] { DecodeString("\u008A", "Zqåø>\u0087³Ýç¿ç¬6ï)"), preview, DecodeString("s", "&}ÐÞ«\u001B\u0080§\u007F"), label, DecodeString("Ï", "\u0001k1R2éfà") });
                }
                return string.Concat(DecodeString("¿", ""), label, DecodeString("Ð", ""));
            }
            pBackgroundColor = null;
            return null;
        }

        /// <summary>
        /// BrainColor.ToArgb gives a signed int. Casting it to uint keeps the same bits, which
        /// SKColor's uint constructor reads as ARGB; for example, opaque white 0xFFFFFFFF becomes
        /// alpha, red, green and blue all 255.
        /// </summary>
        private static SKColor ToSKColor(BrainColor pColor)
        {
            return new SKColor((uint)pColor.ToArgb());
        }

        /// <summary>
        /// Uses the same title-mark and divider framing as RenderTitle, so GetLinkSectionText reads
        /// the link back as field 0. The link text is inserted as it is.
        /// </summary>
        public string RenderLink(Guid pThoughtId, Attachment.SourceKind pOwnerType)
        {
            string link = this.AppCore.GetLink(pThoughtId, pOwnerType);
            return DecodeString("ïðùÁ", "Æ\u001F)½") + string.Format("{0}{1}{2}{3}{4}", this.TitleMarkString, UnicodeDividerGlyphChar, link, UnicodeDividerGlyphChar, this.TitleMarkString);
        }

        /// <summary>
        /// Runs on a worker thread. It finds other thoughts whose notes contain this thought's
        /// short id, rewrites each link that carries the old name and that id so it uses the new
        /// name, and saves those notes. Any exception is logged, not rethrown.
        /// </summary>
        private async Task UpdateRenamedLinksAsync(Guid pThoughtId, Attachment.SourceKind pOwnerType, string pOldName, string pNewName)
        {
            // Everything, including saves, runs inside Task.Run, so the caller's thread does not
            // block on the search or on disk.
            await Task.Run(() =>
            {
                try
                {
                    string linkId = ShortGuid.Encode(pThoughtId);
                    // Index hits are kept only when they matched in notes and are not the renamed
                    // thought itself.
                    List<SearchResult> results = this.AppCore.Search(linkId, true, false).Where(r => r.MatchField == SearchMatchField.Notes && r.EntityId != pThoughtId).ToList();
                    List<SearchResult> cachedResults = this.SearchCachedNotes(linkId).Where(r => r.EntityId != pThoughtId).ToList();
                    // Cached hits are added only for entity ids the index did not return. For
                    // example, index results A and B plus cached results B and C give A, B, C.
                    results.AddRange(cachedResults.Where(r => !results.Any(x => x.EntityId == r.EntityId)));
                    // The old name and id are escaped with Regex.Escape, so characters such as '('
                    // or '.' in a name match literally. Matching ignores case, so a link whose
                    // name differs only in case is rewritten too.
                    Regex linkRegex = new Regex(DecodeString("<<", "\u009E¼Å?·") + Regex.Escape(pOldName) + DecodeString("", "") + Regex.Escape(linkId) + DecodeString("\\(UK@\nw\u001B\u0011co", "¬$~°®"), RegexOptions.Compiled | RegexOptions.IgnoreCase);
                    foreach (SearchResult result in results)
                    {
                        // Only thought results are rewritten, and their notes are read fresh from
                        // AppCore rather than from the cache.
                        if (result.Entity.SearchableEntityType == SearchableEntityType.Thought)
                        {
                            Thought thought = this.AppCore.GetThoughtInfo(result.EntityId).Thought;
                            string notesPath;
                            DateTime modified;
                            string notes = this.AppCore.GetNotes(thought.Id, Attachment.SourceKind.Thought, out notesPath, out modified, false);
                            MatchCollection matches = linkRegex.Matches(notes);
                            if (matches != null && matches.Count > 0)
                            {
                                // The new URL is the thought URL prefix, the short id and the
                                // escaped new name, so the link id stays the same and only the
                                // name part changes.
                                string url = BrainText.ThoughtUrlPrefix + linkId + "/" + IxlerioAppCore.EscapeLinkName(pNewName);
                                string newLink = DecodeString("l", "Zké\u0087Ð\u0089ª*\rk") + pNewName + DecodeString("\u000Fq", "A\u0018\u000Cì¼-b1\u00AD") + url + DecodeString("ý", "");
                                foreach (Match match in matches)
                                {
                                    // string.Replace changes every copy of the matched text.
                                    // Repeated identical links are therefore all replaced by the
                                    // first pass, and later passes find nothing left to change.
                                    notes = notes.Replace(match.Value, newLink);
                                }
                                // A note is saved only when it had at least one match, tagged as a
                                // link rename.
                                this.AppCore.SaveNotes(result.EntityId, Attachment.SourceKind.Thought, notes, false, NotesUpdateReason.LinkRename);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures are only logged. Notes saved before the failure stay changed and
                    // later ones are not updated.
                    Log.LogException(LogMessage.Create(DecodeString("", "}\u0085Õ\u000B]§Ù»È\u000E~\t_\u00174"), new object[] { ex }));
                }
            });
        }

        /// <summary>
        /// Starts the rename update and returns without awaiting it, so this method's caller cannot
        /// tell when the saves finish or whether they failed.
        /// </summary>
        public void UpdateRenamedLinks(Guid pThoughtId, Attachment.SourceKind pOwnerType, string pOldName, string pNewName)
        {
            this.UpdateRenamedLinksAsync(pThoughtId, pOwnerType, pOldName, pNewName);
        }

        /// <summary>
        /// Returns a path only for thought owners whose icon is set and of file type; it returns
        /// null otherwise.
        /// </summary>
        private string GetThoughtIconPath(Guid pThoughtId, Attachment.SourceKind pOwnerType)
        {
            if (pOwnerType != Attachment.SourceKind.Thought)
            {
                return null;
            }
            Thought thought = this.AppCore.GetThoughtInfo(pThoughtId).Thought;
            // Loads the thought before its Icon is read.
            this.AppCore.Brain.Thoughts.EnsureLoaded(thought);
            if (!thought.Icon.IsEmpty)
            {
                if (thought.Icon.Type == ThoughtIconType.File)
                {
                    return thought.Icon.Path;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the attachments section. Each early exit still writes the section, so text from a
        /// previous thought is never left behind.
        /// </summary>
        public void RefreshAttachments(Guid pThoughtId, Attachment.SourceKind pOwnerType)
        {
            if (!this.NotesEditor.ShowAttachments)
            {
                this.Document.SetSectionText(this.AttachmentsSectionId, this.EmptyMarkString);
                return;
            }
            // The same attachment query as the public RenderAttachments overload, with the same
            // flags.
            Result<List<AttachmentItem>> attachments = this.AppCore.GetAttachments(pThoughtId, pOwnerType, false, true);
            // On failure the errors are joined into one log line, and the section shows a
            // localized message that is given EOLString as an argument.
            if (!attachments.IsSuccess())
            {
                Log.LogError(LogMessage.Create(DecodeString("", "h'âô´") + string.Join(DecodeString("pC", ""), attachments.Errors), Array.Empty<object>()));
                this.Document.SetSectionText(this.AttachmentsSectionId, Localizer.GetText(DecodeString("ÌæäòíàÈÚÎ®ºá\u0085¸\u0087\u009F\u009B\u0096o\\jniaY@V2", "\u0097¶gÌ-ÔêÅ\u0082x¼*2\u008D[ó"), new string[] { this.EOLString }));
                return;
            }
            // An empty list shows the empty glyph rather than an empty table.
            if (attachments.Item.Count == 0)
            {
                this.Document.SetSectionText(this.AttachmentsSectionId, this.EmptyMarkString);
                return;
            }
            bool isTrimmed = false;
            // Only the first calendar-events item is checked and trimmed, and it is trimmed in
            // place. The trimmed flag then turns on the "shown of total" line.
            AttachmentItem calendarItem = attachments.Item.FirstOrDefault(a => a.Type == AttachmentType.CalendarEvents);
            if (calendarItem != null && calendarItem.CalendarEvents.Count > MaxCalendarEvents)
            {
                this.TrimCalendarEvents(calendarItem.CalendarEvents);
                isTrimmed = true;
            }
            // Delegates to the shared renderer with the trimmed flag used as pShowEventCount.
            this.Document.SetSectionText(this.AttachmentsSectionId, this.RenderAttachments(pThoughtId, pOwnerType, attachments, isTrimmed));
        }

        /// <summary>
        /// Same query and trimming as RefreshAttachments, but it returns the markup instead of
        /// writing a section, and returns "" on failure or when there are no attachments.
        /// </summary>
        public string RenderAttachments(Guid pThoughtId, Attachment.SourceKind pOwnerType)
        {
            Result<List<AttachmentItem>> attachments = this.AppCore.GetAttachments(pThoughtId, pOwnerType, false, true);
            // Unlike RefreshAttachments, a failed query is neither logged nor shown here; it
            // simply gives "".
            if (!attachments.IsSuccess() || attachments.Item.Count == 0)
            {
                return "";
            }
            bool isTrimmed = false;
            AttachmentItem calendarItem = attachments.Item.FirstOrDefault(a => a.Type == AttachmentType.CalendarEvents);
            if (calendarItem != null && calendarItem.CalendarEvents.Count > MaxCalendarEvents)
            {
                this.TrimCalendarEvents(calendarItem.CalendarEvents);
                isTrimmed = true;
            }
            return this.RenderAttachments(pThoughtId, pOwnerType, attachments, isTrimmed);
        }

        /// <summary>
        /// Builds attachment markup in one of two layouts. A table layout writes a header row and
        /// one row per item; a list layout puts items one after another. Calendar items become one
        /// row per event, and every other item becomes one entry with an index wrapped in IndexMark
        /// glyphs.
        /// </summary>
        private string RenderAttachments(Guid pThoughtId, Attachment.SourceKind pOwnerType, Result<List<AttachmentItem>> pAttachments, bool pShowEventCount)
        {
            StringBuilder html = new StringBuilder();
            string calendarIcon;
            // Each cell ends with a piece that carries AttachmentColumnWidth, so every column is
            // rendered with the editor's configured width.
            string cellEnd = DecodeString("NSñýéûû\u0098\u008EÕÕ¯¼â¥´\u009E\u008EÈ", "4ÓÛ\u0090÷Q00°7\u0098\u008EyèP") + string.Format("{0}", this.NotesEditor.AttachmentColumnWidth) + DecodeString("Ù&\"(", "");
            // In table mode the calendar icon is not used, and the header row has three localized
            // columns when dates are shown and two otherwise.
            if (this.NotesEditor.UseAttachmentTable)
            {
                calendarIcon = "";
                if (this.NotesEditor.ShowAttachmentDates)
                {
                    html.Append(DecodeString("\u0094", "\u00135LT\u0083¾") + Localizer.GetText(DecodeString("ëÃÇß²\u008D«¿©\u008B\u0099Ü¸u|nuuIN\\M\u000E&#0", "CcDº\u00AD\u0016\u0098GÑN"), 0, false) + DecodeString("Z\0\u0019\u0001b", "") + Localizer.GetText(DecodeString("\n$&<\u0013\"\n\u001C\u0008ìø¿ÙëÒÌ×Ó¯¬¾£\u009A\u0084\u0098\u0096·mmyqw@H", ""), 0, false) + DecodeString("Ò\u0098\u0091ùê", "~í¡\u00A0ñ \u0002^¡Á") + Localizer.GetText(DecodeString("¶oskfYGCEWMh\u000C /\u0003\n\u0018\u001A\u001BëøÀóÛÍ", "`Ë\u00948q\u000Fô"), 0, false) + DecodeString("æ", "") + string.Format("{0}{1}", this.EOLString, UnicodeEmptyGlyphChar));
                }
                else
                {
                    html.Append(DecodeString("e", "\u0007±ýbÚµ2{") + Localizer.GetText(DecodeString("", "6ÀÓu\u009EÍÂHg\u0085"), 0, false) + DecodeString("R\u0018\u0011yj", "âÌm\u0011«") + Localizer.GetText(DecodeString("\u0080º¨\u0086\u0099´\u009Cisag2b^EY\\. 15\u0016:\u0019\r\u001B", "$\u0005¿å6´\u0083"), 0, false) + DecodeString("f", "4\u000B0ª\u008DÛ:¦p") + string.Format("{0}{1}", this.EOLString, UnicodeEmptyGlyphChar));
                }
            }
            else
            {
                // In list mode the calendar icon is rendered once up front and reused for each
                // calendar block.
                calendarIcon = IxlerioMarkdown.ToImageMarkdown(this.Organizer.GetIcon(IxlerioIcon.Calendar));
                html.Append(calendarIcon + this.EOLString + cellEnd);
            }
            // rowCount counts every rendered row, events included. fileIndex counts only
            // non-calendar attachments and is the number written between IndexMark glyphs.
            int rowCount = 0;
            // For example, a calendar item with 3 events followed by 2 files gives a rowCount of 5
            // and a final fileIndex of 2.
            int fileIndex = 0;
            string footer;
            foreach (AttachmentItem item in pAttachments.Item)
            {
                EditorAction action;
                string iconPath = this.GetAttachmentIconPath(item);
                if (item.Type == AttachmentType.CalendarEvents)
                {
                    // Events are shown newest first. This is a sorted copy; the item's own list is
                    // left in the order TrimCalendarEvents gave it.
                    List<CalendarEvent> events = item.CalendarEvents.OrderByDescending(e => e.StartDateTime).ToList();
                    if (!this.NotesEditor.UseAttachmentTable)
                    {
                        html.Append(string.Format("{0}", UnicodeEmptyGlyphChar) + DecodeString("\u0018", "") + calendarIcon + DecodeString("qQmGGD\u0017m0!>;\u0013\u0011\u0013[P¾«ÖøÔÂ\u0081áÕ®¯\u00AD", "Ëo\u001CµÔá") + string.Format("{0}{1}", this.EOLString, UnicodeEmptyGlyphChar));
                    }
                    // The count line shows the number of events kept on this item against a fresh
                    // count from GetCalendarInfo. For example, after trimming 73 events,
                    // shownCount is 50.
                    if (pShowEventCount)
                    {
                        // The total is queried again here rather than remembered from before
                        // trimming.
                        int totalCount = this.AppCore.GetCalendarInfo(pThoughtId).CalendarEvents.Count;
                        int shownCount = item.CalendarEvents.Count;
                        string countStyle = DecodeString("", "Dã\u001D\u0087Ü") + string.Format("{0}", IxlerioColors.Blend(this.Organizer.Theme.TextColor, this.Organizer.Theme.BackgroundColor, 0.4)) + DecodeString("", "");
                        html.Append(DecodeString("wø", "èpt¯#°p") + string.Format(Localizer.GetText(DecodeString("\u0006 \"8\u0017.\u0016\u0010ôèü»ÐÊÇØÌú°¨º¯\u0091\u00AD\u0099\u0084\u008Ejlm~F`^yQ1)", ""), 0, false), shownCount, totalCount) + countStyle + DecodeString("\u0003", "µ+n0Øv>6") + this.EOLString);
                    }
                    foreach (CalendarEvent calendarEvent in events)
                    {
                        string dates = CalendarFormatter.FormatRange(calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, false, true, true);
                        // Each event row carries its event id in an EditorAction, which is
                        // formatted into the link target.
                        action = new EditorAction(EditorActionKind.CalendarEvent, new object[] { calendarEvent.Id });
                        string icon = DecodeString("]Ø×¹", " \u009EöÆ÷") + iconPath + DecodeString("P^õí÷â°ÌÎÛÞ¨³óäîÓ\u009AÕÑ", "");
                        string link = DecodeString("á", "a×2O±Þ,mâ\u0004ã") + icon + this.SpaceMarkString + IxlerioMarkdown.Escape(calendarEvent.Summary, true) + DecodeString("Ñ»", "ÐüWg\\©Ân_`~") + string.Format("{0}", action) + DecodeString("e", "nQ@Lu");
                        html.Append(DecodeString("ñ\u007F", "·V°=e«âÎN") + link + cellEnd + DecodeString("ë", "\u0007\u0096\u00ADLâ¸") + dates + cellEnd + DecodeString("\u007F", "fófBþª\u0004«") + this.EOLString);
                        rowCount++;
                    }
                    if (!this.NotesEditor.UseAttachmentTable)
                    {
                        html.Append(DecodeString("«", "!#\rP{äCäÞ)") + calendarIcon + this.EOLString + cellEnd);
                    }
                }
                else
                {
                    // Non-calendar rows carry the attachment id, so clicking the row resolves to
                    // this attachment.
                    action = new EditorAction(EditorActionKind.Attachment, new object[] { item.Id });
                    string name = IxlerioMarkdown.Escape(item.Name, true);
                    string extraClass = "";
                    // External files and folders get an extra class value on their icon; other
                    // types get none.
                    if (item.Type == AttachmentType.ExternalFile || item.Type == AttachmentType.ExternalFolder)
                    {
                        extraClass = DecodeString("", ";\t_8k");
                    }
                    string icon = DecodeString("â\u0091\u008Cð", "<ëUFZ×\u000B\u0081V") + iconPath + DecodeString("", "\u001B6\u0095»\u008D") + extraClass + DecodeString("çã", "R2qÍ\u0018J\u009B³4");
                    if (this.NotesEditor.UseAttachmentTable)
                    {
                        string link = DecodeString("µ", "\u001Bk?)Zl") + icon + this.SpaceMarkString + name + DecodeString("S=", "Ûf=\u008Eí") + string.Format("{0}", action) + DecodeString("\u001D", "Õº8kÇx¼ØY\u00AD\u008BÖ¥~sã");
                        // Size is shown only for external files, internal files and notes assets;
                        // other rows get a blank size cell.
                        string size = item.Attachment.Type == AttachmentType.ExternalFile || item.Attachment.Type == AttachmentType.InternalFile || item.Attachment.Type == AttachmentType.NotesAsset ? this.NotesEditor.FormatFileSize(item.Attachment.DataLength) : "";
                        if (this.NotesEditor.ShowAttachmentDates)
                        {
                            DateTime? modified;
                            // Dates come only from internal and external files, so a notes asset
                            // shows a size but an empty date cell.
                            if (item.Attachment.Type != AttachmentType.InternalFile && item.Attachment.Type != AttachmentType.ExternalFile)
                            {
                                modified = null;
                            }
                            else
                            {
                                modified = item.Attachment.FileModificationDateTime;
                            }
                            string date = modified.HasValue ? BrainText.FormatDate(modified.Value.ToLocalTime(), false) : "";
                            html.Append(DecodeString("m\u0012", "þÊ.oÊ%/Üi=") + string.Format("{0}{1}{2}{3}{4}", this.IndexMarkString, fileIndex, this.IndexMarkString, link, cellEnd) + DecodeString("~", "9¥\u000F\u0014;!´Bö@^\u008D¥+øU") + date + cellEnd + DecodeString("Ê", "ÇÌZÇÎ\u001B(\u007Fõ\u001Fz'") + size + cellEnd + DecodeString("6", "") + this.EOLString);
                        }
                        else
                        {
                            html.Append(DecodeString("|\u0001", "") + string.Format("{0}{1}{2}{3}{4}", this.IndexMarkString, fileIndex, this.IndexMarkString, link, cellEnd) + DecodeString("1", "") + size + cellEnd + DecodeString("\u0099", "m/\u0002G«H/Ë¦7\u0093") + this.EOLString);
                        }
                    }
                    else
                    {
                        // In list mode the opening index is written once before the first file,
                        // and each later index is written after its item as fileIndex+1. Index
                        // marks therefore sit between consecutive entries.
                        if (fileIndex == 0)
                        {
                            html.Append(string.Format("{0}{1}{2}", this.IndexMarkString, fileIndex, this.IndexMarkString));
                        }
                        // Spaces in the name become no-break spaces, so in list mode a name stays
                        // on one line.
                        name = name.Replace(' ', '\u00A0');
                        string link = DecodeString("%", "åìÊà\u0003LÌëZi\u0091") + icon + this.SpaceMarkString + name + DecodeString("(T", "\n5¹|=z£N\u000E") + string.Format("{0}", action) + DecodeString("@", "");
                        // The separator goes before every list entry except the very first row.
                        // Because rowCount includes event rows, it also separates a file from a
                        // preceding calendar block.
                        if (rowCount > 0)
                        {
                            html.Append(DecodeString("M", "b\u0013\u001EÙhÐ"));
                        }
                        // For example, the first file writes index 0 before it and index 1 after
                        // it, and the second file writes index 2 after it.
                        html.Append(link + DecodeString("t", "") + string.Format("{0}{1}{2}", this.IndexMarkString, fileIndex + 1, this.IndexMarkString));
                    }
                    rowCount++;
                    fileIndex++;
                }
            }
            // The footer ends the markup with a line end; in table mode it also carries the final
            // fileIndex between IndexMark glyphs.
            footer = DecodeString("\u001F", "~\u009C°Iýø") + this.EOLString;
            if (this.NotesEditor.UseAttachmentTable)
            {
                // The final fileIndex equals the number of non-calendar attachments rendered.
                footer = DecodeString("â", "\u000CÚ^£Õ$À\u009A§") + string.Format("{0}{1}{2}{3}", this.IndexMarkString, fileIndex, this.IndexMarkString, this.EOLString);
            }
            // Trim removes only whitespace at both ends. The glyph characters are not whitespace,
            // so leading and trailing glyphs stay.
            return html.ToString().Trim() + footer;
        }

        /// <summary>
        /// Sorts the list newest first and keeps the first MaxCalendarEvents entries, changing the
        /// caller's list. Callers only call it when the count is above the limit; with fewer events
        /// removeCount would be negative and RemoveRange would throw.
        /// </summary>
        private void TrimCalendarEvents(List<CalendarEvent> pEvents)
        {
            if (pEvents == null)
            {
                return;
            }
            // Returning 1 when a starts earlier puts later start times first. For example, events
            // on the 3rd and the 5th sort as 5th, then 3rd.
            pEvents.Sort((a, b) => a.StartDateTime < b.StartDateTime ? 1 : (a.StartDateTime > b.StartDateTime ? -1 : 0));
            // For example, 73 events give removeCount 23, so entries 50 to 72 are removed.
            int removeCount = pEvents.Count - MaxCalendarEvents;
            pEvents.RemoveRange(MaxCalendarEvents, removeCount);
        }

        private string GetAttachmentIconPath(AttachmentItem pItem)
        {
            return this.NotesEditor.GetAttachmentIconPath(pItem);
        }

        /// <summary>
        /// Clears the restored flag, so StoreCollapseState ignores the sections until
        /// RestoreCollapseState marks them final again.
        /// </summary>
        public void BeginRender(Guid pThoughtId, Attachment.SourceKind pOwnerType)
        {
            this.CollapseStateRestored = false;
        }

        /// <summary>
        /// Joins the four related sections, from header to mentions, in display order with one
        /// separator string.
        /// </summary>
        public string GetRelatedSectionsText()
        {
            return string.Join(DecodeString("B", "L\u0085\u0084ñË®"), new string[] { this.Document.GetSectionText(this.RelatedHeaderSectionId), this.Document.GetSectionText(this.RelatedThoughtsSectionId), this.Document.GetSectionText(this.NotesLinksSectionId), this.Document.GetSectionText(this.MentionsSectionId) });
        }

        /// <summary>
        /// Fills the related area for a thought owner. Non-thought owners get no neighbours and are
        /// cleared. The notes-links and mentions refresh is awaited only when pDontWait is false;
        /// the separator section is written last.
        /// </summary>
        public async Task RefreshRelatedAsync(Guid pThoughtId, Attachment.SourceKind pOwnerType, bool pKeepSearchResults, bool pDontWait)
        {
            ThoughtNeighbors neighbors = null;
            NeighborsResult result = null;
            // Only thought owners query neighbours. A failed query leaves neighbors null and
            // clears the whole area below.
            if (pOwnerType == Attachment.SourceKind.Thought)
            {
                result = this.AppCore.GetNeighbors(pThoughtId, this.NotesEditor.NeighborOptions, false);
                if (result.IsSuccess())
                {
                    neighbors = result.Data;
                }
            }
            // Clears all five related sections when there is nothing to show or all three lists
            // are turned off.
            if (neighbors == null || !this.NotesEditor.ShowRelatedThoughts && !this.NotesEditor.ShowNotesLinks && !this.NotesEditor.ShowMentions)
            {
                this.Document.SetSectionText(this.SeparatorSectionId, this.EmptyMarkString);
                this.Document.SetSectionText(this.RelatedHeaderSectionId, this.EmptyMarkString);
                this.Document.SetSectionText(this.RelatedThoughtsSectionId, this.EmptyMarkString);
                this.Document.SetSectionText(this.NotesLinksSectionId, this.EmptyMarkString);
                this.Document.SetSectionText(this.MentionsSectionId, this.EmptyMarkString);
                return;
            }
            // The header is the escaped title between line ends. StoreCollapseState and
            // RestoreCollapseState use offset 1 for this section.
            string header = this.EOLString + DecodeString("&\u0010\u0019bh", "*\\\u0014\u0091QÔÎ^-") + IxlerioMarkdown.Escape(this.GetTitleText(pThoughtId, pOwnerType), false) + this.EOLString;
            this.Document.SetSectionText(this.RelatedHeaderSectionId, header);
            if (this.NotesEditor.ShowRelatedThoughts)
            {
                StringBuilder related = new StringBuilder();
                // Each group is sorted in place on the neighbour lists, which changes the lists
                // passed on to the notes-links and mentions refresh.
                this.SortThoughts(neighbors.Parents, this.NotesEditor.SortOrder);
                this.SortThoughts(neighbors.Siblings, this.NotesEditor.SortOrder);
                this.SortThoughts(neighbors.Children, this.NotesEditor.SortOrder);
                this.SortThoughts(neighbors.Jumps, this.NotesEditor.SortOrder);
                // The count covers parents, jumps, siblings and all children. Children are listed
                // only under a parent that links to them, so a child with no such parent is
                // counted but not listed.
                int count = neighbors.Parents.Count + neighbors.Jumps.Count + neighbors.Siblings.Count + neighbors.Children.Count;
                related.Append(DecodeString("£¤\u00AD¶¼", "") + count.ToString(DecodeString("\u009Fè", "\u000F:¢å#)\t")) + DecodeString("\u009A", "") + Localizer.GetText(DecodeString("", "\u0091çhrÉ**\u00075Ô"), 0, false) + this.EOLString);
                Task notesLinksTask;
                // With no neighbours, only the count line is written.
                if (count != 0)
                {
                    // Starts true, so the first group written begins with a separator, and a
                    // closing separator is written even when no group produced entries.
                    bool needsSeparator = true;
                    foreach (Thought parent in neighbors.Parents)
                    {
                        if (needsSeparator)
                        {
                            related.Append(DecodeString("\u00197\u000C\u0005", "È;NÀ\u0091j\u0085®") + this.EOLString);
                            needsSeparator = false;
                        }
                        related.Append(DecodeString("r_¦\u00AD℅»\u0082ò", "") + IxlerioMarkdown.Escape(parent.Label, true) + DecodeString("8D", "Ï\u0092\u0098jÜ-TIÔ") + this.GetThoughtUrl(parent) + DecodeString("Û", "") + this.EOLString);
                        // Built lazily, so Contains re-runs the Select over Children for every
                        // link tested.
                        IEnumerable<Guid> childIds = neighbors.Children.Select(c => c.Id);
                        // Counts links that go from this parent to any child. Links in the other
                        // direction are ignored.
                        int linkedChildCount = neighbors.Links.Count(l => l.ThoughtIdA == parent.Id && childIds.Contains(l.ThoughtIdB));
                        if (linkedChildCount > 0)
                        {
                            // Up to 20 linked children are listed under the parent. Above that,
                            // one count line replaces them; for example, 25 linked children give a
                            // single line that says 25.
                            if (linkedChildCount <= 20)
                            {
                                foreach (Thought child in neighbors.Children)
                                {
                                    if (neighbors.Links.Any(l => l.ThoughtIdA == parent.Id && l.ThoughtIdB == child.Id))
                                    {
                                        related.Append(DecodeString("", "") + IxlerioMarkdown.Escape(child.Label, true) + DecodeString("·Ù", "IcPí\u009C¸°äÑM>7") + this.GetThoughtUrl(child) + DecodeString("j", "\u0083Î\u009AVè\u000Bå") + this.EOLString);
                                    }
                                }
                            }
                            else
                            {
                                // This count line has no line end of its own.
                                related.Append(DecodeString("\u009Bê", ";\u0089\u009FW") + string.Format("{0}", linkedChildCount) + DecodeString("Î", "¤l\u0085XÝæð*ï") + Localizer.GetText(DecodeString("f@BX7\u000E60\u0014\u0008\u001C[/êèýññÁÞ", "\u0005Û¨\u009E¿"), 0, false) + DecodeString("-", "p\u0002ÃÍDñ}\u009FÕ|Á\u0084¶t"));
                            }
                        }
                        // Set after each parent, so the next parent, group or closing line starts
                        // with a separator.
                        needsSeparator = true;
                    }
                    // Jumps and then siblings follow the parents, each group preceded by a
                    // separator when the previous group wrote entries.
                    if (neighbors.Jumps.Count > 0)
                    {
                        if (needsSeparator)
                        {
                            related.Append(DecodeString("\r#81", "") + this.EOLString);
                            needsSeparator = false;
                        }
                        foreach (Thought jump in neighbors.Jumps)
                        {
                            related.Append(DecodeString("@qx⇏F6", "~p)2K¶") + IxlerioMarkdown.Escape(jump.Label, true) + DecodeString("¯Ñ", "l_r´A0\u0005J²") + this.GetThoughtUrl(jump) + DecodeString("~", "3¤ð\u008EæÐ") + this.EOLString);
                            needsSeparator = true;
                        }
                    }
                    if (neighbors.Siblings.Count > 0)
                    {
                        if (needsSeparator)
                        {
                            related.Append(DecodeString("v®§¼", "s£b\u0003\u0010¶ò¹") + this.EOLString);
                            needsSeparator = false;
                        }
                        foreach (Thought sibling in neighbors.Siblings)
                        {
                            related.Append(DecodeString("çÔÛ#↙18D", "`\u00ADF\u0099ø-r($") + IxlerioMarkdown.Escape(sibling.Label, true) + DecodeString("ü\u0080", "") + this.GetThoughtUrl(sibling) + DecodeString("\u0003", "TKÍ¼7=\u0099J") + this.EOLString);
                            needsSeparator = true;
                        }
                    }
                    // Closes the list with a separator line when the last group wrote entries.
                    if (needsSeparator)
                    {
                        related.Append(DecodeString("", "\u00A0°NôÜU\u008EG!g\u0012~ÐH³") + this.EOLString);
                    }
                }
                // Started before the related thoughts text is written. With pDontWait false, the
                // notes-links and mentions sections are filled before the related thoughts
                // section.
                notesLinksTask = this.RefreshNotesLinksAsync(pThoughtId, pOwnerType, neighbors, pDontWait);
                // The task runs synchronously until its first await, so in no-wait mode the
                // clearing below lands before any background result is written.
                if (!pDontWait)
                {
                    await notesLinksTask;
                }
                else if (!pKeepSearchResults)
                {
                    // In no-wait mode, old results are cleared unless the caller asked to keep
                    // them until the new ones arrive.
                    this.Document.SetSectionText(this.NotesLinksSectionId, this.EmptyMarkString);
                    this.Document.SetSectionText(this.MentionsSectionId, this.EmptyMarkString);
                }
                // Written after the notes-links step, whether awaited or not.
                this.Document.SetSectionText(this.RelatedThoughtsSectionId, related.ToString());
            }
            else
            {
                // With related thoughts hidden, the same wait and clear logic runs and the related
                // thoughts section is emptied.
                Task notesLinksTask = this.RefreshNotesLinksAsync(pThoughtId, pOwnerType, neighbors, pDontWait);
                if (!pDontWait)
                {
                    await notesLinksTask;
                }
                else if (!pKeepSearchResults)
                {
                    this.Document.SetSectionText(this.NotesLinksSectionId, this.EmptyMarkString);
                    this.Document.SetSectionText(this.MentionsSectionId, this.EmptyMarkString);
                }
                this.Document.SetSectionText(this.RelatedThoughtsSectionId, this.EmptyMarkString);
            }
            // The separator is written last, once the header and related lists exist.
            this.Document.SetSectionText(this.SeparatorSectionId, this.EOLString + DecodeString("Ê", "") + this.EOLString);
        }

        /// <summary>
        /// Builds a sorter with the editor's order and then sets pSortOrder on it, so the argument
        /// decides the order. Every call in this class passes NotesEditor.SortOrder.
        /// </summary>
        private void SortThoughts(List<Thought> pThoughts, ThoughtSortOrder pSortOrder)
        {
            ThoughtSorter sorter = new ThoughtSorter(this.NotesEditor.SortOrder, this.AppCore.GetThoughtRepository(), this.AppCore.Localization.SortCulture);
            // The sorter's repository and culture come from AppCore, so label comparison follows
            // the brain's sort culture.
            sorter.SortOrder = pSortOrder;
            pThoughts.Sort(sorter.GetComparison());
        }

        /// <summary>
        /// Returns null when the section covers a single paragraph or when start plus offset is not
        /// a paragraph in the document. For example, a section spanning paragraphs 40 to 42 with
        /// offset 1 reports whether paragraph 41 is collapsed.
        /// </summary>
        public bool? IsSectionCollapsed(Guid pSectionId, int pParagraphOffset = 0)
        {
            TextPosition start;
            TextPosition end;
            this.Document.GetSectionRange(pSectionId, false, out start, out end);
            // A section whose start and end share a paragraph has nothing to collapse below its
            // first line.
            if (end.Paragraph == start.Paragraph)
            {
                return null;
            }
            // The offset is not limited to the section, so ContainsParagraph is the only range
            // check.
            int paragraph = start.Paragraph + pParagraphOffset;
            if (!this.Document.ContainsParagraph(paragraph))
            {
                return null;
            }
            return this.Organizer.IsParagraphCollapsed(paragraph);
        }

        /// <summary>
        /// Collapses the paragraph at start plus offset if it is not collapsed already. It reads
        /// the range with the flag set to true, where IsSectionCollapsed passes false.
        /// </summary>
        public void CollapseSection(Guid pSectionId, int pParagraphOffset = 0)
        {
            TextPosition start;
            TextPosition end;
            this.Document.GetSectionRange(pSectionId, true, out start, out end);
            int paragraph = start.Paragraph + pParagraphOffset;
            // Checked first, so calling this again on an already collapsed section does nothing.
            if (!this.Organizer.IsParagraphCollapsed(paragraph))
            {
                this.Organizer.CollapseParagraph(paragraph, false);
            }
        }

        /// <summary>
        /// Link owners with an empty name fall back to their link label, which the related header
        /// then shows.
        /// </summary>
        public string GetTitleText(Guid pThoughtId, Attachment.SourceKind pOwnerType)
        {
            string name = this.AppCore.GetName(pThoughtId, pOwnerType);
            if (pOwnerType == Attachment.SourceKind.Link && name.Length == 0)
            {
                name = this.AppCore.GetLinkLabel(pThoughtId);
            }
            return name;
        }

        /// <summary>
        /// Lists other thoughts whose notes contain this thought's short id: one heading per
        /// thought and one entry per matching paragraph. It records those paragraphs so the
        /// mentions list can skip them, then starts the mentions refresh.
        /// </summary>
        private async Task RefreshNotesLinksAsync(Guid pThoughtId, Attachment.SourceKind pOwnerType, ThoughtNeighbors pNeighbors, bool pDontWait)
        {
            if (!this.NotesEditor.ShowNotesLinks)
            {
                // Section writes happen only while the editor still shows this thought. Otherwise
                // a late result could overwrite the section of another thought.
                if (this.NotesEditor.CurrentThoughtId == pThoughtId)
                {
                    this.Document.SetSectionText(this.NotesLinksSectionId, this.EmptyMarkString);
                    Task mentionsTask = this.RefreshMentionsAsync(pThoughtId, pOwnerType, pNeighbors, new List<NotesLineRef>());
                    if (!pDontWait)
                    {
                        await mentionsTask;
                    }
                }
                else
                {
                    Log.LogDebug(LogMessage.Create(DecodeString("", "Aâü·\u0094t94¥t"), Array.Empty<object>()));
                }
                return;
            }
            // The full short id is used for cached-notes search and paragraph matching; only the
            // index query uses the adjusted searchText.
            string linkId = ShortGuid.Encode(pThoughtId);
            string searchText = linkId;
            // Depending on StripLinkIdPrefix, a character is either removed throughout the search
            // text or dropped from its start only.
            if (this.NotesEditor.StripLinkIdPrefix)
            {
                searchText = searchText.Replace(DecodeString("\u0097", "\u001Aî¹÷çÁN'"), "");
            }
            else if (searchText.StartsWith(DecodeString("à", "")))
            {
                // Only the first character is dropped, and only when the text starts with that
                // character.
                searchText = searchText.Substring(1);
            }
            StringBuilder html = new StringBuilder();
            List<NotesLineRef> foundLines = new List<NotesLineRef>();
            // The search and parsing run on a worker thread. html and foundLines are filled there
            // and read after the await.
            await Task.Run(() =>
            {
                try
                {
                    // Index hits are limited to notes matches of other entities.
                    List<SearchResult> results = this.AppCore.Search(searchText, true, false).Where(r => r.MatchField == SearchMatchField.Notes && r.EntityId != pThoughtId).ToList();
                    // Cached hits are not filtered for the thought itself here, unlike the rename
                    // and mentions searches.
                    List<SearchResult> cachedResults = this.SearchCachedNotes(linkId);
                    results.AddRange(cachedResults.Where(r => !results.Any(x => x.EntityId == r.EntityId)));
                    List<Thought> thoughts = new List<Thought>();
                    foreach (SearchResult result in results)
                    {
                        if (result.Entity.SearchableEntityType == SearchableEntityType.Thought)
                        {
                            Thought resultThought = this.AppCore.GetThoughtInfo(result.EntityId).Thought;
                            // A thought appears once in the list, however many results point to
                            // it.
                            if (!thoughts.Contains(resultThought))
                            {
                                // A thought with ACType 1 is skipped when HidePrivateThoughts is
                                // set; otherwise every thought result is listed.
                                if (resultThought.ACType != 1 || !this.NotesEditor.HidePrivateThoughts)
                                {
                                    thoughts.Add(resultThought);
                                }
                            }
                        }
                    }
                    // Thoughts are listed in the editor's sort order, so entries are grouped per
                    // thought in that order.
                    this.SortThoughts(thoughts, this.NotesEditor.SortOrder);
                    int lineCount = 0;
                    foreach (Thought thought in thoughts)
                    {
                        int thoughtLineCount = 0;
                        string notesPath;
                        DateTime modified;
                        string notes = this.AppCore.GetNotes(thought.Id, Attachment.SourceKind.Thought, out notesPath, out modified, false);
                        // Each note is loaded into a temporary notes document, so paragraphs can
                        // be counted and read as markdown without touching the editor's document.
                        IxlerioDocument notesDocument = new IxlerioDocument(DocumentKind.Notes, false);
                        notesDocument.SetSectionText(notesDocument.RootSectionId, notes);
                        for (int i = 0; i < notesDocument.ParagraphCount; i++)
                        {
                            // A paragraph is listed when its plain text contains the full short
                            // id. For example, three such paragraphs in one note give one heading
                            // followed by three entries.
                            if (notesDocument.GetParagraphText(i).Contains(linkId))
                            {
                                // The heading, with the thought's escaped label and URL, is
                                // written just before that thought's first matching paragraph.
                                if (thoughtLineCount == 0)
                                {
                                    html.Append(DecodeString("Çþû¹", "¡D@§\u008EÀ¿Gø\u0080") + IxlerioMarkdown.Escape(thought.Label, true) + DecodeString("¸Ä", "«¿\u0087ò\u0005Î") + this.GetThoughtUrl(thought) + DecodeString("\u008D", "Ôq\u0095ÈO\u0091") + this.EndOfItemString);
                                }
                                // Paragraph markdown is taken with the same first three arguments
                                // the mentions list uses, except the third, which is true here and
                                // false there.
                                string markdown = notesDocument.GetParagraphMarkdown(i, 1, true, true);
                                // Drops leading lines of this entry that already appear in the
                                // output, so nearby paragraphs do not repeat shared lines.
                                markdown = RemoveRepeatedLines(markdown, html);
                                html.Append(DecodeString("G", "÷\u0006{Óâk\u0017àaÏ+\u009E£ß") + markdown);
                                // Records the thought id and paragraph index, so
                                // RefreshMentionsAsync does not list the same paragraph again as a
                                // mention.
                                foundLines.Add(new NotesLineRef(thought.Id, i));
                                thoughtLineCount++;
                                lineCount++;
                            }
                        }
                    }
                    // The count line is inserted at the front only after all entries are known, so
                    // it reports the final number of paragraphs.
                    html.Insert(0, DecodeString("ÓÔÝ%-", "'DÖ®\u000Eþ\u008E") + lineCount.ToString(DecodeString("E\"", "")) + DecodeString("\\", "kÒ´\u0089\u008C\u000Cd0.)") + Localizer.GetText(DecodeString("E}mETkQU7%#v\u001D\u0007\u000E\u001F\u0017ëçûä", "#\u0080-:ÖÇO6 "), 0, false) + this.EOLString);
                }
                catch (Exception ex)
                {
                    Log.LogError(LogMessage.Create(DecodeString("", "") + ex?.ToString(), Array.Empty<object>()));
                }
            });
            // If the editor moved to another thought while the search ran, nothing is written and
            // the mentions refresh is not started.
            if (this.NotesEditor.CurrentThoughtId == pThoughtId)
            {
                this.Document.SetSectionText(this.NotesLinksSectionId, html.ToString());
                Task mentionsTask = this.RefreshMentionsAsync(pThoughtId, pOwnerType, pNeighbors, foundLines);
                if (!pDontWait)
                {
                    await mentionsTask;
                }
            }
            else
            {
                Log.LogDebug(LogMessage.Create(DecodeString("", "\u001A-.èò=M5\u0093óç"), Array.Empty<object>()));
            }
        }

        /// <summary>
        /// Lists paragraphs in other thoughts' notes that contain this thought's label or,
        /// optionally, parts of it. Each mention is made clickable unless it sits inside a link or
        /// code span. This is the last step of the chain and ends by restoring the collapse state.
        /// </summary>
        private async Task RefreshMentionsAsync(Guid pThoughtId, Attachment.SourceKind pOwnerType, ThoughtNeighbors pNeighbors, List<NotesLineRef> pNotesLinkLines)
        {
            if (!this.NotesEditor.ShowMentions)
            {
                if (this.NotesEditor.CurrentThoughtId == pThoughtId)
                {
                    this.Document.SetSectionText(this.MentionsSectionId, this.EmptyMarkString);
                    this.RestoreCollapseState();
                }
                else
                {
                    Log.LogDebug(LogMessage.Create(DecodeString("bUW/5';;C\u0018\u0014\u000B\nêùç»ÄÆÂ\u0097Ó\u00A0¢§³\u008E\u0086\u009CÖÐ%\u007F|oSKJ\u0016U%8r:\u0008\u0006\0\u0012\u0019ç", "¿>\u0006'"), Array.Empty<object>()));
                }
                return;
            }
            StringBuilder html = new StringBuilder();
            await Task.Run(() =>
            {
                try
                {
                    int mentionCount = 0;
                    // Names come from the neighbours' active thought, which is the thought being
                    // shown.
                    string label = pNeighbors.ActiveThought.Label;
                    List<string> names = new List<string>();
                    names.Add(label);
                    // With SplitLabelAtCommas, each comma part is also searched unless it equals a
                    // parent's comma part, raw or normalized. For example, "Paris, France" under a
                    // parent "France" searches "Paris, France" and "Paris".
                    if (this.NotesEditor.SplitLabelAtCommas)
                    {
                        string[] parts = label.Split(new char[] { ',' });
                        if (parts.Length > 1)
                        {
                            // Parent labels are split at commas too, so a parent "France, Europe"
                            // removes both parts.
                            HashSet<string> parentNames = new HashSet<string>();
                            foreach (Thought parent in pNeighbors.Parents)
                            {
                                foreach (string parentPart in parent.Label.Split(new char[] { ',' }))
                                {
                                    parentNames.Add(parentPart.Trim());
                                }
                            }
                            foreach (string part in parts)
                            {
                                string trimmedPart = part.Trim();
                                string partSearchName;
                                string normalizedPart = BrainText.NormalizeName(trimmedPart, out partSearchName);
                                // A part is kept if neither its trimmed nor its normalized form is
                                // among the parent parts.
                                if (!parentNames.Contains(trimmedPart) && !parentNames.Contains(normalizedPart))
                                {
                                    names.Add(trimmedPart);
                                }
                            }
                        }
                    }
                    // One regex alternates over every name in both its escaped plain form and its
                    // escaped normalized form, so one match pass finds any of them.
                    StringBuilder pattern = new StringBuilder();
                    pattern.Append(DecodeString("$", ""));
                    foreach (string nameEntry in names)
                    {
                        string name = nameEntry.Trim();
                        string searchName;
                        string normalizedName = BrainText.NormalizeName(name, out searchName);
                        // The opening piece is one character long, so Length > 1 holds exactly
                        // once a name has been appended, and the joiner is written only between
                        // names.
                        if (pattern.Length > 1)
                        {
                            pattern.Append(DecodeString("¯", "©ß\u0010:;\u00AD¨·Ï\"\u009FÏ/"));
                        }
                        pattern.Append(DecodeString("²\u0097", "°º#`\u0096~@1Æ&\u0019m") + Regex.Escape(name) + DecodeString("ìÕÂ\u0099®", "øêæåÙ\r3") + Regex.Escape(normalizedName) + DecodeString("¼\u0085", ""));
                    }
                    pattern.Append(DecodeString("x", ""));
                    // Matching ignores case, like the search queries built below.
                    Regex mentionRegex = new Regex(pattern.ToString(), RegexOptions.Compiled | RegexOptions.IgnoreCase);
                    // Guards the paragraph scan below against processing a thought twice.
                    HashSet<Guid> processedIds = new HashSet<Guid>();
                    List<Thought> thoughts = new List<Thought>();
                    foreach (string nameEntry in names)
                    {
                        string name = nameEntry.Trim();
                        // Names shorter than two characters are not searched but are still part of
                        // the regex, so they can match inside notes already found through other
                        // names.
                        if (name.Length >= 2)
                        {
                            string searchName;
                            BrainText.NormalizeName(name, out searchName);
                            string query = DecodeString("Þ", "_±Z\u0091WJZM") + searchName + DecodeString("?", "9\u0091ßr¤¶Ô");
                            // Index hits are limited to notes matches of other entities.
                            List<SearchResult> results = this.AppCore.Search(query, true, false).Where(r => r.MatchField == SearchMatchField.Notes && r.EntityId != pThoughtId).ToList();
                            // The cache is searched with the normalized searchName, and the
                            // thought itself is excluded.
                            List<SearchResult> cachedResults = this.SearchCachedNotes(searchName).Where(r => r.EntityId != pThoughtId).ToList();
                            results.AddRange(cachedResults.Where(r => !results.Any(x => x.EntityId == r.EntityId)));
                            foreach (SearchResult result in results)
                            {
                                if (result.Entity.SearchableEntityType == SearchableEntityType.Thought)
                                {
                                    Thought resultThought = this.AppCore.GetThoughtInfo(result.EntityId).Thought;
                                    if (!thoughts.Contains(resultThought))
                                    {
                                        if (resultThought.ACType != 1 || !this.NotesEditor.HidePrivateThoughts)
                                        {
                                            thoughts.Add(resultThought);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Results for all names are merged into one sorted list, so each thought shows
                    // its mentions once under one heading.
                    this.SortThoughts(thoughts, this.NotesEditor.SortOrder);
                    foreach (Thought thought in thoughts)
                    {
                        // A thought already processed is skipped, so a thought found through two
                        // names is still scanned once.
                        if (!processedIds.Contains(thought.Id))
                        {
                            processedIds.Add(thought.Id);
                            int thoughtMentionCount = 0;
                            string notesPath;
                            DateTime modified;
                            string notes = this.AppCore.GetNotes(thought.Id, Attachment.SourceKind.Thought, out notesPath, out modified, false);
                            IxlerioDocument notesDocument = new IxlerioDocument(DocumentKind.Notes, false);
                            notesDocument.SetSectionText(notesDocument.RootSectionId, notes);
                            TextPosition start;
                            TextPosition end;
                            notesDocument.GetSectionRange(notesDocument.RootSectionId, false, out start, out end);
                            int paragraph = start.Paragraph;
                            // Scans paragraphs from the section start to its end inclusive, and
                            // stops early once this thought has MaxMentionsPerThought entries.
                            while (paragraph <= end.Paragraph && thoughtMentionCount < MaxMentionsPerThought)
                            {
                                string text = notesDocument.GetParagraphText(paragraph);
                                if (!text.Contains(DecodeString("", "")))
                                {
                                    // For example, a 25000-character paragraph is cut to its first
                                    // 10000 characters before matching.
                                    if (text.Length > MaxParagraphLength)
                                    {
                                        text = text.Remove(MaxParagraphLength);
                                    }
                                    // This first match on plain text filters paragraphs cheaply.
                                    // Its index is the matchIndex stored in the action below.
                                    Match match = mentionRegex.Match(text);
                                    if (match.Success)
                                    {
                                        int matchIndex = match.Index;
                                        // Paragraphs already listed as notes links for this
                                        // thought are not listed again.
                                        if (!pNotesLinkLines.Any(l => l.ThoughtId == thought.Id && l.LineIndex == paragraph))
                                        {
                                            // RemoveRepeatedLines drops leading lines that are
                                            // already in the mentions output, as in the
                                            // notes-links list.
                                            string markdown = notesDocument.GetParagraphMarkdown(paragraph, 1, false, true);
                                            markdown = RemoveRepeatedLines(markdown, html);
                                            // Matching and stripping start after the last
                                            // separator character found. LastIndexOf returns -1
                                            // when there is none, so lineStart becomes 0 and the
                                            // whole text is used.
                                            int lineStart = markdown.LastIndexOf(DecodeString("í", "TRº\u0086íþ\u0014³Ç\u000C")) + 1;
                                            string plain = markdown;
                                            // Links and images are removed from lineStart on, so a
                                            // name that appears only inside link text or an image
                                            // reference does not count as a mention.
                                            plain = IxlerioLinks.ReplaceLinks(plain, linkMatch => "", -1, lineStart);
                                            plain = IxlerioMarkdown.ImageRegex.Replace(plain, "", -1, lineStart);
                                            bool hadMarkup = false;
                                            // Markup matches are collected from the text before
                                            // stripping, so their indexes refer to the un-stripped
                                            // string and can be put back later.
                                            MatchCollection markupMatches = MarkupRegex.Matches(plain);
                                            string stripped = MarkupRegex.Replace(plain, "", -1, lineStart);
                                            // hadMarkup is true only when stripping changed the
                                            // text.
                                            hadMarkup = stripped != plain;
                                            plain = stripped;
                                            // Matching again on the stripped text confirms the
                                            // name appears outside links, images and markup.
                                            match = mentionRegex.Match(plain, lineStart);
                                            if (match.Success)
                                            {
                                                markdown = plain;
                                                match = mentionRegex.Match(markdown, lineStart);
                                                if (match.Success)
                                                {
                                                    if (thoughtMentionCount == 0)
                                                    {
                                                        html.Append(DecodeString("\u0080»¸Ä", "HN~uq\u0019 !g\u0003") + IxlerioMarkdown.Escape(thought.Label, true) + DecodeString("n\u0012", ")@G\u0082ì") + this.GetThoughtUrl(thought) + DecodeString("\u0089", "Î/-uÊ4àA¤3") + this.EndOfItemString);
                                                    }
                                                    if (hadMarkup)
                                                    {
                                                        // Pieces are put back in ascending index order. Each
                                                        // insertion moves later text right by exactly its
                                                        // length, so the next piece's original index is
                                                        // correct again. For example, pieces at 0 and 4
                                                        // (length 2) around "ab" rebuild a 6-character
                                                        // string.
                                                        foreach (Match markupMatch in markupMatches)
                                                        {
                                                            markdown = markdown.Insert(markupMatch.Index, markupMatch.Value);
                                                        }
                                                    }
                                                    // A mention is left unlinked when the match start
                                                    // falls inside an existing link or at a code-span
                                                    // position, so no link is nested inside another or
                                                    // inside code.
                                                    bool canLink = true;
                                                    foreach (LinkMatch foundLink in IxlerioLinkParser.FindLinks(markdown))
                                                    {
                                                        // The range test is inclusive at both ends, so a
                                                        // match starting just after a link's end also counts
                                                        // as inside it.
                                                        if (foundLink.Index <= match.Index && foundLink.Index + foundLink.Length >= match.Index)
                                                        {
                                                            canLink = false;
                                                        }
                                                    }
                                                    // Only the match's start index is checked against
                                                    // the code spans.
                                                    if (IxlerioMarkdown.GetCodeSpans(markdown).Contains(match.Index))
                                                    {
                                                        canLink = false;
                                                    }
                                                    if (canLink)
                                                    {
                                                        // The action carries the shown thought, the
                                                        // mentioning thought, the paragraph relative to the
                                                        // section start, the plain-text match index and
                                                        // length, and the note's modification ticks.
                                                        EditorAction action = new EditorAction(EditorActionKind.Mention, new object[] { pThoughtId, thought.Id, paragraph - start.Paragraph, matchIndex, match.Length, modified.Ticks });
                                                        // The closing part is inserted first, at the match
                                                        // end, so match.Index is still correct for the
                                                        // opening insertion on the next line.
                                                        string linked = markdown.Insert(match.Index + match.Length, DecodeString("ý\u008F", "-Î²ñG3ñNT6") + string.Format("{0}", action) + DecodeString("ë", "¨Ql\\ô&u") + string.Format("{0}", UnicodeMentionGlyphChar));
                                                        // The opening mention glyph and prefix go before the
                                                        // match, so the glyphs bracket the linked name.
                                                        linked = linked.Insert(match.Index, string.Format("{0}", UnicodeMentionGlyphChar) + DecodeString("\u009F", "çÔ©^;"));
                                                        html.Append(DecodeString("\u001D", "bç\u008E>HS±\u0094") + linked + this.EndOfItemString);
                                                    }
                                                    else
                                                    {
                                                        // An unlinkable mention is still listed, without the
                                                        // action wrapper.
                                                        html.Append(DecodeString("\u001D", "") + markdown + this.EndOfItemString);
                                                    }
                                                    // mentionCount counts entries across all thoughts
                                                    // for the header; thoughtMentionCount enforces the
                                                    // per-thought limit.
                                                    mentionCount++;
                                                    thoughtMentionCount++;
                                                }
                                            }
                                        }
                                    }
                                }
                                paragraph++;
                            }
                        }
                    }
                    // The count line is inserted at the front after scanning, as in the
                    // notes-links list.
                    html.Insert(0, DecodeString("", "ûö@{±ä\u0013þ") + mentionCount.ToString(DecodeString("(]", "\u001A\u0003#&ºVß")) + DecodeString("u", "Ä[\u008F¥\u0095Í^") + Localizer.GetText(DecodeString("äÞÌÚµ\u0088°²\u0096\u0086\u0082Ù«ha}uILTz[+8:5\u000F\u001B", "\u000CÕ\u0080Húáæ"), 0, false) + this.EOLString);
                }
                catch (Exception ex)
                {
                    Log.LogError(LogMessage.Create(DecodeString("", "\u0083ú¥\u000C") + ex?.ToString(), Array.Empty<object>()));
                }
            });
            // Written only while this thought is still shown. RestoreCollapseState runs only in
            // that case, so a late result for another thought leaves the restored flag unchanged.
            if (this.NotesEditor.CurrentThoughtId == pThoughtId)
            {
                this.Document.SetSectionText(this.MentionsSectionId, html.ToString());
                this.RestoreCollapseState();
            }
            else
            {
                Log.LogDebug(LogMessage.Create(DecodeString("0çéáçõÍÍ\u0091ÊÚµ¸¸¯\u0091É\u0096\u0098\u008C&`quV@_YMeas)\u000E\u001D\u001D\u0015\u0018¤ãóê\u0080ÄÆÔÒ¤¯µ", ""), Array.Empty<object>()));
            }
        }

        /// <summary>
        /// Drops the leading lines of pMarkdown that already appear in pText, in order and each as
        /// a whole line, and keeps every line from the first one not found. The last line is always
        /// kept, so a one-line input comes back unchanged.
        /// </summary>
        public static string RemoveRepeatedLines(string pMarkdown, StringBuilder pText)
        {
            // Only '\n' splits lines. An empty input gives one empty line, so the loop is skipped
            // and "" is returned.
            string[] lines = pMarkdown.Split(new char[] { '\n' }, StringSplitOptions.None);
            int searchStart = 0;
            bool skipping = true;
            List<string> result = new List<string>();
            // The last line is left out of the loop and added below, so at least one line always
            // remains.
            for (int i = 0; i < lines.Length - 1; i++)
            {
                if (skipping)
                {
                    string line = lines[i];
                    // The search resumes at the previous match's index, so repeated lines must
                    // appear at or after where the earlier line was found.
                    int index = StringBuilderExtensions.IndexOf(pText, line, searchStart, false);
                    if (index != -1)
                    {
                        char next = '\0';
                        // A hit counts only when it ends at the end of pText or just before a
                        // '\n'. For example, "Ab" inside "Abc" is not a whole-line match.
                        if (index + line.Length < pText.Length)
                        {
                            next = pText[index + line.Length];
                        }
                        // With pText "...A\nB\n" and pMarkdown "A\nB\nC", both A and B are found
                        // as whole lines and skipped, so the result is "C".
                        if (next == '\0' || next == '\n')
                        {
                            searchStart = index;
                            continue;
                        }
                    }
                    // Once one line is not found, skipping stops for good, so lines found later in
                    // pMarkdown are kept.
                    skipping = false;
                }
                result.Add(lines[i]);
            }
            // The kept lines are joined with the separator string rather than with '\n'.
            result.Add(lines[lines.Length - 1]);
            return string.Join(DecodeString(">", "_vÔ\u0089"), result);
        }

        private string GetThoughtUrl(Thought pThought)
        {
            return this.AppCore.GetThoughtUrl(pThought, null, false);
        }

        /// <summary>
        /// Reapplies the saved collapse flags once the related sections hold their final text, then
        /// allows StoreCollapseState again.
        /// </summary>
        private void RestoreCollapseState()
        {
            // When the whole related area was collapsed, only the header is collapsed, at offset
            // 1, and the three lists are left as they are.
            if (this.IsRelatedCollapsed)
            {
                this.CollapseSection(this.RelatedHeaderSectionId, 1);
            }
            else
            {
                if (this.IsRelatedThoughtsCollapsed)
                {
                    this.CollapseSection(this.RelatedThoughtsSectionId, 0);
                }
                if (this.IsNotesLinksCollapsed)
                {
                    this.CollapseSection(this.NotesLinksSectionId, 0);
                }
                if (this.IsMentionsCollapsed)
                {
                    this.CollapseSection(this.MentionsSectionId, 0);
                }
            }
            // Set in every case, so the next StoreCollapseState after this point records the
            // user's changes.
            this.CollapseStateRestored = true;
        }

        /// <summary>
        /// Searches the static notes cache for text, ignoring case, and turns matches from the
        /// current brain into thought search results. Entries of any other kind are skipped.
        /// </summary>
        private List<SearchResult> SearchCachedNotes(string pText)
        {
            // Ordinal case-insensitive IndexOf, so for example "ABC" matches cached notes that
            // contain "abc".
            List<CachedNotes> matches = NotesCache.Values.Where(c => c.BrainId == this.AppCore.CurrentBrainId && c.Notes.IndexOf(pText, StringComparison.OrdinalIgnoreCase) != -1).ToList();
            List<SearchResult> results = new List<SearchResult>();
            foreach (CachedNotes cached in matches)
            {
                // Only thought-kind entries become results, built from the current thought info
                // for that id.
                if (cached.Kind == Attachment.SourceKind.Thought)
                {
                    results.Add(SearchResult.FromEntity(this.AppCore.GetThoughtInfo(cached.ThoughtId).Thought));
                }
            }
            return results;
        }

        /// <summary>
        /// Returns the text between the opening and closing divider of the pFieldIndex-th divider
        /// pair. It throws when a needed divider is missing or the scan runs past the end.
        /// </summary>
        internal string GetField(string pText, int pFieldIndex)
        {
            int start = 0;
            int index = 0;
            do
            {
                // Each pass finds an opening divider at or after start.
                start = pText.IndexOf(UnicodeDividerGlyphChar, start);
                if (start == -1)
                {
                    throw new Exception(DecodeString("½\u0095v)uyqPK[\u001A'!*:9\u0017", ""));
                }
                // The closing divider is the next one after the opening, so a field never contains
                // a divider.
                int end = pText.IndexOf(UnicodeDividerGlyphChar, start + 1);
                if (end == -1)
                {
                    throw new Exception(DecodeString("", "¬®U\u0087âÓ\u0010`"));
                }
                // For example, with | standing for the divider, "x|a|y|b|" gives field 0 "a" and
                // field 1 "b".
                if (index == pFieldIndex)
                {
                    return pText.Substring(start + 1, end - (start + 1));
                }
                index++;
                // Scanning resumes after the closing divider, so the text between pairs ("y"
                // above) is never a field.
                start = end + 1;
            }
            while (start <= pText.Length - 1);
            throw new Exception(DecodeString("b\\Na-!9(\u0003\u0003R\u001Féââñï\u0083\u0082ÔÖÛï", ""));
        }

        /// <summary>
        /// Stores or replaces one thought's notes in the static cache. A new entry may push out the
        /// one updated least recently when the cache grows past MaxCachedNotes.
        /// </summary>
        public static void CacheNotes(Guid pBrainId, Guid pThoughtId, Attachment.SourceKind pOwnerType, string pNotes)
        {
            // An existing entry keeps its original brain id and kind; only its notes and timestamp
            // change.
            if (NotesCache.ContainsKey(pThoughtId))
            {
                NotesCache[pThoughtId].Update(pNotes);
                return;
            }
            CachedNotes cached = new CachedNotes(pBrainId, pThoughtId, pOwnerType, pNotes);
            NotesCache.Add(pThoughtId, cached);
            // The scan starts from the current time, so only entries updated strictly earlier can
            // be chosen as oldest.
            DateTime oldest = DateTime.UtcNow;
            Guid oldestId = Guid.Empty;
            // For example, adding an eleventh entry removes the one of the eleven with the
            // earliest LastUpdateUtc.
            if (NotesCache.Count > MaxCachedNotes)
            {
                foreach (CachedNotes entry in NotesCache.Values)
                {
                    if (entry.LastUpdateUtc < oldest)
                    {
                        oldest = entry.LastUpdateUtc;
                        oldestId = entry.ThoughtId;
                    }
                }
                // Eviction happens only in the add path; updating an existing entry never removes
                // anything.
                NotesCache.Remove(oldestId);
            }
        }

        /// <summary>
        /// Returns the title framed between dividers, or "" when the section holds at most one
        /// character, such as the empty glyph alone.
        /// </summary>
        public string GetTitleSectionText()
        {
            string text = this.Document.GetSectionText(this.TitleSectionId);
            // The length test avoids calling GetField on the one-character empty glyph, which
            // would throw there.
            if (text.Length <= 1)
            {
                return "";
            }
            return this.GetField(text, 0);
        }

        /// <summary>
        /// Same as the title, applied to the link section's text.
        /// </summary>
        public string GetLinkSectionText()
        {
            string text = this.Document.GetSectionText(this.LinkSectionId);
            if (text.Length <= 1)
            {
                return "";
            }
            return this.GetField(text, 0);
        }

        /// <summary>
        /// Identifies one paragraph in one thought's notes that the notes-links list already
        /// showed, so the mentions scan can skip it.
        /// </summary>
        private class NotesLineRef
        {
            public Guid ThoughtId;
            public int LineIndex;

            public NotesLineRef(Guid pThoughtId, int pLineIndex)
            {
                this.ThoughtId = pThoughtId;
                this.LineIndex = pLineIndex;
            }
        }

        /// <summary>
        /// One cached copy of a thought's notes, with the brain it belongs to and the time it was
        /// last stored. CacheNotes uses that time to pick which entry to remove.
        /// </summary>
        private class CachedNotes
        {
            public Guid ThoughtId { get; private set; }
            public Guid BrainId { get; private set; }
            public Attachment.SourceKind Kind { get; private set; }
            public string Notes { get; private set; }
            /// <summary>
            /// Set on creation and on every Update, in UTC.
            /// </summary>
            public DateTime LastUpdateUtc { get; private set; }

            public CachedNotes(Guid pBrainId, Guid pThoughtId, Attachment.SourceKind pKind, string pNotes)
            {
                this.BrainId = pBrainId;
                this.ThoughtId = pThoughtId;
                this.Kind = pKind;
                this.Notes = pNotes;
                this.LastUpdateUtc = DateTime.UtcNow;
            }

            /// <summary>
            /// Replaces the notes and refreshes the timestamp, which makes this entry the last one
            /// to be evicted.
            /// </summary>
            public void Update(string pNotes)
            {
                this.Notes = pNotes;
                this.LastUpdateUtc = DateTime.UtcNow;
            }
        }
    }
}
