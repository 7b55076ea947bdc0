/*
 * Walks one brain's content in three passes and counts what it handles. The first pass maps each
 * node to its child ids and then walks the nodes from a stored start id using that map. The second
 * pass handles links and the third handles calendar events, and a saved-state object can supply
 * start positions and counters so later passes resume. About once a minute the counters and
 * current position are written back to that state. A cancellation source is registered for the
 * brain before the passes, and the finally block always runs after success, error or an early
 * cancelled return.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx;

namespace WelreLio.Search.Indexing;

public partial class LuceneSearcher : ISearcher, IDisposable
{
    private sealed partial class x
    {
        /// <summary>
        /// Any exception inside the inner try is logged and recorded rather than rethrown, so
        /// callers see failure only through the callbacks and the collections on hc.
        /// </summary>
        public async Task _xxx_xx_x__x_x___xxx_()
        {
            // Stays empty on success; the finally block uses IsNullOrEmpty on it to choose between
            // this text and a fixed message for the callback.
            string _xx__xxxx__x_xxxxx__ = "";
            try
            {
                try
                {
                    // Three separate timers: this one measures the whole run for the final log
                    // line.
                    Stopwatch _xx_xxxxx_x_x_x__x = Stopwatch.StartNew();
                    // Throttles progress reporting to roughly every 500 ms; it is passed by ref to
                    // the reporting call.
                    Stopwatch __xx___x_xxxxx____xxxx_x = Stopwatch.StartNew();
                    // Checkpoint timer: the per-item code saves state and restarts it once it
                    // passes 60 seconds.
                    Stopwatch __x___xx___x_x__x__xx_x = Stopwatch.StartNew();
                    __x_xxxxxx_x____x__xx_xx?.Invoke(_x___x__x__x_xxxx_____x);
                    // Defaults to now and is replaced by the saved start time on resume; it is
                    // stored with every checkpoint and at the end.
                    DateTime __xx_x_xxx______x___x__x = DateTime.UtcNow;
                    // Four running counters, restored together on resume and reported and saved as
                    // a group.
                    int __x_xx_x_xx_____x____x__ = 0;
                    int _____x__x_xxxx_x__ = 0;
                    int __x_x_xxxxxx_xxx___x_ = 0;
                    int ___xxx_xxxx_x_x_xxx_____ = 0;

                    bool skipTreePass = false;
                    bool skipEntryPass = false;

                    if (_x_xxx_xxx_x__xx_x_x_xx)
                    {
                        __xx_x_xxx______x___x__x = ______x_x_xx__x_x______x._xxxxxx_xxx_x_x_xx__xx_x;
                        __x_xx_x_xx_____x____x__ = ______x_x_xx__x_x______x._xx_x_x_xx_x_xxx__x__xx_;
                        _____x__x_xxxx_x__ = ______x_x_xx__x_x______x.___x_xx__x__x_xxxxxxxx_;
                        __x_x_xxxxxx_xxx___x_ = ______x_x_xx__x_x______x.__xx__x_xxxxx___x___x_xx;
                        ___xxx_xxxx_x_x_xxx_____ = ______x_x_xx__x_x______x._xxxxx_xx__x_xx__x__x___;
                        // Any saved link or calendar position means the node passes already
                        // finished before that checkpoint. For example, a saved link id with an
                        // empty calendar id skips only the node passes, while a saved calendar id
                        // skips both node and link passes.
                        skipTreePass = ______x_x_xx__x_x______x._xx__xx__x_____xxxx_xx != Guid.Empty || ______x_x_xx__x_x______x.___x__x_xxxxx_xx_xx_xx_x != Guid.Empty;
                        skipEntryPass = ______x_x_xx__x_x______x.___x__x_xxxxx_xx_xx_xx_x != Guid.Empty;
                    }
                    else
                    {
                        // Runs only on a fresh start, never when state is restored.
                        hc._x_xx_xxxxxxx__xx_xxx___(_xx_xx__x__x_xxxx_xx_x_.BrainId);
                    }
                    // The status for the brain starts at 0 here and is set to 14 only after all
                    // passes succeed; the finally block tests for 14.
                    hc._xxxxx_xx___xx_______x_x.______x_xxx____x___x(_xx_xx__x__x_xxxx_xx_x_.BrainId, 0);
                    CancellationTokenSource _xx_xxx__x___x_xxx_ = new CancellationTokenSource();
                    // Each pass receives this token, and the method returns after any pass that
                    // ends with cancellation requested.
                    hc.__x_x___x___xxx____xx___.TryAdd(_xx_xx__x__x_xxxx_xx_x_.BrainId, _xx_xxx__x___x_xxx_);

                    // Shared throttled report for the link and calendar passes; it captures the
                    // counters so each call sends current values.
                    void ReportProgress()
                    {
                        if (__xx___x_xxxxx____xxxx_x.ElapsedMilliseconds > 500)
                        {
                            hc._xx_xx__xx_x_xx__x__x_xx(_xx_xx__x__x_xxxx_xx_x_.BrainId, _x__xxx_x_x_x__xxx_xxx_x, _x___x__x__x_xxxx_____x, __x_xx_x_xx_____x____x__, _____x__x_xxxx_x__, __x_x_xxxxxx_xxx___x_, ref __xx___x_xxxxx____xxxx_x);
                        }
                    }

                    if (!skipTreePass)
                    {
                        // Holds only nodes with at least one child, and the count on the next line
                        // counts those parent nodes.
                        Dictionary<Guid, List<Guid>> _xxxxx_x_x__xx_x__x__ = new Dictionary<Guid, List<Guid>>();
                        int _x_xx__x___x_x__xx__x_ = 0;
                        _xx_xx__x__x_xxxx_xx_x_._xx__x___xx_x_x__x_xx_xx((__x___x_x_xxx_x_xx_x node) =>
                        {
                            _x___x__xx_____x__x__xx_ nodeData = null;
                            try
                            {
                                // A failed lookup is logged and the node is treated as childless,
                                // so one bad node does not stop the scan.
                                nodeData = _xx_xx__x__x_xxxx_xx_x_.GetPlex(node.Id, true, true).Data;
                            }
                            catch (Exception ex)
                            {
                                Log.Error(StringFormat.Format(ex.Message), 2442);
                            }
                            if (nodeData != null && nodeData.__x_xxx______xxxx______x.Count > 0)
                            {
                                // Dictionary.Add throws on a repeated node id.
                                _xxxxx_x_x__xx_x__x__.Add(node.Id, nodeData.__x_xxx______xxxx______x.Select(child => child.Id).ToList());
                                _x_xx__x___x_x__xx__x_++;
                            }
                            // During this scan no progress counts are sent; only a per-brain
                            // timestamp on hc is refreshed, and the throttle is restarted here
                            // directly.
                            if (__xx___x_xxxxx____xxxx_x.ElapsedMilliseconds > 500)
                            {
                                hc.___x_x__xxx_x____x_xxx_.AddOrUpdate(_xx_xx__x__x_xxxx_xx_x_.BrainId, DateTime.UtcNow, (_, _) => DateTime.UtcNow);
                                __xx___x_xxxxx____xxxx_x.Restart();
                            }
                        }, _xx_xxx__x___x_xxx_);
                        // Returning here still runs the finally block, which sees a status other
                        // than 14.
                        if (_xx_xxx__x___x_xxx_.IsCancellationRequested) return;
                        // Logs the brain id and the number of parent nodes collected.
                        Log.Info(StringFormat.Format(
                            DecodeString("Yyz@T\u0013x3)&8}", "") + $"{_xx_xx__x__x_xxxx_xx_x_.BrainId}" +
                            DecodeString("°±ßðÒ\u008D", "") + $"{_x_xx__x___x_x__xx__x_}" +
                            DecodeString("", "") + $"{_xx_xx__x__x_xxxx_xx_x_.BrainId}" +
                            DecodeString("", "²\u0085«Dl\u009EÃ!xÊÛè0ct\u0095")), 2461);

                        // The second walk starts from the saved node position and receives the
                        // child map, and it advances the first counter by ref.
                        _xx_xx__x__x_xxxx_xx_x_.____x_x__x__xxxx_x__x(______x_x_xx__x_x______x._x___xx_xx_x__xxxxxxxx__, (__x___x_x_xxx_x_xx_x node) =>
                        {
                            _xx_xx__x__x_xxxx_xx_x_._x__xx_x__x_xx_xx_xxx(node, _xxxxx_x_x__xx_x__x__, ref __x_xx_x_xx_____x____x__);
                        }, _xx_xxx__x___x_xxx_);
                        if (_xx_xxx__x___x_xxx_.IsCancellationRequested) return;
                        Log.Info(StringFormat.Format(
                            DecodeString("", "\u0010¸\u000FËw^¼ò°âoA\u0086") + $"{_xx_xx__x__x_xxxx_xx_x_.BrainId}" +
                            DecodeString("", "·$«\tC\u0094Ø¨(7") + $"{__x_xx_x_xx_____x____x__}" +
                            DecodeString("k&1\u000F\u0012\t\u001D\u0008ðªøö¿ÄßÕÒ¬é", "M:ë×´éÅ\u0011\r]") + $"{_xx_xx__x__x_xxxx_xx_x_.BrainId}" +
                            DecodeString("\u0080ÓÁ\u0095Õ\u00AD®´\u00A0ñ", "")), 2497);
                    }

                    if (!skipEntryPass)
                    {
                        // Starts at the saved link id, which is how a checkpoint from this pass
                        // resumes.
                        _xx_xx__x__x_xxxx_xx_x_._xxxx_x__x_xxx__xxx_x__(______x_x_xx__x_x______x._xx__xx__x_____xxxx_xx, (ILink entry) =>
                        {
                            // The handler updates two counters by ref and gets a callback that
                            // repeats the same 500 ms throttled report while it works on one link.
                            hc.__x_xxx___xx_x__x_x__xx_(_xx_xx__x__x_xxxx_xx_x_, entry, null, ref __x_x_xxxxxx_xxx___x_, ref ___xxx_xxxx_x_x_xxx_____, false, () =>
                            {
                                if (__xx___x_xxxxx____xxxx_x.ElapsedMilliseconds > 500)
                                {
                                    hc._xx_xx__xx_x_xx__x__x_xx(_xx_xx__x__x_xxxx_xx_x_.BrainId, _x__xxx_x_x_x__xxx_xxx_x, _x___x__x__x_xxxx_____x, __x_xx_x_xx_____x____x__, _____x__x_xxxx_x__, __x_x_xxxxxx_xxx___x_, ref __xx___x_xxxxx____xxxx_x);
                                }
                            });
                            _____x__x_xxxx_x__++;
                            ReportProgress();

                            // Saves the current link id with an empty calendar id, so a resume
                            // from this checkpoint skips the node passes and continues the links.
                            if (__x___xx___x_x__x__xx_x.ElapsedMilliseconds > 60 * 1000)
                            {
                                hc.__x__x__x_xx_xx_xxx___();
                                ______x_x_xx__x_x______x.__x_xx__x__x__x___xx__xx(__xx_x_xxx______x___x__x, Guid.Empty, __x_xx_x_xx_____x____x__, entry.Id, _____x__x_xxxx_x__, Guid.Empty, ___xxx_xxxx_x_x_xxx_____, __x_x_xxxxxx_xxx___x_);
                                hc._xxxxx_xx___xx_______x_x.___xx___xxxxxxx_x__x____(_xx_xx__x__x_xxxx_xx_x_.BrainId, _xx_xx__x__x_xxxx_xx_x_.Brain.UserId, ______x_x_xx__x_x______x.____x_x__xx_xx_x__xxxxx());
                                __x___xx___x_x__x__xx_x.Restart();
                            }
                        }, _xx_xxx__x___x_xxx_);
                        if (_xx_xxx__x___x_xxx_.IsCancellationRequested) return;
                        Log.Info(StringFormat.Format(
                            DecodeString("_s@NJ\u0019\u00025/<2C", "-x\tg®Íþ$h") + $"{_xx_xx__x__x_xxxx_xx_x_.BrainId}" +
                            DecodeString("qr\u0015\t\t\u0005U\u0015íîôàöÈÊ\u0094Ø\u00AD¤\u00A0»»\u0091\u0089ÝÚCmtrz\u0005", "") + $"{_____x__x_xxxx_x__}" +
                            DecodeString("", "åä(¸á\u0095)¢\u001A") + $"{_xx_xx__x__x_xxxx_xx_x_.BrainId}" +
                            DecodeString("", "")), 2536);
                    }

                    // Runs on every start or resume, starting at the saved calendar id.
                    _xx_xx__x__x_xxxx_xx_x_.___x___xxx_xxx___xxx__x_(______x_x_xx__x_x______x.___x__x_xxxxx_xx_xx_xx_x, (BrainCalendarEvent item) =>
                    {
                        // Events that carry a non-empty SourceId are skipped and not counted.
                        if (item.SourceId != null && item.SourceId != Guid.Empty) return;
                        hc.___xx_x_xxxxx___xx__x_(item, _xx_xx__x__x_xxxx_xx_x_.Brain._x__x_x_xx_x__xxxxxx_xxx, "", 0);
                        ___xxx_xxxx_x_x_xxx_____++;
                        ReportProgress();

                        if (__x___xx___x_x__x__xx_x.ElapsedMilliseconds > 60 * 1000)
                        {
                            hc.__x__x__x_xx_xx_xxx___();
                            // Saves the current event id with an empty link id; because a calendar
                            // id is set, a resume skips both earlier passes.
                            ______x_x_xx__x_x______x.__x_xx__x__x__x___xx__xx(__xx_x_xxx______x___x__x, Guid.Empty, __x_xx_x_xx_____x____x__, Guid.Empty, _____x__x_xxxx_x__, item.Id, ___xxx_xxxx_x_x_xxx_____, __x_x_xxxxxx_xxx___x_);
                            hc._xxxxx_xx___xx_______x_x.___xx___xxxxxxx_x__x____(_xx_xx__x__x_xxxx_xx_x_.BrainId, _xx_xx__x__x_xxxx_xx_x_.Brain.UserId, ______x_x_xx__x_x______x.____x_x__xx_xx_x__xxxxx());
                            __x___xx___x_x__x__xx_x.Restart();
                        }
                    }, _xx_xxx__x___x_xxx_);
                    if (_xx_xxx__x___x_xxx_.IsCancellationRequested) return;
                    Log.Info(StringFormat.Format(
                        DecodeString("", ";¯1*¬s¦") + $"{_xx_xx__x__x_xxxx_xx_x_.BrainId}" +
                        DecodeString("", "G \u000BÔÛ|0Á\u009An") + $"{___xxx_xxxx_x_x_xxx_____}" +
                        DecodeString("", "") + $"{_xx_xx__x__x_xxxx_xx_x_.BrainId}" +
                        DecodeString("", "Êd«\u0087tCO")), 2570);

                    hc.__x__x__x_xx_xx_xxx___();
                    // Marks completion with 14, then stores the start time and clears the saved
                    // state by passing null.
                    hc._xxxxx_xx___xx_______x_x.______x_xxx____x___x(_xx_xx__x__x_xxxx_xx_x_.BrainId, 14);
                    hc._xxxxx_xx___xx_______x_x.___xx_x__x_xxx_____x__x(_xx_xx__x__x_xxxx_xx_x_.BrainId, _xx_xx__x__x_xxxx_xx_x_.Brain.UserId, __xx_x_xxx______x___x__x);
                    hc._xxxxx_xx___xx_______x_x.___xx___xxxxxxx_x__x____(_xx_xx__x__x_xxxx_xx_x_.BrainId, _xx_xx__x__x_xxxx_xx_x_.Brain.UserId, (string)null);

                    // Completion callback with the same first argument as the start callback and
                    // three of the counters.
                    _x_x__xx__x_xxx_xxxx__xx?.Invoke(_x___x__x__x_xxxx_____x, __x_xx_x_xx_____x____x__, _____x__x_xxxx_x__, __x_x_xxxxxx_xxx___x_);
                    hc.__x_xx_xx__x__xx_x_x_x_++;

                    Log.Write(StringFormat.Format(
                        $"{_xx_xx__x__x_xxxx_xx_x_.BrainId}" +
                        DecodeString("ÌÝG~rsO\u0008fXY!3;7\u0007G\r\u001A\u0011óæôìúÂ\u008DÝÕâ", "") + $"{_xx_xxxxx_x_x_x__x.ElapsedMilliseconds}" +
                        DecodeString("·óÖ\u0082", "Û°\u000Fûáæ$a")), 2590);
                }
                catch (Exception _xx__xxxx_xx_xxx__)
                {
                    // Kept so the finally block can hand this text to the callback, and also added
                    // to the list on hc.
                    _xx__xxxx__x_xxxxx__ = DecodeString("SoVD@\u00197/'99C\u0003\u001F\u001C\u001Aþäúü\u0082ËÂÖ×«ìñ", "") + $"{_xx_xx__x__x_xxxx_xx_x_.BrainId}" +
                        DecodeString("ÂÉÎ°\u0084gnbmIH@\u000F\u001C", "\\è5f") + _xx__xxxx_xx_xxx__.Message;
                    hc._x___x_x____x__xx_______.Add(_xx__xxxx__x_xxxxx__);
                    Log.Error(StringFormat.Format(
                        DecodeString("", "") + $"{_xx_xx__x__x_xxxx_xx_x_.BrainId}" +
                        DecodeString("|KL6\u0002âíÿâôËÅ\u0088\u0099", "") + $"{_xx__xxxx_xx_xxx__}"), 2595);
                }
            }
            finally
            {
                // Awaited in finally so it runs after success, caught errors and cancelled returns
                // alike.
                await hc._x_____xx__x_xx__x____x_(_xx_xx__x__x_xxxx_xx_x_.BrainId);

                // Fires only when the status is not 14, which means the method failed or returned
                // before it reached the completion step. It also needs the first callback argument
                // to be among the map's values. The callback gets the recorded error or the fixed
                // message.
                if (hc._xxxxx_xx___xx_______x_x.__xxx__x_xx____x__x__(_xx_xx__x__x_xxxx_xx_x_.BrainId) != 14 && hc.__xx___x__x_x___x___x_x.Values.Contains(_x___x__x__x_xxxx_____x))
                {
                    _xx_x_x__xx_x_x____x__xx?.Invoke(_x___x__x__x_xxxx_____x, !string.IsNullOrEmpty(_xx__xxxx__x_xxxxx__)
                    ? _xx__xxxx__x_xxxxx__
                    : DecodeString("J|9EU\\ZNc%2;*\u0014\u0008\u0010[íû°þðÁÉËÓ¯¯ï¡¼\u0097Ë\u0091\u0098okjzqAO\u0012X.#n<2\u0007\u000F\tX\u0012çô´õÍÝ\u0090ÕÛå¯¼·\u0091\u0084\u008A\u0082\u0098+", ""));
                }
                // Called with false as the last step on every path.
                _xx_xx__x__x_xxxx_xx_x_._xx__x_xx__x_xxx_xxx__x_(false);
            }
        }
    }
}
