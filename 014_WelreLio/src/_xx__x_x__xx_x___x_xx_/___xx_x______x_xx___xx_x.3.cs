/*
 * Handles single-thought lookup, the marking of thoughts as forgotten, and the merging of
 * comma-separated lists. The lookup applies a role check on top of a repository fetch. Forgetting
 * gates on a context flag, loads the requested thoughts and skips ones already forgotten. For each
 * remaining thought it adds entries to a context collection, sets the forgotten and sync fields
 * between two calls passed Update, and finally passes the full id list to one more context call.
 * Both public-facing paths log exceptions with a numeric code and rethrow only under an attached
 * debugger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;
using WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio._xx__x_x__xx_x___x_xx_;

public partial class ___xx_x______x_xx___xx_x
{

    /// <summary>
    /// Returns the failure built from one error string when no thought has that id. A PublicReader
    /// is refused, through the other result factory, only when the thought's ACType is 1. Every
    /// other case wraps the thought.
    /// </summary>
    private _____x_x_xxx_x__xxxx_xxx _x_x___xx_xxx__x_x_xx___(_x_x_x_____xxxxxxxxx__xx user, __x__x___xx____xxx__xxx_._xx_x_xxxx__xxxx_x__x repository, Guid thoughtId)
    {
        try
        {
            ____x_xxx_x_xxxxxx_x_x_ thought = repository._xx___xx__xxxxxx____xx__<____x_xxx_x_xxxxxx_x_x_>(thoughtId);
            if (thought == null)
            {
                return __xxx_xxxx_____xxx_xxxx_<_____x_x_xxx_x__xxxx_xxx>._xx__x__x_xx___x_x____xx(new string[] { _x_xxx_xx_____x__x__xxxx("\u0014/! ;\u000B\u001EQ\u0016\u0010ò\u00ADòô×ÇÔ", "\u0005q\u000Fº+") });
            }
            if (user._x_x__x__xx_x_xx_x___x__ == __xx___xxxx__xx_x_xxxx_.PublicReader && thought.ACType == 1)
            {
                return __xxx_xxxx_____xxx_xxxx_<_____x_x_xxx_x__xxxx_xxx>._x_xxxxxx_x___xxx___x__();
            }
            return _____x_x_xxx_x__xxxx_xxx._xx__xx__xx__x__xxxxx__x(thought);
        }
        catch (Exception ex)
        {
            __xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("ó¿ë", ""), ex), 2407);
            if (Debugger.IsAttached)
            {
                throw;
            }
        }
        // Reached only after a swallowed exception, and it carries a null error list rather than a
        // message.
        return __xxx_xxxx_____xxx_xxxx_<_____x_x_xxx_x__xxxx_xxx>._xx__x__x_xx___x_x____xx((List<string>)null!);
    }

    public __x_x_x_xxxxxxx_x_xxx_xx _x_xxxx__x__xxx_xx__xx_x(___x_xx_x_xxx___xxxxx_x_ context, List<Guid> thoughtIds)
    {
        if (!context._xx_xxx_x____x_x_xx_x__x.____x_xx___xxx___x_x__xx)
        {
            return __xxx_xxxx_____xxx_xxxx_<__x_x_x_xxxxxxx_x_xxx_xx>._x_xxxxxx_x___xxx___x__();
        }
        // The HashSet collapses duplicate ids before loading, so each thought is handled once.
        _____xxx____xx___x__xx_ loadResult = _xx_xxx___x_x__x_xx__xx(context._xx_xxx_x____x_x_xx_x__x, new HashSet<Guid>(thoughtIds), false);
        if (!loadResult._x___x_x__x___xxxxx_x())
        {
            return __xxx_xxxx_____xxx_xxxx_<__x_x_x_xxxxxxx_x_xxx_xx>._xx__x__x_xx___x_x____xx(loadResult.Errors);
        }
        // The filter is lazy, so Count, ElementAt and the foreach each run it again over
        // loadResult.Thoughts.
        IEnumerable<____x_xxx_x_xxxxxx_x_x_> activeThoughts = loadResult.Thoughts.Where(t => !t.ForgottenDateTime.HasValue);
        switch (activeThoughts.Count())
        {
        // If every requested thought is already forgotten, nothing is changed and the same result
        // as a normal finish comes back.
        case 0:
            return __x_x_x_xxxxxxx_x_xxx_xx._x_______x_xxxx_xxxxxx__(null);
        case 1:
            // With exactly one thought the message also gets that thought's name. The default case
            // passes no name.
            context.__xx_xxxx_xxxxx_xxx_x___(_x_xxx_xx_____x__x__xxxx("\u009B»¸\u008CÄ·\u0097r`kaHKED_W2", "ºuNP\u0007\u0011×Ä¯"), activeThoughts.ElementAt(0).Name);
            break;
        default:
            context.__xx_xxxx_xxxxx_xxx_x___(_x_xxx_xx_____x__x__xxxx("", "£&ö\"Y>"));
            break;
        }
        try
        {
            foreach (____x_xxx_x_xxxxxx_x_x_ thought in activeThoughts)
            {
                context._x_x_xx_x____xxx_x_xx___._xx_xxxx____xxxxx_xx_x._xxx_____x_xx_xxxxx_x__x(__x_x___x____x_x__xx_xx_._x_xx_xxx____x______xxx.__x_x___xx___x__xxx_xxx_(thought.Id)._x______x_xxx_xx_xxx__x_());
                context._x_x_xx_x____xxx_x_xx___._xx_xxxx____xxxxx_xx_x._xxx_____x_xx_xxxxx_x__x(__x_x___x____x_x__xx_xx_._x_xx_xxx____x______xxx.___xx___x_x__xx____x(thought)._____x___x_xxx_x_x__xx__());
                // A failed linked-id lookup is only logged with the thought id. The thought is
                // still forgotten, just without entries for its links.
                _xxxx_xx_x_xxxx_xx_xx<HashSet<Guid>> linkedResult = _xx_x_x__x__x___x_xx___x(context._xx_xxx_x____x_x_xx_x__x, thought.Id, true, true, true);
                if (linkedResult._x___x_x__x___xxxxx_x())
                {
                    foreach (Guid linkedId in linkedResult.Item)
                    {
                        context._x_x_xx_x____xxx_x_xx___._xx_xxxx____xxxxx_xx_x._xxx_____x_xx_xxxxx_x__x(__x_x___x____x_x__xx_xx_._x_xx_xxx____x______xxx.__x_x___xx___x__xxx_xxx_(linkedId)._____x___x_xxx_x_x__xx__());
                    }
                }
                else
                {
                    __xxx_xx__xxx__x__x_____.___x_____xx_x__x____xx__(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("", "") + $"{thought.Id}" + _x_xxx_xx_____x__x__xxxx("j&13\nM\u001A\u0014ö©åçúÄØÖ\u009Aµ\u00A0ªö¹\u008D\u0098\u0082\u0095`q\u007FdrTN@U9", "")), 2451);
                }
                // This call and the one after the field changes both take the thought with Update,
                // one before and one after the mutation.
                context._x_x_xx_x____xxx_x_xx___.__x___xx____x__xxx___x_(thought, __xxx__x_____x__xx___xxx.Update);
                // The two timestamps come from separate UtcNow reads, so they can differ slightly.
                thought.ForgottenDateTime = DateTime.UtcNow;
                thought.SyncUpdateDateTime = DateTime.UtcNow;
                // Clearing both sync ids together with the new SyncUpdateDateTime leaves the
                // change still to be synced.
                thought.SyncReceivedId = null;
                thought.SyncSentId = null;
                context.__xxxx__x_x_x_xxxxxx___x.__xx___x________xxx__x(thought, false, false);
                _xx_x__x_xxxx_xx_x_x___x(context, thought, __xx_____x__xx_xxxx__x.__xx__x____xx_x_xxxxx___.Forgot, null, null);
                context._x_x_xx_x____xxx_x_xx___.__x____xx_xxx__x_x__x_xx(thought, __xxx__x_____x__xx___xxx.Update);
            }
            // This receives every requested id, including duplicates and thoughts that were
            // already forgotten, not only the ones changed above.
            context.__x__x_xxx_x__x__xx_x__x._xxx_xx__xxx__xxxxxx_x_(thoughtIds.ToArray());
            return __x_x_x_xxxxxxx_x_xxx_xx._x_______x_xxxx_xxxxxx__(null);
        }
        catch (Exception ex)
        {
            __xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(_x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("\u007F;o", "?´X·\u0012\u000F"), ex), 2468);
            if (Debugger.IsAttached)
            {
                throw;
            }
        }
        return __xxx_xxxx_____xxx_xxxx_<__x_x_x_xxxxxxx_x_xxx_xx>._xx__x__x_xx___x_x____xx((List<string>)null!);
    }

    /// <summary>
    /// Merges two comma-separated lists, comparing items case-insensitively after trimming. A null
    /// on either side returns the other unchanged. For example, with existing "A, b" and additional
    /// "B,c", the lowered list is ["a","b"]. "B" is then skipped, and "c" is appended after the
    /// separator string.
    /// </summary>
    private static string ______xx_x____xxx_x_____(string existing, string additional)
    {
        if (existing == null)
        {
            return additional;
        }
        if (additional == null)
        {
            return existing;
        }
        List<string> lowered = (from x in existing.ToLower().Split(',').ToList()
                                select x.Trim()).ToList();
        foreach (string item in from x in additional.Split(',')
                                select x.Trim())
        {
            if (!lowered.Contains(item.ToLower()))
            {
                existing = existing + _x_xxx_xx_____x__x__xxxx("õÀ", "\ri\\\u0007ÐÇ") + item;
                // Recording each appended item also stops repeats inside additional from being
                // appended twice. Kept items retain their original casing.
                lowered.Add(item.ToLower());
            }
        }
        return existing;
    }

}
