/*
 * Picks the thought a session starts on and restores its focus, then serves attachment lists and
 * other per-thought queries. The start thought is the session's active thought if it still
 * resolves to a thought; otherwise it is the first-listed past thought that loads, otherwise a
 * default id; if that fails too, a fallback scan is run. Most other members pass
 * `___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx` to `__xx_x______x__xx___x_x_` and return its
 * result. Attachment lists are read from a per-source cache held by `__xx_xxxx_xx___x_x_x_xx`; on
 * a miss they are fetched, converted and stored, then filtered, sorted and optionally topped with
 * a calendar entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.____x___xx__xx__xxxx____._xxx____x_xxx__x__xx_x_x._xx__x___xxx__xxx__x_xxx;
using WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.__xx__x___x_xxxx____x_x._x__x_______x__x__xx__xx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.____x___xx__xx__xxxx____._xxx____x_xxx__x__xx_x_x._x_xx__xxxxxx_x_x_;
using WelreLio.__x_____x_xx___x__xx___;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx_x_xxx__xxx_xxx;
using WelreLio.__xx__x___x_xxxx____x_x._x_____x__xxx__xxx_x_;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_x___x_x_xxx_;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
    public partial class _xxxx_x__x_xx___x_xx____
    {
        /// <summary>
        /// Works in three stages: collect past thoughts, read the session's active and focused
        /// items, then choose, open and focus the start thought. `sessionState` may be null; then
        /// past ids come from the backend and no active or focused item is used. If no candidate id
        /// resolves to a thought, it throws.
        /// </summary>
        public void ___xxxx__xx___xxx_x__xx(global::WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_xx____x___x__xx sessionState)
        {
            // Default target, kept only if no past thought is found below and there is no usable
            // active thought.
            System.Guid targetThoughtId = ___x__x______x_____xx___._x__x__x__x_x__x_xxx;
            List<System.Guid> pastThoughtIds;
            if (sessionState != null)
            {
                pastThoughtIds = sessionState.PastThoughtIds;
            }
            else
            {
                // With no session, the past ids are loaded using two values from
                // `___x__x______x_____xx___`; the result may be null, which the checks below
                // allow.
                pastThoughtIds = __xxx_xxx_xx___xx____._xx_xx__xx____xx_x__xx__(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, ___x__x______x_____xx___.____x__xxxxxxx_xxxxx___x);
            }
            if (pastThoughtIds != null && pastThoughtIds.Count > 0)
            {
                // One batch load for all past ids; ids that return no thought are skipped in the
                // loop.
                global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.____x_x_xxxxx____xx_x_ thoughtsResult =  ____x___x___xxx____x(pastThoughtIds, true);
                // Walks from the end of the list to index 0. Each found thought is passed to
                // `____xxx_x______x__xxx_` and overwrites the target. So the lowest-index found
                // thought wins. Example: ids [A, B, C] with B missing passes C, then A, and the
                // target ends as A.
                for (int index = pastThoughtIds.Count - 1; index >= 0; index--)
                {
                    // A linear search per id, so matching is by id and does not depend on the
                    // order of the returned thoughts.
                    global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ pastThought = thoughtsResult.Thoughts.FirstOrDefault( (global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ thought) => thought.Id == pastThoughtIds[index]);
                    if (pastThought != null)
                    {
                        targetThoughtId = pastThought.Id;
                        __xxx____x__x_xx____x.____xxx_x______x__xxx_(pastThought.Id);
                    }
                }
            }
            System.Guid? activeThoughtId = null;
            global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.IAttachmentSource focusedSource = null;
            if (sessionState != null)
            {
                ___xxxx_xx_xxx__x__xx_x_._x_xx_____xxx__x_xx____x(sessionState);
                // `Guid.Empty` counts as no active thought, the same as null.
                if (sessionState.ActiveThoughtId != null && sessionState.ActiveThoughtId != System.Guid.Empty)
                {
                    System.Guid? candidateId;
                    // The lookup result object can be non-null even when it holds no thought. This
                    // test only keeps the id when a result comes back at all.
                    if (_xxxxx_x_x_x______xx__(sessionState.ActiveThoughtId.Value) != null)
                    {
                        candidateId = sessionState.ActiveThoughtId;
                    }
                    else
                    {
                        candidateId = null;
                    }
                    activeThoughtId = candidateId;
                    // Second lookup: a result whose `Thought` is null also discards the active id.
                    // After this, a non-null `activeThoughtId` always names a loadable thought.
                    if (activeThoughtId != null && _xxxxx_x_x_x______xx__(activeThoughtId.Value).Thought == null)
                    {
                        activeThoughtId = null;
                    }
                }
                // `FocusedItemId` must have a value when the type is Thought or Link, since
                // `.Value` is read unconditionally. Any other focus type leaves `focusedSource`
                // null.
                if (sessionState.FocusedItemType == global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Thought)
                {
                    // A thought that no longer exists yields null here, and the default focus
                    // branch below is used.
                    focusedSource = _xxxxx_x_x_x______xx__(sessionState.FocusedItemId.Value).Thought;
                }
                else if (sessionState.FocusedItemType == global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Link)
                {
                    focusedSource = _x___xx___xx__xx__x__xx_(sessionState.FocusedItemId.Value).Link;
                }
            }
            System.Guid? resolvedId;
            if (activeThoughtId != null)
            {
                resolvedId = activeThoughtId;
            }
            else
            {
                resolvedId = targetThoughtId;
            }
            // `resolvedId` is never null at this point because `targetThoughtId` is a non-nullable
            // Guid, so the default value is never used.
            targetThoughtId = resolvedId.GetValueOrDefault();
            global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ startThought = _xxxxx_x_x_x______xx__(targetThoughtId).Thought;
            if (startThought == null)
            {
                // Fallback order differs from the loop above: the default id first, then the past
                // ids from index 0 upward. The first one that loads is used.
                var fallbackIds = new global::System.Collections.Generic.List<System.Guid>();
                fallbackIds.Add(___x__x______x_____xx___._x__x__x__x_x__x_xxx);
                if (pastThoughtIds != null && pastThoughtIds.Count > 0)
                {
                    fallbackIds.AddRange(pastThoughtIds);
                }
                foreach (var fallbackId in fallbackIds)
                {
                    startThought = _xxxxx_x_x_x______xx__(fallbackId).Thought;
                    if (startThought != null)
                    {
                        break;
                    }
                }
            }
            // Reached only when neither the chosen id nor any fallback resolves. The message ends
            // with the shared identifier.
            if (startThought == null)
                throw new Exception( ___x___xxxxxx_xx_x_xxxx_(":áéàúè\u0083ÌØÖÛæ¬ºû\u008B\u0087\u0099\u0083\u0097ga4oJFEPV1l55\u0013H-\u0004\u001Cíå²", "/Øh\t${l\u008DU") +  ___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx.ToString());
            // For a thought with `ForgottenDateTime` set, `__x__xx__x_xx___xxx_(true)` is called
            // before the thought is opened.
            if (startThought.ForgottenDateTime != null)
            {
                __x__xx__x_xx___xxx_(true);
            }
            // Opens the target thought. `startThought` may come from the fallback scan while
            // `targetThoughtId` still holds the unresolved id.
            _xx_______xx___xxxxxx_x_(targetThoughtId, true, null);
            // Three focus cases. With no focused item, focus goes to the target thought. A focused
            // thought goes through `___x_x_xxx_x_xx__xx___x`, the same method as the first case.
            // Any other source kind, in practice a link, goes through `___xx___xx_x_x___xxxx_`.
            if (focusedSource == null)
            {
                ___xxxx_xx_xxx__x__xx_x_.___x_x_xxx_x_xx__xx___x(new global::WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(targetThoughtId, global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Thought, global::WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_._x____x__x_x_xxx__xx____));
            }
            else if (focusedSource._____xxxxxx__x_____xx_x == global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Thought)
            {
                ___xxxx_xx_xxx__x__xx_x_.___x_x_xxx_x_xx__xx___x(new global::WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(focusedSource.Id, focusedSource._____xxxxxx__x_____xx_x, global::WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_._x____x__x_x_xxx__xx____));
            }
            else
            {
                ___xxxx_xx_xxx__x__xx_x_.___xx___xx_x_x___xxxx_(new global::WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____(focusedSource.Id, focusedSource._____xxxxxx__x_____xx_x, global::WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x._x_x_xx_x_x_x__x_x_x__x_._x____x__x_x_xxx__xx____));
            }
            // Called last, after whichever focus call above has run.
            ___xxxx_xx_xxx__x__xx_x_.__x__x___x__x_xx();
        }
        public bool _xx_x__xxxxxxxxxxx_xx_x_()
        {
            // Forwards to the backend with the shared identifier and returns its answer unchanged.
            return __xx_x______x__xx___x_x_.____x_x_____xxx_xxx____(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx);
        }
        public void _x_xxxxx_xxxxx_x_xxx___x(System.Action<int, int, string> progress)
        {
            // The progress callback is passed through unchanged; its three arguments are filled by
            // the backend.
            __xx_x______x__xx___x_x_.___xxxx_xxx__x_xx_xxxx(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, progress);
        }
        /// <summary>
        /// Uses the cached path with `includeAll` true and no calendar entry. It then keeps only
        /// entries whose `_xx__x_x_xxx__x_x_xx_x_` is in `__x_x_xxxxxx_xx_xx_x_xx` and whose
        /// `_xx_____xx_xxx_xx_x___xx` is false, ordered by `__xxx___xx_x_xx__xx_xx.Position`.
        /// </summary>
        public List<global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__> _xxxxx_xxxxx_x_x_xxx_x(System.Guid sourceId, global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ sourceType)
        {
            return  _xxx_x__x_x_xxxx_xx__xx_(sourceId, sourceType, true, false).Item.Where((global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ attachment) =>  __x_x_xxxxxx_xx_xx_x_xx.Contains(attachment._xx__x_x_xxx__x_x_xx_x_) && !attachment._xx_____xx_xxx_xx_x___xx).OrderBy((global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ attachment) =>  attachment.__xxx___xx_x_xx__x_xx.Position).ToList<global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__>();
        }
        /// <summary>
        /// Uncached fetch: always asks the backend and converts the raw response, without reading
        /// or writing the cache.
        /// </summary>
        public global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<global::System.Collections.Generic.List<global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__>> _x_x__x_x____x_xxx_xx_x(System.Guid sourceId, global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ sourceType)
        {
            global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x result =  __xx_x______x__xx___x_x_.__x_x_xxx__xx_xx_xxx(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, sourceId, sourceType);
            return  ___xx_xxx_xxxxx_xxxxxxx(result);
        }
        /// <summary>
        /// Converts a backend attachment response into a result holding a list of entries. An error
        /// response is re-typed and returned without reading `Data`.
        /// </summary>
        private global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<global::System.Collections.Generic.List<global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__>> ___xx_xxx_xxxxx_xxxxxxx(global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___x__xx___xxxx___x_xx_x response)
        {
            var items = new global::System.Collections.Generic.List<global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__>();
            // `!= false` is the same as testing for true: any error short-circuits the conversion.
            if (response.__x__xx_x_xxx___xx____xx() != false)
            {
                return ( response).__xxx__xx__x_xx_x_x___<global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<global::System.Collections.Generic.List<global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__>>>();
            }
            foreach (var item in response.Data.Attachments)
            {
                string location;
                // When this flag is set, every entry gets an empty location and
                // `________xx____xx_x___x__` is not consulted.
                if (___x__x______x_____xx___._____x___x_x_x_xx___xx__)
                {
                    location = "";
                }
                else
                {
                    location =  __xx_xxxx_xx___x_x_x_xx.________xx____xx_x___x__._x____x_x_xxx_x______x__(item);
                }
                // One entry per returned attachment, in response order; sorting happens in the
                // callers.
                var entry = new global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__(item, location);
                items.Add(entry);
            }
            return global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<global::System.Collections.Generic.List<global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__>>._xx_x_xxxx_____xxx_x(items);
        }
        public global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<global::System.Collections.Generic.List<global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__>> _xxx_x__x_x_xxxx_xx__xx_(System.Guid sourceId, global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__ sourceType, bool includeAll, bool includeCalendarEvents = false)
        {
            List<global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__> list = null;
             // Cache probe by source id. A miss leaves `list` null and triggers a fetch.
             __xx_xxxx_xx___x_x_x_xx._x___x__x_____xxx_(sourceId, out list);
            if (list == null)
            {
                var result1 =  _x_x__x_x____x_xxx_xx_x(sourceId, sourceType);
                // A failed fetch is returned as it is and nothing is written to the cache, so the
                // next call fetches again.
                if (result1.__x__xx_x_xxx___xx____xx())
                {
                    return result1;
                }
                list = result1.Item;
                 __xx_xxxx_xx___x_x_x_xx.___xx__x__x_______x___xx(sourceId, list);
            }
            // Without `includeAll`, flagged entries and four attachment types are removed from
            // `list` by `__x_x_x_xxxx_x_xx_x___x`.
            if (!includeAll)
            {
                 __x_x_x_xxxx_x_xx_x___x(list);
            }
            // `OrderBy` is stable, so entries with equal `___x_x_x_xxx____xx___x__` keep their
            // list order. `ToList` builds a new list for the result.
            var items = list.OrderBy((global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ attachment) => attachment.___x_x_x_xxx____xx___x__).ToList();
            if (includeCalendarEvents)
            {
                var eventsResult = _xxx_xx___xx_x_xxx_xx_(sourceId);
                if (eventsResult.CalendarEvents != null && eventsResult.CalendarEvents.Count > 0)
                {
                    var calendarEntry = new global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__(eventsResult.CalendarEvents);
                    // The calendar entry is inserted after sorting, so it always comes first. It
                    // is added only when at least one event exists.
                    items.Insert(0, calendarEntry);
                }
            }
            return global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<global::System.Collections.Generic.List<global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__>>._xx_x_xxxx_____xxx_x(items);
        }
        /// <summary>
        /// Removes entries in place from the given list: any with `_xx_____xx_xxx_xx_x___xx` set,
        /// or whose type is one of four listed values. An empty list is left unchanged.
        /// </summary>
        public static void __x_x_x_xxxx_x_xx_x___x(System.Collections.Generic.List<global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__> attachments)
        {
            attachments.RemoveAll((global::WelreLio.____x___xxxxx_x_xx_xxxx.__xx_x___x_x__xx__x__ attachment) =>  attachment._xx_____xx_xxx_xx_x___xx ||  attachment._xx__x_x_xxx__x_x_xx_x_ == global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.__xxxx___xxxxxx_x_ ||  attachment._xx__x_x_xxx__x_x_xx_x_ == global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.___xxxxxx_x____ ||  attachment._xx__x_x_xxx__x_x_xx_x_ == global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.__x__xxxxxxxxx__ ||  attachment._xx__x_x_xxx__x_x_xx_x_ == global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.___xx___xx_xxxx__x____x.__x__xxxxx___x__);
        }
        /// <summary>
        /// Overload keyed by thought. `maxCount` and `option` are passed to the backend unchanged.
        /// </summary>
        public global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<System.Collections.Generic.List<global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x>> __x_xxxxx_x______xx___(System.Guid thoughtId, int maxCount, bool option)
        {
            return  __xx_x______x__xx___x_x_._x_x___x_xxx__xx___x__x_(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId, maxCount, option);
        }
        /// <summary>
        /// Overload keyed by a `start`–`end` time range instead of a thought.
        /// </summary>
        public global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<global::System.Collections.Generic.List<global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x>> __x_xxxxx_x______xx___(System.DateTime start, System.DateTime end, int maxCount)
        {
            return  __xx_x______x__xx___x_x_._x_x___x_xxx__xx___x__x_(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, start, end, maxCount);
        }
        /// <summary>
        /// Calls `_x_x__xx_x___xx__x_xx_x_` with both flags false. Any exception is logged with
        /// code 534. It is rethrown only while a debugger is attached; otherwise a failure result
        /// with a null list is returned.
        /// </summary>
        public global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._xxxxxx_xxxxx___xxx_x_x_ _xxxxx__xx___xx_x_xxx_x(System.Guid thoughtId)
        {
            try
            {
                return _x_x__xx_x___xx__x_xx_x_(thoughtId, false, false);
            }
            catch (global::System.Exception ex)
            {
                __xxxxxxx___xxx_x__xxx_x.____x____x__xx___xx_x_x_(global::WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__( ___x___xxxxxx_xx_x_xxxx_("â\u0090Ú", "é¼Ã0Jñ\f\u0005\u008dË"), new object[]{ ex }), 534);
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    throw ;
                }
                return global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x.___xx______x__xx_x_x_x_<global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._xxxxxx_xxxxx___xxx_x_x_>.__xxxx__xx___x__x__x_x_x((global::System.Collections.Generic.List<string>) null);
            }
        }
        /// <summary>
        /// Returns a new result built with `true` when `__xx_xxxx_xx___x_x_x_xx` is null or returns
        /// null. The last argument uses `__xxxxxxxx______xx__xx_x` only when `overrideSetting` is
        /// false. Example: with `overrideSetting` true it is always false.
        /// </summary>
        public global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.__x_x__x_xx_x___x_xxx _xx_x__x_x___xx__x_x_xx(System.Guid thoughtId, bool primaryOption = true, bool overrideSetting = false)
        {
            global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.__x_x__x_xx_x___x_xxx result;
            if ( __xx_xxxx_xx___x_x_x_xx != null)
            {
                result =  __xx_xxxx_xx___x_x_x_xx._xxx_xx__x___xxxx___xx(thoughtId, false, _x__xxx__x_x___xx___x_x_, primaryOption, false, !overrideSetting &&  __xxxxxxxx______xx__xx_x);
                if (result == null)
                {
                    return new global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.__x_x__x_xx_x___x_xxx(true);
                }
                return result;
            }
            return new global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_.__x_x__x_xx_x___x_xxx(true);
        }
        public global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<string> _xxxx______xx__x_x_xx_(System.Guid itemId, System.DateTime date)
        {
            // Forwards the item id and date with the shared identifier; the backend result is
            // returned unchanged.
            return  __xx_x______x__xx___x_x_._xxx__x____xx_x__xxxx_x(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, itemId, date);
        }
        public global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._x_xx__xxx_x_x_____xx_x<System.Nullable<System.DateTime>> __x__x__xx_x______xx_xx(System.Guid itemId)
        {
            // Forwards with the shared identifier; the returned date may be null.
            return  __xx_x______x__xx___x_x_.____x_x__xxxx_x__x_xxxxx(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, itemId);
        }
        public global::WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x._xxxx_x_x_xxxxx______xx_ _xxxxx_x_x_x______xx__(System.Guid thoughtId)
        {
            // Same thought lookup that `___xxxx__xx___xxx_x__xx` uses to test active, start and
            // fallback ids.
            return  __xx_x______x__xx___x_x_._xx____x__xxx_xx_x__xx__(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtId);
        }
        /// <summary>
        /// Resolves a reference by its declared type, Thought or Link. Any other type throws with
        /// the type value appended to the message. The returned source is null when the lookup
        /// finds nothing.
        /// </summary>
        public global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.IAttachmentSource _x___xxx__x_x____xx_xx_x(global::WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x.____x___x_xxxx_x__x_____ reference)
        {
            if (reference._xx__xxxx____xxxx_xxx___ == global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Thought)
            {
                return  __xx_x______x__xx___x_x_._xx____x__xxx_xx_x__xx__(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, reference._x___x__xx_______xx__xx).Thought;
            }
            if (reference._xx__xxxx____xxxx_xxx___ == global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Link)
            {
                return  __xx_x______x__xx___x_x_.__xx__xxx_x__xxxx_xx_x_(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, reference._x___x__xx_______xx__xx).Link;
            }
            throw new global::System.Exception( ___x___xxxxxx_xx_x_xxxx_("-\u0017\u0006\u0018çÿ÷ý\u0080ÓÆÚÉ¤¢¥ø°\u0094Í\u0098\u0092ma1zjR\rST6i", "<·\u0080ó\u000B2õÖ À") + string.Format("{0}",  reference._xx__xxxx____xxxx_xxx___));
        }
        /// <summary>
        /// With no type given, tries a thought first and then a link, so on a miss it makes two
        /// backend calls. It returns the link lookup's result, which may be null, when no thought
        /// matches.
        /// </summary>
        public global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.IAttachmentSource _x___xxx__x_x____xx_xx_x(System.Guid sourceId)
        {
            global::WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.IAttachmentSource attachmentSource = __xx_x______x__xx___x_x_._xx____x__xxx_xx_x__xx__(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, sourceId).Thought;
            if (attachmentSource != null)
            {
                return attachmentSource;
            }
            attachmentSource =  __xx_x______x__xx___x_x_.__xx__xxx_x__xxxx_xx_x_(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, sourceId).Link;
            return attachmentSource;
        }
    }
}
