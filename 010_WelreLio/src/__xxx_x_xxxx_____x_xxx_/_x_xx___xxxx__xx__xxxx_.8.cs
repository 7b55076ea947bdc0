/*
 * Deduplicates and filters item history entries, and passes queries and per-item enumerations to a
 * helper. The first method keeps the first entry for each combination of three fields. It then
 * drops entries of one kind whose id also appears on an entry of either of two other kinds. The
 * since-based and callback methods only forward their arguments, along with members of this class,
 * so their results come from the helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_;

public abstract partial class _x_xx___xxxx__xx__xxxx_
{
    public List<_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x> _xxx__xxx__xx__x__xxxx_(List<_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x> itemHistories)
    {
        // Entries are kept in input order, so for duplicates on kind, id and the third field the
        // earliest one survives and later ones match it here.
        var distinct = new List<_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x>();
        foreach (var itemHistory in itemHistories)
        {
            var match = distinct.FirstOrDefault(_x =>
            _x._x____x__x_x__x_x_x_x_x == itemHistory._x____x__x_x__x_x_x_x_x &&
            _x._x_x__x________xx_xxx___ == itemHistory._x_x__x________xx_xxx___ &&
            _x._x_xx_______x_____x__x_x == itemHistory._x_xx_______x_____x__x_x
        );

            if (match is null)
            {
                distinct.Add(itemHistory);
            }
        }

        List<_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x> result = new List<_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x>();
        // Holds the ids of entries of either of the two kinds tested here; an id listed more than
        // once does not change the Contains test below.
        var itemIds = distinct.Where(_ => _._x____x__x_x__x_x_x_x_x is _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xxx_x___xx__xx_xxx_x__.__x_xxx_x_xx___x or _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xxx_x___xx__xx_xxx_x__.__x_x____xx__xx___x).Select(_ => _._x_x__x________xx_xxx___).ToList();
        foreach (var entry in distinct)
        {
            // An entry is dropped only if it is of the third kind and its id is in that list.
            // Example: (first kind, id 7) and (third kind, id 7) leave only the first, while a
            // lone (third kind, id 8) is kept.
            if (entry._x____x__x_x__x_x_x_x_x != _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xxx_x___xx__xx_xxx_x__.__xxx_xx__xx__xxx___xxx_x_x__xxxx_x__xx_x_x_x_x__xxxx_ || !itemIds.Contains(entry._x_x__x________xx_xxx___))
            {
                result.Add(entry);
            }
        }

        return result;
    }

    /// <summary>
    /// Each of these five passes the same member, a value read from another member, and since to
    /// the helper, and returns the set the helper builds.
    /// </summary>
    public HashSet<Guid> _x__xxxxxx__x__x_xxx__x_(DateTime since) => _x_xxxxx____x_x_x_xxxx_x.___x_xxxx_x_xxxx_x_xx(__x_xx__x_x_xxxxxxx_xxx_, _xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, since);

    public HashSet<Guid> _xxxxx_x_x_x_x_xxx_x__xx(DateTime since) => _x_xxxxx____x_x_x_xxxx_x.__xxxx__xx___x____x_x__(__x_xx__x_x_xxxxxxx_xxx_, _xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, since);

    public HashSet<Guid> _xx_xxxx___x_x_xxxx__x__(DateTime since) => _x_xxxxx____x_x_x_xxxx_x._x_x_xx_x_xxx___xx____x_(__x_xx__x_x_xxxxxxx_xxx_, _xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, since);

    public HashSet<Guid> ____x_xx__x_xxxxx_xxxxx_(DateTime since) => _x_xxxxx____x_x_x_xxxx_x._xx__xx_x___xx__xx_x_x__(__x_xx__x_x_xxxxxxx_xxx_, _xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, since);

    public HashSet<Guid> ___x_xx_xxxxxx__xx_x_x__(DateTime since) => _x_xxxxx____x_x_x_xxxx_x._xx_x__xx_x_xxxx_x___x(__x_xx__x_x_xxxxxxx_xxx_, _xx__x_xx______x_x_x_._x____xx__xx_x__x_x___, since);

    /// <summary>
    /// onItem and the cancellation source go to the helper unchanged, so how often onItem runs and
    /// when cancellation is checked depend on that helper.
    /// </summary>
    public void _xx__xx___xxxxxxx_xxx_x(Action<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__> onItem, CancellationTokenSource cancellation) => _x_xxxxx____x_x_x_xxxx_x.__x___xxx__xxx_____xxxx(__x_xx__x_x_xxxxxxx_xxx_, onItem, cancellation);

    public void _xx_xx_x___x___xx____xx_(Guid id, Action<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__> onItem, CancellationTokenSource cancellation) => _x_xxxxx____x_x_x_xxxx_x.___x_xx_x___xxx_xx_xxx_x(__x_xx__x_x_xxxxxxx_xxx_, id, onItem, cancellation);

    public void _xxxx_xxxxxx___x___x___(Guid id, Action<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_x_x__xxxx_x_x___x__x> onItem, CancellationTokenSource cancellation) => _x_xxxxx____x_x_x_xxxx_x._xx_xx__x__xx_x___x_xx_(__x_xx__x_x_xxxxxxx_xxx_, id, onItem, cancellation);

    public void _xx__xxxxx_xxxx_x_x__x_(Guid id, Action<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x> onItem, CancellationTokenSource cancellation) => _x_xxxxx____x_x_x_xxxx_x._xx___xxxxx____xxx_xx__x(__x_xx__x_x_xxxxxxx_xxx_, id, onItem, cancellation);

    public void _x__xx_xxxx___xx__(Guid id, Action<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_xx_x__x___xx____x_> onItem, CancellationTokenSource cancellation) => _x_xxxxx____x_x_x_xxxx_x.__x___xxx___xx___xxxxxx_(__x_xx__x_x_xxxxxxx_xxx_, id, onItem, cancellation);


    private bool ms(_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ item)
    {
        // Example: first flag false with a forgotten time gives false; no forgotten time, second
        // flag set and ACType 1 gives false; with ACType 2 it gives true.
        if (__xxx_x__x_xx_x__x_____x || !item.ForgottenDateTime.HasValue) return !_xxxx_xx____x_xxxxx__x_ || item.ACType != 1;
        return false;
    }
}
