/*
 * Brings a search index up to date for one brain, and runs one step of a longer job that walks
 * through thoughts. UpdateIndexAsync first drops items whose modification ticks are already
 * recorded by HasRecentEntry. It then blocks a brain already present in IndexedIds. Next it
 * re-indexes the changed thoughts, links, attachments and calendar events, removes deleted ids,
 * and commits once at the end. LinkCollector.RunPass indexes one thought against the parents that
 * list it as a child and adds its counts to the shared JobState. It sends progress only when the
 * two timers in that JobState have run long enough.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Diagnostics.Logging;
using WelreLio.Model.NumericPrecision;
using WelreLio.Requests;

namespace WelreLio.Search;

public partial class LuceneSearcher : ISearcher, IDisposable
{
    private sealed partial class LinkCollector
    {
        internal void RunPass(AttachmentSource thought)
        {
            // The query is deferred, so the parent keys are found only when IndexAttachments
            // enumerates them, against ChildrenByParent as it stands at that moment.
            IEnumerable<Guid> parentIds = from pair in ChildrenByParent
                where pair.Value.Contains(thought.Id)
                select pair.Key;
            LuceneSearcher owner = JobState.Owner.Owner;
            SearchRequest request = JobState.Owner.Request;
            Action onCompleted = JobState.OnCompleted;
            // The completion delegate is created on the first pass and stored in JobState, so
            // every later pass reuses the same delegate bound to FlushProgress.
            if (onCompleted == null)
            {
                onCompleted = JobState.OnCompleted = new Action(JobState.FlushProgress);
            }
            // FoundCount and SkippedCount are passed by ref, so they add up across all passes of
            // the job rather than being reset for each thought.
            owner.IndexAttachments(request, thought, parentIds, ref JobState.FoundCount, ref JobState.SkippedCount, false, onCompleted);
            JobState.LinkCount = JobState.LinkCount + 1;
            // Throttles progress reports to one per 500 ms. The timer goes in by ref so
            // ReportProgress can reset it; a pass at 499 ms sends nothing.
            if (JobState.FlushTimer.ElapsedMilliseconds > 500L)
            {
                owner.ReportProgress(request.BrainId, JobState.Owner.OnMoved, JobState.Owner.ItemId, JobState.LinkCount, JobState.ProcessedCount, JobState.FoundCount, ref JobState.FlushTimer);
            }
            // About once a minute: dump the counters, add a snapshot of the job to Context, and
            // send its JSON to the client. The timer is restarted only after all of that, so a
            // pass at 60,001 ms reports and the next report waits another 60 s.
            if (JobState.StaleTimer.ElapsedMilliseconds > 60000L)
            {
                owner.DisplayAllCounters();
                JobState.Owner.Context.AddProcess(JobState.StartedAt, thought.Id, JobState.LinkCount, Guid.Empty, JobState.ProcessedCount, Guid.Empty, JobState.SkippedCount, JobState.FoundCount);
                owner.clientLogic.UpdateProgress(request.BrainId, request.Session.ProcessId, JobState.Owner.Context.ToJson());
                JobState.StaleTimer.Restart();
            }
        }
    }

    /// <summary>
    /// Predicate over the parent-to-children map. It keeps pairs whose child list holds
    /// CurrentThought's id, the same test that RunPass makes inline.
    /// </summary>
    private sealed class ExistingIdFilter
    {
        public AttachmentSource CurrentThought;

        internal bool HasLinkedId(KeyValuePair<Guid, List<Guid>> pair)
        {
            return pair.Value.Contains(CurrentThought.Id);
        }
    }

    /// <summary>
    /// Each stage counts into ProcessedCount and logs per item. Only work that reached the brain
    /// guard ends in CancelIndexing for that brain.
    /// </summary>
    public async Task UpdateIndexAsync(List<IAttachmentSource> attachments, List<Attachment> sourceAttachments, List<CalendarEvent> calendarEvents, List<Guid> removedIds, SearchRequest request)
    {
        // Where plus ToList builds new lists, so the filtering never changes the caller's lists,
        // only these parameters.
        attachments = attachments.Where(delegate(IAttachmentSource source)
        {
            return !this.HasRecentEntry(source.Id, source.ModificationDateTime.Ticks);
        }).ToList<IAttachmentSource>();
        sourceAttachments = sourceAttachments.Where(delegate(Attachment attachment)
        {
            DateTime modificationDateTime = attachment.ModificationDateTime;
            return !this.HasRecentEntry(attachment.Id, modificationDateTime.Ticks);
        }).ToList<Attachment>();
        calendarEvents = calendarEvents.Where(delegate(CalendarEvent calendarEvent)
        {
            DateTime modificationDateTime = calendarEvent.ModificationDateTime;
            return !this.HasRecentEntry(calendarEvent.Id, modificationDateTime.Ticks);
        }).ToList<CalendarEvent>();
        // When nothing is left to do, the method returns before the brain guard, so nothing is
        // committed and CancelIndexing is not called.
        if (attachments.Count == 0 && sourceAttachments.Count == 0 && calendarEvents.Count == 0 && removedIds.Count == 0)
        {
            return;
        }
        // A brain already in IndexedIds is logged as an error and left untouched. Otherwise it is
        // added below, which marks it busy for the rest of this run.
        if (this.IndexedIds.Contains(request.BrainId))
        {
            LuceneSearcher.logger.Error(MessageFormatter.Format(string.Concat(LuceneSearcher.DecodeString("kCG\u001A48+7)\r\u0005\u0015Yïòúñý×ÏÕ\u0098Ú¨¹½¯\u008B\u008C\u0083×\u0097h-viC@^\r\u001E", "Y[\u0013]*±4"), $"{request.BrainId}", LuceneSearcher.DecodeString("8}CNUN1,p>*E\u0005\0ZàäýóüÀÒ\u0092Û¥®\u00A0²ü\u008A\u0084\u0095\u009Dxbj;", "¾b=¹^\u000CÊ:2¥ìãô\u0001")), Array.Empty<object>()), 1424);
            return;
        }
        this.IndexedIds.Add(request.BrainId);
        bool indexed = false;
        using (List<IAttachmentSource>.Enumerator enumerator = attachments.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                IAttachmentSource indexedLink = enumerator.Current;
                int files = 0;
                int filesSur = 0;
                IEnumerable<Guid> attachmentIds = null;
                // Only thoughts look up their child attachment ids. Links, and thoughts whose
                // fetch throws, go on with null ids.
                if (indexedLink.SourceType == Attachment.SourceKind.Thought)
                {
                    ThoughtQuery.FetchResult data = null;
                    try
                    {
                        // A failed fetch is only logged, so one bad thought does not stop the
                        // batch.
                        data = request.GetThoughtData(indexedLink.Id, false, false).Data;
                    }
                    catch (Exception ex)
                    {
                        LuceneSearcher.logger.Log(MessageFormatter.Format(ex.Message, Array.Empty<object>()), 1446);
                    }
                    attachmentIds = (data != null) ? data.Attachments.Select((AttachmentSource child) => child.Id) : null;
                }
                // files and filesSur start at zero for each item. Only files appears in the log
                // line that follows.
                this.IndexAttachments(request, indexedLink, attachmentIds, ref files, ref filesSur, true, null);
                this.ProcessedCount = this.ProcessedCount + 1L;
                indexed = true;
                LuceneSearcher.logger.Info(MessageFormatter.Format(string.Concat(new string[]
                {
                    LuceneSearcher.DecodeString("èÆËÓÅ\u008D¥¦¼\u0087\u0095\u0087\u0081\u0085GcwzKB\\\u0015I3.0,:\u0002M\u0007\u0014÷ûóò¾ÑÄÒÎá¿®¥ý\u008B\u009E\u0086Ùnn/r|PN\u0012P.g,'=\n\u0004Q", ""),
                    $"{request.BrainId}",
                    LuceneSearcher.DecodeString("ª«×÷ÔÎÚÌ\u009Cª®ëø", "`9\u000Bß\u007FR}"),
                    $"{indexedLink.Id}",
                    LuceneSearcher.DecodeString("", ",¥± \u0082\u0016<À¤\"Vê+"),
                    indexedLink.Name,
                    LuceneSearcher.DecodeString("", "#âZeáï"),
                    $"{files}",
                    LuceneSearcher.DecodeString("", "Ða=Ävn\u008E*«röØa")
                }), Array.Empty<object>()), 1459);
            }
        }
        foreach (Attachment source in sourceAttachments)
        {
            IAttachmentSource att;
            // Only link and thought sources are resolved. Any other kind is skipped at once: it is
            // not removed, re-indexed, counted or logged.
            switch (source.SourceType)
            {
                case Attachment.SourceKind.Link:
                    att = request.GetLink(source.SourceId, true).Link;
                    break;
                case Attachment.SourceKind.Thought:
                    att = request.GetThought(source.SourceId).Thought;
                    break;
                default:
                    continue;
            }
            // Falls back to 1 when the owner was not found or is not an AttachmentSource.
            int link_AttachType = (att as AttachmentSource)?.ACType ?? 1;
            // The old entry is removed before indexing again, so the new document replaces it
            // rather than sitting beside it.
            this.RemoveFromIndex(source.Id);
            // A missing owner or a null note both become an empty string here, whereas the
            // calendar branch below passes null.
            this.IndexAttachment(source, request, (att != null) ? (att.Note ?? "") : "", link_AttachType, this.blobStore);
            this.ProcessedCount = this.ProcessedCount + 1L;
            indexed = true;
            LuceneSearcher.logger.Info(MessageFormatter.Format(string.Concat(new string[]
            {
                LuceneSearcher.DecodeString("çÛØ¦²\u0098¶«\u0083\u008A\u0086\u0092wsRpzEFQIb< 3?\u0011\t\u0017Zàüû÷þÌÆ××´çº½½\u0097Ê\u0086\u0099s'a`h\u0003EW\u0018['91{\u000B\u0007P\u0015\u000Cäåýº", "1ÙE^aÈ»\rh"),
                $"{request.BrainId}",
                LuceneSearcher.DecodeString("w@&\u001A\u0001\u001DàâüýñÒ\u008DÝßøé", ""),
                $"{source.Id}",
                LuceneSearcher.DecodeString("Ö Fza}@B\\]Q2m\u001A:\u000F\u000CJW", "\u0019§¹~N"),
                source.Name,
                LuceneSearcher.DecodeString("\r", "\u00ADÄµúµè")
            }), Array.Empty<object>()), 1484);
        }
        foreach (CalendarEvent calendarEvent in calendarEvents)
        {
            // The owner stays null when the event has no SourceId or its source type is neither
            // Link nor Thought. Such events are still indexed.
            IAttachmentSource owner = null;
            if (calendarEvent.SourceId.HasValue)
            {
                if (calendarEvent.SourceType == CalendarEvent.CalendarSourceType.Link)
                {
                    owner = request.GetLink(calendarEvent.SourceId.Value, true).Link;
                }
                else if (calendarEvent.SourceType == CalendarEvent.CalendarSourceType.Thought)
                {
                    owner = request.GetThought(calendarEvent.SourceId.Value).Thought;
                }
            }
            // Unlike attachments, a calendar event falls back to 0 when no AttachmentSource owner
            // is found.
            int acType = (owner as AttachmentSource)?.ACType ?? 0;
            this.RemoveFromIndex(calendarEvent.Id);
            this.IndexCalendarEvent(calendarEvent, request.Session.Calendar, (owner != null) ? owner.Note : null, acType);
            this.ProcessedCount = this.ProcessedCount + 1L;
            indexed = true;
            LuceneSearcher.logger.Info(MessageFormatter.Format(string.Concat(new string[]
            {
                LuceneSearcher.DecodeString("¢\u009C\u009DdpFxiAL@P4>\r=9\0\u0001\u0014\n_óýðúÖÌÔ\u0097Û³©½®Á\u009C\u0087\u0097\u0089%{ri\u0001GZB\u001D+-r=\u0001\u0013\u000BU\u0015íªóêþÏÃ\u0094", "(Óæ\tWÚÛ_ b·\u0008£Ò"),
                $"{request.BrainId}",
                LuceneSearcher.DecodeString("", "èª¸òño\u000BÞ\u009B"),
                $"{calendarEvent.Id}",
                LuceneSearcher.DecodeString("«¬ÖìÄÆÛ\u0096ó¥¦·ãÀÅ", ""),
                calendarEvent.NameForSearch,
                LuceneSearcher.DecodeString("\u0091\u0094", "££ð{")
            }), Array.Empty<object>()), 1508);
        }
        // Removals do not set indexed, so a run with only removed ids reaches CancelIndexing
        // without calling Commit.
        foreach (Guid indexedId in removedIds)
        {
            this.RemoveFromIndex(indexedId);
            LuceneSearcher.logger.Info(MessageFormatter.Format(string.Concat(new string[]
            {
                LuceneSearcher.DecodeString("\u008D¥¶¼\u0098®\u0080\u0081\u0099cy{mYdFP_(/#x-\u0003\0\u001B\rçí°óûÉÉÇß¥èª¸©\u008D\u009F\u008BÙu`nb=SJA\u0019/2:u3\u0005J\u0015\u0019\u000Bã\u00ADýõ\u0082ËÂÖ×«ì", "wÊõ\u008C;l\u0008%"),
                $"{request.BrainId}",
                LuceneSearcher.DecodeString("", "¯NûÀúÑ\u0012û"),
                $"{indexedId}",
                LuceneSearcher.DecodeString("0", "")
            }), Array.Empty<object>()), 1514);
        }
        // A single commit covers every add and remove made above, instead of one commit per item.
        if (indexed)
        {
            this.Commit();
        }
        // Reached on every path that passed the brain guard, including runs that committed
        // nothing.
        await this.CancelIndexing(request.BrainId);
    }
}
