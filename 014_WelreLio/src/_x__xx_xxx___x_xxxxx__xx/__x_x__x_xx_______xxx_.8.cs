/*
 * Streams stored records from a data source to a callback, and supplies shared static values and a
 * sort order for searchable entities. The static fields are built once, when the type is first
 * used, through one string helper; they hold a logger, a string table, two GUIDs and two
 * case-insensitive regexes. The comparer ranks entities by type, then puts recently activated
 * entries of the rank-0 type first, then orders by sort name. The method below opens a connection,
 * enumerates a query, and passes each result to the caller while checking for cancellation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public partial class __x_x__x_xx_______xxx_
    {
        private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger ____x_x__x_xx__________x = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(_____xx_____x_xx_x_x_xxx("@sGkBVW+b\u00105\u0013\rA4\u000FåâüÕÏÀÇÖ", "£\u0007&CÎÓ\u007F"));

        /// <summary>
        /// Seven entries, built once at type initialization and shared by every caller.
        /// </summary>
        public static readonly string[] __xx__x_xxx__xx_xxxx_xxx = new string[]
        {
            _____xx_____x_xx_x_x_xxx("À\u0085\u0092c", "Õ\u0090°×¼ÚÝ"),
            _____xx_____x_xx_x_x_xxx("\u001C^)!", "*\u000F£U&²\u001Fér»Øì"),
            _____xx_____x_xx_x_x_xxx("Z\u0011òî", ""),
            _____xx_____x_xx_x_x_xxx("\u0001\\M!,", "¹¹Éñ£5"),
            _____xx_____x_xx_x_x_xxx("¹üÈÜ", ""),
            _____xx_____x_xx_x_x_xxx("\\\réá", "\t±ß×\u001B§cþy"),
            _____xx_____x_xx_x_x_xxx("\u0085ÆÐ¦¡", "[\u0012NïzCâ²®ï\u0006")
        };

        /// <summary>
        /// Guid.Parse throws FormatException on text that is not a GUID, which would make the type
        /// initializer fail.
        /// </summary>
        public static readonly Guid __x_xx______xx___x____xx = Guid.Parse(_____xx_____x_xx_x_x_xxx("\u008A¦ó\u00ADäï×ÝÜ\u009E8c88(FHR\u0015\u0006p|2v\u0001\rA\u0015\u001Bçê¤¬Â\u009FË", "î.^>\u0084{X"));

        public static readonly Guid __x________________x__x = Guid.Parse(_____xx_____x_xx_x_x_xxx("ek##@\u0010\0U\u0013szcnL\\\n@\u0019©³ðýÃ\u008AÊ\u0084\u0089÷ýá¾ïÓÚ\u0095Ï", "\u0090jþ\u000C»â"));

        /// <summary>
        /// Built once and shared; Regex instances are safe to use from several threads at once.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex _xxxx___x_x___x__xx_ = new System.Text.RegularExpressions.Regex(_____xx_____x_xx_x_x_xxx("\t`luyge\u0004\u001F\u0008\u000B«·", "n@¬Ù¶Î\u001CÝY³w"), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        private static readonly System.Text.RegularExpressions.Regex __x_xxxx__xx_xx_x___x___ = new Regex(_____xx_____x_xx_x_x_xxx("\u0001\u0002\u0080\u0080\u0092\u0093\u0094\u0095\u0096\u0005", "5}GÞu\u0013\u0017*È"), RegexOptions.IgnoreCase);

        private class ___xx_xxx__x_x_x_x__x_x : System.Collections.Generic.IComparer<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.ISearchableEntity>
        {
            /// <summary>
            /// Set when the comparer is constructed, so one instance keeps the same 30-day window
            /// for as long as it is used.
            /// </summary>
            private DateTime _recentCutoff = DateTime.UtcNow - TimeSpan.FromDays(30);

            public int Compare(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.ISearchableEntity first, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.ISearchableEntity second)
            {
                // Ranks are 0 to 3, so the difference cannot overflow. Types with the same rank
                // return 0 here and skip the name comparison.
                if (first.SearchableEntityType != second.SearchableEntityType)
                {
                    return GetTypeRank(first.SearchableEntityType) - GetTypeRank(second.SearchableEntityType);
                }
                // Both entities have this type once the check above passes, so both casts rely on
                // that type always being backed by this class.
                if (first.SearchableEntityType == WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_._x___xx_x_x_xx_xx_x_x_x_)
                {
                    WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ calEntry1 = (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_)first;
                    WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_ calEntry2 = (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._xx_xxx_x_xxxxxxx__x_x_)second;
                    // When both entries are recent, the earlier activation sorts first. For
                    // example, an entry activated 10 days ago comes before one activated 5 days
                    // ago.
                    if (calEntry1.ActivationDateTime.HasValue && calEntry1.ActivationDateTime.Value > _recentCutoff)
                    {
                        if (calEntry2.ActivationDateTime.HasValue && calEntry2.ActivationDateTime.Value > _recentCutoff)
                        {
                            return calEntry1.ActivationDateTime.Value.CompareTo(calEntry2.ActivationDateTime.Value);
                        }
                    }

                    // A recent entry comes before one whose date is missing or older than the
                    // cutoff.
                    if (calEntry1.ActivationDateTime.HasValue && calEntry1.ActivationDateTime.Value > _recentCutoff)
                    {
                        return -1;
                    }

                    if (calEntry2.ActivationDateTime.HasValue && calEntry2.ActivationDateTime.Value > _recentCutoff)
                    {
                        return 1;
                    }
                }
                // Reached for other types, and when neither entry of the rank-0 type is recent.
                return WelreLio.__xxx__x_x_xxx__xx_xx_xx.____xxxxxx_x__xx________._x__xx_x_x__xxxx____xx_x(first.NameForSearchSort, second.NameForSearchSort);
            }

            private int GetTypeRank(WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_ entityType)
            {
                switch (entityType)
                {
                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_._x___xx_x_x_xx_xx_x_x_x_:
                        {
                            return 0;
                        }
                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.___xxx__xx_xxx____xxx_xx:
                        {
                            return 1;
                        }
                    case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.CalendarEvent:
                        {
                            return 2;
                        }
                    default:
                        {
                            return 3;
                        }
                }
            }
        }

        public void __xx_x______xx___xxx_x_x(_xx_x___xx__xx___x__ source, System.Guid id, System.Action<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_x_x___x____x__x__x_> onResult, System.Threading.CancellationTokenSource cancellationTokenSource)
        {
            WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xxx___x_xx_xx_x_x___.__x_x___x__xx_x__x_xx_x_ connection = ____x_xxx_x___xxx_x_x_xx.__x_xx_x__________x_x_xx(source);
            try
            {
                // The query is built here; the enumeration below may read from the connection as
                // it goes.
                System.Collections.Generic.IEnumerable<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_x_x___x____x__x__x_> results = connection.__xxxxx_xx___x__xxxxxx<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_x_x___x____x__x__x_>();
                // Returns before any callback when cancellation was already requested; the finally
                // block still disposes the connection.
                if (cancellationTokenSource.IsCancellationRequested)
                    return;
                if (!____x_xxx_x___xxx_x_x_xx.____x_xxx__x______x__xxx)
                {
                    // When the flag is false, all results are buffered first so the connection can
                    // be released before any callback runs.
                    results = System.Linq.Enumerable.ToList<WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_x_x___x____x__x__x_>(results);
                    connection.Dispose();
                    // Setting it to null keeps the finally block from disposing it a second time.
                    connection = null;
                }
                foreach (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_x_x___x____x__x__x_ result in results)
                {
                    // Checked before each callback, so a cancellation stops delivery between
                    // results. It does not interrupt a callback that is already running.
                    if (cancellationTokenSource.IsCancellationRequested)
                        return;
                    onResult(result);
                }
            }
            finally
            {
                // When the flag is true, the connection stays open through the whole enumeration
                // and is released here, including after an early return or an exception.
                connection?.Dispose();
            }
        }
    }
}
