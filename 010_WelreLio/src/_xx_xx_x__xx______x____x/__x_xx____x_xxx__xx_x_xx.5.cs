/*
 * Reads and changes thought records through two helper objects: the one held in
 * _xx_x____xx__x__x___x___ serves stored thoughts and shared data sets, while the calls on
 * _xxxx_xx___x_xxxx___x___ fetch or change records. Fetching by id looks in the stored thoughts
 * first and calls _xxxx_xx___x_xxxx___x___ only for the ids still missing, then rebuilds the
 * result in the caller's id order. Three data sets on _xx_x____xx__x__x___x___ are loaded lazily:
 * each is requested only while its flag reads false, and the loaders run before the getters return
 * them. Most other public methods pass the fixed argument ___xxx_xx_______xx___x__ plus their own
 * arguments straight to _xxxx_xx___x_xxxx___x___. The last method flattens a tree into indented
 * names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WelreLio._xx_xx_x__xx______x____x
{
    public partial class __x_xx____x_xxx__xx_x_xx
    {
        /// <summary>
        /// Returns an empty list rather than a failure when the lookup does not succeed, so callers
        /// cannot tell a failure from a case with no results.
        /// </summary>
        public List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx> _x_x_xx_x_xxxx__xx____x()
        {
            var ttpTypesR = _xx_xx__x_xxxx__x____xx(_xx_x____xx__x__x___x___._xxx__xxx_____x__xxxxx_x, _x_x___xx__x_xxx____x_x_);
            if (ttpTypesR.Succeeded())
            {
                // Sorts the results by the position of each Id in the id list that was passed in,
                // so the output keeps that list's order. An Id that is not in the list gets
                // IndexOf -1 and sorts first.
                var ttpTypes = ttpTypesR.Thoughts.OrderBy(_ => _xx_x____xx__x__x___x___._xxx__xxx_____x__xxxxx_x.IndexOf(_.Id)).ToList();
                _x__xxx_x____x_____xx___(ttpTypes);
                return ttpTypes;
            }
            else
            {
                return new List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>();
            }
        }

        /// <summary>
        /// Answers from the stored thoughts when it can and fetches only the missing ids. A failed
        /// fetch is returned as it is. The stored thoughts are not rolled back, because they were
        /// only read.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x_xx__xx_xxx____x___ _xx_xx__x_xxxx__x____xx(IEnumerable<Guid> _x__xxxx___xxxx_x_____x_, bool _x_x___xx____x__x__x_x_x)
        {
            // The HashSet removes duplicate ids and tracks which ids still have to be fetched.
            var ids = new HashSet<Guid>(_x__xxxx___xxxx_x_____x_);
            var thoughts0 = new List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>();
            thoughts0.AddRange(_xx_x____xx__x__x___x___._xxxxxx___x__xxx__x_xxx(ids, _x_x___xx____x__x__x_x_x));
            foreach (var thought in thoughts0)
            {
                _ = ids.Remove(thought.Id);
            }
            // When every id was found locally, the response keeps the order the local lookup
            // returned. It is not rebuilt into the caller's order the way the fetch path below is.
            if (ids.Count == 0)
            {
                return _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x_xx__xx_xxx____x___._xxx_____xxx_x___x__xx_(thoughts0);
            }
            else
            {
                var tids123 = _xxxx_xx___x_xxxx___x___.___x_x__xxxxx___xxx___x_(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, ids, _x_x___xx____x__x__x_x_x);
                if (tids123.Succeeded())
                {
                    // Both loaders run before the fetched thoughts are handed to
                    // _____xx_x_x_x_x_x_xxx_, so the data sets they fill are in place first.
                    __x_x_xx_x_xx_______xx_();
                    _x_xxxx_______xx_x__x();
                    _xx_x____xx__x__x___x___._____xx_x_x_x_x_x_xxx_(tids123.Thoughts);
                    thoughts0.AddRange(tids123.Thoughts);
                    var thoughts = new List<_xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>();
                    // Rebuilds the result in the caller's order. An id repeated in the input
                    // appears once per occurrence, and an id that was neither found nor fetched is
                    // left out. SingleOrDefault throws InvalidOperationException if two gathered
                    // thoughts share an Id.
                    foreach (var thtId in _x__xxxx___xxxx_x_____x_)
                    {
                        var tht = thoughts0.SingleOrDefault(thought => thought.Id == thtId);
                        if (tht != null)
                        {
                            thoughts.Add(tht);
                        }
                    }
                    return _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.__x_xx__xx_xxx____x___._xxx_____xxx_x___x__xx_(thoughts);
                }
                else
                {
                    return tids123;
                }
            }
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.___x_xxx__x__xx_x_x__ _x_x_xxx____xxxx_x___(Guid __x_x________xxx_xxx_xxx)
        {
            return _xxxx_xx___x_xxxx___x___._x__xxx___xx_x___xxxxxx_(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, __x_x________xxx_xxx_xxx);
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse _x______x__________x____()
        {
            return _xxxx_xx___x_xxxx___x___._xx_x__xx_x___xxx__xx__x(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__);
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse __x_xxxx_x___x_x_xx_xxx(Guid ___xxx_x_xxxxxxx__xx__)
        {
            return _xxxx_xx___x_xxxx___x___._x_x__x_x__xx_____x_x__(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, ___xxx_x_xxxxxxx__xx__);
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.___x_xxx__x__xx_x_x__ _x___xxx__xx_____xxxxxx_(Guid __xx___xx__xxx__xx_xx__x, Guid ______xx_xxxxxxxxx___x_x)
        {
            return _xxxx_xx___x_xxxx___x___.____x__xx_xx____________(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, new List<Guid> { __xx___xx__xxx__xx_xx__x }, ______xx_xxxxxxxxx___x_x);
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.___x_xxx__x__xx_x_x__ __x_x__xxxx_xxxx_xxx_x(List<Guid> _x_x__xx_x__x_________xx, Guid __x_x___xxxxx__xx_)
        {
            return _xxxx_xx___x_xxxx___x___.____x__xx_xx____________(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, _x_x__xx_x__x_________xx, __x_x___xxxxx__xx_);
        }

        /// <summary>
        /// A Guid.Empty id becomes an empty target list instead of a one-element list. For example,
        /// passing Guid.Empty forwards new List&lt;Guid&gt;() together with the string and bool
        /// arguments.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.___x_xxx__x__xx_x_x__ _x___xxx__xx_____xxxxxx_(Guid __xx___xx__xxx__xx_xx__x, string _x_x__xxx__x__xx_x__xxxx, bool _x____xxx_x__xxx___xx)
        {
            var _targThtIds = new List<Guid>();
            if (__xx___xx__xxx__xx_xx__x != Guid.Empty)
            {
                _targThtIds.Add(__xx___xx__xxx__xx_xx__x);
            }
            return _xxxx_xx___x_xxxx___x___.____x__xx_xx____________(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, _targThtIds, _x_x__xxx__x__xx_x__xxxx, _x____xxx_x__xxx___xx);
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.___x_xxx__x__xx_x_x__ __x_x__xxxx_xxxx_xxx_x(List<Guid> _x_x__xx_x__x_________xx, string _x_xxx______xxx__x_xx_, bool _xxxx_xxxx__xxxxx__xxxx)
        {
            return _xxxx_xx___x_xxxx___x___.____x__xx_xx____________(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, _x_x__xx_x__x_________xx, _x_xxx______xxx__x_xx_, _xxxx_xxxx__xxxxx__xxxx);
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse _x__xx_x_x___x___xxxxxx(Guid __x__x__xxx____xxx_x_x__, Guid ___xx_x_______x_xxx____)
        {
            return _xxxx_xx___x_xxxx___x___._xxx__x______xxx__x__xxx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, new List<Guid> { __x__x__xxx____xxx_x_x__ }, ___xx_x_______x_xxx____);
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse _xx_xxxx__x__xxx_x____xx(List<Guid> __x_xxxx___x_xxxx_x____, Guid __xxx_x__xx__x_xx_x____)
        {
            return _xxxx_xx___x_xxxx___x___._xxx__x______xxx__x__xxx(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, __x_xxxx___x_xxxx_x____, __xxx_x__xx__x_xx_x____);
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.___x_xxx__x__xx_x_x__ _x_x____x___xxx_xx_____x(List<Guid> ____xxx_xx___x__x_x_xxx, Guid _xx_x__x_x__________xx_)
        {
            return _xxxx_xx___x_xxxx___x___.__xxx__x_x__x_______x___(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, ____xxx_xx___x__x_x_xxx, _xx_x__x_x__________xx_);
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.___x_xxx__x__xx_x_x__ __xxx_____x___x____xx_x(Guid _xxx_x_x_xxxx_xxx_xx_x__, Guid __xxx_____x_x_x__x__x__)
        {
            return _xxxx_xx___x_xxxx___x___.__xxx__x_x__x_______x___(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, new List<Guid> { _xxx_x_x_xxxx_xxx_xx_x__ }, __xxx_____x_x_x__x__x__);
        }

        /// <summary>
        /// Follows the same rule as the overload above: Guid.Empty sends an empty list, and any
        /// other id is wrapped in a one-element list.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.___x_xxx__x__xx_x_x__ __xxx_____x___x____xx_x(Guid _xxx_x_x_xxxx_xxx_xx_x__, string _xxxx__x_____x__xxxx__x, bool _x_x____x_xxx____xx__)
        {
            if (_xxx_x_x_xxxx_xxx_xx_x__ == Guid.Empty)
            {
                return _xxxx_xx___x_xxxx___x___.__xxx__x_x__x_______x___(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, new List<Guid>(), _xxxx__x_____x__xxxx__x, _x_x____x_xxx____xx__);
            }
            else
            {
                return _xxxx_xx___x_xxxx___x___.__xxx__x_x__x_______x___(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, new List<Guid> { _xxx_x_x_xxxx_xxx_xx_x__ }, _xxxx__x_____x__xxxx__x, _x_x____x_xxx____xx__);
            }
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.___x_xxx__x__xx_x_x__ _x_x____x___xxx_xx_____x(List<Guid> ____xxx_xx___x__x_x_xxx, string _x_xx_xxx___xx_xxx__xx_, bool __xxxxxx__xx_x_x_xxxx_xx)
        {
            return _xxxx_xx___x_xxxx___x___.__xxx__x_x__x_______x___(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, ____xxx_xx___x__x_x_xxx, _x_xx_xxx___xx_xxx__xx_, __xxxxxx__xx_x_x_xxxx_xx);
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse _xx_x___xx_____xx_xxx_(Guid __xx_x__x_xx_x_xxx__x_x_)
        {
            return _xxxx_xx___x_xxxx___x___.__x_x___x_____x_xx___x(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, new List<Guid> { __xx_x__x_xx_x_xxx__x_x_ });
        }

        public _xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x.LogicBasicResponse __xx____xx__x_x_____x_(List<Guid> _xxxx_xx_x__x____xxx__x_)
        {
            return _xxxx_xx___x_xxxx___x___.__x_x___x_____x_xx___x(_x_x___xx__x__x__xxx__x.___xxx_xx_______xx___x__, _xxxx_xx_x__x____xxx__x_);
        }

        /// <summary>
        /// Makes sure the data set is loaded, then returns the object stored on
        /// _xx_x____xx__x__x___x___, whether or not the load succeeded.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._xxxxxxxx____x_x___x____ _xx__xxx_xxxx___x_x__xx()
        {
            __x_x_xx_x_xx_______xx_();
            return _xx_x____xx__x__x___x___.___x__x_x__xxx_x___xx___;
        }

        /// <summary>
        /// Checks the flag inside the lock, so a caller that waited for the lock sees the flag set
        /// by the call that held it. If that call stored its data and set the flag, the waiting
        /// caller skips the request.
        /// </summary>
        private void __x_x_xx_x_xx_______xx_()
        {
            lock (___x_xxxxx_xxxxxxxxx_xxx)
            {
                if (!_xx_x____xx__x__x___x___.___x__x_x__xxx_x___xx___._xxxxxx_xx______x_x___)
                {
                    var swElapsed = new Stopwatch();
                    // The stopwatch is read after the request returns, so the logged figure covers
                    // the whole request.
                    swElapsed.Start();
                    var msgGetAllThoughtTypesTaskR = _xxxx_xx___x_xxxx___x___._____x_x______x__x__x__x(____x_xxxx_____xxx_xxxx_);
                    ____xxxxx_x_xx_xxxxxxx_._____x_x__x_x__xxx__x_xx(___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x__xx_x_x_x_x___x___x("6îéëóù\u0084ßÚÖµ\u00A0¦¡ü\u0097\u0093\u0081\u009D s|py\u0003L^J\u001F", "\u001Bü\u0005]rõ\u0012è¾*") + _xx_x____xx__x__x___x___._xx__x_xxxxxxx_xxxx___xx.___xxx_xx_______xx___x__ + ___x__xx_x_x_x_x___x___x("ù\u0089\u0089Î", "»\u0012_¬Çm,") + swElapsed.ElapsedMilliseconds));
                    // On failure nothing is stored. The load is tried again on any later call
                    // while the flag still reads false.
                    if (msgGetAllThoughtTypesTaskR.Succeeded())
                    {
                        _xx_x____xx__x__x___x___._xxxxx_x_xxx___x_xxxx___(msgGetAllThoughtTypesTaskR.Item);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the data set first if needed, then returns it.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx._x_x___x_xx____x__x_xxxx ___xx_x__xx___x___x_xxxx()
        {
            _xxxxx_x_xx_xx_xxx__xxxx();
            return _xx_x____xx__x__x___x___._x___x_____x__x___xx__xx;
        }

        /// <summary>
        /// Uses its own lock object, so this load and the one guarded by ___x_xxxxx_xxxxxxxxx_xxx
        /// can run at the same time.
        /// </summary>
        private void _xxxxx_x_xx_xx_xxx__xxxx()
        {
            lock (_x____xx_x_x__x_xx_xx_xx)
            {
                if (!_xx_x____xx__x__x___x___._x___x_____x__x___xx__xx._xxxxxx_xx______x_x___)
                {
                    var swElapsed = new Stopwatch();
                    swElapsed.Start();
                    var msgGetAllThoughtTypesTaskR = _xxxx_xx___x_xxxx___x___._x_x___xx__x_x_x__x_x___(____x_xxxx_____xxx_xxxx_);
                    ____xxxxx_x_xx_xxxxxxx_._____x_x__x_x__xxx__x_xx(___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x__xx_x_x_x_x___x___x("", "") + _xx_x____xx__x__x___x___._xx__x_xxxxxxx_xxxx___xx.___xxx_xx_______xx___x__ + ___x__xx_x_x_x_x___x___x("\u0007G[\u001C", "vRÕ\u0088ñÊ\u0084Û") + swElapsed.ElapsedMilliseconds));
                    if (msgGetAllThoughtTypesTaskR.Succeeded())
                    {
                        _xx_x____xx__x__x___x___._x_xx_xxxx___x_x_xx_xxx(msgGetAllThoughtTypesTaskR.Item);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the data set first if needed, then returns it.
        /// </summary>
        public _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx.______xx____x_x_x_xxxxx __x__x_xxxx__x__x_x____x()
        {
            _x_xxxx_______xx_x__x();
            return _xx_x____xx__x__x___x___._xx_xx______x_xxx_x_x_x_;
        }

        /// <summary>
        /// This loader checks its flag without taking a lock, so two callers that both see the flag
        /// as false will each send the request and each store its result.
        /// </summary>
        private void _x_xxxx_______xx_x__x()
        {
            if (!_xx_x____xx__x__x___x___._xx_xx______x_xxx_x_x_x_._xxxxxx_xx______x_x___)
            {
                var swElapsed = new Stopwatch();
                swElapsed.Start();
                var msgGetAllThoughtTypesTaskR = _xxxx_xx___x_xxxx___x___.___x__xxxx_x___x______xx(____x_xxxx_____xxx_xxxx_);
                ____xxxxx_x_xx_xxxxxxx_._____x_x__x_x__xxx__x_xx(___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(___x__xx_x_x_x_x___x___x("Jbu\u007FGM\u0010[W+'s.\u0018\u0018\nV\töî÷¹ÆÈÜ\u0095", "q!\u0093ßÛæ;*¹}íÕ") + _xx_x____xx__x__x___x___._xx__x_xxxxxxx_xxxx___xx.___xxx_xx_______xx___x__ + ___x__xx_x_x_x_x___x___x("x6\u0008M", "èo\u0095j\u001D") + swElapsed.ElapsedMilliseconds));
                if (msgGetAllThoughtTypesTaskR.Succeeded())
                {
                    _xx_x____xx__x__x___x___._x__x_x__xxx_xx____xxx_(msgGetAllThoughtTypesTaskR.Item);
                }
            }
        }

        /// <summary>
        /// Walks the tree depth first. Each node maps its Id to its name prefixed with spaces, and
        /// the prefix grows by three spaces per level. For example, a root named A gives "A", its
        /// child B gives "   B", and B's child C gives "      C". A repeated Id overwrites the
        /// earlier entry through the indexer. Every child list is iterated directly, so none may be
        /// null.
        /// </summary>
        public void ___x_xx_x_x_xxx____x_x_(Dictionary<Guid, string> _x_x_x__xx___x_x_x_xxx__, List<___x_xxx_x__x_x_____xxx.___x___xx_x_x_x_x_x_x___<
            _xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx>> ____x_x_xxxxx_x__xx__xx, int _x_____x__x_x__________x)
        {
            foreach (var node in ____x_x_xxxxx_x__xx__xx)
            {
                string indentedName = new string(' ', _x_____x__x_x__________x) + node.__x___x_x_xxxx___xxx_xx._xx___x_xx_xxx__xxx_xx__;
                _x_x_x__xx___x_x_x_xxx__[node.__x___x_x_xxxx___xxx_xx.Id] = indentedName;
                ___x_xx_x_x_xxx____x_x_(_x_x_x__xx___x_x_x_xxx__, node._xxx___xxx_xxx_x______xx, _x_____x__x_x__________x + 3);
            }
        }

        /// <summary>
        /// Exposes the list held on __x_x__x_x_xxx_x_x_xx_x_ directly, as a read-only view.
        /// </summary>
        public IReadOnlyList<Guid> __x____x_xx__xx____xx___ => __x_x__x_x_xxx_x_x_xx_x_.___x_x_xxxx___xxxxxxx_x_;
    }
}
