/*
 * Deduplicates and filters a list of entries, and forwards date queries and callback requests to
 * _xxxx__x________xx___ for the abstract partial class __xx__xxx__xx__xxx. _x_xx_x__x_x____x_x_
 * first removes duplicates and then drops Integration entries whose second key matches a
 * LocalTarget or RemoteTarget entry. The five DateTime methods pass ____x____x_xx_xx_x_xxx__,
 * _x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx and the date, and return the resulting Guid
 * set. The five Guid methods pass the same first field with the id, a callback and a cancellation
 * source. PassesVisibilityFilter checks one item against two instance flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public abstract partial class __xx__xxx__xx__xxx
    {
        /// <summary>
        /// Returns a new list and leaves the input unchanged, keeping input order. For example,
        /// take [A(Integration, X, p), A again, B(LocalTarget, X, q), C(Integration, Y, r)].
        /// Deduplication drops the second A, and the target keys become [X]. A is then dropped
        /// because it is Integration and X is a target, so the result is [B, C]. An empty input
        /// gives an empty list.
        /// </summary>
        public System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__> _x_xx_x__x_x____x_x_(System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__> _x___xxx_______xxxx)
        {
            System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__> _x___xxx_______xxxxList = new System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__>();
            // Reused on every pass; null after the lookup means no earlier entry has the same
            // three keys.
            WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__ _x___xxx_______xxxxtempResult = null;
            foreach (var _x___xxx_______xxxxItem in _x___xxx_______xxxx)
            {
                // Compares all three keys with ==, so the first occurrence of each key triple
                // wins. Each item scans the kept list, so time grows with the square of the input
                // size.
                _x___xxx_______xxxxtempResult = _x___xxx_______xxxxList.FirstOrDefault(candidate => candidate.___xxxxx_x_x_x_xx____x == _x___xxx_______xxxxItem.___xxxxx_x_x_x_xx____x &&
                    candidate._x___x_xx___xx___xx_x__ == _x___xxx_______xxxxItem._x___x_xx___xx___xx_x__ && candidate._xxxxx_xx_xxxx______xx == _x___xxx_______xxxxItem._xxxxx_xx_xxxx______xx);

                if (_x___xxx_______xxxxtempResult == null)
                    _x___xxx_______xxxxList.Add(_x___xxx_______xxxxItem);
            }

            System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__> _x___xxx_______xxxxReturnList = new System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_._x_x___xx_x_x__x__x_x__>();
            // Taken from the deduplicated list, so a target entry suppresses matching Integration
            // entries wherever it appears in the input.
            var _x___xxx_______xxxxExistingTargets = _x___xxx_______xxxxList.Where(k => k.___xxxxx_x_x_x_xx____x == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____xxxx_x__xx_xx__xx___.LocalTarget || k.___xxxxx_x_x_x_xx____x == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____xxxx_x__xx_xx__xx___.RemoteTarget).Select(j => j._x___x_xx___xx___xx_x__).ToList();
            foreach (var _x___xxx_______xxxxItem in _x___xxx_______xxxxList)
            {
                // Every non-Integration entry is kept. An Integration entry is kept only when no
                // LocalTarget or RemoteTarget entry shares its second key.
                if (_x___xxx_______xxxxItem.___xxxxx_x_x_x_xx____x != WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____xxxx_x__xx_xx__xx___.Integration || !_x___xxx_______xxxxExistingTargets.Contains(_x___xxx_______xxxxItem._x___x_xx___xx___xx_x__))
                    _x___xxx_______xxxxReturnList.Add(_x___xxx_______xxxxItem);
            }

            return _x___xxx_______xxxxReturnList;
        }

        /// <summary>
        /// Like the next four methods, adds only the two stored fields to the caller's date and
        /// returns whatever set the callee builds.
        /// </summary>
        public System.Collections.Generic.HashSet<System.Guid> _x_xxxx_x___xxxx__x___x_(System.DateTime _x_xxx_xxx_xxx_x_______x)
        {
            return _xxxx__x________xx___.___x____x_x__xx__x_xxxx(____x____x_xx_xx_x_xxx__, _x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx, _x_xxx_xxx_xxx_x_______x);
        }

        public System.Collections.Generic.HashSet<System.Guid> _____xxx__xxx__xxx__xx_x(System.DateTime __x_xx__x_x_x__xxx__)
        {
            return _xxxx__x________xx___._x___xxxx_xx_x_x___xxx_x(____x____x_xx_xx_x_xxx__, _x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx, __x_xx__x_x_x__xxx__);
        }

        public System.Collections.Generic.HashSet<System.Guid> __xxx__x___xxx______x___(System.DateTime _xx_x_xx_xxx_xx__xx____x)
        {
            return _xxxx__x________xx___._x_x__x_x_xx___xx_xxx_x_(____x____x_xx_xx_x_xxx__, _x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx, _xx_x_xx_xxx_xx__xx____x);
        }

        public System.Collections.Generic.HashSet<System.Guid> ___x___x__xx__x__x__x_x_(System.DateTime ____xx___xxxxx_xx__xx__x)
        {
            return _xxxx__x________xx___._xxx__xxx___x_xxx_xx__xx(____x____x_xx_xx_x_xxx__, _x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx, ____xx___xxxxx_xx__xx__x);
        }

        public System.Collections.Generic.HashSet<System.Guid> __xxx_xx__x_xxxx__x_xxxx(System.DateTime __xxxx__xx_x__xx__x__xxx)
        {
            return _xxxx__x________xx___._xxxxx___x_xxxx_x_x_x__x(____x____x_xx_xx_x_xxx__, _x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx, __xxxx__xx_x__xx__x__xxx);
        }

        /// <summary>
        /// Like the next four methods, passes ____x____x_xx_xx_x_xxx__ first, then the id, callback
        /// and cancellation source unchanged; how and when the callback runs is decided by the
        /// callee.
        /// </summary>
        public void __xx_xxx_xxxxxx_xxx_xx_x(System.Guid ____xx__xxx____xx__xxx__, System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_> _x_x_xx__xx__xx_xx_xxx_x, System.Threading.CancellationTokenSource ____x_xx_xxxx____x__x_x)
        {
            _xxxx__x________xx___.____x_x___xxxxxxx____xxx(____x____x_xx_xx_x_xxx__, ____xx__xxx____xx__xxx__, _x_x_xx__xx__xx_xx_xxx_x, ____x_xx_xxxx____x__x_x);
        }

        public void ____xx__x__xxx___xxx__(System.Guid ___xx__x___xx__xxxxx__x_, System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_> ___xxxxx______x_xxxxx_x_, System.Threading.CancellationTokenSource ____x_x__x___x__xx_x_)
        {
            _xxxx__x________xx___.____xxxxx___x__xx_x_x___(____x____x_xx_xx_x_xxx__, ___xx__x___xx__xxxxx__x_, ___xxxxx______x_xxxxx_x_, ____x_x__x___x__xx_x_);
        }

        public void ______x__x__xxxxxxxx(System.Guid __xxx_x_xx__xx_x__xx_x, System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x> __xx_x___xx_xxx_xxx__x_x, System.Threading.CancellationTokenSource __xx__xxxxxxx__x_x___)
        {
            _xxxx__x________xx___.___xxx_x___x__x_x_x__xx_(____x____x_xx_xx_x_xxx__, __xxx_x_xx__xx_x__xx_x, __xx_x___xx_xxx_xxx__x_x, __xx__xxxxxxx__x_x___);
        }

        public void _xx_xx___xx_xxxx_x______(System.Guid _x_xxx__x_xxxxxxxx_xx___, System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x> __x_____xx__x___x___xxx_, System.Threading.CancellationTokenSource _x____xxxxx_xx__xxxx_x_x)
        {
            _xxxx__x________xx___._x_x_x____x_xxxxx_x_xxx(____x____x_xx_xx_x_xxx__, _x_xxx__x_xxxxxxxx_xx___, __x_____xx__x___x___xxx_, _x____xxxxx_xx__xxxx_x_x);
        }

        public void ____xx_x___x_x__x__xx_x(System.Guid _x__x_xx__x__x__x_x_xx_, System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__> __x_____xxx_x_x__xxx____, System.Threading.CancellationTokenSource __xxxx__x_x____xx___xx)
        {
            _xxxx__x________xx___.__xxx__x_x___xxxxx_x__x_(____x____x_xx_xx_x_xxx__, _x__x_xx__x__x__x_x_xx_, __x_____xxx_x_x__xxx____, __xxxx__x_x____xx___xx);
        }

        private bool PassesVisibilityFilter(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ __xx____x___________xxxx)
        {
            // An item passes only if both parts hold. Forgotten items need _x_x__xxx_xx_xxxxx_x___
            // to be true, and items with ACType 1 need _xxxxxx_xxxxxxx____ to be false. For
            // example, with _x_x__xxx_xx_xxxxx_x___ false and ForgottenDateTime set, the result is
            // false whatever ACType is.
            return (_x_x__xxx_xx_xxxxx_x___ || !__xx____x___________xxxx.ForgottenDateTime.HasValue) && (!_xxxxxx_xxxxxxx____ || __xx____x___________xxxx.ACType != 1);
        }
    }
}
