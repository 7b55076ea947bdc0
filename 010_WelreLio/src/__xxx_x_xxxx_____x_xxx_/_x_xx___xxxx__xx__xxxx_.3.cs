/*
 * Part of an abstract partial class that resolves thought records by id and forwards single-id and
 * list-of-id requests to the same static service, always passing that service the same fixed key.
 * Lookups go through the id-resolving method: it serves ids already held in the shared in-memory
 * store and fetches only the rest. It makes sure the store has its initial load, then adds the
 * fetched records to the store. That initial load runs under a lock, and the store object is the
 * state that the lookups and the accessor methods share. Results keep the order of the ids the
 * caller passed, and failures are returned as result objects.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x;
using WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_;


namespace WelreLio.__xxx_x_xxxx_____x_xxx_
{
    public abstract partial class _x_xx___xxxx__xx__xxxx_
    {
        /// <summary>
        /// Success needs both a successful call and a non-null payload. When the call fails but its
        /// data sets the flag, a different failure message is returned than for any other failure,
        /// including a null Data.
        /// </summary>
        public __x_xxx_xx__x_xxx___x ___x__xx_xx_____x_xxx_(Guid _____x_x_xxx____xxx___x_, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x _xxxxxx___x__x__xx_x_x_x, string __xxxx__x_______xx__x, string ______xx_______xx_xx___x)
        {
            var entry = _x_xxxxx____x_x_x_xxxx_x._x_xx_xxx_x___xx_xxxx(__x_xx__x_x_xxxxxxx_xxx_, _xxxxxx___x__x__xx_x_x_x, _____x_x_xxx____xxx___x_, __xxxx__x_______xx__x, ______xx_______xx_xx___x, _xxxxx___x_x_x__xx___xx.Session, false, false, ___x_x_x__x_x__xx_x___.Email);

            if (entry._x_x_xxxxx______xxxx____() && entry.Data._x_xx__x___x_x_xx____x_x is not null)
                return __x_xxx_xx__x_xxx___x._xx_x______x_xx___xxx_x(entry.Data._x_xx__x___x_x_xx____x_x);
            else if (entry.Data is not null && entry.Data._xx__x_xx___x_x______)
                return ___xxx_____xxxx___x_x_x<__x_xxx_xx__x_xxx___x>.__x_xx__xx_x_xxx__xxxx_x([_xxx__xx_x_xxx_xxx__x("", "så§Ü8x%Ó÷\u0095rG\u009E\"")]);
            else
                return ___xxx_____xxxx___x_x_x<__x_xxx_xx__x_xxx___x>.__x_xx__xx_x_xxx__xxxx_x([_xxx__xx_x_xxx_xxx__x("", "\"Õ·\u007FÔV\u001B\u0016")]);
        }

        /// <summary>
        /// Returns an empty list when resolution fails. On success, it re-sorts by each record's
        /// position in the fetched id list, because resolution may return records in
        /// store-then-fetch order, and hands that list to the post-processing step before returning
        /// it.
        /// </summary>
        public List<_xx__x_x_x_x___xx__> ____xxxx___x_x_____x_x()
        {
            var thoughts = _x_x_x___xxx_xxxxxx_x_x_._xx_x__x__x____xx_xxx_();
            var timeline = _x_xx__x_xx_xx_x__xx____(thoughts, __xxx_x__x_xx_x__x_____x);

            if (timeline._x_x_xxxxx______xxxx____())
            {
                var result = timeline.Thoughts.OrderBy(thought => thoughts.IndexOf(thought.Id)).ToList();
                ___x__xx___xxxx__x_xx__x(result);

                return result;
            }
            else
                return [];
        }

        /// <summary>
        /// Same flow as the method above, but the ids and their ordering come from the store's own
        /// id list instead of a fresh fetch.
        /// </summary>
        public List<_xx__x_x_x_x___xx__> _xxx__xxx_xxx_xx_x__x_()
        {
            var timeline = _x_xx__x_xx_xx_x__xx____(_x__x_x__xx_____xxx_x.__xxx_xx__xx_xx__xxx__x, __xxx_x__x_xx_x__x_____x);

            if (timeline._x_x_xxxxx______xxxx____())
            {
                var result = timeline.Thoughts.OrderBy(thought => _x__x_x__xx_____xxx_x.__xxx_xx__xx_xx__xxx__x.IndexOf(thought.Id)).ToList();
                ___x__xx___xxxx__x_xx__x(result);

                return result;
            }
            else
                return [];
        }

        /// <summary>
        /// Resolves ids in two stages, store first and then service. For example, with ids [A, B,
        /// C] where only B is cached, only {A, C} is fetched, and the result is still [A, B, C].
        /// </summary>
        public ___x__xxxx_xx______x____ _x_xx__x_xx_xx_x__xx____(IEnumerable<Guid> __x___xxxx_x_xxx__xx_x_x, bool _xx___x_xxxxxxx__x___xx)
        {
            // The set removes duplicate ids, so each id is looked up at most once. It is then
            // shrunk to the ids still missing.
            var idsHash = new HashSet<Guid>(__x___xxxx_x_xxx__xx_x_x);

            var thoughts = new List<_xx__x_x_x_x___xx__>();

            thoughts.AddRange(_x__x_x__xx_____xxx_x._x__xx__xxx_xx_x_x__xx_x(idsHash, _xx___x_xxxxxxx__x___xx));

            foreach (var tht in thoughts)
                idsHash.Remove(tht.Id);

            // Everything was cached, so no fetch happens. Those records come back in the store's
            // order, not the caller's.
            if (idsHash.Count is 0) return ___x__xxxx_xx______x____.____xx_xxx_xx_xxxxxxx__x(thoughts);

            var newThoughts = _x_xxxxx____x_x_x_xxxx_x._xxxxx__xxxx_x_____x__xx(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, idsHash, _xx___x_xxxxxxx__x___xx);

            // If the fetch fails, the failure is returned as is and the cached records found above
            // are dropped.
            if (!newThoughts._x_x_xxxxx______xxxx____()) return newThoughts;

            // The initial load runs before the new records go into the store, so a later load
            // cannot skip or follow them.
            _xxxx_____xxx_x_xxx_xx__();
            _xx__xxxx_xx____x_xx__();
            _x__x_x__xx_____xxx_x.___xxxxx_xxx___x__xxx__x(newThoughts.Thoughts);

            thoughts.AddRange(newThoughts.Thoughts);

            var result = new List<_xx__x_x_x_x___xx__>();
            // This rebuilds the list in the caller's order. A duplicated input id yields the
            // record twice, and an id neither cached nor fetched is skipped without error.
            foreach (var thtId in __x___xxxx_x_xxx__xx_x_x)
            {
                // SingleOrDefault throws if two gathered records share an Id.
                var thought = thoughts.SingleOrDefault(candidate => candidate.Id == thtId);

                if (thought is not null)
                    result.Add(thought);
            }

            return ___x__xxxx_xx______x____.____xx_xxx_xx_xxxxxxx__x(result);
        }

        /// <summary>
        /// Reads every Thought entry for the instance key and keeps only those of type Action. It
        /// reads Item without checking the result.
        /// </summary>
        public _____xx_xx_xxx___xx_x[] ____x____x__xxx___x_xx_x() => [.. __x___xx_x_xxx_______x_x(__x_xx__x_x_xxxxxxx_xxx_, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Thought, false).Item.ToArray()
                                                         .Where(entry => entry.Type == _xx___xxx____xxxxxxxxxxx.Action)];

        /// <summary>
        /// Same as above, but keeps only entries of type Story.
        /// </summary>
        public _____xx_xx_xxx___xx_x[] __xxx_xxxx_x______xxx_xx() => [.. __x___xx_x_xxx_______x_x(__x_xx__x_x_xxxxxxx_xxx_, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Thought, false).Item.ToArray()
                                                         .Where(entry => entry.Type == _xx___xxx____xxxxxxxxxxx.Story)];

        /// <summary>
        /// This wrapper and the ones below pass the store's fixed key as the first argument, so
        /// callers supply only the ids and values.
        /// </summary>
        public _x_xx__xx_x_xxxxx__xxx__ _xxx_x__xxxx_xx_x__x____(Guid __x_xxx_x_x____xxx_x__)
            => _x_xxxxx____x_x_x_xxxx_x.__xxx__x____x___xx___x_(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, __x_xxx_x_x____xxx_x__);

        public ___x_xxx____x_x_____x_xx __xx__xx_xx_xx_x_x_x_x__() => _x_xxxxx____x_x_x_xxxx_x.__x__xxxxx_x__xxxx_x(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx);

        public ___x_xxx____x_x_____x_xx _____xx_xxx__xxxx_xxxx__(Guid _x___x_x__xxxxx_xxxx____) => _x_xxxxx____x_x_x_xxxx_x._xx__x__x__xxx__x__x__x(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, _x___x_x__xxxxx_xxxx____);

        /// <summary>
        /// Wraps the single id in a one-element list so it can share the list overload's service
        /// call.
        /// </summary>
        public _x_xx__xx_x_xxxxx__xxx__ _x__xxxxxx__x____x_xxx_(Guid _x__x_xxxxx___xxxx_, Guid ____xx__x__xxx_xx_xxx_x_)
            => _x_xxxxx____x_x_x_xxxx_x._xxx_xx_xxxxxx___xxx___x(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, [_x__x_xxxxx___xxxx_], ____xx__x__xxx_xx_xxx_x_);

        public _x_xx__xx_x_xxxxx__xxx__ _xx_x_xx_xxx_xxx__(List<Guid> __x__xxx__x_xxx__x___x_x, Guid _x_xxxx___xx_xxx_x__x___)
            => _x_xxxxx____x_x_x_xxxx_x._xxx_xx_xxxxxx___xxx___x(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, __x__xxx__x_xxx__x___x_x, _x_xxxx___xx_xxx_x__x___);

        /// <summary>
        /// Guid.Empty becomes an empty id list rather than a list holding an empty id.
        /// </summary>
        public _x_xx__xx_x_xxxxx__xxx__ _x__xxxxxx__x____x_xxx_(Guid _x__x_xxxxx___xxxx_, string _____x__x_xxxx___, bool ___x_xx_x__x__x_xxxxxx_x)
        {
            var ids = new List<Guid>();

            if (_x__x_xxxxx___xxxx_ != Guid.Empty)
                ids.Add(_x__x_xxxxx___xxxx_);

            return _x_xxxxx____x_x_x_xxxx_x._xxx_xx_xxxxxx___xxx___x(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, ids, _____x__x_xxxx___, ___x_xx_x__x__x_xxxxxx_x);
        }

        public _x_xx__xx_x_xxxxx__xxx__ _xx_x_xx_xxx_xxx__(List<Guid> __x__xxx__x_xxx__x___x_x, string __x_x____xxx____xx___x__, bool ___x_x_x___x___x_x_x___)
            => _x_xxxxx____x_x_x_xxxx_x._xxx_xx_xxxxxx___xxx___x(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, __x__xxx__x_xxx__x___x_x, __x_x____xxx____xx___x__, ___x_x_x___x___x_x_x___);

        public ___x_xxx____x_x_____x_xx _xxxx_xxxx__xxx__x___x__(Guid __xx____x_xx__x____x__xx, Guid _xxx_____xx__xx_x_xxx_xx)
            => _x_xxxxx____x_x_x_xxxx_x.___xxxxx___x____xx_x___(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, [__xx____x_xx__x____x__xx], _xxx_____xx__xx_x_xxx_xx);

        public ___x_xxx____x_x_____x_xx __xx__xx_xx_x_x_______xx(List<Guid> _____x__xxx_x__x_x_xx__, Guid __x____x___x__xx_x_x_x_)
            => _x_xxxxx____x_x_x_xxxx_x.___xxxxx___x____xx_x___(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, _____x__xxx_x__x_x_xx__, __x____x___x__xx_x_x_x_);

        public _x_xx__xx_x_xxxxx__xxx__ _____xx_x___xxx_x____xx_(List<Guid> __x__x__x_x_xx_xxxxxx_x_, Guid _xx_x___xxxxx_xxx_xx___)
        => _x_xxxxx____x_x_x_xxxx_x.__x_xx_xxx_xxxxx_x_x____(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, __x__x__x_x_xx_xxxxxx_x_, _xx_x___xxxxx_xxx_xx___);

        /// <summary>
        /// Unlike the string-taking overload below, this one passes Guid.Empty through as a
        /// one-element list.
        /// </summary>
        public _x_xx__xx_x_xxxxx__xxx__ ______xx_x_x_x_xxx__x__(Guid __xx_xx_x__x_______x_x_,
                                                                Guid _xxxxxxx_x_xx__x___x_x__)
        => _x_xxxxx____x_x_x_xxxx_x.__x_xx_xxx_xxxxx_x_x____(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, [__xx_xx_x__x_______x_x_], _xxxxxxx_x_xx__x___x_x__);

        /// <summary>
        /// Same Guid.Empty-to-empty-list rule as the other string-taking single-id overload.
        /// </summary>
        public _x_xx__xx_x_xxxxx__xxx__ ______xx_x_x_x_xxx__x__(Guid __xx_xx_x__x_______x_x_,
                                                                string _xx_x_xxxxxxx__xxx_xxx_x,
                                                                bool __xx_xx_x________x____)
        => _x_xxxxx____x_x_x_xxxx_x.__x_xx_xxx_xxxxx_x_x____(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, __xx_xx_x__x_______x_x_ == Guid.Empty ? [] : [__xx_xx_x__x_______x_x_], _xx_x_xxxxxxx__xxx_xxx_x, __xx_xx_x________x____);

        public _x_xx__xx_x_xxxxx__xxx__ _____xx_x___xxx_x____xx_(List<Guid> __x__x__x_x_xx_xxxxxx_x_,
                                                                 string __x___xxxx__x_xx__xxxx_x,
                                                                 bool ____x_xx___xx_x_____xx__)
        => _x_xxxxx____x_x_x_xxxx_x.__x_xx_xxx_xxxxx_x_x____(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, __x__x__x_x_xx_xxxxxx_x_, __x___xxxx__x_xx__xxxx_x, ____x_xx___xx_x_____xx__);

        /// <summary>
        /// Single-id form of the list overload below.
        /// </summary>
        public ___x_xxx____x_x_____x_xx _xx____xxxx____x_xx___(Guid _xxx__x_x_x_xx____x_x_xx)
            => _x_xxxxx____x_x_x_xxxx_x._x__xx__xxx_xx_xx_x____x(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, [_xxx__x_x_x_xx____x_x_xx]);

        public ___x_xxx____x_x_____x_xx __xxx____xxxxx__x_x_x___(List<Guid> ___x___x__x_______xxxx_x)
            => _x_xxxxx____x_x_x_xxxx_x._x__xx__xxx_xx_xx_x____x(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, ___x___x__x_______xxxx_x);

        /// <summary>
        /// Runs the initial load first, so callers get the store's contents after at least one load
        /// attempt.
        /// </summary>
        public _____x_____xxxxx__x__x_x __x_x_xx__x__x___x___xx()
        {
            _xxxx_____xxx_x_xxx_xx__();

            return _x__x_x__xx_____xxx_x._x___x___xx_x__xx__xxx__;
        }

        /// <summary>
        /// Loads the store from the service at most once while the store reports it as loaded.
        /// </summary>
        void _xxxx_____xxx_x_xxx_xx__()
        {
            // The check sits inside the lock, so concurrent first callers wait and then return
            // early instead of fetching twice.
            lock (_xxxxx_xx__xxx_xx_xxxxxx)
            {
                if (_x__x_x__xx_____xxx_x._x___x___xx_x__xx__xxx__._x___x_x___xxxxx__x_x___)
                    return;

                // Times the service fetch for the log entry below.
                var sw = Stopwatch.StartNew();
                var json = _x_xxxxx____x_x_x_xxxx_x.___xxx_xx___x___xxx___x(__x_xx__x_x_xxxxxxx_xxx_);
                // Logs the store's key and the elapsed milliseconds together with the constant
                // 1777.
                _xx____x_x_xx___x___x__._xxxx____x_x_x___x__x_xx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx__xx_x_xxx_xxx__x("ª\u0082\u0095\u009Ffn1lwIXSS6i$..\0L\u0007\u0008äí¯ðòÖ\u008B", "") + $"{_x__x_x__xx_____xxx_x.____xxxx______xx___xxx._x_xx_xxx_xx_xxx__xxxxx}" + _xxx__xx_x_xxx_xxx__x("ªøö¿", "äêLnq¥\u009Fkô}Ä\u0086\u000E") + $"{sw.ElapsedMilliseconds}"), 1777);

                // The store is filled only on success. After a failed fetch, nothing is loaded
                // here, and a later call can try again.
                if (json._x_x_xxxxx______xxxx____())
                    _x__x_x__xx_____xxx_x.__x_x__x_xx__xx____x_xxx(json.Item);
            }
        }

        /// <summary>
        /// Runs the load step first, then returns the store's other collection, the same pattern as
        /// the accessor above.
        /// </summary>
        public _x_xxx_xx______xx___x_ ____x__x_xx_xxx__x()
        {
            __xxxxx_x_xx__x_x_x____();

            return _x__x_x__xx_____xxx_x._xx__xx__xx__x__x____x_;
        }
    }
}
