/*
 * Rewrites identifier links embedded in text files so they point at current ids.
 * TransformLinksInFile reads a file and passes its text to TransformExtractedLinks. That method
 * finds each link between a start mark and an end mark chosen by the target format, and maps its
 * ids through the IdGenerator. For Markdown output, the text then goes through OutputLinks, which
 * replaces Guids found by the regex. The file is written back only when the text changed. The
 * marks, the regex pattern and the log messages are all built by S when the class initializes.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.Sys;
using WelreLio.Sys.Utils;

namespace WelreLio.Helpers
{
    public static class LinkTransformer
    {
        /// <summary>
        /// The marks are computed once. The Markdown start mark puts different S output before the
        /// same Globals.START_LINK_MARK, and TransformExtractedLinks picks one start/end pair per
        /// call.
        /// </summary>
        private static readonly string startLinkMark = S("", "") + Globals.START_LINK_MARK;
        private static readonly string markdownStartLinkMark = S("£", "`¢ü\u008B'j\u009E\u0092¦â°æïbÚHñ") + Globals.START_LINK_MARK;
        private static readonly string endLinkMark = S("¯", "!Ù¿ÒµÔ)");
        private static readonly string markdownEndLinkMark = S("î", "ÔZü\u009Bô\u00987ù})¹&Ì");
        
        private static readonly ILogger logger = LogProvider.CreateLogger(S("9\u001C\u001EÀûñþð\u008BïÜÈ¤æ\u0081¹©\u0081¿\u0080\u0098on`dpE_[V.\u000B!25\0", "t<WeÉÌ\u0016"));

        /// <summary>
        /// Compiled once and shared by every OutputLinks call, which expects group 1 to capture
        /// text that Guid.Parse accepts.
        /// </summary>
        private static readonly Regex parseLinkRegex = new Regex(S("ê\u008E\u0082ÎÍ²¨\u00A0,%81{\u0017\u0003\u000C]n,\u000C#g\u001B6Y&½¡¯\u00ADÅ\u0095\u0081\u008AÛì®\u0092\u00ADé\u0099°ß¤>!t%`\u007F\u001B\u001F\0!j(\u0008'RX\u000CQ#¨£¾Ç\u008B", "ÐþÇ4\\\u0082"), RegexOptions.Compiled);

        /// <summary>
        /// Does nothing when the file is missing. Both passes run on the in-memory text, and
        /// skipping the write when nothing changed leaves an unchanged file as it was.
        /// </summary>
        public static void TransformLinksInFile(Guid oldId, Guid newId, IdGenerator idGenerator, string filePath, TextFormats.TransformTargetFormat targetFormat)
        {
            if (File.Exists(filePath))
            {
                string originalText = File.ReadAllText(filePath);
                string transformedText = TransformExtractedLinks(originalText, idGenerator, oldId, newId, targetFormat);
                if (targetFormat == TextFormats.TransformTargetFormat.MarkdownText)
                {
                    transformedText = OutputLinks(transformedText, idGenerator);
                }
                if (!originalText.Equals(transformedText))
                {
                    File.WriteAllText(filePath, transformedText);
                }
            }
        }

        public static string OutputLinks(string originalText, IdGenerator idGenerator)
        {
            StringBuilder sb = new StringBuilder();
            MatchCollection mc = parseLinkRegex.Matches(originalText);
            int lastIndex = 0;
            foreach (Match m in mc)
            {
                // len is the stretch of text between the copy position and the start of group 1.
                // Only group 1 is replaced, so the rest of a match is copied as ordinary text in
                // the next slice.
                int len = m.Groups[1].Index - lastIndex;
                sb.Append(originalText.Substring(lastIndex, len));
                // Guid.Parse throws on a group that is not a Guid, and nothing here catches it.
                Guid targetId = Guid.Parse(m.Groups[1].Value);
                Guid id = idGenerator.RetrieveCurrentIdForPermanentId(targetId);
                string targetTextPortion = id.ToString();
                sb.Append(targetTextPortion);
                // The position advances by the length of the written id, not of group 1. It
                // therefore stays aligned with the source only when group 1 is as long as
                // Guid.ToString() output (36 characters).
                lastIndex += len + targetTextPortion.Length;
            }
            // Copies whatever follows the last replaced id; with no matches this is the whole
            // input.
            sb.Append(originalText.Substring(lastIndex, originalText.Length - lastIndex));
            return sb.ToString();
        }

        private static string S(string value, string key)
        {
            // The first four key characters are summed into a char, so key needs at least four
            // characters. Each value char is XORed with (check + i*7) % 255; for example, check
            // 100 gives masks 100, 107 and 114 for i = 0, 1 and 2. Applying it twice with the same
            // key returns the input.
            char check = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] data = value.ToCharArray();
            for (int i = 0; i < data.Length; i++) data[i] = (char)(data[i] ^ ((check + i * 7) % 255));
            return new string(data);
        }

        public static string TransformExtractedLinks(string text, IdGenerator idGenerator, Guid oldId, Guid newId, TextFormats.TransformTargetFormat targetFormat)
        {
            StringBuilder sb = new StringBuilder();
            int lastIndex = 0;
            // Both marks switch together, so a Markdown pass never pairs a plain-text start mark
            // with a Markdown end mark.
            string startMark = targetFormat != TextFormats.TransformTargetFormat.MarkdownText ? startLinkMark : markdownStartLinkMark;
            string endMark = targetFormat != TextFormats.TransformTargetFormat.MarkdownText ? endLinkMark : markdownEndLinkMark;
            while (true)
            {
                int linkStart = text.IndexOf(startMark, lastIndex, StringComparison.InvariantCultureIgnoreCase);
                if (linkStart == -1)
                {
                    sb.Append(text.Substring(lastIndex));
                    break;
                }
                // The start mark itself is copied through unchanged, along with the text before
                // it.
                linkStart += startMark.Length;
                sb.Append(text.Substring(lastIndex, linkStart - lastIndex));
                int linkEnd = text.IndexOf(endMark, linkStart, StringComparison.InvariantCultureIgnoreCase);
                // A start mark with no end mark after it causes the rest of the text to be copied
                // as-is and scanning to stop.
                if (linkEnd == -1)
                {
                    sb.Append(text.Substring(linkStart));
                    break;
                }
                string link = text.Substring(linkStart, linkEnd - linkStart);
                string[] parts = link.Split('/');
                // Split always yields at least one part, so one-part and two-part links both land
                // here. The first part is treated as a permanent id and replaced by the
                // generator's current id.
                if (parts.Length <= 2)
                {
                    try
                    {
                        Guid targetId = IdConverter.ParseId(parts[0]);
                        string currentTargetId = IdConverter.FormatId(idGenerator.RetrieveCurrentIdForPermanentId(targetId));
                        parts[0] = currentTargetId;
                    }
                    catch (Exception)
                    {
                        // When parsing or the lookup fails, the warning is logged and parts[0]
                        // keeps its original text.
                        logger.Warn(TextFormatter.Format(S("", "-\u008B\u0019?>o§añYR\tÍ\u0016Q\u009EÏ"), new object[] { link }), 80);
                    }
                    sb.Append(parts[0]);
                    if (parts.Length == 2)
                    {
                        sb.Append(S("Ï", "") + parts[1]);
                    }
                }
                else if (parts.Length == 4)
                {
                    try
                    {
                        // A four-part link is rewritten only when its second part equals oldId.
                        // The second part then becomes newId, and the third part is mapped like a
                        // one-part link. Because parts[1] is replaced before parts[2] is parsed, a
                        // failure there still leaves newId in place.
                        if (IdConverter.ParseId(parts[1]) == oldId)
                        {
                            parts[1] = IdConverter.FormatId(newId);
                            Guid targetId = IdConverter.ParseId(parts[2]);
                            string currentTargetId = IdConverter.FormatId(idGenerator.RetrieveCurrentIdForPermanentId(targetId));
                            parts[2] = currentTargetId;
                        }
                    }
                    catch (Exception)
                    {
                        logger.Warn(TextFormatter.Format(S("ÅëøôúÂ\u008DÀÔâ¹±¥\u00AD\u0080Ì´¯KM0~pVEW_a')v3\u000B\u001F\u0017\nº§õ¥á\u0083\u0087\u0091Ì×¯¾ô·\u008B\u0087\u009B×\u0089oax;LFD\u0017\\ l>5\u0005\u0001\t\u001F\u0018à", "\u0091Tµçj3\t·\u009AÐ"), new object[] { link }), 101);
                    }
                    sb.Append(parts[0]);
                    for (int i = 1; i < 4; i++)
                    {
                        // The four parts are rejoined with the separator S returns here.
                        sb.Append(S("Î", "AÝèÙ5ê¼\u0017") + parts[i]);
                    }
                }
                else
                {
                    // Links of three parts, or five or more, pass through unchanged.
                    sb.Append(link);
                }
                // Resuming at linkEnd leaves the end mark to be copied as plain text in the next
                // round.
                lastIndex = linkEnd;
            }
            return sb.ToString();
        }

    }
}
