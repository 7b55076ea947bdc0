/*
 * Rewrites ids inside note files through a GuidMapper, replacing thought ids and one old brain id
 * with new ones. RemapFile reads a file and runs RemapLinks with a prefix and suffix chosen by
 * NoteFormat. For MarkdownText it then runs ReplaceGuids over every id found by GuidRegex, and it
 * writes the file back only if the text changed. The prefixes, suffixes, regex pattern and log
 * texts are decoded once at type initialization by DecodeString. When parsing or mapping one link
 * part throws, both RemapLinks branches log it and keep that part as written.
 */
using System.IO;
using System.Text;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using System;
using System.Text.RegularExpressions;
using WelreLio._xxx______xxxxx_xx__xxx_;
using static WelreLio.Core.Model.NoteFormat;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
    public static class LinkRemapper
    {
        /// <summary>
        /// A path that does not exist is ignored without error. Markdown gets both passes, links
        /// first. Comparing before writing leaves unchanged files untouched.
        /// </summary>
        public static void RemapFile(Guid oldBrainId, Guid newBrainId, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMap,
                                     string path,
                                     WelreLio.Core.Model.NoteFormat format)
        {
            if (File.Exists(path))
            {
                string original = File.ReadAllText(path);
                string remapped = RemapLinks(original, idMap, oldBrainId,
                                             newBrainId,
                                             format);
                if (format == WelreLio.Core.Model.NoteFormat.MarkdownText)
                {
                    remapped = ReplaceGuids(remapped, idMap);
                }
                if (!original.Equals(remapped))
                {
                    File.WriteAllText(path, remapped);
                }
            }
        }

        /// <summary>
        /// Created once during static initialization from a decoded name.
        /// </summary>
        static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Logger = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeString("¡\u0094aI`xII\0vS1/\u007F\u00160\u0012\u0008 \tãçöøìÈÍÇÓ®¦\u0083¹º\u008D\u0088", ""));

        /// <summary>
        /// Prefix searched for in every format except MarkdownText. It is decoded text followed by
        /// a constant from ___xxx__xx__x_x__x_.
        /// </summary>
        static readonly string DefaultLinkPrefix = DecodeString("»ÊÛÕÑ\u0083ç", "ñáOx\"»Þ") + ___xxx__xx__x_x__x_.__xx____x_x_x_xxxxx_xxxx;

        static readonly string MarkdownLinkPrefix = DecodeString("R", "") + ___xxx__xx__x_x__x_.__xx____x_x_x_xxxxx_xxxx;

        static readonly string DefaultLinkSuffix = DecodeString("¿", "");

        /// <summary>
        /// The suffix ends a link body. If it is missing, the body runs to the end of the text.
        /// </summary>
        static readonly string MarkdownLinkSuffix = DecodeString("\u000F", "R\u000C[l");

        static readonly string GuidPattern = DecodeString("\u0097á\u009Fåø\u0085½»ÆÛÖ,P\"4\u0019F\u0003Sa8r,\u0003r;R\\D¸Ò\u00A0º§Ä\u0081Õçºü²\u008Dð¹ÔÛ\u00822uT&0\u001DJ\u001F_\u001D<\u007Fg!J6_VUÚ¤", "\u0098(9¼/\u008Flª>");

        /// <summary>
        /// Compiled once. ReplaceGuids reads capture group 1 of each match as the id.
        /// </summary>
        static readonly Regex GuidRegex = new Regex(GuidPattern, RegexOptions.Compiled);

        /// <summary>
        /// Copies the text between matches and puts each matched id's mapped value in its place.
        /// position tracks how far the source has been copied. Moving it forward by the new id's
        /// length relies on the matched id text having the same 36-character length as
        /// Guid.ToString output. Guid.Parse throws on a match it cannot parse, and nothing here
        /// catches it.
        /// </summary>
        public static string ReplaceGuids(string text, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMap)
        {
            StringBuilder builder = new StringBuilder();
            MatchCollection matches = GuidRegex.Matches(text);
            int position = 0;
            foreach (Match match in matches)
            {
                int length = match.Groups[1].Index - position;
                builder.Append(text.Substring(position,
                                              length));
                Guid oldId = Guid.Parse(match.Groups[1].Value);
                Guid newId = idMap._x__x_xxxx_x__x_x__xxxxx(oldId);
                string newIdText = newId.ToString();
                builder.Append(newIdText);
                position += length + newIdText.Length;
            }
            // Appends the tail after the last match, or the whole text if nothing matched.
            builder.Append(text.Substring(position));
            return builder.ToString();
        }

        /// <summary>
        /// Scans left to right for prefix and suffix pairs, ignoring case, and copies everything
        /// outside link bodies unchanged. Each body is split on '/' and rewritten by part count.
        /// With "X/Y", X is mapped and Y is kept. With "A/B/C/D", if B parses to oldBrainId, B
        /// becomes newBrainId and C is mapped. Bodies with 3 or 5+ parts are copied as written.
        /// </summary>
        public static string RemapLinks(string text, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMap,
                                        System.Guid oldBrainId,
                                        System.Guid newBrainId,
                                        WelreLio.Core.Model.NoteFormat format)
        {
            StringBuilder builder = new StringBuilder();
            int position = 0;
            string prefix = format != MarkdownText ? DefaultLinkPrefix
                                                   : MarkdownLinkPrefix;
            string suffix = format != MarkdownText ? DefaultLinkSuffix
                                                   : MarkdownLinkSuffix;

            while (true)
            {
                int linkStart = text.IndexOf(
                    prefix,
                    position, System.StringComparison.InvariantCultureIgnoreCase);
                if (linkStart == -1)
                {
                    builder.Append(text.Substring(position));
                    break;
                }
                else
                {
                    // The prefix is copied along with the text before it, so only the body after
                    // it is rewritten.
                    linkStart += prefix.Length;
                    builder.Append(text.Substring(position,
                                                  linkStart -
                                                  position));
                }
                int linkEnd = text.IndexOf(suffix,
                                           linkStart,
                                           System.StringComparison
                                               .InvariantCultureIgnoreCase);
                // For an unterminated link the body extends to the end. The next IndexOf then
                // starts at text.Length, returns -1 and ends the loop.
                if (linkEnd == -1)
                {
                    linkEnd = text.Length;
                }
                string link = text.Substring(linkStart,
                                             linkEnd -
                                             linkStart);
                string[] parts = link.Split('/');
                // Split always returns at least one element, so this branch covers exactly 1 or 2
                // parts.
                if (parts.Length <= 2)
                {
                    try
                    {
                        Guid thoughtId = WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._x_xxx_x__xxx_xx_xx_____(parts[0]);
                        string newThoughtId = WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._x__x_xx_x___x_xxx____x_(idMap._x__x_xxxx_x__x_x__xxxxx(thoughtId));
                        parts[0] = newThoughtId;
                    }
                        catch (Exception) { Logger.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("ØÄÅßß¥è»¹ý\u0094\u008A\u0080\u008Ad(HCT`\u000B[W3.*0|\u000C\u000CQ\u0016\u0010òèç¡\u0082Ò\u0080Ê\u009Eèì§²\u0088\u009BÏ\u009A\u0094kg3mHDC\u0016S+?r;\u0005G\u0003\u001A\u0018êìøýû", ""), link), 80); }
                    // If parsing or mapping threw, parts[0] still holds its original text.
                    builder.Append(parts[0]);
                    if (parts.Length == 2)
                    {
                        // Rejoins the second part after a decoded separator, without rewriting it.
                        builder.Append(DecodeString("µ", "/y$Í\u0091") + parts[1]);
                    }
                }
                else if (parts.Length == 4)
                {
                    try
                    {
                        // Links whose second part names some other brain keep all four parts as
                        // written.
                        if (WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._x_xxx_x__xxx_xx_xx_____(parts[1]) == oldBrainId)
                        {
                            parts[1] = WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._x__x_xx_x___x_xxx____x_(newBrainId);
                            Guid thoughtId = WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._x_xxx_x__xxx_xx_xx_____(parts[2]);
                            string newThoughtId = WelreLio._xxx______xxxxx_xx__xxx_.__xxx_____x_xxx___x__x._x__x_xx_x___x_xxx____x_(idMap._x__x_xxxx_x__x_x__xxxxx(thoughtId));
                            parts[2] = newThoughtId;
                        }
                    }
                        catch (Exception) { Logger.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("XDE__%h;9}\u0014\n\0\nå§ÉÀÕç\u008AØÖÌ¯©±û\u008D\u008FÐ\u0099\u0091rhg!\u0002R\0J\u001Ehl'2\u0008\u001BO\u001A\u0014êà²îÉËÂ\u0095Ò¬¾ñººÆ\u0080\u009B\u009Fjlx}{", "*L)~vsò"), link), 101); }
                    builder.Append(parts[0]);
                    // Rejoins parts 1 to 3 with a decoded separator, so the body keeps its
                    // four-part shape.
                    for (int i = 1; i < 4; i++)
                    {
                        builder.Append(DecodeString("=", "") + parts[i]);
                    }
                }
                else
                {
                    builder.Append(link);
                }
                // The suffix is not consumed here. It becomes the start of the next copied
                // segment.
                position = linkEnd;
            }
            return builder.ToString();
        }
        /// <summary>
        /// The seed is the sum of the first four key characters. Each character is XORed with (seed
        /// + 7*i) mod 255, since % binds tighter than ^.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
