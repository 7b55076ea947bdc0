/*
 * Public query and permission helpers of a partial class. Most lookups of links, thoughts, related
 * ids and calendar events are handed to the same helper object, usually with a shared context
 * value read from `__x_xx__xxxxx__xxxx_xx__`. Permission checks come down to flags read from that
 * context, and a link check first loads the link and then tests both of its endpoint thoughts.
 * LoadQueuedUpdate rebuilds one queued update from three stored files opened in nested blocks. The
 * calendar queries read a local event store first, fill it from offline and online results, and
 * then answer from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrainCore = WelreLio._xxxxx_xxxx__x_xx____x;
using BrainResults = WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx;
using BrainModel = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using QueueModel = WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx;
using UiText = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x;
using StoreFiles = WelreLio._xxxxx_xxxx__x_xx____x._xxx_x_xx___xxx__x______;
using UserChars = WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx;
namespace WelreLio._x__xx_____x____xx_xx_x_ {
    public abstract partial class ____x_____xx_x_x_xx___xx {

        /// <summary>
        /// The helper takes the context first, then thoughtId, then number, so the argument order
        /// differs from this method's parameter order.
        /// </summary>
        public BrainResults.__xx____xxx_x_x____xx__x QueryLinkByNumber(int number, Guid thoughtId)
        {
            return __xx_____xx______xx_x_.___x_x___x__xxxxxxx_xx(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, thoughtId, number);
        }

        public BrainResults.__xx____xxx_x_x____xx__x QueryLinkBetween(Guid firstThoughtId,
            Guid secondThoughtId)
        {
            return __xx_____xx______xx_x_.__x_xx_xxx_____x_x__x_(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
                firstThoughtId, secondThoughtId);
        }

        public BrainResults.__xx____xxx_x_x____xx__x QueryLinkByText(string text)
        {
            return __xx_____xx______xx_x_._xx__xx_xx_x__xx__x____(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
                text);
        }

        /// <summary>
        /// Unlike its neighbours, this passes no context value, only the four ids and the kind, in
        /// the order they were received.
        /// </summary>
        public BrainResults.__xx____xxx_x_x____xx__x QueryLink(Guid firstId,
            Guid secondId, Guid thirdId, Guid fourthId,
            BrainModel._x_x__x_x___x_x_xxxx_ kind)
        {
            return __xx_____xx______xx_x_.__xxxx_______xxxx_xx__xx(firstId, secondId,
                thirdId, fourthId, kind);
        }

        /// <summary>
        /// This overload passes sourceId where the other thought queries pass the shared context
        /// value.
        /// </summary>
        public BrainResults.____x_xxxxx_xxx_x__x__ QueryThoughts(Guid sourceId, List<Guid> thoughtIds)
        {
            return __xx_____xx______xx_x_.__xxxx__x_xx_xxxx___x___(sourceId, thoughtIds);
        }

        /// <summary>
        /// Wraps the single id in a one-element list so the list-based helper call can be reused;
        /// QueryThoughts(List) makes the same call.
        /// </summary>
        public BrainResults.____x_xxxxx_xxx_x__x__ QueryThought(Guid thoughtId)
        {
            return __xx_____xx______xx_x_._xxxx__xx_x_x__x_x_xx_x_(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
                new List<Guid>() {thoughtId});
        }

        public BrainResults.____x_xxxxx_xxx_x__x__ QueryThoughts(List<Guid> thoughtIds)
        {
            return __xx_____xx______xx_x_._xxxx__xx_x_x__x_x_xx_x_(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
                thoughtIds);
        }

        /// <summary>
        /// The single id is wrapped in a one-element list and goes to the same helper call as the
        /// list overload below.
        /// </summary>
        public BrainResults.___x_xx_____x_____x____<List<Guid>> QueryRelatedIds(Guid id, Guid otherId,
            BrainModel._x_x__x_x___x_x_xxxx_ kind)
        {
            return __xx_____xx______xx_x_._x_______xxx_____x__xx__(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
                new List<Guid>() {id}, otherId, kind);
        }

        public BrainResults.___x_xx_____x_____x____<List<Guid>> QueryRelatedIds(List<Guid> ids, Guid otherId,
            BrainModel._x_x__x_x___x_x_xxxx_ kind)
        {
            return __xx_____xx______xx_x_._x_______xxx_____x__xx__(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
                ids, otherId, kind);
        }

        /// <summary>
        /// Reads the flag from the context on every call, so a change in the context is seen at
        /// once.
        /// </summary>
        public bool CanWrite()
        {
            return __x_xx__xxxxx__xxxx_xx__.__x_xxxx_x____x__x___xx_.____xx_x___xx_x__x_x____;
        }

        public bool CanManage()
        {
            return __x_xx__xxxxx__xxxx_xx__.__x_xxxx_x____x__x___xx_.____x________xx___xxx_x_;
        }

        /// <summary>
        /// Asks for thought permission on the Id of `_xx__xx_xxxxx__x_xxx__x`, so it follows the
        /// Thought branch of HasPermission.
        /// </summary>
        public bool CanWriteMaster()
        {
            return HasPermission(BrainModel.__xxx___xxxxxxxx_x__x_xx.Thought,
                _xx__xx_xxxxx__x_xxx__x.Id);
        }

        /// <summary>
        /// For Link, the link is loaded with a second argument of true, and both endpoint thoughts
        /// must pass. For Thought, the id is checked directly. Any other kind throws
        /// InvalidOperationException, with the kind appended to the message.
        /// </summary>
        public bool HasPermission(BrainModel.__xxx___xxxxxxxx_x__x_xx kind, Guid id)
        {
            switch (kind)
            {
                case BrainModel.__xxx___xxxxxxxx_x__x_xx.Link:
                    var oLink = _x_x__x_xx___x__xx___xxx(id, true);
                    if (!oLink._x___xxx_x_x__x_x_x__x_())
                    {
                        // When the link cannot be loaded, a formatted entry with the id as its
                        // format argument and 3335 as its second argument is written, and the
                        // check fails without testing either thought.
                        _x__xx__x_xx___xxx__xxxx.___x__xx___xxxxxxx_x____(UserChars.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx("", "7,¤½ü\u009A"), new object[] { id }), 3335);
                        return false;
                    }
                    // && short-circuits, so ThoughtIdB is only tested when ThoughtIdA passes.
                    return CanWriteThought(oLink.Link.ThoughtIdA) &&
                        CanWriteThought(oLink.Link.ThoughtIdB);
                case BrainModel.__xxx___xxxxxxxx_x__x_xx.Thought:
                    return CanWriteThought(id);
                default:
                    throw new InvalidOperationException(_____x_x__x__x_x__x__xxx(">ååüöÔ\u0087ÊÐÈ¦¸¼±±\u0083Í\u0091\u009Fj~pzvJD@Bb&6w;\u000B\u0018\u001A\u000Eø¨ûïíÁ\u0091\u0092", "dUØê-\u000Bh¸X\u00AD¤ý") + kind);
            }
        }

        private bool CanWriteThought(Guid thoughtId)
        {
            return __x_xx__xxxxx__xxxx_xx__.__x_xxxx_x____x__x___xx_.____xx_x___xx_x__x_x____;
        }

        /// <summary>
        /// On refusal, two localized texts are shown before false is returned, so callers can
        /// simply stop when the result is false without telling the user themselves.
        /// </summary>
        public bool EnsureWritable(Guid thoughtId)
        {
            if (!HasPermission(BrainModel.__xxx___xxxxxxxx_x__x_xx.Thought, thoughtId))
            {
                _x__x___xxxxx_x_xx___xxx._xxxxxxxx__x_x_x_x___x_x(UiText.GetText(_____x_x__x__x_x__x__xxx("¢\u0084\u0095\u0097lm?Y|EHGH\u0006,>>;\u0001B'\u0013õäê", ""), 0, false), UiText.GetText(_____x_x__x__x_x__x__xxx("", "iÅ-p^zó"), 0, false));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a fresh queue item whose header carries itemId both as a Guid and as its string
        /// form, with the Event kind and true. It then fills the item from three files in ownerId's
        /// update-queue store. Each file is opened inside the previous one, and all three stay open
        /// until the return inside the innermost block disposes them in reverse order.
        /// </summary>
        public QueueModel.___x__x_______x___xx____ LoadQueuedUpdate(Guid ownerId, Guid itemId)
        {
            var oUpdateQueueItem = new QueueModel.___x__x_______x___xx____();
            oUpdateQueueItem.___xx_x__________xx_xx_x =
                new BrainCore.______x_x___xx______xx(__x_xx__xxxxx__xxxx_xx__.___x__x__x_x_x______x_,
                    __x_xx__xxxxx__xxxx_xx__.__x_xxxx_x____x__x___xx_._x__xx_xx_xxx_xx_x__xxx_, itemId, itemId.ToString(),
                    BrainModel._x_xxx_xxx__x_x_x_x_.Event, true);
            using (var file =
                   _x___xx___x_xxxxxxx_x_xx.__x_xx_xxx___x_x_x_____x(ownerId, BrainModel.___xx_xxx_xx_xxx__x___xx.UpdateQueue, StoreFiles.__xx_x__x_xx_x__xx__xx._xxxx_x_______xxxxx__xx))
            {
                // The HashSet drops duplicate entries read from the first file, and the whole set
                // is added as one element of the collection, not entry by entry.
                oUpdateQueueItem.__x__xxx______x_x_x___.Add(
                    new HashSet<BrainModel._x_x__xxxx_xxxx_____x>(StoreFiles._xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<BrainModel._x_x__xxxx_xxxx_____x>(file)));
                using (var oItemsFile =
                       _x___xx___x_xxxxxxx_x_xx.__x_xx_xxx___x_x_x_____x(ownerId, BrainModel.___xx_xxx_xx_xxx__x___xx.UpdateQueue, StoreFiles.__xx_x__x_xx_x__xx__xx.__xx__x_x_x_x__x__xxxx))
                {
                    // Entries from the second file are appended one at a time in file order.
                    // Duplicates are kept.
                    foreach (BrainModel.__xxxx__xxx__xx_xxx_xx_x oItem in StoreFiles._xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<BrainModel.__xxxx__xxx__xx_xxx_xx_x>(oItemsFile))
                    {
                        oUpdateQueueItem.__xx_xx__x__x_xxxxx__xx.Add(oItem);
                    }
                    using (var oItems = _x___xx___x_xxxxxxx_x_xx.__x_xx_xxx___x_x_x_____x(ownerId, BrainModel.___xx_xxx_xx_xxx__x___xx.UpdateQueue, StoreFiles.__xx_x__x_xx_x__xx__xx._xxx__xx_x__x_xxxxx_xxx_))
                    {
                        foreach (BrainModel._x__x_xx__x_x_xxx_xx_x oTakeItem in StoreFiles._xxx____x__x__xxxxxxxxxx._xxx___xx__xxx_____x__x<BrainModel._x__x_xx__x_x_xxx_xx_x>(oItems))
                        {
                            oUpdateQueueItem._x_x_x_xxx_____xx____x_x.Add(oTakeItem);
                        }

                        // This runs only after all three files have been read. It uses a property
                        // of the header built above and a value obtained for ownerId.
                        __xxxx__xx____x____x__x._xx__xxx_______x__xx_x__(
                            oUpdateQueueItem.___xx_x__________xx_xx_x._x_xxx___x_xxx_x_xx_x_x,
                            _x___xx___x_xxxxxxx_x_xx._____xxx_x____xxxx_x__x(ownerId));
                        return oUpdateQueueItem;
                    }
                }
            }
        }

        /// <summary>
        /// Always passes false as the third argument of `_xxx__x_xxx__xx_xxxx___`.
        /// </summary>
        public BrainResults.___x__xx_xx__xx_x_x_x__ QueryByText(string text, Guid id)
        {
            return _xxx__x_xxx__xx_xxxx___(text, id, false);
        }

        /// <summary>
        /// Collects every selected id that fails the thought permission check. With an empty
        /// selection, nothing fails and the result is true. When quiet is false, the user is told
        /// about a failure. If some but not all ids fail (for example 2 of 5), a two-choice prompt
        /// is shown. If all fail (for example 5 of 5), a plain message is shown. Whenever any id
        /// fails, the result is false, whatever the user picks.
        /// </summary>
        public bool CheckSelectionWritable(bool quiet)
        {
            var oLostIds = new List<Guid>();
            foreach (Guid oKey in __xx__x_x___xxx_x__xxxx_._xxxx_xxxxx_x_x__x__x___)
            {
                if (!HasPermission(BrainModel.__xxx___xxxxxxxx_x__x_xx.Thought, oKey))
                {
                    oLostIds.Add(oKey);
                }
            }

            if (!quiet)
            {
                if (oLostIds.Count == 0)
                {
                    return true;
                }

                if (oLostIds.Count < __xx__x_x___xxx_x__xxxx_._xxxx_xxxxx_x_x__x__x___.Count)
                {
                    // The first of the two choice labels is built from a GetText call with both
                    // arguments empty.
                    var oResult = _x__x___xxxxx_x_xx___xxx._x___x____x_x_x___x_(UiText.GetText(_____x_x__x__x_x__x__xxx("ÎøùóÉÊ\u009Aú¡ªµ¤\u00AD¡\u0089\u009D\u0093gm>CwQ@V", "z\u008C?D+³È\u0001úÇå"), 0, false), UiText.GetText(_____x_x__x__x_x__x__xxx("ÙÍÊÞÖ§é\u008F¶¿\u0086\u0099\u0082¼eigpx\ry^UZ\u0015(8>\u0001\u001D\u0015\u0013*íãæýÉÜÜ", "LÌ¾Åò\u008Cßõo\rë"), 0, false),
                        new[]
                        {
                            UiText.GetText(_____x_x__x__x_x__x__xxx("", ""), 0, false),
                            UiText.GetText(_____x_x__x__x_x__x__xxx("ø´¼»¹³Ê¨\u0093\u0097bmc", "\u0096h`[\""), 0, false)
                        });
                    // The chosen option is recognised by comparing the returned text with a
                    // localized string, so that text must match the label of the choice exactly.
                    if (oResult ==
                        UiText.GetText(_____x_x__x__x_x__x__xxx("òÂÊ±£½ô®£", "+ÆêÓ\\n\u001D¯y\u0003©¥"), 0, false))
                    {
                        // Only on that choice are the failing ids handed to
                        // `_x___xx_x_xx_______xx__` with two true flags.
                        __xx__x_x___xxx_x__xxxx_._x___xx_x_xx_______xx__(oLostIds, true, true);
                    }

                    return false;
                }

                _x__x___xxxxx_x_xx___xxx._xxxxxxxx__x_x_x_x___x_x(UiText.GetText(_____x_x__x__x_x__x__xxx("", ""), 0, false), UiText.GetText(_____x_x__x__x_x__x__xxx("T~\u007FICT\u0014\0+,3.\u0017/\u0017\u0017éâê»ÝÏÆâÝÓ£®\u00A0¾\u0086½\u0098\u0098\u008Bae`h", "B®\u008E\u0090×Î´l+"), 0, false));
                return false;
            }
            else
            {
                // In quiet mode no UI is shown: partial and full failure both give false.
                if (oLostIds.Count == 0)
                {
                    return true;
                }

                if (oLostIds.Count < __xx__x_x___xxx_x__xxxx_._xxxx_xxxxx_x_x__x__x___.Count)
                {
                    return false;
                }

                return false;
            }
        }

        /// <summary>
        /// A hit in the local store is wrapped and returned without a remote call. On a miss, the
        /// helper is asked with `__x___xxxx__x_x______x__`. The fetched event is stored only if the
        /// result succeeded and carries an event, but the fetched result is returned either way,
        /// failures included.
        /// </summary>
        public BrainResults._x_x_x_x__xx_x_xx___xx QueryCalendarEvent(Guid eventId)
        {
            BrainModel.__x___xx_xxxxxx__xx___x_ oThought = null;

            oThought = __xxxx_x_x_______x_xx_x_._x_xx_____x__xxx__x_xx.____x_x___x__x__x___x_x(eventId);

            if (oThought != null)
            {
                return BrainResults._x_x_x_x__xx_x_xx___xx._x__xx_____x___xx_x_xx(oThought);
            }

            BrainResults._x_x_x_x__xx_x_xx___xx oStateThought =
                __xx_____xx______xx_x_.__x_xxxx___xx___x__x___x(__x___xxxx__x_x______x__, eventId);


            if (oStateThought._x___xxx_x_x__x_x_x__x_() && oStateThought.CalendarEvent != null)
            {
                __xxxx_x_x_______x_xx_x_._x_xx_____x__xxx__x_xx.__x__xx__x_x___xxxxx__x_(oStateThought.CalendarEvent);
            }

            return oStateThought;
        }

        /// <summary>
        /// RecurringEventId.Value throws InvalidOperationException when the event has no recurring
        /// id. CalendarEvent is read from the result whether or not the lookup succeeded.
        /// </summary>
        public BrainModel.__x___xx_xxxxxx__xx___x_ QueryRecurringParent(BrainModel.__x___xx_xxxxxx__xx___x_ calendarEvent)
        {
            return QueryCalendarEvent(calendarEvent.RecurringEventId.Value).CalendarEvent;
        }

        /// <summary>
        /// Forwards with `__x___xxxx__x_x______x__`, the same value the other calendar lookups
        /// pass.
        /// </summary>
        public BrainResults._x_xx____x__x_x___x___ QueryCalendarEventsFor(Guid id)
        {
            return __xx_____xx______xx_x_._x__x_x_x_xxx_x__x_xx(__x___xxxx__x_x______x__, id);
        }

        public BrainResults.___x_xx_____x_____x____<List<Guid>> QueryCalendarEventIds(Guid id)
        {
            return __xx_____xx______xx_x_._xxxx___x_xx_xx_xxx_(__x___xxxx__x_x______x__, id);
        }

        public BrainResults._x_xx____x__x_x___x___ QueryAllCalendarEvents()
        {
            return __xx_____xx______xx_x_._x_xxxxxx__x___x_x_xxxxx(__x___xxxx__x_x______x__);
        }

        /// <summary>
        /// An empty successful list is returned when the local store is null, or when
        /// ignoreRangeLimit is false and the span exceeds 455 days (365 + 90). For example, a
        /// 500-day span gives an empty list unless ignoreRangeLimit is true, while a 400-day span
        /// goes on.
        /// </summary>
        public BrainResults._x_xx____x__x_x___x___ QueryCalendarEvents(DateTime start,
            DateTime end, bool ignoreRangeLimit = false)
        {
            var oDiff = end - start;
            if (ignoreRangeLimit == false && 
                oDiff.TotalDays > (365 + 90) || __xxxx_x_x_______x_xx_x_ == null)
            {
                return BrainResults._x_xx____x__x_x___x___
                    ._xx_xxxxx__x___x_x_x_x_(new List<BrainModel.__x___xx_xxxxxx__xx___x_>());
            }
            DateTime? oFetchStart, oFetchEnd;
            // The store works out the fetch window from start and end. If no fetch start comes
            // back, the online fetch below is skipped.
            __xxxx_x_x_______x_xx_x_._x_xx_____x__xxx__x_xx.___x_x____x_xxx_x___x_x_(start,
                end, out oFetchStart,
                out oFetchEnd);
            // When this store flag is false, offline events are loaded with the context first.
            // They enter the store only if that load succeeded.
            if (!__xxxx_x_x_______x_xx_x_._x_xx_____x__xxx__x_xx._x__xx_xx__xx___x______x)
            {
                var oOffline = __x_xx__xxxxx__xxxx_xx__.__x__xx____xxxxxxx_xxxx._x_xxxxxx__x___x_x_xxxxx(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx);
                if (oOffline._x___xxx_x_x__x_x_x__x_())
                {
                    __xxxx_x_x_______x_xx_x_._x_xx_____x__xxx__x_xx._x___xx____x___xxx__x_(oOffline.CalendarEvents);
                }
            }

            if (oFetchStart.HasValue)
            {
                // The online fetch runs 30 days past the computed fetch end, and the same extended
                // end is passed when the results are stored. So a fetch end 10 days after the
                // window start is widened to 40.
                var oEnd = oFetchEnd.Value + TimeSpan.FromDays(30);
                var oOnline =
                    __xx_____xx______xx_x_.__x__x_x_xxx_x__x_x_xxxx(__x___xxxx__x_x______x__, oFetchStart.Value,
                        oEnd);
                if (oOnline._x___xxx_x_x__x_x_x__x_() && oOnline.CalendarEvents != null)
                {
                    __xxxx_x_x_______x_xx_x_._x_xx_____x__xxx__x_xx.__xx__xxx_xxxx___x__x_x_(oOnline.CalendarEvents,
                        oFetchStart.Value, oEnd);
                }
            }

            // The answer always comes from the store for the requested start to end, not from the
            // online result, so events outside that window stay stored but are not returned.
            return BrainResults._x_xx____x__x_x___x___._xx_xxxxx__x___x_x_x_x_(
                __xxxx_x_x_______x_xx_x_._x_xx_____x__xxx__x_xx.________x_xx_xxxxx_x__xx(start,
                    end));
        }

        /// <summary>
        /// 40320 minutes is 28 days, so the window is 56 days wide and never reaches the 455-day
        /// limit. A failed result is returned without filtering. Otherwise, only events that pass
        /// `__x_xxxxx_x___xxxx____xx` for the instant and are not suppressed are kept.
        /// </summary>
        public BrainResults._x_xx____x__x_x___x___ QueryCalendarEventsAround(DateTime instant)
        {
            var result = QueryCalendarEvents(instant - TimeSpan.FromMinutes(40320),
                instant + TimeSpan.FromMinutes(40320), false);

            if (!result._x___xxx_x_x__x_x_x__x_())
            {
                return result;
            }

            result.CalendarEvents =
                result.CalendarEvents
                    .Where(x =>
                        __x_xxxxx_x___xxxx____xx(x, instant) && !IsRetrievalSuppressed(x.Id))
                    .ToList();

            return result;
        }

        /// <summary>
        /// An id counts as suppressed only while its stored time is later than the local
        /// DateTime.Now. Entries whose time has passed stay in the dictionary but no longer
        /// suppress.
        /// </summary>
        public bool IsRetrievalSuppressed(Guid eventId)
        {
            return _____xx___x_xxx_xxxx___.ContainsKey(eventId) &&
                _____xx___x_xxx_xxxx___[eventId] > DateTime.Now;
        }
    }
}
