/*
 * Runs a background loop that times out tracked Guids, and indexes entries and links together with
 * their source's ACType. On each pass the monitor records the UTC time a Guid is first seen. Once
 * that time is older than the threshold, it reports a message and hands the Guid to two handlers.
 * Each index method passes the item's Id to one method before the main call and calls a shared
 * method after it.
 */
using System;
using System.Threading.Tasks;
using CalsaVia;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x__xxx__xx___xx_xx_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x___x__x___xx_x_xxxx__;
using WelreLio.__xx__xxxx___x_xxx_x.___xxxxx_xx__x_x_xxx_xx._x_xxx__x__x___x;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x_xxx_xx__x_x__x___x_x_;
using WelreLio._x__xx_xxx___x_xxxxx__xx._x__xx_xxx___x_xxxxx__xx;

namespace WelreLio.__xx__xxxx___x_xxx_x.___xxxxx_xx__x_x_xxx_xx;

public partial class ___xxx_x___xxxxx_x_x_x__ : ISearcher, IDisposable
{
    private async Task MonitorStaleItemsAsync()
    {
        // There is no exit condition, so the loop runs for the life of the task and rescans every
        // 120000 ms (two minutes).
        while (true)
        {
            foreach (Guid item in ___x_xxx_x_xxxx_xxxx_x_)
            {
                // A Guid with no stored time gets the current time instead, so it can only expire
                // on a later pass, at least one delay after it was first seen.
                if (__x_xxx____xxxxx_xxxxxx_.TryGetValue(item, out var firstSeen))
                {
                    if (DateTime.UtcNow - firstSeen > ___x__x__xxx_x_xx_xxx_)
                    {
                        string message = string.Concat(
                            ___xxx_x___xxx_xx_____x("©\u0081Õ\u0095jowa\0W\\Z[1/\"+\u007F\u000F\u0003T", "\u00A0Ï@7\u008Cv\u0080ä"),
                            ___x__x__xxx_x_xx_xxx_.ToString(),
                            ___xxx_x___xxx_xx_____x("àª§»©\u0097\u008F\u0082Ö JogwJDV\u0018]4,=5B", ""),
                            item.ToString(),
                            ___xxx_x___xxx_xx_____x("W\u001Fö¬àîÔËÄ\u0098", "²Jë\u008E"));
                        ___x___x_xx_xxx___xx._x__x_xx_x_xxx__x_xx_xxx(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(message), 1940);
                        __xx_xx___x_____x____x_x(item);
                        _xx__x_xx___xx__xx_xx__._xxx_xxxx___x__x_xx_____(item);
                    }
                }
                else
                {
                    __x_xxx____xxxxx_xxxxxx_.TryAdd(item, DateTime.UtcNow);
                }
            }

            _xxx__xx_xx_xxxx_xx___();
            await Task.Delay(120000);
        }
    }

    private async Task IndexEntryAsync(_x_x__xx____xxxx___x__x entry, IAttachmentSource source, _x_x_x__xx_xxxx_xx__x_xx context)
    {
        // In the first mode nothing is indexed; in the second mode only entries whose flag is true
        // are indexed.
        if (_x__xx__xx_xx_____xx__xx == __x__x_x__x_x_x_____xx_.___x__x_xxx__x_x_____x_ || (_x__xx__xx_xx_____xx__xx == __x__x_x__x_x_x_____xx_._xx__xx_xx__xx__x___ && !entry._x_x_______xx__x_____))
        {
            return;
        }

        // A null source, or one that is not this type, falls back to ACType 1, while links below
        // fall back to 0.
        int aCType = (source as _xx_xxx_x_xxxxxxx__x_x_)?.ACType ?? 1;
        _x___x_xxx________xx_(entry.Id);
        // A null source contributes an empty string here.
        _x__xxxx__x______xxx__x(entry, context, source?._x__xx_xxxxxx____xxxxx_x ?? "", aCType, _xx__xx_xx__xxxxxxx__x_);
        _x____xx_x__x__x_x_xx_xx();
    }

    private async Task IndexLinkAsync(_x_x_x__xx_xxxx_xx__x_xx context, IAttachmentSource source, __xx_x_x___x____x__x__x_ link)
    {
        // Links are indexed only when the flag is set and the context and its member are non-null;
        // otherwise the call does nothing.
        if (_xxx__x__x__x_x___x__x_x && context != null && context.__x_x_xx_xxxx_____x_xx__ != null)
        {
            int aCType = (source as _xx_xxx_x_xxxxxxx__x_x_)?.ACType ?? 0;
            _x___x_xxx________xx_(link.Id);
            // Unlike entries, a null source passes null here rather than an empty string.
            ___xxx_____x____x__xxx_(link, context.__x_x_xx_xxxx_____x_xx__._xx_xx_x_____xxxxx_xxx__, source?._x__xx_xxxxxx____xxxxx_x, aCType);
            _x____xx_x__x__x_x_xx_xx();
        }
    }
}
