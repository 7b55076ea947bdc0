/*
 * Converts an HTML fragment into Markdown text through a fixed pipeline. The entry method first
 * edits the HtmlAgilityPack DOM and picks which HTML to keep. It then rewrites that HTML with
 * string and regex passes and converts it with a ReverseMarkdown Converter that has custom per-tag
 * converters registered. After that it post-processes the Markdown with more regex passes and a
 * line-by-line pass through ConvertLine, which calls the entry method again for table cells that
 * look like HTML. All tokens, literals and compiled regexes are static readonly values built once,
 * at type initialization, through DecodeString.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using Ixlerio._x_xx__xxxx_x__x__x___;
using WelreLio._x_x__xx__x_x__xxx_xx_x;
using HtmlAgilityPack;
using ReverseMarkdown;
using ReverseMarkdown.Converters;

namespace Ixlerio._xxx_xx___xxxxxxx_xx_x_
{
    public static class _xxx_xxx_xxxxx_xxxx_xx_
    {
        public static string ____xxxx__xx_x___x__xx__(string html, 
            bool useToken, bool keepIndentation, bool converterOption)
        {
            // Everything from the first NUL character onward is cut off before parsing, so the
            // parser never sees text after an embedded terminator.
            if (html.IndexOf('\0') != -1)
            {
                html = html.Remove(html.IndexOf('\0'));
            }
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(html);
            // This is checked on the untouched document, before any of the edits below. Its result
            // is only used at the very end to choose one last replacement.
            bool hasMarker = HasMarkerContent(document);
            // Each DOM pass reports whether it changed anything. The flags are OR-ed so that the
            // document is serialized again only when the DOM differs from the input string.
            bool modified = PrefixParagraphs(document);
            modified |= RemoveMarkedElements(document);
            modified |= RemoveSelectedNodes(document);
            modified |= RemoveElementAttribute(document);
            // If the selected content node exists, its inner HTML wins and already carries the DOM
            // edits. Otherwise the document is saved back to a string only when an edit happened;
            // if not, the original string is kept as-is.
            string contentHtml = GetContentHtml(document);
            if (contentHtml != null)
            {
                html = contentHtml;
            }
            else if (modified)
            {
                html = ___xx___xxxxx_____xx___x(document);
            }
            html = RemoveUnwantedMarkup(html);
            html = WrapMatches(html);
            // With useToken, a literal is swapped for OptionToken before conversion so that it
            // survives the converter. It is resolved again after conversion.
            if (useToken)
            {
                html = html.Replace(DecodeString("", "\u00071\u0006¬\u00A0°O~}c:²\u0099"), OptionToken);
                html = html.Replace(DecodeString("W]\t¾\u008D²å¢", "\u00837ÔÛð[§ìc!©T"), DecodeString("¯øÓ\u0096¥", "\u0099ëu\u0098¾"));
            }
            html = ReplaceMarkers(html);
            html = ReplaceWithConstant(html);
            if (keepIndentation)
            {
                html = AppendIndentation(html);
            }
            // These plain replacements run on HTML, before conversion. Several of them wrap or
            // precede BreakToken, so the break marker passes through the converter as text and is
            // later handled by CollapseBreakRuns.
            html = html.Replace(DecodeString("Æ`{.\u001D\"P@\r", "mU\n.N\u0083TsÊ@o¯H"), DecodeString("\u0098¥ÕË\u0090", "Féðq\u001F4"));
            html = html.Replace(DecodeString("î»\u0092ÙäÉ\u0093h5", "ÀæKßÍ#\u0082#x"), DecodeString("\u000F0|v\u001F", "÷`ñº¾p"));
            html = html.Replace(DecodeString("Å.}c(\u0017", ""),
                DecodeString("A«þþ§", "") + BreakToken + DecodeString("§", "ªR\u0017\u0099òXÌç7"));
            html = html.Replace(DecodeString("A«äþ§ª", "Ü\u0011IF"),
                DecodeString("âÊ\u0083\u009FÄ", "&ô5\u008EXßÉkâ¿$ÄÜ\u0003") + BreakToken + DecodeString("/", "þF$»ü6\u001Fi"));
            html = html.Replace(DecodeString("H\u000Fãëüò\u00A0", "âU\u0019#Yüësà"),
                BreakToken + DecodeString("\u0017FX\"++k", "\u0004¨d\u001A©"));
            html = html.Replace(DecodeString("\t\u00137+34:X", "J\u0099\u0092¾¨=%f5¾rN"),
                DecodeString("", "BÃâß\u0085^I\u0084") + BreakToken);
            html = html.Replace(DecodeString("", "º¶\u008C*óo"), DecodeString("", "ùbvdöq²I&óP\u0007¡MÚ"));
            // Sections between a start and an end delimiter are dropped only after all the
            // replacements above, so any delimiters those replacements produce are removed too.
            html = RemoveDelimitedSections(html);
            // UnknownTags Bypass keeps the text of tags that have no converter. GithubFlavored,
            // RemoveComments and SmartHrefHandling are fixed here, so every call, recursive ones
            // included, uses the same settings.
            Config config = new Config
            {
                UnknownTags = Config.UnknownTagsOption.Bypass,
                GithubFlavored = true,
                RemoveComments = true,
                SmartHrefHandling = true
            };
            Converter converter = new Converter(config);
            // Custom converters replace ReverseMarkdown's built-in handling for the registered tag
            // names. Each one receives this converter so that it can convert its child nodes with
            // the same registrations.
            converter.Register(DecodeString("ßÓ´¾¦", ""), new __xxx_xx__xxx___xx_xx_x_(converter));
            converter.Register(DecodeString("H7+", "Ãu¥\\ï5ú$"), new _x__x___xxxxx_x_x__x(converter));
            converter.Register(DecodeString("oVZ", "U\u009Cs¶´Ídòi"), new __x__x_x__x_x_____x_xx__(converter));
            converter.Register(DecodeString("¢", ""), new __xx__x__x_x_xxx_x__x_xx(converter));
            // keepIndentation chooses which of two converter classes handles one tag, and both get
            // converterOption. The same flag also decides whether AppendIndentation ran earlier.
            if (keepIndentation)
            {
                converter.Register(DecodeString("\u000Fóëÿ", ""), new _xx_xxxx_x__xxxxxxx__x_x(converter, converterOption));
            }
            else
            {
                converter.Register(DecodeString("", "ºoiÇmK½Õ"), new _xx_x_x_xxx_____xxxx____(converter, converterOption));
            }
            converter.Register(DecodeString("üñÄ", "a,Ù. \u000B1¯g®Çy\u0095´(V"), new _x_xx_xxx__x_xxx__x__xxx(converter));
            converter.Register(DecodeString("«¯¢¶³\u0080", "õ¼2Ý«Æúdßð/ü<\u0089\u0001Ü\u0018\u000B"), new ___x_xx__xx_x______xxx__(converter));
            // This converter is given a separate, new Converter built from the same config. It
            // therefore converts its children without any of the custom registrations made above.
            converter.Register(DecodeString("", ""), new _x_x_xx_x_xx__x_____(new Converter(config)));
            string markdown = converter.Convert(html);
            if (useToken)
            {
                // The combined form, a prefix plus OptionToken, is removed first. Replacing bare
                // OptionToken first would consume the token inside that combined form.
                markdown = markdown.Replace(DecodeString("\u009BÌÇ\u0082", "Ò:Ü½¹") + OptionToken, "");
                markdown = markdown.Replace(OptionToken, DecodeString(">", ""));
            }
            markdown = markdown.Replace(
                DecodeString("", "wòuÞ"),
                DecodeString("ÜÆÃØ¾vj{wnHZPO\u0001+\"=rKS", ""));
            markdown = markdown.Replace(DecodeString("\u000Ch`\u001E\u0014x", "2\u0002\u0001÷H"), DecodeString("Ò¡_!", "DIº«\u00AD¹\\¯ð"));
            // Entities left by the converter are decoded only after the replacements above, so
            // those replacements see the encoded text.
            markdown = WebUtility.HtmlDecode(markdown);
            markdown = markdown.Replace(DecodeString("|x", "¦Yâ=X«¸§\u0002}"), DecodeString("¤", "\u0097¨\u0014§#Û©b·\\¨±ÅT0RM"));
            markdown = markdown.Replace(DecodeString(". ", "®H&\u0006\u00A0áÍ"), DecodeString("å", "¬z\u00953W¨\u000Ca^"));
            markdown = ReplaceSeparators(markdown);
            // RewriteBlocks swaps two characters inside matched blocks for the two public token
            // fields. The first token is turned back right after JoinFirstMarkerPairs, and the
            // second right after JoinSecondMarkerPairs, so those characters are not present as
            // themselves while each join pass runs.
            markdown = RewriteBlocks(markdown);
            markdown = JoinFirstMarkerPairs(markdown);
            markdown = markdown.Replace(__x___x_x_x_x_x_xxxxxx__, DecodeString("f", "\u0007¡ÙÈ®HörÁ\u009B}"));
            markdown = JoinSecondMarkerPairs(markdown);
            markdown = markdown.Replace(_xx_xxx_xx_xx__x_xxxx__x, DecodeString("¯", ""));
            markdown = CollapseBreakRuns(markdown);
            markdown = RebuildGroups(markdown);
            markdown = RewritePairs(markdown);
            markdown = RemoveLeftovers(markdown);
            // BalanceLineMarkers runs just before the text is split into lines, so each line is
            // balanced on its own.
            markdown = BalanceLineMarkers(markdown);
            // The split is on '\n' only, so any '\r' stays at the end of its line.
            List<string> lines = markdown.Split('\n').ToList();
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i];
                // A line that starts with one marker but does not end with the closing one is
                // joined with the lines that follow, up to and including the first line that ends
                // with the closing marker. The search stops without joining if a line starting
                // with another marker comes first.
                if (line.StartsWith(DecodeString("?", "\u008D.\u000Eyª9eä²")) && !line.EndsWith(DecodeString("«", "\u009B\u0095¹ì#½a!Ó\u000C")))
                {
                    for (int j = i + 1; j < lines.Count; j++)
                    {
                        string followingLine = lines[j];
                        if (followingLine.StartsWith(DecodeString("I", "\u0086Ò\nÑUo\u00AD\u000BôfÌ")))
                        {
                            break;
                        }
                        if (followingLine.EndsWith(DecodeString("Ê", "è¿n\u009Fs¢î\u0006«Ì")))
                        {
                            // Lines are concatenated with no separator. Example: "a", "b", "c",
                            // where "c" ends with the closer, become the single line "abc".
                            // RemoveRange(i + 1, 2) then drops the two lines that were absorbed,
                            // and the loop goes on from i + 1 without checking the joined line
                            // again.
                            StringBuilder joined = new StringBuilder();
                            joined.Append(line);
                            for (int k = i + 1; k <= j; k++)
                            {
                                joined.Append(lines[k]);
                            }
                            lines[i] = joined.ToString();
                            lines.RemoveRange(i + 1, j - i);
                            break;
                        }
                    }
                }
            }
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i];
                // Only an empty first line is skipped. Empty lines elsewhere are kept and still go
                // through ConvertLine.
                if ((i == 0) && (line.Length == 0)) continue;
                // The neighbours are read from the unconverted list. ConvertLine uses them only to
                // decide whether a table row stands alone.
                string previousLine = i > 0 ? lines[i - 1] : "";
                string nextLine = i < lines.Count - 1 ? lines[i + 1] : "";
                line = ConvertLine(line, previousLine, nextLine, useToken, keepIndentation, converterOption);
                builder.Append(line);
                builder.Append(DecodeString("È", "\u0094ÊÂ\u00A0Û"));
            }
            int trailingNewLines = 0;
            // Trailing '\n' characters left by the per-line separator are counted back from the
            // end. The loop stops at index 1, so the character at index 0 is never counted.
            for (int i = builder.Length - 1; i > 0; i--)
            {
                if (builder[i] != '\n')
                {
                    break;
                }
                trailingNewLines++;
            }
            if (trailingNewLines > 0)
            {
                builder.Remove(builder.Length - trailingNewLines, trailingNewLines);
            }
            string result = builder.ToString();
            // Both public markers are moved onto a line of their own and replaced. This runs after
            // the trailing-newline trim, so a marker at the very end is still handled.
            result = PlaceMarkerOnNewLine(result, __xx___xxxx_x_x__x_xx__x, DecodeString("\u008A", "ï\u00A0w\u0099ô"));
            result = PlaceMarkerOnNewLine(result, __xxx__x__x_x___xx__, DecodeString("ô", "hÚ^8à\u0019("));
            result = TrimMatchTails(result);
            result = result.Replace(DecodeString("ò\n\r#81)", "\u0097ã(U\u001Eø"), DecodeString("", ""));
            // The final replacement needs both the marker found in the original document and an
            // external static flag.
            if (hasMarker && __xxx____xx__xx_xx__x___._xx____x_x___xx___xxx_x_)
            {
                result = result.Replace(DecodeString("\u0012\u0015", "2Ó0ásA\u009A"), DecodeString("\u009B", "üòâ¾6æ¸N6ð>¢l"));
            }
            return result;
        }
        /// <summary>
        /// The compiled regex deletes every match in a single pass, case-insensitively, with ^ and
        /// $ matching at each line.
        /// </summary>
        private static string RemoveUnwantedMarkup(string html)
        {
            return UnwantedMarkupRegex.Replace(html, "");
        }
        /// <summary>
        /// Saves the document as UTF-8 into memory. It rewinds the stream, because Save leaves the
        /// position at the end and ReadToEnd would otherwise return an empty string, then reads the
        /// text back with the same encoding.
        /// </summary>
        public static string ___xx___xxxxx_____xx___x(HtmlDocument document)
        {
            // 将HtmlDocument转换为HTML字符串
            using (MemoryStream stream = new MemoryStream())
            {
                document.Save(stream, Encoding.UTF8);
                stream.Seek(0, SeekOrigin.Begin);
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
        /// <summary>
        /// For each '\n' line where a regex matches an odd number of times, it removes one leading
        /// character when the line starts with a single marker but not a doubled one. The same is
        /// done at the end, so a lone unpaired marker at either edge is dropped. Lines with an even
        /// count are left alone. The lines are then joined with a decoded separator.
        /// </summary>
        private static string BalanceLineMarkers(string text)
        {
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                if (Regex.Matches(line, DecodeString("þ", "ôúæÇ")).Count % 2 != 0)
                {
                    if (line.StartsWith(DecodeString("\u0094", "_ûä´24b\\R®\u009Cø"))
                        && !line.StartsWith(DecodeString("ÄË", "")))
                    {
                        line = line.Substring(1);
                    }
                    if (line.EndsWith(DecodeString("ú", "±áW¯ç\rfcÚ"))
                        && !line.EndsWith(DecodeString("\u001Cã", "")))
                    {
                        line = line.Substring(0, line.Length - 1);
                    }
                }
                lines[i] = line;
            }
            return string.Join(DecodeString("'", ""), lines);
        }
        /// <summary>
        /// Each match loses the three characters just before its last two. Example: an 8-character
        /// match "abcdefgh" becomes "abc" + "gh", which is "abcgh".
        /// </summary>
        private static string TrimMatchTails(string text)
        {
            return TailRegex.Replace(text, match =>
            {
                string value = match.Value;
                return value.Remove(value.Length - 5) + value.Substring(value.Length - 2);
            });
        }
        /// <summary>
        /// Rewrites one Markdown line. Leading spaces, list or quote style markers and heading
        /// indentation are collected into a separate prefix, which is put in front of the rest of
        /// the line at the end. Table rows are rebuilt cell by cell, calling this method, or the
        /// entry method for HTML cells, on each cell.
        /// </summary>
        private static string ConvertLine(string line, string previousLine, string nextLine, bool useToken, bool keepIndentation, bool converterOption)
        {
            StringBuilder prefix = new StringBuilder();
            if (line == DecodeString("IJ[XU", ""))
            {
                line = DecodeString("UR«", "");
            }
            if (line.StartsWith(DecodeString("", ""), StringComparison.OrdinalIgnoreCase) && line.Length > 3)
            {
                line = DecodeString("\u0013\u001Aá", "¡\u000B\u008B;æ\u000Bz") + line.Substring(3).Replace(DecodeString("x", "¡û\u0087òç\"\u009EAíÐ×û"), "");
            }
            int index, tableValue;
            // Non-table lines get pattern replacement, marker cleanup and indentation handling.
            // Table rows skip all of these so that their cell text and pipes stay intact.
            if (!__xxx___xxx_xx___xx_x__.__xxxx____x___xxxxx(line, out tableValue))
            {
                line = ReplaceKnownPattern(line);
                // Each four-character marker found is cut out. A decoded replacement is put in its
                // place only when both the character before and the character after it fail the
                // external character test; at the start or end of the line the marker is simply
                // removed.
                for (index = line.IndexOf(DecodeString("ß\u0088\u0083Æ", "\u008A\u001AÓkUK"), StringComparison.OrdinalIgnoreCase); index != -1; index = line.IndexOf(DecodeString("±öé\u009C", "£7ò¿J\u007F\u001Eþ"), StringComparison.OrdinalIgnoreCase))
                {
                    int before = index - 1;
                    int after = index + 4;
                    bool atStart = false;
                    bool atEnd = false;
                    if ((before < 0) || WelreLio._x_x__xx__x_x__xxx_xx_x._xxxx_xx____x___x___x_x_.____x__xx__x_______xx__x(line[before]))
                    {
                        atStart = true;
                    }
                    if ((after >= line.Length) || WelreLio._x_x__xx__x_x__xxx_xx_x._xxxx_xx____x___x___x_x_.____x__xx__x_______xx__x(line[after]))
                    {
                        atEnd = true;
                    }
                    bool inside = !atStart && !atEnd;
                    line = line.Substring(0, index) + (inside ? DecodeString(":", "/æ¬W\u001F") : "") + line.Substring(index + 4);
                }
                // Every four leading spaces become one tab. A remainder of two or three spaces is
                // kept as spaces, and a single leftover space is dropped. Example: 10 spaces give
                // two tabs plus two spaces; 5 spaces give one tab only.
                int position = 0;
                int spaceCount = 0;
                for (; position < line.Length; position++)
                {
                    if (line[position] != ' ')
                    {
                        break;
                    }
                    spaceCount++;
                    if (spaceCount == 4)
                    {
                        prefix.Append('\t');
                        spaceCount = 0;
                    }
                }
                if (spaceCount > 1)
                {
                    for (; spaceCount > 0; spaceCount--)
                    {
                        prefix.Append(' ');
                    }
                }
                line = line.Substring(position);
            }
            if (line.StartsWith(DecodeString("§±", "?\u0088Hzì"), StringComparison.OrdinalIgnoreCase))
            {
                int depth = 0;
                int offset = 0;
                // After the 2-character lead, the method counts further 2-character units that
                // equal a fixed pair, and each one adds one prefix string. The scan stops at the
                // first unit that differs or near the end of the line.
                for (int step = 2; offset + step + 2 < line.Length; step += 2)
                {
                    if (line.Substring(offset + step, 2) == DecodeString("GQ", "ðwS®V¡\u0002"))
                    {
                        depth++;
                        prefix.Append(DecodeString("\u00A0", ""));
                    }
                    else
                    {
                        break;
                    }
                }
                // The offset skips the lead and every counted unit. Example: depth 2 gives offset
                // 2 + 4 = 6.
                offset += 2 + depth * 2;
                string rest = line.Substring(offset);
                // The paragraph prefixes added by PrefixParagraphs are taken off here and turned
                // into one of two short prefix strings. Lines with neither prefix get a third one.
                if (rest.StartsWith(PrimaryParagraphPrefix))
                {
                    offset += PrimaryParagraphPrefix.Length;
                    prefix.Append(DecodeString("co", "M;¡\u001EH"));
                }
                else if (rest.StartsWith(SecondaryParagraphPrefix))
                {
                    offset += SecondaryParagraphPrefix.Length;
                    prefix.Append(DecodeString("W¡", ""));
                }
                else
                {
                    prefix.Append(DecodeString("Ð\"", "\u000Cy UðKå"));
                }
                line = line.Substring(offset);
            }
            if (line.StartsWith(DecodeString("\u0008WI/&jx", "\u0010\u0004ÕDvÕ`:"), StringComparison.OrdinalIgnoreCase))
            {
                prefix.Append(DecodeString("¬\u00AD", "ú\u0005p\u0016"));
                line = line.Substring(7);
            }
            if (line.StartsWith(DecodeString("jÄ", ""), StringComparison.OrdinalIgnoreCase))
            {
                prefix.Append(DecodeString("\u009B\u0098", "\u008DäwÇ"));
                line = line.Substring(2);
            }
            // A positive heading level leads to an external parse of the text after the hashes and
            // one separator. When that parse reports an indent, the heading is rebuilt as the
            // indent unit repeated that many times, then the hashes and the title.
            int headingLevel = __xxx___xxx_xx___xx_x__._____xx__xxx_xxx_xxx_xx(line);
            if (headingLevel > 0)
            {
                int indent = __xxx___xxx_xx___xx_x__.___xx_xxxxxxx_x___x_x_x(line.Substring(headingLevel + 1), out string title);
                if (indent > 0)
                {
                    StringBuilder heading = new StringBuilder();
                    for (int i = 0; i < indent; i++)
                    {
                        heading.Append(DecodeString("¬¹", "Ã³>Üh\u00A0EñPV"));
                    }
                    heading.Append(new string('#', headingLevel) + DecodeString("G", ""));
                    heading.Append(title);
                    line = heading.ToString();
                }
            }
            // A row is treated as standing alone only when neither neighbour is a table row. Only
            // such a row gets an extra prefix. Recursive cell calls pass null neighbours.
            if (__xxx___xxx_xx___xx_x__.__xxxx____x___xxxxx(line, out tableValue))
            {
                if (!__xxx___xxx_xx___xx_x__.__xxxx____x___xxxxx(nextLine, out tableValue))
                {
                    if (!__xxx___xxx_xx___xx_x__.__xxxx____x___xxxxx(previousLine, out tableValue))
                    {
                        prefix.Append(DecodeString("¿¶Û", ""));
                    }
                }
                // Splitting on '|' gives an empty leading and trailing piece for a row such as
                // "|a|b|". The first piece is replaced by a fixed opener, and the last piece is
                // never visited.
                string[] cells = line.Split('|');
                StringBuilder row = new StringBuilder();
                for (int i = 0; i < cells.Length - 1; i++)
                {
                    if (i == 0)
                    {
                        row.Append(DecodeString("V", "\u0016oYKÛ"));
                        continue;
                    }
                    string cell = cells[i].Trim();
                    // Cells that look like HTML run through the whole entry method again, with the
                    // same flags. Plain cells are split on a separator, and each part is converted
                    // as its own line and joined with the external break string.
                    if (LooksLikeHtml(cell))
                    {
                        cell = ____xxxx__xx_x___x__xx__(cell, useToken,
                            keepIndentation, converterOption).Replace(DecodeString("\u0012", ""),
                            __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_);
                    }
                    else
                    {
                        string[] parts = cell.Split(new string[] { DecodeString("1vi\u001C", "uÚöÅ\u0011:c\u001Fì4Ï") }, StringSplitOptions.None);
                        for (int j = 0; j < parts.Length; j++)
                        {
                            parts[j] = ConvertLine(parts[j], null, null, useToken, keepIndentation, converterOption);
                        }
                        cell = string.Join(__xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_, parts);
                    }
                    cell = TrimCellBreaks(cell);
                    // Doubled break strings collapse in one non-overlapping pass only. Example:
                    // four in a row become two, not one.
                    cell = cell.Replace(__xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_ + __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_, __xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_);
                    row.Append(cell);
                    row.Append(DecodeString("§", ",%ü\u008D(p\u0099"));
                }
                line = row.ToString();
            }
            return prefix.ToString() + line;
        }
        /// <summary>
        /// Repeatedly removes four characters from the front while the cell starts with either
        /// break form, and then does the same at the end.
        /// </summary>
        private static string TrimCellBreaks(string cell)
        {
            for (; cell.StartsWith(DecodeString("\u0019NA\u0004", "")) || cell.StartsWith(__xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_); cell = cell.Substring(4)) { }
            for (; cell.EndsWith(DecodeString("Î\u009Bs6", "\u007FÙKN&#¼è")) || cell.EndsWith(__xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_); cell = cell.Remove(cell.Length - 4)) { }
            return cell;
        }
        /// <summary>
        /// Copies the text between delimited sections. Each section is skipped from its start
        /// delimiter up to three characters past where the end delimiter begins. The end is
        /// searched from the start delimiter's own index. An unclosed start delimiter stops the
        /// scan, and the rest of the text is kept whole.
        /// </summary>
        private static string RemoveDelimitedSections(string html)
        {
            StringBuilder builder = new StringBuilder();
            int position = 0;
            while (true)
            {
                int start = html.IndexOf(DecodeString("", "r@Ó\u009Dü"), position);
                if (start == -1)
                {
                    break;
                }
                int end = html.IndexOf(DecodeString("¥¢¨", "¹¹ÃQ;Øâ\u009Aº"), start);
                if (end == -1)
                {
                    break;
                }
                builder.Append(html.Substring(position, start - position));
                position = end + 3;
            }
            builder.Append(html.Substring(position));
            return builder.ToString();
        }
        /// <summary>
        /// After lower-casing and removing one substring, the text counts as HTML if it both starts
        /// and ends with the given characters, or otherwise if it contains any one of four
        /// substrings.
        /// </summary>
        private static bool LooksLikeHtml(string text)
        {
            text = text.ToLowerInvariant().Replace(DecodeString("i>\u0011T", "MýP¹Ë[½«4"), "");
            if (!text.StartsWith(DecodeString("\u0005", "")) || !text.EndsWith(DecodeString("\u0098", "\u0083J\u0097AäÝ×3")))
            {
                if (!text.Contains(DecodeString("\u0012@P}", "¶&Ä\u008C9")) && !text.Contains(DecodeString("]\u0004\u0006H", "h¼\u0089²6ÊÆ\u0096")) && !text.Contains(DecodeString("k.[", "Lüx\u0095\u001C.*¨ú")) && !text.Contains(DecodeString("\u0005o4>42]", "#\u0084ÈÈóM\u000BØé\u0016#")))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Parses three named numeric groups from the trimmed value and writes each as lower-case
        /// hex, padded to two digits, between a prefix and a suffix. Example: 255, 0, 16 gives
        /// "ff", "00" and "10". If the regex does not match, fallback plus a suffix is returned.
        /// </summary>
        public static string _xx___x__x__xx___x__xx_x(string value, string fallback)
        {
            Regex colorRegex = new Regex(DecodeString("Û×Õâ¶ó\u008Fò½\u009BÐÞÂ9^-A\u0011\u0005\u0016kFuga$I;\u001DJPßù®°\u00A0\u009Aê\u008Aàòäé\u008A¥ÔÀÀ\u0087+Uc(2y_\u000C\u0012~t\rh\u0006TFK$û¶¢¦á\u008AöÂ\u0087ãï",
                "ç¬¯e\u009F4"));
            Match match = colorRegex.Match(value.Trim());
            if (!match.Success)
            {
                return fallback + DecodeString("ä", "\u000CþÌ\u0008´ù\u0098Ï¨\u000B_");
            }
            int red = Int32.Parse(match.Groups[DecodeString("%", ".qâô¡|¬\u0019\u009F")].Value);
            int green = Int32.Parse(match.Groups[DecodeString("\u0008", "ÛÚp(Óí3;\\²")].Value);
            int blue = Int32.Parse(match.Groups[DecodeString("P", "êËX\u0003`{;Ò")].Value);
            return DecodeString("\u0008", "\t\t\u0092\u0086Ü\u001BØ\u000C,")
                + Convert.ToString(red, 16).PadLeft(2, '0')
                + Convert.ToString(green, 16).PadLeft(2, '0')
                + Convert.ToString(blue, 16).PadLeft(2, '0')
                + DecodeString("G", "\u001A :\u0008¹ª¬s");
        }
        /// <summary>
        /// True only when the selected node exists and its inner HTML contains the searched text.
        /// </summary>
        private static bool HasMarkerContent(HtmlDocument document)
        {
            HtmlNode node = document.DocumentNode.SelectSingleNode(DecodeString("\u0011j$6;\u0005", "üváè\u000EA\\\u0086"));
            return node != null && node.InnerHtml.Contains(DecodeString("", "´\u0097Ì<Ý.\u0012Ã\"8"));
        }
        /// <summary>
        /// Inside each matching container element, every matching descendant whose inner HTML does
        /// not already start with either paragraph prefix gets one added. The primary prefix is
        /// used when the element's attribute or one of its children's classes matches, and the
        /// secondary prefix otherwise. Already-prefixed elements are skipped, so a second run
        /// changes nothing and returns false.
        /// </summary>
        private static bool PrefixParagraphs(HtmlDocument document)
        {
            int modifiedCount = 0;
            foreach (var divNode in document.DocumentNode.Descendants().Where(node => node.NodeType == HtmlNodeType.Element).Where(node => node.Name == DecodeString("/\r", "\u008B\u0091à\\È¿") && node.GetAttributeValue(string.Empty, string.Empty) == DecodeString("ãïëö÷ÏÃÂÌ", "çÏ9\u008Fº\u000C")))
            {
                foreach (var pNode in divNode.Descendants().Where(node => node.NodeType == HtmlNodeType.Element).Where(node => node.Name == DecodeString("\u0011í", "lÓÑk+")))
                {
                    if (!pNode.InnerHtml.StartsWith(PrimaryParagraphPrefix))
                    {
                        if (!pNode.InnerHtml.StartsWith(SecondaryParagraphPrefix))
                        {
                            bool hasMatchingAttribute = pNode.GetAttributeValue(string.Empty, string.Empty) == DecodeString("", "\u009Eê\u0008TxÇBî");
                            bool hasMatchingChild = pNode.ChildNodes.Any(child => child.HasClass(DecodeString("_-'5", "ëV÷\u0001åSL")));
                            pNode.InnerHtml = (hasMatchingAttribute || hasMatchingChild ? PrimaryParagraphPrefix : SecondaryParagraphPrefix) + pNode.InnerHtml;
                            modifiedCount++;
                        }
                    }
                }
            }
            return modifiedCount > 0;
        }
        /// <summary>
        /// HtmlAgilityPack's SelectNodes returns null, not an empty collection, when nothing
        /// matches, so the null check decides the return value.
        /// </summary>
        private static bool RemoveSelectedNodes(HtmlDocument document)
        {
            HtmlNodeCollection nodes = document.DocumentNode.SelectNodes(DecodeString("jc05\u000C\u0005\n\u0018\t¬¢", "^í\u0080x\u0012<*Èµ"));
            if (nodes != null)
            {
                foreach (var node in nodes)
                {
                    node.ParentNode.RemoveChild(node);
                }
                return true;
            }
            return false;
        }
        private static bool RemoveMarkedElements(HtmlDocument document)
        {
            // The matches are copied into a list before any removal, so detaching nodes does not
            // change a Descendants enumeration that is still in progress.
            var elements = document.DocumentNode
                .Descendants()
                .Where(node => node.NodeType == HtmlNodeType.Element && node.Name == DecodeString("\u0087\u008Bbd", "2àpq÷ÚÐO+\u0088X£¤èM"))
                .ToList();
            if (elements != null)
            {
                foreach (var element in elements)
                {
                    if (element.GetAttributeValue(DecodeString("06\0\u001B\u001C", "\u0001Ü\u000Ci\u000C\u0017%q"), string.Empty) == DecodeString("\u0013ò¡öþÈÜÜÓÞ°¢½·", ""))
                    {
                        element.ParentNode.RemoveChild(element);
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Removes the attribute from each element of the chosen name that has the checked
        /// attribute. It returns true if at least one element was touched.
        /// </summary>
        private static bool RemoveElementAttribute(HtmlDocument document)
        {
            int modifiedCount = 0;
            foreach (var element in document.DocumentNode.Descendants().Where(node => node.NodeType == HtmlNodeType.Element).Where(node => node.Name == DecodeString("x", "wX\u0015#Á´[¿t") && node.GetAttributeValue(DecodeString("", "Ìz±ð_"), null) != null))
            {
                element.Attributes.Remove(DecodeString("\t\u001D\u0019\u000Cõ", "\u0014Ýzýæ©éÏ<s"));
                modifiedCount++;
            }
            return modifiedCount > 0;
        }
        /// <summary>
        /// Returns null when the node is absent, which tells the caller to fall back to the whole
        /// document.
        /// </summary>
        private static string GetContentHtml(HtmlDocument document)
        {
            HtmlNode contentNode = document.DocumentNode.SelectSingleNode(DecodeString("«¤ðöÄÞ", "É«Ü2\u0099"));
            if (contentNode != null)
            {
                return contentNode.InnerHtml;
            }
            return null;
        }
        /// <summary>
        /// The external test guards the replacement, and text that fails the test is returned
        /// unchanged.
        /// </summary>
        private static string ReplaceKnownPattern(string text)
        {
            if (___xx_xx___xx_xx__x_xxx._xxxxxx_x_xxxx_xx_xx__(KnownRegex, text))
            {
                return KnownRegex.Replace(text, DecodeString("\u0002", "í§}\u000F¥\u0094ðÙ="));
            }
            return text;
        }
        /// <summary>
        /// Each match loses its first and last characters, and the middle part is wrapped in two
        /// decoded strings.
        /// </summary>
        private static string WrapMatches(string html)
        {
            return WrapRegex.Replace(html, match => DecodeString("Xéø¨", "süÔ9\u009CL¹U1") + match.Value.Substring(1, match.Value.Length - 2) + DecodeString("ú\u0084\u009EÊ", "í\u009Bßsøç\u008E®6TÕX"));
        }
        /// <summary>
        /// A run that is exactly two characters longer than BreakToken becomes a single decoded
        /// string. Every other run matched by the regex is deleted.
        /// </summary>
        private static string CollapseBreakRuns(string text)
        {
            return BreakRunRegex.Replace(text, match => (match.Value.Length - BreakToken.Length == 2) ? DecodeString("ÿ", "á\u0012Z§SÜ´Á·2") : "");
        }
        /// <summary>
        /// Group 1 is kept. In group 2, two characters are swapped for the public token fields
        /// before the block is put back together between decoded delimiters.
        /// </summary>
        private static string RewriteBlocks(string text)
        {
            return BlockRegex.Replace(text, match =>
            {
                string content = match.Groups[2].Value;
                content = content.Replace(DecodeString("é", "Ùpá\u0098\u000FÉªÙ"), __x___x_x_x_x_x_xxxxxx__);
                content = content.Replace(DecodeString("}", "\t;¬1"), _xx_xxx_xx_xx__x_xxxx__x);
                return DecodeString("E", "u\u0080ÔS«\u0091¤F") + $"{match.Groups[1]}" + DecodeString("\0L", "") + content + DecodeString("W", "");
            });
        }
        private static string ReplaceSeparators(string text)
        {
            return SeparatorRegex.Replace(text, match => DecodeString("", "Jù\u008EÌe\u009B¢¼aù"));
        }
        /// <summary>
        /// The regex has two alternatives. When group 2 matched, groups 1 and 3 are joined around a
        /// fixed pair. Otherwise groups 4 and 6 are joined around a second pair.
        /// </summary>
        private static string JoinFirstMarkerPairs(string text)
        {
            return FirstPairRegex.Replace(text, match => match.Groups[2].Length > 0
                ? match.Groups[1].Value + DecodeString("Ø¦", "\u0080\u009E¿¥¥\n") + match.Groups[3].Value
                : match.Groups[4].Value + DecodeString("ãë", "§eÀñ\u0096\u008E &¬i") + match.Groups[6].Value);
        }
        private static string JoinSecondMarkerPairs(string text)
        {
            return SecondPairRegex.Replace(text, match => match.Groups[2].Length > 0
                ? match.Groups[1].Value + DecodeString("lh", "'FUmæÊØr") + match.Groups[3].Value
                : match.Groups[4].Value + DecodeString("©£", "") + match.Groups[6].Value);
        }
        private static string RebuildGroups(string text)
        {
            return GroupRegex.Replace(text, match => DecodeString("¢", "q¬\nÑþ") + match.Groups[1].Value + DecodeString("\u0093", "[Ì¯ÛÑL£z") + match.Groups[3].Value + DecodeString("\u0091û", "Ý·\u00052¯`p\n") + match.Groups[4].Value + DecodeString("\u0083", "\nÙòÓÍ\u0099\u001A$"));
        }
        private static string RemoveLeftovers(string text)
        {
            return LeftoverRegex.Replace(text, "");
        }
        /// <summary>
        /// Each occurrence of marker is replaced. A '\n' is added before it unless it starts the
        /// text or already follows a newline, and a space is added after it when a non-space
        /// character follows. Example: "ab" + marker + "cd" becomes "ab\n" + replacement + " cd".
        /// </summary>
        private static string PlaceMarkerOnNewLine(string text, string marker, string replacement)
        {
            StringBuilder builder = new StringBuilder();
            {
                int position = 0;
                for (; position < text.Length;)
                {
                    int found = text.IndexOf(marker, position);
                    if (found == -1)
                    {
                        builder.Append(text.Substring(position));
                        break;
                    }
                    builder.Append(text.Substring(position, found - position));
                    if (found != 0 && text[found - 1] != '\n')
                    {
                        builder.Append('\n');
                    }
                    builder.Append(replacement);
                    int next = found + marker.Length;
                    if (next < text.Length && text[next] != ' ')
                    {
                        builder.Append(' ');
                    }
                    position = next;
                }
            }
            return builder.ToString();
        }
        /// <summary>
        /// XORs each character with (seed + 7i) mod 255, where seed is the char-typed sum of the
        /// key's first four characters. Example: with seed 100, indexes 0, 1 and 2 use 100, 107 and
        /// 114; with seed 250, index 1 uses 257 mod 255 = 2. XOR is its own inverse, so the same
        /// key encodes and decodes.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
        /// <summary>
        /// Rebuilds each match from group 2 as the label and group 6 as the target. The target is
        /// written twice, between decoded pieces.
        /// </summary>
        private static string RewritePairs(string text)
        {
            return PairRegex.Replace(text, match =>
            {
                string label = match.Groups[2].Value;
                string target = match.Groups[6].Value;
                return DecodeString("\u008Aù\u0084", "Y[\\ÀÙ") + label + DecodeString("", "") + target + DecodeString("", "£ÚÉ\u0084Ö»\u009A©") + target + DecodeString("5", "");
            });
        }
        private static string ReplaceMarkers(string html)
        {
            return MarkerRegex.Replace(html, DecodeString("\u0012WN}", "¬\u0089\u0087pSÕh\"f·Àeé"));
        }
        private static string ReplaceWithConstant(string html)
        {
            return ConstantRegex.Replace(html, match => DecodeString("o8\u0013Ve", "2Æ³¦Iq\u0007¬~\u0094."));
        }
        /// <summary>
        /// Each match gets one decoded unit appended per full 30 of the captured width. Example: a
        /// width of 95 gives three units, and an unparsable width gives none. Matches that start
        /// with a given prefix, compared case-insensitively, are returned unchanged.
        /// </summary>
        private static string AppendIndentation(string html)
        {
            return IndentRegex.Replace(html, match =>
            {
                StringBuilder sb = new StringBuilder();
                if (int.TryParse(match.Groups[1].Value, out int width))
                {
                    for (int count = width / 30, i = 0; i < count; i++)
                    {
                        sb.Append(DecodeString("\u0090\u0095", "ß\u000E\"\u009E\u00A0"));
                    }
                }
                if (match.Value.StartsWith(DecodeString("Ý\u0084\u0086Ö", "9ì\n±k\u0090Å\r"), StringComparison.OrdinalIgnoreCase))
                {
                    return match.Value;
                }
                return match.Value + sb;
            });
        }
        /// <summary>
        /// True only for a non-empty string made entirely of ' ' characters. Tabs and other
        /// whitespace make it false.
        /// </summary>
        public static bool _x_x_x___xx_xxx______x__(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != ' ')
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Looks at the top-level nodes only. Nodes of one name are ignored, nodes of a second name
        /// are counted, and any other node makes the result false at once. True only when exactly
        /// one counted node was found.
        /// </summary>
        public static bool _xxx____x_xxxx_x_xx_xx(string html)
        {
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(html);
            // 获取 HTML 文档中的所有顶层节点
            HtmlNodeCollection topNodes = document.DocumentNode.ChildNodes;
            int count = 0;
            foreach (var node in topNodes)
            {
                string name = node.Name.ToLower();
                if (name == DecodeString("JKA]", "8\u001BÐ\u0003Ê \u00A0Y|\u0006\u001B"))
                {
                    continue;
                }
                else if (name == DecodeString("QR!", ""))
                {
                    count++;
                    continue;
                }
                else
                {
                    return false;
                }
            }
            return count == 1;
        }
        /// <summary>
        /// All tokens and patterns below are static readonly values, decoded once when the type is
        /// first used, and shared by every call, recursive ones included.
        /// </summary>
        private static readonly string OptionToken = DecodeString("³º#L~c{W|_[\"-'91\0\u000E\0XÀÇ", "õ\u0015|lZÏ+³Uvã");
        private static readonly string PrimaryParagraphPrefix = DecodeString("", "");
        private static readonly string SecondaryParagraphPrefix = DecodeString("rya\u0004&0?\u0008\u0008\u001E\0*èîüþÁÂÕÓó¤¾¸¿\u0093É¯¶", "Ç:KäË\u00ADfE");
        internal static readonly string __xx___xxxx_x_x__x_xx__x = DecodeString("5<¢ÇðöêÇÁ÷Ó§ª»µ±\u009D¯\u009B\u009FabusSD^X_3i\u000F\u0016", "");
        internal static readonly string __xxx__x__x_x___xx__ = DecodeString("", "{/R\u0097/m\u00139");
        /// <summary>
        /// Inserted around certain tags before conversion and reduced by CollapseBreakRuns
        /// afterwards. Its length is part of the run-length test there.
        /// </summary>
        private static readonly string BreakToken = DecodeString("SZ\0mWBO%\u00057.\u000C\u000E\0\u00101âøúýí\u0087íô", "\u0007û=Ò");
        /// <summary>
        /// Stands in for a character inside rewritten blocks and is turned back right after
        /// JoinFirstMarkerPairs.
        /// </summary>
        public static readonly string __x___x_x_x_x_x_xxxxxx__ = DecodeString("ª±ÙTfiQ}PB\u0010x\u007F", "MÍûÓÅ\u009Cà£");
        /// <summary>
        /// The second block token, turned back right after JoinSecondMarkerPairs.
        /// </summary>
        public static readonly string _xx_xxx_xx_xx__x_xxxx__x = DecodeString("¢©Ñ£\u009FaXz\u007FG[CTQ7)r\u001A!", "");
        private static readonly string UnwantedMarkupPattern = DecodeString("", "[4äÝ#\"ÁQ");
        /// <summary>
        /// Compiled once for all calls. Multiline makes ^ and $ match at every line break, which
        /// the line-based passes in this pipeline depend on.
        /// </summary>
        private static readonly Regex UnwantedMarkupRegex = new Regex(UnwantedMarkupPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
        private static readonly string TailPattern = DecodeString("\u0011\n)N7XYÜéÕ¸À\u0088÷\u0091", "\u0097bþVÎñ\u008FN");
        private static readonly Regex TailRegex = new Regex(TailPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
        private static readonly string KnownPattern = DecodeString("", "íjó.PÄ)\u008Eó");
        private static readonly Regex KnownRegex = new Regex(KnownPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly string WrapPattern = DecodeString("\u008Bâ¶æ\u0088\u0086\u0096ÉÌÒØ#+91}\u0007\u0012\tc\u001B+)%\u001D\u0019C(W«µ«Ä±ýñÃ\u009AáíõñùÏÇ¯Õ?6NH~^PNDl\u0015d\u007Fw$CMCÛÛùÈ´\u009C\u0090êäÈë\u0090þ\u0080¾\u009E\u00ADÞÁZ#=0yuGj\u0016zv\u0008\u0006\u0016E2\\&ØüÏ°üÔ\u0084\u008B\u0083", "ÐK{ \u008F\u0011AYÎ");
        private static readonly Regex WrapRegex = new Regex(WrapPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly string BreakRunPattern = DecodeString("", "1´þ\u0097ÚRñKTÝ");
        private static readonly Regex BreakRunRegex = new Regex(BreakRunPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly string BlockPattern = DecodeString("&Ú\u00A0ÔÈÁÊ÷ïäêøç\u0089\u0081¿ÂÙ£^[`I5~\0\u000E\u0011co", "0_'Ãõ·");
        /// <summary>
        /// Unlike most patterns here, this one is case-sensitive. RewriteBlocks reads its groups 1
        /// and 2 by number.
        /// </summary>
        private static readonly Regex BlockRegex = new Regex(BlockPattern, RegexOptions.Compiled);
        private static readonly string SeparatorPattern = DecodeString("ô\u0099ä\u0083¤¿\u0088åËÖØÚ\u00855!ig}R\u0003\u001BCld\u000Ff\u0003\u001A3HT»¯", "\u0006iäV³\u00A0|sÀ\"\u009Fb·\u00A0");
        private static readonly Regex SeparatorRegex = new Regex(SeparatorPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);
        private static readonly string FirstPairPattern = DecodeString("\u0010d\u001A\u001A\t'<@XZW\u00ADÐä³Ý\u0080óÁ\u0094ìæûñ»»¹¨\u0080 \"", "Î<ÇeÚ\u0085ø\\");
        private static readonly Regex FirstPairRegex = new Regex(FirstPairPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly string SecondPairPattern = DecodeString("\u0013\u0019\u0015\u0007\n\";E[%¨\u00A0Óá´Ø\u0083îÎéï\u0091üô¸¶¦¥|#'", "");
        private static readonly Regex SecondPairRegex = new Regex(SecondPairPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly string GroupPattern = DecodeString("`pj|EB.\"¨ÜÐÉÁþ\u0080\u008E\u0091\u0097\u009A£ýó¹·¬¬£,2=G\u007Fu\u0018\u001Fe\u001B\u0010=\u0006H5EITØ¢", "\u00866q\u001AËm");
        private static readonly Regex GroupRegex = new Regex(GroupPattern, RegexOptions.Compiled);
        private static readonly string LeftoverPattern = DecodeString("", "6à ý\u0003¼QN");
        private static readonly Regex LeftoverRegex = new Regex(LeftoverPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly string PairPattern = DecodeString("", "B;\r\u001EVYÀdÕm:\u00A0\u0012");
        private static readonly Regex PairRegex = new Regex(PairPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly string MarkerPattern = DecodeString("", "");
        private static readonly Regex MarkerRegex = new Regex(MarkerPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static readonly string ConstantPattern = DecodeString("\u008A\u0095ÒÅâ¶æ\u0088ú½Ç²ÉÃ,$,'zvsX`m", "");
        private static readonly Regex ConstantRegex = new Regex(ConstantPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// AppendIndentation parses group 1 of this pattern as the width that sets the indent
        /// count.
        /// </summary>
        private static readonly string IndentPattern = DecodeString("0HD\u001D\u0016sX`nv\u000E{;9RK íÖ³ÅµÖÌÐß«§·ú²\u0080\u008A\u0087À\"68Kz\u000E\u0005CBzw\u0014\u0008aZ7\u001C%¢Ú¤·¢", "\u0093\u008Bõöpf[\u001B-è");
        private static readonly Regex IndentRegex = new Regex(IndentPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
    }
}
