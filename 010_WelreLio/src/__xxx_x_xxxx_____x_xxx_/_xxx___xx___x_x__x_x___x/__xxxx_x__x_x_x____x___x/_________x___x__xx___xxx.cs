/*
 * Checks whether an item's source reference still resolves. When the item has a SourceId, it is
 * looked up in the context's store under the entity type chosen by SourceType, which is either
 * Thought or Attachment. A record that cannot be found, or a SourceType other than those two, is
 * treated as a broken link. In that case a log line is written, SourceId is cleared, the item is
 * written back, its Id is passed to another context member and a text entry is added to a context
 * collection.
 */
using System;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._xxx___xx___x_x__x_x___x.__xxxx_x__x_x_x____x___x;

internal sealed class _________x___x__xx___xxx : _xx_xxx___x__xxxx_xxxx_x<_xx_xx_x__x___xx____x_>
{
    private static readonly ILogger Log =
        ____x_xxx__xx_x___xxx_x.GetLogger(DecryptString("FqEe\\TU-d\u00127-\u0003C0\u001AöèÙùêÀËÁÓµ±á\u0082¼\u0097\u0080\u0081×La|etJLqX,\" 1=\u0011/\u0007\u001D\u0011òÞûîÐÊÕóß±\u00AD\u009A´\u0095\u008D\u0088\u0084\u0094quG{RC", "=½à6\u0013~XE§"));

    public override void ___xx_x___xx_x__x__x___x(_xx_xxx_x___xxx___x_x_xx context, _xx_xx_x__x___xx____x_ item)
    {
        // Items without a SourceId are left alone, with no lookup, log or write.
        if (item.SourceId != null)
        {
            bool sourceMissing;

            if (item.SourceType == _xx_xx_x__x___xx____x_.__xx_xx___x_xx__x__x_x.Thought)
            {
                sourceMissing = context.____xx__x_x_x_x___xxxx_._x___xx_xxx__xx_xx_x_<_xx__x_x_x_x___xx__>(item.SourceId.Value) is null;
            }
            else if (item.SourceType == _xx_xx_x__x___xx____x_.__xx_xx___x_xx__x__x_x.Attachment)
            {
                sourceMissing = context.____xx__x_x_x_x___xxxx_._x___xx_xxx__xx_xx_x_<_xx_x_x__xxxx_x_x___x__x>(item.SourceId.Value) is null;
            }
            else
            {
                // An unrecognized SourceType cannot be checked, so it is logged and then handled
                // like a missing source.
                Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecryptString("ÙýñÏÇØØ\u009D\u0087ª¾¼\u008E\u0083\u008F\u0087ÜA}wwT\u0007]ZI1)4x+\u001F\u001D\u0011U¢ÌæòðÑ\u008Cúþûè", "Iù¡§yÂ\u0011\")") + ((_xx_xxx__xxx_xx___xxxx_)item).Id + DecryptString("C", "\u0001\u0085#Ã"), Array.Empty<object>()), 19);
                sourceMissing = true;
            }

            if (sourceMissing)
            {
                Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(DecryptString("3\u0016\u0012àâ÷ûÓ\u0088êÀØª¿ò", "") +
                    ((_xx_xxx__xxx_xx___xxxx_)item).Id +
                    DecryptString("Ýl\u007F3{U\\NUU!/r-\u000FG\u001D\u001A\tñéô¸", "\u008E¹\t¬ÐG\u0001_") +
                    item.SourceId.Value +
                    DecryptString("Y\\áÿå¸ìÉØÆØ§é¤¿±\u0090\u008B\u009B\u008E-eyyu\u0005E@\u001A,!<%4\n\u000C\\YÓâúáõÍÍ\u0091ÝÉ££\u00A0ü\u0091É\u0083\u0098\u008Btnq;KM\u0010CQe\"&6\rF", ""), Array.Empty<object>()), 24);

                // Clearing has to come before the write below so the stored copy no longer points
                // at the absent record.
                item.SourceId = null;
                context.____xx__x_x_x_x___xxxx_._xx_xxxxx___x__x_x__xx_x<_xx_xx_x__x___xx____x_>(item, true, false);

                context.___x_xxx_x__xx_x__xx____._x____x_______x_x_x_x___(
                    new[] { ((_xx_xxx__xxx_xx___xxxx_)item).Id });

                context._x_xxx_xxxxxx_xxxx__x__.Add(_xxx_xxxx_x____xx_x____.GetText(DecryptString("", ""), 0, false));
            }
        }
    }

    /// <summary>
    /// Seed is the sum of the first four key characters, wrapped to a char. Each character is XORed
    /// with (seed + i * 7) % 255, where % binds tighter than ^. For seed 100, index 0 uses mask 100
    /// and index 1 uses 107. Running the routine twice with the same key gives back the input.
    /// </summary>
    private static string DecryptString(string value, string key)
    {
        char seed = (char)(key[0] +
                           key[1] +
                           key[2] +
                           key[3]);

        char[] chars = value.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }
}
