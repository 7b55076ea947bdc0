/*
 * Turns an HTML string into Markdown in four stages: edits on a parsed HtmlAgilityPack document,
 * string and regex rewrites of the resulting HTML, a ReverseMarkdown conversion with custom
 * converters registered per tag, and then line-by-line post-processing of the Markdown text.
 * ConvertHtml drives every stage in a fixed order, and later steps undo the temporary markers that
 * earlier steps insert. ConvertLine calls back into ConvertHtml for table cells that still hold
 * HTML, so the two methods recurse. The only shared state is the static readonly strings and
 * compiled regexes, which are set once when the type initializes, so the class keeps no per-call
 * data between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using ReverseMarkdown;
using LineTools = Ixlerio.Markdown.MarkdownHelper;
using CharTools = WelreLio.Text.CharacterClasses;
using ___x_x__x_____xx_xx__x = Ixlerio.___x_xx_x_xxx_xx_xxxxxx_.ByPassTagConverter;
using __x_____xxx__x__x_xx_x = Ixlerio.Converters.ClassAwareStrongConverter;
using _x_x_xx_x_xx__x_xx__xxx_ = Ixlerio.Converters.ClassAwareBlockQouteConverter;
using ___xx_____x___xxxx_x__ = Ixlerio.Converters.ClassAwarePreConverter;
using _x_x_xxx__x_x__xxx__x_x_ = Ixlerio.Converters.ClassAwareCodeConverterIxlerio;
using ____x____x_xxx_xx___x_x_ = Ixlerio.Converters.ClassAwareCodeConverter;
using __xxxx___xx_xxx__xxx____ = Ixlerio.Converters.ClassAwareDivConverter;
using __xx__x_xxx_xxx_x_ = Ixlerio.Converters.ClassAwareLinkConverter;
using _xx_xxx______x__xx_xxx__ = Ixlerio.Converters.PandocStyleTableConverter;
using MarkdownRegexHelper = Ixlerio.RegexHelper;

namespace Ixlerio._x_x_x__x__x_x___x_xx_
{
    /// <summary>
    /// Stateless converter: every member is static, and each call works only on its arguments and
    /// on the readonly fields built when the type initializes.
    /// </summary>
    public static class HtmlToMarkdown
    {
        /// <summary>
        /// The flags change the output as follows. escapeSymbols shields one character sequence
        /// through the conversion and restores it afterwards. compatMode adds indentation to the
        /// HTML and selects the alternative code converter. blockMath is passed to whichever code
        /// converter is chosen and to recursive cell conversions.
        /// </summary>
        public static string ConvertHtml(string html, bool escapeSymbols, bool compatMode, bool blockMath)
        {
            // Remove(index) keeps only the text before the first NUL character, so anything after
            // an embedded '\0' never reaches the parser.
            if (html.IndexOf('\0') != -1)
            {
                html = html.Remove(html.IndexOf('\0'));
            }

            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(html);
            // Checked on the freshly parsed document, before any DOM edits, so the final
            // fenced-block join depends on the input as it arrived.
            bool isCode = IsCodeDocument(doc);

            // Each DOM pass returns whether it changed the tree. Compound |= on bool always
            // evaluates its right side, so every pass runs even after an earlier one has returned
            // true.
            bool removeStyle = PrefixListItems(doc);
            removeStyle |= RemoveMarkedElements(doc);
            removeStyle |= RemoveSelectedNodes(doc);
            removeStyle |= StripAttribute(doc);

            // GetInnerContent reads from the already edited tree, so its result includes the DOM
            // changes. It returns null when its node is absent.
            string newStr = GetInnerContent(doc);

            if (newStr != null)
            {
                html = newStr;
            }
            else if (removeStyle)
            {
                html = GetHtml(doc);
            }

            html = RemoveMatches(html);
            html = WrapMatches(html);

            // The sequence is swapped for SymbolPlaceholder before conversion so the converter
            // cannot alter it. It is swapped back after conversion, when escapeSymbols is set.
            if (escapeSymbols)
            {
                html = html.Replace(Decode("", ""), SymbolPlaceholder);
                html = html.Replace(Decode("", ""), Decode("ã\u0084\u009FÊñ", "ü½\u0080¤Ù{jA"));
            }

            html = ReplaceSimple(html);
            html = ReplaceSeparators(html);
            // Indentation derived from the matched markup is added only in compatibility mode,
            // before the tag converters run.
            if (compatMode)
            {
                html = AppendIndentation(html);
            }
            html = html.Replace(Decode("Æ`{.\u001D\"P@\r", "é\u001BT¡©°1Ø"), Decode("iV\u0004\u0014A", "Ý\u0081=Æ"));
            html = html.Replace(Decode("\u000E[2yDi3\u000FT", "\u00A09¡¶'\u009D¶|`9ã¯\u0098V"), Decode("V_\u0005\u001DF", "QVÕÞ"));
            html = html.Replace(Decode("SY\u0008èµ\u0098", "Ï\"\u0083ù¼½"), Decode("5?br\u001B", "M\u0014PWL") + SpaceEntity + Decode("8", ""));
            html = html.Replace(Decode("A«äþ§ª", ""), Decode("üè¡¹â", "dNÒ;Å\u0088Öw") + SpaceEntity + Decode("M", "äò\u0011^Õç"));
            html = html.Replace(Decode("5dv|II\r", "Ãáeý"), SpaceEntity + Decode("", ""));
            html = html.Replace(Decode("\u000E\u00164&,99]", "xÃ^\u0097\u008E@Ü"), Decode("\u009F\u0085ÅÙÝª¨ê", "") + SpaceEntity);
            html = html.Replace(Decode("YM^WÃúîÿóêÄÆÜ³\u0085¯¦¹ÎÇÏ", ""), Decode("¢\u009DÇÜºrfg{RL^TK}'>1vO\u0017", "ÜÌø:¹"));
            // Runs after the literal replacements, so delimiters produced by those replacements
            // are also removed.
            html = RemoveDelimitedSections(html);

            // Bypass keeps the content of tags that have no converter and drops the tags
            // themselves. RemoveComments drops HTML comments before conversion.
            ReverseMarkdown.Config config = new ReverseMarkdown.Config
            {
                UnknownTags = Config.UnknownTagsOption.Bypass,
                GithubFlavored = true,
                RemoveComments = true,
                SmartHrefHandling = true
            };
            // Custom converters are registered by tag name on this instance, and Convert below
            // uses them.
            Converter converter = new Converter(config);
            converter.Register(Decode("\u0015íúäì", ""), new ___x_x__x_____xx_xx__x(converter));
            converter.Register(Decode("<#?", ""), new __x_____xxx__x__x_xx_x(converter));
            converter.Register(Decode("O6:", "ECt?«#²ë"), new _x_x_xx_x_xx__x_xx__xxx_(converter));
            converter.Register(Decode("\u0087", "?È^\u008Ch:¡\u000CË\u008FÌ"), new ___xx_____x___xxxx_x__(converter));
            // Only one of the two code converters is registered on each call, and compatMode
            // decides which. Both receive blockMath.
            if (compatMode)
            {
                converter.Register(Decode("", "×IÔæiHCz?"), new _x_x_xxx__x_x__xxx__x_x_(converter, blockMath));
            }
            else
            {
                converter.Register(Decode("DN$\"", ""), new ____x____x_xxx_xx___x_x_(converter, blockMath));
            }
            converter.Register(Decode("b\u007F~", "¡K\u0003\u001BÍ+áÕÃ"), new __xxxx___xx_xxx__xxx____(converter));
            converter.Register(Decode("", ""), new __xx__x_xxx_xxx_x_(converter));
            // The table converter gets its own new Converter built from the same config, so it
            // does not use the custom converters registered on this instance.
            converter.Register(Decode("oTH", "L°»fE«5\u0081"), new _xx_xxx______x__xx_xxx__(new Converter(config)));
            string markdown = converter.Convert(html);
            if (escapeSymbols)
            {
                // A literal followed by the placeholder is deleted first. Every remaining
                // placeholder is then turned back into the shielded sequence.
                markdown = markdown.Replace(Decode("\u0006#:q", "") + SymbolPlaceholder, "");
                markdown = markdown.Replace(SymbolPlaceholder, Decode("&", "«ù{\u000B\u0003"));
            }
            markdown = markdown.Replace(Decode("ul4\re\\TU-\u0004>,:\u0015/\u0015\u0008ç¤½é", ""), Decode("ìöóÈ®\u0081\u009Bkg^xj@_q[2-b{c", "\té3ª\u009D"));
            markdown = markdown.Replace(Decode("v\u0002>0.R", "\u00102®fèV"), Decode("ó\u0082½Ï", "ë&Iw=ê\u0098wã"));
            // Entity decoding happens here, after conversion, so the replacements above still see
            // entity text and the steps below see plain characters.
            markdown = WebUtility.HtmlDecode(markdown);

            markdown = markdown.Replace(Decode("uo", ""), Decode("1", "§h±¬pbÀ"));
            markdown = markdown.Replace(Decode("^P", ""), Decode("r", "ïÀUrð"));
            markdown = ReplaceFixed(markdown);
            // EscapeTableRows puts SeparatorPlaceholder and PipePlaceholder into table row text so
            // RewriteEmphasis does not read those characters. The separator is restored before
            // RewriteStrong runs, and the pipe only after it.
            markdown = EscapeTableRows(markdown);
            markdown = RewriteEmphasis(markdown);
            markdown = markdown.Replace(SeparatorPlaceholder, Decode("Æ", "|\u0086{m\u00998º"));
            markdown = RewriteStrong(markdown);

            markdown = markdown.Replace(PipePlaceholder, Decode("S", "2Ç\u007F\u0092\r1Ð"));
            markdown = CollapseRuns(markdown);
            markdown = ReorderMarkers(markdown);
            markdown = ExpandTaggedBlocks(markdown);
            markdown = RemoveArtifacts(markdown);
            markdown = TrimUnbalancedMarkers(markdown);

            // Lines are split on '\n' only, so any '\r' stays at the end of its line.
            List<string> listtt = markdown.Split(new[] { '\n' }).ToList();
            for (int i = 0; i < listtt.Count; i++)
            {
                string str1 = listtt[i];
                // A line that opens with this literal but does not close on the same line is
                // joined with the following lines, up to the first line that ends with the closing
                // literal.
                if (str1.StartsWith(Decode("Å", "\u0019Ôàê|q%Òº")) && !str1.EndsWith(Decode("«", "")))
                {
                    for (int j = i + 1; j < listtt.Count; j++)
                    {
                        string str2 = listtt[j];
                        // A line that starts with this stop literal ends the search, and nothing
                        // is merged.
                        if (str2.StartsWith(Decode("$", "vUËÀ©®-S")))
                        {
                            break;
                        }

                        if (str2.EndsWith(Decode("À", "F§úÓJ:")))
                        {
                            StringBuilder after = new StringBuilder();
                            after.Append(str1);
                            for (int k = i + 1; k <= j; k++)
                            {
                                after.Append(listtt[k]);
                            }

                            listtt[i] = after.ToString();
                            listtt.RemoveRange(i + 1, j - i);
                            break;
                        }
                    }
                }
            }

            StringBuilder sb = new StringBuilder();
            for (var index = 0; index < listtt.Count; index++)
            {
                string line = listtt[index];
                // Only an empty first line is skipped. Empty lines later in the text are still
                // converted and written.
                if (index == 0 && line.Length == 0)
                {
                    continue;
                }

                // The neighbours are read from listtt, which is never updated in this loop, so
                // ConvertLine always sees the unconverted text of the previous and next lines.
                string before = index > 0 ? listtt[index - 1] : "";
                string after = index < listtt.Count - 1 ? listtt[index + 1] : "";
                line = ConvertLine(line, before, after, escapeSymbols, compatMode, blockMath);
                sb.Append(line);
                sb.Append(Decode("\u008F", ""));
            }

            int emptyLineCount = 0;
            // Counts consecutive trailing '\n' characters. Index 0 is never examined. For "a\n\n"
            // the count is 2, and the text becomes "a".
            for (int i = sb.Length - 1; i > 0; i--)
            {
                if (sb[i] != '\n')
                {
                    break;
                }

                emptyLineCount++;
            }

            if (emptyLineCount > 0)
            {
                sb.Remove(sb.Length - emptyLineCount, emptyLineCount);
            }

            markdown = sb.ToString();

            // Marker replacement runs after the per-line pass, so ReplaceMarker's inserted
            // newlines and spaces are not processed by ConvertLine.
            markdown = ReplaceMarker(markdown, BlockMarker, Decode("ó", "Ø\u00ADÞsû'\u0085Üº"));
            markdown = ReplaceMarker(markdown, InlineMarker, Decode("\u008F", "UóP\tV\u0016!"));
            markdown = JoinBrokenLines(markdown);

            markdown = markdown.Replace(Decode("»²µëàùÑ", ""), Decode("", "¡v\"Zøñ¤´û\u0092"));
            // The final join happens only when the input was detected as a code document and the
            // global JoinFencedBlocks setting is on.
            if (isCode && Ixlerio.MarkdownSettings.JoinFencedBlocks)
            {
                markdown = markdown.Replace(Decode("îá", "(æof\u0007\u0008"), Decode("¶", ""));
            }
            return markdown;
        }
        private static string RemoveMatches(string text)
        {
            string result = RemovalRegex.Replace(text, "");
            return result;
        }

        /// <summary>
        /// Serializes the current, possibly edited, tree as UTF-8. Seek is needed because Save
        /// leaves the stream position at the end, and ReadToEnd would otherwise return an empty
        /// string.
        /// </summary>
        public static string GetHtml(HtmlDocument document)
        {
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
        /// A line is trimmed only when its number of regex matches is odd, for example 3. In that
        /// case it loses at most one character from the start and one from the end, each only when
        /// that end does not carry the two-character form.
        /// </summary>
        private static string TrimUnbalancedMarkers(string text)
        {
            string[] lines = text.Split('\n');

            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                int count = Regex.Matches(line, Decode("\u0091", "4¾¨V\u0085ó\u0086qÔò¤Å:")).Count;

                if (count % 2 != 0)
                {
                    if (line.StartsWith(Decode("×", "V«çÍ~\u0017yJ÷å\u008EÊ\u0019")) && !line.StartsWith(Decode("/6", "\u0015¯AIGË")))
                    {
                        line = line.Substring(1);
                    }

                    if (line.EndsWith(Decode("À", "b¬å«Ã[M")) && !line.EndsWith(Decode("\n\u0011", "")))
                    {
                        line = line.Substring(0, line.Length - 1);
                    }
                }
                lines[i] = line;
            }

            // The lines are rejoined with a Decode literal rather than the '\n' they were split
            // on.
            return string.Join(Decode("ò", "dàHk?Ô"), lines);
        }
        /// <summary>
        /// For each match, Remove(len - 5) keeps everything before the last five characters and the
        /// last two are then appended. A 9-character match keeps characters 0 to 3 and 7 to 8 and
        /// drops 4 to 6.
        /// </summary>
        private static string JoinBrokenLines(string text)
        {
            string markdown = BrokenLineRegex.Replace(text,
                match =>
                {
                    string str = match.Value;
                    return str.Remove(str.Length - 5) + str.Substring(str.Length - 2);
                });

            return markdown;
        }
        /// <summary>
        /// Converts one Markdown line. The leading indentation and any prefixes it recognizes are
        /// collected in sb, and the rest of the line is kept in line. The result is always sb
        /// followed by line. The neighbours are used only to decide whether a table row stands
        /// alone.
        /// </summary>
        private static string ConvertLine(string line, string previousLine, string nextLine, bool escapeSymbols, bool compatMode, bool blockMath)
        {
            StringBuilder sb = new StringBuilder();

            if (line == Decode("cp}~O", "dÔÑ>Õn\u008EA\u0010"))
            {
                line = Decode("\u00A0¹¶", "¤È¼c");
            }

            // The length check means a line that is only the three-character prefix is left alone.
            // Otherwise those three characters are replaced, and a literal is deleted everywhere
            // in the rest of the line.
            if (line.StartsWith(Decode("áèï", ""), StringComparison.OrdinalIgnoreCase) && line.Length > 3)
            {
                line = Decode("<\u0003\n", "©¤ò\u001Bhï\u009F*\u008A") + line.Substring(3).Replace(Decode("¡", "®xÇÒn\u0010tIµ\u0091M"), "");
            }

            int s;
            // Token handling and indentation rewriting apply only to lines that are not table
            // rows. Table rows keep their leading spaces here.
            if (!LineTools.IsTableRow(line, out s))
            {
                line = ReplaceIfMatch(line);

                int i;
                // Each pass searches again from the start of the line and handles the first
                // four-character token left.
                for (i = line.IndexOf(Decode("1vi\u001C", "X\u008Ck¼]5Êùo\u001E>"), StringComparison.OrdinalIgnoreCase);
                     i != -1;
                     i = line.IndexOf(Decode("¯øÓ\u0096", "r=\u0013Ð_\u00ADYÉQÖ"), StringComparison.OrdinalIgnoreCase))
                {
                    int iLeft = i - 1;
                    int iRight = i + 4;
                    bool left = false;
                    bool right = false;
                    if (iLeft < 0 || CharTools.IsWhitespace(line[iLeft]))
                    {
                        left = true;
                    }

                    if (iRight >= line.Length || CharTools.IsWhitespace(line[iRight]))
                    {
                        right = true;
                    }

                    // The token is replaced by a literal only when both neighbours are
                    // non-whitespace characters. At the start or end of the line, or next to
                    // whitespace, it is deleted. "a" token "b" gets the literal, while " " token
                    // "b" loses the token.
                    bool need = !left && !right;
                    line = line.Substring(0, i) + (need ? Decode("\\", "\u007F/\u001B²") : "") + line.Substring(i + 4);
                }

                int ii = 0;
                int k = 0;
                // Every four leading spaces become one tab. Six spaces give a tab plus two spaces,
                // and five spaces give a tab alone, because a single leftover space is dropped by
                // the k > 1 test.
                for (; ii < line.Length; ii++)
                {
                    if (line[ii] != ' ')
                    {
                        break;
                    }

                    k++;

                    if (k == 4)
                    {
                        sb.Append('\t');
                        k = 0;
                    }
                }

                if (k > 1)
                {
                    for (; k > 0; k--)
                    {
                        sb.Append(' ');
                    }
                }

                // All leading spaces are removed from the line because their tab/space form is
                // already in sb.
                line = line.Substring(ii);
            }

            if (line.StartsWith(Decode("\\X", "\u000B×¬áLë"), StringComparison.OrdinalIgnoreCase))
            {
                int iXCount = 0;
                int jj = 0;
                // A repeat pair is counted only when at least one character follows it, because
                // the loop requires jj + kk + 2 < line.Length. Each pair that is counted adds one
                // literal to sb.
                for (int kk = 2; jj + kk + 2 < line.Length; kk += 2)
                {
                    if (line.Substring(jj + kk, 2) != Decode("\u0003\u0015", ")\u001A^\u008CXÃ:ô"))
                    {
                        break;
                    }

                    iXCount++;
                    sb.Append(Decode("\u0085", ""));
                }

                // Skips the two-character prefix and every counted pair. For example, with two
                // pairs the rest of the line starts at offset 6, where a list marker is checked
                // next.
                jj += 2 + iXCount * 2;
                string tempStr = line.Substring(jj);
                // ListMarkerA and ListMarkerB are the markers that PrefixListItems puts on list
                // items. Each marker is consumed and replaced by its own literal. When neither is
                // present, a default literal is used.
                if (tempStr.StartsWith(ListMarkerA))
                {
                    jj += ListMarkerA.Length;
                    sb.Append(Decode("\u001F\u001B", "Þöçv¡u\u001Bh£:ÝXÏ"));
                }
                else if (tempStr.StartsWith(ListMarkerB))
                {
                    jj += ListMarkerB.Length;
                    sb.Append(Decode("ÄÐ", "ìÑ\u0002)`Ø(Èk"));
                }
                else
                {
                    sb.Append(Decode("óÀ", "\u0018Sí\u0080"));
                }

                line = line.Substring(jj);
            }

            if (line.StartsWith(Decode("´ûÕËÂ\u008E\u009C", "\u0098t=H"), StringComparison.OrdinalIgnoreCase))
            {
                sb.Append(Decode("ãð", "\u0008§\\½Ç\u0016:\u001F0A(Jü"));
                line = line.Substring(7);
            }

            if (line.StartsWith(Decode("¢<", ""), StringComparison.OrdinalIgnoreCase))
            {
                sb.Append(Decode("BO", ""));
                line = line.Substring(2);
            }

            int tagLevel = LineTools.GetHeadingLevel(line);
            if (tagLevel > 0)
            {
                string result;
                // The text after the heading marks and one more character is measured for
                // indentation. When the count is positive, the line is rebuilt as that many
                // literals, the same number of '#', a separator and the remaining text.
                int prefixSpace = LineTools.GetHeadingIndent(line.Substring(tagLevel + 1), out result);
                if (prefixSpace > 0)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    for (int j = 0; j < prefixSpace; j++)
                    {
                        stringBuilder.Append(Decode("¨½", ""));
                    }

                    stringBuilder.Append(new string('#', tagLevel) + Decode("ò", "i\u00ADpKU+{9Ó}"));
                    stringBuilder.Append(result);
                    line = stringBuilder.ToString();
                }
            }

            if (LineTools.IsTableRow(line, out s))
            {
                // A table row whose neighbours are both non-table lines gets a literal placed
                // before it.
                if (!LineTools.IsTableRow(nextLine, out s) && !LineTools.IsTableRow(previousLine, out s))
                {
                    sb.Append(Decode(">5Z", ""));
                }

                string[] chars = line.Split('|');
                StringBuilder stringBuilder = new StringBuilder();
                // The segment before the first pipe is replaced by a literal. The segment after
                // the last pipe is never visited, so only the cells between pipes are rebuilt.
                for (int j = 0; j < chars.Length - 1; j++)
                {
                    if (j == 0)
                    {
                        stringBuilder.Append(Decode("\u001B", ""));
                    }
                    else
                    {
                        string t = chars[j].Trim();

                        if (NeedsHtmlConversion(t))
                        {
                            // Cells that still look like HTML go through the full pipeline
                            // recursively. A literal in that output is turned into
                            // LineTools.CellBreak so the cell stays on one row.
                            t = ConvertHtml(t, escapeSymbols, compatMode, blockMath).Replace(Decode("Ä", "¯\u009E(X)çà"), LineTools.CellBreak);
                        }
                        else
                        {
                            // Plain cells are split on a literal, each piece is converted as a
                            // stand-alone line with no neighbours, and the pieces are joined with
                            // CellBreak.
                            string[] cells = t.Split(new[] { Decode("X\t\0G", "") }, StringSplitOptions.None);
                            for (int k = 0; k < cells.Length; k++)
                            {
                                cells[k] = ConvertLine(cells[k], null, null, escapeSymbols, compatMode, blockMath);
                            }

                            t = string.Join(LineTools.CellBreak, cells);
                        }

                        t = TrimCellBreaks(t);
                        // This is a single non-overlapping pass, so two consecutive CellBreaks
                        // become one and three become two.
                        t = t.Replace(LineTools.CellBreak + LineTools.CellBreak, LineTools.CellBreak);

                        stringBuilder.Append(t);
                        stringBuilder.Append(Decode("\u009C", ""));
                    }
                }

                line = stringBuilder.ToString();
            }

            return sb.ToString() + line;
        }
        /// <summary>
        /// Each loop step removes exactly four characters, whether the end matched the literal or
        /// CellBreak, and repeats until neither form is at that end.
        /// </summary>
        private static string TrimCellBreaks(string cell)
        {
            while (cell.StartsWith(Decode("0qh\u001F", "\u001Eêà\"\u0014È´Ä4\u0002\u001B#WÙæ\u000B"))
                   || cell.StartsWith(LineTools.CellBreak))
            {
                cell = cell.Substring(4);
            }

            while (cell.EndsWith(Decode("\u00ADúí\u0098", "®ùÙ\u000Fµ[dÔÙy"))
                   || cell.EndsWith(LineTools.CellBreak))
            {
                cell =
                    cell.Remove(cell.Length - 4);
            }

            return cell;
        }

        /// <summary>
        /// Removes every span from an opening literal to the next closing literal, and skips three
        /// characters past the start of the close. For P, open, Q, close, R the result is P
        /// followed by R. An opener with no close stops the scan, and the rest of the text is kept
        /// unchanged.
        /// </summary>
        private static string RemoveDelimitedSections(string text)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int startIndex = 0;
            while (true)
            {
                int index1 = text.IndexOf(Decode("¯»\u008C\u0085", "ÒUº°Ô¿ñX\u0011"), startIndex);
                if (index1 == -1)
                {
                    break;
                }
                int index2 = text.IndexOf(Decode("ðÉÕ", ""), index1);
                if (index2 == -1)
                {
                    break;
                }
                stringBuilder.Append(text.Substring(startIndex, index1 - startIndex));
                startIndex = index2 + 3;
            }
            stringBuilder.Append(text.Substring(startIndex));
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Matching is case-insensitive because the cell is lowercased first, and one literal is
        /// removed before the tests. The result is true when the cell both starts and ends with the
        /// given characters, or contains any of four literals.
        /// </summary>
        private static bool NeedsHtmlConversion(string cell)
        {
            cell = cell.ToLowerInvariant().Replace(Decode("0qh\u001F", ">£ñ8Ù?DÚ¶«Ô&s"), "");
            if (cell.StartsWith(Decode("\u009C", "")) &&
                cell.EndsWith(Decode("¨", "ëºÞ\u0011¦\u008A0\u00ADÏa@»\u0003")))
            {
                return true;
            }

            return cell.Contains(Decode("b\u0010\0M", "C©Ø\u0098®3\u001B")) ||
                   cell.Contains(Decode("\u0092ÙÕý", "A\u0085nyFÉWöÑ\u0085SøÐÕ")) ||
                   cell.Contains(Decode("Âv3", "þÝ\u0015\r\u009C{`")) || cell.Contains(Decode("¢\u008AßÃÛ¯ö", ""));
        }

        /// <summary>
        /// Reads three decimal groups by name and writes each as lowercase hex padded to two
        /// digits. 255, 0, 128 gives ff0080. A value above 255, such as 300, gives three digits
        /// (12c). When the regex does not match, the fallback plus a literal is returned.
        /// </summary>
        public static string RgbToHex(string value, string fallback)
        {
            Regex regex = new Regex(Decode("\u008CaoHh\u001Du\u0018kMzdlf3V4FP½Öé¨\u008C\u0094Ó\u009Cà°õý\u0084¬ÙÅËÇD4J(2\u001FpO\nnz-~\u0002\u0016S_&ò·§©¡æ\u0095é\u0089íþ\u0093®íÏÙ\u008CÑ\\t1I5", "Å·^#º¡\u008A×e"));
            Match match = regex.Match(value.Trim());
            if (!match.Success)
            {
                return fallback + Decode("\u0090", "");
            }

            int r = int.Parse(match.Groups[Decode("\u008D", "\u0011È^§")].Value);
            int g = int.Parse(match.Groups[Decode("\u0014", "b\"xVQ\".µgäÀ")].Value);
            int b = int.Parse(match.Groups[Decode("í", "")].Value);
            return Decode(">", "") + Convert.ToString(r, 16).PadLeft(2, '0') + Convert.ToString(g, 16).PadLeft(2, '0') + Convert.ToString(b, 16).PadLeft(2, '0') + Decode("Ö", "QK\u0085Ë\u008F\"");
        }

        /// <summary>
        /// Uses an XPath query for a single node. A missing node gives false.
        /// </summary>
        private static bool IsCodeDocument(HtmlDocument document)
        {
            HtmlNode backAndTextPlacehold =
                document.DocumentNode.SelectSingleNode(Decode("\u001F\u0018V -7", "ú,ã%d°"));
            return backAndTextPlacehold != null && backAndTextPlacehold.InnerHtml.Contains(Decode("", "\u008A\u008D~©d"));
        }
        /// <summary>
        /// Gives a list marker to each item of the chosen lists. An item already starting with
        /// either marker is skipped. This matters because an item inside a nested list is also a
        /// descendant of the outer list and would otherwise be prefixed twice.
        /// </summary>
        private static bool PrefixListItems(HtmlDocument document)
        {
            bool result = false;
            foreach (HtmlNode node in document.DocumentNode.Descendants().Where(n => n.NodeType == HtmlNodeType.Element)
                .Where(element => element.Name == Decode("\u009C\u009C", "¥~\u0082C%Ä\\ä 0\u0002")
                                  && element.GetAttributeValue(Decode("××£º£", "KµßÓ5\nlkQ"), "") ==
                                  Decode("+'3>\u000F\u0007\u001B\nô", "\u0004ÆW&Ô5")))
            {
                foreach (HtmlNode childNode in node.Descendants()
                             .Where(n => n.NodeType == HtmlNodeType.Element).Where(element =>
                                 element.Name == Decode("\u0091l", "¦[{\u0080Ex")))
                {
                    if (!childNode.InnerHtml.StartsWith(ListMarkerA) &&
                        !childNode.InnerHtml.StartsWith(ListMarkerB))
                    {
                        var customPH = childNode.GetAttributeValue(Decode("", "\u0083eG\u0088C¥O×eÄ²"), "") ==
                                       Decode("", "");
                        var customPHChildren =
                            childNode.ChildNodes.Any(n =>
                                n.HasClass(Decode("egas", "ÅÚ\u0011Oß%þQ")));
                        // ListMarkerA is chosen when the item's attribute equals the literal or
                        // any direct child has the class. All other items get ListMarkerB.
                        childNode.InnerHtml = (customPH | customPHChildren ? ListMarkerA : ListMarkerB) + childNode.InnerHtml;
                        result = true;
                    }
                }
            }
            return result;
        }
        private static bool RemoveSelectedNodes(HtmlDocument document)
        {
            // HtmlAgilityPack's SelectNodes returns null rather than an empty collection when
            // nothing matches, which the null check handles.
            HtmlNodeCollection nodes = document.DocumentNode.SelectNodes(Decode("ª£ðõÌÅÊØÉìâ", "/\u00A0nG×<"));
            if (nodes != null)
            {
                foreach (HtmlNode node in nodes)
                {
                    node.ParentNode.RemoveChild(node);
                }

                return true;
            }

            return false;
        }
        private static bool RemoveMarkedElements(HtmlDocument document)
        {
            // ToList takes a snapshot of the matching elements, so removing nodes in the loop does
            // not change the sequence being enumerated.
            List<HtmlNode> nodes = document.DocumentNode.Descendants()
                .Where(n => n.NodeType == HtmlNodeType.Element)
                .Where(n => n.Name == Decode("6<24", "PÅ»ss?,")).ToList();
            if (nodes != null)
            {
                foreach (HtmlNode node in nodes)
                {
                    if (node.GetAttributeValue(Decode("F@RI2", "õ\u001BQÂ]'£Ù\rTúia$"), "") == Decode("\u009F\u008E,mk\u007FiWNQM)( ", ""))
                    {
                        node.ParentNode.RemoveChild(node);
                    }
                }

                return true;
            }

            return false;
        }
        private static bool StripAttribute(HtmlDocument document)
        {
            bool result = false;
            // The null default tells an absent attribute apart from an empty one, so elements that
            // carry the attribute with an empty value are also stripped.
            foreach (HtmlNode node in document.DocumentNode.Descendants().Where(n => n.NodeType == HtmlNodeType.Element).Where(element
                         => element.Name == Decode("¯", "") &&
                         element.GetAttributeValue(Decode("ÀÆÐËÌ", "<ôj\u0008xýý/×U"), (string)null) !=
                         null))
            {
                node.Attributes.Remove(Decode("LZ\\78", "\"ðFÕË"));
                result = true;
            }

            return result;
        }
        private static string GetInnerContent(HtmlDocument document)
        {
            HtmlNode node =
                document.DocumentNode.SelectSingleNode(Decode("¬¥ó÷ûß", "\u001F\u001C£¤9mj"));

            return node?.InnerHtml;
        }
        /// <summary>
        /// Replacements happen only when MarkdownRegexHelper.IsMatch reports a match. Otherwise the
        /// same string is returned.
        /// </summary>
        private static string ReplaceIfMatch(string text)
        {
            if (MarkdownRegexHelper.IsMatch(MatchCheckRegex, text))
            {
                return MatchCheckRegex.Replace(text, Decode("®", ""));
            }

            return text;
        }
        private static string WrapMatches(string text)
        {
            // The first and last characters of each match are dropped and the inner text is
            // wrapped in two literals. A match shorter than two characters would make Substring
            // throw.
            string result = WrapRegex.Replace(text, match =>
                Decode("ªÿî\u009A", "LZ½(\u000CªÉ\u007Fà\u0015ÍÉ") + match.Value.Substring(1, match.Value.Length - 2) + Decode("Q\u0019ñ·", "³\u008F½v·Çó")
            );
            return result;
        }
        private static string CollapseRuns(string text)
        {
            // A match exactly two characters longer than SpaceEntity becomes a single literal.
            // Every other match is deleted.
            return RunRegex.Replace(text, match => match.Value.Length - SpaceEntity.Length != 2 ? "" : Decode("º", ""));
        }
        private static string EscapeTableRows(string text)
        {
            // Only group 2 has its characters swapped for SeparatorPlaceholder and
            // PipePlaceholder. Group 1 is copied as it is, between fixed literals.
            return TableRowRegex.Replace(text, match =>
            {
                string value1 = match.Groups[2].Value;
                value1 = value1.Replace(Decode("W", ""), SeparatorPlaceholder);
                value1 = value1.Replace(Decode("&", "jã¸rÉ{yÖ"), PipePlaceholder);
                return Decode("\u008D", "") + $"{match.Groups[1]}" + Decode("\u0089ó", "") + value1 + Decode("ð", "\u001D*f,·P]Ä");
            });
        }
        private static string ReplaceFixed(string text)
        {
            return FixedRegex.Replace(text, match => Decode("©ª»¸µ¬", "eó%\u0005Ï\u008Dðmâv\r"));
        }
        private static string RewriteEmphasis(string text)
        {
            // The pattern has two alternatives. When group 2 is empty, groups 4 and 6 surround the
            // literal. Otherwise groups 1 and 3 do.
            return EmphasisRegex.Replace(text, match => match.Groups[2].Length <= 0 ? match.Groups[4].Value + Decode("Ø¦", "\u009CµpÁ@\u0093") + match.Groups[6].Value : match.Groups[1].Value + Decode("è\u0096", "ÄZ\u0091\u0004ØÝd") + match.Groups[3].Value);
        }
        private static string RewriteStrong(string text)
        {
            // Same two-branch rebuild as RewriteEmphasis, with the strong pattern and its own
            // literal.
            return StrongRegex.Replace(text, match => match.Groups[2].Length <= 0 ? match.Groups[4].Value + Decode("\u0013\t", "M]\u0083!") + match.Groups[6].Value : match.Groups[1].Value + Decode("\u0001;", "?¦i\u000Ek\u0088Z") + match.Groups[3].Value);
        }
        private static string ReorderMarkers(string text)
        {
            // The output is rebuilt from groups 1, 3 and 4 with literals between them. Group 2 is
            // dropped.
            return MarkerOrderRegex.Replace(text,
                match => Decode("Ø", "\u007F.\"³\u00A0r\u0093F`Q") + match.Groups[1].Value + Decode("\u0001", "pvB÷Î5\u007FAÉ") + match.Groups[3].Value + Decode("\u0091û", "") + match.Groups[4].Value + Decode("£", "e'¨UlÖX~¥\u001A<Q]"));
        }
        private static string RemoveArtifacts(string text)
        {
            return ArtifactRegex.Replace(text, "");
        }
        /// <summary>
        /// Replaces each occurrence of marker so that the replacement starts a line and is followed
        /// by a space. "x" + marker + "y" becomes "x\n" + replacement + " y". No newline is added
        /// at the start of the text or after an existing '\n', and no space is added at the end of
        /// the text or before an existing space.
        /// </summary>
        private static string ReplaceMarker(string text, string marker, string replacement)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int index1;
            for (int startIndex = 0; startIndex < text.Length; startIndex = index1)
            {
                int index2 = text.IndexOf(marker, startIndex);
                if (index2 == -1)
                {
                    stringBuilder.Append(text.Substring(startIndex));
                    break;
                }
                stringBuilder.Append(text.Substring(startIndex, index2 - startIndex));
                if (index2 != 0 && text[index2 - 1] != '\n')
                {
                    stringBuilder.Append('\n');
                }
                stringBuilder.Append(replacement);
                index1 = index2 + marker.Length;
                if (index1 < text.Length && text[index1] != ' ')
                {
                    stringBuilder.Append(' ');
                }
            }
            return stringBuilder.ToString();
        }
        private static string ExpandTaggedBlocks(string text)
        {
            // Group 2 appears once in the output and group 6 twice, around and between fixed
            // literals.
            return TaggedBlockRegex.Replace(text, match =>
            {
                string text1 = match.Groups[2].Value;
                string text2 = match.Groups[6].Value;
                return Decode("¢ S", "") + text1 + Decode("r\u001EU0?\"*ZHA\u001C\u0011ä¤è÷êÒØÖÞìª¿ºñ\u0093\u0085Ü", "ÏÐ¥èKúæ") + text2 + Decode("¢ùúÚÛÕÄÚ\u00A0ª²¯\u008D\u009CÁ\u009C\u008Db%N2I\\[FN~d} \u000F\u0012\u001A\0Ráï¾", "\u00989\u0081:â") + text2 + Decode("4", "");
            });
        }
        private static string ReplaceSimple(string text)
        {
            return
                SimpleRegex.Replace(text, Decode("T\r\u0004C", "V\u0084`-\u0019©\u001BM"));
        }
        private static string ReplaceSeparators(string text)
        {
            return SeparatorRegex.Replace(text, match => Decode("Äbu0\u001F", "ãC\u000BÆ3\u0003"));
        }
        private static string AppendIndentation(string text)
        {
            // The number in group 1 is divided by 30, and that many literals are appended. 90
            // gives three, 45 gives one and 29 gives none. A non-numeric group adds nothing.
            return IndentRegex.Replace(text, match =>
            {
                StringBuilder stringBuilder = new StringBuilder();
                if (int.TryParse(match.Groups[1].Value, out int num))
                {
                    for (int num2 = num / 30, i = 0; i < num2; i++)
                    {
                        stringBuilder.Append(Decode("î÷", ""));
                    }
                }

                // A match that starts with this literal (case-insensitive) is returned unchanged,
                // and the count computed above is not used.
                if (match.Value.StartsWith(Decode("\u000BR,l", "Ë\u009BÛó§å"), StringComparison.OrdinalIgnoreCase))
                {
                    return match.Value;
                }

                return match.Value + stringBuilder?.ToString();
            });
        }
        /// <summary>
        /// Only the ' ' character counts, so tabs or other whitespace give false. Null and empty
        /// strings also give false.
        /// </summary>
        public static bool IsAllSpaces(string text)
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
        /// Top-level nodes with the first name are ignored. Nodes with the second name are counted,
        /// and any other node makes the result false immediately. The result is true only when
        /// exactly one counted node is found.
        /// </summary>
        public static bool HasSingleTopLevelElement(string html)
        {
            HtmlDocument htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(html);
            HtmlNodeCollection childNodes = htmlDocument.DocumentNode.ChildNodes;
            int num = 0;
            foreach (HtmlNode item in childNodes)
            {
                string text = item.Name.ToLower();
                if (!(text == Decode("Æ×Í¡", "\u008Dâ»\u007F")))
                {
                    if (text == Decode("12\u0001", "t\n\u0005ÔT«=þ°n"))
                    {
                        num++;
                        continue;
                    }
                    return false;
                }
            }
            return num == 1;
        }
        //一种字符串混淆加密算法，通过一系列位运算和异或操作将原始字符串变换成乱码形式
        private static string Decode(string text, string key)
        {
            // The first four key characters are summed into one char. That sum wraps modulo 65536
            // through the char cast.
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] charArray = text.ToCharArray();
            for (int j = 0; j < charArray.Length; j++)
            {
                // The mask (sum + 7 * index) % 255 is always 0 to 254, so only the low eight bits
                // of each character change. With a key sum of 100, characters 0, 1 and 36 are
                // XORed with 100, 107 and 97. XOR with the same mask reverses itself.
                charArray[j] = (char)(charArray[j] ^ ((num + j * 7) % 255));
            }
            return new string(charArray);
        }

        /// <summary>
        /// Static fields are initialized in the order they are written, and Decode is a static
        /// method, so each literal below can be built during type initialization.
        /// </summary>
        private static readonly string SymbolPlaceholder = Decode("", "ß¹\u000FþmªB¥D");

        /// <summary>
        /// Both markers are put at the start of list items by PrefixListItems and read back by
        /// ConvertLine. The two must stay distinct so that ConvertLine can tell which one it found.
        /// </summary>
        private static readonly string ListMarkerA = Decode("´»\"Iy}|MO[C\u0001!545\0\u0008>\u001Bóãêä¼äë", "R\u0016å¦g\u0007/");
        private static readonly string ListMarkerB = Decode("ºB(S\u007F{FGQU9\u001D!55\u0001\u0008\u0019\u001CäÊïç÷ÆØ\u0090øÿ", "|]d¼\u0013?î");

        internal static readonly string
            BlockMarker = Decode("\u009E¥Í¾\u009Bl|q{]MIPQ#'7\u00155\u0001\u0008\u0019\u001CäÊïç÷ÆØ\u0090øÿ", "");

        internal static readonly string InlineMarker = Decode("¯¶ÜHm}o@Dl^X' 06\u00182\0\u0016\u0014æéúýûëÌÆÐ§»ñ\u0097\u009E", "\u000EU\u00ADÞ·Ëùt]q\u0082¨æ");
        private static readonly string SpaceEntity = Decode("", "»`MÑ6ò\u0014\u0092gó");

        /// <summary>
        /// Both placeholders are public and are inserted by EscapeTableRows. ConvertHtml then
        /// replaces them in a set order around RewriteStrong.
        /// </summary>
        public static readonly string SeparatorPlaceholder = Decode("CJ0L~AiUH*h\u0010\u0017", "");
        public static readonly string PipePlaceholder = Decode("", "");

        private static readonly string RemovalPattern = Decode("s%)\u001D\u0007\u0017Q®¬±¼À\u008CÙÅÁÓ£ó", "");

        /// <summary>
        /// Each Regex is declared after its pattern string. Static initializers run in textual
        /// order, so moving a Regex above its pattern would hand it a null pattern. Multiline makes
        /// ^ and $ match at every line.
        /// </summary>
        private static readonly Regex RemovalRegex = new
            Regex(RemovalPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        private static readonly string BrokenLinePattern = Decode("\u0011\n)N7XYÜéÕ¸À\u0088÷\u0091", "");

        /// <summary>
        /// Used by JoinBrokenLines, whose replacement needs each match to be at least five
        /// characters long.
        /// </summary>
        private static readonly Regex BrokenLineRegex = new
            Regex(BrokenLinePattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        private static readonly string MatchCheckPattern = Decode("", "Ò\u0008Ql{·ò\u0002²¼");

        private static readonly Regex MatchCheckRegex = new
            Regex(MatchCheckPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string WrapPattern =
            Decode("", "");

        private static readonly Regex WrapRegex = new
            Regex(WrapPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string RunPattern = Decode("m\u0010=e=(36\\ÁóæëÁéËÂÐª¤´\u0095¾\u0094\u0086\u0091\u0089\"VQD_zC\u000B\u0012", "");

        private static readonly Regex RunRegex = new
            Regex(RunPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string TableRowPattern = Decode("\u0081¿Ã©§]fSK@\u000E\u0014\u001Be\u001D\u001Bf}\u0007=6\u001F$VÛ§«²þ\u0080", "9\u0089t¦\u0088");

        /// <summary>
        /// Unlike most of the others, this regex and MarkerOrderRegex have no IgnoreCase option, so
        /// their matches are case-sensitive.
        /// </summary>
        private static readonly Regex TableRowRegex = new
            Regex(TableRowPattern, RegexOptions.Compiled);

        private static readonly string FixedPattern = Decode("", "ö\u000F^l\rfBßl½fÐ");

        private static readonly Regex FixedRegex = new
            Regex(FixedPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        private static readonly string
            EmphasisPattern = Decode("", "´£>\u0089ø]\u00A0`>1'=ÒV");

        private static readonly Regex EmphasisRegex = new
            Regex(EmphasisPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string StrongPattern = Decode("ï\u0095\u0089\u008B¾\u0096¯Ñ(X'=@T\u0003M\u0010c1d|\u0004KA++)Øð·³", "\u001E($]c\u0003)ôªtàû\u0083");

        private static readonly Regex StrongRegex = new
            Regex(StrongPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string
            MarkerOrderPattern = Decode("", "hqº\u000Fb<â\u0097\u001Ai39h:");

        private static readonly Regex MarkerOrderRegex = new
            Regex(MarkerOrderPattern, RegexOptions.Compiled);

        private static readonly string
            ArtifactPattern = Decode("?BK\u0004oFawuipIFXC¿§±¼·ÿÖ\u0098", "Q\u00907ýÄèà o©»");

        private static readonly Regex ArtifactRegex = new
            Regex(ArtifactPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string TaggedBlockPattern = Decode("", "");

        private static readonly Regex TaggedBlockRegex = new
            Regex(TaggedBlockPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string
            SimplePattern = Decode("/2wn\u007FY\u001Bc\u001F\u001Ab\td\\@", "M=H47ý");

        private static readonly Regex SimpleRegex = new
            Regex(SimplePattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string
            SeparatorPattern = Decode("Ô8i`ES\ru\u0015`l\u0017nfvNRI ÜÕþÊ·", "ÑçVììÔ¿\u00A0Yò£=bõ)");

        private static readonly Regex SeparatorRegex = new
            Regex(SeparatorPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string
            IndentPattern = Decode("Ô´¨Á;P}G\u000B\u0015s\u0014f\u001Awl\u0005\u000E;L(VóëõüöÈÊ\u0099×§¯¤íþÚÄ¯\u009E) `o%\u001Awm\u0006\u007F\u0014!\n\u007F9APG", "");

        /// <summary>
        /// RegexOptions.Compiled makes the compile cost part of type initialization. That cost is
        /// paid once and shared by every call.
        /// </summary>
        private static readonly Regex IndentRegex = new
            Regex(IndentPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
    }
}
