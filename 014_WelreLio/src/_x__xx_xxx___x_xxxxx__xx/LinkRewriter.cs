/*
 * Rewrites record links inside a note file so that they point at ids mapped for another owner.
 * RewriteFile reads the file and runs RewriteLinks over the text. For markdown notes it then runs
 * ReplaceEmbeddedIds as a second pass, and it writes the file back only when the text changed.
 * RewriteLinks walks the text from each link prefix to the next terminator, splits the link on '/'
 * and passes record ids through idMap. ReplaceEmbeddedIds does the same for ids matched by a
 * regex. Every literal string comes from DecodeText and is computed once into static fields.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;


namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public static class LinkRewriter
    {
        private static readonly ILogger logger = __x__x____x_x__x__x_xx_x.GetLogger("__xxxxxx_x____x__x__x__");

        public static void RewriteFile(Guid sourceOwnerId, Guid targetOwnerId, GuidMapper idMap, string filePath, WelreLio.Core.Model.NoteFormat format)
        {
            // A missing file is skipped silently, with no exception and no log entry.
            if (System.IO.File.Exists(filePath))
            {
                string originalText = System.IO.File.ReadAllText(filePath);
                string rewrittenText = RewriteLinks(originalText, idMap, sourceOwnerId, targetOwnerId, format);
                if (format == WelreLio.Core.Model.NoteFormat.MarkdownText)
                {
                    // Embedded ids are replaced only in markdown notes, and only after the link
                    // pass, so they work on text whose links are already rewritten.
                    rewrittenText = ReplaceEmbeddedIds(rewrittenText, idMap);
                }
                // Writing only on a real change leaves unchanged files untouched on disk.
                if (!originalText.Equals(rewrittenText))
                {
                    System.IO.File.WriteAllText(filePath, rewrittenText);
                }
            }
        }

        /// <summary>
        /// The link prefixes join a decoded lead-in with a shared constant. RewriteLinks picks the
        /// second prefix and terminator for markdown notes and the first pair for every other
        /// format.
        /// </summary>
        private static readonly string linkPrefix = $"{DecodeText("Ým~v|\u001C\n", "UV_][[_W")}{____x___x_x_xxxxxx_x.__x_xx__x____xxx___xxxxx}";
        private static readonly string markdownLinkPrefix = $"{DecodeText("\u0011", "þjøÖ®\u007F")}{____x___x_x_xxxxxx_x.__x_xx__x____xxx___xxxxx}";
        private static readonly string linkTerminator = DecodeText("¦", "Þ#¥Ü\u001F¤&Ö\u0010");
        private static readonly string markdownLinkTerminator = DecodeText("þ", "\u0087~òÞ");
        private static readonly string embeddedIdPattern = DecodeText("?", "Ø\u009FÎ\u001BLÛè");
        /// <summary>
        /// Group 1 of each match must hold text that Guid.Parse accepts, because ReplaceEmbeddedIds
        /// parses it directly.
        /// </summary>
        private static readonly Regex embeddedIdRegex = new Regex(
                    embeddedIdPattern,
                RegexOptions.Compiled);
        public static string ReplaceEmbeddedIds(string text, GuidMapper idMap)
        {
            StringBuilder builder = new StringBuilder();
            MatchCollection matches = embeddedIdRegex.Matches(text);
            int position = 0;

            foreach (Match match in matches)
            {
                // This copies everything from the current position up to the start of group 1,
                // including any part of the match that lies before the id.
                int length = match.Groups[1].Index - position;
                builder.Append(text.Substring(position, length));

                Guid originalId = Guid.Parse(match.Groups[1].Value);
                Guid mappedId = idMap._x__x_xxxx_x__x_x__xxxxx(originalId);

                string mappedText = mappedId.ToString();

                builder.Append(mappedText);

                // This moves position to the start of group 1 plus the length of mappedText.
                // Guid.ToString gives 36 characters, so copying resumes right after a 36-character
                // original id.
                position += length + mappedText.Length;
            }

            // The text after the last match, or the whole text when nothing matched, is appended
            // unchanged.
            builder.Append(text.Substring(position));

            return builder.ToString();
        }
        public static string RewriteLinks(string text, GuidMapper idMap, Guid sourceOwnerId, Guid targetOwnerId, WelreLio.Core.Model.NoteFormat format)
        {
            StringBuilder builder = new StringBuilder();
            int position = 0;
            // The prefix and terminator are chosen together, so a markdown note is searched only
            // for markdown-style links.
            string prefix = format != WelreLio.Core.Model.NoteFormat.MarkdownText
                    ? linkPrefix : markdownLinkPrefix;
            string terminator = format != WelreLio.Core.Model.NoteFormat.MarkdownText
                    ? linkTerminator : markdownLinkTerminator;
            int linkStart = 0;
            while (true)
            {
                // The search ignores case, so a prefix in mixed case still counts as a link.
                linkStart = text.IndexOf(prefix,
                    position, System.StringComparison.InvariantCultureIgnoreCase);
                if (linkStart == -1)
                {
                    builder.Append(text.Substring(position));
                    break;
                }
                // The prefix itself is copied unchanged, and only the text between the prefix and
                // the terminator is rebuilt.
                linkStart += prefix.Length;
                builder.Append(text.Substring(position, linkStart - position));
                int linkEnd = text.IndexOf(terminator, linkStart, System.StringComparison.InvariantCultureIgnoreCase);
                string link = text.Substring(linkStart, linkEnd - linkStart);
                string[] parts = link.Split('/');
                // A link of one or two segments starts with a record id. A second segment is
                // appended after a decoded separator without any change.
                if (parts.Length <= 2)
                {
                    try
                    {
                        var recordId = __x___xxxx___xxx_x_x__x_.__xx__xx_x_xx_x___xx___(parts[0]);
                        var mappedText = __x___xxxx___xxx_x_x__x_.__xx_x__xx_xx__xx_x___x_(idMap._x__x_xxxx_x__x_x__xxxxx(recordId));
                        parts[0] = mappedText;
                    }
                    catch (Exception)
                    {
                        // When the id can't be converted or mapped, parts[0] keeps its original
                        // text and the raw link is logged, so the link survives as it was.
                        logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(DecodeText("/\u0011\u001E\u0012àè³îÎ\u0088ß×Ï·®ò\u009Eµ®ªÕ\u0095jx{}E\u0007AS\u001C-%%=,\\M\u000FKÿ©½·êÍÅÀ\u009A\u00AD¡¡½ý\u0093\u0082\u009E\u0095!f`b=FN\u0012T/#'35\u0006\u000E", "4Ï\u0008]"), new object[] { link }));
                    }

                    builder.Append(parts[0]);
                    if (parts.Length == 2)
                    {
                        builder.Append($"{DecodeText("\u000E", "\u0010ÈýJW\u0098")}{parts[1]}");
                    }
                }
                else if (parts.Length == 4)
                {
                    try
                    {
                        Guid ownerId = __x___xxxx___xxx_x_x__x_.__xx__xx_x_xx_x___xx___(parts[1]);
                        // Only links owned by sourceOwnerId are moved. A link with any other owner
                        // id is written back with all four segments unchanged.
                        if (ownerId == sourceOwnerId)
                        {
                            // The owner segment is replaced before the record id is mapped. If the
                            // mapping then throws, the link keeps the new owner but still has its
                            // original record id.
                            parts[1] = __x___xxxx___xxx_x_x__x_.__xx_x__xx_xx__xx_x___x_(targetOwnerId);
                            Guid recordId = __x___xxxx___xxx_x_x__x_.__xx__xx_x_xx_x___xx___(parts[2]);
                            string mappedText = __x___xxxx___xxx_x_x__x_.__xx_x__xx_xx__xx_x___x_(
                                idMap._x__x_xxxx_x__x_x__xxxxx(recordId));
                            parts[2] = mappedText;
                        }
                    }
                    catch (Exception)
                    {
                        logger._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                            DecodeText("___x__x_xxx___x_xxx_x_xx_ Error: No se pudo reemplazar links que termina en _x_x_x___xx__x a los links de _x_xx__x__x____x_ ticket en --> No se pudo transformar el registro con id {0} pero registro no existe.", "¼gû÷¸¢\u0099"), new object[] { link }));
                    }
                    // All four segments are rebuilt with a decoded separator between them, so both
                    // rewritten and untouched segments go back in their original order.
                    builder.Append(parts[0]);
                    for (int i = 1; i < 4; i++)
                    {
                        builder.Append($"{DecodeText("ÿ", "½¥\u001BR¦Ê÷3ë")}{parts[i]}");
                    }
                }
                else
                {
                    // Links that split into three segments or more than four are copied exactly as
                    // found.
                    builder.Append(link);
                }
                // Position is set to the terminator rather than past it, so the terminator is
                // copied with the next stretch of plain text.
                position = linkEnd;
            }
            return builder.ToString();
        }
        private static string DecodeText(string encoded, string key)
        {
            // The seed is the sum of the first four key characters, truncated to a char. Any key
            // characters after the fourth have no effect.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The % operator binds tighter than ^, so each character is XORed with (seed +
                // 7·i) % 255. For example, a seed of 100 gives masks of 100, 107 and 114 at
                // positions 0, 1 and 2.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
