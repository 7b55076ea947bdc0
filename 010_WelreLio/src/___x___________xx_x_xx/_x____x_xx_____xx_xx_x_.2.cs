/*
 * Gives callers one entry point for thought operations: creating a linked thought, loading
 * thoughts by id, filtering child entries by type, and relaying connect, attach, join, release,
 * process and inspect requests. Every store call goes through the static _xxx_xx_x_____x_xx____
 * helper with a context value held by this class. GetThoughts checks the cache object
 * __xx_xx_x__xxx_x___x first and sends only the missing ids to the store. Store results are merged
 * into that cache and returned in the caller's order. EnsureThoughtsLoaded fills the cached
 * collection under a lock, and the loading paths call it before adding store results to the cache.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WelreLio.___x___________xx_x_xx
{
    public abstract partial class _x____x_xx_____xx_xx_x_ {
        /// <summary>
        /// Passes the text and key to EncodedStringTable.Decode; the user-facing failure messages
        /// below are built through this call.
        /// </summary>
        private static string __xx_x_xxx__x_x__xx__x_(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Sends the relation, source id, name and label to the store helper, along with fixed enum
        /// values and two false flags, and turns the helper's result into one success or one of two
        /// failure outcomes.
        /// </summary>
        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x CreateThought(System.Guid sourceThoughtId, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__ relation, string name, string label) {
            var result = _xxx_xx_x_____x_xx____._xxxxxx__x___xxx___x_x__(this.__x__xxx__xx_x_xx____, relation, sourceThoughtId, name, label, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xxxxxxx____xxxx_xxxxxxx.____x_xxxxxx_x_, false, false, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__._x___xxx_x____x___xx_xx.___xxx_xxx_xx_x);
            // Because of the && order, Data is read only after success is confirmed. A success
            // whose payload is null falls through to the failure branches.
            if (result._x___x_x__x___xxxxx_x() && result.Data.__x_xxxxxx__xxx__xxx__x_ != null) return WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x._xxxxx_x___xxx__xxxx_x(result.Data.__x_xxxxxx__xxx__xxx__x_);

            // Data is checked for null first because a failed result may carry no data. When Data
            // exists and this flag is set, the first message is returned.
            if (result.Data != null && result.Data._x_xx___xxx_xxxxx_x_x__x)
                return WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x>._xx__x__x_xx___x_x____xx(__xx_x_xxx__x_x__xx__x_("ÃâA\r³ë\uffec\u007f\u0011\\ç§À\u0006Ó", "\u0018Á\u001DZï¼`Ìç§À"));
            // Any other failure gets the second message, including a null Data.
            return WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__xxx_xxxx_____xxx_xxxx_<WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x__xxx_x_x_x_xx_xxxx_x>._xx__x__x_xx___x_x____xx(__xx_x_xxx__x_x__xx__x_("6\u0016\u0017éé÷ºÕÇ\u008FÕÏ¡ª¦¼À\u0086Î\u009B\u0099s+smTFM]Q&$%", "á\u0091)ÓÜæôîÛ"));
        }

        /// <summary>
        /// Gets the id list from _x_xxxxxxxx_xxxx_x_x___x, loads the thoughts through GetThoughts,
        /// and then sorts them by each id's position in that list. If ids is [C, A] and both load,
        /// the result is [C, A]. OrderBy is stable, so ties keep the order GetThoughts gave.
        /// </summary>
        public List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_> GetStoredThoughts() {
            var ids = _x_xxxxxxxx_xxxx_x_x___x._x__x_x_x_x_x_x__x_x_x__();
            var dbThoughts = GetThoughts(ids, ____xx__xx___x_xx_xxxx);
            if (dbThoughts._x___x_x__x___xxxxx_x()) {
                var sorted = dbThoughts.Thoughts.OrderBy(thought => ids.IndexOf(thought.Id)).ToList();
                // The sorted list is passed to ___x__x_x__x_xx_xxx_x_ before it is returned, so
                // that call sees the final order.
                ___x__x_x__x_xx_xxx_x_(sorted);
                return sorted;
            }

            // A failed load gives an empty list, never null.
            return new List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_>();
        }

        /// <summary>
        /// Works the same way as GetStoredThoughts, except that the cache object's own id list
        /// gives both the ids to request and the sort order.
        /// </summary>
        public List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_> GetCachedListThoughts() {
            var sorted = GetThoughts(__xx_xx_x__xxx_x___x._xx_xxxxxx__xx_xx__x____, ____xx__xx___x_xx_xxxx);
            if (sorted._x___x_x__x___xxxxx_x()) {
                var sortedList = sorted.Thoughts.OrderBy(thought => __xx_xx_x__xxx_x___x._xx_xxxxxx__xx_xx__x____.IndexOf(thought.Id)).ToList();
                ___x__x_x__x_xx_xxx_x_(sortedList);
                return sortedList;
            }
            return new List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_>();
        }

        /// <summary>
        /// The HashSet drops duplicate ids before the lookups, so each id is requested at most
        /// once. The caller's thoughtIds sequence is still read again at the end to set the order.
        /// </summary>
        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._____xxx____xx___x__xx_ GetThoughts(IEnumerable<System.Guid> thoughtIds, bool includeArchived)
        {
            var idsLeft = new HashSet<System.Guid>(thoughtIds);
            var filtered = new List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_>();
            filtered.AddRange(__xx_xx_x__xxx_x___x._x_xx_xx__x_xx__xxx_x_x_(idsLeft, includeArchived));
            // What stays in idsLeft after this loop is exactly the set of ids the cache could not
            // supply.
            foreach (var item in filtered) idsLeft.Remove(item.Id);

            // On a full cache hit, the list is returned in the order the cache produced. It is not
            // rearranged to match thoughtIds.
            if (idsLeft.Count == 0)
            {
                return WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._____xxx____xx___x__xx_._xxxx__x_xxxxxx_xx__x__(filtered);
            }
            // Only the missing ids go to the store.
            var db = _xxx_xx_x_____x_xx____.___x__xxx_xx_xxx__xxx__(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, idsLeft, includeArchived);
            // A failed store result is returned as is, and the cache hits gathered above are
            // dropped.
            if (!db._x___x_x__x___xxxxx_x()) return db;
            // The collection is loaded and __x_____xx_x_x_xx_x_xx_ runs before the store results
            // are added to the cache.
            EnsureThoughtsLoaded();
            __x_____xx_x_x_xx_x_xx_();
            __xx_xx_x__xxx_x___x.__xx___x_xxx__xxx_xxx__(db.Thoughts);
            filtered.AddRange(db.Thoughts);
            var orderedList = new List<WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.____x_xxx_x_xxxxxx_x_x_>();
            // Rebuilds the result in the caller's order. Ids found nowhere are skipped, and
            // repeated ids repeat their thought. For example, with [A, B, A], A cached and B from
            // the store, the result is [A, B, A]. SingleOrDefault throws InvalidOperationException
            // if filtered holds two thoughts with the same id.
            foreach (var r in thoughtIds)
            {
                var thtToAdd = filtered.SingleOrDefault(thought => thought.Id == r);
                if (thtToAdd != null) orderedList.Add(thtToAdd);
            }

            return WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x._____xxx____xx___x__xx_._xxxx__x_xxxxxx_xx__x__(orderedList);
        }

        /// <summary>
        /// Fetches the Child relations of this class's context with the flag false, and keeps only
        /// the entries of type __xx_x__x_x_x__xx___x_.
        /// </summary>
        public WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_[] GetFirstKindChildren() {
            return _____xx_____xx_x__xx___x(__x__xxx__xx_x_xx____, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Child, false)
                .Item.ToArray().Where(entry => entry.Type == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.__xx_x__x_x_x__xx___x_).ToArray();
        }

        /// <summary>
        /// Makes the same Child query as GetFirstKindChildren, but keeps only the entries of type
        /// ____xxx__x_xx___x_x_.
        /// </summary>
        public WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_[] GetSecondKindChildren() {
            return _____xx_____xx_x__xx___x(__x__xxx__xx_x_xx____, WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Child, false)
                .Item.ToArray().Where(entry => entry.Type == WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__x__xx__x__x_x_x_x_x_.____xxx__x_xx___x_x_).ToArray();
        }

        /// <summary>
        /// This wrapper and the ones after it pass
        /// _x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x to the matching helper method and
        /// return its result unchanged.
        /// </summary>
        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x ProcessThought(System.Guid thoughtId) {
            return _xxx_xx_x_____x_xx____.____xx__xx___x_x____x_x(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, thoughtId);
        }
        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx ProcessBrain() {
            return _xxx_xx_x_____x_xx____.___xx_x_xx__xxx__x___x__(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x);
        }

        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx InspectThought(System.Guid thoughtId) {
            return _xxx_xx_x_____x_xx____.__xxxxxxxx___x_x_x__xxxx(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, thoughtId);
        }
        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x ConnectThought(System.Guid thoughtId, System.Guid targetId) {
            // The single id is wrapped in a one-element list so that it shares the list overload
            // with ConnectThoughts.
            return _xxx_xx_x_____x_xx____.___xx_xx_xx___x_x_x_xxx_(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, new List<System.Guid> { thoughtId }, targetId);
        }

        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x ConnectThoughts(List<System.Guid> thoughtIds, System.Guid targetId) {
            return _xxx_xx_x_____x_xx____.___xx_xx_xx___x_x_x_xxx_(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, thoughtIds, targetId);
        }

        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x ConnectThought(System.Guid thoughtId, string name, bool flag) {
            var list = new List<System.Guid>();
            // Guid.Empty gives an empty id list instead of a list that holds Guid.Empty.
            if (thoughtId != System.Guid.Empty)
                list.Add(thoughtId);
            return _xxx_xx_x_____x_xx____.___xx_xx_xx___x_x_x_xxx_(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, list, name, flag);
        }

        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x ConnectThoughts(List<System.Guid> thoughtIds, string name, bool flag) {
            return _xxx_xx_x_____x_xx____.___xx_xx_xx___x_x_x_xxx_(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, thoughtIds, name, flag);
        }

        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx JoinThought(System.Guid thoughtId, System.Guid targetId) {
            // new(){thoughtId} is a target-typed one-element list for the helper's list parameter.
            return _xxx_xx_x_____x_xx____.___x_xxxx__xxxx_xx_xx_xx(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, new(){thoughtId}, targetId);
        }
        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx JoinThoughts(List<System.Guid> thoughtIds, System.Guid targetId) {
            return _xxx_xx_x_____x_xx____.___x_xxxx__xxxx_xx_xx_xx(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, thoughtIds, targetId);
        }
        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x AttachThoughts(List<System.Guid> thoughtIds, System.Guid targetId) {
            return _xxx_xx_x_____x_xx____.__xxxx_xx_x_xx__x_xx__(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, thoughtIds, targetId);
        }

        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x AttachThought(System.Guid thoughtId, System.Guid targetId) {
            return _xxx_xx_x_____x_xx____.__xxxx_xx_x_xx__x_xx__(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, new(){thoughtId}, targetId);
        }

        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x AttachThought(System.Guid thoughtId, string name, bool flag) {
            // Uses the same Guid.Empty rule as the named ConnectThought: an empty id sends an
            // empty list.
            return _xxx_xx_x_____x_xx____.__xxxx_xx_x_xx__x_xx__(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, thoughtId == System.Guid.Empty ? new() : new() {
                thoughtId
            }, name, flag);
        }

        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_xxx__xxx_x_xx__x_x AttachThoughts(List<System.Guid> thoughtIds, string name, bool flag) {
            return _xxx_xx_x_____x_xx____.__xxxx_xx_x_xx__x_xx__(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, thoughtIds, name, flag);
        }

        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx ReleaseThought(System.Guid thoughtId) {
            // The single id goes through the list-based release helper as a one-element list.
            return _xxx_xx_x_____x_xx____._xx__xx_xx_xx_______x__(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, new(){thoughtId});
        }

        public WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x.__x_x_x_xxxxxxx_x_xxx_xx ReleaseThoughts(List<System.Guid> thoughtIds) {
            var res = _xxx_xx_x_____x_xx____._xx__xx_xx_xx_______x__(this._x__x_x__x___x_______x_x.__xx_x_xxxx_x_xxx_x_x__x, thoughtIds);
            return res;
        }

        public WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__xxx_xx____x_xxxxx_xx__ GetThoughtCollection() {
            // Loads the collection first, so a successful load is in place before the reference is
            // handed out. After a failed load, the collection is returned as it was, and the next
            // call tries again.
            EnsureThoughtsLoaded();
            return __xx_xx_x__xxx_x___x.__x_xx_xx_x_xxx_xx__x;
        }

        private void EnsureThoughtsLoaded()
        {
            // Every caller takes the lock before the loaded check, so concurrent first calls
            // cannot start two loads.
            lock (__x___x___xx__x___x_xxxx)
                if (!__xx_xx_x__xxx_x___x.__x_xx_xx_x_xxx_xx__x._xx___x_xx_xx__x___xx_x)
                {
                    // Times the load call. The log line records a value from the cache object and
                    // the elapsed milliseconds, and it is passed to _x__xx_x_xx__xxx_x___ along
                    // with 1777.
                    var sw = Stopwatch.StartNew();
                    var res = _xxx_xx_x_____x_xx____._x____x_x_x____x_x_x_x_x(this.__x__xxx__xx_x_xx____);
                    __xxxxx_xx_xx_xx__x_xxxx._x__xx_x_xx__xxx_x___(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(__xx_x_xxx__x_x__xx__x_("ö\"lO?çÊIG`Éã£gSõÎ­XQ\u0006ô\rÍ¯\u0013\u008cæGÍ\u0002Á»\u0014ò\u001aÑ", "Ò\u0088¦12\u00A0õ\\\u0017å\u001EGÝ") + $"{__xx_xx_x__xxx_x___x.__xx_xx_x_x__x_x_xxx_x_.__xx_x_xxxx_x_xxx_x_x__x}" + __xx_x_xxx__x_x__xx__x_("Ûjd1", "á\u009BÎ¯¸ºaJKf") + $"{sw.ElapsedMilliseconds}"), 1777);
                    // The loaded item is stored in the cache only on success.
                    if (res._x___x_x__x___xxxxx_x()) __xx_xx_x__xxx_x___x._x_xx__x_x_xx_x_xx____x_(res.Item);
                }
        }

        public WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______._xx_x___xxx__xx___x__.__xx___xxx__x_xx_xx_xxx_ GetRelatedCollection() {
            // Runs ____xxx_____xxx__x___ first, then returns the related collection held by the
            // cache object.
            ____xxx_____xxx__x___();
            return __xx_xx_x__xxx_x___x.__xxxxx__x__x__x_x__xx_x;
        }
    }
}
