/*
 * Caps a Link's Name at 1024 characters and reports the cut. A name that is non-blank and longer
 * than the limit is logged, truncated in place, saved through the context repository and marked
 * modified by Id. An issue is then added to context.Issues with a description and a resolution
 * that states how many characters were removed. The change is made during the check itself, and
 * the issue is given no fix object.
 */
using WelreLio.Client.Integrity.Checks;

namespace WelreLio.____xxxxx_x_x__x_x___.___x___xxxxxx__x__xx_xx_._x_xx___xx_x___x____x_;

internal sealed class NameLengthCheck : IntegrityCheck<WelreLio.Core.Model.Link>
{
    public override void Check(IntegrityCheckContext context, WelreLio.Core.Model.Link entity)
    {
        bool changed = false;
        string originalName = entity.Name;
        // A null or whitespace-only name is skipped however long it is, and a name of exactly 1024
        // characters passes unchanged.
        if (!string.IsNullOrWhiteSpace(entity.Name) && entity.Name.Length > 1024)
        {
            Logger._xxxx_x_x__xx_xx_x__x_(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(new string[]
            {
                DecodeString("äÆØÖä¥³´\u0085Ç\u008B\u008D\u009Fanvj\0", "ÒXÖ¦Îä"),
                $"{1024}", DecodeString("", "7kz²q\u0005[üùA5"),
                $"{((WelreLio.Core.Model.SyncEntityBase)entity).Id}", DecodeString("]", "-Õúu°Ùtê>ê&\u009FÈ½\u000B")
            }), System.Array.Empty<object>()), 22);
            // Remove(1024) keeps indices 0 to 1023, so a 1500-character name becomes its first
            // 1024 characters.
            entity.Name = entity.Name.Remove(1024);
            changed = true;
        }

        if (changed)
        {
            // Save comes before MarkModified, and both run only when truncation happened, so links
            // within the limit cause no writes.
            context.Repository.Save<WelreLio.Core.Model.Link>(entity, true, false);
            context.ChangeTracker
                .MarkModified(new System.Guid[]
                {
                    ((WelreLio.Core.Model.SyncEntityBase)entity).Id
                });
        }

        if (changed)
        {
            System.Collections.Generic.List<IntegrityIssue> issues = context.Issues;
            IntegrityIssue issue = new IntegrityIssue();
            issue.Description = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____
                .GetText(DecodeString("", "ò\u0088èþÑü\u0093g"), 0, false);
            // originalName still holds the untruncated string, so its length minus 1024 is the
            // number of removed characters, 476 in the 1500-character example.
            issue.Resolution = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____
                .GetText(
                    DecodeString("VxTFg[H&-#1+\u001FC \tëäýòúéÅÝÑ\u008F©¢³\u0091\u008B\u0085\u0095½d{ldtT_[V.", "`|\u0010%\u008B¯T"),
                    new[]
                    {
                        (originalName.Length - 1024).ToString()
                    });
            issue.Entity = entity;
            issues.Add(issue);
        }
    }

    private static readonly WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.ILogger Logger = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_.__x__x____x_x__x__x_xx_x.GetLogger(DecodeString("ÊÍÉñÈ\u00A0¡¡ø\u009E\u008B\u0099\u0097×Ei{wTJ_W^2.:,r7\u000B\u0002\u0013\u000C¨ÁýõÉçÑÚÛ\u0081\u00AD§»¨\u0086\u009B\u0093\u009AwegcuI\\]", "Dål\u0008£\u0006)?"));
    /// <summary>
    /// Same XOR routine as in AttachmentNameTrimCheck: the seed is taken from the first four key
    /// characters and each character is XORed with (seed + 7i) % 255.
    /// </summary>
    private static string DecodeString(string text, string key)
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
