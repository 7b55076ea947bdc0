/*
 * Runs a three-stage indexing job that can resume from a checkpoint and reports its progress as it
 * goes. IndexingInternalAsync builds one y that holds the counters, two stopwatches and a start
 * time. Methods of y, and hm of z, are passed as per-item callbacks to the stage calls on
 * __xx_x_xxx__x_xxx_xx_xx, so every item updates those same counters. Every 60 s a checkpoint
 * passes the counters and the current item's Id to _x_x____x___xxxxx__xxxxx. A resumed run reads
 * its counters and Guids back from that same object and skips the stages they mark as done.
 */
#pragma warning disable
#nullable disable
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using Formatter = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx;

namespace WelreLio._xxxx_x_xx__xxx_xx__xx_x.__xxx_x_xx_xx_x_xxxx_
{
    public partial class _xx__x_x_x_x____x_xx_
    {
        #region Indexing
        private sealed partial class x
        {
            /// <summary>
            /// Stages run in a fixed order: listing (hm, then hn), then hi, then hk. Each stage is
            /// followed by a cancellation check and a log line. A stage is skipped only when the
            /// resume Guids say it already finished. Any early return or exception still reaches
            /// the finally block.
            /// </summary>
            internal async Task IndexingInternalAsync()
            {
                // Stays empty unless the catch block fills it. The finally block uses that to
                // choose between the caught message and its fallback text.
                var errorMessage = "";
                try
                {
                    try
                    {
                        var state = new y();
                        state.he = this;
                        // totalWatch times the whole run for the closing log line. The first state
                        // stopwatch limits progress reports to one every 500 ms. The second limits
                        // checkpoints to one every 60 s.
                        var totalWatch = Stopwatch.StartNew();
                        state._xxxxxx_x_x_xx_x_xxx_x__ = Stopwatch.StartNew();
                        state.___x_____x_xx__x__x__x_x = Stopwatch.StartNew();
                        _xx__xx_xx__xxxxx__xxx__?.Invoke(__xxx_x_xx_x_x___xxx_xx);

                        // On a fresh run the start time is now and every counter is zero. A
                        // resumed run overwrites all five values from the checkpoint object, so
                        // the totals carry on from where they were saved.
                        state._xx___x_xxx_xx______x__x = DateTime.UtcNow;
                        state._x_xxx___x_x____x__xxx_x = 0;
                        state._xx__xxx_x__xx__xx__x__ = 0;
                        state._xxx_x___xx__x__x__x_x__ = 0;
                        state.__xx__x_______x_x_xx___ = 0;

                        var resumeAfterListing = false;
                        var resumeInLastStage = false;

                        if (_x__x___x_x_x_x____x___x)
                        {
                            state._xx___x_xxx_xx______x__x = _x_x____x___xxxxx__xxxxx._x_xxx___xxxx_xxx_xxx_xx;
                            state._x_xxx___x_x____x__xxx_x = _x_x____x___xxxxx__xxxxx._______xxxxx__x__xxx__xx;
                            state._xx__xxx_x__xx__xx__x__ = _x_x____x___xxxxx__xxxxx._x__x___x___xx_xxxx_x__x;
                            state._xxx_x___xx__x__x__x_x__ = _x_x____x___xxxxx__xxxxx._xxx_x____xxx____x_xxxxx;
                            state.__xx__x_______x_x_xx___ = _x_x____x___xxxxx__xxxxx.___xx___x___x__x_x__x___;

                            // Either Guid being non-empty means the listing stage already
                            // finished. Only the Guid passed to the last stage also skips stage
                            // two. Example: first Guid set and second empty means the run
                            // re-enters stage two.
                            resumeAfterListing = _x_x____x___xxxxx__xxxxx.___xxx_x_x___xx_x__x__xx != Guid.Empty
                                                 || _x_x____x___xxxxx__xxxxx._xxxx_xx____x__x_xx__x_x != Guid.Empty;
                            resumeInLastStage = _x_x____x___xxxxx__xxxxx._xxxx_xx____x__x_xx__x_x != Guid.Empty;
                        }
                        else
                        {
                            // Called only on a fresh run, never when resuming.
                            hc.___xxxxx___xx__x_xxx_x_(__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_);
                        }

                        // Status starts at 0. Only a run that gets past all three stages sets it
                        // to 14, and the finally block checks for that value.
                        hc._x_x_____xxx____x_xxxx__._xxx_x___xx_x__xxx_x__x(__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_, 0);
                        var cancellation = new CancellationTokenSource();
                        // The source is registered under this run's id with TryAdd. A code holding
                        // that entry can signal it, and each stage stops once it is signalled.
                        hc._x__xxx_xxx_x_x_x_x___.TryAdd(__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_, cancellation);

                        // hm fills listing.__xx_xxxx_____x___x_xx with one entry per item that has
                        // children, and counts those items. The second call then receives hn.
                        if (!resumeAfterListing)
                        {
                            var listing = new z();
                            listing.hl = state;
                            listing.__xx_xxxx_____x___x_xx = new Dictionary<Guid, List<Guid>>();
                            listing.__x_x_xx_xx_x___x_xxxxx_ = 0;

                            __xx_x_xxx__x_xxx_xx_xx._xxxx_x_x_x_xxx__x___xxx(listing.hm, cancellation);
                            // Returning here skips setting status 14. The finally block therefore
                            // sees an unfinished run.
                            if (cancellation.IsCancellationRequested)
                                return;

                            ____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(Formatter.__xxx__xxx_xx______xx__(string.Concat(new string[]
                            {
                                _xx_xx__x_____x___xxx_x("»\u0097emw6_VJ[W`", ""),
                                $"{__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_}",
                                _xx_xx__x_____x___xxx_x(";(Hyi\u0004", ""),
                                $"{listing.__x_x_xx_xx_x___x_xxxxx_}",
                                _xx_xx__x_____x___xxx_x("", ""),
                                $"{__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_}",
                                _xx_xx__x_____x___xxx_x("¾ÑÃ\u0093Ó¯¬ª®ó", "\u009D¦\u008AÏ>vrWÊÄ¬Zì")
                            }), Array.Empty<object>()), 2461);

                            __xx_x_xxx__x_xxx_xx_xx._xxxx____x_x_xxx_xx___(_x_x____x___xxxxx__xxxxx.____xx_xxxxx___x_x_x_, listing.hn, cancellation);
                            if (cancellation.IsCancellationRequested)
                                return;

                            ____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(Formatter.__xxx__xxx_xx______xx__(string.Concat(new string[]
                            {
                                _xx_xx__x_____x___xxx_x("", "\u001BúWZÄ\u0018É'"),
                                $"{__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_}",
                                _xx_xx__x_____x___xxx_x("", "³`ÐÎî"),
                                $"{listing.hl._x_xxx___x_x____x__xxx_x}",
                                _xx_xx__x_____x___xxx_x(">QD\\O& ;%}\r\u0005R\u001Bòæçû¼", "Ë¡ÄëlI\u0099"),
                                $"{__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_}",
                                _xx_xx__x_____x___xxx_x("+fv\0N@QY;d", "")
                            }), Array.Empty<object>()), 2497);
                        }

                        // Receives the resume Guid as its first argument and hi as the per-item
                        // callback.
                        if (!resumeInLastStage)
                        {
                            __xx_x_xxx__x_xxx_xx_xx.__xxx____x_____x_x______(_x_x____x___xxxxx__xxxxx.___xxx_x_x___xx_x__x__xx, state.hi, cancellation);
                            if (cancellation.IsCancellationRequested)
                                return;

                            ____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(Formatter.__xxx__xxx_xx______xx__(string.Concat(new string[]
                            {
                                _xx_xx__x_____x___xxx_x("Èæëóå\u0084éÀØ©©î", "\u0005×µî\u0086¡"),
                                $"{__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_}",
                                _xx_xx__x_____x___xxx_x("", "ÓÏ\u0086äReã\u0084Ñ£"),
                                $"{state._xx__xxx_x__xx__xx__x__}",
                                _xx_xx__x_____x___xxx_x("«þðÎÌÝ\u0095Õ\u00ADê³ª¾\u008F\u0083Ô", "h\u000E\u000B\n\u0083QÉ¬Õ"),
                                $"{__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_}",
                                _xx_xx__x_____x___xxx_x("", "")
                            }), Array.Empty<object>()), 2536);
                        }

                        // The last stage always runs, resumed or not. Its first argument is the
                        // Guid that also set resumeInLastStage.
                        __xx_x_xxx__x_xxx_xx_xx.__xxxx_x_x_x_x_x_xx_____(_x_x____x___xxxxx__xxxxx._xxxx_xx____x__x_xx__x_x, state.hk, cancellation);
                        if (cancellation.IsCancellationRequested)
                            return;

                        ____xxx_x_x___x_x_xx_x._xx_xxx_xxx__x__xx____x(Formatter.__xxx__xxx_xx______xx__(string.Concat(new string[]
                        {
                            _xx_xx__x_____x___xxx_x("", "Ì\u0097\u008E®¯)ò"),
                            $"{__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_}",
                            _xx_xx__x_____x___xxx_x("", "jàH;\u001F3&6%F®ªP&"),
                            $"{state.__xx__x_______x_x_xx___}",
                            _xx_xx__x_____x___xxx_x("j4.:\u0008\u0019\u0007[ëç°õìÄÅÝ\u009A", ""),
                            $"{__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_}",
                            _xx_xx__x_____x___xxx_x("0cq\u0005E]^$0a", "O\u008B\u00023¥îÔ")
                        }), Array.Empty<object>()), 2570);

                        // Completion steps follow. Status becomes 14 and a value is recorded with
                        // the start time. The value written at each checkpoint is cleared to null,
                        // and the completion handler gets the first three counters.
                        hc._xx_xxx_x______x_x__x_();
                        hc._x_x_____xxx____x_xxxx__._xxx_x___xx_x__xxx_x__x(__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_, 14);
                        hc._x_x_____xxx____x_xxxx__._x_xxxxx_x_x_____x__x__(__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_, __xx_x_xxx__x_xxx_xx_xx.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_, state._xx___x_xxx_xx______x__x);
                        hc._x_x_____xxx____x_xxxx__._xx_xx_xxxx_____xxx_x_xx(__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_, __xx_x_xxx__x_xxx_xx_xx.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_, (string)null);
                        ___x_xx_xxx_x__xx__xxx_?.Invoke(__xxx_x_xx_x_x___xxx_xx, state._x_xxx___x_x____x__xxx_x, state._xx__xxx_x__xx__xx__x__, state._xxx_x___xx__x__x__x_x__);
                        // Counts successful runs. It is never reached on cancellation or after an
                        // exception.
                        hc._x___x____xx__xxx_xx_++;

                        ____xxx_x_x___x_x_xx_x._x_xxx_x_xx_xx__x__xx__(Formatter.__xxx__xxx_xx______xx__(string.Concat(
                            $"{__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_}",
                            _xx_xx__x_____x___xxx_x("PQ:\rçäú»ëÇÔÒÆ¬¢´ú\u0082\u0087\u0082\u0086\u0091`xv~\u0001AA\u0016", ""),
                            $"{totalWatch.ElapsedMilliseconds}",
                            _xx_xx__x_____x___xxx_x("\u00ADùè\u008C", "âafâ£~È2£\u008A\u00A0#")), Array.Empty<object>()), 2590);
                    }
                    catch (Exception ex)
                    {
                        // The error text joins a fixed prefix, the run id and the exception
                        // message. It is added to the shared error list and logged with the full
                        // exception.
                        string prefix = _xx_xx__x_____x___xxx_x("\u0092¬\u0097\u0083\u0081Úuay{{\u0005E]^$0&8:D\t\0\u0018éé®·", "÷üÉ\u0019Ò\u0096qLÍùìâ");
                        errorMessage = string.Concat(prefix, $"{__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_}", _xx_xx__x_____x___xxx_x("", "\u0013á!«ÆMï¢Z\u0085Óê"), ex.Message);
                        hc._x___x___x___xxx_xxx_xxx.Add(errorMessage);
                        ____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(Formatter.__xxx__xxx_xx______xx__(string.Concat(
                            _xx_xx__x_____x___xxx_x("", "BMÛ\u000Eý\u0002T¹,wUný"),
                            $"{__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_}",
                            _xx_xx__x_____x___xxx_x("¦¥²ÜØÄËÅÈª¥¿âÿ", "ûv\u008D\u0084\u000C¯"),
                            $"{ex}"), Array.Empty<object>()), 2595);
                    }
                }
                finally
                {
                    // Awaited on every exit path: success, cancellation or exception.
                    await hc.__x__x_xxx__x__x_x_x_x_x(__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_);

                    // The failure handler fires only when status is not 14 and the shared
                    // dictionary still holds this run's value. If no exception was caught, it gets
                    // the fixed fallback text.
                    if (hc._x_x_____xxx____x_xxxx__._____xx__xxx_x_x_x___x(__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_) != 14
                        && hc._xxxx___xxxxx__xx_xxx__x.Values.Contains(__xxx_x_xx_x_x___xxx_xx))
                    {
                        _xxx_xxxx___xx_xx____?.Invoke(__xxx_x_xx_x_x___xxx_xx, !string.IsNullOrEmpty(errorMessage)
                            ? errorMessage
                            : _xx_xx__x_____x___xxx_x("¬\u009AÛfxcwm\u0006BWX7;53~\n\u001ES\u0013ïìêîôÊÌ\u0092Î¡´î¶½\u008D\u0089\u0094\u0094lbj5}MN\u0011QQ\"(,{\u000F\u0008\tW\u0010êø³øÄ\u0088ÌÙÐ´§·\u00AD\u0085É", "m»xLU\u0093ô\u0089æ];"));
                    }

                    // Always the last step of the run.
                    __xx_x_xxx__x_xxx_xx_xx.__x__x_xx______x_xxxx_(false);
                }
            }
        }

        /// <summary>
        /// Shared per-run state. Stage callbacks change these counters in place. They are also
        /// passed by ref to __x_xx___x_x_xx_x____x_, so that call can change them too.
        /// </summary>
        private sealed class y
        {
            /// <summary>
            /// Progress throttle. It is passed by ref to _xx_xxx__xx_x_x__x_xx_, which gets the
            /// chance to reset or replace it. hm restarts it directly.
            /// </summary>
            public Stopwatch _xxxxxx_x_x_xx_x_xxx_x__;
            public int _xxx_x___xx__x__x__x_x__;
            public int __xx__x_______x_x_xx___;
            public int _x_xxx___x_x____x__xxx_x;
            public int _xx__xxx_x__xx__xx__x__;
            /// <summary>
            /// Checkpoint timer. It is restarted only after a checkpoint has been written.
            /// </summary>
            public Stopwatch ___x_____x_xx__x__x__x_x;
            public DateTime _xx___x_xxx_xx______x__x;
            /// <summary>
            /// Link back to the running x, which gives access to hc, the ids and the checkpoint
            /// object.
            /// </summary>
            public x he;

            /// <summary>
            /// Sends a progress report only once more than 500 ms have passed on the throttle
            /// stopwatch. Otherwise it does nothing.
            /// </summary>
            internal void hh()
            {
                if (_xxxxxx_x_x_xx_x_xxx_x__.ElapsedMilliseconds > 500)
                {
                    he.hc._xx_xxx__xx_x_x__x_xx_(he.__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_, he._x_xx____xx_xxxxx_xx_, he.__xxx_x_xx_x_x___xxx_xx, _x_xxx___x_x____x__xxx_x, _xx__xxx_x__xx__xx__x__, _xxx_x___xx__x__x__x_x__, ref _xxxxxx_x_x_xx_x_xxx_x__);
                }
            }

            /// <summary>
            /// Per-item callback for stage two. The two counters passed by ref can be updated by
            /// the call, and hj is its progress hook. _xx__xxx_x__xx__xx__x__ then counts each
            /// item.
            /// </summary>
            internal void hi(_xx___xxxxxxxx_xx__x__xx item)
            {
                he.hc.__x_xx___x_x_xx_x____x_(he.__xx_x_xxx__x_xxx_xx_xx, item, null, ref _xxx_x___xx__x__x__x_x__, ref __xx__x_______x_x_xx___, false, hj);
                _xx__xxx_x__xx__xx__x__++;

                if (_xxxxxx_x_x_xx_x_xxx_x__.ElapsedMilliseconds > 500)
                {
                    he.hc._xx_xxx__xx_x_x__x_xx_(he.__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_, he._x_xx____xx_xxxxx_xx_, he.__xxx_x_xx_x_x___xxx_xx, _x_xxx___x_x____x__xxx_x, _xx__xxx_x__xx__xx__x__, _xxx_x___xx__x__x__x_x__, ref _xxxxxx_x_x_xx_x_xxx_x__);
                }

                // Once 60 s have passed, saves a checkpoint after _xx_xxx_x______x_x__x_ runs. The
                // current item.Id goes in the fourth slot and Guid.Empty in the second and sixth.
                // hk puts its Id in the sixth slot instead.
                if (___x_____x_xx__x__x__x_x.ElapsedMilliseconds > 60000)
                {
                    he.hc._xx_xxx_x______x_x__x_();
                    he._x_x____x___xxxxx__xxxxx._xxx_x__x_x__xx_x_xxx__x(_xx___x_xxx_xx______x__x, Guid.Empty, _x_xxx___x_x____x__xxx_x, item.Id, _xx__xxx_x__xx__xx__x__, Guid.Empty, __xx__x_______x_x_xx___, _xxx_x___xx__x__x__x_x__);
                    // Stores the value returned by the checkpoint object. Completion clears it to
                    // null.
                    he.hc._x_x_____xxx____x_xxxx__._xx_xx_xxxx_____xxx_x_xx(he.__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_, he.__xx_x_xxx__x_xxx_xx_xx.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_, he._x_x____x___xxxxx__xxxxx._x__x_____x___x_x_xx__xx());
                    ___x_____x_xx__x__x__x_x.Restart();
                }
            }

            /// <summary>
            /// Progress-only hook given to the stage-two item call. It reports under the same 500
            /// ms throttle and changes no counters.
            /// </summary>
            internal void hj()
            {
                if (_xxxxxx_x_x_xx_x_xxx_x__.ElapsedMilliseconds > 500)
                {
                    he.hc._xx_xxx__xx_x_x__x_xx_(he.__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_, he._x_xx____xx_xxxxx_xx_, he.__xxx_x_xx_x_x___xxx_xx, _x_xxx___x_x____x__xxx_x, _xx__xxx_x__xx__xx__x__, _xxx_x___xx__x__x__x_x__, ref _xxxxxx_x_x_xx_x_xxx_x__);
                }
            }

            /// <summary>
            /// Per-item callback for the last stage. It handles an item, then counts it in
            /// __xx__x_______x_x_xx___ and applies the same progress and checkpoint timing as hi.
            /// </summary>
            internal void hk(___xxx___xx_x_x____x_x_ item)
            {
                // Items whose SourceId holds a non-empty Guid are skipped and not counted. Only a
                // null or Guid.Empty SourceId goes on.
                if (item.SourceId is not null and not Guid.Empty)
                    return;

                he.hc.__xx__x_xxxx____x___x_xx(item, he.__xx_x_xxx__x_xxx_xx_xx.__x____x__xx_x_xx_xx__x._xxxxxx__x__x_xxx___x_xx, "", 0);
                __xx__x_______x_x_xx___++;

                if (_xxxxxx_x_x_xx_x_xxx_x__.ElapsedMilliseconds > 500)
                {
                    he.hc._xx_xxx__xx_x_x__x_xx_(he.__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_, he._x_xx____xx_xxxxx_xx_, he.__xxx_x_xx_x_x___xxx_xx, _x_xxx___x_x____x__xxx_x, _xx__xxx_x__xx__xx__x__, _xxx_x___xx__x__x__x_x__, ref _xxxxxx_x_x_xx_x_xxx_x__);
                }

                if (___x_____x_xx__x__x__x_x.ElapsedMilliseconds > 60000)
                {
                    he.hc._xx_xxx_x______x_x__x_();
                    he._x_x____x___xxxxx__xxxxx._xxx_x__x_x__xx_x_xxx__x(_xx___x_xxx_xx______x__x, Guid.Empty, _x_xxx___x_x____x__xxx_x, Guid.Empty, _xx__xxx_x__xx__xx__x__, item.Id, __xx__x_______x_x_xx___, _xxx_x___xx__x__x__x_x__);
                    he.hc._x_x_____xxx____x_xxxx__._xx_xx_xxxx_____xxx_x_xx(he.__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_, he.__xx_x_xxx__x_xxx_xx_xx.__x____x__xx_x_xx_xx__x.__x_______xxx__x_x___x_, he._x_x____x___xxxxx__xxxxx._x__x_____x___x_x_xx__xx());
                    ___x_____x_xx__x__x__x_x.Restart();
                }
            }
        }

        private sealed partial class z
        {
            /// <summary>
            /// Maps each item's Id to the Ids of the children that were found for it. Items with no
            /// data or no children get no entry.
            /// </summary>
            public Dictionary<Guid, List<Guid>> __xx_xxxx_____x___x_xx;
            /// <summary>
            /// Counts entries added to the map. It is logged with the run id after the first
            /// listing call.
            /// </summary>
            public int __x_x_xx_xx_x___x_xxxxx_;
            /// <summary>
            /// Shared run state. hm uses its throttle stopwatch and its link back to x.
            /// </summary>
            public y hl;

            /// <summary>
            /// Per-item callback for the listing stage. It records the children of one item and
            /// sends a heartbeat timestamp at most every 500 ms.
            /// </summary>
            internal void hm(___x______x_xx__x__x__ item)
            {
                _x__x_xx___x_xx_____x.___x__x_xxx_x__x__xx____ data = null;
                try
                {
                    // A failed fetch is logged and leaves data null, so the item is skipped and
                    // the stage continues.
                    data = hl.he.__xx_x_xxx__x_xxx_xx_xx._xx_xx_x_xx_xxx_x__x(item.Id, true, true).Data;
                }
                catch (Exception ex)
                {
                    ____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(Formatter.__xxx__xxx_xx______xx__(ex.Message, Array.Empty<object>()), 2442);
                }

                if (data is not null && data._xxxx___x_xxx_xx_x_xxxx_.Count > 0)
                {
                    // Dictionary.Add throws on a duplicate Id. That exception is not caught in hm.
                    __xx_xxxx_____x___x_xx.Add(item.Id, data._xxxx___x_xxx_xx_x_xxxx_.Select(t => t.Id).ToList());
                    __x_x_xx_xx_x___x_xxxxx_++;
                }

                if (hl._xxxxxx_x_x_xx_x_xxx_x__.ElapsedMilliseconds > 500)
                {
                    // Updates this run's timestamp to the current UTC time, adding the entry if
                    // none exists. It then restarts the shared throttle, which also delays y's
                    // next progress report.
                    hl.he.hc._xxxxx_xxx_x_xxx__x_x.AddOrUpdate(hl.he.__xx_x_xxx__x_xxx_xx_xx._x___x_xx___x_x__xx___x_, DateTime.UtcNow,
                        (_, _) => DateTime.UtcNow);
                    hl._xxxxxx_x_x_xx_x_xxx_x__.Restart();
                }
            }
        }
        #endregion
    }
}
