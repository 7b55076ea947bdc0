/*
 * Exposes operations on thoughts: creating one, loading thoughts in a given order, fetching
 * thoughts by id, reading need and desire links, and thin wrappers that forward attach, detach,
 * check, lookup, forget and state queries to `__xxxxxxx____x___xxx`. `GetThoughts` first asks the
 * local cache for the requested ids and calls the backing store only for the ids the cache did not
 * return. It stores what the store loads back into the cache and returns the result in the
 * caller's order. `EnsureThoughtCacheLoaded` runs under a lock and must run before new thoughts
 * are added to the cache or the cache is handed out.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxxx__x_xx_xx_xxx___x_;
using static WelreLio.________x_xxxxx.__xx__x___x__x_xx_xx__xx.__x_____xx_x___xxxxx;
using static WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.__xxx__xx__x_x_x__xx;
using WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio.___x_xx_xx_xx_xx_x___x__._x____x_xx__xxxx_x_x_x;
using WelreLio.__x___x___xx__x_x_xxxxx;
using ChangeResult = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx;
using ChangeResultBase = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xxx___xxxx__xx_xx_x__x_<WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_xx_xxxxxxx__x__xx_xxx>;
using CreateResult = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.__xx_xxxxxx__xx__x__x___;
using ThoughtsResult = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x.__xxxxx_xxx_xxx_x___x__;
using UpdateResult = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._xx______x_xx_x_xx_xxxxx;
using QueryResult = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x_x______x___xx_xxx__xx;
using ThoughtMapResult = WelreLio._xxx_____xx_x_x_xx__x.__xx___xx_x_x_x____x._x____x___x_xx____x_x_xx<WelreLio.__x___x___xx__x_x_xxxxx.__x_x_xxx_x____xx_x_x__<WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_, System.Guid>>;
using Thought = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x__x_xx____xx_xxxxx_;
using Link = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x;
using LinkKind = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x._xx____x_x___x__xxx____x;
using LinkType = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x;
using ViewMode = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._xxx_xxxxxxxx_x_x_xxx_xx;
using ThoughtPosition = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__xx_xxx_xxxxxxx_x_xxxxx;
using ThoughtCache = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__x___x_x____x_x___xx__x;
using LinkCache = WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_._x_x_xxx_xxx___xx__x_x.__x__xx_x_x___x____xx_x;
using LogText = WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_.____xx__xxx_xxxxxx_xx_xx;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__
{
    public abstract partial class _x_x_xx__x_____xxx_xx_
    {
        /// <summary>
        /// Requests the creation in Explore view mode at the Starting position, with both boolean
        /// options false, and turns the creation result into a change result.
        /// </summary>
        public ChangeResult CreateThought
        (Guid thoughtId, LinkKind kind,
            string name, string label)
        {
            CreateResult created = __xxxxxxx____x___xxx.__xx_xx___xxxxx__xxxx(__x_xxx__xxx_xx_x__x___, kind, thoughtId, name, label, ViewMode.Explore, false, false, ThoughtPosition.Starting);

            // Reports success only when the call succeeded and also returned a non-null member; a
            // success without that member falls through to the failure branches below.
            if (created._xxx___x_x__x_x__x_x__x_() && created.Data.___x_x____x__xx__xx___xx != null) return ChangeResult._x_x___x_x__xxx__xx___x(created.Data.___x_x____x__xx__xx___xx);
            // Returns one specific failure message when data came back with this flag set; every
            // other outcome gets the generic failure message on the next line.
            if (created.Data != null && created.Data.__x___x_xx_x_xxxxx_xxx_x) return ChangeResultBase.__x____x__x__xx__xx_xxx_(new string[] { ___xx_x_xxx_xx__xx______("", "É\u009A×\u0085ú") });
            return ChangeResultBase.__x____x__x__xx__xx_xxx_(new string[] { ___xx_x_xxx_xx__xx______("'\t\u0006\u001A\u0018à«æö\u0080ÄÜÐÝ·¯ñ¹ÿ\u0088\u0088\u0083Ûb~ey|N@QU6", "èGnÂ\u0096\u0081¾") });
        }

        /// <summary>
        /// Fetches the thoughts for an id list and sorts them to match that list, so the caller
        /// sees the list's order. On failure it returns a new empty list, never null.
        /// </summary>
        public List<Thought> LoadThoughtsFromList()
        {
            var ids = __x______x__x_x_x_xxx.________xxxxx__xx_____x();
            ThoughtsResult result = GetThoughts(ids, __x_x___xxx_xx__x__xx___);

            if (result._xxx___x_x__x_x__x_x__x_())
            {
                // Sorting is needed because a result served entirely from the cache comes back in
                // the cache's order, not in the order of `ids`.
                var thoughts = result.Thoughts.OrderBy(thought => ids.IndexOf(thought.Id)).ToList();
                // Runs on the already sorted list, so it sees the same order the caller receives.
                _x______xx_x_xx___xx_x_x(thoughts);
                return thoughts;
            }
            return new List<Thought>();
        }

        /// <summary>
        /// Works the same way as `LoadThoughtsFromList`, but takes its ids and its sort order from
        /// the cache's own id list.
        /// </summary>
        public List<Thought> LoadThoughtsFromCache()
        {
            ThoughtsResult result = GetThoughts(_x_x_xxx__xx__xx__x_xxx_._x__x_____xxx__x_xxx___, __x_x___xxx_xx__x__xx___);

            if (result._xxx___x_x__x_x__x_x__x_())
            {
                var thoughts = result.Thoughts.OrderBy(thought => _x_x_xxx__xx__xx__x_xxx_._x__x_____xxx__x_xxx___.IndexOf(thought.Id)).ToList();
                _x______xx_x_xx___xx_x_x(thoughts);
                return thoughts;
            }
            return new List<Thought>();
        }

        /// <summary>
        /// Returns the cached thoughts plus any thoughts loaded for the ids the cache lacked. Ids
        /// that neither source knows are dropped without an error.
        /// </summary>
        public ThoughtsResult GetThoughts(IEnumerable<System.Guid> thoughtIds, bool includeAll)
        {
            // The set removes duplicates, so each id is looked up at most once. `thoughtIds` is
            // read again further down, so it must yield the same ids both times.
            HashSet<System.Guid> missingIds = new HashSet<System.Guid>(thoughtIds);
            List<Thought> found = new List<Thought>();
            found.AddRange(_x_x_xxx__xx__xx__x_xxx_.__xx_xx___x_x_____xx_xx(missingIds, includeAll));

            // Whatever is left in the set after this loop is the list of ids still to load.
            foreach (var x in found) missingIds.Remove(x.Id);
            // On a full cache hit, `found` is returned exactly as the cache produced it, without
            // the input-order pass below.
            if (missingIds.Count == 0) return ThoughtsResult.__x__xx_x______x_x__x(found);
            ThoughtsResult loaded = __xxxxxxx____x___xxx._x__xx_xx_xx_x__x____xxx(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, missingIds, includeAll);

            // A failed load is passed back unchanged, and the cache is not touched.
            if (!loaded._xxx___x_x__x_x__x_x__x_()) return loaded;

            // The cache must be loaded before the new thoughts are added to it on the next lines.
            EnsureThoughtCacheLoaded();
            __xxxx__x_xxxxx_x___xxxx();
            _x_x_xxx__xx__xx__x_xxx_.______x_xx__xxx__x_xx_x_(loaded.Thoughts);
            found.AddRange(loaded.Thoughts);
            var ordered = new List<Thought>();

            // Walks the original ids, so duplicates and order are kept. Example: ids [A, B, A], A
            // cached and B loaded, gives [A, B, A].
            foreach (var thtId in thoughtIds)
            {
                // `found` must hold at most one thought per id, because SingleOrDefault throws
                // when more than one candidate matches.
                Thought thought = found.SingleOrDefault(candidate => candidate.Id == thtId);
                if (thought != null) ordered.Add(thought);
            }
            return ThoughtsResult.__x__xx_x______x_x__x(ordered);
        }

        /// <summary>
        /// Fetches the origin links for the shared key and keeps only those of type Needs;
        /// `GetDesireLinks` below does the same for Desires.
        /// </summary>
        public Link[] GetNeedLinks() => _____xxx__x__xx__x___x_(__x_xxx__xxx_xx_x__x___, LinkKind.Origin, false).Item.ToArray().Where(link => link.Type == LinkType.Needs).ToArray();
        public Link[] GetDesireLinks() => _____xxx__x__xx__x___x_(__x_xxx__xxx_xx_x__x___, LinkKind.Origin, false).Item.ToArray().Where(link => link.Type == LinkType.Desires).ToArray();

        public UpdateResult ForgetThought(Guid thoughtId) => __xxxxxxx____x___xxx.__xxxxxxx_________x____x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtId);

        public QueryResult GetBrainState() => __xxxxxxx____x___xxx.__x___________xx____xx_(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx);

        public QueryResult GetThoughtState(Guid thoughtId) => __xxxxxxx____x___xxx._x_x_x_x_x_x_x_x_x_xx_(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtId);

        /// <summary>
        /// The single-id overloads in this group wrap the id in a one-element list and call the
        /// same backend method as their list versions.
        /// </summary>
        public UpdateResult AttachThought(Guid thoughtId, Guid targetId) => __xxxxxxx____x___xxx._x_xx___x_xxx___x__xxxxx(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, new List<Guid> { thoughtId }, targetId);

        public UpdateResult AttachThoughts(List<Guid> thoughtIds, Guid targetId) => __xxxxxxx____x___xxx._x_xx___x_xxx___x__xxxxx(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtIds, targetId);

        /// <summary>
        /// Guid.Empty means no specific thought: an empty id list is sent, and the call is driven
        /// by `label` and `force` alone.
        /// </summary>
        public UpdateResult AttachThought(Guid thoughtId, string label, bool force)
        {
            List<Guid> thoughtIds = new List<Guid>();
            if (thoughtId != Guid.Empty) thoughtIds.Add(thoughtId);
            return __xxxxxxx____x___xxx._x_xx___x_xxx___x__xxxxx(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtIds, label, force);
        }

        public UpdateResult AttachThoughts(List<Guid> thoughtIds, string label, bool force) => __xxxxxxx____x___xxx._x_xx___x_xxx___x__xxxxx(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtIds, label, force);

        public QueryResult CheckThought(Guid thoughtId, Guid targetId) => __xxxxxxx____x___xxx._xx_x___xxxx_xxxxx_xxx_x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, new List<Guid> { thoughtId }, targetId);

        public QueryResult CheckThoughts(List<Guid> thoughtIds, Guid targetId) => __xxxxxxx____x___xxx._xx_x___xxxx_xxxxx_xxx_x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtIds, targetId);

        public UpdateResult DetachThoughts(List<Guid> thoughtIds, Guid targetId) => __xxxxxxx____x___xxx._x__xxxx_x_x____xxx_x___(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtIds, targetId);

        public UpdateResult DetachThought(Guid thoughtId, Guid targetId) => __xxxxxxx____x___xxx._x__xxxx_x_x____xxx_x___(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, new List<Guid> { thoughtId }, targetId);

        /// <summary>
        /// Uses the same Guid.Empty rule as the label-based `AttachThought`.
        /// </summary>
        public UpdateResult DetachThought(Guid thoughtId, string label, bool force) => __xxxxxxx____x___xxx._x__xxxx_x_x____xxx_x___(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtId == Guid.Empty ? new List<Guid>() : new List<Guid> { thoughtId }, label, force);

        public UpdateResult DetachThoughts(List<Guid> thoughtIds, string label, bool force) => __xxxxxxx____x___xxx._x__xxxx_x_x____xxx_x___(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtIds, label, force);

        public QueryResult LookupThought(Guid thoughtId) => __xxxxxxx____x___xxx._x___xx_x___x__x_xx__x_x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, new List<Guid> { thoughtId });

        public QueryResult LookupThoughts(List<Guid> thoughtIds) => __xxxxxxx____x___xxx._x___xx_x___x__x_xx__x_x(__x__x_xxxxxx___xxx___x._xxx_xx__xxxxxx_xx_xx_xx, thoughtIds);

        /// <summary>
        /// Makes sure the cache is filled before it is returned, so callers never receive it before
        /// the first load.
        /// </summary>
        public ThoughtCache GetThoughtCache()
        {
            EnsureThoughtCacheLoaded();
            return _x_x_xxx__xx__xx__x_xxx_.________xxxx___x__x__x_x;
        }

        /// <summary>
        /// The lock serializes callers, so concurrent first calls don't both load. Once the cache's
        /// flag reports that it is filled, later calls return at once.
        /// </summary>
        void EnsureThoughtCacheLoaded()
        {
            lock (_xxxx_x____xxxxxxxx_xxx)
            {
                if (_x_x_xxx__xx__xx__x_xxx_.________xxxx___x__x__x_x.____x__xxxxxx_x_xx_xx__x) return;
                // The stopwatch measures only the load, for the log line below.
                Stopwatch stopwatch = Stopwatch.StartNew();
                ThoughtMapResult loaded = __xxxxxxx____x___xxx._xxxx__x_xx__x_xxx__x_(__x_xxx__xxx_xx_x__x___);
                // Logs the load time in milliseconds whether or not the load succeeded.
                _xxxxxxxxx_xx_xx_x_xx__x.___x_x__x_xx__x_xx_____x(LogText._x__xxxxx___x_x__x_x_xx(___xx_x_xxx_xx__xx______(")OCF@\u007F\u0019=ø\u0085\u00807Æ8\u008C°\u0095²5×\u0004yöTÌë@å}(\u0088³Ýô°¼Þ\u008FM÷", "ÆD@S01>^ßâÕÜÈ­¡ÝÞ.!)üÉ\u0016ìêõ\u0083_\u0010.6*÷¸") + _x_x_xxx__xx__xx__x_xxx_.___x_x_x_____x______x__x._xxx_xx__xxxxxx_xx_xx_xx + ___xx_x_xxx_xx__xx______("?OC\u0014", ")\u001FûÚ07") + stopwatch.ElapsedMilliseconds, Array.Empty<object>()), 1777);
                // Only a successful load is stored; on failure this method stores nothing.
                if (loaded._xxx___x_x__x_x__x_x__x_()) _x_x_xxx__xx__xx__x_xxx_.__xx_xx_x_x__x__x_______(loaded.Item);
            }
        }

        /// <summary>
        /// Runs a preparing call before handing out the link cache, in the same way as
        /// `GetThoughtCache`.
        /// </summary>
        public LinkCache GetLinkCache()
        {
            __x_x__x_x__x_x_xx_x_xx();
            return _x_x_xxx__xx__xx__x_xxx_._x_x_x_xx_xxxxxxxx__x__x;
        }
    }
}
