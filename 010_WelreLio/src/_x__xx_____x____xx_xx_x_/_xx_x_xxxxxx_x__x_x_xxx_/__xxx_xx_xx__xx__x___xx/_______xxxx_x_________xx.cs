/*
 * Checks a link's optional type id and repairs it when it cannot stand. A missing id means nothing
 * is done; a link whose Kind is not 1 or 2, or whose type id fails the context lookup, has the id
 * cleared. If the type exists but the lookup by type id and link Id returns null, the service is
 * asked to fix it. Any change then runs a shared follow-up on the context: an optional save, two
 * calls keyed by the link Id, and an added message.
 */
namespace WelreLio._x__xx_____x____xx_xx_x_._xx_x_xxxxxx_x__x_x_xxx_.__xxx_xx_xx__xx__x___xx;
using System;
using System.Collections.Generic;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
internal sealed class _______xxxx_x_________xx : __xxx_xxxx__xxxxxx___xxx<_x_x__xxxx_xxxx_____x>
{
    /// <summary>
    /// Created once per type, with its name built by Unscramble when the class is initialized.
    /// </summary>
    private static readonly ILogger Logger = _xxxx__x____x____xxx_x_.GetLogger(Unscramble("üÇÓÿ¶ª»·Î¤\u0081\u0087\u0099*OsmAn@AY$88,&H9\u0015\u0008éú¾ÞðÓÍßÓ¥\u009C¶¦¸\u00A0\u008A\u0086\u0098Hf{szVBF@\u0014&=>", ",C2\u0007þôà"));
    /// <summary>
    /// Supplied by the constructor and used only in the branch that asks the service to repair the
    /// link.
    /// </summary>
    private readonly __xx_x___x_x___xx_x__xx service;
    public _______xxxx_x_________xx(__xx_x___x_x___xx_x__xx service)
    {
        this.service = service;
    }
    /// <summary>
    /// Only the first matching branch below runs. The changed and save flags decide what the
    /// follow-up block at the end does.
    /// </summary>
    public override void __xxxx__x_xx_x_xx__xxx_(_x_xx__xx_xxxx__x__xx context, _x_x__xxxx_xxxx_____x link)
    {
        Guid typeId;
        bool changed;
        // Set when the link was edited here and must be written. A successful service call sets
        // changed but leaves save false.
        bool save;
        Guid? linkTypeId = link.TypeId;
        if (!linkTypeId.HasValue)
        {
            return;
        }
        // The early return above guarantees a value, so reading Value cannot throw.
        linkTypeId = link.TypeId;
        typeId = linkTypeId.Value;
        changed = false;
        save = false;
        // Only Kinds 1 and 2 may carry a type id. Any other Kind has its id cleared and a message
        // logged with the number 39.
        if (link.Kind != (___x_x____xxxxx__x_x_x_x)1 && link.Kind != (___x_x____xxxxx__x_x_x_x)2)
        {
            Logger.___x__xx___xxxxxxx_x____(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("", "#`µ\u00AD(Á#LÌÐ\u00969\u0098!t") + $"{((_x___xx___x___x_x_x___x_)link).Id}" + Unscramble("é¸¶\u00ADÅ¸\u008A\u008Ag)YS>", "¨èNé\u001CR±O;¡G") + $"{typeId}" + Unscramble("Z]æþæ¹ÉÓ\u008EÜÏã¤¾¬ÿ\u0089\u008BÔ°jdu8QI_YZ.i?%~1\u0015\u0003\u001F¯¨ÛïíÁ\u008Bûýà°§¹°Ã\u0088\u0094Øsbz5hL\n_MS*c", "")), 39);
            _x_x__xxxx_xxxx_____x target = link;
            linkTypeId = default(Guid?);
            target.TypeId = linkTypeId;
            changed = true;
            save = true;
        }
        else if (!context._x_x__xx_________xxxxx.___x__x_xxx___x_______<_x_x__xxxx_xxxx_____x>(typeId))
        {
            Logger.___x__xx___xxxxxxx_x____(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("é¬¤§¾\u0088\u0093Î", "") + $"{((_x___xx___x___x_x_x___x_)link).Id}" + Unscramble("z\t\t\u001CV)ýû÷¹éã\u008E", "q)$\u009Bî¥\u0019") + $"{typeId}" + Unscramble("OJ\u0013\r\u000B¦ùüþ\u0082ýÉÇÛå¯²´\u008F\u0087\u009BÖ\u009F`,uuTFK\u0018\u001D\u00102\"<@.*U\u000Bêæý¸ýÃ\u008DÇÞ¶é¤¸þ\u008B\u0099\u009F\u0096,", "%¡JRaÄ\u0014\u009DT")), 52);
            _x_x__xxxx_xxxx_____x target = link;
            linkTypeId = default(Guid?);
            target.TypeId = linkTypeId;
            changed = true;
            save = true;
        }
        else if (context._x_x__xx_________xxxxx._x___xx__x__xx_xxxxx_x_x(typeId, ((_x___xx___x___x_x_x___x_)link).Id) == null)
        {
            Logger.___x__xx___xxxxxxx_x____(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("JMCF])<o", "Y\\\u001BMU¶\u00955-\u008Cì") + $"{((_x___xx___x___x_x_x___x_)link).Id}" + Unscramble("", "") + $"{typeId}" + Unscramble("¨«ðìÔ\u0087ÚÝÙ±¯ñ±¬Æ\u0083\u009BÛOc\u007Fs?RB\u0014O*,p\u0003'\u0015\t]ZÀ¨ÃÿóÏ\u008BÆÖà³¦°ü·\u0093\u0081\u009D pgyp\u0003HT\u0018\\4(5/\u0007\r^", "7È}\u0007\u0013üý")), 65);
            _xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<List<Guid>> result = service.__x_xxxxxxxxxx_x_xxxx___(context.___x_x__xxx____x_xxxx_, new List<Guid> { typeId }, ((_x___xx___x___x_x_x___x_)link).Id, (_x_x__x_x___x_x_xxxx_)1);
            if (((_xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<List<Guid>>>)result)._x___xxx_x_x__x_x_x__x_())
            {
                changed = true;
                save = false;
            }
            else
            {
                // On failure changed stays false, so no follow-up steps run. The service's errors
                // are joined into the logged message.
                Logger._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(Unscramble("", "") + $"{((_x___xx___x___x_x_x___x_)link).Id}" + Unscramble("¯÷óÀ\u008BæÀ°¢î", "¨k\nqÍ\u0085µ") + $"{typeId}" + Unscramble("", "â\u0015õÔò\u0099¥kâ§Ù") + string.Join(Unscramble("\u0091Ä\u009F", "\u0084©¾Ä¥\u0004F"), ((_xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx._xxx__x__x_x_xxxx_x__x<_xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx.___x_xx_____x_____x____<List<Guid>>>)result).Errors)), 76);
            }
        }
        if (changed)
        {
            if (save)
            {
                // Runs only for the two branches that cleared the type id.
                context._x_x__xx_________xxxxx.__x____x__xxxxx_x______<_x_x__xxxx_xxxx_____x>(link, true, false);
            }
            context.__x_xx_xxx_x_x___x_x_._x____xx___xx____xxx__xx(((_x___xx___x___x_x_x___x_)link).Id);
            context.__x_xx_xxx_x_x___x_x_.__x_x_xx_x___x_xxx();
            context._xx____x__x__xx__xxxxxxx.Add(_xxx_xx_x_x__xx__x_____x.GetText(Unscramble("", ".\u0086!oÛ\ruö"), 0, false));
        }
    }
    /// <summary>
    /// Sums the first four key characters into a seed, then XORs each character with (seed + 7 ×
    /// index) mod 255. For example, with a seed of 100 the character at index 3 is XORed with 121.
    /// Because XOR undoes itself, the same key applied twice gives back the input.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }
}
