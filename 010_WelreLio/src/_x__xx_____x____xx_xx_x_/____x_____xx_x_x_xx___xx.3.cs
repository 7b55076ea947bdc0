/*
 * Gives ____x_____xx_x_x_xx___xx its operations on thoughts. Most public methods forward to
 * __xx_____xx______xx_x_ with __x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx as the first
 * argument, and wrap a single Guid in a list where the callee takes a list. Lookups by Id go
 * through _xxxxxx_x___xxxx_xxxxxx, which first asks __xxxx_x_x_______x_xx_x_ for what it already
 * holds and fetches only the rest. __xxxx_x_x_______x_xx_x_ is the state these methods share.
 * _____xxxxxxxx___xxx_xx_ fills one of its members under a lock, and both the fetch path and
 * _____x____x_x_____x_x__x call it before they rely on that state.
 */
using System.Linq;

namespace WelreLio._x__xx_____x____xx_xx_x_
{

    public abstract partial class ____x_____xx_x_x_xx___xx
    {
        /// <summary>
        /// Forwards the Guid, the kind and both strings to
        /// __xx_____xx______xx_x_.__x_x_x_xxxxxxxx___x__, together with __x___xxxx__x_x______x__, a
        /// fixed enum member, two false flags and a default value, then turns the response into
        /// ___x__xx_xx__xx_x_x_x__. Success alone is not enough, because the payload
        /// _xxxx____x__x_xx_____xx_ must also be non-null. Otherwise one of two messages is
        /// returned, chosen by the _xxxxxx_____x__xx__x_xxx flag on response.Data.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__ __x___x_x__x_x__xxxxxx
            (global::System.Guid ___x_xxx_xx__xxx__x_x_, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______ ___x_xxxxxxx_xx_xxxxx_x, string ____xxx___xxxxxx__x_x__, string ___x_x__xx_xxxxxx_xx__)
        {
            var response = __xx_____xx______xx_x_.__x_x_x_xxxxxxxx___x__
                (__x___xxxx__x_x______x__,
                ___x_xxxxxxx_xx_xxxxx_x,
                ___x_xxx_xx__xxx__x_x_,
                ____xxx___xxxxxx__x_x__,
                ___x_x__xx_xxxxxx_xx__,
                global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x__x__xx_x________x_._____x____x_____x_x__x_,
                false,
                false,
                default);

            if (response._x___xxx_x_x__x_x_x__x_() && response.Data._xxxx____x__x_xx_____xx_ is not null)
            {
                return global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__._xxxx__x_x____xxxx_x(response.Data._xxxx____x__x_xx_____xx_);
            }

            // Reached when the call failed or returned no payload. Data is null-checked again
            // because it may be absent here, and a null Data falls through to the last message.
            if (response.Data is not null && response.Data._xxxxxx_____x__xx__x_xxx)
            {
                return global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(new[] { _____x_x__x__x_x__x__xxx(137,142,155,147,147) });
            }

            return global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x__xx_xx__xx_x_x_x__>._xxx_______x____x_x_xxxx(new[] { _____x_x__x__x_x__x__xxx(236,178,238,233,233) });
        }

        public global::System.Collections.Generic.List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x> __x__x___x____x_x_x__xx_()
        {
            // The Guid list fixes the order of the returned thoughts, and _xxxxxx_x___xxxx_xxxxxx
            // is called with _x___xxxxxxxx_xxxxx_x___ as its flag.
            global::System.Collections.Generic.List<global::System.Guid> ______xxxxxx__xxx____x_ = __xx__x_x__xx_x_xx____._______x_x___xxxxxxx_();

            global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxxxx_x_xxx___xxxxxx___ result = _xxxxxx_x___xxxx_xxxxxx(______xxxxxx__xxx____x_, _x___xxxxxxxx_xxxxx_x___);
            if (result._x___xxx_x_x__x_x_x__x_())
            {
                // Sorts by each Id's position in the Guid list, because the all-local branch of
                // _xxxxxx_x___xxxx_xxxxxx returns items in lookup order. An Id missing from the
                // list gets IndexOf -1 and sorts first, and OrderBy is stable, so ties keep their
                // order. Example: list [C, A] and results [A, C] give keys 1 and 0, which yields
                // [C, A].
                global::System.Collections.Generic.List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x> thoughts = result.Thoughts.OrderBy(_xx__xxxx__xxx__xx_x____ => ______xxxxxx__xxx____x_.IndexOf(_xx__xxxx__xxx__xx_x____.Id)).ToList();
                // The sorted list goes through ___x__xx__xx__x_x__x_x_ before it is returned, so
                // that call sees the final order.
                ___x__xx__xx__x_x__x_x_(thoughts);
                return thoughts;
            }


            // A failed lookup yields an empty list, so callers cannot tell a failure from having
            // no thoughts.
            return new global::System.Collections.Generic.List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>();
        }

        public global::System.Collections.Generic.List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x> __xx_xx__xxx_xxxxxx__()
        {
            // Same flow as the method above, but the Ids and the sort order both come from
            // __xxxx_x_x_______x_xx_x_._x_xxxxxxx_xxx____x__xx_.
            global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxxxx_x_xxx___xxxxxx___ result = _xxxxxx_x___xxxx_xxxxxx(__xxxx_x_x_______x_xx_x_._x_xxxxxxx_xxx____x__xx_, _x___xxxxxxxx_xxxxx_x___);
            if (result._x___xxx_x_x__x_x_x__x_())
            {
                // Each sort key is a linear IndexOf scan, so the cost grows with the number of
                // results times the length of the Id list.
                global::System.Collections.Generic.List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x> thoughts = result.Thoughts.OrderBy(_xx__xxxx__xxx__xx_x____ => __xxxx_x_x_______x_xx_x_._x_xxxxxxx_xxx____x__xx_.IndexOf(_xx__xxxx__xxx__xx_x____.Id)).ToList();
                ___x__xx__xx__x_x__x_x_(thoughts);
                return thoughts;
            }


            return new global::System.Collections.Generic.List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>();
        }

        /// <summary>
        /// Resolves Ids to thoughts. It serves what __xxxx_x_x_______x_xx_x_ already has and
        /// fetches only the rest through __xx_____xx______xx_x_, passing the bool unchanged to both
        /// the lookup and the fetch. The Id sequence is enumerated twice: once for the set and once
        /// when the result is rebuilt.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxxxx_x_xxx___xxxxxx___ _xxxxxx_x___xxxx_xxxxxx
            (global::System.Collections.Generic.IEnumerable<global::System.Guid> _x_x_xx__xxx___x_____xx, bool _xxx_xx____xxx_x______xx)
        {
            // The set drops duplicate Ids, then shrinks to the Ids still missing after the local
            // lookup.
            global::System.Collections.Generic.HashSet<global::System.Guid> hashSet = new global::System.Collections.Generic.HashSet<global::System.Guid>(_x_x_xx__xxx___x_____xx);

            global::System.Collections.Generic.List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x> found = new global::System.Collections.Generic.List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>();
            found.AddRange(__xxxx_x_x_______x_xx_x_._x__x_xx___xxx_xx__x_x_x(hashSet, _xxx_xx____xxx_x______xx));

            foreach (global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x thought in found)
            {
                // After this loop the set holds only the Ids that the local lookup did not return.
                hashSet.Remove(thought.Id);
            }

            // When everything was found locally, the result keeps the order the lookup produced.
            // It skips the input-order rebuild and the duplicate expansion done below.
            if (hashSet.Count == 0)
            {
                return global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxxxx_x_xxx___xxxxxx___.____x__x__x__x__xxx_x__(found);
            }

            // Only the Ids still missing are requested.
            global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxxxx_x_xxx___xxxxxx___ fetched = __xx_____xx______xx_x_._x__x_xx_xx__x__xx_xx___(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, hashSet, _xxx_xx____xxx_x______xx);

            // On a failed fetch, that result is returned as it is and the locally found thoughts
            // are dropped.
            if (!fetched._x___xxx_x_x__x_x_x__x_())
            {
                return fetched;
            }

            // Before the fetched thoughts are handed to
            // __xxxx_x_x_______x_xx_x_._xx__xxxxx____x_x__x_xx_, the lock-guarded load in
            // _____xxxxxxxx___xxx_xx_ runs and then __xx___xxxx___xx_. This happens on every
            // successful fetch.
            _____xxxxxxxx___xxx_xx_();
            __xx___xxxx___xx_();
            __xxxx_x_x_______x_xx_x_._xx__xxxxx____x_x__x_xx_(fetched.Thoughts);

            found.AddRange(fetched.Thoughts);

            global::System.Collections.Generic.List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x> ret = new global::System.Collections.Generic.List<global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x>();

            // Rebuilds the list in the caller's Id order. Duplicate input Ids give duplicate
            // entries, and Ids found nowhere are skipped. Example: Ids [A, B, A], with A held
            // locally and B fetched, give [A, B, A].
            foreach (global::System.Guid thtId in _x_x_xx__xxx___x_____xx)
            {
                // SingleOrDefault throws InvalidOperationException if found holds two thoughts
                // with the same Id. The linear scan makes this loop cost the number of Ids times
                // the size of found.
                global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_x__xxxx_xxxx_____x? add = found.SingleOrDefault(_xx__xxxx__xxx__xx_x____ => _xx__xxxx__xxx__xx_x____.Id == thtId);
                if (add is not null)
                {
                    ret.Add(add);
                }
            }

            return global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxxxx_x_xxx___xxxxxx___.____x__x__x__x__xxx_x__(ret);
        }

        /// <summary>
        /// Loads the items of the Brain kind through _x_xxx__x__xxx___x__x_x with
        /// __x___xxxx__x_x______x__ and false, then keeps only those whose Type is
        /// __xx___xx_x_x_xxxx__x.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x[] ___x__xx_xx_xx__xxx__xx()
        {
            return _x_xxx__x__xxx___x__x_x(__x___xxxx__x_x______x__, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.Brain, false)
                .Item.ToArray().Where(__x_xx_xxxx_x_____x_ => __x_xx_xxxx_x_____x_.Type == global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.__xx___xx_x_x_xxxx__x).ToArray();
        }

        /// <summary>
        /// Same query as the method above, but it keeps Type __xx__xxx___x_xxxx__x instead.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x[] _x__xxx_x__x_x_xx_xxxxxx()
        {
            return _x_xxx__x__xxx___x__x_x(__x___xxxx__x_x______x__, global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______.Brain, false)
                .Item.ToArray().Where(__x_xx_xxxx_x_____x_ => __x_xx_xxxx_x_____x_.Type == global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x_xx__x_xxxx__x_xxxxx_x.__xx__xxx___x_xxxx__x).ToArray();
        }

        /// <summary>
        /// Forwards to __xx_____xx______xx_x_.__x_x___xxx__xxxx_xx___x with
        /// __x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx first, as every wrapper below does with
        /// its own callee.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx_x___xx_x__x__xxx_x ____xx_xxxx___x__xxxx_x_(global::System.Guid _x_xx____x_x_xxx__x_____)
        {
            return __xx_____xx______xx_x_.__x_x___xxx__xxxx_xx___x(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, _x_xx____x_x_xxx__x_____);
        }

        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ __x_x___xxx____x_____x_()
        {
            return __xx_____xx______xx_x_._xx_xx_x__xx___x__x_x(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx);
        }

        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ __x_xxx____xx_xxxx__xx_(global::System.Guid _____xxx_xx__x_xx__x_)
        {
            return __xx_____xx______xx_x_.____xxx_xx_x__xx____xx_x(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, _____xxx_xx__x_xx__x_);
        }

        /// <summary>
        /// Wraps the single Guid in a one-element list for __xx__xx_x_x_x__xx____. Unlike the
        /// overload that takes a string, this one does not filter out Guid.Empty.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx_x___xx_x__x__xxx_x _xxxxxxxxx_xx_x_xx_x_x_(global::System.Guid _x_xx_xxxxx_xxx__x_x_x, global::System.Guid _xxxxxx__x_xxxxxxxx_x_x)
        {
            return __xx_____xx______xx_x_.__xx__xx_x_x_x__xx____(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, new global::System.Collections.Generic.List<global::System.Guid> { _x_xx_xxxxx_xxx__x_x_x }, _xxxxxx__x_xxxxxxxx_x_x);
        }

        /// <summary>
        /// List form of the method above, and it reaches the same callee.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx_x___xx_x__x__xxx_x __x_xx_x___x_xxx__xx__x(global::System.Collections.Generic.List<global::System.Guid> __x_xxxxx___x____x__x, global::System.Guid _xxxxx__xx___x_x__x_x_x)
        {
            return __xx_____xx______xx_x_.__xx__xx_x_x_x__xx____(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, __x_xxxxx___x____x__x, _xxxxx__xx___x_x__x_x_x);
        }

        /// <summary>
        /// Guid.Empty becomes an empty list instead of a one-element list, so the callee gets no Id
        /// at all in that case.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx_x___xx_x__x__xxx_x _xxxxxxxxx_xx_x_xx_x_x_(global::System.Guid _x_xx_xxxxx_xxx__x_x_x, string __x__xx_xx_x___xxxxx_xxx, bool __x_xx_xx_xxx_xxx__x_x_)
        {
            global::System.Collections.Generic.List<global::System.Guid> guidList = new global::System.Collections.Generic.List<global::System.Guid>();
            if (_x_xx_xxxxx_xxx__x_x_x != global::System.Guid.Empty)
            {
                guidList.Add(_x_xx_xxxxx_xxx__x_x_x);
            }

            return __xx_____xx______xx_x_.__xx__xx_x_x_x__xx____(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, guidList, __x__xx_xx_x___xxxxx_xxx, __x_xx_xx_xxx_xxx__x_x_);
        }

        /// <summary>
        /// List form of the method above; the list is passed as given, with no Guid.Empty
        /// filtering.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx_x___xx_x__x__xxx_x __x_xx_x___x_xxx__xx__x(global::System.Collections.Generic.List<global::System.Guid> __x_xxxxx___x____x__x, string __xxx_xxx__xxx______, bool __xx__x_xxx_x_x_____x__)
        {
            return __xx_____xx______xx_x_.__xx__xx_x_x_x__xx____(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, __x_xxxxx___x____x__x, __xxx_xxx__xxx______, __xx__x_xxx_x_x_____x__);
        }

        /// <summary>
        /// Single-Guid form of _x_xx_xxxx_x_____xxxx_, and both reach __x_xx___x_x__xx_x___x_x.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ __xx_____xxxx_xxxxxxx_(global::System.Guid ___xx___xx_x_x_x_xx_xx__, global::System.Guid __xx__xxx_xx_x__xxxx____)
        {
            return __xx_____xx______xx_x_.__x_xx___x_x__xx_x___x_x(
                __x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
                new global::System.Collections.Generic.List<global::System.Guid> { ___xx___xx_x_x_x_xx_xx__ },
                __xx__xxx_xx_x__xxxx____);
        }

        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ _x_xx_xxxx_x_____xxxx_(global::System.Collections.Generic.List<global::System.Guid> ___xx_x_x_x__x____xx_xx, global::System.Guid ___xx_x_x__x___xx_x_)
        {
            return __xx_____xx______xx_x_.__x_xx___x_x__xx_x___x_x(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, ___xx_x_x_x__x____xx_xx, ___xx_x_x__x___xx_x_);
        }

        /// <summary>
        /// The four methods from here on share _________x____xx____x__. The Guid forms wrap their
        /// argument in a list, and only the overload taking a Guid, a string and a bool drops
        /// Guid.Empty.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx_x___xx_x__x__xxx_x _xx___xxx__x_x_xx_xxxx_(global::System.Collections.Generic.List<global::System.Guid> _x___xx_xx__xxxxxxxx_x__, global::System.Guid _xx___xxx_xx_x_x_xx____x)
        {
            return __xx_____xx______xx_x_._________x____xx____x__(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, _x___xx_xx__xxxxxxxx_x__, _xx___xxx_xx_x_x_xx____x);
        }

        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx_x___xx_x__x__xxx_x _x______x___xxx_x_x_xx_(global::System.Guid _x_x_xxx____xxx__x_xx_xx, global::System.Guid _x_____xx_x_x____x__x___)
        {
            return __xx_____xx______xx_x_._________x____xx____x__(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, new global::System.Collections.Generic.List<global::System.Guid> { _x_x_xxx____xxx__x_xx_xx }, _x_____xx_x_x____x__x___);
        }

        /// <summary>
        /// As with the matching __xx__xx_x_x_x__xx____ overload above, Guid.Empty gives an empty
        /// list.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx_x___xx_x__x__xxx_x _x______x___xxx_x_x_xx_(global::System.Guid _x_x_xxx____xxx__x_xx_xx, string _xx__x________x__x_x_xx_, bool ____xx_x_x__x__xxxxx_x__)
        {
            return __xx_____xx______xx_x_._________x____xx____x__(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
                (_x_x_xxx____xxx__x_xx_xx != global::System.Guid.Empty) ? new global::System.Collections.Generic.List<global::System.Guid> { _x_x_xxx____xxx__x_xx_xx } : new global::System.Collections.Generic.List<global::System.Guid>(), _xx__x________x__x_x_xx_, ____xx_x_x__x__xxxxx_x__);
        }

        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx_x___xx_x__x__xxx_x _xx___xxx__x_x_xx_xxxx_(global::System.Collections.Generic.List<global::System.Guid> _x___xx_xx__xxxxxxxx_x__, string _xxx_xx__xxxxx___x_xx, bool __x_x_xxxxxxxx__xx__xx_)
        {
            return __xx_____xx______xx_x_._________x____xx____x__(
                __x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
                _x___xx_xx__xxxxxxxx_x__,
                _xxx_xx__xxxxx___x_xx,
                __x_x_xxxxxxxx__xx__xx_);
        }

        /// <summary>
        /// Single-Guid form of __xx__xx_x_xxx___x___x_x, and both reach __xxx_xx_x_xx_x_x__x_x__.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ _xxxxxx_x__x_xxxx__xx_xx(global::System.Guid _x___xxxxxx__xx____x_x__)
        {
            return __xx_____xx______xx_x_.__xxx_xx_x_xx_x_x__x_x__(
                __x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx,
                new global::System.Collections.Generic.List<global::System.Guid>() { _x___xxxxxx__xx____x_x__ });
        }

        public global::WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.____x_xxxxx_xxx_x__x__ __xx__xx_x_xxx___x___x_x(global::System.Collections.Generic.List<global::System.Guid> __xxx____x_____x__x_xx_x)
        {
            return __xx_____xx______xx_x_.__xxx_xx_x_xx_x_x__x_x__(__x_xx__xxxxx__xxxx_xx__._x___xxx_xx_xxx_x____xx, __xxx____x_____x__x_xx_x);
        }

        /// <summary>
        /// Runs the load first, so the returned member of __xxxx_x_x_______x_xx_x_ has been filled
        /// whenever that load succeeded.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx.__x_____xxx_xxx___x___ _____x____x_x_____x_x__x()
        {
            _____xxxxxxxx___xxx_xx_();
            return __xxxx_x_x_______x_xx_x_.__xx_x_xxxxx___x_xx_x__;
        }

        /// <summary>
        /// Fills __xxxx_x_x_______x_xx_x_.__xx_x_xxxxx___x_xx_x__ from __xx_____xx______xx_x_ when
        /// its __xx_xxx___x_xx_x_x___xx flag is false. The check and the load sit inside one lock,
        /// so concurrent callers do not load at the same time, and a caller that waited sees the
        /// flag as the first one left it.
        /// </summary>
        private void _____xxxxxxxx___xxx_xx_()
        {
            lock (__xx_xxx____xx_xxx_xx___)
            {
                // Nothing in this method sets the flag, and a failed load stores nothing. The
                // check is therefore met again on the next call unless other code sets the flag.
                if (!__xxxx_x_x_______x_xx_x_.__xx_x_xxxxx___x_xx_x__.__xx_xxx___x_xx_x_x___xx)
                {
                    // The timer starts before the call, so the logged figure covers the call and
                    // is written whether or not the call succeeded.
                    global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();

                    var otherStuff = __xx_____xx______xx_x_._x___xxx__xx_x_xxx_x___(__x___xxxx__x_x______x__);

                    _x__xx__x_xx___xxx__xxxx._x_____xx______xx_x__x_x(
                        global::WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.__xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                            _____x_x__x__x_x__x__xxx(127,183,127,160,169) + $"{__xxxx_x_x_______x_xx_x_.__xx__x___xxx__x_xx___._x___xxx_xx_xxx_x____xx}" + _____x_x__x__x_x__x__xxx(149,254) + $"{stopwatch.ElapsedMilliseconds}"));

                    if (otherStuff._x___xxx_x_x__x_x_x__x_())
                    {
                        // Only a successful result's Item is stored.
                        __xxxx_x_x_______x_xx_x_.__xx___x___xxxxxxxxxxx(otherStuff.Item);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as _____x____x_x_____x_x__x: _____x__x_xx__xxxxx_x___ runs before
        /// ____xxx____x_xxx_xx_xxx_ is read.
        /// </summary>
        public global::WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx.__x___x_xx_x_xxx_xxxx _x__xx__x_xx___xxx____xx()
        {
            _____x__x_xx__xxxxx_x___();
            return __xxxx_x_x_______x_xx_x_.____xxx____x_xxx_xx_xxx_;
        }
    }
}
