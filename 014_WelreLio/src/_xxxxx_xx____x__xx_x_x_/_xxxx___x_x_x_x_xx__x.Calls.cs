/*
 * Reads and forgets calls, and merges comma-separated category lists. The single-call read fetches
 * a call by id from a given source and withholds calls whose ACType is 1 from public readers.
 * Forgetting looks up the requested ids and skips calls already forgotten. For each remaining call
 * it queues session operations for the call and its related items, then stamps it forgotten,
 * clears its sync ids and records a Forgot event. It finally deletes every requested id from the
 * search engine. Both public paths log exceptions with a numeric code and rethrow them only while
 * a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using WelreLio._x___x_xx__x_x___xx__x_x_;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._x_____x___xx___x_____xx;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx___xxx__xx_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx___xxx__xx_.____xx_____xxxx__x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_._xx_x___x__x_x___xxxx_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;

namespace WelreLio._xxxxx_xx____x__xx_x_x_;

#pragma warning disable IDE1006 // Naming Styles

public partial class _xxxx___x_x_x_x_xx__x
{
    private _xx___x____x__xx____xx_x _x__x__x_xxxxxx______x_x(__x____xx__xxx_x____xxxx request, __x_____x___xx_xxx___x_x source, System.Guid callId)
    {
        try
        {
            var call = source.___x_xx__x_x__xx___x_x_<_x_xx__x__x____x_x_x_x>(callId);
            if (call == null)
            {
                // A missing call yields an error result carrying a single message rather than a
                // null return.
                return ___xxx_xxxxx_xxxxx_x_xx<_xx___x____x__xx____xx_x>.__x_xxx_______xxx___x(new[] { __x_xx_x__x_____x__xx_("", "µSK1\u008D\u0002'Wò7Ø") });
            }

            // Public readers are refused calls with ACType 1 through the same result that the
            // forgetting method returns when its context flag is off, so the call itself is never
            // exposed to them.
            if (request.___xxx_x__xx_________x_x == _x_x__x_x___x_x___x_xxx.PublicReader && call.ACType == 1)
            {
                return ___xxx_xxxxx_xxxxx_x_xx<_xx___x____x__xx____xx_x>._xx__x_xxxxx_x_xxx___x__();
            }

            return _xx___x____x__xx____xx_x.___x__xx___xxxx__x___x_(call);
        }
        catch (Exception e)
        {
            _xx_____x__x_x____x_x_.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__x_xx_x__x_____x__xx_("¤Ö\u0090", "\u0088@ú\u001CV^4"), e), 2407);

            // Rethrowing only under a debugger lets the exception surface while debugging;
            // otherwise it is swallowed and execution falls through to the generic error result
            // below.
            if (Debugger.IsAttached)
            {
                throw;
            }
        }

        return ___xxx_xxxxx_xxxxx_x_xx<_xx___x____x__xx____xx_x>.__x_xxx_______xxx___x((List<string>?)null);
    }

    public ____x_xx_x_x_x_x_xxxx_x_ ____x_x__xxx_xxxxx_xxxxx(_x_xx___xx_x_x_xxx_xx__x context, List<Guid> callIds)
    {
        if (!context._x_xx__xxx_x____xxxx_x_x.____xx_xxxx__xx_x___xx_)
        {
            return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>._xx__x_xxxxx_x_xxx___x__();
        }

        // Wrapping the ids in a HashSet drops duplicates before the lookup, so each call is
        // processed at most once.
        var lookup = ___xx_x_______xx_xx_x_x_(context._x_xx__xxx_x____xxxx_x_x, new HashSet<Guid>(callIds), false);
        if (!lookup._x__xxx__x__xxx___xxx__x())
        {
            return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>.__x_xxx_______xxx___x(lookup.Errors);
        }

        // This is a deferred query, so Count, ElementAt and the foreach each re-run the filter; it
        // still holds because each call is stamped forgotten only after it has been yielded.
        var calls = lookup.Thoughts.Where(thought => !thought.ForgottenDateTime.HasValue);

        switch (calls.Count())
        {
            // When every requested call is missing from the result or already forgotten, this
            // returns before any session work, so the search-engine delete below is skipped too.
            case 0: // No calls found, nothing to do
                return ____x_xx_x_x_x_x_xxxx_x_.___xxx__xx__xx___xx____(null);
            case 1:
                context._xxxx__xxxxx_xxx_xxx___(__x_xx_x__x_____x__xx_("", ""), calls.ElementAt(0).Name!);
                break;
            default:
                context._xxxx__xxxxx_xxx_xxx___(__x_xx_x__x_____x__xx_("", "$´ó¨C\u0013"));
                break;
        }

        try
        {
            foreach (_x_xx__x__x____x_x_x_x call in calls)
            {
                // Eliminate via session
                context.__x__xxx___xx_x_______x.____xx__x___xxxx_____x_._x__x____x__xxxxx____xx(_____x__x_x_x_x____x__x_.__xx___xx_x_x_x___xx_x_x._xx____x_x_x__x_____x___(call.Id)._xx_x_____xx____x_x_x__());
                context.__x__xxx___xx_x_______x.____xx__x___xxxx_____x_._x__x____x__xxxxx____xx(_____x__x_x_x_x____x__x_.__xx___xx_x_x_x___xx_x_x._x__xxxxx__x__xxxxxx_x(call).__xx__x___x_xx___x__xx_());

                // Find the calls involved
                var related = ___x___xxx___x_xxx__xxx_(context._x_xx__xxx_x____xxxx_x_x, call.Id, true, true, true);

                // If the related lookup fails, only a warning with code 2451 and the call id is
                // logged, and the call is still forgotten without its related items.
                if (related._x__xxx__x__xxx___xxx__x())
                {
                    foreach (var id in related.Item)
                    {
                        // Eliminate via session
                        context.__x__xxx___xx_x_______x.____xx__x___xxxx_____x_._x__x____x__xxxxx____xx(_____x__x_x_x_x____x__x_.__xx___xx_x_x_x___xx_x_x._xx____x_x_x__x_____x___(id).__xx__x___x_xx___x__xx_());
                    }
                }
                else
                {
                    _xx_____x__x_x____x_x_.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__x_xx_x__x_____x__xx_("¸gdx~F\tDX\u001E\")'z\u0013\r\u0003\u0017\táï²íÈÈÛÒÔ·ê¸¼¬ÆÀÔ®mn~8p@\rRT0.5#~", "¨c1Ác8îdûB") + $"{call.Id}" + __x_xx_x__x_____x__xx_("Î\u0082\u0095hg2wOS\u000E@L'+%=\u007F\u0012\u0005\u0011[æàãçòÄÕÃÈ®¸ª¤±\u009D", "¢\u0089ìÕ^Eüé")), 2451);
                }

                // Update this call
                context.__x__xxx___xx_x_______x._xx___xxx__x_x__xxx_x_xx<_x_xx__x__x____x_x_x_x>(call, ____x_x__xx_x___xxx_xx_x.Update);
                // Both timestamps read DateTime.UtcNow separately, so they can differ by a few
                // ticks.
                call.ForgottenDateTime = DateTime.UtcNow;
                call.SyncUpdateDateTime = DateTime.UtcNow;
                // Clearing both sync ids leaves the forgotten state without a received or sent
                // sync id attached.
                call.SyncReceivedId = null;
                call.SyncSentId = null;
                context._________x__xx____x__xxx._xxxx__xxx_x__x_xx<_x_xx__x__x____x_x_x_x>(call, false, false);

                // Add the forgetting event
                _x__xxxx___x__x__xxx_xxx(context, (_x_xx___________xxxx_x__)call, _xxxx_____x___xx___xxx._x_____xxx____xxx__xx___.Forgot, null, null);

                context.__x__xxx___xx_x_______x._xx_xxx__x__xxx__xx___<_x_xx__x__x____x_x_x_x>(call, ____x_x__xx_x___xxx_xx_x.Update);
            }

            // Delete from the search engine and return
            context._x___x_x__x___xxxx_xx__x._xx__x_x_x____x__xxx____(callIds.ToArray());

            return ____x_xx_x_x_x_x_xxxx_x_.___xxx__xx__xx___xx____(null);
        }
        catch (Exception e)
        {
            _xx_____x__x_x____x_x_.__x___x_xxxxx_xxx___xx__(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(__x_xx_x__x_____x__xx_("¸ú¬", "nv@\u009E\u0004->\u008EÜØ,²<|*"), e), 2468);

            if (Debugger.IsAttached)
            {
                throw;
            }
        }

        return ___xxx_xxxxx_xxxxx_x_xx<____x_xx_x_x_x_x_xxxx_x_>.__x_xxx_______xxx___x((List<string>?)null);
    }

    /// <summary>
    /// A null existing list returns the additions untouched, not trimmed, and null additions return
    /// the existing list unchanged. Otherwise existing entries are lowercased and trimmed for
    /// comparison, while the returned string keeps their original casing. Example: existing "Red,
    /// blue" with additions "BLUE,green,Green" skips BLUE, appends green once and skips Green,
    /// because each added entry joins the known list.
    /// </summary>
    private static string? _____x___x___xx____xxxx(string? existing, string? additions)
    {
        if (existing == null)
        {
            return additions;
        }

        if (additions == null)
        {
            return existing;
        }

        var known = existing.ToLower().Split(',').ToList();
        for (int i = 0; i < known.Count; i++)
        {
            known[i] = known[i].Trim();
        }

        var added = additions.Split(',');
        for (int i = 0; i < added.Length; i++)
        {
            added[i] = added[i].Trim();
        }

        foreach (var cat in added)
        {
            // Additions are compared lowercased after trimming, so matching ignores case and
            // surrounding spaces, while the appended text keeps the addition's own casing.
            if (!known.Contains(cat.ToLower()))
            {
                existing += __x_xx_x__x_____x__xx_("qD", "\u0093a}êºÌ¢É¸\u00AD!eLÙ") + cat;
                known.Add(cat.ToLower());
            }
        }

        return existing;
    }
}
