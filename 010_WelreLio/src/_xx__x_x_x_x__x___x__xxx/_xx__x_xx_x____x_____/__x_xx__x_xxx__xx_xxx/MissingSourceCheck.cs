/*
 * Checks one entity's optional SourceId and clears it when it points to nothing. The entity's
 * SourceType picks which kind of record is looked up by that id, and any type other than Thought
 * or Link is logged and treated as missing. For a missing source, the method logs a message and
 * sets SourceId to null. It then passes the entity to a generic method on the lookup object and
 * the entity's id in an array to another context member. Finally it adds a localized text to a
 * context list.
 */
using System;

using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;

namespace WelreLio._xx__x_x_x_x__x___x__xxx._xx__x_xx_x____x_____.__x_xx__x_xxx__xx_xxx;

internal sealed class MissingSourceCheck : __x_x_x_x__x__xxx____<_x_x_x_xxxxx__x_xxx___x_>
{
    private static readonly ILogger Logger = ___x__xxxxxx_x_x_xx_xx.GetLogger(Decode("", "\u001B¯AÀl»Uã"));

    public override void _xx___x__x___x_x____x_x(_xxxxx_xxxx__xxx___xx__ context, _x_x_x_xxxxx__x_xxx___x_ entity)
    {
        Guid? sourceId = entity.SourceId;
        // An entity without a source has nothing to verify.
        if (!sourceId.HasValue)
        {
            return;
        }

        bool sourceMissing;
        // Only Thought and Link sources are looked up by id, and a null result from the lookup
        // marks the source as missing.
        if (entity.SourceType == _x_x_x_xxxxx__x_xxx___x_.__x_x__x_xxx___x___x.Thought)
        {
            sourceMissing = context._xx_xxx_xx__x_xxx__x__xx.___x_xx__x_x__xx___x_x_<_x_xx__x__x____x_x_x_x>(sourceId.Value) is null;
        }
        else if (entity.SourceType == _x_x_x_xxxxx__x_xxx___x_.__x_x__x_xxx___x___x.Link)
        {
            sourceMissing = context._xx_xxx_xx__x_xxx__x__xx.___x_xx__x_x__xx___x_x_<_xxxxxx____x_x__x__xxxxx>(sourceId.Value) is null;
        }
        else
        {
            // An unknown source type cannot be checked, so it is logged with the entity id and
            // then cleared the same way as a source that no longer exists.
            string message = Decode("", "Ò«eèPY") + $"{entity.Id}" + Decode("M", "\u0095d'Bäo[Òy¢");
            Logger.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(message, Array.Empty<object>()), 19);
            sourceMissing = true;
        }

        if (sourceMissing)
        {
            string message = string.Concat(
                Decode("nUW''46,E)\u0005\u001Fïü¯", "æß:,HT\\\u0018ý"),
                $"{entity.Id}",
                Decode("", "g²\u0010¥¹¶~äT\u0008"),
                $"{sourceId.Value}",
                Decode("\u0006\u0011ZJ2m'4\u0017\u001B\u0013\u0012^ñäüïÆÀÛ\u0099Ñ\u00AD¥¹ù\u0089\u0094Î\u0098\u0095wx{wG\t\u000EfY7>868F\u0008\u0002\u001Eìý·ä¾ÖÃÆÈ¢\u00ADï¿¹Ä\u009F\u009DÙo}cz3", "\u001E±ñh\u0017"));
            Logger.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(message, Array.Empty<object>()), 24);

            // SourceId is cleared before the entity is passed to the generic call below, so that
            // call receives the null value, while the local sourceId still held the old id for the
            // message above.
            entity.SourceId = null;
            context._xx_xxx_xx__x_xxx__x__xx._xxxx__xxx_x__x_xx<_x_x_x_xxxxx__x_xxx___x_>(entity, true, false);
            // The id is wrapped in a one-element array, so this call happens once for each cleared
            // entity.
            context._x__xxx_x_xxxx_xxxx_xxx.__x__x_xxx____x_xx____(new Guid[] { entity.Id });
            // One localized text is added for each entity whose source was cleared.
            context._xxx___x__xx_xx_x_xxxxxx.Add(___xxx_x_xxxx_x____x___x.GetText(Decode("ºgyuRL]UPL,8*t,\u0001\u001C\u0005\u0014êìÑøÌÂÀÑÝ±\u008F§½±\u0092¾\u009B\u008Eqit", "·vWy¢"), 0, false));
        }
    }

    /// <summary>
    /// This uses the same XOR scheme as the other checks, with a mask of (seed + 7·i) % 255 from
    /// the first four key characters. A key with fewer than four characters throws
    /// IndexOutOfRangeException.
    /// </summary>
    private static string Decode(string value, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = value.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
