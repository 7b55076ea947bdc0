/*
 * Looks up data by a Guid and turns it into lists or wrappers of one item type. One method wraps a
 * lookup's calendar events, another filters and sorts fetched items, and a static helper prunes a
 * list in place.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._xx__xx___xxxx_x___x____;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_;

public abstract partial class _x_xx___xxxx__xx__xxxx_
{
    public _____xx_xx_xxx___xx_x? _xxxxx___x_x___x__xx_x__(Guid _xxxx__x__x___x_x___xxxx)
    {
        _____xx_xx_xxx___xx_x? __xx_x_x_xx_ = null;

        var ___xx_x__xxx_x___x__ = __x_xx_x___xxx__x_____x_(_xxxx__x__x___x_x___xxxx);

        // Returns null, not an empty wrapper, when the lookup's CalendarEvents is null or empty,
        // so callers must check for null.
        if (___xx_x__xxx_x___x__.CalendarEvents != null && ___xx_x__xxx_x___x__.CalendarEvents.Count > 0)
            __xx_x_x_xx_ = new _____xx_xx_xxx___xx_x(___xx_x__xxx_x___x__.CalendarEvents);

        return __xx_x_x_xx_;
    }

    public List<_____xx_xx_xxx___xx_x> _x___xxxx_x_____xxx__xx(
        Guid __xx__x_x_x_x_xx_x__x___, _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x ______xxx__x__x_xxxx__)
    {
        // Keeps only items whose Type is in the allowed set and whose flag is false, sorted by
        // Position with ties broken by Name.
        return __x___xx_x_xxx_______x_x(__xx__x_x_x_x_xx_x__x___, ______xxx__x__x_xxxx__, true)
            .Item
            .Where(__xx_xx__x__xx__x_x__x__ => _x___x__x__x_xxxx____x_x.Contains(__xx_xx__x__xx__x_x__x__.Type) &&
                                            __xx_xx__x__xx__x_x__x__.__xx__xxxxx__xx____xx == false)
            .OrderBy(__xx_x_xxx_xx____xx_____ => __xx_x_xxx_xx____xx_____.Position)
            .ThenBy(_xx_xx_xx_x_xxx_________ => _xx_xx_xx_x_xxx_________.Name)
            .ToList();
    }

    private static void __xx_xxx__x_xx__x_x_x__x(List<_____xx_xx_xxx___xx_x> ____x_x_x_x___x_x_x__xx_)
    {
        // Mutates the caller's list and drops every flagged item plus the four listed types.
        ____x_x_x_x___x_x_x__xx_.RemoveAll(_xx_xx_xx_x_xxx_________ =>
            _xx_xx_xx_x_xxx_________.__xx__xxxxx__xx____xx ||
            _xx_xx_xx_x_xxx_________.Type == _xx___xxx____xxxxxxxxxxx.________xxxx ||
            _xx_xx_xx_x_xxx_________.Type == _xx___xxx____xxxxxxxxxxx._x_xx_x_x______ ||
            _xx_xx_xx_x_xxx_________.Type == _xx___xxx____xxxxxxxxxxx.x_x_________x__ ||
            _xx_xx_xx_x_xxx_________.Type == _xx___xxx____xxxxxxxxxxx._x_x____xx_xxxx);
    }
}
