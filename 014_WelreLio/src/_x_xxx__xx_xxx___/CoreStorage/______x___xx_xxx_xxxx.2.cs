/*
 * Answers read-only queries for one partial class by filtering the typed sequences returned by
 * _xx___xxx_x_xxx_x_xx_xx<T>() with LINQ. Most methods select records whose creation or
 * modification time falls inside an inclusive range, or records linked to a given set of Ids.
 * Several then pass their candidates through _x_x__x_x_xx_x_xx__xx_x with a caller-supplied filter
 * before returning the Ids as a HashSet. No method writes or holds state, so the methods can be
 * called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

namespace WelreLio._x_xxx__xx_xxx___.CoreStorage;

public sealed partial class ______x___xx_xxx_xxxx : IDisposable
{
    /// <summary>
    /// Turns the Ids into a HashSet first, so duplicate Ids yield each record at most once and each
    /// lookup costs one hash probe. Forgotten records (non-null ForgottenDateTime) are dropped
    /// unless the flag is true. The Kind check runs after ToList on the materialized list and keeps
    /// only Normal, Tag and Type records. An empty Id list gives an empty list.
    /// </summary>
    public List<___xxxxx_x_xx___xx__xx_> _xx_____xx_xxxxxxxxxx___(IEnumerable<Guid> __x_xx____x_x_xx_xxx_xx, bool _xxxxx____xx__x_xx_x_x_)
    {
        var _xx_____xxxx___x_x_xx_xx = __x_xx____x_x_xx_xxx_xx.ToHashSet();
        var result = _xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Where(_x___xxxx_xxxxx___xx__x_ => _xx_____xxxx___x_x_xx_xx.Contains(_x___xxxx_xxxxx___xx__x_.Id));
        if (_xxxxx____xx__x_xx_x_x_ == false)
            result = result.Where(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.ForgottenDateTime == null);
        return result.ToList().Where(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.Kind == __x_xx_____x___xx_x____x.Normal || _x___xxxx_xxxxx___xx__x_.Kind == __x_xx_____x___xx_x____x.Tag || _x___xxxx_xxxxx___xx__x_.Kind == __x_xx_____x___xx_x____x.Type).ToList();
    }

    /// <summary>
    /// Returns every record of exactly the given Kind, forgotten or not.
    /// </summary>
    public List<___xxxxx_x_xx___xx__xx_> __x__xx_____xx__x__xxxx(__x_xx_____x___xx_x____x _____xx___x__xxxx____x__) => _xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Where(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.Kind == _____xx___x__xxxx____x__).ToList();

    /// <summary>
    /// Matches the Guid against either ThoughtIdA or ThoughtIdB, so the result holds the link
    /// records where that Id sits at either end.
    /// </summary>
    public List<___xxx__xx_x_x_x_xxxx_x> __xxxx_xx_x_xx_xx_x__x_x(Guid ____xxx_xxxxx_________) => _xx___xxx_x_xxx_x_xx_xx<___xxx__xx_x_x_x_xxxx_x>().Where(__xx___xx___x_xxxxx => __xx___xx___x_xxxxx.ThoughtIdA == ____xxx_xxxxx_________ || __xx___xx___x_xxxxx.ThoughtIdB == ____xxx_xxxxx_________).ToList();

    /// <summary>
    /// Unlike the method above, this checks only ThoughtIdA and also requires one fixed Relation
    /// value. Links whose ThoughtIdB alone is in the set are not returned.
    /// </summary>
    public List<___xxx__xx_x_x_x_xxxx_x> __x_xx_x_x_xxx___xx(HashSet<Guid> _x______xxxxxx_xxxxx_x_) => _xx___xxx_x_xxx_x_xx_xx<___xxx__xx_x_x_x_xxxx_x>().Where(__xx___xx___x_xxxxx => _x______xxxxxx_xxxxx_x_.Contains(__xx___xx___x_xxxxx.ThoughtIdA) && __xx___xx___x_xxxxx.Relation == __x_xx____x_xx__x_xx_.___xxxxx__xxx_xx__x____x).ToList();

    /// <summary>
    /// Both bounds are inclusive: with the range 10:00 to 11:00, a record created at exactly 11:00
    /// is kept. System-kind records are excluded before the caller's filter is applied.
    /// </summary>
    public HashSet<Guid> _xx___x_x___x_xxx_xxxxxx(DateTime __x___x_xx__xxx_xxx__xxx, DateTime _xx__x__xx_xxx__xxx_x__, _____xxx_xx_x__x_xx_xx _xx_x_x___x_xxxx_____x)
    {
        var result = _xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Where(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.CreationDateTime >= __x___x_xx__xxx_xxx__xxx && _x___xxxx_xxxxx___xx__x_.CreationDateTime <= _xx__x__xx_xxx__xxx_x__ && _x___xxxx_xxxxx___xx__x_.Kind != __x_xx_____x___xx_x____x.System);
        result = _x_x__x_x_xx_x_xx__xx_x(result, _xx_x_x___x_xxxx_____x);
        return new (result.Select(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.Id));
    }

    /// <summary>
    /// Same steps as the creation-time query, but tested against ModificationDateTime.
    /// </summary>
    public HashSet<Guid> __xxx_x___xxx_x_xxx__x__(DateTime _xx_x__x_xxxx____x_x____, DateTime _x___xxxxxx__x__x_xx_x_, _____xxx_xx_x__x_xx_xx _xxx_____x_xxx__xxx_x___)
    {
        var result = _xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Where(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.ModificationDateTime >= _xx_x__x_xxxx____x_x____ && _x___xxxx_xxxxx___xx__x_.ModificationDateTime <= _x___xxxxxx__x__x_xx_x_ && _x___xxxx_xxxxx___xx__x_.Kind != __x_xx_____x___xx_x____x.System);
        result = _x_x__x_x_xx_x_xx__xx_x(result, _xxx_____x_xxx__xxx_x___);
        return new (result.Select(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.Id));
    }

    /// <summary>
    /// Collects the ExtraAId of every entry created in the range whose ExtraAType matches one fixed
    /// value, then keeps the records with those Ids. Unlike the two queries above, this step
    /// applies no System-kind exclusion.
    /// </summary>
    public HashSet<Guid> ______x_x_xxxx___x__x___(DateTime _xxxx_x__xx_x____x_xxx, DateTime _xxx___x__xx__x_x_____, _____xxx_xx_x__x_xx_xx _x_x___x_xxx___xxx____x_)
    {
        var _x_x_xxx_x__x_x___x__ = _xx___xxx_x_xxx_x_xx_xx<_xxx_xx_xxxxx____x___x>().Where(__xx___xx___x_xxxxx => __xx___xx___x_xxxxx.CreationDateTime >= _xxxx_x__xx_x____x_xxx && __xx___xx___x_xxxxx.CreationDateTime <= _xxx___x__xx__x_x_____ && __xx___xx___x_xxxxx.ExtraAType == ____x__x_x__x___x_x_xx_x._xx_xxxx_xx_xxxxxxxxx__x).Select(__xx___xx___x_xxxxx => __xx___xx___x_xxxxx.ExtraAId);
        var result = _xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Where(_x___xxxx_xxxxx___xx__x_ => _x_x_xxx_x__x_x___x__.Contains(_x___xxxx_xxxxx___xx__x_.Id));
        result = _x_x__x_x_xx_x_xx__xx_x(result, _x_x___x_xxx___xxx____x_);
        return new (result.Select(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.Id));
    }

    /// <summary>
    /// Applies no Kind or filter step. It returns the Ids of every link record modified within the
    /// inclusive range.
    /// </summary>
    public HashSet<Guid> ______x_xx__xxxxx_x___x(DateTime _x_xxx_____x_x_xx__x___, DateTime _x____x_x_x_x_xxxx__x_x_) => _xx___xxx_x_xxx_x_xx_xx<___xxx__xx_x_x_x_xxxx_x>().Where(__xx___xx___x_xxxxx => __xx___xx___x_xxxxx.ModificationDateTime >= _x_xxx_____x_x_xx__x___ && __xx___xx___x_xxxxx.ModificationDateTime <= _x____x_x_x_x_xxxx__x_x_).Select(__xx___xx___x_xxxxx => __xx___xx___x_xxxxx.Id).ToHashSet();

    public HashSet<Guid> __xx__xx___xxxxxx_xx__x(DateTime _xx__xxx__x_x_x_xx__x_xx, DateTime _xx_x__xxxx_x_xx_x__) => _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>().Where(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.ModificationDateTime >= _xx__xxx__x_x_x_xx__x_xx && __xxxxxx___x_xxxx_x___xx.ModificationDateTime <= _xx_x__xxxx_x_xx_x__).Select(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.Id).ToHashSet();

    /// <summary>
    /// Requires both an inclusive modification-time match and an exact Type match.
    /// </summary>
    public HashSet<Guid> _x_xxx_xxxx____xxxx___(DateTime ___xxxx_xxx___x_xxx_xxx_, DateTime __xxxxxx___xxx___x____x, _xxxx_x_xx___xxxxx_xxx._x__x_x_xxx_x__x_____x_ __xxx_xx__x__xx_x__xxx__) => _xx___xxx_x_xxx_x_xx_xx<_xxxx_x_xx___xxxxx_xxx>().Where(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.ModificationDateTime >= ___xxxx_xxx___x_xxx_xxx_ && _x___xxxx_xxxxx___xx__x_.ModificationDateTime <= __xxxxxx___xxx___x____x && _x___xxxx_xxxxx___xx__x_.Type == __xxx_xx__x__xx_x__xxx__).Select(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.Id).ToHashSet();

    public HashSet<Guid> __x_xx___xx_xx_x___xxx_x(DateTime ________xx_____x__xx____, DateTime ___x_____xx_x_x_xx_x_xxx, _____xxx_xx_x__x_xx_xx _xxx__xx_xx__xxxxxx_xx_)
    {
        // The entries come from _x___xx_x_xxxx_xxxx____x for the same range. Only those with a
        // SourceId and one fixed SourceType are used; null SourceIds are skipped before .Value is
        // read.
        var _x_x__xx_xx______x_x__x_x = _x___xx_x_xxxx_xxxx____x(________xx_____x__xx____, ___x_____xx_x_x_xx_x_xxx);
        var __xx__x_xx_x__xxx___xx__ = _x_x__xx_xx______x_x__x_x.Where(___xxxxx___x__x_x__x_xxx => ___xxxxx___x__x_x__x_xxx.SourceId.HasValue && ___xxxxx___x__x_x__x_xxx.SourceType == _x___xx_x_xx_xx_x____x_x.__x__xxxxxx_xxx_x__x_x__._xx_xxxx_xx_xxxxxxxxx__x).Select(___xxxxx___x__x_x__x_xxx => ___xxxxx___x__x_x__x_xxx.SourceId.Value).ToHashSet();
        var result = _xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Where(_x___xxxx_xxxxx___xx__x_ => __xx__x_xx_x__xxx___xx__.Contains(_x___xxxx_xxxxx___xx__x_.Id));
        result = _x_x__x_x_xx_x_xx__xx_x(result, _xxx__xx_xx__xxxxxx_xx_);
        return new HashSet<Guid>(result.Select(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.Id));
    }

    /// <summary>
    /// Returns a complement: the Normal, non-forgotten records whose Id is not in the given set. An
    /// empty set therefore yields every such record.
    /// </summary>
    public HashSet<Guid> ______xx____xxxxx_____xx(HashSet<Guid> _xx_x__xxxxxxxxxx_x__xx) => _xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Where(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.Kind == __x_xx_____x___xx_x____x.Normal && _x___xxxx_xxxxx___xx__x_.ForgottenDateTime == null && _xx_x__xxxxxxxxxx_x__xx.Contains(_x___xxxx_xxxxx___xx__x_.Id) == false).Select(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.Id).ToHashSet();
}
