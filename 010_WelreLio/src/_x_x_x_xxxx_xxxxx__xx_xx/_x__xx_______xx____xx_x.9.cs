/*
 * Takes one argument object, reads its thought collections and flags, and forwards the results to
 * the nullable field __x_x_xxx___xx___x_xxxx_ and its __xx_xx__xxxxxx_xxxx___x member. When the
 * argument's flag _xxx_xx_x_xxxxx_x_x___xx is set, only a short per-item path runs and the method
 * returns. Otherwise it sends lists of unhandled thought ids to the field, and then, only if
 * _x_x_x_xx_x__xxx__xx__x is non-null, retries suspended thoughts and chooses one of three
 * follow-up branches. Calls on __x_x_xxx___xx___x_xxxx_ use null checks or ?. throughout, so the
 * method still runs when that field is null. The second method returns the Item of one static
 * lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x_x_x_xxxx_xxxxx__xx_xx
{
    public partial class _x__xx_______xx____xx_x
    {
        /// <summary>
        /// Works only from the argument's collections and flags plus this class's fields; it
        /// returns nothing, so callers see its effect only through the calls it makes.
        /// </summary>
        public void __xxx___xxx___xx_xxx__x_(_x__x__xx_______xxxxx__x._xxx_x_x_xxx__x_x_xx____ _x____x__xxx__x__x__x_x_)
        {
            // If this check on the argument fails, nothing below runs, including the per-item
            // path.
            if (!_x____x__xxx__x__x__x_x_.____xxx____x_xx_xx__x_x())
                return;
            // This flag gives an exclusive path: the per-item work below runs, and the return at
            // its end skips all id forwarding and follow-up selection.
            if (_x____x__xxx__x__x__x_x_._xxx_xx_x_xxxxx_x_x___xx)
            {
                if (__x_x_xxx___xx___x_xxxx_ != null)
                {
                    // The ?. on the inner member skips only this call; the loop below still runs
                    // as long as the outer field is non-null.
                    __x_x_xxx___xx___x_xxxx_.__xx_xx__xxxxxx_xxxx___x?._xx__xxx__xxx___x_x_xxx(_x____x__xxx__x__x__x_x_._x____x___x_xxxx__xx, _x____x__xxx__x__x__x_x_.__xx_____xx__x____xxxx__);
                    foreach (var _xx_xx____x_x_____x_ in _x____x__xxx__x__x__x_x_.__xx_____xx__x____xxxx__)
                    {
                        var _xx_x__xx_x__x_x___x = _xx____x___x_xxx__x_x__x(_xx_xx____x_x_____x_);
                        // The three false flags and the string are fixed for every item, so each
                        // call differs only in the item and the value computed from it.
                        var __xxxxx_x_xx_x_x__x = __x___x_xxxx__x__x_xxx__(_xx_xx____x_x_____x_, _xx_x__xx_x__x_x___x, false, false, false, _xx__xxxx_x_xxx_x_x_("", "÷£´þ\u0008¥ß\u0004["));
                        if (__xxxxx_x_xx_x_x__x._x_x___xxxxx__xxxx___x__())
                        {
                            // Runs only for items whose result passes _x_x___xxxxx__xxxx___x__();
                            // the result's Notes go along with the item and its computed value.
                            _xx___xx__x_x__xx_xx_xx._x____x___x__x__xxx__x__.__x___xx_xx____xxxxxxxx(_x_xx______xx_x_x_xxxx_, _xx_xx____x_x_____x_, _xx_x__xx_x__x_x___x, __xxxxx_x_xx_x_x__x.Notes);
                        }
                    }
                }
                return;
            }
            // Where and Select are lazy, so the filter is applied when the receiver enumerates the
            // sequence, and not here.
            var _x_xxxx___xxx__x = _x____x__xxx__x__x__x_x_._x_xx_xx__xxx__xxx__x___.Where(t => !t.Handled).Select(t => t.ThoughtId);
            __x_x_xxx___xx___x_xxxx_?._xxx_xxx_xx___x__xxx__xx(_x_xxxx___xxx__x, false, true);
            // This set is a subset of the previous one: unhandled thoughts that also have one
            // particular ProcessingType.
            var _x_xxxxxxx_xxxx__x_x = _x____x__xxx__x__x__x_x_._x_xx_xx__xxx__xxx__x___.Where(t => t.ProcessingType == _x__x_x_x_x_xxxxxxxx__x._x_x___xxxxxxx___xx____xx && !t.Handled).Select(t => t.ThoughtId);
            __x_x_xxx___xx___x_xxxx_?._x_xxx__x_x__xx__xxxx_xx(_x_xxxxxxx_xxxx__x_x);
            if (_x____x__xxx__x__x__x_x_.___x__x_xxx_xxxx_x_x_x_)
            {
                __x_x_xxx___xx___x_xxxx_?.__xxxx_xx__x___x_xxxxx_(true);
            }
            // The property is read once into a local, so the null check and every later use of Id
            // see the same object.
            var _x__x_x__x_x_xxxx_xx_xx = _x_x_x_xx_x__xxx__xx__x;
            if (_x__x_x__x_x_xxxx_xx_xx != null)
            {
                // Union drops duplicate entries, so an entry returned by both sources appears once
                // in the list.
                var _xx_xx____x_x___xx___x_ = _xx_xxx_x___x_xxxx__xxxx.__xx_xx_x____xx_x_x__x().Union(_x_x_xx_xxxxx_xxx__x_xx._xxx_xxx_xx_x__x__xxx__()).ToList();
                var _xx_x_xx_xxxx_x__x__x_ = _xxxxxxxxxx_x__xxx_x_xx_(_xx_xx____x_x___xx___x_, __x___xx_x_xx_x_x_x___x_);
                _x_x_xx_x_xx____________._x__x_x__x_xxx_____xxx_x(_xx_x_xx_xxxx_x__x__x_.Thoughts);
                var _xx_xxx_xxxx__x_x__ = __x_xxx_xx__x_xx___x_xxx;
                // ToArray fixes the id set before the loop, so the calls inside it cannot change
                // which ids are visited.
                var _x__x___x_x__x_xxx__ = _x____x__xxx__x__x__x_x_._x_xx_xx__xxx__xxx__x___.Where(t => !t.Handled && t.ProcessingType == _x__x_x_x_x_xxxxxxxx__x._xxx_xx_x__xxx_x__x_x_xx____.___x_x_xxx___x_x_x______x_x && t.Suspended).Select(t => t.ThoughtId).ToArray();
                foreach (var _xx_xx____x_x_ in _x__x___x_x__x_xxx__)
                {
                    // A null _xx_xxx_xxxx__x_x__ puts no filter on the ids, so every suspended id
                    // of this type is retried.
                    if (_xx_xxx_xxxx__x_x__ == null || _xx_xxx_xxxx__x_x__._x_xxxx__x_x___x_____(_xx_xx____x_x_))
                    {
                        // Only this exception type is swallowed, so one failing id does not stop
                        // the rest; any other exception leaves the method.
                        try { __xx____xx_x__x_xxxxxxx(_xx_xx____x_x_, false, false); }
                        catch (_x__x__xx_______xxxxx__x._x_xxx_____xxx___xxxxx_x) { }
                    }
                }
                // Unlike the loop above, these come from the second collection,
                // _x_xx_xxx_x___xxx___x_x_, and are passed on as one sequence.
                var _x_xxx_xxx_xx_x_xx = _x____x__xxx__x__x__x_x_._x_xx_xxx_x___xxx___x_x_.Where(t => !t.Handled && t.ProcessingType == _x__x_x_x_x_xxxxxxxx__x.___xxx_xxxxx_xx_x_xxx__x__._xx_xx_xx_x________ && t.Suspended).Select(t => t.ThoughtId);
                ____xx_x_x_x_xxx___xxx_x(_x_xxx_xxx_xx_x_xx);
                if (_x____x__xxx__x__x__x_x_._x__xxxxx_xxxxxx_____xxx)
                {
                    _xxx___x__x___xxxxxxxx_x.__xx_xx_x__xx_xx__x_x_x_ = _____x_x_x_x_xx_xx__x__.__xxx__xxxxx_xx__x____x;
                    __xx__xxxx__x__xx_xxxx();
                }
                {
                    // The ?. yields null when the field is null, so a non-null value here also
                    // shows that the field is non-null, which lets the call inside the next block
                    // dereference it directly.
                    var _xx__x____xx____xxxxxxx = __x_x_xxx___xx___x_xxxx_?.__x__xx________xx_x_x_x;
                    // The null test inside the parentheses cannot change the result once the first
                    // test has passed; in effect the block runs when a value exists and differs
                    // from the current Id.
                    if (_xx__x____xx____xxxxxxx != null && (_xx__x____xx____xxxxxxx == null || _xx__x____xx____xxxxxxx != _x__x_x__x_x_xxxx_xx_xx.Id))
                    {
                        // Count(...) > 0 walks the whole collection and tests true when at least
                        // one thought matches; the second condition also requires the argument's
                        // ____x__x______xxxx to hold one particular value.
                        var _x__x_x___xxxxxx_xxx_ = _x____x__xxx__x__x__x_x_._x_xx_xx__xxx__xxx__x___.Count(t => t.Handled && _xx_xx__x_x_x_x__x_x____(t.ThoughtId).Thought.ForgottenDateTime.HasValue) > 0 && _x____x__xxx__x__x__x_x_.____x__x______xxxx == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxxx_xx_x____x_xxx_x_x.__x_xxx____xxxxxx_xxx__;
                        var _xx_x__x_x_x____xx_x_ = _x____x__xxx__x__x__x_x_._x_xx_xx__xxx__xxx__x___.Count(t => t.Suspended && _xx_xx__x_x_x_x__x_x____(t.ThoughtId).Thought.ForgottenDateTime.HasValue) > 0;
                        if (_x__x_x___xxxxxx_xxx_ || _xx_x__x_x_x____xx_x_)
                            __x_x_xxx___xx___x_xxxx_.__xx__xx_x_x_____x_x(_x__x_x__x_x_xxxx_xx_xx);
                    }
                    // A handled thought counts here only when it passes the check and fewer than
                    // 10 items come from its WordLength; a thought whose WordLength gives exactly
                    // 10 items does not count.
                    var _xx_xx_x_x_x_xx___x_x__ = _x____x__xxx__x__x__x_x_._x_xx_xx__xxx__xxx__x___.Any(t => t.Handled && _xx_xx__x_x_x_x__x_x____(t.ThoughtId)._x_x___xxxxx__xxxx___x__() && _x__x__x_x_x_x_xx_xx__x_x(_xx_xx__x_x_x_x__x_x____(t.ThoughtId).Thought.WordLength).Count() < 10) && _x____x__xxx__x__x__x_x_.____x__x______xxxx == _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xxxx_xx_x____x_xxx_x_x.__x_xxx____xxxxxx_xxx__;
                    var _xx_xx__xx_x_x_x_x_x_ = _x____x__xxx__x__x__x_x_._x_xx_xx__xxx__xxx__x___.Any(t => t.Handled && _xx_xx__x_x_x_x__x_x____(t.ThoughtId)._x_x___xxxxx__xxxx___x__() && !_xx_xx__x_x_x_x__x_x____(t.ThoughtId)._xx____xxxxxxxxx________());
                    // Both lists take only unsuspended, unhandled thoughts, so they exclude the
                    // suspended ones retried above.
                    var _x___xxxx___xx___xxx = _x____x__xxx__x__x__x_x_._x_xx_xxx_x___xxx___x_x_.Where(t => !t.Handled && _x__x_x_x_x_xxxxxxxx__x.___xxx_xxxxx_xx_x_xxx__x__._xx_xx_xx_x________ == t.ProcessingType && !t.Suspended).Select(t => t.ThoughtId).ToList();
                    var _xxx_x_x___xxxxxx_xx_ = _x____x__xxx__x__x__x_x_._x_xx_xx__xxx__xxx__x___.Where(t => !t.Handled && _x__x_x_x_x_xxxxxxxx__x._xxx_xx_x__xxx_x__x_x_xx____.___x_x_xxx___x_x_x______x_x == t.ProcessingType && !t.Suspended).Select(t => t.ThoughtId).ToList();

                    // The combined list holds entries from the first collection, tagged with one
                    // kind value, ahead of entries from the second collection, tagged with
                    // another.
                    if (_x___xxxx___xx___xxx.Count() > 0 || _xxx_x_x___xxxxxx_xx_.Count() > 0)
                    {
                        var _xx_x_x_x__xx_x__x___ = new List<__xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_>();
                        foreach (var _xxx____xxxxxx_xx__ in _xxx_x_x___xxxxxx_xx_)
                            _xx_x_x_x__xx_x__x___.Add(new __xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_(_xxx____xxxxxx_xx__, _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__.__x_x_xx_x_x_x_x_xx_x_xxx_x, __xx_xxx_xxx_x_xx_x__x_.____x_____xx_xx__xx_x_xx.____x_x___xx____x__x_x_));
                        foreach (var _xxx____xxxxxx_xx__ in _x___xxxx___xx___xxx)
                            _xx_x_x_x__xx_x__x___.Add(new __xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_(_xxx____xxxxxx_xx__, _x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__x__xx_x__xx__xx__xx___._x_x______x_x_xxxxxxxx__.__x_x_xx_x_x_x_x_xx_x_xx_xx, __xx_xxx_xxx_x_xx_x__x_.____x_____xx_xx__xx_x_xx.____x_x___xx____x__x_x_));
                        __x_x_xxx___xx___x_xxxx_?.__xx_xx__xxxxxx_xxxx___x?.___x__x_xxx_xx_x__x_xx__(_xx_x_x_x__xx_x__x___);
                    }

                    // The three branches are exclusive, and _xx_xx__xx_x_x_x_x_x_ wins over
                    // _xx_xx_x_x_x_xx___x_x__ when both are true.
                    if (_xx_xx__xx_x_x_x_x_x_)
                    {
                        Guid? _xxx_x__x_x____x__xx___x;
                        // Each pass calls _x_xx_xxxx_x___x_xxx__() before reading a candidate; the
                        // loop only ends at one of the break conditions.
                        while (true)
                        {
                            _xx_xxx_x___x_xxxx__xxxx._x_xx_xxxx_x___x_xxx__();
                            _xxx_x__x_x____x__xx___x = _xx_xxx_x___x_xxxx__xxxx._xx_____xxxxx__xx_x__x__();
                            // A candidate whose lookup fails the check is discarded, and the loop
                            // asks for another.
                            if (_xxx_x__x_x____x__xx___x.HasValue && !_xx_xx__x_x_x_x__x_x____(_xxx_x__x_x____x__xx___x.Value)._x_x___xxxxx__xxxx___x__())
                                continue;
                            // The loop stops on no candidate or on one missing from the argument's
                            // first collection; a candidate that is already there causes another
                            // pass.
                            if (!_xxx_x__x_x____x__xx___x.HasValue || _x____x__xxx__x__x__x_x_._x_xx_xx__xxx__xxx__x___.Count(t => t.ThoughtId == _xxx_x__x_x____x__xx___x) == 0)
                                break;
                        }
                        // With no candidate, the static _xx__x____xx____xxxxxxx on
                        // _xxx___x__x___xxxxxxxx_x is used in its place.
                        _xx____x__xxx_xxx__xx___(_xxx_x__x_x____x__xx___x ?? _xxx___x__x___xxxxxxxx_x._xx__x____xx____xxxxxxx, true, null);
                    }
                    else if (_xx_xx_x_x_x_xx___x_x__ && !__x___xx_x_xx_x_x_x___x_)
                    {
                        Guid? _xx_xx_xx_x_____x__xxx_x_x;
                        // Same retry pattern, but a candidate that passes the check is accepted
                        // only if its Thought has no ForgottenDateTime; forgotten ones cause
                        // another pass.
                        while (true)
                        {
                            _xx_xxx_x___x_xxxx__xxxx._x_xx_xxxx_x___x_xxx__();
                            _xx_xx_xx_x_____x__xxx_x_x = _xx_xxx_x___x_xxxx__xxxx._xx_____xxxxx__xx_x__x__();
                            if (_xx_xx_xx_x_____x__xxx_x_x.HasValue && !_xx_xx__x_x_x_x__x_x____(_xx_xx_xx_x_____x__xxx_x_x.Value)._x_x___xxxxx__xxxx___x__())
                                continue;
                            if (!_xx_xx_xx_x_____x__xxx_x_x.HasValue)
                                break;
                            if (!_xx_xx__x_x_x_x__x_x____(_xx_xx_xx_x_____x__xxx_x_x.Value).Thought.ForgottenDateTime.HasValue)
                                break;
                        }
                        _xx____x__xxx_xxx__xx___(_xx_xx_xx_x_____x__xxx_x_x ?? _xxx___x__x___xxxxxxxx_x._xx__x____xx____xxxxxxx, true, null);
                    }
                    else
                    {
                        // With neither follow-up condition true, the current thought itself is
                        // passed to __xx____xx_x__x_xxxxxxx with the first flag true.
                        var _xxx_xx__x____xxx_xxx_x_x__ = __xx____xx_x__x_xxxxxxx(_x__x_x__x_x_xxxx_xx_xx.Id, true, false);
                        // All four conditions must hold; a null _xx_xxx_xxxx__x_x__ skips the
                        // call.
                        if (!_x____x__xxx__x__x__x_x_.___xx___xxx_xx__xxx_____(_x__x_x__x_x_xxxx_xx_xx.Id) && _xx_xxx_xxxx__x_x__ != null && _xxx_xx__x____xxx_xxx_x_x__._x_x___xxxxx__xxxx___x__() && !_xx_xxx_xxxx__x_x__._xx____xxxxxxxxx________(_xxx_xx__x____xxx_xxx_x_x__.Data))
                            _x____x__xxx__x__x__x_x_._xxxxxx__x_xxx__xxx_x__x(_x__x_x__x_x_xxxx_xx_xx.Id, false);
                        if (__x_x_xxx___xx___x_xxxx_ != null)
                        {
                            // Marks whether the call on the inner member below has run, so that
                            // exactly one of the two inner-member calls happens.
                            bool uiChanged = false;
                            if (_x____x__xxx__x__x__x_x_._______x_xxx_x___xx___xx)
                            {
                                __x_x_xxx___xx___x_xxxx_.__xx_xx__xxxxxx_xxxx___x?._xx__xxx__xxx___x_x_xxx(_x____x__xxx__x__x__x_x_._x____x___x_xxxx__xx, _x____x__xxx__x__x__x_x_.__xx_____xx__x____xxxx__);
                                uiChanged = true;
                            }
                            __x_x_xxx___xx___x_xxxx_._x_xx_________x_xx_x____();
                            // When the call inside the if above has already run, this call is
                            // skipped.
                            if (!uiChanged)
                                __x_x_xxx___xx___x_xxxx_.__xx_xx__xxxxxx_xxxx___x?.__xx_xxx_xx_xx_x_xx_xx();
                        }
                    }
                    // Runs after whichever of the three branches was taken, but only when the
                    // current snapshot was non-null.
                    ____x__xx_xxxxx__xx_x__(false);
                }
            }
        }
        public _x__x__xx_______xxxxx__x.__x____xxxx__xxx_x____x.____x______xx_x_xxxxxx_x ___x_x____xx_x__xx_x__x()
        {
            // Only the Item of the lookup result is returned; the rest of the result is not used.
            return ___x_____xxx__x_x______._xxxxxxxx_x_x__xx_xx_x(_xxx___x__x___xxxxxxxx_x.___xxxxx______x_xx__xxx_).Item;
        }
    }
}
