/*
 * Indexes one brain in three phases, thoughts, then links, then attachments, and can resume a run
 * from a saved SearchIndexState. Each phase walks the brain through a callback, takes a shared
 * CancellationTokenSource, and returns early once cancellation is requested. Counters and a
 * progress throttle are shared by all phases. During the link and attachment phases a checkpoint
 * is recorded into the state and persisted about once a minute. The finally block decides from the
 * brain's stored status whether to report failure, and it runs after both early returns and
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xxx____________x_x________x__.___x_x__xx_xxx_x__xx_;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x._xxxxxxx______xx_x_x_x_xx_x;
using WelreLio._xxx_____xx_x_x_xx__x.____xx___x___x__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx.x___x_;
using WelreLio._____xxx_x_x__x_______x_x.____xxxx__x_x_xxx____x;
using WelreLio._____xxx_x_x__x_______x_x.________x_x_x_x__x____;
using WelreLio._____xxx_x_x__x_______x_x.x__________xxx_______;

namespace WelreLio._xxxxx_x__xx_xx_xx_____.________x___________x_x_
{
    public partial class _xxxxxx___xxxx_x___x____ : ISearcher, IDisposable
    {
        /// <summary>
        /// The onStarted callback runs at once. onCompleted gets the thought, link and document
        /// counts only on the success path. onFailed can fire only from the finally block.
        /// </summary>
        private async Task IndexBrainAsync(Brain brain, bool resume, SearchIndexState state, Stopwatch totalStopwatch,
            Guid requestId, Action<Guid>? onStarted, Action<Guid, int, int, int>? onCompleted, Action<Guid, string>? onFailed)
        {
            // Starts as an empty string rather than null; the finally block tests IsNullOrEmpty,
            // so a run that returned early without an exception falls back to the default failure
            // text.
            string? error = "";
            try
            {
                // The first stopwatch times this brain for the final log, the second throttles
                // progress reports to one per 500 ms, and the third spaces checkpoints 60 s apart.
                Stopwatch stopwatch = Stopwatch.StartNew();
                Stopwatch progressStopwatch = Stopwatch.StartNew();
                Stopwatch checkpointStopwatch = Stopwatch.StartNew();
                onStarted?.Invoke(requestId);
                DateTime startedUtc = DateTime.UtcNow;
                int thoughtCount = 0;
                int linkCount = 0;
                int documentCount = 0;
                int attachmentCount = 0;
                bool thoughtsDone = false;
                bool linksDone = false;
                // Restores the counters so totals carry across resumed runs, and restores
                // startedUtc so the completion record keeps the first run's start time.
                if (resume)
                {
                    startedUtc = state._x_x_x__x___xx_xx_x__xxx;
                    thoughtCount = state._x_xx__xxx_x__xxxxx__x;
                    linkCount = state.___xx___xxx__xx______x_;
                    documentCount = state._x__xxx_xx_x_x___xxxx_xx;
                    attachmentCount = state._x____xx_x_x__x___x_x_x_;
                    // Resume flags come from two saved Guids. If only the first is non-empty, the
                    // thoughts phase is skipped and links run again. If the second is non-empty,
                    // both phases are skipped and the run goes straight to attachments. If both
                    // are empty, every phase runs.
                    thoughtsDone = state._xxx___xx_xx__xx____xx_ != Guid.Empty || state.__xx___x_xxx__xx__x_x_xx != Guid.Empty;
                    linksDone = state.__xx___x_xxx__xx__x_x_xx != Guid.Empty;
                }
                else
                {
                    // Called only on a fresh run; resumed runs skip it.
                    ___x____xx__x_x_xx_x_x__(brain.__x_xxx__xxx_xx_x__x___);
                }

                // Status 0 is written for every run, fresh or resumed. Only the completion path
                // below replaces it with 14, the value the finally block checks.
                ___xx__x_x_x__x___x_x__.__xx__xx__xx_xxxxx_x_x_x(brain.__x_xxx__xxx_xx_x__x___, 0);
                CancellationTokenSource cancellation = new();
                // TryAdd leaves an existing entry for this brain id in place, in which case the
                // newly created source is not the one stored in the dictionary.
                _______x__xx_xxxxx____xx.TryAdd(brain.__x_xxx__xxx_xx_x__x___, cancellation);

                if (!thoughtsDone)
                {
                    // Maps each thought id to the ids of its children. Only thoughts whose graph
                    // has at least one child get an entry.
                    Dictionary<Guid, List<Guid>> childrenByThought = new();
                    int thoughtsWithChildren = 0;
                    brain.__x____xxxxxx__x________(thought =>
                    {
                        WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__xx___xxx_____x__x_? graph = null;
                        try
                        {
                            // If this call throws, the error is logged, graph stays null and the
                            // thought is simply skipped. The exception does not end the walk.
                            graph = brain._xx_x_x__x_______x__x__(thought.Id, true, true).Data;
                        }
                        catch (Exception err)
                        {
                            _xxxxx_x__xx__xxxx_x____._x_xxx_xx__x__x____x___x(
                                WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(err.Message, Array.Empty<object>()), 2451);
                        }
                        if (graph != null && graph.__xxx___x_x____x___xx_.Count > 0)
                        {
                            // Dictionary.Add throws on a repeated thought id. That exception is
                            // outside the inner try, which wraps only the graph call.
                            childrenByThought.Add(thought.Id, graph.__xxx___x_x____x___xx_.Select(child => child.Id).ToList());
                            thoughtsWithChildren = thoughtsWithChildren + 1;
                        }

                        if (progressStopwatch.ElapsedMilliseconds > 500)
                        {
                            // Stores the current UTC time for this brain whether or not an entry
                            // exists. The 500 ms check keeps this to about two writes a second.
                            __xx__xx__x_xx__xxx__xx.AddOrUpdate(brain.__x_xxx__xxx_xx_x__x___, DateTime.UtcNow, (_, _) => DateTime.UtcNow);
                            progressStopwatch.Restart();
                        }
                    }, cancellation);

                    // An early return still passes through the finally block, where the unchanged
                    // status 0 leads to onFailed.
                    if (cancellation.IsCancellationRequested) return;

                    _xxxxx_x__xx__xxxx_x____.__xxxx__x_x_x_xxx_x_x_x_(
                        WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(new string[]
                        {
                            _xxxx___x___________xxxx("ÏãðþÚ\u0089òÅß¬¢ó", "/È\u0005\u0089SÎ"),
                            $"{brain.__x_xxx__xxx_xx_x__x___}",
                            _xxxx___x___________xxxx("ÝÎ²\u0093p+", "ô{\u0091å/"),
                            $"{thoughtsWithChildren}",
                            _xxxx___x___________xxxx("\u0013N /<v4\nK\u0010\u000Báîàµ", "Ë(Ës¹ôíB¾X"),
                            $"{brain.__x_xxx__xxx_xx_x__x___}",
                            _xxxx___x___________xxxx("", "ØôFX\u0086¨ë\u0081ä:")
                        }), Array.Empty<object>()), 2470);

                    // Takes a value from the saved state together with the same cancellation
                    // source. The check after it stops the run before the link phase.
                    brain.___xxx__x_x___x_x_xxx_xx(state.______x_xxxxx__xxxx___x_, _xx_x_xxx_xxx__xx, cancellation);

                    if (cancellation.IsCancellationRequested) return;

                    _xxxxx_x__xx__xxxx_x____.__xxxx__x_x_x_xxx_x_x_x_(
                        WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(new string[]
                        {
                            _xxxx___x___________xxxx("", ""),
                            $"{brain.__x_xxx__xxx_xx_x__x___}",
                            _xxxx___x___________xxxx("", ""),
                            $"{thoughtCount}",
                            _xxxx___x___________xxxx("", ""),
                            $"{brain.__x_xxx__xxx_xx_x__x___}",
                            _xxxx___x___________xxxx("", "öúnáNß)ÀÚ\u0097!")
                        }), Array.Empty<object>()), 2506);
                }

                if (!linksDone)
                {
                    // Starts the link walk from the first Guid in the saved state, the same field
                    // that marks the thoughts phase as done on resume.
                    brain.___xxxxx__x_x_x______x(state._xxx___xx_xx__xx____xx_, link =>
                    {
                        // documentCount and attachmentCount go by ref, so the per-link call can
                        // advance them, while linkCount is counted here. The callback lets a
                        // long-running link report progress before it finishes.
                        _x_x___xxxx_xxxx____x(brain, link, null, ref documentCount, ref attachmentCount, false, () =>
                        {
                            if (progressStopwatch.ElapsedMilliseconds > 500)
                            {
                                // progressStopwatch is passed by ref, so whatever the callee does
                                // to it is seen by the throttle checks in every phase.
                                _xx____x_____x___x___x(brain.__x_xxx__xxx_xx_x__x___, totalStopwatch, requestId, thoughtCount, linkCount, documentCount, ref progressStopwatch);
                            }
                        });
                        linkCount = linkCount + 1;

                        if (progressStopwatch.ElapsedMilliseconds > 500)
                        {
                            _xx____x_____x___x___x(brain.__x_xxx__xxx_xx_x__x___, totalStopwatch, requestId, thoughtCount, linkCount, documentCount, ref progressStopwatch);
                        }

                        if (checkpointStopwatch.ElapsedMilliseconds > 60000)
                        {
                            _xxxx________xx____xxxxx();
                            // A link checkpoint puts link.Id in the fourth slot and Guid.Empty in
                            // the second and sixth. The attachment checkpoint below puts
                            // attachment.Id in the sixth slot instead.
                            state._x_xxxxx_xx_x___xxxx___x(startedUtc, Guid.Empty, thoughtCount, link.Id, linkCount, Guid.Empty, attachmentCount, documentCount);
                            // Persists the serialized state under the brain id, so an interrupted
                            // run can resume from this point.
                            ___xx__x_x_x__x___x_x__.__xx_xx_xx__x_x_x_x_x_x_(brain.__x_xxx__xxx_xx_x__x___, brain.__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_, state._xxx_x_x___xxxx_xxx_xx__());
                            checkpointStopwatch.Restart();
                        }
                    }, cancellation);

                    if (cancellation.IsCancellationRequested) return;

                    _xxxxx_x__xx__xxxx_x____.__xxxx__x_x_x_xxx_x_x_x_(
                        WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(new string[]
                        {
                            _xxxx___x___________xxxx("×ËÈÖÂá\u008A½·´\u008AË", "\u0093ÕÜX\u0006I"),
                            $"{brain.__x_xxx__xxx_xx_x__x___}",
                            _xxxx___x___________xxxx("ðñ\u0094¶\u0088\u0086Ô\u0092mnt`vHJ\u0014X-$ ;;\u0011\t]ZÀìëóù\u0084", ""),
                            $"{linkCount}",
                            _xxxx___x___________xxxx("#fxvtU\r]Ub+\"67\u000BL", "ÞØ¢¨\u000B"),
                            $"{brain.__x_xxx__xxx_xx_x__x___}",
                            _xxxx___x___________xxxx("", "")
                        }), Array.Empty<object>()), 2545);
                }

                // The attachment phase has no done flag, so it runs on every pass, starting from
                // the second saved Guid.
                brain.__xxxx_x___x__x_xx__x__(state.__xx___x_xxx__xx__x_x_xx, attachment =>
                {
                    // The return skips only this attachment. A null or Guid.Empty SourceId is
                    // indexed, while any other SourceId is skipped, not counted and cannot trigger
                    // a checkpoint.
                    if (attachment.SourceId.HasValue && attachment.SourceId.Value != Guid.Empty) return;
                    _x_xx_xx_x____xx_____x_x(attachment, brain.__x__x_xxxxxx___xxx___x._x_xx_____xxx_xxxxxx_xx, "", 0);
                    attachmentCount = attachmentCount + 1;

                    if (progressStopwatch.ElapsedMilliseconds > 500)
                    {
                        // Progress reports carry thought, link and document counts but never
                        // attachmentCount.
                        _xx____x_____x___x___x(brain.__x_xxx__xxx_xx_x__x___, totalStopwatch, requestId, thoughtCount, linkCount, documentCount, ref progressStopwatch);
                    }

                    if (checkpointStopwatch.ElapsedMilliseconds > 60000)
                    {
                        _xxxx________xx____xxxxx();
                        // An attachment checkpoint puts Guid.Empty in the link slot and
                        // attachment.Id in the sixth slot.
                        state._x_xxxxx_xx_x___xxxx___x(startedUtc, Guid.Empty, thoughtCount, Guid.Empty, linkCount, attachment.Id, attachmentCount, documentCount);
                        ___xx__x_x_x__x___x_x__.__xx_xx_xx__x_x_x_x_x_x_(brain.__x_xxx__xxx_xx_x__x___, brain.__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_, state._xxx_x_x___xxxx_xxx_xx__());
                        checkpointStopwatch.Restart();
                    }
                }, cancellation);

                if (cancellation.IsCancellationRequested) return;

                _xxxxx_x__xx__xxxx_x____.__xxxx__x_x_x_xxx_x_x_x_(
                    WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(new string[]
                    {
                        _xxxx___x___________xxxx("\u00199:\0\u0014S8óéæø½", "áS³g\u0010\u001F{TÒÉ"),
                        $"{brain.__x_xxx__xxx_xx_x__x___}",
                        _xxxx___x___________xxxx("\u0003`\u0002802\u0017J\u0018\u0016\u001BãõýõÅ\u0089ÓØÓµ\u00A0¶®\u0084ÆÏ·\u0099aiw:", ""),
                        $"{attachmentCount}",
                        _xxxx___x___________xxxx("G\u000B\u0003\u0019íþâ¸öÈ\u008DÖÉ£\u00A0¾÷", "Ü[¬\u0082¶ $¡(\u001E"),
                        $"{brain.__x_xxx__xxx_xx_x__x___}",
                        _xxxx___x___________xxxx("", "")
                    }), Array.Empty<object>()), 2579);

                // Called here with no arguments, the same call that precedes each checkpoint,
                // before the completed status is written.
                _xxxx________xx____xxxxx();
                // Writing 14 is what keeps the finally block from reporting failure for this
                // request.
                ___xx__x_x_x__x___x_x__.__xx__xx__xx_xxxxx_x_x_x(brain.__x_xxx__xxx_xx_x__x___, 14);
                // Records the start time, which on a resumed run is the one restored from the
                // state.
                ___xx__x_x_x__x___x_x__.__x___xx___xx_xxxxx_x_(brain.__x_xxx__xxx_xx_x__x___, brain.__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_, startedUtc);
                // Makes the same call that stores checkpoints, but with null in place of the
                // serialized state.
                ___xx__x_x_x__x___x_x__.__xx_xx_xx__x_x_x_x_x_x_(brain.__x_xxx__xxx_xx_x__x___, brain.__x__x_xxxxxx___xxx___x.____xxxxx_xx_xx_xxxx_x_, (string?)null);
                onCompleted?.Invoke(requestId, thoughtCount, linkCount, documentCount);
                // Incremented only when all three phases finish without cancellation or exception.
                _x____x_x___xxxx_xxxxx__ = _x____x_x___xxxx_xxxxx__ + 1;

                _xxxxx_x__xx__xxxx_x____.___x_x__x_xx__x_xx_____x(
                    WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(
                        $"{brain.__x_xxx__xxx_xx_x__x___}",
                        _xxxx___x___________xxxx("Ã!J}wtJ\u000B{W$\"6<2\u0004J\u0012\u0017\u0012öáñïÇÍ\u0090ÞÐå", ""),
                        $"{stopwatch.ElapsedMilliseconds}",
                        _xxxx___x___________xxxx("\rYHl", "")), Array.Empty<object>()), 2599);
            }
            catch (Exception err)
            {
                string prefix = _xxxx___x___________xxxx("\u0085µ¼º®Ã\u009D\u0099\u0091lb.|rGOIQQ!m6)\u0003\0\u001EW\\", "");
                // The error text is the brain id followed by the exception message. This is the
                // text onFailed receives, while the log below gets the full exception.
                error = string.Concat(prefix, $"{brain.__x_xxx__xxx_xx_x__x___}", _xxxx___x___________xxxx("®½ºäÐÌÓÍ°¢½·ÚÇ", "§\u0011\u0016½æ"), err.Message);
                // The message is also appended to a shared list, so errors stay available after
                // this call ends.
                __x__xxxx___xxxxxx_xx_x_.Add(error);
                _xxxxx_x__xx__xxxx_x____._x_xxx_xx__x__x____x___x(
                    WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(string.Concat(
                        _xxxx___x___________xxxx("", "ê\u00103:"),
                        $"{brain.__x_xxx__xxx_xx_x__x___}",
                        _xxxx___x___________xxxx("@GP2\u0006æéãîÈÇÁ\u008C\u009D", "U©tî£z^~\u0099Jëu"),
                        $"{err}"), Array.Empty<object>()), 2604);
            }
            finally
            {
                // Awaited for every outcome before the failure check reads the brain's status.
                await __x__xxxxx____x_x_______(brain.__x_xxx__xxx_xx_x__x___);

                // Reports failure only if the status is not 14 and requestId is still among the
                // dictionary's values. For example, a cancellation in the link phase leaves status
                // 0 and error empty, so onFailed gets the fallback text.
                if (___xx__x_x_x__x___x_x__.__xxxx________xxx___xx(brain.__x_xxx__xxx_xx_x__x___) != 14 &&
                    __xxx______x___x_x_x___.Values.Contains(requestId))
                    onFailed?.Invoke(requestId,
                        !string.IsNullOrEmpty(error) ? error : _xxxx___x___________xxxx("", "^Ò\u009Cö\u009D"));

                // Runs last for every outcome, after any failure callback.
                brain._x__xxx___x__xx__x_xx___(false);
            }
        }
    }
}
