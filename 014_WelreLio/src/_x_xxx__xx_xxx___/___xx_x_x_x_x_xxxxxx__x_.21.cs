/*
 * Provides static lookup values built once at type initialization, streams stored records to a
 * caller's callback with cancellation, and defines a comparer that orders searchable entities by
 * kind, by recent activation and then by name. The streaming method opens a connection from its
 * first argument, queries by a Guid and hands each result to the callback, closing the connection
 * early or only at the end depending on a static flag. The comparer's recency cutoff is fixed when
 * the comparer is created, so one instance gives a stable order during a single sort.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OpenAI;
using OpenAI.Chat;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Text.RegularExpressions;
using System.Threading;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___.CoreStorage;
using WelreLio._x_xxx__xx_xxx___._xxx_x___x_xxx__x_____;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xxx_x_x___x__x;
using WelreLio._x_x_xxx__xx__x_xxx_x___.IOUtils;
using WelreLio.X.x.x.x.x.x.xxxx__xx_x___xxx_;
using static ___xxxx_x_x_xxxxxx_x__x;
using static WelreLio._x_xxx__xx_xxx___.OpenAIContentManager;
using static WelreLio._x_x_xxx__xx__x_xxx_x___.__xxxxxx____xx_x___x;

namespace WelreLio._x_xxx__xx_xxx___;

public partial class ___xx_x_x_x_x_xxxxxx__x_
{
    private static readonly _x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.ILogger __xx_x_xxx_xxx___xx_x__x = _x___x_xx___x____x_xxx__.GetLogger(___x_xx_x___x_x___xx_xx_("", "$Æ©×ð»"));

    /// <summary>
    /// Seven entries, each computed by the helper call when the type is initialized and shared by
    /// all callers.
    /// </summary>
    public static readonly string[] ____x__x_x__xx__xx_x__x = new[]
    {
        ___x_xx_x___x_x___xx_xx_("\u00116#3", "XJl0f¸\u0093\u0080Äé"),
        ___x_xx_x___x_x___xx_xx_("Z\u001Cëï", ""),
        ___x_xx_x___x_x___xx_xx_("·Ê×É", "ÖzD\u0004·M\u008Bl"),
        ___x_xx_x___x_x___xx_xx_("", "\u0001\u0015¨\u00A0è"),
        ___x_xx_x___x_x___xx_xx_("\rH\\H", "\u0088ì<q¼"),
        ___x_xx_x___x_x___xx_xx_("", "8\u008Aû¤ú.Ú"),
        ___x_xx_x___x_x___xx_xx_("ç¤¾¸\u0083", ""),
    };

    /// <summary>
    /// Guid.Parse throws FormatException if the helper's result is not a valid GUID, which would
    /// make initialization of this type fail.
    /// </summary>
    public static readonly Guid _xx___x__xx__x_____x__x = Guid.Parse(___x_xx_x___x_x___xx_xx_("÷\u00ADæºÑÔÚÂÑb3v/\r\u0013KW_nsgi9K\u000E\u0010Jàìòñ©\u0093Ï\u0084Þ", "ô\u008Bä_\u001CÝØ"));
    public static readonly Guid _x______x_______x_x_xx = Guid.Parse(___x_xx_x___x_x___xx_xx_("ÇÍ\u0085\u0081¢þþ·ñÕÜÁÌ-3k#x\u000E\u0012S\\\\k)enV^@\u0011N°»ò®", "'oÛ2\u008EBÏÞC\u0094 )+×\u009B"));

    /// <summary>
    /// Runs synchronously on the calling thread, invoking the callback once per record in query
    /// order. Cancellation is only polled, after the query and before each callback, so a callback
    /// already running is not interrupted.
    /// </summary>
    public void ___xxxxx_xxxx_xxxxx_xxx
    (
        __x_x___x_xx__xxx__x_ __xxx__x_x_xxx_xxx_xx,
        Guid _x___xxx__x__xx____x__x_,
        Action<_xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x> ______x_xx__xxxx_xxx_x__,
        CancellationTokenSource _x_____xx__xx___x__xx___
    )
    {
        var connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(__xxx__x_x_xxx_xxx_xx);
        try
        {
            IEnumerable<_xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x> ____x_xxx_x_xxxxxxxxx_x_x___ = connection.__xx_____xxx_x__xxx__x_x<_xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x>(_x___xxx__x__xx____x__x_);

            // Cancellation requested while the query ran skips all callbacks; the finally block
            // still disposes the connection.
            if (_x_____xx__xx___x__xx___.IsCancellationRequested)
            {
                return;
            }

            // When the flag is false, ToList reads every result up front so the connection can be
            // released before any callback runs. When it is true, results are read while the
            // connection stays open and it is disposed only in the finally block.
            if (!_xx_x_x__x___xx_____x_x._x__xx__xx_____x___xxx__)
            {
                ____x_xxx_x_xxxxxxxxx_x_x___ = ____x_xxx_x_xxxxxxxxx_x_x___.ToList();
                connection.Dispose();
                // Setting the variable to null stops the finally block from disposing the
                // connection a second time.
                connection = null;
            }

            foreach (var _xxx_x_x_xxxx_x__x_ in ____x_xxx_x_xxxxxxxxx_x_x___)
            {
                if (_x_____xx__xx___x__xx___.IsCancellationRequested)
                {
                    return;
                }
                ______x_xx__xxxx_xxx_x__(_xxx_x_x_xxxx_x__x_);
            }
        }
        finally
        {
            connection?.Dispose();
        }
    }

    /// <summary>
    /// Sorts entities of different kinds by rank. For the kind with rank 0, items activated within
    /// the last 30 days come first, oldest activation first. Every remaining tie is broken by name.
    /// </summary>
    private class _x__xx_x_xx____xx_ : IComparer<_xxx_x_x_xxx_xxxxxxxx_x_.ISearchableEntity>
    {
        /// <summary>
        /// Set once per comparer instance, so every comparison in one sort uses the same cutoff.
        /// </summary>
        private DateTime _x_____xx_xxx__xx__xx__ = DateTime.UtcNow - TimeSpan.FromDays(30);

        int IComparer<_xxx_x_x_xxx_xxxxxxxx_x_.ISearchableEntity>.Compare(_xxx_x_x_xxx_xxxxxxxx_x_.ISearchableEntity _x__xxxx___x_x__, _xxx_x_x_xxx_xxxxxxxx_x_.ISearchableEntity _xx_xx___x_x_xxx_x__xxxx)
        {
            if (_x__xxxx___x_x__.SearchableEntityType != _xx_xx___x_x_xxx_x__xxxx.SearchableEntityType)
            {
                // Ranks run from 0 to 3, so the difference cannot overflow. For example, ranks 0
                // and 2 give -2, which sorts the first entity ahead.
                return _x_xxx_xx__x_x____xxx_x_(_x__xxxx___x_x__.SearchableEntityType) - _x_xxx_xx__x_x____xxx_x_(_xx_xx___x_x_xxx_x__xxxx.SearchableEntityType);
            }

            if (_x__xxxx___x_x__.SearchableEntityType == ____x__x_x__x___x_x_xx_x._xx_xxxx_xx_xxxxxxxxx__x)
            {
                // The cast assumes every entity of this kind is this class; any other class throws
                // InvalidCastException.
                var _x_x_x__x___x___xxx_x_ = (___xxxxx_x_xx___xx__xx_)_x__xxxx___x_x__;
                var _x_x_x__x___x_xx_xx = (___xxxxx_x_xx___xx__xx_)_xx_xx___x_x_xxx_x__xxxx;

                if (_x_x_x__x___x___xxx_x_.ActivationDateTime != null && _x_x_x__x___x___xxx_x_.ActivationDateTime.Value > _x_____xx_xxx__xx__xx__)
                {
                    if (_x_x_x__x___x_xx_xx.ActivationDateTime != null && _x_x_x__x___x_xx_xx.ActivationDateTime.Value > _x_____xx_xxx__xx__xx__)
                    {
                        return _x_x_x__x___x___xxx_x_.ActivationDateTime.Value.CompareTo(_x_x_x__x___x_xx_xx.ActivationDateTime.Value);
                    }
                }

                // Only the first entity is recent here. For example, activations 10 and 40 days
                // ago return -1, so the recent one sorts first.
                if (_x_x_x__x___x___xxx_x_.ActivationDateTime != null && _x_x_x__x___x___xxx_x_.ActivationDateTime.Value > _x_____xx_xxx__xx__xx__)
                {
                    return -1;
                }

                if (_x_x_x__x___x_xx_xx.ActivationDateTime != null && _x_x_x__x___x_xx_xx.ActivationDateTime.Value > _x_____xx_xxx__xx__xx__)
                {
                    return 1;
                }
            }

            // Also reached when neither activation is recent or both are null.
            return ____x__x__x___x_xx____xx._xxxx__x_xx____xx_x_x_x_(_x__xxxx___x_x__.NameForSearchSort, _xx_xx___x_x_xxx_x__xxxx.NameForSearchSort);
        }

        /// <summary>
        /// Kinds not listed all share rank 3 and so end up last.
        /// </summary>
        private int _x_xxx_xx__x_x____xxx_x_(____x__x_x__x___x_x_xx_x _x_xxx____x_x_xxxx_____) => _x_xxx____x_x_xxxx_____ switch
        {
            ____x__x_x__x___x_x_xx_x._xx_xxxx_xx_xxxxxxxxx__x => 0,
            ____x__x_x__x___x_x_xx_x.__x_xxxx_xx___x_x_xx____ => 1,
            ____x__x_x__x___x_x_xx_x.CalendarEvent => 2,
            _ => 3,
        };

    }

    /// <summary>
    /// Both patterns are built once, are shared, and match case-insensitively.
    /// </summary>
    private static readonly Regex __x__x_xxxxxx_xx__xx__x_ = new(___x_xx_x___x_x___xx_xx_("3J2\u001B\u0003\r\u0003\"52%u]", "_¸B´q]¢"), RegexOptions.IgnoreCase);
    private static readonly Regex _xxxx__xxxxxx__xx_x__x_x = new(___x_xx_x___x_x___xx_xx_("\u0089Øß·»é", "2ü\u0084û}5®B?4"), RegexOptions.IgnoreCase);
}
