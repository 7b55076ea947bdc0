/*
 * Applies a batch of fetched changes to a change set and publishes it, and also exposes lookups
 * and updates that go through the same static gateway. The first method fetches inside a scope and
 * stops when the result's check fails. It then picks entries by one of two flags, chosen by the
 * sign of its argument, and sorts their ids into change-set calls by kind code, publishing only
 * when something was added. Entries of kind 2 are split by a static check: those that pass join
 * the change set before publishing, and the rest are handled after it. The other methods each
 * forward their arguments, together with a shared field, to one static call and return its result,
 * with the two update methods notifying afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public abstract partial class __xx__xxx__xx__xxx
    {
        /// <summary>
        /// The number is only passed to the fetch, and its sign chooses the filter: below zero
        /// selects entries by one flag, zero or above by another. The method returns early,
        /// publishing nothing, when the fetched result fails its check.
        /// </summary>
        public void ____xx_x___x__xxx_x__xx_(int _xxxx__xx_xx__xxxx_xx__)
        {
            _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<_x_x___xxx_xx___xxx__x_.__xxxxx___xxxx_xxx_xxxxx.____x_______xx__> result = null;
            // The fetch runs inside a scope obtained with a null argument, and that scope is
            // disposed as soon as the fetch returns, before any change is applied.
            using (__xxxx_xxx_x_x__xxx_xxxx.__x_xx_x___x_x_x_xxxx_xx(null))
            {
                result = _xxxx__x________xx___.__x__x_x_x___x_x_x_x_x(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, _xxxx__xx_xx__xxxx_xx__);
            }
            // result is cast to the checking type before its check is called. When the check
            // returns false nothing below runs, so changes is never read from a failed result.
            if (!((_x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<_x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<_x_x___xxx_xx___xxx__x_.__xxxxx___xxxx_xxx_xxxxx.____x_______xx__>>)result)._xxx__x_xxxx__xxxxxx_xx())
            {
                return;
            }
            _x_x___xxx_xx___xxx__x_.__xxxxx___xxxx_xxx_xxxxx.____x_______xx__ changes = result.Item;
            // The change set is built from a field that is also used by the last method, and it is
            // filled only by the steps below.
            _x_x___xxx_xx___xxx__x_.__x___xxx_x______xxxxxx_ changeSet = _x_x___xxx_xx___xxx__x_.__x___xxx_x______xxxxxx_._x_xx___xxxxxxxx__xxxxxx(____x____x_xx_xx_x_xxx__);
            // changed records whether any step added to the change set, so a batch that matches
            // nothing publishes nothing.
            bool changed = false;
            IEnumerable<_x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx> items;
            IEnumerable<_x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx._____x_xxx__x_x_x_x__xxx> otherItems;
            // Both queries are deferred: each Any, foreach and ToArray below re-runs the filter
            // over the collections of changes rather than reading a stored list.
            if (_xxxx__xx_xx__xxxx_xx__ < 0)
            {
                items = from item in changes._x_xx_xx____xxx__xxxxxx_
                        where item._xx___xxxx_x__x_xx__xx_x
                        select item;
                otherItems = from x in changes._x_x___________xx__x___
                             where x._xx___xxxx_x__x_xx__xx_x
                             select x;
            }
            else
            {
                items = from item in changes._x_xx_xx____xxx__xxxxxx_
                        where item._x___x__x____x_xxxx_x_xx
                        select item;
                otherItems = from x in changes._x_x___________xx__x___
                             where x._x___x__x____x_xxxx_x_xx
                             select x;
            }
            // Entries of kind 3 first have a path derived from their id, and that path is passed
            // to a method. The same entries are added to the change set again below, together with
            // kind 0.
            foreach (_x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx entry in from item in items
                                                                                            where item._xx_xxxx____xxxxx___x_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx__xxxxx_x___xx_xx__)3
                                                                                            select item)
            {
                string path = ___x_x_xx_xx____xx____(entry.__xx_x_xx_xxx_x_xxxxx__);
                _xxx__x___x_x_xxxxx_xx(path);
            }
            // Kind 1 ids go to one change-set call as a single array, and the Any guard keeps an
            // empty array from being passed. For example, items of kinds 1, 0, 1 and 3 give an
            // array of two ids here and another array of two ids in the next step.
            if (items.Any((_x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx item) => item._xx_xxxx____xxxxx___x_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx__xxxxx_x___xx_xx__)1))
            {
                changeSet.___x___xxxxx____x___xx((from item in items
                                                 where item._xx_xxxx____xxxxx___x_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx__xxxxx_x___xx_xx__)1
                                                 select item.__xx_x_xx_xxx_x_xxxxx__).ToArray());
                changed = true;
            }
            // Kinds 0 and 3 share one change-set call, which kind 2 entries also use further down.
            if (items.Any((_x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx item) => item._xx_xxxx____xxxxx___x_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx__xxxxx_x___xx_xx__)0 || item._xx_xxxx____xxxxx___x_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx__xxxxx_x___xx_xx__)3))
            {
                changeSet._x_xxxxxx____x____x_____((from item in items
                                                   where item._xx_xxxx____xxxxx___x_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx__xxxxx_x___xx_xx__)0 || item._xx_xxxx____xxxxx___x_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx__xxxxx_x___xx_xx__)3
                                                   select item.__xx_x_xx_xxx_x_xxxxx__).ToArray());
                changed = true;
            }
            // These two collections are taken whole; the flag filter applied to items and
            // otherItems does not apply to them.
            if (changes._xxxxx_xxxxxxxx__xx___xx.Any())
            {
                changeSet.__x_x_xx__xxxx_xxxx__xx((from item in changes._xxxxx_xxxxxxxx__xx___xx
                                                  select item.__xx_x_xx_xxx_x_xxxxx__).ToArray());
                changed = true;
            }
            if (changes.____xx__x_x_x_xxx__x__x.Any())
            {
                changeSet._____x___xxxxxx_xxxx___x((from item in changes.____xx__x_x_x_xxx__x__x
                                                   select item.__xx_x_xx_xxx_x_xxxxx__).ToArray());
                changed = true;
            }
            // otherItems are sorted by their own kind field, with 1 going to one call and 0 to
            // another. Any other value adds nothing.
            if (otherItems.Any((_x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx._____x_xxx__x_x_x_x__xxx item) => item.__x_xxx___x___xx_xx_xx_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx_x_x_xx_xxxx_xx___x_)1))
            {
                changeSet._xx__x_x___xxx__x_xxx__x((from item in otherItems
                                                   where item.__x_xxx___x___xx_xx_xx_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx_x_x_xx_xxxx_xx___x_)1
                                                   select item.__xx_x_xx_xxx_x_xxxxx__).ToArray());
                changed = true;
            }
            if (otherItems.Any((_x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx._____x_xxx__x_x_x_x__xxx item) => item.__x_xxx___x___xx_xx_xx_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx_x_x_xx_xxxx_xx___x_)0))
            {
                changeSet.__xx_xx__xxxx__xxx__x_((from item in otherItems
                                                 where item.__x_xxx___x___xx_xx_xx_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx_x_x_xx_xxxx_xx___x_)0
                                                 select item.__xx_x_xx_xxx_x_xxxxx__).ToArray());
                changed = true;
            }
            // Each flag on the changes adds one argument-free step to the change set, except one
            // that passes null and false.
            if (changes.___x_xx___xxxx_x__xx_)
            {
                changeSet.__xx__xx_x_____x___x__();
                changed = true;
            }
            if (changes._x__x__x____xxxxx___xxx)
            {
                changeSet._x_xxxxx______xxxx_x__x_();
                changed = true;
            }
            if (changes.__xxxx____xxx__x_x__)
            {
                changeSet.____x_xxx__xx_xx__x_x_();
                changed = true;
            }
            if (changes.__xx_x_xxxxxxxx_xxx_xxx)
            {
                changeSet._x__xxxx_x______xxxx_xx(null, false);
                changed = true;
            }
            if (changes.__x___x___x_x_x__x____)
            {
                changeSet.__x_x_x__x__xx__xxx___x();
                changed = true;
            }
            if (changes.__xxxxxx___x_xxxxxxxxx_)
            {
                changeSet._xxxx___xxxxx__xx__x__();
                changed = true;
            }
            // Kind 2 entries that pass the static check are added through the same call as kinds 0
            // and 3, one id per call, before publishing.
            foreach (_x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx entry in from item in items
                                                                                             where item._xx_xxxx____xxxxx___x_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx__xxxxx_x___xx_xx__)2
                                                                                             select item)
            {
                if (__xxx_x_xx_x___x__xxx__x._x_x___xxx_xx_x__x_x__x(entry.__xx_x_xx_xxx_x_xxxxx__, false))
                {
                    changeSet._x_xxxxxx____x____x_____(new Guid[]
                    {
                            entry.__xx_x_xx_xxx_x_xxxxx__
                    });
                    changed = true;
                }
            }
            // Publishing happens once, after every addition is gathered, and only when at least
            // one step set changed.
            if (changed)
            {
                _x_x___xxx_xx___xxx__x_._xx_____x__xx____x__x__._xxxxxxx___xx__x_x__x___(new _x_x___xxx_xx___xxx__x_._x________xxx_____x_x_x_(changeSet));
            }
            // Kind 2 entries that fail the check are handled after publishing, each one passed to
            // a method with two false flags. The check is called again here, so an entry's outcome
            // is whatever the check returns at this point, not an answer kept from the earlier
            // loop.
            foreach (_x_x___xxx_xx___xxx__x_._xxx_x_xx__xxx____x_xxxx.__x_xxxxx_xx__x_x_x__xxx entry in from item in items
                                                                                              where item._xx_xxxx____xxxxx___x_ == (_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xx__xxxxx_x___xx_xx__)2
                                                                                              select item)
            {
                if (!__xxx_x_xx_x___x__xxx__x._x_x___xxx_xx_x__x_x__x(entry.__xx_x_xx_xxx_x_xxxxx__, false))
                {
                    _xx_x_xx_xxxxxx___x___xx(entry.__xx_x_xx_xxx_x_xxxxx__, false, false);
                }
            }
        }

        /// <summary>
        /// Fetches entries for the given id with the Label member and true. Returns null when the
        /// result fails its check; otherwise returns the first entry whose Type is Format, or the
        /// default value when no entry matches.
        /// </summary>
        public _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x ___xxxx__xxxxx_xxxx_x_xx(Guid _xxxxx_xx_x_x__xx_____xx)
        {
            _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<List<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>> result = _x__xxxx_xxx_xx__x_x____(_xxxxx_xx_x_x__xx_____xx, _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Label, true);
            if (!((_x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.__xx_x_xxx_xx__x__xxxx<_x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<List<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>>>)result)._xxx__x_xxxx__xxxxxx_xx())
            {
                return null;
            }
            return result.Item.FirstOrDefault((_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x entry) => entry.Type == _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.Format);
        }

        /// <summary>
        /// Reads the list from a fresh call each time, then passes it to the static call along with
        /// the shared field, the given value and the open stream. Afterwards, whatever the result,
        /// it calls a method on the path obtained with false, notifies through a static member with
        /// a field, and returns the result unchanged.
        /// </summary>
        public _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx __x____xx__x_xxxxxx___x(_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x_x_x_x_x_xxx____xx_ _x_x_xx_xxx_x_x_x_xx__x_, FileStream _x_xx__________x__x_xx)
        {
            List<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x____xxxxxxx_x_____x> list = __x_____xx_x___xx_xxx___()._x_x__xxxxxxx_xx_x_xx_x;
            _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx result = _xxxx__x________xx___._xx__xx_xxx_x_xx_x_x_(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, list, _x_x_xx_xxx_x_x_x_xx__x_, _x_xx__________x__x_xx);
            _xxx__x___x_x_xxxxx_xx(_____x_x_xxxxx_______x_(false));
            __xxx_x_xx_x___x__xxx__x._xxx__x_xxx_xxxx______x_.__xx_____xxx___xxx_xxxx_(__xxx_x_xxx___x___x_____);
            return result;
        }

        /// <summary>
        /// Has the same shape as the previous method but takes a setting key and a string value and
        /// skips the path step. The notify step still runs whatever the result.
        /// </summary>
        public _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx ___xx_xx_x_x___xx__x(_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.BrainSettingKey __x_x__xxxx_xxxxx_xxx, string value)
        {
            List<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x____xxxxxxx_x_____x> list = __x_____xx_x___xx_xxx___()._x_x__xxxxxxx_xx_x_xx_x;
            _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x._xx___xxx_______x_x_x_xx result = _xxxx__x________xx___.__xxxxx_____xx_xxxx____(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, list, __x_x__xxxx_xxxxx_xxx, value);
            __xxx_x_xx_x___x__xxx__x._xxx__x_xxx_xxxx______x_.__xx_____xxx___xxx_xxxx_(__xxx_x_xxx___x___x_____);
            return result;
        }

        /// <summary>
        /// Both flags default to false. Returning inside the using block disposes the scope only
        /// after the forwarded call has produced its result.
        /// </summary>
        public _x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_____x_x_x__xx___xx<_x_x___xxx_xx___xxx__x_._x_xx__xxx_x_x_x__x_x_xx> _x_x__xxx_x_xxx_xxxx_x_(Guid _x_x___xxxx_xxx, _x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._x__xx___xx_xxxx___x___x _xxx___x_xxxx_x_xx____x, bool ___xx_x___x______xx_xx__ = false, bool _xxxxxxx____x_x_xxxx_x = false)
        {
            using (__xxxx_xxx_x_x__xxx_xxxx.__x_xx_x___x_x_x_xxxx_xx(null))
            {
                return _xxxx__x________xx___.__x___xxxx______x____(____x____x_xx_xx_x_xxx__, _x_x___xxxx_xxx, _xxx___x_xxxx_x_xx____x, ___xx_x___x______xx_xx__, _xxxxxxx____x_x_xxxx_x);
            }
        }
    }
}
