/*
 * Builds and maintains the generated parts of a notes document that surround the editable content:
 * a title heading, an attachments list or table, and a footer made of a spacer, a heading, mapped
 * links, backlinks and unlinked mentions. The constructor adds these sections to the organizer's
 * Document and keeps their ids. Each Update method turns BrainContext data into markdown for one
 * section, or sets the section to the HiddenLine marker when it is turned off or has nothing to
 * show. UpdateFooter writes the mapped links and then starts a chain: StartSearchForBacklinks
 * feeds its hits to StartSearchForUnlinkedMentions, which ends with RestoreCollapseState. Before
 * writing, each stage checks that the editor still shows the same source, so late results for an
 * earlier source are dropped. A static cache of recently saved notes is merged into the search
 * results, and renames rewrite matching links in other thoughts' notes on a background task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Ixlerio.View;
using Ixlerio.Model;
using Ixlerio;

using WelreLio.Core.Model;
using WelreLio.Core;
using WelreLio.Sys.Logging;
using System.Text.RegularExpressions;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.Response;
using WelreLio.Sys;
using WelreLio.Client.Timeline;
using WelreLio.Client.Plex.Layouts;
using EntityType = WelreLio.Core.Model.Attachment.SourceKind;

namespace WelreLio.Client.Notes
{
    /// <summary>
    /// One instance serves one notes editor and owns the sections it adds to that editor's
    /// document; every public method works through the section ids assigned in the constructor.
    /// </summary>
    public class NotesMetaTextHelper
    {
        BrainContext BrainContext;
        IIxlerioNotesEditor IxlerioNotesEditor;
        /// <summary>
        /// Read through the editor on every access, so the organizer and its Document are whichever
        /// ones the editor holds at that moment.
        /// </summary>
        IIxlerioOrganizer IxlerioOrganizer { get { return IxlerioNotesEditor.IxlerioOrganizer; } }
        Document Document { get { return IxlerioOrganizer.Document; } }

        /// <summary>
        /// Single-character markers placed in the generated section text. OOB ends most generated
        /// lines, and OOBSelectable ends the backlink and mention lines.
        /// </summary>
        readonly string OOB = "" + '\uF401';
        readonly string OOBSelectable = "" + '\uF402';
        /// <summary>
        /// U+2009 thin space, placed between an icon image and its name inside attachment and event
        /// links.
        /// </summary>
        readonly string ThinSpace = "" + (char)0x2009;
        /// <summary>
        /// Placed on both sides of an attachment index, so index 2 is written as DropPosition + "2"
        /// + DropPosition.
        /// </summary>
        readonly string DropPosition = "" + '\uF407';
        /// <summary>
        /// Any meta section that is off or empty gets exactly this one character as its text;
        /// GetTitle treats text this short as having no title.
        /// </summary>
        readonly string HiddenLine = "\uF403"; // MAKE A LOGICAL LINE
        /// <summary>
        /// Placed just inside the heading on both sides of the name, outside the pair of field
        /// delimiters that GetFieldFromLine reads.
        /// </summary>
        readonly string DisableMDToggle = "" + '\uF408';

        /// <summary>
        /// Each scanned line is cut to this many characters before the mention regex runs on it.
        /// </summary>
        private const int MaxLineLengthForMentions = 10000;
        /// <summary>
        /// Scanning of one thought's lines stops once this many mentions have been listed for that
        /// thought.
        /// </summary>
        private const int MaxMentionsPerThought = 10;
        /// <summary>
        /// A calendar attachment with more events than this is cut down to the newest ones by start
        /// time, and a note about the cut is added.
        /// </summary>
        private const int MaxEventsToDisplayInNote = 50;
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Desktop.NotesMetaTextHelper");

        /// <summary>
        /// Cleared by WillUpdateFooter and set again by RestoreCollapseState at the end of the
        /// footer chain. While it is false, SaveMetaCollapseStates does nothing, so a footer that
        /// is being rebuilt cannot overwrite the saved collapse flags.
        /// </summary>
        private bool isCollapseStateRestored;

        /// <summary>
        /// AssignSectionIds runs here, so the editor's organizer must already hold a Document when
        /// the helper is built.
        /// </summary>
        public NotesMetaTextHelper(BrainContext brainContext, IIxlerioNotesEditor ixlerioNotesEditor)
        {
            BrainContext = brainContext;
            IxlerioNotesEditor = ixlerioNotesEditor;
            AssignSectionIds();
        }

        public Guid BrainId { get { return BrainContext.Brain.Id; } }


        /// <summary>
        /// Identifies one backlink hit by the linking thought's id and the logical line in that
        /// thought's notes. The mentions search uses these pairs to skip lines that already appear
        /// as backlinks.
        /// </summary>
        private class LinkInfo
        {
            public Guid Id;
            public int LineNum;

            public LinkInfo(Guid id, int lineNum)
            {
                Id = id;
                LineNum = lineNum;
            }
        }

        /// <summary>
        /// One entry in the recent saved notes cache. SavedTime is reset on every Update and
        /// decides which entry is evicted first.
        /// </summary>
        private class SavedNotesInfo
        {
            public Guid SourceId { get; private set; }
            public Guid BrainId { get; private set; }
            public EntityType SourceType { get; private set; }
            public string NotesContent { get; private set; }
            public DateTime SavedTime { get; private set; }

            public SavedNotesInfo(Guid brainId, Guid sourceId, EntityType sourceType, string notesContent)
            {
                BrainId = brainId;
                SourceId = sourceId;
                SourceType = sourceType;
                NotesContent = notesContent;
                SavedTime = DateTime.UtcNow;
            }

            public void Update(string notesContent)
            {
                NotesContent = notesContent;
                SavedTime = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Cap on cache entries; NotesSaved evicts the entry with the oldest save time once the
        /// count goes over it.
        /// </summary>
        private const int MaxRecentSavedNotes = 10;

        /// <summary>
        /// Static, so all helper instances share it. It is keyed by source id only, and
        /// SearchRecentlySaved filters by brain id when it reads entries.
        /// </summary>
        private static Dictionary<Guid, SavedNotesInfo> recentSavedNotes = new Dictionary<Guid, SavedNotesInfo>();

        /// <summary>
        /// All eight ids are set once by AssignSectionIds and never change afterwards.
        /// </summary>
        public Guid TitleSectionId { get; private set; }
        public Guid AttachmentsSectionId { get; private set; }
        public Guid ContentSectionId { get; private set; }
        public Guid SpacerSectionId { get; private set; }
        public Guid LinksHeaderSectionId { get; private set; }
        public Guid MappedLinksSectionId { get; private set; }
        public Guid BacklinksSectionId { get; private set; }
        public Guid MentionsSectionId { get; private set; }

        /// <summary>
        /// Hides every generated section and leaves the user's content section as it is.
        /// </summary>
        public void HideAllMetaSections()
        {
            Document.SetSectionText(TitleSectionId, HiddenLine);
            Document.SetSectionText(AttachmentsSectionId, HiddenLine);
            Document.SetSectionText(SpacerSectionId, HiddenLine);
            Document.SetSectionText(LinksHeaderSectionId, HiddenLine);
            Document.SetSectionText(MappedLinksSectionId, HiddenLine);
            Document.SetSectionText(BacklinksSectionId, HiddenLine);
            Document.SetSectionText(MentionsSectionId, HiddenLine);
        }

        /// <summary>
        /// Unlike the meta sections, the content section is cleared to an empty string rather than
        /// set to the hidden marker, and the organizer's outline status is then reset.
        /// </summary>
        public void EmptyAllSections()
        {
            HideAllMetaSections();
            Document.SetSectionText(ContentSectionId, "");
            IxlerioOrganizer.ResetDocumentOutlineStatus();
        }

        /// <summary>
        /// The title reuses the document's existing first section, and the other seven are added
        /// one after another, content third and footer sections last. Only the content section is
        /// created with 100 rather than 0.
        /// </summary>
        private void AssignSectionIds()
        {
            TitleSectionId = Document.FirstSectionId;
            AttachmentsSectionId = Document.AddSection(0);
            ContentSectionId = Document.AddSection(100);
            SpacerSectionId = Document.AddSection(0);
            LinksHeaderSectionId = Document.AddSection(0);
            MappedLinksSectionId = Document.AddSection(0);
            BacklinksSectionId = Document.AddSection(0);
            MentionsSectionId = Document.AddSection(0);
            // The four footer sections get the same tint. Below, every section except content is
            // excluded from text recognition and from search, and only title and attachments are
            // made non-collapsible.
            Document.SetSectionTint(LinksHeaderSectionId, 0.08);
            Document.SetSectionTint(MappedLinksSectionId, 0.08);
            Document.SetSectionTint(BacklinksSectionId, 0.08);
            Document.SetSectionTint(MentionsSectionId, 0.08);
            Document.SetSectionShouldRecognizeText(TitleSectionId, false);
            Document.SetSectionShouldRecognizeText(AttachmentsSectionId, false);
            Document.SetSectionShouldRecognizeText(SpacerSectionId, false);
            Document.SetSectionShouldRecognizeText(LinksHeaderSectionId, false);
            Document.SetSectionShouldRecognizeText(BacklinksSectionId, false);
            Document.SetSectionShouldRecognizeText(MappedLinksSectionId, false);
            Document.SetSectionShouldRecognizeText(MentionsSectionId, false);
            Document.SetSectionIsSearchable(TitleSectionId, false);
            Document.SetSectionIsSearchable(AttachmentsSectionId, false);
            Document.SetSectionIsSearchable(SpacerSectionId, false);
            Document.SetSectionIsSearchable(LinksHeaderSectionId, false);
            Document.SetSectionIsSearchable(BacklinksSectionId, false);
            Document.SetSectionIsSearchable(MappedLinksSectionId, false);
            Document.SetSectionIsSearchable(MentionsSectionId, false);
            Document.SetSectionIsCollapsable(TitleSectionId, false);
            Document.SetSectionIsCollapsable(AttachmentsSectionId, false);
        }

        public bool IsLinksHeaderCollapsed { get; private set; }
        public bool IsMappedLinksCollapsed { get; private set; }
        public bool IsBacklinksCollapsed { get; private set; }
        public bool IsMentionsCollapsed { get; private set; }

        /// <summary>
        /// Records the current fold state of the footer sections so RestoreCollapseState can
        /// reapply it after a rebuild. A null result (the section cannot fold) keeps the previously
        /// saved flag.
        /// </summary>
        public void SaveMetaCollapseStates()
        {
            if (!isCollapseStateRestored)
                return;

            // The links header section text begins with OOB and a newline, so its "###" heading is
            // one line below the section's first line, hence the offset of 1.
            var x = IsSectionCollapsed(LinksHeaderSectionId, 1);
            if (x != null) IsLinksHeaderCollapsed = x.Value;

            x = IsSectionCollapsed(MappedLinksSectionId);
            if (x != null) IsMappedLinksCollapsed = x.Value;

            x = IsSectionCollapsed(BacklinksSectionId);
            if (x != null) IsBacklinksCollapsed = x.Value;

            x = IsSectionCollapsed(MentionsSectionId);
            if (x != null) IsMentionsCollapsed = x.Value;
        }

        /// <summary>
        /// Writes the title heading for the given source unless titles are off, in which case the
        /// section is hidden, or unless the user has unsaved edits in it.
        /// </summary>
        public void UpdateTitle(Guid sourceId, EntityType sourceType)
        {
            // Title
            if (!IxlerioNotesEditor.NotesIncludeTitle)
            {
                Document.SetSectionText(TitleSectionId, HiddenLine);
                return;
            }

            // CHeck this before calling GetTitle or GetCleanedUpName - because we
            // don't want to set the section text if these calls overwrite the dirty text.
            if (Document.IsDirty(TitleSectionId))
                return;

            // Compared below with the name currently shown in the title section to decide whether
            // the section must be rewritten.
            string entityName = BrainContext.GetCleanedUpName(sourceId, sourceType);

            // GetTitle reads the text between the first two field delimiters of the section, which
            // is where GetTitleSectionText puts the name.
            string sectionName = GetTitle().Trim();

            // The section is rebuilt when the names differ, when the name is empty, or when the
            // cursor is outside the title. For example, with entity name "Paris", shown name
            // "Paris" and the cursor in the title, nothing is rewritten, so text the user is
            // looking at or editing is left alone.
            if (entityName != sectionName || entityName.Length == 0 || Document.GetSectionId(IxlerioOrganizer.CursorState.SelectionStart) != TitleSectionId)
                Document.SetSectionText(TitleSectionId, GetTitleSectionText(sourceId, sourceType));

            if (sourceType == EntityType.Link) // The entity may have been assigned a new name automatically, so ask brain context for it
                Document.SetPlaceholderText(TitleSectionId, BrainContext.GetLinkPlaceholderName(sourceId));
            else // It's possible that the thought name is blank because it's just been created
                Document.SetPlaceholderText(TitleSectionId, entityName);
        }

        public string GetTitleSectionText(Guid sourceId, EntityType sourceType)
        {
            string iconPath = GetIconPath(sourceId, sourceType);

            string sectionTextIconInline = "";
            string sectionTextIconAbove = "";
            string sectionTextIconBelow = "";

            // A null path (links, or thoughts without a path icon) leaves all three icon strings
            // empty, so only the heading is built.
            if (iconPath != null)
            {
                // Backslashes become slashes and parentheses are percent-encoded so the path
                // cannot close the markdown image's "(...)" early. For example "C:\icons\a(1).png"
                // becomes "C:/icons/a%281%29.png".
                iconPath = iconPath.Replace('\\', '/');
                iconPath = iconPath.Replace("(", "%28");
                iconPath = iconPath.Replace(")", "%29");

                if (IxlerioNotesEditor.NotesShowIcon == NotesShowIcon.Inline)
                {
                    // The image options after '#' differ by placement: inline icons are sized by
                    // text height, while icons above or below are sized by width.
                    sectionTextIconInline = string.Format("![]({0}#$text-height=110p$) ", iconPath);
                }
                else if (IxlerioNotesEditor.NotesShowIcon == NotesShowIcon.Above)
                {
                    sectionTextIconAbove = string.Format("![]({0}#$width=33p$){1}\n", iconPath, OOB);
                }
                else if (IxlerioNotesEditor.NotesShowIcon == NotesShowIcon.Below)
                {
                    sectionTextIconBelow = string.Format("\n![]({0}#$width=33p$)", iconPath);
                }
            }

            string name = BrainContext.GetCleanedUpName(sourceId, sourceType);

            // Parts are joined in order: icon above, "# ", inline icon, toggle, delimiter, name,
            // delimiter, toggle, icon below.
            string text = string.Format("{0}# {1}{2}{3}{4}{5}{6}{7}", sectionTextIconAbove, sectionTextIconInline,
                DisableMDToggle, '\uF400', name, '\uF400', DisableMDToggle, sectionTextIconBelow);
            return text;
        }

        /// <summary>
        /// Runs on a thread-pool task. It finds other thoughts whose notes mention the renamed
        /// source's short guid and rewrites markdown links to it whose text is the old name.
        /// Exceptions are logged as warnings and are not rethrown.
        /// </summary>
        private async Task StartSearchForLinksToRename(Guid sourceId, EntityType sourceType, string oldName, string newName)
        {
            await Task.Run(() =>
            {
                try
                {
                    string query = GuidUtility.ToShortGuid(sourceId);

                    var attachmentSearchResults = BrainContext.AttachmentSearch(query, true).
                        Where(s => s.SearchResultType == SearchResultType.Link && s.SourceId != sourceId).ToList();
                    var recentlySaved = SearchRecentlySaved(query).Where(s => s.SourceId != sourceId).ToList();
                    // Cache hits are added only for sources the search did not already return, so
                    // no note is processed twice.
                    attachmentSearchResults.AddRange(recentlySaved.Where(s => attachmentSearchResults.Any(a => a.SourceId == s.SourceId) == false));

                    var regex = new Regex($@"\[{Regex.Escape(oldName)}\]\((brain:\/\/[^\/]*{Regex.Escape(query)}\/[^\)]*)\)",
                        RegexOptions.IgnoreCase | RegexOptions.Compiled);

                    foreach (var item in attachmentSearchResults)
                    {
                        if (item.Source.SearchableEntityType == WelreLio.Core.Model.EntityType.Thought)
                        {
                            var thought = BrainContext.GetThought(item.SourceId).Thought;

                            var markdown = BrainContext.GetMarkdownForNotes(thought.Id, EntityType.Thought, out string format, out DateTime timestamp, notify: false);
                            var collection = regex.Matches(markdown);

                            if (collection != null && collection.Count > 0)
                            {
                                // Every match is replaced by one rebuilt link: the new name as
                                // text, and a URL made of the short guid and a URL-readable form
                                // of the new name.
                                string url = "brain://" + query + "/" + BrainContext.MakeHumanReadableForUrl(newName);
                                string replacement = "[" + newName + "](" + url + ")";

                                foreach (Match m in collection)
                                {
                                    // String.Replace changes every occurrence of the matched text,
                                    // so duplicate links are handled by their first match.
                                    markdown = markdown.Replace(m.Value, replacement);
                                }

                                // Saved as NoteType.AutoReplace, and only for notes where at least
                                // one link matched.
                                BrainContext.SaveNotes(item.SourceId, EntityType.Thought, markdown, false, NoteType.AutoReplace);
                            }

                        }
                    }

                }
                catch (Exception ex)
                {
                    logger.Warn(LogMessage.Create("Exception in StartSearchForLinksToRename\n{0}", ex));
                }
            });
        }

        /// <summary>
        /// Starts the rewrite without awaiting it, so the call returns at once and the rewrite
        /// finishes in the background.
        /// </summary>
        public void SourceWillBeRenamed(Guid sourceId, EntityType sourceType, string oldName, string newName)
        {
            StartSearchForLinksToRename(sourceId, sourceType, oldName, newName);
        }

        /// <summary>
        /// Only thoughts can have an icon here. The type tree's inheritance is applied to the
        /// thought first, and only a Path image request yields a path; any other request type gives
        /// null.
        /// </summary>
        private string GetIconPath(Guid sourceId, EntityType sourceType)
        {
            if (sourceType != EntityType.Thought) // Links don't have icons
                return null;

            var thought = BrainContext.GetThought(sourceId).Thought;
            BrainContext.BrainGraph.ThoughtTypeTree.ApplyInheritance(thought);
            if (!thought.IconImageRequest.IsEmpty)
            {
                if (thought.IconImageRequest.RequestType == ImageRequestType.Path)
                    return thought.IconImageRequest.Path;
            }

            return null;
        }

        /// <summary>
        /// Sets the attachments section: hidden when turned off or empty, a localized error line
        /// when the fetch fails, otherwise the text built by the private overload.
        /// </summary>
        public void UpdateAttachments(Guid sourceId, EntityType sourceType)
        {
            if (!IxlerioNotesEditor.NotesIncludeAttachments)
            {
                Document.SetSectionText(AttachmentsSectionId, HiddenLine);
                return;
            }

            GenericResponse<List<ResolvedAttachment>> response = BrainContext.GetAttachments(sourceId, sourceType, loadContentForDocumentsIncludedInline: false, getCalendars: true);

            if (!response.IsSuccess())
            {
                logger.Error(WelreLio.Sys.Logging.LogMessage.Create("Error retrieving attachments: " + string.Join(", ", response.Errors)));
                Document.SetSectionText(AttachmentsSectionId, Localization.GetText("NotesEditor.SectionTextError", OOB));
                return;
            }

            if (response.Item.Count == 0)
            {
                Document.SetSectionText(AttachmentsSectionId, HiddenLine);
                return;
            }

            bool isLimitingDisplayedEvents = false;
            // Only the first calendar attachment is checked and trimmed.
            var calendarAttachment = response.Item.FirstOrDefault(i => i.Type == AttachmentType.Calendar);
            if (calendarAttachment != null)
            {
                if (calendarAttachment.CalendarEvents.Count > MaxEventsToDisplayInNote)
                {
                    // Trims the list in place, so the builder sees at most
                    // MaxEventsToDisplayInNote events and adds the count note.
                    LimitCalendarEventsToDisplayInNote(calendarAttachment.CalendarEvents);
                    isLimitingDisplayedEvents = true;
                }
            }

            Document.SetSectionText(AttachmentsSectionId, GetAttachmentsSectionText(sourceId, sourceType, response, isLimitingDisplayedEvents));
        }

        /// <summary>
        /// Same pipeline as UpdateAttachments, but it returns the text instead of setting it, and
        /// gives "" for a failed or empty fetch rather than the hidden marker.
        /// </summary>
        public string GetAttachmentsSectionText(Guid sourceId, EntityType sourceType)
        {
            var response = BrainContext.GetAttachments(sourceId, sourceType, loadContentForDocumentsIncludedInline: false, getCalendars: true);

            if (!response.IsSuccess() || response.Item.Count == 0)
                return "";

            bool isLimitingDisplayedEvents = false;
            var calendarAttachment = response.Item.FirstOrDefault(i => i.Type == AttachmentType.Calendar);
            if (calendarAttachment != null)
            {
                if (calendarAttachment.CalendarEvents.Count > MaxEventsToDisplayInNote)
                {
                    LimitCalendarEventsToDisplayInNote(calendarAttachment.CalendarEvents);
                    isLimitingDisplayedEvents = true;
                }
            }

            return GetAttachmentsSectionText(sourceId, sourceType, response, isLimitingDisplayedEvents);
        }

        /// <summary>
        /// Writes attachments either as a markdown table, one row per item, or as a run of icon
        /// links under the body justification. Calendar events always form their own table, newest
        /// first.
        /// </summary>
        private string GetAttachmentsSectionText(Guid sourceId, EntityType sourceType, WelreLio.Core.Response.GenericResponse<List<ResolvedAttachment>> response, bool isLimitingDisplayedEvents)
        {
            var sectionText = new StringBuilder();

            string justification;
            // The style suffix is appended to each cell or icon so attachments use the editor's
            // attachment font percentage.
            string fontSize = string.Format(":(style=\"font-size:{0}%\"):", IxlerioNotesEditor.NotesAttachmentFontSize);

            if (IxlerioNotesEditor.ShowAttachmentsAsList)
            {
                justification = "";
                if (IxlerioNotesEditor.ShowModificationDateTimeInList)
                    sectionText.Append($"|{Localization.GetText("NotesEditor.AttachmentName")}|--: {Localization.GetText("NotesEditor.AttachmentDateModified")}|--: {Localization.GetText("NotesEditor.AttachmentSize")}" + $"|{OOB}{'\uF403'}");
                else
                    sectionText.Append($"|{Localization.GetText("NotesEditor.AttachmentName")}|--: {Localization.GetText("NotesEditor.AttachmentSize")}" + $"|{OOB}{'\uF403'}");
            }
            else
            {
                justification = MarkdownParseUtilities.GetJustificationTag(IxlerioOrganizer.GetJustification(ParagraphType.Body));
                sectionText.Append(justification + OOB + fontSize);
            }

            // iAttachment counts every item written, calendar events included, and only decides
            // whether a separating space is needed. iColumn counts only non-calendar attachments
            // and numbers the drop positions.
            int iAttachment = 0;
            int iColumn = 0;

            foreach (var attachment in response.Item)
            {
                string iconAddress = GetIconAddress(attachment);

                if (attachment.Type == AttachmentType.Calendar)
                {
                    var events = attachment.CalendarEvents.OrderByDescending(e => e.StartDateTime).ToList();

                    if (!IxlerioNotesEditor.ShowAttachmentsAsList)
                        sectionText.Append($"{'\uF403'}\n{justification}|Event Summary|--: Date/Time|{OOB}{'\uF403'}");

                    if (isLimitingDisplayedEvents)
                    {
                        // The total is fetched separately because the attachment's own list has
                        // already been trimmed. For example, 73 events give the localized message
                        // the numbers 50 and 73.
                        int totalCalEvents = BrainContext.GetCalendarEventsFor(sourceId).CalendarEvents.Count;
                        int calEventsInNote = attachment.CalendarEvents.Count;
                        // The count note is drawn smaller, in a color blended from the normal text
                        // and page colors with factor 0.4.
                        string fs = string.Format(":(style=\"color:{0};font-size:80%\"):",
                            IxlerioOrganizer.IxlerioColors.NormalText.BlendWith(IxlerioOrganizer.IxlerioColors.Page, 0.4));
                        sectionText.Append("\n|" + string.Format(Localization.GetText("NotesEditor.LimitEventsDisplayedInNote"), calEventsInNote, totalCalEvents) + fs + "|" + OOB);
                    }

                    foreach (var ev in events)
                    {
                        string start = Timeline.Timeline.GetEventTimeString(ev.LocalStartDateTime, ev.LocalEndDateTime, ev.IsAllDay, shortYesterdayAndTomorrow: false, alwaysShowYear: true, spaceAroundDash: true);

                        var eventUiLink = new NotesUiLink(NotesUiCommand.CalendarEvent, ev.Id);
                        string image = $"![]({iconAddress}#$text-height=120p$)";
                        // Each event links through a CalendarEvent NotesUiLink. The summary is
                        // escaped so markdown characters in it cannot break the link.
                        string calImage = $"[{image}{ThinSpace}{MarkdownParseUtilities.EscapeMarkdownCharacters(ev.Summary)}]({eventUiLink})";
                        sectionText.Append("\n|" + calImage + fontSize + "|" + start + fontSize + "|" + OOB);
                        iAttachment++;
                    }

                    if (!IxlerioNotesEditor.ShowAttachmentsAsList)
                        sectionText.Append("\n" + justification + OOB + fontSize); // Restore justification
                }
                else
                {
                    var uiLink = new NotesUiLink(NotesUiCommand.Attachment, attachment.Id);
                    string name = MarkdownParseUtilities.EscapeMarkdownCharacters(attachment.Name);

                    string overlay = "";
                    // Web pages and web links get an external-file overlay on their icon.
                    if (attachment.Type == AttachmentType.WebPage || attachment.Type == AttachmentType.WebLink)
                        overlay = ";overlay=external-file";

                    string image = $"![]({iconAddress}#$text-height=120p{overlay}$)";

                    if (IxlerioNotesEditor.ShowAttachmentsAsList)
                    {
                        string anchor = $"[{image}{ThinSpace}{name}]({uiLink})";

                        // A size is shown only for web pages, files and embedded pages. Below, a
                        // modified time only for web pages and files, shown relative to now in
                        // local time.
                        string size = attachment.Attachment.Type == AttachmentType.WebPage || attachment.Attachment.Type == AttachmentType.File || attachment.Attachment.Type == AttachmentType.EmbeddedPage
                            ? IxlerioNotesEditor.GetByteSizeString(attachment.Attachment.DataLength) : "";

                        if (IxlerioNotesEditor.ShowModificationDateTimeInList)
                        {
                            DateTime? modTime = (attachment.Attachment.Type == AttachmentType.WebPage || attachment.Attachment.Type == AttachmentType.File) ?
                                attachment.Attachment.FileModificationDateTime : null;
                            string modString = modTime != null ? CoreUtilities.GetRelativeDateTimeString(modTime.Value.ToLocalTime()) : "";

                            // Each row starts with its drop position index, so with two files the
                            // rows carry 0 and 1, and the closing line carries 2.
                            sectionText.Append($"\n|{DropPosition}{iColumn}{DropPosition}{anchor}{fontSize}|{modString}{fontSize}|{size}{fontSize}|{OOB}");
                        }
                        else
                            sectionText.Append($"\n|{DropPosition}{iColumn}{DropPosition}{anchor}{fontSize}|{size}{fontSize}|{OOB}");
                    }
                    else
                    {
                        // Icon mode trace for two attachments, with D for DropPosition: "D0D" +
                        // icon A + " D1D", then " " + icon B + " D2D". Each drop index sits
                        // between neighbouring icons.
                        if (iColumn == 0) // Add in a drop position at the beginning
                            sectionText.Append($"{DropPosition}{iColumn}{DropPosition}");

                        name = name.Replace(' ', (char)0xA0); // Protect spaces in icon names so we don't get line breaks inside the text
                        string icon = $"[{image}{ThinSpace}{name}]({uiLink})";

                        if (iAttachment > 0)
                            sectionText.Append(" ");
                        sectionText.Append($"{icon} {DropPosition}{iColumn + 1}{DropPosition}");
                    }

                    iAttachment++;
                    iColumn++;
                }
            }

            string ending = "\n" + OOB;
            if (IxlerioNotesEditor.ShowAttachmentsAsList)
                ending = $"\n{DropPosition}{iColumn}{DropPosition}{OOB}";

            // Trim strips leading and trailing whitespace from the built text before the closing
            // line is added. In list mode that closing line carries one more drop position, after
            // the last row.
            var result = sectionText.ToString().Trim() + ending;
            return result;
        }

        /// <summary>
        /// Sorts the events in place by start time, newest first, and removes everything after the
        /// first MaxEventsToDisplayInNote. Callers run it only when the count is over the limit, so
        /// the number removed is positive. For example, 73 events lose the 23 oldest.
        /// </summary>
        private void LimitCalendarEventsToDisplayInNote(List<CalendarEvent> calEvents)
        {
            if (calEvents == null)
                return;

            calEvents.Sort(new Comparison<CalendarEvent>((e1, e2) =>
            {
                if (e1.StartDateTime < e2.StartDateTime) return 1;
                if (e1.StartDateTime > e2.StartDateTime) return -1;
                return 0;
            }));

            int numEventsToRemove = calEvents.Count - MaxEventsToDisplayInNote;
            calEvents.RemoveRange(MaxEventsToDisplayInNote, numEventsToRemove);
        }

        private string GetIconAddress(ResolvedAttachment attachment)
        {
            return IxlerioNotesEditor.GetLocalUrlToIconFile(attachment);
        }

        /// <summary>
        /// Only clears the restored flag, so collapse states are not saved while the footer is
        /// regenerated; RestoreCollapseState sets it again.
        /// </summary>
        public void WillUpdateFooter(Guid sourceId, EntityType sourceType)
        {
            isCollapseStateRestored = false;
        }

        /// <summary>
        /// Used by tests.
        /// </summary>
        public string GetFooter()
        {
            // Joins the four footer sections' current text with newlines. The spacer section is
            // left out.
            return string.Join("\n",
                Document.GetSectionText(LinksHeaderSectionId),
                Document.GetSectionText(MappedLinksSectionId),
                Document.GetSectionText(BacklinksSectionId),
                Document.GetSectionText(MentionsSectionId));
        }

        /// <summary>
        /// Rebuilds the footer. Only thoughts get a graph, so links, failed graph fetches, or all
        /// three footer parts being off hide the whole footer. With runAsync false the backlink and
        /// mention chain is awaited before mapped links are written. With runAsync true, mapped
        /// links are written at once and the chain fills its sections later.
        /// </summary>
        public async Task UpdateFooter(Guid sourceId, EntityType sourceType, bool isRefreshingSameAttachmentSource, bool runAsync)
        {
            ThoughtGraph graph = null;
            ThoughtGraphResponse graphResponse = null;
            if (sourceType == EntityType.Thought)
            {
                graphResponse = BrainContext.GetThoughtGraph(sourceId, IxlerioNotesEditor.ShowSiblings, false);
                if (graphResponse.IsSuccess())
                    graph = graphResponse.Data;
            }

            if (graph == null || (!IxlerioNotesEditor.NotesIncludeMappedLinks && !IxlerioNotesEditor.NotesIncludeBacklinks && !IxlerioNotesEditor.NotesIncludeUnlinkedMentions))
            {
                Document.SetSectionText(SpacerSectionId, HiddenLine);
                Document.SetSectionText(LinksHeaderSectionId, HiddenLine);
                Document.SetSectionText(MappedLinksSectionId, HiddenLine);
                Document.SetSectionText(BacklinksSectionId, HiddenLine);
                Document.SetSectionText(MentionsSectionId, HiddenLine);
                return;
            }

            // The leading OOB and newline put the "###" heading on the second line of the section,
            // which is why the links header is collapsed and queried with an offset of 1.
            string footerHeadingText = OOB + "\n" + "### " + MarkdownParseUtilities.EscapeMarkdownCharacters(GetTitleFromEntity(sourceId, sourceType), false) + (OOB);
            Document.SetSectionText(LinksHeaderSectionId, footerHeadingText);

            if (IxlerioNotesEditor.NotesIncludeMappedLinks)
            {
                // Mapped Links
                var relatedThoughtsText = new StringBuilder();

                // Sorts the graph's lists in place; graph and graphResponse.Data are the same
                // object, so the loops below see the sorted order.
                SortMappedLinksBy(graph.Parents, IxlerioNotesEditor.ThoughtSortMethod);
                SortMappedLinksBy(graph.Children, IxlerioNotesEditor.ThoughtSortMethod);
                SortMappedLinksBy(graph.Siblings, IxlerioNotesEditor.ThoughtSortMethod);
                SortMappedLinksBy(graph.Jumps, IxlerioNotesEditor.ThoughtSortMethod);

                // "N0" formats with group separators for the current culture, so 1234 mapped
                // thoughts read as "1,234" in an English culture.
                int numMappedThoughts = graphResponse.Data.Parents.Count + graphResponse.Data.Jumps.Count +
                    graphResponse.Data.Children.Count + graphResponse.Data.Siblings.Count;
                relatedThoughtsText.Append("#### " + numMappedThoughts.ToString("N0") + " " + Localization.GetText("NotesEditor.MappedLinks") + OOB);

                if (numMappedThoughts != 0)
                {
                    // Parents are listed with an up arrow. Under each parent, siblings reached by
                    // a link from that parent are indented with a right arrow.
                    foreach (Thought parent in graphResponse.Data.Parents)
                    {
                        relatedThoughtsText.Append("\n   ↑  [" + MarkdownParseUtilities.EscapeMarkdownCharacters(parent.CleanedUpName) + "](" + GetThoughtUrl(parent) + ")" + OOB);

                        IEnumerable<Guid> siblingIds = graphResponse.Data.Siblings.Select(s => s.Id);
                        // Counts links from this parent to any sibling. Up to 20 are listed one
                        // per line; more turns into a count on the parent's line, such as " (25
                        // Siblings)" with the localized word.
                        int numSiblings = graphResponse.Data.Links.Count(l => l.ThoughtIdA == parent.Id && siblingIds.Contains(l.ThoughtIdB));
                        if (numSiblings > 0)
                        {
                            if (numSiblings <= 20)
                            {
                                foreach (Thought sibling in graphResponse.Data.Siblings)
                                {
                                    bool hasLink = graphResponse.Data.Links.Any(l => l.ThoughtIdA == parent.Id && l.ThoughtIdB == sibling.Id);
                                    if (hasLink)
                                        relatedThoughtsText.Append("\n\t  → [" + MarkdownParseUtilities.EscapeMarkdownCharacters(sibling.CleanedUpName) + "](" + GetThoughtUrl(sibling) + ")" + OOB);
                                }
                            }
                            else relatedThoughtsText.Append($" ({numSiblings} {Localization.GetText("NotesEditor.Siblings")})");
                        }
                    }

                    // Jumps use a left arrow and children a down arrow. They are written after all
                    // parents with no grouping.
                    foreach (Thought jump in graphResponse.Data.Jumps)
                    {
                        relatedThoughtsText.Append("\n  ← [" + MarkdownParseUtilities.EscapeMarkdownCharacters(jump.CleanedUpName) + "](" + GetThoughtUrl(jump) + ")" + OOB);
                    }

                    foreach (Thought child in graphResponse.Data.Children)
                    {
                        relatedThoughtsText.Append("\n   ↓  [" + MarkdownParseUtilities.EscapeMarkdownCharacters(child.CleanedUpName) + "](" + GetThoughtUrl(child) + ")" + OOB);
                    }
                }

                // Started before the mapped links text is set. In the async path this task is not
                // awaited, so UpdateFooter may return while searches run.
                var listenDelayTask = StartSearchForBacklinks(sourceId, sourceType, graph, runAsync);
                if (!runAsync)
                {
                    await listenDelayTask;
                    Document.SetSectionText(MappedLinksSectionId, relatedThoughtsText.ToString());
                }
                else
                {
                    // When the source changes, old backlinks and mentions are hidden at once so
                    // results for the previous source do not stay visible. When it is the same
                    // source, they stay until new results replace them.
                    if (!isRefreshingSameAttachmentSource)
                    {
                        Document.SetSectionText(BacklinksSectionId, HiddenLine);
                        Document.SetSectionText(MentionsSectionId, HiddenLine);
                    }

                    Document.SetSectionText(MappedLinksSectionId, relatedThoughtsText.ToString());
                }
            }
            else
            {
                // Mapped links are off, but the backlinks and mentions chain still runs the same
                // way.
                var listenDelayTask = StartSearchForBacklinks(sourceId, sourceType, graph, runAsync);
                if (!runAsync)
                {
                    await listenDelayTask;
                }
                else
                {
                    if (!isRefreshingSameAttachmentSource)
                    {
                        Document.SetSectionText(BacklinksSectionId, HiddenLine);
                        Document.SetSectionText(MentionsSectionId, HiddenLine);
                    }
                }

                Document.SetSectionText(MappedLinksSectionId, HiddenLine);
            }

            // Written last, after the other footer sections have been set.
            Document.SetSectionText(SpacerSectionId, OOB + "\n" + OOB);
        }

        /// <summary>
        /// Builds a new sorter each call, from the editor's method, the thought type tree and the
        /// current Plex layout, then applies sortMethod before sorting the list in place.
        /// </summary>
        private void SortMappedLinksBy(List<Thought> thoughts, SortMethod sortMethod)
        {
            var sorter = new ThoughtSorter(IxlerioNotesEditor.ThoughtSortMethod, BrainContext.GetThoughtTypeTree(), BrainContext.Plex.CurrentLayout);
            sorter.SortMethod = sortMethod;
            thoughts.Sort(sorter.GetThoughtSorter());
        }

        /// <summary>
        /// If the section can fold it's lines, get its collapse status
        /// </summary>
        public bool? IsSectionCollapsed(Guid sectionId, int headingLineOffset = 0)
        {
            // Get a range for the content, excluding the title line (heading)
            Document.GetSectionRange(sectionId, includeTitleLineAtStartOfSection: false,
                out TextPosition contentsStart, out TextPosition contentsEnd);

            // A section with a single logical line has nothing to fold, so null is returned.
            if (contentsEnd.LogicalLineNumber == contentsStart.LogicalLineNumber)
                return null;

            // The heading offset moves from the section's first content line to the line that
            // carries the fold, as for the links header.
            int lineNumber = contentsStart.LogicalLineNumber + (headingLineOffset);
            if (!Document.LineCanCollapseOthers(lineNumber))
                return null;

            return IxlerioOrganizer.IsCollapsed(lineNumber);
        }

        /// <summary>
        /// Uses the range that includes the section's first line, unlike IsSectionCollapsed. It
        /// toggles only when the line is not already folded, so repeated calls leave it collapsed.
        /// </summary>
        public void CollapseSection(Guid sectionId, int headingLineOffset = 0)
        {
            // Get a range including the title line, or not.
            Document.GetSectionRange(sectionId, includeTitleLineAtStartOfSection: true,
                out TextPosition start, out TextPosition end);

            int lineNumber = start.LogicalLineNumber + headingLineOffset;
            if (!IxlerioOrganizer.IsCollapsed(lineNumber))
                IxlerioOrganizer.ToggleCollapse(lineNumber);
        }

        /// <summary>
        /// Returns the cleaned-up name - or, if it's an empty link, returns its link placeholder name.
        /// Used to update the meta notes Title on change of notes target.
        /// </summary>
        public string GetTitleFromEntity(Guid sourceId, EntityType sourceType)
        {
            string title = BrainContext.GetCleanedUpName(sourceId, sourceType);
            if (sourceType == EntityType.Link && title.Length == 0)
                title = BrainContext.GetLinkPlaceholderName(sourceId);
            return title;
        }

        /// <summary>
        /// When backlinks are off, the backlinks section is hidden and the mentions search runs
        /// with no backlinks to skip. Otherwise each matching line is listed in outline context
        /// under a bullet naming the linking thought, with a counted heading. Results are dropped
        /// if the editor has moved to another source.
        /// </summary>
        private async Task StartSearchForBacklinks(Guid sourceId, EntityType sourceType, ThoughtGraph graph, bool runAsync)
        {
            if (!IxlerioNotesEditor.NotesIncludeBacklinks)
            {
                if (IxlerioNotesEditor.AttachmentSourceId == sourceId)
                {
                    Document.SetSectionText(BacklinksSectionId, HiddenLine);
                    var listenDelayTask2 = StartSearchForUnlinkedMentions(sourceId, sourceType, graph, new List<LinkInfo>());
                    if (!runAsync)
                        await listenDelayTask2;
                }
                else
                    logger.Info(WelreLio.Sys.Logging.LogMessage.Create("Ignoring results for backlinks - source has changed"));
                return;
            }

            // searchWelreLioGuid keeps its original form for matching lines and for the cache
            // lookup; only the search index query loses its dashes on Mac.
            string searchWelreLioGuid = GuidUtility.ToShortGuid(sourceId);
            string query = searchWelreLioGuid;
            if (IxlerioNotesEditor.IsMac) // search doesn't support dash separators on mac yet
                query = query.Replace("-", "");

            var backlinksText = new StringBuilder();
            var backlinks = new List<LinkInfo>();

            await Task.Run(() =>
            {
                try
                {
                    var attachmentSearchResults = BrainContext.AttachmentSearch(query, true).
                        Where(s => s.SearchResultType == SearchResultType.Link && s.SourceId != sourceId).ToList();
                    var recentlySaved = SearchRecentlySaved(searchWelreLioGuid);
                    attachmentSearchResults.AddRange(recentlySaved.Where(s => attachmentSearchResults.Any(a => a.SourceId == s.SourceId) == false));

                    // Each linking thought is kept once, in first-seen order, and then sorted.
                    var linkedThoughts = new List<Thought>();
                    foreach (var item in attachmentSearchResults)
                    {
                        if (item.Source.SearchableEntityType == WelreLio.Core.Model.EntityType.Thought)
                        {
                            var thought = BrainContext.GetThought(item.SourceId).Thought;
                            if (!linkedThoughts.Contains(thought))
                                linkedThoughts.Add(thought);
                        }
                    }

                    SortMappedLinksBy(linkedThoughts, IxlerioNotesEditor.ThoughtSortMethod);

                    int numBacklinks = 0;
                    foreach (var thought in linkedThoughts)
                    {
                        int numMatchesInNote = 0;

                        var markdown = BrainContext.GetMarkdownForNotes(thought.Id, EntityType.Thought, out string format, out DateTime timestamp, notify: false);

                        // Each linking thought's notes go into a scratch Logseq Document so lines
                        // and their outline context can be read the same way as in the editor.
                        var doc = new Document(DocumentType.Logseq);
                        doc.SetSectionText(doc.FirstSectionId, markdown);
                        for (int i = 0; i < doc.LineCount; i++)
                        {
                            if (doc.GetLogicalLine(i).Contains(searchWelreLioGuid))
                            {
                                // The thought's name bullet is written only before its first
                                // matching line; later matches in the same note follow under it.
                                if (numMatchesInNote == 0)
                                    backlinksText.Append("\n* [" + MarkdownParseUtilities.EscapeMarkdownCharacters(thought.CleanedUpName) + "](" + GetThoughtUrl(thought) + ")" + OOBSelectable);

                                // Gives the matching line with its outline parents as breadcrumbs.
                                // RemoveRedundantContext then drops crumb lines already written
                                // just before, so consecutive hits under one parent do not repeat
                                // it.
                                string lineInOutlineContext = doc.GetLineInOutlineContext(i, mixIndent: 1, showRelativeOutlineDepth: true, skipCrumbsRepeatingPreviousLine: true);
                                lineInOutlineContext = RemoveRedundantContext(lineInOutlineContext, backlinksText);
                                backlinksText.Append("\n" + lineInOutlineContext);

                                // Records the thought id and line so the mentions search can skip
                                // this line.
                                backlinks.Add(new LinkInfo(thought.Id, i));

                                numMatchesInNote++;
                                numBacklinks++;
                            }
                        }
                    }

                    // Inserted at the start after the loop because the count is only known once
                    // every note has been scanned.
                    backlinksText.Insert(0, "#### " + numBacklinks.ToString("N0") + " " + Localization.GetText("NotesEditor.Backlinks") + OOB);
                }
                catch (Exception ex)
                {
                    logger.Error(LogMessage.Create("Exception searching for backlinks: " + ex));
                }
            });

            // Drops the results if the editor switched sources while the search ran; in that case
            // the mentions search is not started either.
            if (IxlerioNotesEditor.AttachmentSourceId == sourceId)
            {
                Document.SetSectionText(BacklinksSectionId, backlinksText.ToString());
                var listenDelayTask2 = StartSearchForUnlinkedMentions(sourceId, sourceType, graph, backlinks);
                if (!runAsync)
                    await listenDelayTask2;
            }
            else
                logger.Info(WelreLio.Sys.Logging.LogMessage.Create("Ignoring results for backlinks - source has changed"));
        }

        /// <summary>
        /// Lists lines in other thoughts' notes that contain the active thought's name, or its
        /// other plural or singular form, as whole words, skipping lines already listed as
        /// backlinks. It then restores the collapse states. Results are dropped if the editor has
        /// moved to another source.
        /// </summary>
        private async Task StartSearchForUnlinkedMentions(Guid sourceId, EntityType sourceType, ThoughtGraph graph, List<LinkInfo> backlinks)
        {
            if (!IxlerioNotesEditor.NotesIncludeUnlinkedMentions)
            {
                if (IxlerioNotesEditor.AttachmentSourceId == sourceId)
                {
                    Document.SetSectionText(MentionsSectionId, HiddenLine);
                    RestoreCollapseState();
                }
                else
                    logger.Info(WelreLio.Sys.Logging.LogMessage.Create("Ignoring results for mentions - source has changed"));
                return;
            }

            var mentionsText = new StringBuilder();

            await Task.Run(() =>
            {
                try
                {
                    int numMentions = 0;

                    string sectionName = graph.ActiveThought.CleanedUpName;
                    var list = new List<string>();
                    list.Add(sectionName);

                    // For a comma-separated name, each part that is not already part of a parent's
                    // name is also searched for. For example "Paris, France" with parent "France"
                    // gives the names "Paris, France" and "Paris".
                    if (IxlerioNotesEditor.ContextSensitiveNames)
                    {
                        var sectionNameComponents = sectionName.Split(',');
                        if (sectionNameComponents.Length > 1)
                        {
                            var existingParentNames = new HashSet<string>();
                            foreach (var parent in graph.Parents)
                            {
                                var components = parent.CleanedUpName.Split(',');
                                foreach (var component in components)
                                    existingParentNames.Add(component.Trim());
                            }

                            foreach (var component in sectionNameComponents)
                            {
                                string s = component.Trim();
                                string f = CoreUtilities.GetOtherPhrasePluralOrSingular(s, out string _);
                                if (!existingParentNames.Contains(s) && !existingParentNames.Contains(f))
                                    list.Add(s);
                            }
                        }
                    }

                    // Builds one case-insensitive alternation of whole-word patterns, with each
                    // name and its other form as separate alternatives, as
                    // "(\bA\b|\bA'\b|\bB\b|\bB'\b)".
                    var regexSB = new StringBuilder();
                    regexSB.Append("(");
                    foreach (var s in list)
                    {
                        string n = s.Trim();
                        string other = CoreUtilities.GetOtherPhrasePluralOrSingular(n, out string _);
                        if (regexSB.Length > 1)
                            regexSB.Append("|");
                        regexSB.Append(@"\b" + Regex.Escape(n) + @"\b|\b" + Regex.Escape(other) + @"\b");
                    }
                    regexSB.Append(")");

                    var regex = new Regex(regexSB.ToString(), RegexOptions.IgnoreCase | RegexOptions.Compiled);

                    var thoughts = new HashSet<Guid>();
                    var orderedThoughts = new List<Thought>();

                    foreach (var entry in list) 
                    {
                        string name = entry.Trim();
                        // Names shorter than two characters are not searched, though they stay in
                        // the regex.
                        if (name.Length < 2)
                            continue;

                        CoreUtilities.GetOtherPhrasePluralOrSingular(name, out string singular);
                        // The search index is queried with the singular form in quotes; the cache
                        // is searched with the unquoted singular.
                        string n = "\"" + singular + "\"";
                        var attachmentSearchResults = BrainContext.AttachmentSearch(n, true).
                            Where(s => s.SearchResultType == SearchResultType.Link && s.SourceId != sourceId).ToList();
                        var recentlySaved = SearchRecentlySaved(singular).Where(s => s.SourceId != sourceId).ToList();
                        attachmentSearchResults.AddRange(recentlySaved.Where(s => attachmentSearchResults.Any(a => a.SourceId == s.SourceId) == false));

                        foreach (var item in attachmentSearchResults)
                        {
                            if (item.Source.SearchableEntityType == WelreLio.Core.Model.EntityType.Thought)
                            {
                                var thought = BrainContext.GetThought(item.SourceId).Thought;
                                if (!orderedThoughts.Contains(thought))
                                    orderedThoughts.Add(thought);
                            }
                        }
                    }

                    SortMappedLinksBy(orderedThoughts, IxlerioNotesEditor.ThoughtSortMethod);

                    foreach (var thought in orderedThoughts)
                    {
                        // The id set makes sure each thought's notes are scanned only once.
                        if (!thoughts.Contains(thought.Id))
                        {
                            thoughts.Add(thought.Id);

                            int numMatchesInNote = 0;

                            var markdown = BrainContext.GetMarkdownForNotes(thought.Id, EntityType.Thought, out string format, out DateTime timestamp, notify: false);

                            var doc = new Document(DocumentType.Logseq);
                            doc.SetSectionText(doc.FirstSectionId, markdown);
                            doc.GetSectionRange(doc.FirstSectionId, false, out TextPosition sectionStart, out TextPosition sectionEnd);
                            // Only the first section of the scratch document is scanned, and the
                            // scan stops after MaxMentionsPerThought hits in this note.
                            for (int i = sectionStart.LogicalLineNumber; i <= sectionEnd.LogicalLineNumber && numMatchesInNote < MaxMentionsPerThought; i++)
                            {
                                string pureText = doc.GetLogicalLine(i);

                                // Ignore very large markdown entries - we can have some large tables in Country notes.
                                if (pureText.Contains("](data:image/")) 
                                    continue;

                                // Don't allow for up to 10kB text runs
                                if (pureText.Length > MaxLineLengthForMentions)
                                    pureText = pureText.Remove(MaxLineLengthForMentions);

                                Match m = regex.Match(pureText);
                                if (m.Success)
                                {
                                    // The match position in the plain line is kept here, because
                                    // the NotesUiLink below must refer to the line in the source
                                    // note, not to the context text.
                                    var index = m.Index;

                                    // Don't match on existing links to the parent thought - it wouldn't be a mention, it would be a backlink.
                                    // Don't match on things that we've matched previously (for code paths where we do both backlinks and mentions (e.g. not showing siblings))
                                    // Don't show come mentions more than once per note
                                    if (backlinks.Any(l => l.Id == thought.Id && l.LineNum == i) == false)
                                    {
                                        string lineInOutlineContext = doc.GetLineInOutlineContext(i, mixIndent: 1, showRelativeOutlineDepth: false, skipCrumbsRepeatingPreviousLine: true);
                                        lineInOutlineContext = RemoveRedundantContext(lineInOutlineContext, mentionsText);

                                        // We need to get the searchstring in the remaining context because the outline depth
                                        // may have changed and we match at the wrong place
                                        int j = lineInOutlineContext.LastIndexOf("\n") + 1;
                                        m = regex.Match(lineInOutlineContext, j);
                                        if (m.Success)
                                        {
                                            if (numMatchesInNote == 0)
                                                mentionsText.Append("\n* [" + MarkdownParseUtilities.EscapeMarkdownCharacters(thought.CleanedUpName) + "](" + GetThoughtUrl(thought) + ")" + OOBSelectable);

                                            // Don't show the match on text that is already highlighted as a link
                                            bool matchIsPartOfALink = true;
                                            // The flag stays true only when no markdown link found
                                            // by LinkRx spans the start of the match; only then is
                                            // the match wrapped in a Mention link.
                                            var linkMatches = MarkdownParseUtilities.LinkRx.Matches(lineInOutlineContext);
                                            foreach (Match lm in linkMatches)
                                            {
                                                if (lm.Index <= m.Index && lm.Index + lm.Length >= m.Index)
                                                    matchIsPartOfALink = false;
                                            }

                                            if (matchIsPartOfALink)
                                            {
                                                // The Mention link carries the source, the
                                                // mentioning thought, the line relative to the
                                                // section start, the position and length of the
                                                // match, and the note's timestamp ticks.
                                                var addToMentionsUiLink = new NotesUiLink(NotesUiCommand.Mention, sourceId, thought.Id, i - sectionStart.LogicalLineNumber, index, m.Length, timestamp.Ticks);
                                                // The closing part is inserted first, at the end of
                                                // the match, so the opening insert at m.Index does
                                                // not move that position.
                                                string xy = lineInOutlineContext.Insert(m.Index + m.Length, $"]({addToMentionsUiLink}){'\uF404'}");
                                                xy = xy.Insert(m.Index, $"{'\uF404'}[");
                                                mentionsText.Append("\n" + xy + OOBSelectable);
                                            }
                                            else
                                            {
                                                mentionsText.Append("\n" + lineInOutlineContext + OOBSelectable);
                                            }

                                            // Counted whether or not the match was wrapped, so
                                            // lines that show no link also count toward the
                                            // per-note limit.
                                            numMentions++;
                                            numMatchesInNote++;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Inserted after scanning, like the backlinks heading, since the total is only
                    // known then.
                    mentionsText.Insert(0, "#### " + numMentions.ToString("N0") + " " + Localization.GetText("NotesEditor.UnlinkedMentions") + OOB);
                }
                catch (Exception ex)
                {
                    logger.Error(LogMessage.Create("Exception searching for mentions: " + ex));
                }
            });

            if (IxlerioNotesEditor.AttachmentSourceId == sourceId)
            {
                Document.SetSectionText(MentionsSectionId, mentionsText.ToString());
                // This is the last stage of the footer chain, so collapse states are restored only
                // after every footer section has its final text.
                RestoreCollapseState();
            }
            else
                logger.Info(WelreLio.Sys.Logging.LogMessage.Create("Ignoring results for mentions - source has changed"));
        }

        /// <summary>
        /// Drops leading context lines of text that already appear in sb. Each is searched from the
        /// previous hit and must be followed by a newline or the end of sb. Dropping stops at the
        /// first line that fails, and the last line is always kept. For example, with sb ending in
        /// "\nA\n  B", the text "A\n  B\n    C" becomes "    C".
        /// </summary>
        public static string RemoveRedundantContext(string text, StringBuilder sb)
        {
            string[] lines = text.Split('\n');
            int start = 0;
            bool keepRemoving = true;
            var builder = new List<string>();
            for (int i = 0; i < lines.Length - 1; i++) // Never remove last line - it's the one containing the target
            {
                if (keepRemoving)
                {
                    string line = lines[i];
                    int x = sb.IndexOf(line, start);
                    if (x != -1)
                    {
                        char next = (char)0;
                        if (sb.Length > x + line.Length)
                            next = sb[x + line.Length];
                        if (next == (char)0 || next == '\n')
                        {
                            start = x;
                            continue;
                        }
                    }
                    keepRemoving = false;
                }
                builder.Add(lines[i]);
            }
            builder.Add(lines[lines.Length - 1]);
            return string.Join("\n", builder);
        }

        private string GetThoughtUrl(Thought tht)
        {
            return BrainContext.MakeBrainBelleRenURL(tht);
        }

        /// <summary>
        /// A collapsed links header folds the whole footer, so the inner sections are handled only
        /// when it is not collapsed. The flag set at the end lets SaveMetaCollapseStates record
        /// states again.
        /// </summary>
        private void RestoreCollapseState()
        {
            if (IsLinksHeaderCollapsed)
            {
                CollapseSection(LinksHeaderSectionId, 1);
            }
            else
            {
                if (IsMappedLinksCollapsed)
                    CollapseSection(MappedLinksSectionId);
                if (IsBacklinksCollapsed)
                    CollapseSection(BacklinksSectionId);
                if (IsMentionsCollapsed)
                    CollapseSection(MentionsSectionId);
            }

            isCollapseStateRestored = true;
        }

        /// <summary>
        /// Returns a search result for each cached thought note in the current brain whose content
        /// contains the query, ignoring case. Cached link notes are skipped.
        /// </summary>
        private List<SearchResult> SearchRecentlySaved(string query)
        {
            var savedNotes = recentSavedNotes.Values.Where(s => s.BrainId == BrainContext.BrainId &&
                s.NotesContent.IndexOf(query, StringComparison.OrdinalIgnoreCase) != -1).ToList();

            var thoughts = new List<SearchResult>();
            foreach (var sa in savedNotes)
            {
                if (sa.SourceType == EntityType.Thought)
                {
                    thoughts.Add(SearchResult.FromSearchableEntity(BrainContext.GetThought(sa.SourceId).Thought));
                }
            }

            return thoughts;
        }

        internal string GetFieldFromLine(string line, int fieldNum)
        {
            int fieldStart = 0;
            int field = 0;
            do
            {
                fieldStart = line.IndexOf('\uF400', fieldStart);
                if (fieldStart == -1)
                    throw new Exception("Not enough fields");
                int fieldEnd = line.IndexOf('\uF400', fieldStart + 1);
                if (fieldEnd == -1)
                    throw new Exception("No end toggles");
                if (field == fieldNum)
                    return line.Substring(fieldStart + 1, fieldEnd - (fieldStart + 1));
                field++;
                fieldStart = fieldEnd + 1;
            }
            while (fieldStart <= line.Length - 1);

            throw new Exception("Not enough fields (end)");
        }

        /// <summary>
        /// Called when notes are saved. An existing entry gets its content and time replaced; a new
        /// entry is added, and if that makes 11 entries, the one with the earliest SavedTime is
        /// removed.
        /// </summary>
        public static void NotesSaved(Guid brainId, Guid sourceId, EntityType sourceType, string notesContent)
        {
            if (recentSavedNotes.ContainsKey(sourceId))
            {
                recentSavedNotes[sourceId].Update(notesContent);
            }
            else
            {
                var info = new SavedNotesInfo(brainId, sourceId, sourceType, notesContent);
                recentSavedNotes.Add(sourceId, info);

                // Remove oldest item
                if (recentSavedNotes.Count > MaxRecentSavedNotes)
                {
                    var oldestDate = DateTime.UtcNow;
                    Guid target = Guid.Empty;
                    foreach (var n in recentSavedNotes.Values)
                    {
                        if (n.SavedTime < oldestDate)
                        {
                            oldestDate = n.SavedTime;
                            target = n.SourceId;
                        }
                    }

                    recentSavedNotes.Remove(target);
                }
            }
        }

        /// <summary>
        /// Text of zero or one character, such as the hidden marker alone, gives "" instead of
        /// being parsed, because GetFieldFromLine would throw without delimiters.
        /// </summary>
        public string GetTitle()
        {
            string line = Document.GetSectionText(TitleSectionId);
            if (line.Length <= 1)
                return "";
            string title = GetFieldFromLine(line, 0);
            return title;
        }
    }
}
