/*
 * Rewrites note and brain ids inside the links of a note, then writes the file back only when the
 * text changed. RemapFileLinks reads the file and passes the text to RemapLinks. RemapLinks finds
 * each link body between a start marker and an end marker chosen by note format, splits the body
 * on slashes and replaces ids through the GuidMapper. Markdown text then gets a second pass in
 * RemapMarkdownIds, which replaces every id the regex finds. Ids that cannot be parsed or mapped
 * in a link are logged and left as they were.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    public static class LinkIdRemapper
    {
        private static readonly ILogger Logger =
            _xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(
                Decode(
                    "òÅÑù°¨¹¹ð¦\u0083\u0081\u009F,G\u007Fc{q^RT''=;<\u0010\u0002\u001D\u0017Ìèéüÿ", 
                    "QÑ@C°\u009AÊ½"
                )
            );

        /// <summary>
        /// A start marker is a decoded prefix joined to a shared constant. RemapLinks picks the
        /// HTML pair or the Markdown pair by note format.
        /// </summary>
        private static readonly string 
            HtmlLinkStart =
                Decode(
                    "",
                    "ð¿oH"
                ) + _x____x_x_xxxx_x_xx__xx.__x___xxxx____xxxxxxxx_;

        private static readonly string
            MarkdownLinkStart =
                Decode(
                    "Î",
                    "¯E+Æ¸M\u0015j´4\u0098" 
                ) + _x____x_x_xxxx_x_xx__xx.__x___xxxx____xxxxxxxx_;

        private static readonly string 
            HtmlLinkEnd =
                Decode(
                    "²",
                    "ÐQß\u008E*\u000FÌäÖvÂn="
                );
        
        private static readonly string 
            MarkdownLinkEnd =
                Decode(
                    "y",
                    "ü\u001F}¶#JÓuÄ{z"
                );
        
        private static readonly string 
            IdPattern =
                Decode(
                    "ñ\u008B\u0085ËÆ¯§^!>=6~\u001C\u001E\u0003 e)\u000B&\\\u0016)TÝ¸¦ª¦ø\u009A\u009C\u0081Þë«\u0089\u00A0Ö\u0094«Ú£9$o(_r\0\u001A\u0007$a5\u0007\u001AY]\u000BTØ¥¼³ü\u008E",
                    ""
                );
        
        /// <summary>
        /// Built once for the type. Group 1 of each match must be text that Guid.Parse accepts,
        /// because RemapMarkdownIds parses it with no catch.
        /// </summary>
        private static readonly Regex 
            IdRegex =
                new(IdPattern,
                    RegexOptions.Compiled);

        public static void RemapFileLinks(
            Guid oldBrainId, Guid newBrainId,
            WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMap,
            string filePath,
            WelreLio.Core.Model.NoteFormat format
        )
        {
            // A missing file is skipped silently, with nothing logged.
            if (File.Exists(filePath) == false) return;

            var originalText = File.ReadAllText(filePath);

            var updatedText = RemapLinks(originalText, idMap,
                oldBrainId, newBrainId, format);

            // Markdown notes get a second pass over the whole text, after link rewriting, for any
            // ids the regex finds.
            if (format == WelreLio.Core.Model.NoteFormat.MarkdownText)
                updatedText = RemapMarkdownIds(updatedText, idMap);

            // Writing only when the text differs leaves unchanged files untouched on disk.
            if (originalText.Equals(updatedText) == false) File.WriteAllText(filePath, updatedText);
        }

        /// <summary>
        /// Rebuilds the text with each group-1 id replaced by its mapped Guid in default ToString
        /// form. Text between the ids is copied as it is.
        /// </summary>
        public static string RemapMarkdownIds(
            string text, WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMap
        )
        {
            var builder = new StringBuilder();

            var matches = IdRegex.Matches(text);

            var position = 0;

            foreach (Match match in matches)
            {
                // Covers everything from the current position up to the id, including any part of
                // the match before group 1. For example, an id at index 2 with position 0 gives
                // length 2.
                var length = match.Groups[1].Index - position;

                builder.Append(text.Substring(position, length));

                var oldId = Guid.Parse(match.Groups[1].Value);

                var newId = idMap._x__x_xxxx_x__x_x__xxxxx(oldId);

                var newIdText = newId.ToString();

                builder.Append(newIdText);

                // Advances by the new id's length. Position lands just past the old id only when
                // the captured text is as long as Guid.ToString output (36 chars). Continuing the
                // example, position becomes 0 + 2 + 36 = 38.
                position = position + length + newIdText.Length;
            }

            // Copies the tail after the last id, or the whole text when nothing matched.
            builder.Append(text.Substring(position));

            return
                builder.ToString();
        }

        private static string Decode(
            string text,
            string key
        )
        {
            var seed = (char)(
                key[0] + key[1] +
                key[2] + key[3]);

            var chars = text.ToCharArray();

            for (var index = 0;
                 index < chars.Length;
                 index++)
                chars[index] =
                    (char)(chars[index] ^ (seed + index * 7) % 255);

            return
                new string(chars);
        }

        /// <summary>
        /// Copies the text to a builder and rewrites each link body found between a start and an
        /// end marker. Markers are matched case-insensitively under the invariant culture.
        /// </summary>
        public static string RemapLinks(
            string text,
            WelreLio._x__xx_xxx___x_xxxxx__xx.GuidMapper idMap, Guid oldBrainId, Guid newBrainId,
            WelreLio.Core.Model.NoteFormat format
        )
        {
            var builder = new StringBuilder();

            var position = 0;

            var linkStartMarker = format != WelreLio.Core.Model.NoteFormat.MarkdownText
                ? HtmlLinkStart
                : MarkdownLinkStart;

            var linkEndMarker = format != WelreLio.Core.Model.NoteFormat.MarkdownText ? HtmlLinkEnd : MarkdownLinkEnd;

            while (true)
            {
                var linkStart = text.IndexOf(linkStartMarker, position,
                    StringComparison.InvariantCultureIgnoreCase);

                if (linkStart == -1)
                {
                    builder.Append(text.Substring(position));

                    break;
                }

                // Stepping past the marker makes the append below copy the marker unchanged, and
                // the link body starts here.
                linkStart = linkStart + linkStartMarker.Length;

                builder.Append(text.Substring(position,
                    linkStart - position));

                var linkEnd = text.IndexOf(linkEndMarker, linkStart, StringComparison.InvariantCultureIgnoreCase);

                // A link with no end marker stops the scan, and the rest is copied verbatim.
                if (linkEnd == -1)
                {
                    builder.Append(text.Substring(linkStart));

                    break;
                }

                var link =
                    text.Substring(linkStart, linkEnd - linkStart);

                // Slash-separated parts decide the case. One or two parts is a note id with an
                // optional tail. Four parts is a path whose second part is a brain id. Any other
                // count is copied as found.
                var parts = link.Split('/');

                if (parts.Length <= 2)
                {
                    try
                    {
                        // If parsing or mapping throws, the failure is logged with the link text
                        // and parts[0] is written back unchanged.
                        var oldId =
                            __xx_xxxxxxxxx_x__x__.__xxxxxxx_xxxx_xx___x(parts[0]);

                        var newIdText =
                            __xx_xxxxxxxxx_x__x__._x__xxx_x__x____x___x_x_(
                                idMap._x__x_xxxx_x__x_x__xxxxx(oldId));

                        parts[0] = newIdText;
                    }
                    catch (Exception)
                    {
                        Logger._x_x__xxx_x_xxx_____xxxx(
                            _x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                                Decode(
                                    "0\u001Cíç÷ý\u0080ÓÁ\u0095Ì¢¸¢½ÿ¡¸½¿#c\u007FkvBH\u0014T$i>8*\0\u001FIZú¸ò¶°\u0084ßÚÐ³ç¢¼²\u0088Ê\u0086\u0091lk.{sW\nS]\u001F+\"02\u0004\0\u0015\u0013",
                                    "(\u009ET[XÛÉí"), new object[] { link }),
                            81);
                    }

                    builder.Append(parts[0]);

                    // The second part is rejoined behind a decoded separator without being
                    // altered.
                    if (parts.Length == 2)
                        builder.Append(
                            Decode(
                                "\u0081",
                                "\u0010\u00A0*Ó=") + parts[1]);
                }
                else if (parts.Length == 4)
                {
                    try
                    {
                        // Ids are remapped only when the link's brain id is the old one. Links
                        // into other brains keep both ids.
                        if (__xx_xxxxxxxxx_x__x__.__xxxxxxx_xxxx_xx___x(parts[1]) 
                            == oldBrainId)
                        {
                            parts[1] =
                                __xx_xxxxxxxxx_x__x__._x__xxx_x__x____x___x_x_(
                                    newBrainId);

                            // By now parts[1] holds the new brain id. If this parse or the mapping
                            // throws, the output carries the new brain id with the old note id.
                            var oldId = __xx_xxxxxxxxx_x__x__.__xxxxxxx_xxxx_xx___x(parts[2]);

                            var newIdText =
                                __xx_xxxxxxxxx_x__x__._x__xxx_x__x____x___x_x_(
                                    idMap._x__x_xxxx_x__x_x__xxxxx(oldId));

                            parts[2] = newIdText;
                        }
                    }
                    catch (Exception)
                    {
                        Logger._x_x__xxx_x_xxx_____xxxx(
                            _x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(
                                Decode(
                                    "CmzvDL\u000FBRd;3+\u0013\u0002N2)ÊÎ±ññÕÄÐÞâ¦¶÷°\u008A\u0098\u0096\u00898)k'c\u0005\u0001\u0013N)!<v1\r\u0005\u0019Y÷îâù¼ÍÅÅ\u0098Ý£í¹´\u0086\u0080\u0096\u009E\u009Bb",
                                    "\tã\u0099~W¿Åô}º"), new object[] { link }),
                            102);
                    }

                    builder.Append(parts[0]);

                    // Parts 1 to 3 are each written behind a decoded separator, rebuilding the
                    // four-part shape.
                    for (var partIndex = 1; partIndex < 4; partIndex++)
                        builder.Append(
                            Decode(
                                "÷",
                                "") + parts[partIndex]);
                }
                else
                {
                    builder.Append(link);
                }

                // Resuming at the end marker, not after it, makes the next append copy that marker
                // together with the text that follows.
                position = linkEnd;
            }

            return
                builder.ToString();
        }
    }
}
