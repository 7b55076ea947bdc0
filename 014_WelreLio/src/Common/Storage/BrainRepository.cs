/*
 * Answers the repository's filter queries, returning thought ids or calendar events chosen from
 * QueryOf<T>() results. The thought queries mostly keep Normal thoughts and split them by
 * forgotten date, type or repeated name. The attachment filter turns a filter value into a set of
 * attachment types, flags and length limits, then narrows the attachments step by step and returns
 * the ids of the thoughts that own them. The event queries pick events by overlap with a time
 * range, cancellation status and recurrence fields. Each call runs its own query, and the methods
 * share no state beyond QueryOf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common.Models;
using WelreLio.Common.Utilities;

namespace WelreLio.Common.Storage
{
    public sealed partial class BrainRepository : IDisposable
    {
        /// <summary>
        /// Keeps normal, unforgotten thoughts whose id is not in excludedIds.
        /// </summary>
        public HashSet<Guid> GetActiveThoughtIdsExcept(HashSet<Guid> excludedIds)
        {
            return new HashSet<Guid>(
                from thought in QueryOf<Thought>()
                where (thought.Kind == ThoughtKind.Normal) && (thought.ForgottenDateTime == null) && excludedIds.Contains(thought.Id) == false
                select thought.Id);
        }
        public HashSet<Guid> GetUntypedThoughtIds()
        {
            return new HashSet<Guid>(
                from thought in QueryOf<Thought>()
                where (thought.Kind == ThoughtKind.Normal) && (thought.ForgottenDateTime == null) && (thought.TypeId == null)
                select thought.Id);
        }
        /// <summary>
        /// Any type id is allowed, so typed and untyped forgotten thoughts are both returned.
        /// </summary>
        public HashSet<Guid> GetForgottenThoughtIds()
        {
            return new HashSet<Guid>(
                from thought in QueryOf<Thought>()
                where (thought.Kind == ThoughtKind.Normal) && (thought.ForgottenDateTime != null)
                select thought.Id);
        }
        /// <summary>
        /// 获得名称重复的节点
        /// </summary>
        public HashSet<Guid> GetDuplicateNameThoughtIds()
        {
            // Names are grouped after ToLower with no Kind or forgotten check, so "Plan" and
            // "plan" form a group of two and both ids are returned.
            HashSet<string> duplicateNames = new HashSet<string>((from thought in QueryOf<Thought>()
                                                                  group thought by thought.Name.ToLower() into nameGroup
                                                                  where nameGroup.Count() > 1
                                                                  select nameGroup.Key));
            return new HashSet<Guid>(
                from thought in QueryOf<Thought>()
                where (duplicateNames.Contains(thought.Name.ToLower()))
                select thought.Id);
        }
        /// <summary>
        /// 按附件对节点进行过滤
        /// </summary>
        public HashSet<Guid> GetThoughtIdsByAttachmentFilter(AttachmentFilter filter,
            string searchText, int minimumDataLength)
        {
            // Trimmed and lowered once so later matching ignores case; a blank search skips the
            // text step.
            string search = searchText.Trim().ToLower();

            // c is set only by Files and o only by Notes; each chooses one of the notes-file steps
            // below.
            bool c = false;
            bool o = false;

            // A value of -1 switches off the data length check; Notes raises it to at least 1, so
            // 0 becomes 1 and zero-length notes files are dropped.
            int minimumLength = minimumDataLength;

            HashSet<AttachmentType> types =
                new HashSet<AttachmentType>();

            // Only LongPaths sets this, and when it is set the data length check below is skipped.
            int minimumLocationLength = -1;

            // A filter value not matched here leaves types empty, so no attachment matches and an
            // empty set is returned.
            if (filter == AttachmentFilter.Files)
            {
                types.Add(AttachmentType.InternalFile);
                types.Add(AttachmentType.ExternalFile);
                c = true;
            }
            else if (filter == AttachmentFilter.Directories)
            {
                types.Add(AttachmentType.InternalDirectory);
                types.Add(AttachmentType.ExternalDirectory);
                minimumLength = -1;
            }
            else if (filter == AttachmentFilter.WebLinks)
            {
                types.Add(AttachmentType.WebLink);
                minimumLength = -1;
            }
            else if (filter == AttachmentFilter.Notes)
            {
                types.Add(AttachmentType.NotesAsset);
                types.Add(AttachmentType.InternalFile);
                minimumLength = Math.Max(1, minimumLength);
                o = true;
            }
            else if (filter == AttachmentFilter.ExternalFiles)
            {
                types.Add(AttachmentType.ExternalFile);
                minimumLength = -1;
            }
            else if (filter == AttachmentFilter.ExternalDirectories)
            {
                types.Add(AttachmentType.ExternalDirectory);
                minimumLength = -1;
            }
            else if (filter == AttachmentFilter.LongPaths)
            {
                types.Add(AttachmentType.InternalFile);
                types.Add(AttachmentType.ExternalFile);
                types.Add(AttachmentType.SubFile);
                types.Add(AttachmentType.SubDirectory);
                minimumLocationLength = 150;
                minimumLength = -1;
            }

            // Only attachments owned by thoughts are counted, so the SourceId returned later is a
            // thought id.
            IEnumerable<Attachment> s =
                QueryOf<Attachment>().Where(attachment => types.Contains(attachment.Type)
                && attachment.SourceType == Attachment.SourceKind.Thought);
            string notesFileName = FileNameUtils.Sanitize(NotesFileNames.MarkdownText);
            if (c == true)
            {
                // Files drops attachments whose Location equals the sanitized notes file name,
                // compared ignoring case.
                s = s.Except(s.Where(attachment => attachment.Location.Equals(notesFileName, StringComparison.OrdinalIgnoreCase)));
            }
            else if (o == true)
            {
                // Notes drops internal files other than the notes file, leaving notes assets plus
                // notes files.
                s = s.Except(s.Where(attachment => attachment.Location.Equals(notesFileName, StringComparison.OrdinalIgnoreCase) == false
                    && attachment.Type == AttachmentType.InternalFile));
            }
            if (!string.IsNullOrEmpty(search))
            {
                s = s.Where(attachment => attachment.Name.ToLower().Contains(search) ||
                        attachment.Location.ToLower().Contains(search));
            }
            // The location must be strictly longer than 150 characters.
            if (minimumLocationLength != -1)
            {
                s = s.Where(attachment => attachment.Location.Length > minimumLocationLength);
            }
            else if (minimumLength != -1)
            {
                s = s.Where(attachment => attachment.DataLength >= minimumLength);
            }
            // Several matching attachments on one thought give one entry.
            return new HashSet<Guid>(s.Select(attachment => attachment.SourceId));
        }
        /// <summary>
        /// 获取特定时间范围内的事件集
        /// </summary>
        public List<CalendarEvent> GetEventsInRange(DateTime rangeStart, DateTime rangeEnd)
        {
            // The overlap test is inclusive, so an event from 10:00 to 11:00 matches a range
            // starting at 11:00. Cancelled events stay only when they are occurrences. Series
            // masters (no RecurringEventId but non-empty RecurrenceData) are left out, while
            // standalone events have empty RecurrenceData and pass.
            return this.QueryOf<CalendarEvent>().Where(ev => ev.StartDateTime <= rangeEnd
                    && ev.EndDateTime >= rangeStart
                    && (ev.Status != EventStatus.Cancelled || ev.RecurringEventId != null)
                    && (ev.RecurringEventId != null || ev.RecurrenceData == "")).ToList();
        }
        /// <summary>
        /// 按ID获取未取消的事件集
        /// </summary>
        public List<CalendarEvent> GetEventsByIds(IEnumerable<Guid> eventIds)
        {
            // Duplicate ids are removed before the membership test.
            Guid[] distinctIds = eventIds.Distinct().ToArray();
            return this.QueryOf<CalendarEvent>().Where(ev => distinctIds.Contains(ev.Id)
                        && ev.Status != EventStatus.Cancelled).ToList();
        }
        /// <summary>
        /// 获取所有重复事项集
        /// </summary>
        public List<CalendarEvent> GetRecurringEvents()
        {
            // Series masters: they carry recurrence data, have no parent series and are not
            // cancelled.
            return this.QueryOf<CalendarEvent>().Where(ev => ev.RecurrenceData != ""
                    && ev.RecurringEventId == null && ev.Status != EventStatus.Cancelled).ToList();
        }
        /// <summary>
        /// 获取属于某重复事项的事件ID集
        /// </summary>
        public List<Guid> GetOccurrenceIds(Guid recurringEventId)
        {
            // Cancelled occurrences are included as well.
            return QueryOf<CalendarEvent>().Where(ev => ev.RecurringEventId == recurringEventId)
                     .Select(ev => ev.Id).ToList();
        }

        /// <summary>
        /// 通过节点获得其事件集
        /// </summary>
        public IQueryable<CalendarEvent> GetEventsForThought(Guid thoughtId, bool primaryOnly)
        {
            // The query is returned without running it, so it runs each time the caller enumerates
            // it; primaryOnly also drops cancelled events and occurrences.
            IQueryable<CalendarEvent> c =
                QueryOf<CalendarEvent>().Where(ev => ev.SourceId == thoughtId);
            if (primaryOnly)
            {
                c = c.Where(ev => ev.Status != EventStatus.Cancelled
                    && ev.RecurringEventId == null);
            }
            return c;
        }
    }
}
