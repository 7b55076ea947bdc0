/*
 * Query helpers on the partial context class. Each builds a LINQ query from the generic set
 * accessor ____x_xxx_____x_x_xxxx_<T>() and returns either a list or a single first match. The
 * methods share no state beyond that accessor, and each call runs its own query. The name and
 * change-log lookups sort their results so that FirstOrDefault picks a specific row: the shortest
 * name or the newest log entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx;
public sealed partial class __x_xx_xx_xxxxxx__xx___ : IDisposable {
    #region Bundle
    public List<__x_xx_xx__xx__x_x_xxx> __x____x_xx__x__x_xx___() {
        // Keeps rows whose ThoughtIdA is empty and whose Kind equals _x_xxx_x____x_xxx___x__.
        // ToList runs the query at once and yields an empty list when nothing matches.
        return this.____x_xxx_____x_x_xxxx_<__x_xx_xx__xx__x_x_xxx>().Where(__x_xxxx__x_x_x__xx____x => __x_xxxx__x_x_x__xx____x.ThoughtIdA == Guid.Empty && __x_xxxx__x_x_x__xx____x.Kind == ___xxx_xxx_xxxx_______x_._x_xxx_x____x_xxx___x__).ToList();
    }
    #endregion
    #region User
    public _x_x_x___xxxx_x_x_x__xx_ ___x_xx__x__x_x_____(Guid __xx_xx__x_xx___x______x) {
        // Returns the first row whose UserId equals the argument, or the type default when none
        // does. No ordering is applied, so if several rows share the id, this code does not fix
        // which one comes back.
        return this.____x_xxx_____x_x_xxxx_<_x_x_x___xxxx_x_x_x__xx_>()
            .Where(__x__x_x_xxxx___x_x_x_ => __x__x_x_xxxx___x_x_x_.UserId == __xx_xx__x_xx___x______x)
            .FirstOrDefault();
    }
    #endregion
    #region Name
    /// <summary>
    /// The two flags pick one of four filter sets. The LIKE pattern is the given text followed by a
    /// suffix from _xxxxx_x__xxxx_xx_xxx. Sorting by Name length makes the shortest match win: with
    /// candidates of length 5 and 9, the 5-character name is returned.
    /// </summary>
    public _____xxxxx______xx_x___ _x_xxxx__xx_x_xx_xx_xx_(string _xx__________x_x__xxx, bool ____xxxxxx_x___xx_xx, bool __xxxx_x__xx_xxxx___xx) {
        // First flag only: the name pattern is the sole condition.
        if (____xxxxxx_x___xx_xx && !__xxxx_x__xx_xxxx___xx) {
            return this.____x_xxx_____x_x_xxxx_<_____xxxxx______xx_x___>()
                .Where(__xx____x_xx__xx__xxxxxx => EF.Functions.Like(__xx____x_xx__xx__xxxxxx.Name, $"{_xx__________x_x__xxx}" + _xxxxx_x__xxxx_xx_xxx("\u0018", "")))
                .OrderBy(__xx____x_xx__xx__xxxxxx => __xx____x_xx__xx__xxxxxx.Name.Length)
                .FirstOrDefault();
        }
        // Both flags set: rows with ACType 1 are excluded, but forgotten rows still count.
        if (____xxxxxx_x___xx_xx & __xxxx_x__xx_xxxx___xx) {
            return this.____x_xxx_____x_x_xxxx_<_____xxxxx______xx_x___>()
                .Where(__xx____x_xx__xx__xxxxxx => EF.Functions.Like(__xx____x_xx__xx__xxxxxx.Name, $"{_xx__________x_x__xxx}" + _xxxxx_x__xxxx_xx_xxx(",", "")) && __xx____x_xx__xx__xxxxxx.ACType != 1)
                .OrderBy(__xx____x_xx__xx__xxxxxx => __xx____x_xx__xx__xxxxxx.Name.Length)
                .FirstOrDefault();
        }
        // Both flags clear: only rows with a null ForgottenDateTime are considered.
        if (!____xxxxxx_x___xx_xx && !__xxxx_x__xx_xxxx___xx) {
            return this.____x_xxx_____x_x_xxxx_<_____xxxxx______xx_x___>()
                .Where(__xx____x_xx__xx__xxxxxx => EF.Functions.Like(__xx____x_xx__xx__xxxxxx.Name, $"{_xx__________x_x__xxx}" + _xxxxx_x__xxxx_xx_xxx("Å", "¯o\u008F2Y(G")) && __xx____x_xx__xx__xxxxxx.ForgottenDateTime == null)
                .OrderBy(__xx____x_xx__xx__xxxxxx => __xx____x_xx__xx__xxxxxx.Name.Length)
                .FirstOrDefault();
        }
        // Second flag only: both the forgotten-date and ACType restrictions apply together.
        if (!____xxxxxx_x___xx_xx & __xxxx_x__xx_xxxx___xx) {
            return this.____x_xxx_____x_x_xxxx_<_____xxxxx______xx_x___>()
                .Where(__xx____x_xx__xx__xxxxxx => EF.Functions.Like(__xx____x_xx__xx__xxxxxx.Name, $"{_xx__________x_x__xxx}" + _xxxxx_x__xxxx_xx_xxx(")", "")) && __xx____x_xx__xx__xxxxxx.ForgottenDateTime == null && __xx____x_xx__xx__xxxxxx.ACType != 1)
                .OrderBy(__xx____x_xx__xx__xxxxxx => __xx____x_xx__xx__xxxxxx.Name.Length)
                .FirstOrDefault();
        }
        throw new Exception(_xxxxx_x__xxxx_xx_xxx("SIJ]X#%p2,\u0017\u0003\u0001", "ý\u001Fó\u000EÔÙq#\u00AD"));
    }
    #endregion
    #region ChangeLog
    public string? __xx_xx___x__xx__x_x_(Guid _xx_x__xx_x_____xx__x, DateTime __x_x__xx_x_____x__x____) {
        // Only these three modification types count, so other log entries are ignored even when
        // they are newer.
        List<_xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx> ___xx__x__x__x__xxx_x = new List<_xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx> { _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.Created, _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.ChangedName, _xx_xx_____xxxxx___xx__x.____xx_x_xxx_x_xx___xxxx.Deleted };
        // Takes the newest matching entry for the source created at or before the given time,
        // which gives the value in effect at that moment.
        _xx_xx_____xxxxx___xx__x? s = this.____x_xxx_____x_x_xxxx_<_xx_xx_____xxxxx___xx__x>()
            .Where(__x_xxxx__x_x_x__xx____x => __x_xxxx__x_x_x__xx____x.SourceId == _xx_x__xx_x_____xx__x && __x_xxxx__x_x_x__xx____x.CreationDateTime <= __x_x__xx_x_____x__x____ && ___xx__x__x__x__xxx_x.Contains(__x_xxxx__x_x_x__xx____x.ModType))
            .OrderByDescending(__x_xxxx__x_x_x__xx____x => __x_xxxx__x_x_x__xx____x.CreationDateTime)
            .FirstOrDefault();
        switch (s) {
            case null:
                return null;
            default:
                // An entry whose NewValue is null falls back to its OldValue. If both are null,
                // the result is null, the same as finding no entry.
                return s.NewValue ?? s.OldValue;
        }
    }
    public DateTime? __x____xx_xx_xxx___xxxx_(Guid __x__xxxxxx____xxx___x_x) {
        // Matches on ExtraAId rather than SourceId and applies no modification-type filter.
        _xx_xx_____xxxxx___xx__x? s = this.____x_xxx_____x_x_xxxx_<_xx_xx_____xxxxx___xx__x>()
            .Where(__x_xxxx__x_x_x__xx____x => __x_xxxx__x_x_x__xx____x.ExtraAId == __x__xxxxxx____xxx___x_x)
            .OrderByDescending(__x_xxxx__x_x_x__xx____x => __x_xxxx__x_x_x__xx____x.CreationDateTime)
            .FirstOrDefault();
        // Null when no entry matches, otherwise the creation time of the newest one.
        return s?.CreationDateTime;
    }
    #endregion
}
