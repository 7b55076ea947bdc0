/*
 * Holds the shared static configuration of the partial DocumentArchiver type and three staleness
 * checks for attachment data. All the string values are produced once, during type initialization,
 * by calling _xx___xxxxx_x_xx_xxxxxx_ with two literal arguments. These values fill term sets, two
 * compiled regular expressions, field-name strings and the logger's category name. The three
 * Is...Outdated methods reduce a source, a batch or a single attachment to an Id and a
 * modification time in ticks, then pass both to HasRecentEntry. Each method reports the item as
 * outdated when that call returns false.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
namespace WelreLio.AccessControl.Indexing
{
    public partial class DocumentArchiver : ISearcher, IDisposable
    {
        /// <summary>
        /// Static fields in this file are initialized in textual order, so every helper call below
        /// runs before the type is first used. If any of these calls throws, the type fails to
        /// initialize and stays unusable.
        /// </summary>
        private static readonly string MarkerFileName = _xx___xxxxx_x_xx_xxxxxx_("", "TyÀéE&£rÞù¢l6");
        /// <summary>
        /// The collection initializer calls Add once per entry. Entries with identical arguments,
        /// or calls that return equal strings, leave a single copy in the set and raise no error,
        /// so the set's Count can be lower than the number of lines.
        /// </summary>
        private static readonly HashSet<string> knownTerms = new HashSet<string>
        {
            _xx___xxxxx_x_xx_xxxxxx_("Ò", "Aø\u000Ekè"),
            _xx___xxxxx_x_xx_xxxxxx_("Ø®", "ê\u009BaÑOO"),
            _xx___xxxxx_x_xx_xxxxxx_("", ""),
            _xx___xxxxx_x_xx_xxxxxx_("ÄÞÖ", "cg¿\u001B©ª\u0010A%ôQ"),
            _xx___xxxxx_x_xx_xxxxxx_("ûÒ", ""),
            _xx___xxxxx_x_xx_xxxxxx_("2.", ""),
            _xx___xxxxx_x_xx_xxxxxx_("NV", "S\u0092\u0080Å«p\rZ\r¸"),
            _xx___xxxxx_x_xx_xxxxxx_("", "éÄ.\u000F)§"),
            _xx___xxxxx_x_xx_xxxxxx_("VB", "\u009B\u0007n#"),
            _xx___xxxxx_x_xx_xxxxxx_("?\u000F\u0015", "åád-*¨Hë\u00ADR¯¹"),
            _xx___xxxxx_x_xx_xxxxxx_("£·", "VÈ\u0001ªí\u00A0\u001A"),
            _xx___xxxxx_x_xx_xxxxxx_("oc", ""),
            _xx___xxxxx_x_xx_xxxxxx_("", ""),
            _xx___xxxxx_x_xx_xxxxxx_("\u000F\u001E", ""),
            _xx___xxxxx_x_xx_xxxxxx_("oy", "\u00109\u00848Xø|uâ\u0013fÖÉûG8\u0089Ø"),
            _xx___xxxxx_x_xx_xxxxxx_("5\r", "\u000Fx0£\u0088§"),
            _xx___xxxxx_x_xx_xxxxxx_("àúè", "w÷¡}\u0089¡ \r"),
            _xx___xxxxx_x_xx_xxxxxx_("nn", ""),
            _xx___xxxxx_x_xx_xxxxxx_("MG", "ö½\"Kû\u0019M¦?õê¦\u0012"),
            _xx___xxxxx_x_xx_xxxxxx_(",8", "ñWªOh¾"),
            _xx___xxxxx_x_xx_xxxxxx_("\u0080\u008Faa", "9P»®ô%\u0084_\u001BÏ"),
            _xx___xxxxx_x_xx_xxxxxx_("^YYK", ""),
            _xx___xxxxx_x_xx_xxxxxx_("", ""),
            _xx___xxxxx_x_xx_xxxxxx_("[^X-9", "\u0097O\u009C«Lï"),
            _xx___xxxxx_x_xx_xxxxxx_("òåñõ", "3!\u0011!Ø"),
            _xx___xxxxx_x_xx_xxxxxx_("Ê\u00AD©¡¿", "s²»Ü7\u0094Aóh/Ü"),
            _xx___xxxxx_x_xx_xxxxxx_("", ""),
            _xx___xxxxx_x_xx_xxxxxx_("ÀÓ§°", "\u008BqkLÉ"),
            _xx___xxxxx_x_xx_xxxxxx_("3&</", "A\t5ÇKa\u0088Û\u0093¦Ö"),
            _xx___xxxxx_x_xx_xxxxxx_("rb", "Ç3â(\u0081-"),
            _xx___xxxxx_x_xx_xxxxxx_("\u008E`{", "º\u0004zÀÍ¸CÔ\\"),
            _xx___xxxxx_x_xx_xxxxxx_("RE_V", ""),
            _xx___xxxxx_x_xx_xxxxxx_("{znI", "I#å¹:\u008D\u001DWõÂR}")
        };
        /// <summary>
        /// A character-level lookup with constant-time Contains. It holds exactly the listed
        /// punctuation and operator characters, including the backslash and the double quote,
        /// written as escaped char literals.
        /// </summary>
        private static readonly HashSet<char> specialChars = new HashSet<char>
        {
            '+',
            '-',
            '&',
            '|',
            '!',
            '(',
            ')',
            '{',
            '}',
            '[',
            ']',
            '^',
            '~',
            '*',
            '?',
            ':',
            '"',
            '\\',
            '/',
            '=',
            '<',
            '>'
        };
        /// <summary>
        /// Kept separate from knownTerms, so code can treat the two groups of terms differently. It
        /// is built in the same way, and duplicates collapse in the same way.
        /// </summary>
        private static readonly HashSet<string> reservedTerms = new HashSet<string>
        {
            _xx___xxxxx_x_xx_xxxxxx_("j|}", "X\u008Abå®®º\u0081"),
            _xx___xxxxx_x_xx_xxxxxx_("\u0095³", "|¤{>\u0091ª\u008E"),
            _xx___xxxxx_x_xx_xxxxxx_("<6Ô", "N»\u00A0Ç¯Ãþ;'Æ!&")
        };
        /// <summary>
        /// RegexOptions.Compiled moves the cost of building the matcher into type initialization,
        /// which makes each later match cheaper. The same applies to matchPattern below.
        /// </summary>
        private static Regex cleanupPattern = new Regex(_xx___xxxxx_x_xx_xxxxxx_("\n|\"\">-ÅÕÒ¸Õç\u0097", "§¥L¼UºFB¦}\u000BÇ)\u001F³RÑÂ"), RegexOptions.Compiled);
        private static readonly Regex matchPattern = new Regex(_xx___xxxxx_x_xx_xxxxxx_("_j?\u007Fa\nhiX\u001E1i%rNRN ã¤öÖ³ãð×çºü²ûô\u009FØ\u008F¢`%iW0bwVd;v|(", "\u0086\rüs:gãß"), RegexOptions.Compiled);
        /// <summary>
        /// These strings are produced at type initialization, like the sets above. The code holds
        /// them as field names for document data.
        /// </summary>
        private static readonly string guidField = _xx___xxxxx_x_xx_xxxxxx_("LG]*$8<", "");
        private static readonly string secondaryField = _xx___xxxxx_x_xx_xxxxxx_("", "");
        private static readonly string IdFieldName = _xx___xxxxx_x_xx_xxxxxx_("ÄÐ", "");
        private static readonly string fieldKey1 = _xx___xxxxx_x_xx_xxxxxx_("\u009A\u009Ano", "");
        private static readonly string fieldKey2 = _xx___xxxxx_x_xx_xxxxxx_("çýÔÄÐÕÚ", "Ü\u0010ö±mÄ×\u0082");
        private static readonly string fieldKey3 = _xx___xxxxx_x_xx_xxxxxx_("", "f¥w[º§aa\u0011£!é\u0003");
        /// <summary>
        /// This is the only public field in this file, so code outside the class can read it.
        /// </summary>
        public static readonly string SharedKey = _xx___xxxxx_x_xx_xxxxxx_("BRW$; $)", "");
        private static readonly string StateFieldName = _xx___xxxxx_x_xx_xxxxxx_("ggd~j\\XJJ$", "¦RÐ8¾");
        private static readonly string statusField = _xx___xxxxx_x_xx_xxxxxx_("2':$>\u0001\u001F\u000B\tå", "\u008B\u0014ÕËl[×\u0016ÐÈi[ã®");
        private static readonly string fieldKey4 = _xx___xxxxx_x_xx_xxxxxx_("", "I+I\u009D«IyÄý\u0007");
        private static readonly string fieldKey5 = _xx___xxxxx_x_xx_xxxxxx_("", "un/Ôé¬Ê");
        private static readonly string fieldKey6 = _xx___xxxxx_x_xx_xxxxxx_("", "");
        private static readonly string fieldKey7 = _xx___xxxxx_x_xx_xxxxxx_("ØÚ\u00A0¬¼", "\u0095Û]åöÍ[ºNÁq");
        private static readonly string fieldKey8 = _xx___xxxxx_x_xx_xxxxxx_("", "ç÷èØî\u0001\u0001Õ½H");
        private static readonly string fieldKey9 = _xx___xxxxx_x_xx_xxxxxx_("", "$ý\u001B\u0014q`\u000B\u0005û");
        private static readonly string fieldKey10 = _xx___xxxxx_x_xx_xxxxxx_("\u009B\u009E\u0092pk{nNZC_S/%34\u0005", "");
        private static readonly string fieldKey11 = _xx___xxxxx_x_xx_xxxxxx_("", "");
        private static readonly string fieldKey12 = _xx___xxxxx_x_xx_xxxxxx_("Þ¥¹\u00AD«\u0087", "¥\u0018§Z");
        private static readonly string fieldKey13 = _xx___xxxxx_x_xx_xxxxxx_("\u008Ca`gqo", "");
        private static readonly string fieldKey14 = _xx___xxxxx_x_xx_xxxxxx_("z}sVMYLT/#0", "ÑGI«Ñ");
        private static readonly string fieldKey15 = _xx___xxxxx_x_xx_xxxxxx_("ñÍÅÙÒ©©ª", "~þ³lq\u0093ô\r×\u0095\"x³");
        private static readonly string ParentFieldName = _xx___xxxxx_x_xx_xxxxxx_("", "0jkC");
        private static readonly string fieldKey16 = _xx___xxxxx_x_xx_xxxxxx_("ÂÄ´®", "");
        private static readonly string fieldKey17 = _xx___xxxxx_x_xx_xxxxxx_("\u0013éîõïËÆÞ", "");
        private static readonly string fieldKey18 = _xx___xxxxx_x_xx_xxxxxx_("ÒÇÚÄÞ¡¥³´\u0085", "ß\u0001HxÛÒS");
        private static readonly string fieldKey19 = _xx___xxxxx_x_xx_xxxxxx_("zOIZPR7", "¹X\u009Fg1×-F\t");
        /// <summary>
        /// The logger is created once per type, not per instance, and every DocumentArchiver shares
        /// it.
        /// </summary>
        private static readonly ILogger logger = LoggerFactory.CreateLogger(_xx___xxxxx_x_xx_xxxxxx_("ÓæðÞÑËØÖ\u0091\u0095¨µ©\u0081\u0081Þ»\u008Behz~\u000CeET[+)\0?\0\u001A\u000C\u001E\u0018ö", "»&¡\u0004 1_s"));
        /// <summary>
        /// An item counts as outdated when HasRecentEntry finds nothing current for its Id at its
        /// modification time.
        /// </summary>
        private bool IsSourceOutdated(_xx_xx_x___xxx_x_xx__.FetchMode.IAttachmentSource source)
        {
            // Ticks count 100-nanosecond intervals, so two modification times one second apart
            // differ by 10,000,000. That gives HasRecentEntry full DateTime precision to compare.
            return !HasRecentEntry(source.Id, source.ModificationDateTime.Ticks);
        }
        /// <summary>
        /// This check works like IsSourceOutdated, but it reads a batch instead of a source.
        /// </summary>
        private bool IsBatchOutdated(_xx_xx_x___xxx_x_xx__.FetchMode.AttachmentBatch batch)
        {
            // The explicit casts reach Id through IdentifiedEntity and ModificationDateTime
            // through ModifiableItem. If the batch is not one of those types, the cast throws
            // InvalidCastException instead of returning a result.
            return !HasRecentEntry(((_xx_xx_x___xxx_x_xx__.FetchMode.IdentifiedEntity)batch).Id, ((_xx_xx_x___xxx_x_xx__.FetchMode.ModifiableItem)batch).ModificationDateTime.Ticks);
        }
        /// <summary>
        /// This check works the same way for a single attachment and casts in the same way, so its
        /// result matches the batch check for equal Id and ticks.
        /// </summary>
        private bool IsAttachmentOutdated(_xx_xx_x___xxx_x_xx__.FetchMode.AttachmentInfo attachment)
        {
            return !HasRecentEntry(((_xx_xx_x___xxx_x_xx__.FetchMode.IdentifiedEntity)attachment).Id, ((_xx_xx_x___xxx_x_xx__.FetchMode.ModifiableItem)attachment).ModificationDateTime.Ticks);
        }
    }
}
