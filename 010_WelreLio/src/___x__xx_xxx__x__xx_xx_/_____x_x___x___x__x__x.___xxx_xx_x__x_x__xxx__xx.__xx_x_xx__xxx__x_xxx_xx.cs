/*
 * Part of the __xx__xxx__xx__xxx class. It lazily fills two cached collections, each under its own
 * lock, and grows a starting id into a set of related ids. That growth uses a depth-limited
 * recursive lookup that shares one visited set across the whole walk. Id lists and sets are then
 * narrowed by two flags: one decides whether entries with ForgottenDateTime are kept, the other
 * removes entries whose ACType is _Simple. The remaining members build indented name maps from a
 * node tree, rename entries by substring replacement, and pass search and bulk calls through to
 * _xxxx__x________xx___.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_.API.__x__x__________xxx__xxx_.___xx_x_____x__x_x__xxxx.__x__x__x___x___xx___x_x.False__x___x__x____x__xx.__x____xx_xx_x_xx_xx____.____xx__xx_xxxx__x_xx________;
using WelreLio._x_x___xxx_xx___xxx__x_.API.__x__x__________xxx__xxx_.___xx_x_____x__x_x__xxxx.__x__x__x___x___xx___x_x.__x__x_xxx_xx___x_x__x_xx.__x____xx_xx_x_xx_xx____.__x_x__x_xx_______xxxxx__x_________;
using WelreLio._x_x___xxx_xx___xxx__x_.__x_x_x_xx_x___xxxxxx.__x_x_x_xx_xx_x_xx___x___.___x_x_x__x_____x_x_xxx_x___x__x_;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;

namespace WelreLio.___x__xx_xxx__x__xx_xx_;

public abstract partial class __xx__xxx__xx__xxx
{
    /// <summary>
    /// Every string literal below goes through here, paired with its key, so the text passed to the
    /// logger is produced at run time by EncodedStringTable.Decode.
    /// </summary>
    private static string _xxx___xx_xxxx__xxxx___(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// Loads the collection only while its flag is unset, and checks that flag inside the lock so
    /// concurrent callers cannot load twice. The elapsed time is logged whether or not the load
    /// succeeds, but the result is stored only when the response reports success, so a failed load
    /// is simply retried on the next call.
    /// </summary>
    private void _xxxxxxxx_x___xx__xxxxxx()
    {
        lock (____xx_xx__x__x___xxx_xx)
        {
            if (!__xxx_x_xx_x___x__xxx__x._xxx___xxxxx_x_xxx_x__xx._x____x_xx_x__xxx_xx__x_)
            {
                var stopwatch = Stopwatch.StartNew();
                var thoughtAccountsAll = _xxxx__x________xx___._x__x__xx_____xx_____xxx(____x____x_xx_xx_x_xxx__);
                _xx_xx___x__x_xx_xxx_xxx._xx_x__xxxx_xx___x____xx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("àÜÛ¥\u00AD«ö©\u008C\u0084\u0087\u009Ei|/b|C\u000BFK%\"n33\u0011J", "S½\r\u008EefÓEC") + $"{__xxx_x_xx_x___x__xxx__x._xxx__x_xxx_xxxx______x_._xx_x____x_xx_xx_x_x____}" + _xxx___xx_xxxx__xxxx___("r0\u000EG", "") + $"{stopwatch.ElapsedMilliseconds}"), 1741);
                if (thoughtAccountsAll._xxx__x_xxxx__xxxxxx_xx())
                    __xxx_x_xx_x___x__xxx__x.__x____xxxx______x__x(thoughtAccountsAll.Item);
            }
        }
    }

    /// <summary>
    /// Makes sure the lazy load has run, then returns the cached object. If that load failed, the
    /// object comes back still unfilled.
    /// </summary>
    public WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__._xx____x_xxxx___xxx__xx_ _xx_xx_x_xxxxx_x____x_x()
    {
        __xxx___x____xxxxx_xx_();
        return __xxx_x_xx_x___x__xxx__x._x_x_xxxxxxx_x___xx_x;
    }

    /// <summary>
    /// Follows the same lock-then-check pattern as the method above, but uses its own lock object,
    /// so the two loads never block each other.
    /// </summary>
    private void __xxx___x____xxxxx_xx_()
    {
        lock (_x___xxx__x__xxxxxx_x)
        {
            if (!__xxx_x_xx_x___x__xxx__x._x_x_xxxxxxx_x___xx_x._x____x_xx_x__xxx_xx__x_)
            {
                var stopwatch = Stopwatch.StartNew();
                var thoughtNamesAll = _xxxx__x________xx___._____xxxxxx___x______x(____x____x_xx_xx_x_xxx__);
                _xx_xx___x__x_xx_xxx_xxx._xx_x__xxxx_xx___x____xx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("þÖ¡£«±ü\u008F\u0083\u009F\u0093 swey\u0003^C]Zf+;)B", "\u0002M\u008FÓ4·þÑ") + $"{__xxx_x_xx_x___x__xxx__x._xxx__x_xxx_xxxx______x_._xx_x____x_xx_xx_x_x____}" + _xxx___xx_xxxx__xxxx___("]íå²", "ªÚK¬oª*È&") + $"{stopwatch.ElapsedMilliseconds}"), 1760);
                if (thoughtNamesAll._xxx__x_xxxx__xxxxxx_xx())
                    __xxx_x_xx_x___x__xxx__x._xxx_x__xx__xx_______x_(thoughtNamesAll.Item);
            }
        }
    }

    /// <summary>
    /// Walks the tree depth-first, mapping each node's Id to its name padded with the current
    /// indent, which grows by 3 per level. For example, a root "A" at indent 0 with child "B" gives
    /// "A" and "   B". Because the indexer is used, a repeated Id keeps the last name written.
    /// </summary>
    public void _x_xx____x____xx_xx___x_(Dictionary<Guid, string> __xx_xx___x____xx_xx, List<___x_xx_x___xx__x__x._x__xxxxx_xxx_x____xxx_<_x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>> _xx_xxx_x____x_____xx__, int __x_xxxx_x_xx__x____)
    {
        foreach (var node in _xx_xxx_x____x_____xx__)
        {
            var indentedName = new string(' ', __x_xxxx_x_xx__x____) + node._x_x_xx_xxx_x_x_xxxxxxx.__x_xx_x__x_x_xx__x___x;
            __xx_xx___x____xx_xx[node._x_x_xx_xxx_x_x_xxxxxxx.Id] = indentedName;
            _x_xx____x____xx_xx___x_(__xx_xx___x____xx_xx, node._x__x__x_x_x_x_x_xx__x__, __x_xxxx_x_xx__x____ + 3);
        }
    }

    public IReadOnlyList<Guid> _x_xxxxxx__x___x__x____ => _xxxxxx_xxx_xxxxxx_x__xx.__x_x_x___x__xxx_x__xx_;

    /// <summary>
    /// Builds the related-id set and hands it, together with the last flag, to the list object.
    /// </summary>
    public void _xxx_x_____x_xxx_____x__(Guid _xxxx_xx_x______xx__x__x, bool _xx_x_x_xxxx__xxx__xx_xx, bool _x_xx_xx__x____xxx_xxx__, bool _xx_xx_x__xx_xxx______x_, bool ____xx__x_x__xxx__xx__x, bool _xxxx___xxx__x____x___x, bool ___x_xx____xxx_xx___xx__, bool __xx__x__x_xx______xxxx_, bool _xxx_xxx_x_x_x____x_xxx, int ______xx___x__x___xx_xx_)
    {
        var hashSet = __xxxxxxx____x____x_x_(_xxxx_xx_x______xx__x__x, _xx_x_x_xxxx__xxx__xx_xx, _x_xx_xx__x____xxx_xxx__, _xx_xx_x__xx_xxx______x_, ____xx__x_x__xxx__xx__x, _xxxx___xxx__x____x___x, ___x_xx____xxx_xx___xx__, __xx__x__x_xx______xxxx_, ______xx___x__x___xx_xx_);
        _xxxxxx_xxx_xxxxxx_x__xx._x__x_x_x_x_xx__x_x___(hashSet, _xxx_xxx_x_x_x____x_xxx);
    }

    /// <summary>
    /// Seeds the exclusion set with the root and, unless the matching flag is set, with the ids of
    /// two collections. The recursive walk then skips any id already in that set. The root always
    /// enters the result at the first level, so it is removed afterwards unless the caller asked to
    /// keep it.
    /// </summary>
    public HashSet<Guid> __xxxxxxx____x____x_x_(Guid __xx__xx_xxx_xxx_xx____x, bool __xx_x___x_x_x_xx___x, bool ___xxxx__xxx__xx_x_x_x_x, bool ______x__xxxx_xxxxxx_xxx, bool _xx_xx_x_x_xxxxx__x_x___, bool ___x_xxx_xx_xxxxxxxx___, bool _xx___xx___xxxx__xx__, bool __x___x_xx__x___xxx_xxx, int _xx____x___xx_x__x_xx)
    {
        var hashSet = new HashSet<Guid> { __xx__xx_xxx_xxx_xx____x };
        if (!_xx___xx___xxxx__xx__)
            hashSet.UnionWith(__xxx_xxxx__x_x__x__x__()._x____xx___xx__xxx_xxx_().Select(_xxxxx___xx_xx______x_ => _xxxxx___xx_xx______x_.Id));
        if (!__x___x_xx__x___xxx_xxx)
            hashSet.UnionWith(_xx___x_x_xx_x____x___xx()._x____xx___xx__xxx_xxx_().Select(_xxxxx___xx_xx______x_ => _xxxxx___xx_xx______x_.Id));
        var hashSet2 = ___xx_xx_xx_x__x__xxxxx(__xx__xx_xxx_xxx_xx____x, __xx_x___x_x_x_xx___x, ___xxxx__xxx__xx_x_x_x_x, ______x__xxxx_xxxxxx_xxx, _xx_xx_x_x_xxxxx__x_x___, _xx____x___xx_x__x_xx, hashSet);
        if (!___x_xxx_xx_xxxxxxxx___)
            hashSet2.Remove(__xx__xx_xxx_xxx_xx____x);
        return hashSet2;
    }

    /// <summary>
    /// Returns an empty set when the lookup fails, so callers can union the result without checking
    /// it for success.
    /// </summary>
    private HashSet<Guid> __xxxxxxx____x____x_x_(Guid _xxxxx_xxx_x__x_x__xxxxx, bool __xx_x___x_x_x_xx___x, bool ___xxxx__xxx__xx_x_x_x_x, bool ______x__xxxx_xxxxxx_xxx)
    {
        var response = _xxxx__x________xx___._xxx_xxx_x_x_x_xx_x_xx_(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, _xxxxx_xxx_x__x_x__xxxxx, __xx_x___x_x_x_xx___x, ___xxxx__xxx__xx_x_x_x_x, ______x__xxxx_xxxxxx_xxx);
        if (!response._xxx__x_xxxx__xxxxxx_xx())
            return new HashSet<Guid>();
        return response.Item;
    }

    /// <summary>
    /// Expands one level: the id itself plus its directly related ids that have not been visited,
    /// narrowed by the forgotten and _Simple flags. When the flag is set, any candidate that still
    /// has unvisited relations of its own is dropped. The survivors are added to the shared visited
    /// set before recursing, so later siblings and deeper levels skip ids that were already found,
    /// and the result depends on the order of iteration. A depth of 1 returns only the direct
    /// level, while depth 3 recurses twice more.
    /// </summary>
    private HashSet<Guid> ___xx_xx_xx_x__x__xxxxx(Guid _xxx_x______xx___xxx____, bool _x_xxx___x_x_xx_x_x_x_x, bool _x__xxxxx_x_x___xx_xxxx, bool ____xx____x_xx__xxxxx__, bool _x___x_xx_xx___x__x_x_x_, int __xx__x_x___x______xxxx_, HashSet<Guid> _____xxxxxxx_xx___x_x)
    {
        var hashSet = new HashSet<Guid> { _xxx_x______xx___xxx____ };
        hashSet.UnionWith(__xxxxxxx____x____x_x_(_xxx_x______xx___xxx____, _x_xxx___x_x_xx_x_x_x_x, _x__xxxxx_x_x___xx_xxxx, ____xx____x_xx__xxxxx__).Where(__x____x_x_x_____xxxxxx => !_____xxxxxxx_xx___x_x.Contains(__x____x_x_x_____xxxxxx)));
        __x__x__x_x_x_x_xx_(hashSet);
        if (_x___x_xx_xx___x__x_x_x_)
        {
            var hashSet2 = new HashSet<Guid>();
            foreach (var item in hashSet)
                if (_xx___x__xxx__x_xxx_x__(item, _____xxxxxxx_xx___x_x))
                    hashSet2.Add(item);
            hashSet.ExceptWith(hashSet2);
        }
        _____xxxxxxx_xx___x_x.UnionWith(hashSet);
        if (__xx__x_x___x______xxxx_ > 1)
        {
            var hashSet3 = new HashSet<Guid>();
            // Each child is expanded on its own, so an exception from one is logged and skipped
            // rather than aborting the rest.
            foreach (var item2 in hashSet)
            {
                try
                {
                    hashSet3.UnionWith(___xx_xx_xx_x__x__xxxxx(item2, _x_xxx___x_x_xx_x_x_x_x, _x__xxxxx_x_x___xx_xxxx, ____xx____x_xx__xxxxx__, _x___x_xx_xx___x__x_x_x_, __xx__x_x___x______xxxx_ - 1, _____xxxxxxx_xx___x_x));
                }
                catch (Exception)
                {
                    _xx_xx___x__x_xx_xxx_xxx.__xxxx_x_xxxxxxx__x_x_x_(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("IwtHNV\u00194(n93\u0002\u000EQ\u000C\u0017éøóóÖ\u0089", "\u008A|GÀ=ÉLp\"\tM6") + $"{item2}" + _xxx___xx_xxxx__xxxx___("»ÆÜÂÞÐ¢ì¡¿\u0082\u009D\u009D\u0085\u0094si3\\HFKdX(*&<\u00043\u0006\u001A\täâåë", "ø\u0097T¶\nCs")), 1838);
                }
            }
            hashSet.UnionWith(hashSet3);
        }
        return hashSet;
    }

    /// <summary>
    /// Entries with ForgottenDateTime are removed unless forgotten entries are allowed. Entries
    /// whose ACType is _Simple are removed when that flag is set.
    /// </summary>
    private void __x__x__x_x_x_x_xx_(List<___xxx_x_____xxxxx_xxx_> __x____xxx___x_xx___xx_x)
    {
        if (!_x_x__xxx_xx_xxxxx_x___)
            __x____xxx___x_xx___xx_x.RemoveAll(_xxxxx___xx_xx______x_ => _xxxxx___xx_xx______x_.ForgottenDateTime.HasValue);
        if (_xxxxxx_xxxxxxx____)
            __x____xxx___x_xx___xx_x.RemoveAll(_xxxxx___xx_xx______x_ => _xxxxx___xx_xx______x_.ACType == x__xx__xxx___xx___._Simple);
    }

    /// <summary>
    /// Returns early when neither filter would remove anything. Otherwise it reloads the entries
    /// for these ids, passing the forgotten flag to the lookup, and replaces the list's contents
    /// with the ids that come back. Ids the lookup does not return are therefore dropped.
    /// </summary>
    public void __x__x__x_x_x_x_xx_(List<Guid> _xx_x_xx_x_xx_xxx__xx__)
    {
        if (_x_x__xxx_xx_xxxxx_x___ && !_xxxxxx_xxxxxxx____)
            return;
        var thoughts = ___x__x_x__x_x_x__xxx__(_xx_x_xx_x_xx_xxx__xx__, _x_x__xxx_xx_xxxxx_x___).Thoughts;
        thoughts.RemoveAll(_xxxxx___xx_xx______x_ => _xxxxxx_xxxxxxx____ && _xxxxx___xx_xx______x_.ACType == x__xx__xxx___xx___._Simple);
        _xx_x_xx_x_xx_xxx__xx__.Clear();
        _xx_x_xx_x_xx_xxx__xx__.AddRange(thoughts.Select(_xxxxx___xx_xx______x_ => _xxxxx___xx_xx______x_.Id));
    }

    /// <summary>
    /// Does the same as the list overload, but rewrites the set in place.
    /// </summary>
    private void __x__x__x_x_x_x_xx_(HashSet<Guid> _xx_x_xx_x_xx_xxx__xx__)
    {
        if (_x_x__xxx_xx_xxxxx_x___ && !_xxxxxx_xxxxxxx____)
            return;
        var thoughts = ___x__x_x__x_x_x__xxx__(_xx_x_xx_x_xx_xxx__xx__.ToList(), _x_x__xxx_xx_xxxxx_x___).Thoughts;
        thoughts.RemoveAll(_xxxxx___xx_xx______x_ => _xxxxxx_xxxxxxx____ && _xxxxx___xx_xx______x_.ACType == x__xx__xxx___xx___._Simple);
        _xx_x_xx_x_xx_xxx__xx__.Clear();
        _xx_x_xx_x_xx_xxx__xx__.UnionWith(thoughts.Select(_xxxxx___xx_xx______x_ => _xxxxx___xx_xx______x_.Id));
    }

    /// <summary>
    /// Returns true when the id has at least one related id that is outside the given set and
    /// survives the filters.
    /// </summary>
    private bool _xx___x__xxx__x_xxx_x__(Guid ______x__x__xx___x___x_x, HashSet<Guid> __xxx_x_xxxx_xx___xx___x)
    {
        var hashSet = new HashSet<Guid>(__xxxxxxx____x____x_x_(______x__x__xx___x___x_x, false, true, false).Where(__x____x_x_x_____xxxxxx => !__xxx_x_xxxx_xx___xx___x.Contains(__x____x_x_x_____xxxxxx)));
        __x__x__x_x_x_x_xx_(hashSet);
        return hashSet.Count() > 0;
    }

    /// <summary>
    /// Returns how many entries the lookup matches for this id and text.
    /// </summary>
    public int __x_x__x______x_xxx_x__x(Guid _xx_x_x_x____x__xx_x_x__, string _x__xx_x__xxxxx__x_x___)
    {
        return _xxx_x_xx__xxxxxxx__xx_(_xx_x_x_x____x__xx_x_x__, _x__xx_x__xxxxx__x_x___, null, 1).Count;
    }

    /// <summary>
    /// Replaces every occurrence of the old text in each matched name and saves all the new names
    /// in one call. string.Replace throws on a null or empty old text, and Dictionary.Add throws if
    /// an Id appears twice.
    /// </summary>
    public void __xxx_x_x__xxx__xx_xx_(Guid _xxxxx_x_xxx__x______xx, string _x__x___xxx__xxx_x_x__, string _x______x__x_x__xx___)
    {
        var hashSet = _xxx_x_xx__xxxxxxx__xx_(_xxxxx_x_xxx__x______xx, _x__x___xxx__xxx_x_x__, null, 1);
        var renamed = new Dictionary<Guid, string>();
        foreach (var thought in hashSet)
        {
            var name = thought.Name;
            name = name.Replace(_x__x___xxx__xxx_x_x__, _x______x__x_x__xx___);
            renamed.Add(thought.Id, name);
        }
        _xxxx__x________xx___.______xxx___x_____x__x(____x____x_xx_xx_x_xxx__, renamed);
    }

    /// <summary>
    /// When the last flag is set, the search is limited to the ids held by the list object; a null
    /// argument means no such limit. The response's Item is returned without checking whether the
    /// call succeeded.
    /// </summary>
    public List<___xx__xx__x___x__x_x_x_> _xxx__xxx_xx_x_xxx___x(_____xxx__xxx__x_x_x_x_x _xxxx____x___xx_x____xx, string _x___xxxxxxx__x_xxx_xx, string __xxxxxx__xx__xxxx_x_xx_, bool ____x__xx______x_x_x_xx_, bool __x__xxxxxxx___xxxx____x, bool ___x___xxxxxx__xxxx__x__)
    {
        return _xxxx__x________xx___.__xx_xxx___xx_x_x_(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, _xxxx____x___xx_x____xx, _x___xxxxxxx__x_xxx_xx, __xxxxxx__xx__xxxx_x_xx_, ____x__xx______x_x_x_xx_, __x__xxxxxxx___xxxx____x, ___x___xxxxxx__xxxx__x__ ? _xxxxxx_xxx_xxxxxx_x__xx.__x_x_x___x__xxx_x__xx_ : null).Item;
    }

    /// <summary>
    /// Forwards the items and the progress callback unchanged to _xxxx__x________xx___.
    /// </summary>
    public void __xx_xxx_xxxx__x_xx__x_x(List<___xx__xx__x___x__x_x_x_> ____________x____x_x____, Action<int> _x____xxx_xx___x_xxx_xx)
    {
        _xxxx__x________xx___.___x_x_x______x_x_x_x_xx(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____, ____________x____x_x____, _x____xxx_xx___x_xxx_xx);
    }
}
