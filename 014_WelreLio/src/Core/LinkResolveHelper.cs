/*
 * Rewrites link references inside stored content so that they point at remapped ids. UpdateLinks
 * reads a file and passes its text through UpdateContentFinal, which finds a prefix/suffix pair
 * chosen by content type and rewrites the id segments between them. For markdown text it also runs
 * UdpateContent, which swaps each id captured by a compiled regular expression for processAs.MapId
 * of it. The file is written back only when the text changed. Markers, separators, the pattern and
 * log texts all come from Setup when the type initializes.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio.SysV2;
using WelreLio.SysV2.Diagnostics;

namespace WelreLio.Core
{
    public static class LinkResolveHelper
    {
        private static readonly ILogger logger = WelreLio.SysV2.Diagnostics.Logger.GetLogger(
            Setup("gR$\n=74\nE1\u0016òâ\u00A0Ûó×ÏåÊÞ¨«»©\u008F\u0088\u0084\u009E\u0091hA{|KJ", "\u008CV#-\u009AE")
        );

        public static void UpdateLinks(
            Guid sourceTypeId,
            Guid documentKey,
            ProcessAs processAs,
            string assetsPath,
            ContentInfo.ContentType contentType)
        {
            // A missing file is passed over without reading, writing or logging.
            if (System.IO.File.Exists(assetsPath))
            {
                string current = System.IO.File.ReadAllText(assetsPath);
                // The marker-based rewrite runs first, and for markdown the regex pass then works
                // on its output, not on the file's original text.
                string updated = UpdateContentFinal(current, processAs, sourceTypeId, documentKey, contentType);
                if (contentType == ContentInfo.ContentType.MarkdownText)
                {
                    updated = UdpateContent(updated, processAs);
                }
                // Writing only on a real change leaves unchanged files untouched on disk.
                if (updated.Equals(current) == false)
                {
                    System.IO.File.WriteAllText(assetsPath, updated);
                }
            }
        }

        /// <summary>
        /// Despite its name, assetsPath holds the content text itself; UpdateLinks passes in the
        /// already rewritten text. Text between matches is copied, and each group-1 capture is
        /// replaced by the mapped id. Group 1 must parse as a Guid, or Guid.Parse throws a
        /// FormatException that is not caught here.
        /// </summary>
        public static string UdpateContent(string assetsPath, ProcessAs processAs)
        {
            StringBuilder sb = new StringBuilder();

            MatchCollection matches = reg_links.Matches(assetsPath);
            int lastIndex = 0;

            foreach (Match match in matches)
            {
                // This is the distance from the end of the last copied text to the start of the
                // id, so the copy below keeps everything in front of the id, including the rest of
                // the previous match.
                int toEndIndex = match.Groups[1].Index - lastIndex;
                sb.Append(assetsPath.Substring(lastIndex, toEndIndex));
                Guid staticId = Guid.Parse(match.Groups[1].Value);
                Guid dynamicId = processAs.MapId(staticId);
                string dynamicResult = dynamicId.ToString();
                sb.Append(dynamicResult);

                // The skip uses the length of the written id. That equals the captured length when
                // group 1 is a 36-character hyphenated id, the form Guid.ToString() produces. For
                // example, with lastIndex 0 and an id at index 10, lastIndex becomes 46.
                lastIndex = lastIndex + toEndIndex + dynamicResult.Length;
            }

            // The remainder after the last id is appended; with no matches, the whole input comes
            // back unchanged.
            sb.Append(assetsPath.Substring(lastIndex));
            return sb.ToString();
        }

        /// <summary>
        /// Walks the text with case-insensitive searches for prepend and then append. Everything
        /// outside the markers is copied verbatim. The text between them is split on '/' and
        /// rewritten according to its segment count. UpdateLinks passes documentKey as
        /// destinationSourceTypeId.
        /// </summary>
        public static string UpdateContentFinal(string value, ProcessAs processAs, Guid sourceTypeId, Guid destinationSourceTypeId, ContentInfo.ContentType contentType)
        {
            StringBuilder sb = new StringBuilder();
            int lastIndex = 0;
            string prepend = contentType != ContentInfo.ContentType.MarkdownText ? linkPrefix : markdownLinkPrefix;
            string append = contentType != ContentInfo.ContentType.MarkdownText ? linkSuffix : markdownLinkSuffix;

            while (true)
            {
                int startIndex = value.IndexOf(prepend, lastIndex, StringComparison.InvariantCultureIgnoreCase);
                if (startIndex == -1)
                {
                    sb.Append(value.Substring(lastIndex));
                    break;
                }

                // Moving past the prefix means the prefix itself is copied unchanged, along with
                // the text before it.
                startIndex = startIndex + prepend.Length;
                sb.Append(value.Substring(lastIndex, startIndex - lastIndex));

                int endIndex = value.IndexOf(append, startIndex, StringComparison.InvariantCultureIgnoreCase);
                // An opening marker with no closing one ends the scan, and the rest of the text is
                // copied as-is.
                if (endIndex == -1)
                {
                    sb.Append(value.Substring(startIndex));
                    break;
                }

                string x = value.Substring(startIndex, endIndex - startIndex);
                string[] parts = x.Split('/');

                // Split always yields at least one element, so parts[0] exists even when the text
                // between markers is empty.
                if (parts.Length <= 2)
                {
                    try
                    {
                        // If parsing or mapping throws, parts[0] has not been assigned yet, so the
                        // log line is written and the original segment is emitted as read.
                        Guid guid = GuidHelper.GetGuidMustBeValueHostId(parts[0]);
                        string encoded = GuidHelper.Encodeguid(processAs.MapId(guid));
                        parts[0] = encoded;
                    }
                    catch (Exception)
                    {
                        logger.AppendLine(LogText.Format(Setup("ÙÇÄØÞ¦é¤¸þ\u0095\u008D\u0081\u0089g)WBWa\u000CZT2!+3}\u000B\rR\u0017ïóëæ¦\u0083Ñ\u0081Å\u009Fëí\u00A0³\u008B\u009AÐ\u009B\u0097hf4lKE\\\u0017P*8s8\u0004H\u0002\u0019\u0019ííûüÄ", "òÂ\u0018Ñ2ÓÞ\u0004\u0088å]LÜ"), new object[] { x }), 80);
                    }

                    sb.Append(parts[0]);

                    if (parts.Length == 2)
                    {
                        // A second segment is kept as read and rejoined behind a separator built
                        // by Setup.
                        sb.Append(Setup("2", "<I\u0081\u0016À¢") + parts[1]);
                    }
                }
                else if (parts.Length == 4)
                {
                    // Segments 2 and 3 change only when segment 1 parses to sourceTypeId.
                    // Otherwise all four are written back as read. If segment 2 fails after
                    // segment 1 is replaced, the output keeps the new segment 1 and the old
                    // segment 2.
                    try
                    {
                        if (GuidHelper.GetGuidMustBeValueHostId(parts[1]) == sourceTypeId)
                        {
                            parts[1] = GuidHelper.Encodeguid(destinationSourceTypeId);
                            Guid guid = GuidHelper.GetGuidMustBeValueHostId(parts[2]);
                            string encoded = GuidHelper.Encodeguid(processAs.MapId(guid));
                            parts[2] = encoded;
                        }
                    }
                    catch (Exception)
                    {
                        logger.AppendLine(LogText.Format(Setup("ª\u0092\u0093nlt7jJ\u000CC[3;*v\u001A1\"6YééýüøÆ\u008AÞÞ\u009F¨¢\u00A0¾\u0091ÓÐ\u008CÎ{-9;VAYD\u001E)%=1A\u001F\u0006\u001A\u0011¤åýí\u0080ÅË\u0095Ñ¬®¸¾¶\u0083\u0089", "Ɔ䰛Ɓἲ⃢"), new object[] { x }), 101);
                    }

                    sb.Append(parts[0]);

                    // Segments 1 to 3 are each rejoined behind a Setup-built separator, so the
                    // rebuilt text keeps four segments.
                    for (int i = 1; i < 4; i++)
                    {
                        sb.Append(Setup("3", "¼\u0002_ý¤ñ¦±") + parts[i]);
                    }
                }
                else
                {
                    // Texts with three, or five or more, segments are copied untouched.
                    sb.Append(x);
                }

                // lastIndex stops at the suffix, not past it, so the suffix is copied as the start
                // of the next stretch of plain text.
                lastIndex = endIndex;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Same XOR decoding as FileExtensions_Files.Setup: the seed is built from the key's first
        /// four characters, and the mask for index i is (seed + 7*i) % 255.
        /// </summary>
        private static string Setup(string value, string key)
        {
            int seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var buffer = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                int mask = (seed + i * 7) % 255;
                buffer.Append((char)(value[i] ^ mask));
            }
            return buffer.ToString();
        }

        /// <summary>
        /// Static initializers run in textual order, so these markers exist before any method runs
        /// and linkPattern is set before reg_links is built from it.
        /// </summary>
        private static readonly string linkPrefix = Setup("ç¦§¹\u0085×Ó", "Xï¥ÙU½uyV") + ConstantsCoreBlobs.LinkRoot;
        private static readonly string markdownLinkPrefix = Setup("a", "Zq") + ConstantsCoreBlobs.LinkRoot;
        private static readonly string linkSuffix = Setup("\u0019", "¥Y=þùT");
        private static readonly string markdownLinkSuffix = Setup("í", "há6D\t\u001E\u0010©5ú");
        private static readonly string linkPattern = Setup("6n*:*!: \n` $ $#&!a\u7fe7lwvaۣݍܑܸܜݥܳܜݴܔݦݴܳܖܘܨܷܞܯܑܚݔܳܖܔܑܱܱܻܴܐܯܱܪܩܚܕܯܩܯܫܰܒܵܜܙܰܠܱܦܨܳܯܴܱܷܱܳܰܮܢܰܭܚܨܱܴܱܳܰܛܘܴܴܷܱܩܰܰܢܴܣܣܗtk574", "\u00136AhÎÄÁ");
        private static readonly Regex reg_links = new Regex(linkPattern, RegexOptions.Compiled);
    }
}
