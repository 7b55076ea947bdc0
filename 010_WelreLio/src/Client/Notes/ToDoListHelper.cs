/*
 * Builds an editable to-do list from the to-do lines in note markdown and writes edits back to
 * those notes. A status header sits in the document's first section, and each matching thought
 * gets its own section. Each section holds a linked heading, every to-do or done line with its
 * outline context, and after each item a hidden line holding the item's line index in the note.
 * Clicks toggle bullets, text edits are debounced into SaveChanges, and note or thought changes go
 * through CheckForDisplay into UpdateSummary. Every summary write sets isUpdating under updateLock
 * so its own text changes are not saved back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Ixlerio;
using Ixlerio.Model;
using Ixlerio.View;

using SkiaSharp;

using WelreLio.Client.Model.DynamicContent;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Response;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Client.Notes
{
    public class ToDoListHelper
    {
        
        // The regexes used to find notes with to do items.
        private const string ToDoItemRegexPattern = @"^(?>> )*(?>(?>--: )|(?>:-: )|(?>:-- ))?\t*- ";
        private const string DoneItemRegexPattern = @"^(?>> )*(?>(?>--: )|(?>:-: )|(?>:-- ))?\t*\+ ";
        private readonly Regex ToDoItemRegex = new Regex(ToDoItemRegexPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
        private readonly Regex DoneItemRegex = new Regex(DoneItemRegexPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);

        /// <summary>
        /// Filters thoughts whose notes match the to-do pattern. Its LastMatches list gives both
        /// membership and display order for sections.
        /// </summary>
        public Query todoQuery;
        ReportSortOrder sortOrder;

        /// <summary>
        /// Clicks with an X below this value are ignored by the pointer handler.
        /// </summary>
        public const int LeftMargin = 15;
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Client.Notes.ToDoListHelper");

        private IToDoListControl ToDoListControl;
        private bool isUpdating = false;

        private Debouncer<TextChangesSummaryEventArgs> saveDebouncer;
        /// <summary>
        /// Keys are "sectionId:lineNumber" for edits queued but not yet saved; UpdateSummary skips
        /// any section with a key here, so a pending edit is not overwritten.
        /// </summary>
        private HashSet<string> pendingSaveKeys = new HashSet<string>();
        private const int SaveDelay = 500;

        // Debounces repeated calls to UpdateOverallStatus.
        private Debouncer<string> overallStatusDebouncer;
        private const int OverallStatusDelay = 250;
        /// <summary>
        /// Every status request uses this same key and work value; the work string is passed to
        /// UpdateOverallStatus, which ignores it.
        /// </summary>
        private const string OverallStatusKey = "foo";
        private const string OverallStatusWork = "bar";

        /// <summary>
        /// Set to the ids from the background query, then trimmed to the ones not yet checked; a
        /// non-empty list adds the older-items notice to the header.
        /// </summary>
        private List<Guid> olderThoughtIdsNotDisplayed = new List<Guid>();
        private bool isBackgroundUpdateInProgress = false;
        private int MAX_INITIAL_TO_DOS_DISPLYED = 1000;

        private object updateLock = new object();

        public Guid? SelectedType;
        public List<Guid> SelectedTagIds = new List<Guid>();
        /// <summary>
        /// Per section, the UTC time its summary was last written or saved; SaveChanges refuses to
        /// write into a note modified after this time.
        /// </summary>
        private Dictionary<Guid, DateTime> summaryUpdateDateTimes = new Dictionary<Guid, DateTime>();
        /// <summary>
        /// Whether the section currently shows its summary (matches and passes the type, tag and
        /// forgotten filters) rather than only the hidden marker.
        /// </summary>
        private Dictionary<Guid, bool> isVisibleDict = new Dictionary<Guid, bool>();
        /// <summary>
        /// Pending to-do count per displayed section; sections that are hidden or removed count as
        /// zero or are absent.
        /// </summary>
        private Dictionary<Guid, int> toDoCountDict = new Dictionary<Guid, int>();

        /// <summary>
        /// Written alone as the text of a hidden section, and appended to each index line so
        /// GetOriginalLineNum can recognise it.
        /// </summary>
        private readonly string HiddenLine = "\uF403";
        /// <summary>
        /// Placed before and after the editable text of an item so SaveChanges can cut out exactly
        /// what the user typed.
        /// </summary>
        private const char InBoundsToggleCharacter = '\uF400';
        /// <summary>
        /// Put at the end of each generated line before its newline.
        /// </summary>
        private const char LineEndCharacter = '\uF401';

        public ToDoListHelper(IToDoListControl control)
        {
            ToDoListControl = control;
            InitQueryAndOrderEtc();
        }

        /// <summary>
        /// These forward to the control on each access, so they follow whatever view, organizer and
        /// context the control holds at the time.
        /// </summary>
        private IIxlerioWrapperView ixlerioWrapperView { get { return ToDoListControl.IxlerioWrapperView; } }
        public Document Document => ixlerioWrapperView.IxlerioOrganizer.Document;
        private IIxlerioOrganizer IxlerioOrganizer => ixlerioWrapperView.IxlerioOrganizer;
        private BrainContext BrainContext => ToDoListControl.BrainContext;
        private CoreSettings Settings => ToDoListControl.Settings;

        public void InitQueryAndOrderEtc()
        {
            // Debouncers are recreated here, so calling this again discards the old ones along
            // with any work they still hold.
            saveDebouncer = new Debouncer<TextChangesSummaryEventArgs>(SaveDelay, SaveChanges);
            overallStatusDebouncer = new Debouncer<string>(OverallStatusDelay, UpdateOverallStatus);

            Condition condition = new Condition(new Expression(Field.Notes, FieldOperator.ContainsRegEx, ToDoItemRegexPattern));
            // Starts with date-modified order even though sortOrder is then read from settings;
            // the Sort property is changed only in the SortOrder setter.
            todoQuery = new Query(BrainContext, condition, Sort.DateModifiedDescending, ToDoItemRegexPattern);
            sortOrder = Settings.TodoSortOrder;
        }

        public ReportSortOrder SortOrder
        {
            get
            {
                return sortOrder;
            }

            set
            {
                // Returning early on an unchanged value avoids pushing the same order to the
                // control and settings again.
                if (sortOrder == value)
                    return;

                sortOrder = value;
                // The control receives the enum's integer value less one.
                ToDoListControl.UpdateSortOrder((int)sortOrder - 1);
                // DescendingBy maps to outline order; any other value falls back to
                // newest-modified first.
                todoQuery.Sort = sortOrder == ReportSortOrder.DescendingBy ? Sort.OutlineDescending : Sort.DateModifiedDescending;
                Settings.TodoSortOrder = sortOrder;
                
            }
        }

        public void EmptyAllSections()
        {
            Document.Clear();
            IxlerioOrganizer.ResetDocumentOutlineStatus();
        }

        public void StartBackgroundUpdate()
        {
            // Runs on the thread pool, so NotesChanged and the document updates it triggers run
            // off the UI thread, serialised only by updateLock.
            Task.Run(() =>
            {
                try
                {
                    Stopwatch sw = new Stopwatch();
                    sw.Start();

                    isBackgroundUpdateInProgress = true;
                    // Setting the flag first and queueing a status update makes the header show
                    // the updating text while the scan runs.
                    overallStatusDebouncer.AddWork(OverallStatusKey, OverallStatusWork);
                    // Fetches up to 10000 thoughts that have notes, newest first; each id is then
                    // checked for to-do lines.
                    ReportResultResponse rrr = BrainContext.GetThoughtsByAttachments(Guid.NewGuid(), AttachmentFilterType.HasNote, "", 0, DateTime.MinValue, DateTime.MaxValue, ReportTimeFilterType.None, 10000, ReportSortOrder.DescendingBy, ReportThoughtAccessType.Password, "");
                    logger.Info(LogMessage.Create($"Thoughts with notes retrieved in {sw.ElapsedMilliseconds}"));
                    if (rrr.IsSuccess())
                    {
                        olderThoughtIdsNotDisplayed = rrr.Thoughts;
                        int count = 0;

                        foreach (Guid id in olderThoughtIdsNotDisplayed)
                        {
                            NotesChanged(id);
                            ++count;
                            // count is incremented before this check, so the note that reaches the
                            // limit is counted as checked. If 40 notes bring the total to 1000,
                            // the loop stops with count 40.
                            if (TotalToDosPending >= MAX_INITIAL_TO_DOS_DISPLYED)
                                break;
                            
                        }

                        // Removes the checked ids from the front, leaving only the unchecked older
                        // ones for the header's notice.
                        olderThoughtIdsNotDisplayed.RemoveRange(0, count);
                        logger.Info(LogMessage.Create($"Checked {count} notes for to dos in {sw.ElapsedMilliseconds}. {olderThoughtIdsNotDisplayed.Count} remaining."));
                    }
                    else
                    {
                        logger.Error(LogMessage.Create("Failed to retrieve thoughts with notes for to do list initialization"));
                    }
                }
                catch (Exception e)
                {
                    logger.Error(LogMessage.Create($"Exception while doing background update of to do list:\n{e}"));
                }
                finally
                {
                    // Cleared in finally so a failed scan does not leave the header stuck in the
                    // updating state.
                    isBackgroundUpdateInProgress = false;
                    overallStatusDebouncer.AddWork(OverallStatusKey, OverallStatusWork);
                }
            });
        }

        public void CollapseAll()
        {
            // Applied to every section id, including the status header section.
            foreach (var id in Document.SectionIds)
                IxlerioOrganizer.CollapseAll(id);
        }

        public void ExpandAll()
        {
            foreach (var id in Document.SectionIds)
                IxlerioOrganizer.ExpandAll(id);
        }

        // Make note checkmarks work.
        public void IxlerioWrapperView_PointerDowned(object sender, PointerEventArgs e)
        {
            // Any click ends note editing first, even one in the margin or on a read-only brain.
            ToDoListControl.StopEditingNotes();

            if (e.X < LeftMargin)
                return;

            TextPosition pos = IxlerioOrganizer.GetTextPositionAtPoint(new SKPoint(e.X, e.Y), false);

            // On a read-only brain the click is passed on as unhandled unless it lands on a link
            // with both text and entity type; bullets are never toggled here.
            if (!BrainContext.CanEditBrain())
            {
                IxlerioOrganizer.GetLinkAt(pos, out string linkText, out string entityType, out TextPosition _);
                if (string.IsNullOrEmpty(linkText) || string.IsNullOrEmpty(entityType))
                {
                    e.Handled = false;
                }
                return;
            }

            int lineNum = pos.LogicalLineNumber;
            string line = Document.GetLogicalLine(lineNum);
            if (line.Length > 0)
            {
                // Clamps the offset so a click past the end of the line is treated as a click on
                // its last character.
                int idx = Math.Min(line.Length - 1, pos.Offset);

                ParagraphType pType;
                string spacesAfterBullet;
                // The returned length runs through the bullet, so the bullet's two characters sit
                // at beforeBullet - 2 and beforeBullet - 1. For "\t- task" with a length of 3,
                // clicks at offsets 1 and 2 toggle it.
                int beforeBullet = MarkdownParseUtilities.GetStartOfLineTagsLength(line, out pType, out spacesAfterBullet);

                if (pType == ParagraphType.ToDoItem || pType == ParagraphType.DoneItem)
                {
                    // Click should be on the "- " or "+ " at the start of the line
                    if (idx == beforeBullet - 2 || idx == beforeBullet - 1)
                    {

                        TextPosition bulletStart = new TextPosition(lineNum, beforeBullet - 2);
                        TextPosition bulletEnd = new TextPosition(lineNum, beforeBullet);

                        string replaceBulletWith = pType == ParagraphType.ToDoItem ? "+ " : "- ";
                        bool isSuccess;
                        // Swaps "- " and "+ " in place; this edit fires Document_OnTextChanged,
                        // which queues the save back to the note.
                        IxlerioOrganizer.InsertTextReplacingRange(replaceBulletWith, bulletStart, bulletEnd, out isSuccess, true);
                        e.Handled = true;
                    }

                }
            }
        }

        // When user changes text in one of the to do sections we have to update the original note to match.
        public void Document_OnTextChanged(object sender, TextChangesSummaryEventArgs e)
        {
            // Ignores text changes made by this class's own summary rewrites.
            if (isUpdating)
                return;

            int lineNum = e.position.LogicalLineNumber;
            Guid id = Document.GetSectionId(lineNum);

            // The first section is the status header and has no note behind it.
            if (id == Document.FirstSectionId)
                return;

            // One key per section and line; the same key is recorded as pending until SaveChanges
            // removes it.
            string pendingKey = id.ToString() + ':' + lineNum.ToString();
            saveDebouncer.AddWork(pendingKey, e);
            pendingSaveKeys.Add(pendingKey);
        }

        private void SaveChanges(TextChangesSummaryEventArgs e)
        {
            // The line after the modified line holds the index of the modified line in the real note.
            int modifiedLineNum = e.position.LogicalLineNumber;
            Guid id = Document.GetSectionId(modifiedLineNum);
            // Read before the note is touched, from the hidden index line that follows the edited
            // line.
            int idx = GetOriginalLineNum(modifiedLineNum);

            string pendingKey = id.ToString() + ':' + modifiedLineNum.ToString();
            pendingSaveKeys.Remove(pendingKey);

            // Uses the section's last summary time as the cutoff, so the edit is written only if
            // the note has not changed since the summary was built.
            bool lineWasUpdated = UpdateLineInNote(id, Core.Model.Attachment.SourceKind.Thought, idx, summaryUpdateDateTimes[id], (line) =>
            {
                string inBoundsModifiedLine = Document.GetLogicalLine(modifiedLineNum);
                int firstCommandCharIndex = inBoundsModifiedLine.IndexOf(InBoundsToggleCharacter);
                if (firstCommandCharIndex == -1)
                    throw new Exception("InBoundsSectionToggleCharacter missing at start");

                // Moves past the opening toggle so the command text and the search for the closing
                // toggle start after it.
                firstCommandCharIndex = firstCommandCharIndex + 1;
                int lastCommandCharIndex = inBoundsModifiedLine.IndexOf(InBoundsToggleCharacter, firstCommandCharIndex);
                if (lastCommandCharIndex == -1)
                    throw new Exception("InBoundsSectionToggleCharacter missing at end");

                string commandText = inBoundsModifiedLine.Substring(firstCommandCharIndex, lastCommandCharIndex - firstCommandCharIndex);
                // Takes the two characters just before the opening toggle as the new bullet. For
                // "- " + toggle + "Buy milk" + toggle, the first toggle is at 2, so this reads
                // offsets 0 and 1, giving "- ", and the command text is "Buy milk".
                string newChars = inBoundsModifiedLine.Substring(firstCommandCharIndex - 3, 2);
                // Keeps the note's own prefix up to its bullet, such as quote markers or tabs. For
                // a tag length of 3, one leading character is kept and the new bullet and text
                // follow it.
                int charsBeforeCommandText = MarkdownParseUtilities.GetStartOfLineTagsLength(line, out _, out _) - 2;
                string orig = "";
                if (charsBeforeCommandText > 0)
                    orig = line.Substring(0, charsBeforeCommandText);
                
                return orig + newChars + commandText;
            });
            
            if (lineWasUpdated)
            {
                // Moves the cutoff forward so later edits of the same section are checked against
                // this save.
                summaryUpdateDateTimes[id] = DateTime.UtcNow;
            }
            else
            {
                logger.Warn(LogMessage.Create("The note was modified after the to do item was updated - updating summary, changes made in to do will be lost."));
                // Rebuilds the section from the note, discarding the edit the user made in the
                // list.
                NotesChanged(id);
            }
        }

        private bool UpdateLineInNote(Guid sourceId, Core.Model.Attachment.SourceKind sourceType, int lineNum, DateTime failIfModifiedAfter, Func<string, string> getModifiedLine)
        {
            // The returned modification time is compared with the cutoff before anything is
            // changed.
            string markdown = BrainContext.GetMarkdownForNotes(sourceId, sourceType, out _, out DateTime originalModDateTime, false);

            if (originalModDateTime > failIfModifiedAfter)
                return false;

            // Only the line at lineNum is replaced; the other lines are rejoined with '\n'
            // unchanged, and the note is saved as plain text.
            string[] lines = markdown.Split('\n');
            lines[lineNum] = getModifiedLine(lines[lineNum]);
            markdown = string.Join("\n", lines);
            BrainContext.SaveNotes(sourceId, sourceType, markdown, false, NoteType.PlainText);

            return true;
        }

        /// <summary>
        /// The line after a to do item holds the index of the original line in the note, followed by the hidden line character.
        /// Returns -1 if that line is missing.
        /// </summary>
        private int GetOriginalLineNum(int modifiedLine)
        {
            string line = Document.GetLogicalLine(modifiedLine + 1);
            if (!line.EndsWith(HiddenLine))
                return -1;

            // HiddenLine is one character, so removing the last character leaves only the number
            // to parse.
            line = line.Remove(line.Length - 1);
            int val = -1;
            int.TryParse(line, out val);
            return val;
        }

        public void NotesChanged(Guid sourceId)
        {
            // Notes changes re-run the query for this item; plain thought changes keep the current
            // match state and only refresh the section.
            CheckForDisplay(sourceId, true);
        }

        public void ThoughtModified(Guid sourceId)
        {
            CheckForDisplay(sourceId, false);
        }

        private void CheckForDisplay(Guid sourceId, bool checkNotes)
        {
            var item = BrainContext.GetThoughtOrLink(sourceId);

            // The item could be deleted.
            if (item == null)
            {
                // A deleted item's section is blanked to the hidden marker rather than removed.
                if (Document.ContainsSection(sourceId))
                    RemoveSummary(sourceId);
                return;
            }

            bool containsBefore = todoQuery.LastMatches.Any((a) => a.Id == sourceId);
            // The query's refresh result is taken as whether the item matches now.
            bool containsAfter = checkNotes ? todoQuery.Refresh(item) : containsBefore;

            // Proceed only if the item matched before or matches now
            if (containsBefore || containsAfter)
            {
                Guid? insertAfter = null;
                if (containsAfter)
                {
                    // The section goes directly after the previous match in query order. At index
                    // 0 or when not found, insertAfter stays null and UpdateSummary places it
                    // after the header.
                    var list = todoQuery.LastMatches.Select(s => s.Id).ToList();
                    int idx = list.IndexOf(sourceId);
                    if (idx > 0)
                        insertAfter = list[idx - 1];
                }

                UpdateSummary(item, containsBefore, containsAfter, insertAfter);
            }
        }

        public void SortDocument()
        {
            lock (updateLock)
            {
                isUpdating = true;

                // Snapshots the query order and every section's current text before clearing, so
                // sections are rebuilt from existing text without reloading notes.
                var sources = todoQuery.LastMatches.ToList();
                Dictionary<Guid, string> sectionText = new Dictionary<Guid, string>();

                foreach (var id in Document.SectionIds)
                    sectionText[id] = Document.GetSectionText(id);

                Document.Clear();

                foreach (var m in sources)
                {
                    // Only sections whose ids appear among the query's matches are added back; any
                    // other section text is dropped.
                    if (sectionText.ContainsKey(m.Id))
                    {
                        Document.AddSection(0, m.Id);
                        Document.SetSectionText(m.Id, sectionText[m.Id]);
                    }
                }

                isUpdating = false;
                // Queued after the rebuild so the header section text is written again.
                overallStatusDebouncer.AddWork(OverallStatusKey, OverallStatusWork);
            }
        }

        public void TagTypeFilterChanged()
        {
            ToDoListControl.UpdateTypesAndTagsToggles();
            var sources = todoQuery.LastMatches.ToList();

            for (int i = 0; i < sources.Count; ++i)
            {
                var source = sources[i];
                if (source is Thought)
                {
                    Thought thought = source as Thought;

                    var filterChanged = DoesThoughtPassTypeTagsAndForgottenFilter(thought.Id);
                    // Re-renders only thoughts whose visibility differs from what is shown;
                    // passing true for both flags takes the unchanged-match branch of
                    // UpdateSummary.
                    if (isVisibleDict[thought.Id] != filterChanged)
                    {
                        UpdateSummary(thought, true, true, i > 0 ? sources[i - 1].Id : (Guid?) null);
                    }
                }
            }
        }

        private bool DoesThoughtPassTypeTagsAndForgottenFilter(Guid thtId)
        {
            Thought t = BrainContext.GetThought(thtId).Thought;
            if (t == null)
                return false;
            // Check forgotten filter.
            if (t.ForgottenDateTime.HasValue)
                return false;

            // Check type filter.
            if (SelectedType.HasValue && t.TypeId != SelectedType)
                return false;

            // Check tag filter.
            if (SelectedTagIds.Count > 0)
            {
                var graph = BrainContext.GetThoughtGraph(t.Id, false, true).Data;
                var tagIds = graph.Tags.Select(tag => tag.Id).ToList();
                foreach (var tagId in SelectedTagIds)
                {
                    if (tagIds.Contains(tagId))
                        return true;
                }

                return false;
            }
            return true;
        }

        private void RemoveSummary(Guid srcId)
        {
            lock (updateLock)
            {
                try
                {
                    isUpdating = true;
                    // Keeps the section in the document but blanks it to the hidden marker, and
                    // removes its count so the header total drops.
                    Document.SetSectionText(srcId, HiddenLine);
                    toDoCountDict.Remove(srcId);
                    overallStatusDebouncer.AddWork(OverallStatusKey, OverallStatusWork);
                }
                finally
                {
                    isUpdating = false;
                }
            }
        }

        
        private void UpdateSummary(IAttachmentSource src, bool containsBefore, bool containsAfter, Guid? insertAfter)
        {
            // Prevents the UI from jumping around when the user scrolls a lot then edits a note.
            if (pendingSaveKeys.Any((k) => k.StartsWith(src.Id.ToString() + ':')))
                return;

            lock (updateLock)
            {
                try
                {
                    isUpdating = true;
                    // Sets the cutoff that SaveChanges later compares with the note's modification
                    // time.
                    summaryUpdateDateTimes[src.Id] = DateTime.UtcNow;

                    // A section can match the query and still be hidden by the type, tag or
                    // forgotten filters.
                    bool contains = containsAfter && DoesThoughtPassTypeTagsAndForgottenFilter(src.Id);
                    isVisibleDict[src.Id] = contains;

                    int toDoCount = 0;
                    int doneCount = 0;

                    // Stopped matching: the section is blanked, and its count is set to zero
                    // below.
                    if (containsBefore && !containsAfter)
                    {
                        Document.SetSectionText(src.Id, HiddenLine);
                    }
                    else if (!containsBefore && containsAfter)
                    {
                        // Newly matching: a section is created only if none exists, since earlier
                        // removals leave blank sections behind.
                        if (!Document.ContainsSection(src.Id))
                        {
                            if (insertAfter.HasValue)
                                Document.AddSectionAfter(insertAfter.Value, 0, src.Id);
                            else
                                Document.AddSectionAfter(Document.FirstSectionId, 0, src.Id);
                        }

                        string memText = contains ?
                            GetSummaryForSource(src, out toDoCount, out doneCount) :
                            HiddenLine;

                        Document.SetSectionText(src.Id, memText);

                    }
                    else if (containsBefore && containsAfter)
                    {
                        string newText = contains ?
                            GetSummaryForSource(src, out toDoCount, out doneCount) :
                            HiddenLine;

                        // Rewrites only when the text differs, so an unchanged note does not reset
                        // the displayed section.
                        if (Document.GetSectionText(src.Id) != newText)
                        {
                            Document.SetSectionText(src.Id, newText);
                        }
                    }
                    else
                    {
                        throw new Exception("At least one of containsBefore or containsAfter must be true");
                    }

                    // Hidden or non-matching sections record zero because the counts are set only
                    // by GetSummaryForSource.
                    toDoCountDict[src.Id] = toDoCount;
                    overallStatusDebouncer.AddWork(OverallStatusKey, OverallStatusWork);
                }
                finally
                {
                    isUpdating = false;
                }
            }
        }

        private int TotalToDosPending
        {
            get
            {
                int total = 0;
                // Monitor locks are re-entrant, so this is also safe to read from code already
                // holding updateLock.
                lock (updateLock)
                {
                    foreach (int count in toDoCountDict.Values)
                        total += count;
                }
                return total;
            }
        }
        private void UpdateOverallStatus(string work)
        {
            int totalToDos = TotalToDosPending;
            // Formats the total with group separators, e.g. 1234 as "1,234", and uses the singular
            // text only when the total is exactly 1.
            string summaryText = $"#### {totalToDos.ToString("N0")} {(totalToDos == 1 ? Localization.GetText("ToDoList.ToDoPending") : Localization.GetText("ToDoList.ToDosPending"))}{LineEndCharacter}";
            if (isBackgroundUpdateInProgress)
            {
                summaryText += " " + Localization.GetText("ToDoList.Updating");
                // While the scan runs, an empty total shows "nothing found yet" rather than a
                // no-matches message.
                if (totalToDos == 0)
                    summaryText += "\n" + Localization.GetText("ToDoList.NothingFoundYet") + LineEndCharacter;
            }
            else
            {
                if (totalToDos == 0)
                {
                    // Chooses a message that hints the filters may be hiding items when a type or
                    // tag is selected.
                    if (!SelectedType.HasValue && SelectedTagIds.Count == 0)
                        summaryText += "\n" + Localization.GetText("ToDoList.NoMatches") + LineEndCharacter;
                    else
                        summaryText += "\n" + Localization.GetText("ToDoList.NoMatchesWithFilter") + LineEndCharacter;
                }
                if (olderThoughtIdsNotDisplayed.Count > 0)
                {
                    summaryText += $"\n{Localization.GetText("ToDoList.SomeOlderToDosAreHidden", MAX_INITIAL_TO_DOS_DISPLYED.ToString("N0"))}:(style=\"font-size:70%\"):{LineEndCharacter}";
                }
            }
            Document.SetSectionText(Document.FirstSectionId, summaryText);
        }

        private string GetSummaryForSource(IAttachmentSource src, out int toDoCount, out int doneCount)
        {
            toDoCount = doneCount = 0;
           
            // Thoughts load notes as Thought sources; any other source is read as Notes.
            string markdown = BrainContext.GetMarkdownForNotes(src.Id, src is Thought ? Core.Model.Attachment.SourceKind.Thought : Core.Model.Attachment.SourceKind.Notes, out _, out _, false);

            // Parses the note into a scratch document so lines can be read with their outline
            // context.
            Document doc = new Document(DocumentType.MarkdownWithLineDelimiter, false);
            doc.SetSectionText(doc.FirstSectionId, markdown);

            int count = 0;
            StringBuilder memText = new StringBuilder();
            StringBuilder text = new StringBuilder();

            for (int i = 0; i < doc.LineCount; i++)
            {
                string lineText = doc.GetLogicalLine(i);

                bool isToDoLine = ToDoItemRegex.IsMatch(lineText) && !MarkdownParseUtilities.IsHorizontalRule(lineText);
                // A line matching both patterns counts only as a to-do, and lines that are
                // horizontal rules are never counted.
                bool isDoneLine = !isToDoLine && DoneItemRegex.IsMatch(lineText) && !MarkdownParseUtilities.IsHorizontalRule(lineText);

                if (isToDoLine)
                    ++toDoCount;
                if (isDoneLine)
                    ++doneCount;

                if (isToDoLine || isDoneLine)
                {
                    // The first matching line adds a heading linking to the source; sources that
                    // are not thoughts get an empty link target.
                    if (count == 0)
                    {
                        string brainBelleRen;

                        if (src is Thought)
                            brainBelleRen = BrainContext.MakeBrainBelleRenURL(src as Thought, null, false);
                        else
                            brainBelleRen = "";
                        memText.Append("### [" + MarkdownParseUtilities.EscapeMarkdownCharacters(src.CleanedUpName, true) + "](" + brainBelleRen +")\n");
                        text.Append($"### [{MarkdownParseUtilities.EscapeMarkdownCharacters(src.CleanedUpName, true)}]({brainBelleRen}){LineEndCharacter}\n");
                    }

                    // GetLineInOutlineContext handles the simple task of adding higher levels in the outline winthout the bullets.
                    string lineToAdd = doc.GetLineInOutlineContext(i, 0, false, false);
                    
                    // RemoveRedundantContext removes higher level lines from the to dos based on items that are added to the outline and then filtered.
                    lineToAdd = NotesMetaTextHelper.RemoveRedundantContext(lineToAdd, memText);
                    memText.Append(lineToAdd +"\n");

                    lineToAdd = AddCommandCharactersToLineInContext(lineToAdd);

                    // Text works a little differently, since it's editable in the UI.
                    text.Append($"{lineToAdd}\n");
                    // Writes the hidden index line read back by GetOriginalLineNum.
                    text.Append($"{i - 1}{HiddenLine}\n");

                    ++count;
                }
            }

            // Ends every summary with a hidden line, so a note with no matching lines yields just
            // the marker.
            text.Append($"{HiddenLine}");

            return text.ToString();
        }

        private string AddCommandCharactersToLineInContext(string text)
        {
            // NotesMetaTextHelper always produces lines without a terminating \n, even if the note had one. 
            text = text.Replace("\n", $"{LineEndCharacter}\n");
            string[] textLines = text.Split('\n');

            string inBoundsLine = textLines[textLines.Length - 1];
            int startOfBulletText = MarkdownParseUtilities.GetStartOfLineTagsLength(inBoundsLine, out _, out _);

            // The last line is the to-do item: toggles bracket its text after the bullet tags.
            // "\t- Buy milk" becomes tab, bullet, toggle, "Buy milk", toggle; an item with no text
            // gets two toggles appended.
            if (inBoundsLine.Length > startOfBulletText)
                inBoundsLine = inBoundsLine.Remove(startOfBulletText) + InBoundsToggleCharacter + inBoundsLine.Substring(startOfBulletText) + InBoundsToggleCharacter;
            else
                inBoundsLine = inBoundsLine + InBoundsToggleCharacter + InBoundsToggleCharacter;

            textLines[textLines.Length - 1] = inBoundsLine;

            return String.Join("\n", textLines);
        }

        public List<Guid> GetThoughtGuids()
        {
            // Returns ids of matched thoughts that pass the current filters, in the query's match
            // order.
            return todoQuery.LastMatches.Where(t => t is Thought&& DoesThoughtPassTypeTagsAndForgottenFilter(t.Id)).Select(t => t.Id).ToList();
        }
    }

}
