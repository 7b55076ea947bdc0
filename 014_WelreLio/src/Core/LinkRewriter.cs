/*
 * Rewrites internal links in a stored note when notes move from one brain to another. UpdateFile
 * reads the file and calls RewriteLinks, which finds each link between a start and an end marker
 * (HTML or Markdown, chosen by note format). It maps the thought GUIDs in each link through the
 * GuidMapper and swaps the old brain id for the new one. Markdown notes then also pass through
 * ReplaceIds, which swaps every GUID the regex finds. The file is written back only when the text
 * changed.
 */
namespace WelreLio.Core
{
    using System;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;

    using WelreLio.Sys;
    using WelreLio.Sys.Logging;
    using WelreLio.Core.Notes;
    using IdMap = WelreLio.Core.GuidMapper;
    using NoteType = WelreLio.Core.Model.NoteFormat;
    using GuidHelper = WelreLio.Utilities.GuidHelper;

    public static class LinkRewriter
    {
        private static readonly ILogger _logger = LogFactory.GetLogger(DecodeString("ðÃ×û²¦§»ò\u00A0\u0085\u0083\u009D.IaaywXPVY)?9:\u0016\0\u001F\u00192êëúù", ""));

        /// <summary>
        /// Both start markers end with LinkConstants.BrainUrlScheme, so RewriteLinks only touches
        /// links that use that scheme.
        /// </summary>
        private static readonly string HtmlLinkStart = String.Concat(DecodeString("\u0017V7)5gC", "*\u001A´>\u0001"), LinkConstants.BrainUrlScheme);

        private static readonly string MarkdownLinkStart = String.Concat(DecodeString("\u009A", ""), LinkConstants.BrainUrlScheme);

        private static readonly string HtmlLinkEnd = DecodeString("F", "¥¼ü\u0005ÀXØU");

        private static readonly string MarkdownLinkEnd = DecodeString("e", "$UöÛêÉò\u0008;");

        private static readonly string IdPattern = DecodeString("\u0012f\u001Afe\n\08C\\S¨Ü¾¸¥Â\u0087×åÄþ°\u008Fö¿ÖØÈÄ]=9\"C\u0004VjEq1\u0008w<WF\rNùÐ¢´\u0099Æ\u0083Óá¸ûã¥öºÃÚÑ_#", "°nÖ=WH\u000E");

        /// <summary>
        /// Compiled once per process and shared by all ReplaceIds calls; group 1 must capture a
        /// GUID string that Guid.Parse accepts.
        /// </summary>
        private static readonly Regex IdRegex = new Regex(IdPattern, RegexOptions.Compiled);

        /// <summary>
        /// Does nothing when filePath does not exist. Link rewriting runs before ReplaceIds, so ids
        /// inside links are mapped first and the regex then sees the rest of the Markdown text.
        /// </summary>
        public static void UpdateFile(Guid oldBrainId, Guid newBrainId, IdMap idMap, string filePath, NoteType noteType)
        {
            if (File.Exists(filePath))
            {
                string original = File.ReadAllText(filePath);
                string updated = RewriteLinks(original, idMap, oldBrainId, newBrainId, noteType);

                if (noteType == NoteType.MarkdownText)
                {
                    updated = ReplaceIds(updated, idMap);
                }

                // Skipping the write for unchanged text leaves untouched files with their original
                // timestamps and avoids needless I/O.
                if (!original.Equals(updated))
                {
                    File.WriteAllText(filePath, updated);
                }
            }
        }

        /// <summary>
        /// Copies the text between matches unchanged and puts idMap.Map of each captured GUID in
        /// place of that GUID. If Guid.Parse fails on a capture, the exception goes to the caller.
        /// </summary>
        public static string ReplaceIds(string text, IdMap idMap)
        {
            StringBuilder builder = new StringBuilder();
            int position = 0;

            foreach (Match match in IdRegex.Matches(text))
            {
                Group idGroup = match.Groups[1];
                int length = idGroup.Index - position;
                builder.Append(text.Substring(position, length));

                string newId = idMap.Map(Guid.Parse(idGroup.Value)).ToString();
                builder.Append(newId);

                // Moving by newId.Length stands in for the length of the old id. The two agree
                // when the capture has the 36-character hyphenated form that Guid.ToString()
                // returns.
                position += length + newId.Length;
            }

            builder.Append(text.Substring(position));
            return builder.ToString();
        }

        /// <summary>
        /// Loops from position: finds the next start marker (case-insensitive), copies everything
        /// up to and including it, and reads the link up to the end marker. Each link is split on
        /// '/': one or two parts mean a thought with an optional suffix, four parts mean a
        /// brain-qualified link, and any other count is copied verbatim.
        /// </summary>
        public static string RewriteLinks(string text, IdMap idMap, Guid oldBrainId, Guid newBrainId, NoteType noteType)
        {
            StringBuilder builder = new StringBuilder();
            int position = 0;

            bool isMarkdown = noteType == NoteType.MarkdownText;
            string linkStart = isMarkdown ? MarkdownLinkStart : HtmlLinkStart;
            string linkEnd = isMarkdown ? MarkdownLinkEnd : HtmlLinkEnd;

            while (true)
            {
                int start = text.IndexOf(linkStart, position, StringComparison.InvariantCultureIgnoreCase);
                if (start == -1)
                {
                    builder.Append(text.Substring(position));
                    break;
                }

                start += linkStart.Length;
                builder.Append(text.Substring(position, start - position));

                int end = text.IndexOf(linkEnd, start, StringComparison.InvariantCultureIgnoreCase);
                // If a start marker has no matching end marker, the rest of the text is copied
                // unchanged and scanning stops.
                if (end == -1)
                {
                    builder.Append(text.Substring(start));
                    break;
                }

                string link = text.Substring(start, end - start);
                string[] parts = link.Split('/');

                if (parts.Length <= 2)
                {
                    // nur ein Gedanke, eventuell mit Anhang
                    try
                    {
                        // If parsing or mapping fails, a warning is logged and the original first
                        // part is kept, so one bad link never aborts the rewrite.
                        parts[0] = GuidHelper.GuidToString(idMap.Map(GuidHelper.ParseGuid(parts[0])));
                    }
                    catch (Exception)
                    {
                        _logger.Warn(LogFormatter.Format(DecodeString("¤\u0088\u0099\u009B\u009Bb-`t\u0002YQEM l\u0014\u000F(,O\u001F\u0013÷âöü\u0080ÈÈ\u0095Ò¬¾´«åÆ\u0096Ä\u0086#'1lwO^\u0014W+';w)\u000C\0\u001FZïçû¶ÿÁ\u008BßÖ¤®¨¼¹\u0087", ""), link));
                    }

                    builder.Append(parts[0]);
                    if (parts.Length == 2)
                    {
                        builder.Append(DecodeString("\u0019", "\rê°\u008D<ªæV¾\u000B") + parts[1]);
                    }
                }
                else if (parts.Length == 4)
                {
                    // Brain und Gedanke, nur wenn es der alte Brain ist
                    try
                    {
                        // Only links that point into oldBrainId are changed; links to other brains
                        // pass through as they were.
                        if (GuidHelper.ParseGuid(parts[1]) == oldBrainId)
                        {
                            parts[1] = GuidHelper.GuidToString(newBrainId);
                            // parts[1] is assigned before this line runs, so if mapping the
                            // thought throws, the link keeps its old thought id but already
                            // carries newBrainId.
                            parts[2] = GuidHelper.GuidToString(idMap.Map(GuidHelper.ParseGuid(parts[2])));
                        }
                    }
                    catch (Exception)
                    {
                        _logger.Warn(LogFormatter.Format(DecodeString("\u0005+84:\u0002M\0\u0014¢ùñåíÀ\u008Côï\u0088\u008Cï¿³\u0097\u0082\u0096\u009C!gi6sK_WJzg5e!CGQ\u000C\u0017ïþ´÷ËÇÛ\u0097É¬\u00A0¿ú\u008F\u0087\u009BÖ\u009F`,~uEAI_X ", "D¯\u0001N¶ÐöÍÆÀG"), link));
                    }

                    builder.Append(parts[0]);
                    for (int i = 1; i < 4; i++)
                    {
                        // Parts 1 to 3 are rejoined after parts[0] with the decoded separator;
                        // parts[3] is never changed.
                        builder.Append(DecodeString("Ù", "") + parts[i]);
                    }
                }
                else
                {
                    builder.Append(link);
                }

                // Resuming at end means the next loop copies the end marker as ordinary text
                // before it searches for the next start marker.
                position = end;
            }

            return builder.ToString();
        }

        private static string DecodeString(string input, string key)
        {
            char mask = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = input.ToCharArray();

            for (Int32 i = 0; i < chars.Length; i++)
            { // dieser Code ist auch sein Decoder
                chars[i] = (char)(chars[i] ^ (mask + (i * 7)) % 255);
            }
            return new String(chars);
        }
    }
}
