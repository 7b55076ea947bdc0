/*
 * Runs one indexing pass over a brain in three ordered phases (thoughts, then links, then
 * attachments) and saves progress so an interrupted pass can resume. RunAsync drives the phases
 * and owns the lifecycle. It seeds counters from a checkpoint or clears old progress, registers a
 * cancellation source, and in its finally block releases the brain, may report failure, and clears
 * the busy flag. ProgressReporter holds the counters and timers shared by the phase callbacks. It
 * throttles progress reports to every 500 ms and checkpoint saves to every 60 s. ResultCollector
 * maps thoughts to child ids during the thought phase and reuses the reporter's timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio.Indexing;

public partial class DocumentArchiver : ISearcher, IDisposable
{
        private sealed partial class SearchContext
        {
            /// <summary>
            /// Each phase returns early once cancellation is requested. The finally block still
            /// runs, and because the state was set to 0 rather than 14, a cancelled run takes the
            /// failure path there.
            /// </summary>
            internal async Task RunAsync()
            {
                // This stays empty unless the catch block runs. The finally block uses that to
                // choose between the caught message and its fallback text.
                string errorMessage = "";
                try
                {
                    try
                    {
                        var reporter = new ProgressReporter();
                        reporter.context = this;
                        var totalTimer = System.Diagnostics.Stopwatch.StartNew();
                        reporter.flushTimer = System.Diagnostics.Stopwatch.StartNew();
                        reporter.periodTimer = System.Diagnostics.Stopwatch.StartNew();
                        onStarted?.Invoke(taskId);
                        reporter.startedAt = DateTime.UtcNow;
                        reporter.sentCount = 0;
                        reporter.reportedCount = 0;
                        reporter.processedCount = 0;
                        reporter.skippedCount = 0;
                        // A resumed checkpoint decides which phases to skip. For example, a
                        // checkpoint with a LastLinkId and an empty LastAttachmentId gives
                        // thoughtsDone true and linksDone false, so the run restarts at links
                        // after that id. A checkpoint with a LastAttachmentId skips both phases.
                        bool thoughtsDone = false;
                        bool linksDone = false;
                        if (resume)
                        {
                            reporter.startedAt = checkpoint.StartedAt;
                            reporter.sentCount = checkpoint.SentCount;
                            reporter.reportedCount = checkpoint.ReportedCount;
                            reporter.processedCount = checkpoint.ProcessedCount;
                            reporter.skippedCount = checkpoint.SkippedCount;
                            thoughtsDone = checkpoint.LastLinkId != Guid.Empty || checkpoint.LastAttachmentId != Guid.Empty;
                            linksDone = checkpoint.LastAttachmentId != Guid.Empty;
                        }
                        else
                        {
                            // Only a fresh run clears earlier progress. A resumed run keeps the
                            // restored counters and startedAt.
                            owner.ClearProgress(brain.Id);
                        }
                        owner.statusStore.SetState(brain.Id, 0);
                        var cancellation = new CancellationTokenSource();
                        // If a source is already registered for this brain, TryAdd leaves it in
                        // place. This local source is then the only one the phases below observe.
                        owner.CancellationSources.TryAdd(brain.Id, cancellation);
                        if (!thoughtsDone)
                        {
                            var collector = new ResultCollector();
                            collector.reporter = reporter;
                            collector.childrenByParent = new Dictionary<Guid, List<Guid>>();
                            collector.collectedCount = 0;
                            // The first thought pass fills collector.childrenByParent through
                            // CollectChildren. The second pass below starts from
                            // checkpoint.LastThoughtId.
                            brain.ForEachThought(collector.CollectChildren, cancellation);
                            if (cancellation.IsCancellationRequested)
                            {
                                return;
                            }
                            logger.Info(Messages.Format(string.Concat(DecodeString("", "\"è\u001F\u0086¡\n"), $"{brain.Id}", DecodeString("[H(\u0019\t¤", ",\u0083S^{ÐY\u00A0ö\u0011È¤÷"), $"{collector.collectedCount}", DecodeString("", "JA\u00131kÙÆ\u001Có"), $"{brain.Id}", DecodeString("\tDX\u001E,\"7?\u0019F", "®ôy\u000Cñ\u0096h"))));
                            brain.ForEachThoughtFrom(checkpoint.LastThoughtId, collector.CollectRemaining, cancellation);
                            if (cancellation.IsCancellationRequested)
                            {
                                return;
                            }
                            logger.Info(Messages.Format(string.Concat(DecodeString("Ocp~Z\trE_,\"s", "ÕÕêoþ6Åù\u0014Íu\u008F_"), $"{brain.Id}", DecodeString("", ""), $"{collector.reporter.sentCount}", DecodeString("", "ª8èsn\u000B"), $"{brain.Id}", DecodeString("\u00ADàô\u0082ÀÞÓÛ½â", "v\tz\u0093û,q²k½ü´´Ç\u0099eò"))));
                        }
                        if (!linksDone)
                        {
                            // Each link goes through ReportItem, which indexes it, counts it in
                            // reportedCount and may save a checkpoint carrying that link's id.
                            brain.ForEachLink(checkpoint.LastLinkId, reporter.ReportItem, cancellation);
                            if (cancellation.IsCancellationRequested)
                            {
                                return;
                            }
                            logger.Info(Messages.Format(string.Concat(DecodeString("", "\u000Cõ×w\u0001"), $"{brain.Id}", DecodeString("", "°¶Èî©\u0096"), $"{reporter.reportedCount}", DecodeString("", "\u0095õ$."), $"{brain.Id}", DecodeString(";VF\u0010^P!)+t", "¡wü\u0005û\u0085CU"))));
                        }
                        // The attachment phase has no done flag and runs on every pass that gets
                        // here, starting after checkpoint.LastAttachmentId.
                        brain.ForEachAttachment(checkpoint.LastAttachmentId, reporter.ReportEntry, cancellation);
                        if (cancellation.IsCancellationRequested)
                        {
                            return;
                        }
                        logger.Info(Messages.Format(string.Concat(DecodeString("", ""), $"{brain.Id}", DecodeString("ûè\u008A\u00A0¸\u008A\u009FÒ\u0090oljntJL\u0012Z/*>99\u0017\u000F_X>âéñÿ\u0082", ""), $"{reporter.skippedCount}", DecodeString("", "zëßyÄ"), $"{brain.Id}", DecodeString("\u0084ßÝ\u0099©©ª°¤Í", "9í5H\u008CÓyê\u0098Ð"))));
                        // The index is flushed before state 14 is written, so the completed state
                        // is not recorded ahead of the flushed data.
                        owner.FlushIndex();
                        owner.statusStore.SetState(brain.Id, 14);
                        // On a resumed run, startedAt comes from the checkpoint, so the recorded
                        // time is the original start rather than this run's start.
                        owner.statusStore.SetTime(brain.Id, brain.Settings.IndexKey, reporter.startedAt);
                        // The checkpoint is cleared so that the next run of this brain does not
                        // resume from stale ids.
                        owner.statusStore.SetCheckpoint(brain.Id, brain.Settings.IndexKey, (string)null);
                        onCompleted?.Invoke(taskId, reporter.sentCount, reporter.reportedCount, reporter.processedCount);
                        // The increment happens only on a run that reached the end without an
                        // exception or cancellation.
                        owner.activeReaders++;
                        logger.Debug(Messages.Format(string.Concat($"{brain.Id}", DecodeString("", "¦]¬z\u0095¯s"), $"{totalTimer.ElapsedMilliseconds}", DecodeString("\t]D\u0010", "ûãóU\u0091òêÎnUy}"))));
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged and appended to owner.errors but not rethrown,
                        // so callers learn of it through onFailed.
                        string prefix = DecodeString("ÙÑØÞÊ\u009F±¥½·\u0087É\u0099\u0099\u009Acu}uE\tRE_,\"sx", "ú@G\u001A7¯v©\u0004");
                        errorMessage = string.Concat(prefix, $"{brain.Id}", DecodeString("", "Ô\u0008÷[\u0016×Ãñ"), ex.Message);
                        owner.errors.Add(errorMessage);
                        logger.Error(Messages.Format(string.Concat(DecodeString("", "\u0081è\u008DT×ö"), $"{brain.Id}", DecodeString("", ""), $"{ex}")));
                    }
                }
                finally
                {
                    await owner.ReleaseAsync(brain.Id);
                    // Any run that did not reach state 14 counts as failed, whether it threw or
                    // was cancelled. onFailed fires only if taskId is also one of the values in
                    // ParentIds.
                    if (owner.statusStore.GetState(brain.Id) != 14 && owner.ParentIds.Values.Contains(taskId))
                    {
                        onFailed?.Invoke(taskId, !string.IsNullOrEmpty(errorMessage) ? errorMessage : DecodeString("\u00173D\u000E\0\u000Bïõ®úÿÀßÃÝÛæ¢¦û\u008B\u0087\u0094\u0092\u0086ocs;UHC\u0017]$\"0?\r\u0004\n\u0012]ååö¹ÉÉÊÐÄã§°¡ÿ\u0088\u0082\u0080Ûao1{pK]X^6,~", "«u~¶~\u00AD«"));
                    }
                    // The busy flag is cleared last, after the release and any failure callback.
                    brain.SetBusy(false);
                }
            }
        }

        /// <summary>
        /// Holds the counters and timers shared by the phase callbacks. flushTimer gates progress
        /// reports at 500 ms, and periodTimer gates index flushes and checkpoint saves at 60 s.
        /// </summary>
        private sealed class ProgressReporter
        {
            public System.Diagnostics.Stopwatch flushTimer;
            public int processedCount;
            public int skippedCount;
            public int sentCount;
            public int reportedCount;
            public System.Diagnostics.Stopwatch periodTimer;
            public DateTime startedAt;
            public SearchContext context;
            public Action onFlush;
            public Action onComplete;

            internal void FlushIfDue()
            {
                if (flushTimer.ElapsedMilliseconds > 500)
                {
                    // flushTimer is passed by reference into ReportProgress. This method does not
                    // restart it itself.
                    context.owner.ReportProgress(context.brain.Id, context.progress, context.taskId, sentCount, reportedCount, processedCount, ref flushTimer);
                }
            }

            internal void ReportItem(FetchMode.LinkSource link)
            {
                // processedCount and skippedCount are passed by reference, so IndexLink can change
                // them directly. FlushPending is handed over as the callback it may invoke.
                context.owner.IndexLink(context.brain, link, null, ref processedCount, ref skippedCount, false, FlushPending);
                reportedCount++;
                if (flushTimer.ElapsedMilliseconds > 500)
                {
                    context.owner.ReportProgress(context.brain.Id, context.progress, context.taskId, sentCount, reportedCount, processedCount, ref flushTimer);
                }
                // Every 60 s the index is flushed before the checkpoint is written, so a saved
                // link id never points past unflushed data.
                if (periodTimer.ElapsedMilliseconds > 60000)
                {
                    context.owner.FlushIndex();
                    // Only the link position is filled here, with the thought and attachment ids
                    // left as Guid.Empty. On resume this yields thoughtsDone true and linksDone
                    // false.
                    context.checkpoint.Update(startedAt, Guid.Empty, sentCount, link.Id, reportedCount, Guid.Empty, skippedCount, processedCount);
                    context.owner.statusStore.SetCheckpoint(context.brain.Id, context.brain.Settings.IndexKey, context.checkpoint.Serialize());
                    periodTimer.Restart();
                }
            }

            internal void FlushPending()
            {
                if (flushTimer.ElapsedMilliseconds > 500)
                {
                    context.owner.ReportProgress(context.brain.Id, context.progress, context.taskId, sentCount, reportedCount, processedCount, ref flushTimer);
                }
            }

            internal void ReportEntry(FetchMode.AttachmentInfo attachment)
            {
                // Attachments whose SourceId is set to a non-empty Guid are skipped without
                // changing any counter. A null SourceId or Guid.Empty goes on to indexing.
                if (attachment.SourceId.HasValue && attachment.SourceId != Guid.Empty)
                {
                    return;
                }
                context.owner.IndexAttachment(attachment, context.brain.Settings.AttachmentFolder, "", 0);
                // skippedCount is the counter incremented for each attachment indexed here, and it
                // is what the checkpoint stores for this phase.
                skippedCount++;
                if (flushTimer.ElapsedMilliseconds > 500)
                {
                    context.owner.ReportProgress(context.brain.Id, context.progress, context.taskId, sentCount, reportedCount, processedCount, ref flushTimer);
                }
                if (periodTimer.ElapsedMilliseconds > 60000)
                {
                    context.owner.FlushIndex();
                    // The attachment id alone is filled here, so a resume from this checkpoint
                    // skips both earlier phases.
                    context.checkpoint.Update(startedAt, Guid.Empty, sentCount, Guid.Empty, reportedCount, attachment.Id, skippedCount, processedCount);
                    context.owner.statusStore.SetCheckpoint(context.brain.Id, context.brain.Settings.IndexKey, context.checkpoint.Serialize());
                    periodTimer.Restart();
                }
            }
        }

        private sealed partial class ResultCollector
        {
            public Dictionary<Guid, List<Guid>> childrenByParent;
            public int collectedCount;
            public ProgressReporter reporter;

            /// <summary>
            /// Records the child ids of a thought that has at least one child and counts such
            /// thoughts in collectedCount.
            /// </summary>
            internal void CollectChildren(FetchMode.Thought thought)
            {
                FetchMode.Queries.QueryResponse response = null;
                try
                {
                    // A failed lookup is logged and leaves response null, so that thought is
                    // skipped rather than ending the phase.
                    response = reporter.context.brain.GetThought(thought.Id, true, true).Data;
                }
                catch (Exception ex)
                {
                    logger.Error(Messages.Format(ex.Message));
                }
                // When response is null, the lifted comparison is false, so no entry is added.
                if (response?.Children.Count > 0)
                {
                    // Dictionary.Add throws ArgumentException if the same thought id arrives
                    // twice.
                    childrenByParent.Add(thought.Id, response.Children.Select((child) => child.Id).ToList());
                    collectedCount++;
                }
                // This method restarts the shared flushTimer itself. Each CreatedTimes update
                // therefore also delays the next progress report from the other callbacks by up to
                // 500 ms.
                if (reporter.flushTimer.ElapsedMilliseconds > 500)
                {
                    reporter.context.owner.CreatedTimes.AddOrUpdate(reporter.context.brain.Id, DateTime.UtcNow, (_, _) => DateTime.UtcNow);
                    reporter.flushTimer.Restart();
                }
            }
        }
    
}
