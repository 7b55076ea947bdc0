/*
 * Holds methods that read or edit records looked up by id. The first method queries rows over a
 * connection, collects their ThoughtIdB values ordered by ModificationDateTime, and keeps only the
 * ids that a second lookup returns in its Thoughts. The other four methods each overwrite one
 * field of a record loaded by linkId. They follow the same sequence: a flag check on the context,
 * the load, a call taking a string, queuing an entry built from the record's Id, a call with
 * linkId, a call with Update, the overwrite, a save, a record of the old and new values as
 * strings, and a second call with Update. An exception in any of these steps is logged and
 * returned as a failed result, unless a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._x__xx___x_xx___xx_x____;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using WelreLio._x__xx_xxx___x_xxxxx__xx.___x_xxx_x_x_x__xx_xxx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx;

public partial class __x_x__x_xx_______xxx_
{
    /// <summary>
    /// Returns the distinct ThoughtIdB values from the queried rows, in order of modification time,
    /// keeping only ids that the follow-up lookup on the same brain confirms.
    /// </summary>
    public _xxxx_xx_x_x__xx_xx__x<List<Guid>> _xx___xx___xxx_x_____xx_(_xx_x___xx__xx___x__ brain)
    {
        // When the flag on brain is false, this returns the default failure before any connection
        // is opened.
        if (!brain._x_xx_xx__xxxxx____) { return _xx__x__xx_xx__xxxxxx_<_xxxx_xx_x_x__xx_xx__x<List<Guid>>>.___xx_xxx__x__xx___xx___(); }
        using __x_x___x__xx_x__x_xx_x_ connection = ____x_xxx_x___xxx_x_x_xx.__x_xx_x__________x_x_xx(brain);
        // Distinct keeps the first occurrence of each id, so the order follows each id's earliest
        // ModificationDateTime. For example, rows (X, t1), (Y, t2), (X, t3) give [X, Y].
        List<Guid> list = (from t in connection._xxx_xx__xxx__x__xxx(____x___x_x_xxxxxx_x.__xxxx_xx____x__xxx_____(brain._xx_xx__xxx___xxxx_xxx_x))
            orderby t.ModificationDateTime
            select t.ThoughtIdB).Distinct().ToList();
        // The ids go in as a set together with the flag true; the ordered list is kept separately
        // so its order can be restored later.
        ____xx_xx_xx_x_xxxxx_x__ result = __x_xx_xxx__xxx_______x_(brain, new HashSet<Guid>(list), true);
        // If the lookup fails, the collected ids are discarded, the failure is logged with code
        // 6574, and a single error string is returned.
        if (!result.___xxx___xxx__xx______x())
        {
            ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(_____xx_____x_xx_x_x_xxx("ãÍÚÖ¤¬ï¢²Ä\u0087\u009D\u0098e({~rQLZM3g::|\u0015\u000B\u001D\u0011\u001Bçùñ»ÒÀÞÄ", "")), 6574);
            string[] errors = new string[1] { _____xx_____x_xx_x_x_xxx("LpqsCI\u0014O-i<8?\u0001L\u0007\u0012îýèþé×", "") };
            return _xx__x__xx_xx__xxxxxx_<_xxxx_xx_x_x__xx_xx__x<List<Guid>>>._____xx_xxx_xxxxx_xxx_x(errors);
        }
        // Intersect keeps the order of list and drops ids that are absent from result.Thoughts.
        // For example, [X, Y, Z] against Thoughts {Z, X} gives [X, Z], and no matches give an
        // empty list.
        list = list.Intersect(result.Thoughts.Select(thought => thought.Id)).ToList();
        return _xxxx_xx_x_x__xx_xx__x<List<Guid>>._____xxx_xx__x_x_x_x__x_(list);
    }

    /// <summary>
    /// Sets Name on the record loaded by linkId and returns the record wrapped in a success result.
    /// </summary>
    public _x_xx_x_xx_x_x___xx_xxx_ _xxx_xxx___xxx__xx___x(__x_x__xxx_x_xxxxxxx context, Guid linkId, string name)
    {
        // If this context flag is false, nothing is loaded or changed.
        if (!context._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__)
        {
            return _xx__x__xx_xx__xxxxxx_<_x_xx_x_xx_x_x___xx_xxx_>.___xx_xxx__x__xx___xx___();
        }
        try
        {
            // Any exception from the load or from the later steps ends in the catch block, so the
            // caller gets a failed result instead of an exception.
            _x______x__x_x_xx_x_xxx_ belleRen = context._xxxx__x_x_x_xx___xxxx__.__xxxxx_x_xx___x_xx<_x______x__x_x_xx_x_xxx_>(linkId);
            // The name is passed through a helper before it is stored, so the stored value and the
            // recorded new value are the helper's output, not the raw argument.
            name = ____x__x____x___x_x_xxxx.____xx_____x_x__xx__xx(name);
            context.__x______xx__xxxxxx__(_____xx_____x_xx_x_x_xxx("", "Bñü{\u0089\u0007_éªÞ"));
            // Queues an entry built from the record's Id before anything on the record is
            // modified.
            context._xxx_______xxxx__xx_____._x__x_x__xxxxx_xxx__x__.___xxxx___x_xx_xxx__xx_(new ___xx_x_x__xxxxx_x____xx(belleRen.Id));
            context._xxx__xxxx___x_xx_x_x_.__x__xxxxx_xxxxx_xx_x_x_(linkId);
            // This Update call comes before the field changes; the matching call after the save
            // uses the same record and kind.
            context._xxx_______xxxx__xx_____.____xxx__x_x_xxxxxx_xxx(belleRen, _x__x___xx___xxxx_x_x.Update);
            // The old value must be read before the assignment so that the change entry can carry
            // both the old and the new value.
            string oldName = belleRen.Name;
            belleRen.Name = name;
            // Saves the modified record with the flags true and false; the other setters in this
            // file use the same pair.
            context._xxxx__x_x_x_xx___xxxx__.__xxxx______xx_xx_x_xx_(belleRen, true, false);
            // Records a ChangedName entry with the old name and the stored name.
            __x__xx_xxx_x___xx_xxx_x(context, belleRen, __x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedName, oldName, belleRen.Name);
            context._xxx_______xxxx__xx_____.__x__xx__x_x_____x___xxx(belleRen, _x__x___xx___xxxx_x_x.Update);
            return _x_xx_x_xx_x_x___xx_xxx_.__xxx_xx__x_xxx_xxxx__x(belleRen);
        }
        catch (Exception ex)
        {
            // Logs with code 6610; each method here uses its own code so its log entries can be
            // told apart.
            ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(_____xx_____x_xx_x_x_xxx("\u000FKÿ", "YÇïc,Ï\u0080#®\u000CÙÊ ÏDJA"), ex), 6610);
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // The bare throw rethrows the same exception with its stack trace, so a debugging
                // session stops at the original failure.
                throw;
            }
            // Outside a debugger, the exception message becomes the only error in the returned
            // failure.
            string message = ex.Message;
            string[] errors = new string[1] { message };
            return _xx__x__xx_xx__xxxxxx_<_x_xx_x_xx_x_x___xx_xxx_>._____xx_xxx_xxxxx_xxx_x(errors);
        }
    }

    /// <summary>
    /// Sets the nullable color field on the record loaded by linkId, following the same sequence as
    /// the rename.
    /// </summary>
    public _x_xx_x_xx_x_x___xx_xxx_ ___xxx__x___xx_x_xx_xxx(__x_x__xxx_x_xxxxxxx context, Guid linkId, _xxx__x___xxxx__xxxxx_x_? color)
    {
        if (!context._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__)
        {
            return _xx__x__xx_xx__xxxxxx_<_x_xx_x_xx_x_x___xx_xxx_>.___xx_xxx__x__xx___xx___();
        }
        try
        {
            _x______x__x_x_xx_x_xxx_ belleRen = context._xxxx__x_x_x_xx___xxxx__.__xxxxx_x_xx___x_xx<_x______x__x_x_xx_x_xxx_>(linkId);
            context.__x______xx__xxxxxx__(_____xx_____x_xx_x_x_xxx("", "©§ÞT\u0010«m\u0091"));
            context._xxx_______xxxx__xx_____._x__x_x__xxxxx_xxx__x__.___xxxx___x_xx_xxx__xx_(new ___xx_x_x__xxxxx_x____xx(belleRen.Id));
            context._xxx__xxxx___x_xx_x_x_.__x__xxxxx_xxxxx_xx_x_x_(linkId);
            context._xxx_______xxxx__xx_____.____xxx__x_x_xxxxxx_xxx(belleRen, _x__x___xx___xxxx_x_x.Update);
            // The same converter is applied to the old color and to the stored new color, so both
            // recorded strings share one format.
            string oldColor = _xx_xx___x__xxxxx_xx_x__(belleRen._x_x__x_x_xxx_x_____x_x);
            belleRen._x_x__x_x_xxx_x_____x_x = color;
            context._xxxx__x_x_x_xx___xxxx__.__xxxx______xx_xx_x_xx_(belleRen, true, false);
            // The new value is read back from the record after the assignment, so the entry shows
            // what was actually stored.
            __x__xx_xxx_x___xx_xxx_x(context, belleRen, __x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedColor, oldColor, _xx_xx___x__xxxxx_xx_x__(belleRen._x_x__x_x_xxx_x_____x_x));
            context._xxx_______xxxx__xx_____.__x__xx__x_x_____x___xxx(belleRen, _x__x___xx___xxxx_x_x.Update);
            return _x_xx_x_xx_x_x___xx_xxx_.__xxx_xx__x_xxx_xxxx__x(belleRen);
        }
        catch (Exception ex)
        {
            ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(_____xx_____x_xx_x_x_xxx("^\u001CN", ""), ex), 6645);
            if (System.Diagnostics.Debugger.IsAttached)
            {
                throw;
            }
            string message = ex.Message;
            string[] errors = new string[1] { message };
            return _xx__x__xx_xx__xxxxxx_<_x_xx_x_xx_x_x___xx_xxx_>._____xx_xxx_xxxxx_xxx_x(errors);
        }
    }

    /// <summary>
    /// Sets Thickness on the record loaded by linkId, following the same sequence as the other
    /// setters.
    /// </summary>
    public _x_xx_x_xx_x_x___xx_xxx_ _xxxxx__xxx_____xxx___(__x_x__xxx_x_xxxxxxx context, Guid linkId, int thickness)
    {
        if (!context._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__)
        {
            return _xx__x__xx_xx__xxxxxx_<_x_xx_x_xx_x_x___xx_xxx_>.___xx_xxx__x__xx___xx___();
        }
        try
        {
            _x______x__x_x_xx_x_xxx_ belleRen = context._xxxx__x_x_x_xx___xxxx__.__xxxxx_x_xx___x_xx<_x______x__x_x_xx_x_xxx_>(linkId);
            context.__x______xx__xxxxxx__(_____xx_____x_xx_x_x_xxx("pBWUo\u001B*\"\u0011\r\u0005\u0019-èîíþòÆÙÂ", "wL\u0019H\u0017^"));
            context._xxx_______xxxx__xx_____._x__x_x__xxxxx_xxx__x__.___xxxx___x_xx_xxx__xx_(new ___xx_x_x__xxxxx_x____xx(belleRen.Id));
            context._xxx__xxxx___x_xx_x_x_.__x__xxxxx_xxxxx_xx_x_x_(linkId);
            context._xxx_______xxxx__xx_____.____xxx__x_x_xxxxxx_xxx(belleRen, _x__x___xx___xxxx_x_x.Update);
            // The int values are recorded through ToString; for example, changing 2 to 5 records
            // "2" and "5".
            string oldThickness = belleRen.Thickness.ToString();
            belleRen.Thickness = thickness;
            context._xxxx__x_x_x_xx___xxxx__.__xxxx______xx_xx_x_xx_(belleRen, true, false);
            __x__xx_xxx_x___xx_xxx_x(context, belleRen, __x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedThickness, oldThickness, belleRen.Thickness.ToString());
            context._xxx_______xxxx__xx_____.__x__xx__x_x_____x___xxx(belleRen, _x__x___xx___xxxx_x_x.Update);
            return _x_xx_x_xx_x_x___xx_xxx_.__xxx_xx__x_xxx_xxxx__x(belleRen);
        }
        catch (Exception ex)
        {
            // Logs with code 6680, then rethrows or returns the message in the same way as the
            // other setters.
            ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(_____xx_____x_xx_x_x_xxx("&T\u0016", "µø¾ï\u008E#\u001E"), ex), 6680);
            if (System.Diagnostics.Debugger.IsAttached)
            {
                throw;
            }
            string message = ex.Message;
            string[] errors = new string[1] { message };
            return _xx__x__xx_xx__xxxxxx_<_x_xx_x_xx_x_x___xx_xxx_>._____xx_xxx_xxxxx_xxx_x(errors);
        }
    }

    /// <summary>
    /// Sets Relation on the record loaded by linkId. This private variant does extra work for the
    /// record's two ids, ThoughtIdA and ThoughtIdB.
    /// </summary>
    private _x_xx_x_xx_x_x___xx_xxx_ _x_xxxx_xxx__xx__x_x__x_(__x_x__xxx_x_xxxxxxx context, Guid linkId, _xx___x_xxx_xxxx_x__xx relation)
    {
        if (!context._xx_xx_x___x_xx_x___xx__._xxx____xx___xxx_x_xx__)
        {
            return _xx__x__xx_xx__xxxxxx_<_x_xx_x_xx_x_x___xx_xxx_>.___xx_xxx__x__xx___xx___();
        }
        try
        {
            _x______x__x_x_xx_x_xxx_ belleRen = context._xxxx__x_x_x_xx___xxxx__.__xxxxx_x_xx___x_xx<_x______x__x_x_xx_x_xxx_>(linkId);
            context.__x______xx__xxxxxx__(_____xx_____x_xx_x_x_xxx("\u0088\u008A\u008F\u009D×Rm{ZtJ@`\\,&:<3\r", "\u001Cq!/\u001FNS"));
            context._xxx_______xxxx__xx_____._x__x_x__xxxxx_xxx__x__.___xxxx___x_xx_xxx__xx_(new ___xx_x_x__xxxxx_x____xx(belleRen.Id));
            // Besides the record's own entry, queues one entry each for ThoughtIdA and ThoughtIdB,
            // both built by the same factory.
            context._xxx_______xxxx__xx_____._x__x_x__xxxxx_xxx__x__.____x_x___x__x_xxxxx(___xx_xxxx_x__xx_x_x__._xx_xxx_xxx___x____x____(belleRen.ThoughtIdA));
            context._xxx_______xxxx__xx_____._x__x_x__xxxxx_xxx__x__.____x_x___x__x_xxxxx(___xx_xxxx_x__xx_x_x__._xx_xxx_xxx___x____x____(belleRen.ThoughtIdB));
            context._xxx__xxxx___x_xx_x_x_.__x__xxxxx_xxxxx_xx_x_x_(linkId);
            // Passes both ids to the same member that received linkId on the previous line, before
            // the Update call and before the relation changes.
            context._xxx__xxxx___x_xx_x_x_.__x_x____x_____x_xxxxx_(belleRen.ThoughtIdA, belleRen.ThoughtIdB);
            context._xxx_______xxxx__xx_____.____xxx__x_x_xxxxxx_xxx(belleRen, _x__x___xx___xxxx_x_x.Update);
            // The enum values are recorded by their ToString names, captured before the assignment
            // and read again after it.
            string oldRelation = belleRen.Relation.ToString();
            belleRen.Relation = relation;
            context._xxxx__x_x_x_xx___xxxx__.__xxxx______xx_xx_x_xx_(belleRen, true, false);
            __x__xx_xxx_x___xx_xxx_x(context, belleRen, __x_xxx__xx_x_x__xx_____._xxx_x_xxx__x__x_x.ChangedRelation, oldRelation, belleRen.Relation.ToString());
            context._xxx_______xxxx__xx_____.__x__xx__x_x_____x___xxx(belleRen, _x__x___xx___xxxx_x_x.Update);
            return _x_xx_x_xx_x_x___xx_xxx_.__xxx_xx__x_xxx_xxxx__x(belleRen);
        }
        catch (Exception ex)
        {
            // Logs with code 6718, then either rethrows under a debugger or returns the exception
            // message as the only error.
            ____x_x__x_xx__________x.____xx____x____xx_______(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(_____xx_____x_xx_x_x_xxx("1a%", "}\u001Dp?%EÒ\u009A<p\u000F¥6"), ex), 6718);
            if (System.Diagnostics.Debugger.IsAttached)
            {
                throw;
            }
            string message = ex.Message;
            string[] errors = new string[1] { message };
            return _xx__x__xx_xx__xxxxxx_<_x_xx_x_xx_x_x___xx_xxx_>._____xx_xxx_xxxxx_xxx_x(errors);
        }
    }
}
