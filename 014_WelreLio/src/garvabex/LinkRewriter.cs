/*
 * Rewrites the ids inside link text and Markdown so that references point at their remapped
 * targets when content moves from a source brain to a target brain. RewriteFile reads a file and
 * passes its text to RewriteLinks, which scans for format-specific start and end markers and maps
 * each id between them through idMap. For MarkdownText the result also goes through
 * RewriteMarkdownIds, which replaces every id that IdRegex captures. The file is written back only
 * when the text changed, and all marker, pattern and message strings come from DecodeString when
 * the type is initialized.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using _xx_xxxx_x_x__xxxxx_;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
namespace WelreLio.garvabex
{
    public static class LinkRewriter
    {
        private static readonly ILogger Logger = ___x__xx_x_____x__x_x.GetLogger(DecodeString("", "t«Åç"));
        /// <summary>
        /// Each start marker is a format-specific decoded prefix joined to one shared value;
        /// RewriteLinks uses the Markdown pair only for MarkdownText and the HTML pair for every
        /// other format.
        /// </summary>
        private static readonly string HtmlLinkStart = string.Concat(DecodeString("2qRBH\u0008\u001E", ""), __x_____xxxx__xxxx_xxxx_._x_xx__x_xx___xxx_xxx_);
        private static readonly string MarkdownLinkStart = string.Concat(DecodeString("Á", ""), __x_____xxxx__xxxx_xxxx_._x_xx__x_xx___xxx_xxx_);
        private static readonly string HtmlLinkEnd = DecodeString("\"", "æ;Æ\u0017òãå£ÉÐì\u0081\u0090á");
        private static readonly string MarkdownLinkEnd = DecodeString("J", "\t\\~\u007Fq");
        private static readonly string IdPattern = DecodeString("", "z8\u0016~q");
        /// <summary>
        /// RewriteMarkdownIds reads capture group 1 and passes it to Guid.Parse, so the pattern
        /// must capture GUID text in group 1, or Guid.Parse throws a FormatException that nothing
        /// here catches.
        /// </summary>
        private static readonly Regex IdRegex = new Regex(IdPattern, RegexOptions.Compiled);
        public static void RewriteFile(Guid sourceBrainId, Guid targetBrainId, _xx___x__xx___x_x_ idMap, string filePath, WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx___x_x_xxxxxxxx_xx format)
        {
            // A missing file is skipped silently, with no error and no log entry.
            if (File.Exists(filePath))
            {
                string text = File.ReadAllText(filePath);
                string rewritten = RewriteLinks(text, idMap, sourceBrainId, targetBrainId, format);
                // The ids matched by the regex pass are remapped only for Markdown, and only after
                // the link pass has already run.
                if (format == WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx___x_x_xxxxxxxx_xx.MarkdownText)
                {
                    rewritten = RewriteMarkdownIds(rewritten, idMap);
                }
                // Writing only on a real change leaves files without mapped ids untouched on disk.
                if (!text.Equals(rewritten))
                {
                    File.WriteAllText(filePath, rewritten);
                }
            }
        }
        public static string RewriteMarkdownIds(string markdown, _xx___x__xx___x_x_ idMap)
        {
            StringBuilder stringBuilder = new StringBuilder();
            MatchCollection matchCollection = IdRegex.Matches(markdown);
            int position = 0;
            foreach (Match item in matchCollection)
            {
                // The length runs from the end of the previous replacement to the start of the
                // captured id, so any text the regex matched before group 1 is copied through
                // unchanged.
                int length = item.Groups[1].Index - position;
                stringBuilder.Append(markdown.Substring(position, length));
                Guid guid = Guid.Parse(item.Groups[1].Value);
                Guid id = idMap._xxx_xxx__xxxx_xx_x_xx_x(guid);
                string value = id.ToString();
                stringBuilder.Append(value);
                // Guid.ToString() always yields 36 characters, so position lands just past the
                // original id when the matched id was also 36 characters long.
                position += length + value.Length;
            }
            stringBuilder.Append(markdown.Substring(position));
            return stringBuilder.ToString();
        }
        public static string RewriteLinks(string content, _xx___x__xx___x_x_ idMap, Guid sourceBrainId, Guid targetBrainId, WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx___x_x_xxxxxxxx_xx format)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int position = 0;
            string linkStart = ((format == WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx___x_x_xxxxxxxx_xx.MarkdownText) ? MarkdownLinkStart : HtmlLinkStart);
            string linkEnd = ((format == WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx___x_x_xxxxxxxx_xx.MarkdownText) ? MarkdownLinkEnd : HtmlLinkEnd);
            while (true)
            {
                // The marker search ignores case, so markers written in any letter case are found.
                int start = content.IndexOf(linkStart, position, StringComparison.InvariantCultureIgnoreCase);
                if (start == -1)
                {
                    stringBuilder.Append(content.Substring(position));
                    break;
                }
                start += linkStart.Length;
                // Text up to and including the start marker is copied verbatim, and only the part
                // between the markers can change.
                stringBuilder.Append(content.Substring(position, start - position));
                int end = content.IndexOf(linkEnd, start, StringComparison.InvariantCultureIgnoreCase);
                // An unclosed link stops the scan, and the rest of the content is appended
                // unchanged.
                if (end == -1)
                {
                    stringBuilder.Append(content.Substring(start));
                    break;
                }
                string linkText = content.Substring(start, end - start);
                string[] parts = linkText.Split('/');
                // One or two parts mean an item id with an optional suffix. For example,
                // "id/extra" gives two parts, and only "id" is remapped.
                if (parts.Length <= 2)
                {
                    try
                    {
                        Guid id = WelreLio._x__x____xx___x__x_xx_x_.__xx__x__x_xx__x_xxx.__xx__xxx_x____xx___x__x(parts[0]);
                        string newId = WelreLio._x__x____xx___x__x_xx_x_.__xx__x__x_xx__x_xxx._xxxxxx_x_x_xx_x__x__(idMap._xxx_xxx__xxxx_xx_x_xx_x(id));
                        parts[0] = newId;
                    }
                    catch (Exception)
                    {
                        // If parsing or mapping fails, the link text is logged and the original
                        // parts[0] is kept, so a bad link never aborts the rewrite.
                        Logger._x_x__xxx_x___x_x______x(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(DecodeString("êÒÓ\u00AD\u00AD«ö©\u008BË\u0082\u0098s{j6Zqbv\u0019))=<8\u0006J\u001E\u001E_èâàþÑ\u0093\u0090Ì\u008E¸ìþú\u0095\u0080\u0086\u0085Ýie}q\u0001_FZQd%=-@\u0005\u000BU\u0011ìîøþöÃÉ", "µ\u008CE%\u0006d"), new object[1] { linkText }), 80);
                    }
                    stringBuilder.Append(parts[0]);
                    if (parts.Length == 2)
                    {
                        // The suffix is re-appended after a decoded separator rather than the '/'
                        // used for splitting.
                        stringBuilder.Append(DecodeString("È", "¶ï\u0080À^µÈU^\u0005Æ¤") + parts[1]);
                    }
                }
                else if (parts.Length == 4)
                {
                    try
                    {
                        // The brain and item ids are rewritten only when the link names
                        // sourceBrainId; links to other brains keep both ids.
                        if (WelreLio._x__x____xx___x__x_xx_x_.__xx__x__x_xx__x_xxx.__xx__xxx_x____xx___x__x(parts[1]) == sourceBrainId)
                        {
                            parts[1] = WelreLio._x__x____xx___x__x_xx_x_.__xx__x__x_xx__x_xxx._xxxxxx_x_x_xx_x__x__(targetBrainId);
                            Guid itemId = WelreLio._x__x____xx___x__x_xx_x_.__xx__x__x_xx__x_xxx.__xx__xxx_x____xx___x__x(parts[2]);
                            string newItemId = WelreLio._x__x____xx___x__x_xx_x_.__xx__x__x_xx__x_xxx._xxxxxx_x_x_xx_x__x__(idMap._xxx_xxx__xxxx_xx_x_xx_x(itemId));
                            parts[2] = newItemId;
                        }
                    }
                    catch (Exception)
                    {
                        Logger._x_x__xxx_x___x_x______x(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(DecodeString("", ";8õì\u001F6\u000CÐ_§"), new object[1] { linkText }), 101);
                    }
                    // All four parts are re-emitted, joined by a decoded separator. Text with
                    // three parts, or with five or more, falls through and is copied unchanged.
                    stringBuilder.Append(parts[0]);
                    for (int i = 1; i < 4; i++)
                    {
                        stringBuilder.Append(DecodeString("à", "§§×¨¦½¢") + parts[i]);
                    }
                }
                else
                {
                    stringBuilder.Append(linkText);
                }
                // Position is set to the end marker rather than past it, so the next iteration
                // copies the end marker as ordinary text.
                position = end;
            }
            return stringBuilder.ToString();
        }
        private static string DecodeString(string value, string key)
        {
            // The sum of the first four key characters is truncated to char, and each character of
            // value is then XORed with (c + i * 7) % 255. For example, a key sum of 300 gives
            // masks of 45 for index 0 and 52 for index 1.
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
