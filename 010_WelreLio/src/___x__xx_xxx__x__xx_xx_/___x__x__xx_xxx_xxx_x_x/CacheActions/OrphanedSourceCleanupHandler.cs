using System;
using WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__;
using WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;

namespace WelreLio.___x__xx_xxx__x__xx_xx_.___x__x__xx_xxx_xxx_x_x.CacheActions;

internal sealed class OrphanedSourceCleanupHandler : _x___xx____xx__x__x__x_<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__>
{
    public override void _x__xx__x___x_x_xx__xxxx(_x_x____x_x____xxxx_x_xx context, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__ entity)
    {
        if (entity.SourceId is Guid sourceId)
        {
            var sourceMissing = entity.SourceType switch
            {
                WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__.____x_xxxxxxx_x___xx___.Device => context.___x__xx_x__x_x______xx.____xxx_____x__xx_x____<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(sourceId) is null,
                WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__.____x_xxxxxxx_x___xx___.Session => context.___x__xx_x__x_x______xx.____xxx_____x__xx_x____<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(sourceId) is null,
                _ => LogUnknownSourceType(entity)
            };

            if (sourceMissing)
            {
                Logger.__xxxx_x_xxxxxxx__x_x_x_(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                    DecodeString("", "\u0015Ò©ÖyçæÌ") + $"{entity.Id}" + DecodeString("", "YÞ\tv\u00911?¬") + $"{sourceId}" + DecodeString("ÙÜf~f9SH[G_&j%00\u0013\n\u001C\u000F\u00ADåùùõ\u0085ÅÀ\u009A¬¡¼¥´\u008A\u008CÜÙRm{btJL\u0012\\6\" !{\u0010J\u0002\u0017\nôîñ»ËÍ\u0090ÃÑå¢¦¶\u008DÆ", "OD¤½\u001A"),
                    Array.Empty<object>()), 24);

                entity.SourceId = null;
                context.___x__xx_x__x_x______xx._xxx_x_xx__xxxx_x_xx__<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__>(entity, true, false);
                context._xxxx_xxx_x___xxx___x_x.__xx_xx__xxxx__xxx__x_(new[] { entity.Id });
                context._x_x_x___xxx___xx__xxx_x.Add(WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(DecodeString("", "\u001EÉ&i\nû°ëY6"), 0, false));
            }
        }
    }

    private static bool LogUnknownSourceType(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__ entity)
    {
        Logger.__xxxx_x_xxxxxxx__x_x_x_(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
            DecodeString("5\t\u0005\u001B\u0013ôä±ÛþÊÈÚß£»ð\u0092¨\u0080\u0082\u0087Úqfee}@\u000CGC1-av\u0018\u0012\u000E\u001C\r\u00A0ÎÊ¯¼", "Roy%?\u000B") + $"{entity.Id}" + DecodeString("Þ", ""),
            Array.Empty<object>()), 19);
        return true;
    }

    private static readonly ILogger Logger = _x_xxxx_xxxxxxxxx_x__x_x.GetLogger(DecodeString("u@JtO%\"<w#\u0008\u001C\u0010RÇëåùÖÈÙÑÜ°\u00A0¤®ð±\u008D\u0080\u0091q']~mVE]]\u0002)#33\0\n\0<öâàáÏÌßÃÛÚ\u0082¬\u00A0º«\u0087\u0084\u0092\u0099td`bvHC\\", "=+\u008C,ðñ8â\u00038\u0089P[i"));

    private static string DecodeString(string encoded, string keySource)
    {
        char key = (char)(keySource[0] + keySource[1] + keySource[2] + keySource[3]);

        char[] chars = encoded.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
        }
        return new string(chars);
    }
}
