/*
 * Runs one indexing job for a source in up to three stages (collecting attachment children,
 * parsing links, then indexing calendar events) and reports progress and the result through the
 * owning searcher. IndexAsync builds an IndexingState, then either resumes counters and skips
 * stages from the saved Context or clears the source's index. It then drives each Source
 * enumeration with a callback on IndexingState or LinkCollector, returning early once the shared
 * CancellationTokenSource is cancelled. The callbacks share the state's counters and FlushTimer,
 * sending progress at most every 500 ms, and every 60 s they commit and save a checkpoint that a
 * later run can resume from.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Logging.Messages;
using static WelreLio.Model.NumericPrecision;

namespace WelreLio.Crawling.Search
{
    public partial class LuceneSearcher
    {
        private sealed partial class RequestContext
        {
            internal async Task IndexAsync()
            {
                // Stays unset unless the catch below runs, so the finally block can tell a thrown
                // error from a cancelled or otherwise unfinished run.
                string errorText = "";
                try
                {
                    try
                    {
                        var state = new IndexingState();
                        state.Owner = this;
                        var stopwatch = Stopwatch.StartNew();
                        state.FlushTimer = Stopwatch.StartNew();
                        state.StaleTimer = Stopwatch.StartNew();
                        OnItemRemoved?.Invoke(ItemId);
                        state.StartedAt = DateTime.UtcNow;
                        state.LinkCount = 0;
                        state.ProcessedCount = 0;
                        state.FoundCount = 0;
                        state.SkippedCount = 0;
                        bool skipCollecting = false;
                        bool skipPages = false;
                        // Resuming keeps the earlier counters and start time and skips finished
                        // stages. For example, a saved LastPageId with no LastEventId skips
                        // collecting but restarts link parsing from that page. A saved LastEventId
                        // skips both and goes straight to events.
                        if (IsActive)
                        {
                            state.StartedAt = Context.StartedAt;
                            state.LinkCount = Context.LinkCount;
                            state.ProcessedCount = Context.ProcessedCount;
                            state.FoundCount = Context.FoundCount;
                            state.SkippedCount = Context.SkippedCount;
                            skipCollecting = Context.LastPageId != Guid.Empty || Context.LastEventId != Guid.Empty;
                            skipPages = Context.LastEventId != Guid.Empty;
                        }
                        else
                        {
                            // A fresh run drops this source's existing index entries, because
                            // nothing from an earlier attempt is carried over.
                            Owner.ClearIndex(Source.Id);
                        }

                        Owner.clientLogic.SetState(Source.Id, 0);
                        var cancellation = new CancellationTokenSource();
                        // TryAdd leaves any entry already stored for this source id in place, so
                        // the token registered here only takes effect when no other job holds that
                        // slot.
                        Owner.cancellations.TryAdd(Source.Id, cancellation);

                        if (!skipCollecting)
                        {
                            var collector = new LinkCollector();
                            collector.JobState = state;
                            collector.ChildrenByParent = new Dictionary<Guid, List<Guid>>();
                            collector.ResultCount = 0;
                            // Each attachment is fetched and any children are recorded in
                            // ChildrenByParent before the second pass over attachments runs.
                            Source.ForEachAttachment(collector.OnPageCollected, cancellation);
                            if (cancellation.IsCancellationRequested)
                                return;
                            LogMessages.Info(MessageFormatter.Format(Decrypt("", "]Ñ\u0017ù\u0080\u00014õREAqIY") + Source.Id + Decrypt("b\u007F!\u0002\0[", "\u0003±¶ì\u00AD\u0018tf7") + collector.ResultCount + Decrypt("C\u001E\u0010\u001F\u000C¦äú»ÀÛÑÞÐå", "") + Source.Id + Decrypt("Ò\u008Dn(fxyAS\u001C", "\u0089¹1~")), 2461);

                            Source.ForEachAttachmentFrom(Context.ResumeFrom, collector.RunPass, cancellation);
                            if (cancellation.IsCancellationRequested)
                                return;
                            LogMessages.Info(MessageFormatter.Format(Decrypt("½\u0095goi8]TL]Ub", "¹ÜG\u0017øä\u009C?") + Source.Id + Decrypt("ÍÞRe{nEAD\u0017W+(6\"\u0008\u0006\u0008V\u001EëæâõÅÓË\u009B\u009C\u0082®µ½»Æ", "\u0093+Ìl^D!") + collector.JobState.LinkCount + Decrypt("", "") + Source.Id + Decrypt("", "\"=\u001Aàb°ÌÙT¾µSc")), 2497);
                        }

                        if (!skipPages)
                        {
                            // Starts from Context.LastPageId, which is only meaningful when
                            // resuming, and each parsed page updates the shared counters and may
                            // write a checkpoint.
                            Source.ForEachLink(Context.LastPageId, state.OnPageParsed, cancellation);
                            if (cancellation.IsCancellationRequested)
                                return;
                            LogMessages.Info(MessageFormatter.Format(Decrypt("", "R¾÷Iñ\u0001IÄçåòü\u009A\u0004\u0085`/") + Source.Id + Decrypt("30[wKG\u0013S/,*.4\n\u000CR\u001Aïêþùù×Ï\u009F\u0098þ¢©±¿Â", "") + state.ProcessedCount + Decrypt("Ühb|rS\u0007G[\u001C!8011F", "¨i]\u008Dñ\u009D´+·×©!×") + Source.Id + Decrypt("", "Pæ\u0004\")")), 2536);
                        }

                        // This stage always runs, starting from Context.LastEventId. It is the
                        // only stage a run resumed from an event checkpoint still performs.
                        Source.ForEachEvent(Context.LastEventId, state.OnLinkDiscovered, cancellation);
                        if (cancellation.IsCancellationRequested)
                            return;
                        LogMessages.Info(MessageFormatter.Format(Decrypt("", "ààË\u008CÕ³") + Source.Id + Decrypt("íþ\u00A0\u009A\u0096\u0094v)yyz@TZT&h,90\u0014\u0007\u0017\rå©®ÔøÇÏÕ\u0098", "àÐ5ðÆãú") + state.SkippedCount + Decrypt("", "") + Source.Id + Decrypt("", "·³L6´\u009F")), 2570);

                        // These steps run only after all stages finish without cancellation. They
                        // commit, set state 14 (which the finally block checks), record StartedAt
                        // as the last-indexed time and clear the checkpoint so the next run starts
                        // fresh.
                        Owner.Commit();
                        Owner.clientLogic.SetState(Source.Id, 14);
                        Owner.clientLogic.SetLastIndexed(Source.Id, Source.Settings.Key, state.StartedAt);
                        Owner.clientLogic.SetCheckpoint(Source.Id, Source.Settings.Key, (string)null);
                        OnResized?.Invoke(ItemId, state.LinkCount, state.ProcessedCount, state.FoundCount);
                        // Counts this finished job on the owning searcher.
                        Owner.PendingCount++;
                        LogMessages.Warning(MessageFormatter.Format(Source.Id + Decrypt("8)Re\u007FLB\u0013s/,*.4\n\u000CR\u001Aïêþùù×ÏÕ\u0098Ö¨í", "Ï\u0092.q") + stopwatch.ElapsedMilliseconds + Decrypt("\u0099\u00AD´à", "Þ9«õk¾3À'4ö\u0082¶\u0010ì")), 2590);
                    }
                    catch (Exception ex)
                    {
                        // Errors are kept rather than rethrown: the message goes into
                        // Owner.Warnings and the critical log, and errorText carries it to the
                        // finally block.
                        errorText = Decrypt("ØÖÙÝËà°¦¼°\u0086Ê\u0098\u0096dbv|rD\nSJ^/#ty", "á«{\u0094·!\u000B\u0007") + Source.Id + Decrypt("tsD.\n\u001Aå÷úüóÍ\u0090\u0091", "\u0011gõçt\u0086\u001Eé+bÏa³§") + ex.Message;
                        Owner.Warnings.Add(errorText);
                        LogMessages.Critical(MessageFormatter.Format(Decrypt("^P[_E\u001E2$:6\u0004H\u0006\u0018\u0019áóû÷Ç\u0087ÌÇÝª¤ñú", "W@\u0092ðpìEð#Ä\u0001O'\u0019") + Source.Id + Decrypt("X¯¨ÊîþÁÛÆÐ¯©ôõ", "") + ex), 2595);
                    }
                }
                finally
                {
                    // Runs on every exit path (success, cancellation or error) before the state
                    // check below.
                    await Owner.CancelIndexing(Source.Id);
                    // Any state other than 14 means the job did not complete. OnRenamed is raised
                    // only for items present in parentIds, using the caught error text or a fixed
                    // message when no exception occurred.
                    if (Owner.clientLogic.GetState(Source.Id) != 14 && Owner.parentIds.Values.Contains(ItemId))
                    {
                        OnRenamed?.Invoke(ItemId, !string.IsNullOrEmpty(errorText) ? errorText : Decrypt("±\u0099Þc\u007FftP\t_T]0>6>A\u0007\u001DV\u0014êï÷áÉÉÉ\u0095Ë¢¹ñ»¾\u0088\u008E\u0091\u0097oou8~HI\u0014R,-5/~\u0008\r\nZïçû¶ÿÁ\u008BÑÖ\u00AD·¢°¨\u0086Ä", "q oï¾\u001EG"));
                    }
                    // Clears the busy flag last, after cancellation and notifications.
                    Source.SetBusy(false);
                }
            }
        }

        /// <summary>
        /// Per-job counters, timers and checkpoint data, shared by reference between IndexAsync and
        /// the enumeration callbacks so every stage adds to the same totals.
        /// </summary>
        private sealed class IndexingState
        {
            public Stopwatch FlushTimer;
            public int FoundCount;
            public int SkippedCount;
            public int LinkCount;
            public int ProcessedCount;
            public Stopwatch StaleTimer;
            public DateTime StartedAt;
            public RequestContext Owner;
            public Action OnCompleted;
            public Action OnCancelled;

            internal void FlushProgress()
            {
                // Throttles progress to at most one report per 500 ms of FlushTimer.
                // ReportProgress receives the timer by reference.
                if (FlushTimer.ElapsedMilliseconds > 500L)
                {
                    Owner.Owner.ReportProgress(Owner.Source.Id, Owner.OnMoved, Owner.ItemId, LinkCount, ProcessedCount, FoundCount, ref FlushTimer);
                }
            }

            internal void OnPageParsed(LinkSource page)
            {
                // FoundCount and SkippedCount are passed by reference, so IndexAttachments adds to
                // the job totals directly. FlushTimerElapsed lets it send progress during long
                // work on a single page.
                Owner.Owner.IndexAttachments(Owner.Source, page, null, ref FoundCount, ref SkippedCount, false, FlushTimerElapsed);
                ProcessedCount++;
                if (FlushTimer.ElapsedMilliseconds > 500L)
                {
                    Owner.Owner.ReportProgress(Owner.Source.Id, Owner.OnMoved, Owner.ItemId, LinkCount, ProcessedCount, FoundCount, ref FlushTimer);
                }
                // Every 60 s of StaleTimer, commits the index and serializes Context with this
                // page's id and the current counters, so a restart resumes near this page instead
                // of from the beginning.
                if (StaleTimer.ElapsedMilliseconds > 60000L)
                {
                    Owner.Owner.Commit();
                    Owner.Context.Update(StartedAt, Guid.Empty, LinkCount, ((IdentifiedEntity)page).Id, ProcessedCount, Guid.Empty, SkippedCount, FoundCount);
                    Owner.Owner.clientLogic.SetCheckpoint(Owner.Source.Id, Owner.Source.Settings.Key, Owner.Context.Serialize());
                    StaleTimer.Restart();
                }
            }

            internal void FlushTimerElapsed()
            {
                if (FlushTimer.ElapsedMilliseconds > 500L)
                {
                    Owner.Owner.ReportProgress(Owner.Source.Id, Owner.OnMoved, Owner.ItemId, LinkCount, ProcessedCount, FoundCount, ref FlushTimer);
                }
            }

            internal void OnLinkDiscovered(CalendarEvent calendarEvent)
            {
                // Events with a non-empty SourceId are ignored here. Only events without one are
                // indexed and counted.
                if (calendarEvent.SourceId.HasValue && calendarEvent.SourceId != Guid.Empty)
                    return;

                Owner.Owner.IndexCalendarEvent(calendarEvent, Owner.Source.Settings.Calendar, "", 0);
                // This stage counts its events in SkippedCount, the total that IndexAsync logs
                // after the event stage.
                SkippedCount++;
                if (FlushTimer.ElapsedMilliseconds > 500L)
                {
                    Owner.Owner.ReportProgress(Owner.Source.Id, Owner.OnMoved, Owner.ItemId, LinkCount, ProcessedCount, FoundCount, ref FlushTimer);
                }
                // Same 60 s checkpoint as in OnPageParsed, but it stores this event's id in place
                // of a page id, so a resume skips straight to the event stage.
                if (StaleTimer.ElapsedMilliseconds > 60000L)
                {
                    Owner.Owner.Commit();
                    Owner.Context.Update(StartedAt, Guid.Empty, LinkCount, Guid.Empty, ProcessedCount, ((IdentifiedEntity)calendarEvent).Id, SkippedCount, FoundCount);
                    Owner.Owner.clientLogic.SetCheckpoint(Owner.Source.Id, Owner.Source.Settings.Key, Owner.Context.Serialize());
                    StaleTimer.Restart();
                }
            }
        }

        private sealed partial class LinkCollector
        {
            /// <summary>
            /// Maps a fetched page id to its children's ids. Only pages with at least one child get
            /// an entry.
            /// </summary>
            public Dictionary<Guid, List<Guid>> ChildrenByParent;
            public int ResultCount;
            public IndexingState JobState;

            internal void OnPageCollected(AttachmentSource page)
            {
                Fetching.FetchResult result = null;
                try
                {
                    // Any exception from the fetch is logged and swallowed, leaving result null so
                    // the page is passed over and collection goes on.
                    result = JobState.Owner.Source.Fetch(((IdentifiedEntity)page).Id, true, true).Data;
                }
                catch (Exception ex)
                {
                    LogMessages.Critical(MessageFormatter.Format(ex.Message), 2442);
                }

                if (result is not null && result.Children.Count > 0)
                {
                    // Dictionary.Add throws on a repeated key, so a page id delivered twice ends
                    // the job through IndexAsync's catch.
                    ChildrenByParent.Add(((IdentifiedEntity)page).Id, result.Children.Select(child => ((IdentifiedEntity)child).Id).ToList());
                    ResultCount++;
                }

                // This stage reports progress only by stamping lastUpdated for the source, then
                // restarts FlushTimer so stamps come at most every 500 ms.
                if (JobState.FlushTimer.ElapsedMilliseconds > 500L)
                {
                    JobState.Owner.Owner.lastUpdated.AddOrUpdate(JobState.Owner.Source.Id, DateTime.UtcNow, (_, _) => DateTime.UtcNow);
                    JobState.FlushTimer.Restart();
                }
            }
        }
    }
}
