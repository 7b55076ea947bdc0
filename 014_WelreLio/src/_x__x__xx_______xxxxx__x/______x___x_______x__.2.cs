/*
 * Marks the thoughts chosen by id as forgotten, and merges comma-separated lists without
 * duplicates. ForgetThoughts first checks a flag on the context and looks up the ids. It keeps
 * only the thoughts not already forgotten and makes a context call chosen by how many remain. For
 * each thought it runs a series of context calls, stamps the forget and sync fields, saves, and
 * records a Forgot entry. It then passes every requested id to another context member. Exceptions
 * are logged and end in a failure result, unless a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x__x__xx_______xxxxx__x
{
    public partial class ______x___x_______x__
    {
        public _x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x ForgetThoughts(__xxxx_xxx___x__x_xx__x context, List<Guid> thoughtIds)
        {
            // If the context flag is false, a failure result is returned before any lookup or
            // change.
            if (!context._x____x___xx____xxxxxxx_._x_xxx_xx_x_xxx_x_x___)
                return _x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<_x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>.__xxxxx_x_x_x_x_x_xx();
            // The ids go into a HashSet, so an id repeated in thoughtIds is looked up only once.
            _x_x_______xx___xxxx__xx._xxx_x_xx__x_x_______x lookup = ___x__x_xx_x___x_x_x_x_x(context._x____x___xx____xxxxxxx_, new HashSet<Guid>(thoughtIds), false);
            // A failed lookup returns its own Errors as the failure result.
            if (!lookup._x_x___xxxxx__xxxx___x__())
                return _x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<_x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__(lookup.Errors);
            // This is a deferred query, so Count, ElementAt and the foreach each rerun the filter
            // over lookup.Thoughts.
            IEnumerable<_x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_> thoughs = lookup.Thoughts.Where<_x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_>(t => !t.ForgottenDateTime.HasValue);
            // With zero remaining thoughts the method returns success and changes nothing. One
            // thought passes its Name, and two or more pass no arguments. For example, three ids
            // with one already forgotten give a count of 2 and take the default branch.
            switch (thoughs.Count())
            {
                case 0:
                    return _x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x.___x____x__xxx_x__xx_x_(null);
                case 1:
                    context.__x_x_xx_xxx__xxx_xxxx(_xx___xx___xxxxx_____xx_("\u008B\u008B\u0088\u009CÔDfbp{Qx[U4/'\"", "`¶\n½ú'k"), new string[]
                    {
                        thoughs.ElementAt(0).Name
                    });
                    break;
                default:
                    context.__x_x_xx_xxx__xxx_xxxx(_xx___xx___xxxxx_____xx_("y]^.f\t9/\u0003\u000E\u0006*åëëöèÊÅß", "\u00802\rl+7PÇÇ"));
                    break;
            }
            try
            {
                foreach (_x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ p in thoughs)
                {
                    context.__x_xx______x_xx__xxxx__.__xx_x__x____x_xx_xxxxx._x___x_____xxxxx__x_xx_(_xx___xx_x_x___x__x___xx.__xx____x_x__x_x__x_x__x._x_x_x__xxx__x_xxxx_____(p.Id)._x__x__xx____x_x_x___xxx());
                    context.__x_xx______x_xx__xxxx__.__xx_x__x____x_xx_xxxxx._x___x_____xxxxx__x_xx_(_xx___xx_x_x___x__x___xx.__xx____x_x__x_x__x_x__x._x_x__x______xxxxxx_____(p)._x____x_____x_xx__x());
                    // The associated ids of p are fetched before p is changed, and each one goes
                    // through the same context call as p.Id above.
                    _x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<HashSet<Guid>> associates = _x_x_xxxxxxx___xx___x_(context._x____x___xx____xxxxxxx_, p.Id, true, true, true);
                    if (associates._x_x___xxxxx__xxxx___x__())
                    {
                        foreach (Guid associateID in associates.Item)
                            context.__x_xx______x_xx__xxxx__.__xx_x__x____x_xx_xxxxx._x___x_____xxxxx__x_xx_(_xx___xx_x_x___x__x___xx.__xx____x_x__x_x__x_x__x._x_x_x__xxx__x_xxxx_____(associateID)._x____x_____x_xx__x());
                    }
                    else
                    {
                        // If the associates lookup fails, a message with p.Id is logged under code
                        // 2453 and the thought is still processed.
                        __xx_x_xx____x___x___x.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx___xx___xxxxx_____xx_("·\u0099ikkq<WE\u0011_Z2m&>\u000E\u0008\u0004\u0012\u001A¥øûõÔÏÇÂ\u009D\u00AD¯¡ùÍÇ»\u009B\u0098k+}\u007F\0AAG[&>q", "") + string.Format("{0}", p.Id) + _xx___xx___xxxxx_____xx_("", "")), 2453);
                    }
                    // This Update call and the one after the field changes bracket the edit of p.
                    context.__x_xx______x_xx__xxxx__.__x___x____x__x__x_xxx_(p, _x_x_____x_xx_xx___x_x_._x_____x____x___x__x___x.Update);
                    // Both timestamps use UTC, and the sync ids are cleared to null.
                    p.ForgottenDateTime = DateTime.UtcNow;
                    p.SyncUpdateDateTime = DateTime.UtcNow;
                    p.SyncReceivedId = new Guid?();
                    p.SyncSentId = new Guid?();
                    context.___xxxx_xx_x_x_x____x_x_.___xxx_x_xx_xxxxxxxxxxx(p, false, true, false);
                    __x_x_xx_x_x_______x__x(context, p, _x_x_____x_xx_xx___x_x_.__x_x_xx__x_x__xxx_xx_.__x___xxxx_x_x_xxx____.Forgot, (string)null, (string)null);
                    context.__x_xx______x_xx__xxxx__.____xx__xx__xxx_xxx__x_x(p, _x_x_____x_xx_xx___x_x_._x_____x____x___x__x___x.Update);
                }
                // This receives the full original thoughtIds, including ids that were already
                // forgotten.
                context.____x__x_xx_______x__x_x.___xx__xx___xx_x__x_x_(thoughtIds.ToArray());
                return _x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x.___x____x__xxx_x__xx_x_(null);
            }
            catch (Exception ex)
            {
                // The exception is logged under code 2470. Without a debugger, control falls
                // through to the failure return below.
                __xx_x_xx____x___x___x._xx_x___xx_xxxx_xx_x__x(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_xx___xx___xxxxx_____xx_("e\u0015Q", ""), new object[] { ex }), 2470);
                if (System.Diagnostics.Debugger.IsAttached)
                    throw;
            }
            // This is reached only after a caught exception, and it carries a null error list.
            return _x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<_x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>.__xx__x___x_xx_xxxx_x__((List<string>)null);
        }
        /// <summary>
        /// If either argument is null, the other is returned as is. Matching is case-insensitive on
        /// trimmed items. For example, existing "A, b" with additions "a,C" skips "a" and appends
        /// "C" after the helper's separator string. Existing keeps its original casing and spacing.
        /// </summary>
        private static string MergeCommaSeparatedLists(string existing, string additions)
        {
            if (existing == null)
                return additions;
            if (additions == null)
                return existing;
            List<string> source = existing.ToLower().Split(',').ToList<string>();
            for (int index = 0; index < source.Count; ++index)
                source[index] = source[index].Trim();
            string[] strArray = additions.Split(',');
            for (int index = 0; index < strArray.Length; ++index)
                strArray[index] = strArray[index].Trim();
            foreach (string str in strArray)
            {
                if (!source.Contains(str.ToLower()))
                {
                    existing = existing + _xx___xx___xxxxx_____xx_("¬§", "svÃÒ\u0002/\u00A0D") + str;
                    // Each newly added item joins source, so an item repeated within additions is
                    // appended only once.
                    source.Add(str.ToLower());
                }
            }
            return existing;
        }
    }
}
