/*
 * Runs one full scan as an asynchronous job, in up to four phases, with periodic progress reports
 * and resumable checkpoints. The nested x class drives the run. A y instance holds the shared
 * counters and two stopwatches that every per-item callback reads and updates. A z instance
 * gathers a map of related ids during the first phase. When the resume flag is set, counters and
 * start time come from the saved state, and non-empty saved Guids skip the phases already
 * finished. A finally block always finishes the run and raises the failure callback when the run
 * did not reach status 14.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.__xx__x__xxxxxxxx__x__x_x__;
using WelreLio._xxxxx_xx____x__xx_x_x_._______x__xx___x_x__xxxx;
using WelreLio.__xxxxxx__x_x_x___x_xx_x__;
using ___x__xxxxxxx___xxx_x___ = WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using ____x_x__x___xx_x_____ = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____;

namespace WelreLio.__xxxx__xxx_x_x______x__._x___xxx__x__x_x__xx_xx;

public partial class __xxx_x__xxxxxx__x__xxx_ : ISearcher, IDisposable
{
    #region Methods
    private sealed partial class x
    {
        /// <summary>
        /// Runs the phases in fixed order and returns early after any phase whose cancellation
        /// source was cancelled. That early return still passes through the finally block, so a
        /// cancelled run is finished and reported like a failed one.
        /// </summary>
        internal async Task _xxxxx___x__xx_xx_x__x()
        {
            // This stays empty unless the catch block fills it, so the finally block can choose
            // between the caught error text and the default failure message.
            string errorMessage = "";
            try
            {
                try
                {
                    // One progress object is shared by every phase's callbacks, so its counters
                    // build up across phases instead of restarting for each one.
                    var progress = new y();
                    progress.he = this;
                    var totalStopwatch = Stopwatch.StartNew();
                    // The first stopwatch limits progress reports to one every 500 ms. The second
                    // limits checkpoint saves to one every 60000 ms.
                    progress.__xxx______x__xx__x__ = Stopwatch.StartNew();
                    progress._x_x_x___xxx__x_xx_x_ = Stopwatch.StartNew();
                    __x_x_x_x_xx___xxx__xxx_?.Invoke(____xx__x__xxx_xxxxx___x);
                    progress.__xxx__xx_x_x___x__xx_xx = DateTime.UtcNow;
                    progress._xx__xxxx_x_xx_x__x_x__x = 0;
                    progress.____x_x_x__x__x_x__x_ = 0;
                    progress.__xxx___x___x_x_xx_x = 0;
                    progress._xx___xxxx_xx_xxx_xxxxxx = 0;
                    // Both flags stay false on a fresh run, so every phase runs.
                    bool skipEntityScan = false;
                    bool skipRelatedScan = false;
                    // On resume, the start time and all four counters come from the saved state,
                    // so totals carry on from the interrupted run rather than starting from zero.
                    if (_x_xx_xxxxx_xx__xx_xxx__)
                    {
                        progress.__xxx__xx_x_x___x__xx_xx = _x_x__x_xx____x____x__x._x_x___xx__xxxx__x_x___x;
                        progress._xx__xxxx_x_xx_x__x_x__x = _x_x__x_xx____x____x__x.___xxxx_x_xx_x____;
                        progress.____x_x_x__x__x_x__x_ = _x_x__x_xx____x____x__x._xx_xx_x_x_xxxx_xx_x__;
                        progress.__xxx___x___x_x_xx_x = _x_x__x_xx____x____x__x._xxx_xx_x_x_xxx__xxx;
                        progress._xx___xxxx_xx_xxx_xxxxxx = _x_x__x_xx____x____x__x.__x_xxxx___xxxxx___x_xxx;
                        // A non-empty value in either saved Guid means the checkpoint was written
                        // after the first phase, so that phase is not repeated.
                        skipEntityScan = (_x_x__x_xx____x____x__x.___x_xx__xxxx___x_x_xx__ != Guid.Empty || _x_x__x_xx____x____x__x._xx__x__xx_x___xx__x___x != Guid.Empty);
                        // Only the second Guid also skips the entity-processing phase. For
                        // example, if the first Guid is set and the second is empty, the first
                        // phase is skipped but the later phases run.
                        skipRelatedScan = (_x_x__x_xx____x____x__x._xx__x__xx_x___xx__x___x != Guid.Empty);
                    }
                    else
                    {
                        // This call happens only on a fresh run, so a resumed run keeps whatever
                        // the first call would otherwise reset for this id.
                        hc._x_xxx_xxx_x_xx__xx_x__x(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___);
                    }
                    // The status is set to 0 at the start. Only the final assignment of 14 stops
                    // the finally block from raising the failure callback.
                    hc._xxxxxx___x_xx___x_x___._x_____x__x__x__xxxx_x(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___, 0);
                    var cancellationSource = new CancellationTokenSource();
                    // Registering the source under the scan id lets other code cancel this run.
                    // Each phase receives the same source, and the method checks it after every
                    // phase.
                    hc.__x___x__xx_x_x_xxx_____.TryAdd(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___, cancellationSource);
                    if (!skipEntityScan)
                    {
                        // The relations map and its counter are new on every run, so a resumed run
                        // that skips this phase never fills them.
                        var relations = new z();
                        relations.hl = progress;
                        relations.______xx___xxx__x_x__xx_ = new Dictionary<Guid, List<Guid>>();
                        relations.____x_xx___x__xx__xxx = 0;
                        // Calls z.hm once per entity to record which entities have related ids.
                        _x____x____x_x__x_____._______xxx_xx_xxx__xx___(relations.hm, cancellationSource);
                        if (cancellationSource.IsCancellationRequested)
                        {
                            return;
                        }
                        __xx____xx_x_xxx____xxx_.__x_x_x___x_x____x__x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(__xx_x__x_x_____xx_xxx_("", "±!Â&\u008CG%ñÒÃs?"), $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}", __xx_x__x_x_____xx_xxx_("´µÛÌÞ\u0091", ""), $"{relations.____x_xx___x__xx__xxx}", __xx_x__x_x_____xx_xxx_("", "eÏåÔÈ\u00A0G"), $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}", __xx_x__x_x_____xx_xxx_("", "¯E\u001FVÑÜ")), Array.Empty<object>()), 2461);

                        // Passes the gathered relations to the second phase along with a value
                        // from the saved state.
                        _x____x____x_x__x_____.__xx____x__xx__x______xx(_x_x__x_xx____x____x__x._x_x_x___xxxx__x_____x_x, relations.hn, cancellationSource);
                        if (cancellationSource.IsCancellationRequested)
                        {
                            return;
                        }
                        __xx____xx_x_xxx____xxx_.__x_x_x___x_x____x__x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(__xx_x__x_x_____xx_xxx_("", "9FÊ{õuj"), $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}", __xx_x__x_x_____xx_xxx_("", "Ü$Ë5^\n\u001A9p&Ù"), $"{relations.hl._xx__xxxx_x_xx_x__x_x__x}", __xx_x__x_x_____xx_xxx_("y\u0014\u000F\u0001\0\u001Bëþâ¸öÈ\u008DÖÉ£\u00A0¾÷", "r8v8ö!\u0015w&"), $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}", __xx_x__x_x_____xx_xxx_("X\u000Bé\u00ADýõÆÌÈ\u0099", "?v\u009E$¥¨×$lþ")), Array.Empty<object>()), 2497);
                    }

                    if (!skipRelatedScan)
                    {
                        // Phase three calls y.hi for each entity, starting from the saved
                        // position. That callback also writes minute checkpoints that record the
                        // current entity id.
                        _x____x____x_x__x_____._x_xx__xx_xx__xx_xx_x__x(_x_x__x_xx____x____x__x.___x_xx__xxxx___x_x_xx__, progress.hi, cancellationSource);
                        if (cancellationSource.IsCancellationRequested)
                        {
                            return;
                        }
                        __xx____xx_x_xxx____xxx_.__x_x_x___x_x____x__x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(__xx_x__x_x_____xx_xxx_("", "·\rîôöÍ¦Õ\u0012"), $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}", __xx_x__x_x_____xx_xxx_("", "É<z\u009E«§"), $"{progress.____x_x_x__x__x_x__x_}", __xx_x__x_x_____xx_xxx_("@\u000B\u0007\u001B\u0017ðªøö¿ÄßÕÒ¬é", ""), $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}", __xx_x__x_x_____xx_xxx_("", "Å¹eY\u008C")), Array.Empty<object>()), 2536);
                    }

                    // Phase four always runs, even on a resume that skipped the earlier phases. It
                    // calls y.hk for each item, starting from the second saved Guid.
                    _x____x____x_x__x_____._xx____xx_xxxxxxxxx_xx(_x_x__x_xx____x____x__x._xx__x__xx_x___xx__x___x, progress.hk, cancellationSource);
                    if (cancellationSource.IsCancellationRequested)
                    {
                        return;
                    }
                    __xx____xx_x_xxx____xxx_.__x_x_x___x_x____x__x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(__xx_x__x_x_____xx_xxx_("", ""), $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}", __xx_x__x_x_____xx_xxx_("¶³ß×ÍÁÂ\u009D\u00AD¥¶¼\u0098\u008E\u0080\u0092Ügd\u007FiLBZP\u0012c\u000B5<:\u0002M", ""), $"{progress._xx___xxxx_xx_xxx_xxxxxx}", __xx_x__x_x_____xx_xxx_("Ê\u0094\u008Eeizf<JD\u0011ZM'$:{", "q¬þÍ\u000BmÞ®"), $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}", __xx_x__x_x_____xx_xxx_("", "")), Array.Empty<object>()), 2570);

                    // The same call runs before each minute checkpoint. Here it happens once more
                    // before the final status is written.
                    hc.___x__xx___xx__x_xxxx_x();
                    // Status 14 marks successful completion. The finally block tests for exactly
                    // this value.
                    hc._xxxxxx___x_xx___x_x___._x_____x__x__x__xxxx_x(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___, 14);

                    hc._xxxxxx___x_xx___x_x___.__xx__xxxxx_xx___xx__xx(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___, _x____x____x_x__x_____._x_x_xx_x_x____xx___x.__x_xx____x_x__x_x_x_xx, progress.__xxx__xx_x_x___x__xx_xx);

                    // Sets the stored checkpoint to null so that the next run starts fresh instead
                    // of resuming.
                    hc._xxxxxx___x_xx___x_x___._x___x_xxxxx_____x__xx_x(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___, _x____x____x_x__x_____._x_x_xx_x_x____xx___x.__x_xx____x_x__x_x_x_xx, (string)null);

                    // The completion callback receives three of the four counters. The item
                    // counter from phase four is only logged.
                    _x__x_x_x__xxx____xxx_x?.Invoke(____xx__x__xxx_xxxxx___x, progress._xx__xxxx_x_xx_x__x_x__x, progress.____x_x_x__x__x_x__x_, progress.__xxx___x___x_x_xx_x);

                    hc._xxx____x___xx___x_xx_xx++;
                    // The log line reports the whole run time from the first stopwatch, including
                    // all phases and any earlier resume setup.
                    __xx____xx_x_xxx____xxx_._x__x_xx__x__xx_xx_xx___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat($"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}", __xx_x__x_x_____xx_xxx_("×Ô¹qkxv?oCP^: >0~\u0006\u0003\u001E\nííûóù\u0084ÂÜ\u0099", "8\u0012ÅÝX#£\u009DµxÍO\u0080"), $"{totalStopwatch.ElapsedMilliseconds}", __xx_x__x_x_____xx_xxx_("\u0089ÝÄ\u0090", "\u00AD\u00157¯¿\u008F")), Array.Empty<object>()), 2590);
                }
                catch (Exception ex)
                {
                    // Any exception in the phases ends the run here. Its message is stored in the
                    // service's error list and logged, and the status stays short of 14.
                    string error = __xx_x__x_x_____xx_xxx_("", "1wÄ\u0083é\u0093ï\n-");
                    errorMessage = string.Concat(error, $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}", __xx_x__x_x_____xx_xxx_("", "\u001FT~RÌþóÅ"), ex.Message);
                    hc.__xxx_xx____x__xx___x__x.Add(errorMessage);
                    __xx____xx_x_xxx____xxx_.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(string.Concat(__xx_x__x_x_____xx_xxx_("", ""), $"{_x____x____x_x__x_____.__xxxxx_x___xx_x____x___}", __xx_x__x_x_____xx_xxx_("ÎÝÚGqsrnQE\\T{h", ""), $"{ex}"), Array.Empty<object>()), 2595);
                }
            }
            finally
            {
                // The finally block is always awaited, whether the run finished, was cancelled or
                // threw.
                await hc._xxx___xxxxx__xxxxx_(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___);
                // The failure callback fires only when the status is not 14 and the id is still
                // among the values of that service dictionary.
                if (hc._xxxxxx___x_xx___x_x___.__x___xx___xx__xxxx_x_(_x____x____x_x__x_____.__xxxxx_x___xx_x____x___) != 14 && hc.__x____xxx_____x_x_x__x_.Values.Contains(____xx__x__xxx_xxxxx___x))
                {
                    // With no caught exception, as after a cancellation return, errorMessage is
                    // empty and the fixed default text is sent instead.
                    _xx__xx___xxx__xx_x___?.Invoke(____xx__x__xxx_xxxxx___x, !string.IsNullOrEmpty(errorMessage) ? errorMessage : __xx_x__x_x_____xx_xxx_("\u008F»ü\u0086\u0098\u0083\u0097r'av\u007FVXT\\\u001F)?t2\u000C\r\u0015\u000F\u0017ëë³íÀÛ\u008FÕÜª¨·µ\u008C\u0082\u008AÕ\u009Djo2pNCKM\u001C.+(x1\t\u0019T\u0019ç©óøóÕÀÖÎ¤æ", "(²q\u0082!d!OñÊX"));
                }
                // Always called last with false, after all status checks and callbacks.
                _x____x____x_x__x_____._x_xx_xx_xx__xx_xxxxxx__(false);
            }
        }
    }

    /// <summary>
    /// Holds the mutable state of one run: counters passed by ref into service calls, the start
    /// time and the two throttle stopwatches. Its methods serve as per-item callbacks for the
    /// phases.
    /// </summary>
    private sealed class y
    {
        public Stopwatch __xxx______x__xx__x__, _x_x_x___xxx__x_xx_x_;
        /// <summary>
        /// Service calls update the first two counters by ref. The methods here increment the third
        /// and fourth directly.
        /// </summary>
        public int __xxx___x___x_x_xx_x, _xx___xxxx_xx_xxx_xxxxxx, _xx__xxxx_x_xx_x__x_x__x, ____x_x_x__x__x_x__x_;
        public DateTime __xxx__xx_x_x___x__xx_xx;
        public x he;
        public Action hf, hg;

        /// <summary>
        /// Sends a progress report only when more than 500 ms have passed since the throttle
        /// stopwatch was last reset. The stopwatch is passed by ref so the report call can act on
        /// it.
        /// </summary>
        internal void hh()
        {
            if (__xxx______x__xx__x__.ElapsedMilliseconds > 500)
            {
                he.hc.____xxxx__x_x_x____xxxxx(he._x____x____x_x__x_____.__xxxxx_x___xx_x____x___, he._x_______x_xxx___xx__x_x, he.____xx__x__xxx_xxxxx___x, _xx__xxxx_x_xx_x__x_x__x, ____x_x_x__x__x_x__x_, __xxx___x___x_x_xx_x, ref __xxx______x__xx__x__);
            }
        }

        /// <summary>
        /// The per-entity callback for phase three. It processes the entity, counts it, and may
        /// report progress and save a checkpoint.
        /// </summary>
        internal void hi(___x__xxxxxxx___xxx_x___._xxxxxx____x_x__x__xxxxx entity)
        {
            // Processing updates two counters by ref and receives hj as a callback, so long nested
            // work can still report progress.
            he.hc.____xxx__xx____x_xxxx(he._x____x____x_x__x_____, entity, default, ref __xxx___x___x_x_xx_x, ref _xx___xxxx_xx_xxx_xxxxxx, false, hj);
            ____x_x_x__x__x_x__x_++;
            if (__xxx______x__xx__x__.ElapsedMilliseconds > 500)
            {
                he.hc.____xxxx__x_x_x____xxxxx(he._x____x____x_x__x_____.__xxxxx_x___xx_x____x___, he._x_______x_xxx___xx__x_x, he.____xx__x__xxx_xxxxx___x, _xx__xxxx_x_xx_x__x_x__x, ____x_x_x__x__x_x__x_, __xxx___x___x_x_xx_x, ref __xxx______x__xx__x__);
            }
            // The checkpoint check runs only when an entity arrives. A gap longer than a minute
            // between entities delays the save until the next one.
            if (_x_x_x___xxx__x_xx_x_.ElapsedMilliseconds > 60000)
            {
                he.hc.___x__xx___xx__x_xxxx_x();
                // This checkpoint stores the current entity id in one Guid slot and leaves the
                // other empty. On resume, that makes the run skip only the first phase.
                he._x_x__x_xx____x____x__x.__x_____xx_x__x_xx__xx_(__xxx__xx_x_x___x__xx_xx, Guid.Empty, _xx__xxxx_x_xx_x__x_x__x, entity.Id, ____x_x_x__x__x_x__x_, Guid.Empty, _xx___xxxx_xx_xxx_xxxxxx, __xxx___x___x_x_xx_x);
                // Writes the serialized state under the scan id; this is the value that a
                // completed run later sets to null.
                he.hc._xxxxxx___x_xx___x_x___._x___x_xxxxx_____x__xx_x(he._x____x____x_x__x_____.__xxxxx_x___xx_x____x___, he._x____x____x_x__x_____._x_x_xx_x_x____xx___x.__x_xx____x_x__x_x_x_xx, he._x_x__x_xx____x____x__x.__xx__xx_x_xx__x___xx_xx());
                // Restarting after the save means the next checkpoint comes at least 60000 ms
                // later.
                _x_x_x___xxx__x_xx_x_.Restart();
            }
        }
        /// <summary>
        /// A throttled progress report only, used as the callback from entity processing so that
        /// reports continue inside long per-entity work.
        /// </summary>
        internal void hj()
        {
            if (__xxx______x__xx__x__.ElapsedMilliseconds > 500)
            {
                he.hc.____xxxx__x_x_x____xxxxx(he._x____x____x_x__x_____.__xxxxx_x___xx_x____x___, he._x_______x_xxx___xx__x_x, he.____xx__x__xxx_xxxxx___x, _xx__xxxx_x_xx_x__x_x__x, ____x_x_x__x__x_x__x_, __xxx___x___x_x_xx_x, ref __xxx______x__xx__x__);
            }
        }
        /// <summary>
        /// The per-item callback for phase four. Its checkpoints store the item id in the second
        /// Guid slot, so on resume the first and third phases are both skipped.
        /// </summary>
        internal void hk(___x__xxxxxxx___xxx_x___._x_x_x_xxxxx__x_xxx___x_ item)
        {
            // Items with a non-empty SourceId return here, so they are neither processed nor
            // counted, and they can never trigger a progress report or a checkpoint.
            if (item.SourceId is Guid sourceId && sourceId != Guid.Empty)
            {
                return;
            }

            he.hc.__xx_xxxxxxxx___xxxx_x__(item, he._x____x____x_x__x_____._x_x_xx_x_x____xx___x._xx____x__x__xxxx__x__, "", 0);
            // This counter is the one the final phase-four log line reports.
            _xx___xxxx_xx_xxx_xxxxxx++;
            if (__xxx______x__xx__x__.ElapsedMilliseconds > 500)
            {
                he.hc.____xxxx__x_x_x____xxxxx(he._x____x____x_x__x_____.__xxxxx_x___xx_x____x___, he._x_______x_xxx___xx__x_x, he.____xx__x__xxx_xxxxx___x, _xx__xxxx_x_xx_x__x_x__x, ____x_x_x__x__x_x__x_, __xxx___x___x_x_xx_x, ref __xxx______x__xx__x__);
            }
            if (_x_x_x___xxx__x_xx_x_.ElapsedMilliseconds > 60000)
            {
                he.hc.___x__xx___xx__x_xxxx_x();
                he._x_x__x_xx____x____x__x.__x_____xx_x__x_xx__xx_(__xxx__xx_x_x___x__xx_xx, Guid.Empty, _xx__xxxx_x_xx_x__x_x__x, Guid.Empty, ____x_x_x__x__x_x__x_, item.Id, _xx___xxxx_xx_xxx_xxxxxx, __xxx___x___x_x_xx_x);
                he.hc._xxxxxx___x_xx___x_x___._x___x_xxxxx_____x__xx_x(he._x____x____x_x__x_____.__xxxxx_x___xx_x____x___, he._x____x____x_x__x_____._x_x_xx_x_x____xx___x.__x_xx____x_x__x_x_x_xx, he._x_x__x_xx____x____x__x.__xx__xx_x_xx__x___xx_xx());
                _x_x_x___xxx__x_xx_x_.Restart();
            }
        }
    }

    private sealed partial class z
    {
        /// <summary>
        /// Maps each entity id to the ids of its related entities. Only entities with at least one
        /// related entity are added.
        /// </summary>
        public Dictionary<Guid, List<Guid>> ______xx___xxx__x_x__xx_;
        /// <summary>
        /// Counts the entities added to the map, so it always equals the number of map entries.
        /// </summary>
        public int ____x_xx___x__xx__xxx;
        public y hl;
        /// <summary>
        /// The per-entity callback for the first phase. It loads the entity with its related data
        /// and records the related ids.
        /// </summary>
        internal void hm(___x__xxxxxxx___xxx_x___._x_xx__x__x____x_x_x_x entity)
        {
            ___x__xxxxxxx___xxx_x___.___x_x__xx_xxxx_xx_xx_x_.__x____xx_xxxx__x___xx_ entityComplex = null;
            try
            {
                // If loading throws, the error is logged and the entity is skipped: entityComplex
                // stays null and the scan goes on.
                entityComplex = hl.he._x____x____x_x__x_____._x_x_xxxxxxx____x__xx(entity.Id, true, true).Data;
            }
            catch (Exception ex)
            {
                __xx____xx_x_xxx____xxx_.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(ex.Message, Array.Empty<object>()), 2442);
            }
            if (entityComplex /* the control allows a fast check of being not null */ != null && entityComplex._x___xxx_xxx__x_xx_xxxx.Count > 0)
            {
                // Dictionary.Add throws on an id already present. That throw happens outside the
                // try and ends the whole run through the caller's catch.
                ______xx___xxx__x_x__xx_.Add(entity.Id, entityComplex._x___xxx_xxx__x_xx_xxxx.Select(related => related.Id).ToList());
                ____x_xx___x__xx__xxx++;
            }

            // This phase uses the shared 500 ms stopwatch only to refresh a timestamp for the scan
            // id, not to send a progress report.
            if (hl.__xxx______x__xx__x__.ElapsedMilliseconds > 500)
            {
                // AddOrUpdate inserts or overwrites the current UTC time. The throttle stopwatch
                // is then restarted, so the timestamp is written at most about twice a second.
                hl.he.hc._xxxxx__x___x__xxx_x_x__.AddOrUpdate(hl.he._x____x____x_x__x_____.__xxxxx_x___xx_x____x___, DateTime.UtcNow, (_, _) => DateTime.UtcNow);
                hl.__xxx______x__xx__x__.Restart();
            }

        }

    }
    #endregion
}
