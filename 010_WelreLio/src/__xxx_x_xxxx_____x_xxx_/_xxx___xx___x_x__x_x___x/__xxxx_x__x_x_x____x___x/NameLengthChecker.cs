/*
 * Enforces a 1024-character limit on link names. A name that is not blank and is longer than the
 * limit is logged, cut to its first 1024 characters, saved through the repository and marked
 * modified by Id. An issue is then recorded that carries the number of characters removed. For
 * example, a 1500-character name is saved as 1024 characters, and the resolution text receives
 * "476".
 */
using System;
using WelreLio.Client.Integrity.Checks;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;

namespace WelreLio.__xxx_x_xxxx_____x_xxx_._xxx___xx___x_x__x_x___x.__xxxx_x__x_x_x____x___x;

internal sealed class NameLengthChecker : IntegrityCheck<WelreLio.Core.Model.Link>
{
    public override void Check(IntegrityCheckContext context, WelreLio.Core.Model.Link item)
    {
        var truncated = false;
        // The name is captured before truncation so the removed count can be computed afterwards.
        var originalName = item.Name;
        // `1 << 10` is 1024. A name of exactly 1024 characters is left alone, as are null and
        // whitespace-only names.
        if (!string.IsNullOrWhiteSpace(item.Name) && item.Name.Length > (1 << 10))
        {
            Log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decrypt("]qqM\rZZ/,p2&\u0006\t\u0016\u001Eò¨", "\u008E8ãf\u0018ö¥1Ñ(") + $"{1 << 10}" + Decrypt("8|NLFZ!=5%-KL'\u0008èåâÿóÃ\u0085\u0092õ©©¥\u009C¸ÙÊ", "") + $"{((WelreLio.Core.Model.SyncEntityBase)item).Id}" + Decrypt("c", ""), Array.Empty<object>()));
            // `Remove(1024)` drops every character from index 1024 onwards, keeping indices 0
            // through 1023.
            item.Name = item.Name.Remove(1 << 10);
            truncated = true;
        }
        // Saving and change tracking happen only when a truncation occurred, so links that pass
        // the check cause no writes.
        if (truncated)
        {
            context.Repository.Save<WelreLio.Core.Model.Link>(item, true, false);
            context.ChangeTracker.MarkModified(new Guid[]
            {
                ((WelreLio.Core.Model.SyncEntityBase)item).Id
            });
        }
        if (truncated)
        {
            var changes = context.Issues;
            // The issue references the link itself, which has already been saved in its truncated
            // form.
            changes.Add(new IntegrityIssue
            {
                Description = Localization.GetText(Decrypt("ðÚ¶¨\u0099¹ª\u0080\u008B\u0081\u0093vp>ClLA^_%\u0004&86*\n\u001F\u001CÓïáçèçÏÂÛÍ¯½\u00A0²\u008D\u0087", "\u0099EúÚun5åÌ"), 0, false),
                Resolution = Localization.GetText(Decrypt("Åéû÷ÔÊß×Þ²®º¬ò·\u0098\u0098\u0095mbjYuMA\u007FYR#\u0001;5\u0005-\u0015\u0004\u001D÷åãîÈÇÁ", ",¢Ñà`&x"), new string[]
                {
                    (originalName.Length - (1 << 10)).ToString()
                }),
                Entity = item
            });
        }
    }

    private static string Decrypt(string text, string key)
    {
        // This applies the same position-dependent XOR as the other checker. Only four key
        // characters feed the seed.
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    private static readonly ILogger Log = ____x_xxx__xx_x___xxx_x.GetLogger(Decrypt("#\u0016àÎáûÈÆ\u0081õÒ¶®ü\u009D\u0081\u0093\u008F¼\u0092pnukISW\u001Bh\"9:+q*\u0004\u001A\u0010ÌèýòÚÄØÒó¯¼ª±¯\u008D\u009F\u008B\u00AD`{d", "VæGòf©¢<\u0086l#"));
}
