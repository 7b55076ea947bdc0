/*
 * Converts an HTML fragment to Markdown in three stages. First the HTML is parsed with
 * HtmlAgilityPack, its DOM is edited (paragraph markers added, nodes and attributes removed) and
 * serialized back to a string, and fixed text replacements are run over it. Next ReverseMarkdown
 * converts it, using custom converters registered for several tags. Finally the Markdown gets
 * regex rewrites and a line-by-line pass (ProcessLine) that rebuilds indentation, quote prefixes,
 * headings and table rows. ProcessLine calls ConvertHtmlToMarkdown again for table cells that hold
 * block markup, so the whole pipeline can run once per such cell.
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
using ReverseMarkdown.Converters;
using WelreLio.Utilities;
using WelreLio.Text;

namespace Ixlerio.Converters
{
    /// <summary>
    /// Stateless: every regex, marker and fixed string is a static readonly field built once when
    /// the type is first used. Because the regexes are compiled at that point, a pattern that fails
    /// to parse makes every member of this class throw a type initialization error.
    /// </summary>
    public static class HtmlToMarkdownConverter
    {
        /// <summary>
        /// Requires a non-null html, since the first step calls IndexOf on it. cleanLinks and
        /// extendedFormat switch optional steps on; codeOption is only passed through to the code
        /// converters and to recursive calls. The order of the text steps matters, because each one
        /// sees the output of the ones before it.
        /// </summary>
        public static string ConvertHtmlToMarkdown(string html, bool cleanLinks, bool extendedFormat, bool codeOption)
        {
            // Everything from the first NUL character onward is dropped before parsing, so text
            // after an embedded '\0' never reaches the output.
            if (html.IndexOf('\0') != -1)
            {
                html = html.Substring(0, html.IndexOf('\0'));
            }

            var newDoc = new HtmlDocument();
            newDoc.LoadHtml(html);

            // Checked on the freshly parsed DOM, before any edits below, and used only at the very
            // end to decide on the last replacement.
            var hasMarkerNode = HasMarkerNode(newDoc);
            var documentChanged = MarkParagraphs(newDoc);
            // The |= operator does not short-circuit, so RemoveNodes and RemoveAttributes always
            // run, even when an earlier step already reported a change.
            documentChanged |= RemoveNodes(newDoc);
            documentChanged |= RemoveAttributes(newDoc);
            var innerHtml = GetNodeInnerHtml(newDoc);
            Converter converter;
            var config = default(Config);
            string markdown;
            List<string> lines = null;
            StringBuilder builder = null;
            int num;
            string result;

            // Which HTML goes on is decided here. If the selected node exists, its inner HTML is
            // used; it is read after the edits above, so they are kept. If there is no such node
            // but an edit was made, the whole document is serialized. Otherwise the original
            // string is used as is.
            if (innerHtml != null)
            {
                html = innerHtml;
            }
            else if (documentChanged)
            {
                using (var ms = new MemoryStream())
                {
                    // The stream is written as UTF-8 and read back with the same encoding, so
                    // non-ASCII text round-trips.
                    newDoc.Save(ms, Encoding.UTF8);
                    // Rewinding is needed: after Save the position is at the end, and ReadToEnd
                    // would return an empty string.
                    ms.Seek(0, SeekOrigin.Begin);
                    using (var sr = new StreamReader(ms, Encoding.UTF8))
                    {
                        html = sr.ReadToEnd();
                    }
                }
            }

            // Runs before the link and markup replacements, so their patterns see the wrapped form
            // of bracketed text.
            html = WrapBracketed(html);

            // Link matches are swapped for LinkPlaceholder here and resolved after conversion (the
            // cleanLinks block further down), so the converter never treats them as links.
            if (cleanLinks)
            {
                html = html.Replace(Decode("", "zðêÊvb\u0011Êæ"), LinkPlaceholder);
                html = html.Replace(Decode("¡\u008BÛ\u008C³ü·ð", ""), Decode("\u000CUL{F", ""));
            }

            // Markup normalization comes before the fixed replacements below, so those
            // replacements match against its output.
            html = ReplaceMarkup(html);
            html = NormalizeProtocol(html);

            // Indent tabs are only added in extended format. The code converter registered later
            // is chosen by the same flag, so both steps change together.
            if (extendedFormat)
            {
                html = AddIndentTabs(html);
            }

            // These fixed replacements run in order on the HTML string. Several of them place
            // CodeFence between a prefix and a suffix, so those sequences come out of the
            // converter as fenced code.
            html = html.Replace(Decode("·ðë\u009E\u00AD\u0092ÀÐý", "j¬\u0002rwb-8Í"), Decode("®\u0097ÇÕþ", ",\u0002[\u001B\u0090ÁR"));
            html = html.Replace(Decode("È\u0099q4\u001B$pJ\u0013", "þ\u0089\u0089â"), Decode("¤\u0089Ó¯ô", "9»õÃQMI"));
            html = html.Replace(Decode("\u0087í¼¼éÔ", "¶RÍä\u009AÊ\u0083s"), Decode("\u0091\u009BÎ®÷", "M ±\u008E\u0097Hà") + CodeFence + Decode("]", "c\u001AßùsH¥\u0012"));
            html = html.Replace(Decode("F®çã¨\u0097", "å\u001EQ%\u0087#"), Decode("XD\u001D\u0015¾", "\rr5¯õ") + CodeFence + Decode("B", "TXÜ¾MÃº$\u0015\u0098×þ"));
            html = html.Replace(Decode("", "59Ì¦\u009AWE©\u0010à}ý"), CodeFence + Decode("£ÒÌÖ×§÷", "æ\u0099&ø&Cïû"));
            html = html.Replace(Decode("ÎÖuimzx\u001A", ""), Decode("¡\u008BßÓÛ¬¢ð", "ãrpÖ2_®çF") + CodeFence);
            html = html.Replace(Decode("", "ê®\u008Ej\u001A"), Decode("", ""));

            // Runs after the code-fence replacements, so a marked section is cut out together with
            // any fences inserted inside it.
            html = RemoveMarkedSections(html);


            // Setup Markdown
            config = new Config()
            {
                UnknownTags = Config.UnknownTagsOption.Bypass,
                GithubFlavored = true,
                RemoveComments = true,
                SmartHrefHandling = true
            };
            // In ReverseMarkdown, Bypass drops the tags it has no converter for but keeps their
            // inner content, and RemoveComments drops HTML comments. SmartHrefHandling lets links
            // whose text equals the URL be written as bare URLs.
            converter = new Converter(config);


            // Register essential converter overrides
            converter.Register(Decode("T*;'-", "<T$\u0088Ox"), new Converters.ClassAwareStrongConverter(converter));
            // Each Register call replaces the library's converter for one tag name with a
            // class-aware version that shares this converter instance, so nested content goes
            // through the same overrides.
            converter.Register(Decode("oVH", "|÷î¸&2ê\u001Cð,"), new Converters.ClassAwareBlockQouteConverter(converter));
            converter.Register(Decode("sr~", "ÄÄp\u0006¸áQÅ\u008CÚ·"), new Converters.ClassAwarePreConverter(converter));

            // Only one of the two code converters is registered for the tag, chosen by
            // extendedFormat. Both receive codeOption.
            if (extendedFormat)
            {
                converter.Register(Decode("", "ÖÙÃjÄs\u0003"), new Converters.ClassAwareCodeConverterIxlerio(converter, codeOption));
            }
            else
            {
                converter.Register(Decode("³·¯»", ""), new Converters.ClassAwareCodeConverter(converter, codeOption));
            }
            converter.Register(Decode("858", ""), new Converters.ClassAwareDivConverter(converter));
            converter.Register(Decode("", "\u000B\u001EiÏ\u009Ecw"), new Converters.ClassAwareLinkConverter(converter));
            // The table converter gets its own Converter built from the same config. That
            // converter has none of the overrides registered here, so table contents use the
            // library's default tag converters.
            converter.Register(Decode("enF", ""), new Converters.PandocStyleTableConverter(new Converter(config)));

            markdown = converter.Convert(html);


            // Resolves the placeholders set before conversion: a placeholder preceded by the given
            // text is deleted along with that text, and every remaining one is replaced. The
            // prefixed form must be handled first, or the plain replacement would consume it.
            if (cleanLinks)
            {
                markdown = markdown.Replace(Decode("¶óê¡", "f¦|\u0001×Áè'þ") + LinkPlaceholder, "");
                markdown = markdown.Replace(LinkPlaceholder, Decode("\u009A", "Ü\u0015ÔÉVº\u0016"));
            }

            markdown = markdown.Replace(Decode("SJ\u0016o\u000B\"67\u000B\"\u001C\u000EäûÍ÷îÁ\u0086\u009FÇ", ""), Decode("ÔÎÛÐG~rsOf@BX7\t3*\u0005JCK", ""));
            markdown = markdown.Replace(Decode("w\u0001?7/Q", "ì\u00A0[mFð0B\u009F@Ú"), Decode("\u007F>1[", ""));

            // Entity decoding happens only after conversion. Entities the converter left escaped
            // therefore become literal characters in the Markdown instead of being parsed as tags.
            markdown = WebUtility.HtmlDecode(markdown);

            markdown = markdown.Replace(Decode("\u0099\u0093", "ª*\u0097YÓ^\u0092Ð{"), Decode("©", "R¯Ø\u001CÕ}ªO)¶Í"));
            markdown = markdown.Replace(Decode("ÉÁ", "¬ÆØx<¡\u0082"), Decode("?", "©ÈæÛ\u001B\u0081"));
            // The order of these passes matters. EscapeEmphasis swaps two characters for
            // FirstPlaceholder and SecondPlaceholder. FirstPlaceholder is restored right after
            // FormatLabels and SecondPlaceholder right after FormatDefinitions, so each of those
            // two regex passes sees the placeholder, not the character.
            markdown = ReplaceLinks(markdown);
            markdown = EscapeEmphasis(markdown);
            markdown = FormatLabels(markdown);
            markdown = markdown.Replace(FirstPlaceholder, Decode("\u0015", ""));
            markdown = FormatDefinitions(markdown);
            markdown = markdown.Replace(SecondPlaceholder, Decode("N", "Ã/{¢&HAaÄ"));
            markdown = ReplaceFences(markdown);
            markdown = FormatImages(markdown);
            markdown = FormatDetails(markdown);
            markdown = RemoveMatches(markdown);
            markdown = TrimUnbalancedLines(markdown);

            // Lines are split on '\n' only, so any '\r' stays at the end of its line and affects
            // the EndsWith checks below.
            lines = Enumerable.ToList(markdown.Split(new[] { '\n' }));

            for (var i = 0; i < lines.Count; i++)
            {
                var line = lines[i];

                // A line that opens a construct without closing it is joined with the following
                // lines up to and including the first one that closes it. The search stops without
                // joining if a line with the blocking prefix comes first, or if no closing line
                // exists.
                if (line.StartsWith(Decode("o", "")) && !line.EndsWith(Decode("ó", "")))
                {
                    for (var j = i + 1; j < lines.Count; j++)
                    {
                        var nextLine = lines[j];
                        if (nextLine.StartsWith(Decode("W", "âÝ¡È\u0017B\u0080")))
                        {
                            break;
                        }
                        if (nextLine.EndsWith(Decode("¸", "Lyè\u0016Ìæù")))
                        {
                            var combinedLine = new StringBuilder();
                            combinedLine.Append(line);
                            for (var k = i + 1; k <= j; k++)
                            {
                                combinedLine.Append(lines[k]);
                            }

                            lines[i] = combinedLine.ToString();
                            lines.RemoveRange(i + 1, j - i);
                            break;
                        }
                    }
                }
            }

            builder = new StringBuilder();

            // Each line is rebuilt by ProcessLine and a separator is appended after it. An empty
            // first line is skipped entirely.
            for (var i = 0; i < lines.Count; i++)
            {
                var line = lines[i];
                if (i == 0 && line.Length == 0)
                {
                    continue;
                }

                // The neighbours are taken from the unprocessed list, so the table-row checks in
                // ProcessLine compare against the original previous line, not its rewritten form.
                var previousLine = i > 0 ? lines[i - 1] : "";
                var nextLine = i < lines.Count - 1 ? lines[i + 1] : "";

                line = ProcessLine(
                    line,
                    previousLine,
                    nextLine,
                    cleanLinks,
                    extendedFormat,
                    codeOption
                );

                builder.Append(line);
                builder.Append(Decode("h", ""));
            }

            // Trailing '\n' characters are counted from the end and then removed in one call. For
            // example, a builder ending in "x\n\n" gives num = 2. The loop stops at index 1, so
            // the character at index 0 is never counted.
            num = 0;
            for (var i = builder.Length - 1; i > 0; i--)
            {
                if (builder[i] != '\n')
                {
                    break;
                }
                num++;
            }
            if (num > 0)
            {
                builder.Remove(builder.Length - num, num);
            }

            result = builder.ToString();
            // Each marker is moved to the start of its own line and replaced. Block markers are
            // handled before section markers.
            result = ReplaceAtLineStart(result, BlockStartMarker, Decode("2", "\u001A2áêd\t\u000B"));
            result = ReplaceAtLineStart(result, SectionStartMarker, Decode("k", "ñ¶\"{°Z\u009C\u0010«J+®"));
            result = TrimMatchedSuffix(result);
            result = result.Replace(Decode("¤¿¶îçüÒ", "d§C_\u0091»E"), Decode("", ""));
            // The final replacement needs both a marker node in the original HTML and the global
            // JoinFencedBlocks setting.
            if (hasMarkerNode && MarkdownSettings.JoinFencedBlocks)
            {
                result = result.Replace(Decode("\u0012\u0015", "j.1N\u0085"), Decode("Ô", "\u0088üìl*\u000B5¤2ø£\u0001x"));
            }

            return result;
        }

        #region Private Utility Methods

        /// <summary>
        /// Only lines where the pattern matches an odd number of times are changed. On such a line,
        /// at most one leading character and one trailing character are removed, and only if the
        /// line does not start or end with the doubled form. Lines with an even count are left
        /// alone.
        /// </summary>
        private static string TrimUnbalancedLines(string text)
        {
            var lines = text.Split(new[] { '\n' });
            for (var i = 0; i < lines.Length; i++)
            {
                var line = lines[i];

                if (Regex.Matches(line, Decode("\u007F", "W\u0016YX\u001E¹q½ú8ê\u008ClF")).Count % 2 != 0)
                {
                    if (line.StartsWith(Decode("f", "9ø½\u0016\u0083Ë")) && !line.StartsWith(Decode("\u0083\u008A", "")))
                    {
                        line = line.Substring(1);
                    }

                    if (line.EndsWith(Decode("û", "¶c\u0091ï£ä£æ'\t\u0096á¤Æ¾ücò")) && !line.EndsWith(Decode("óú", "")))
                    {
                        line = line.Substring(0, line.Length - 1);
                    }
                }

                lines[i] = line;
            }

            return string.Join(Decode("j", ""), lines);
        }

        private static string TrimMatchedSuffix(string text)
        {
            // Match values must be at least five characters long, or Remove throws.
            return SuffixRegex.Replace(text, match =>
            {
                var val = match.Value;
                // Removes the three characters just before the last two. For "abcdefg" (length 7),
                // Remove(2) gives "ab" and Substring(5) gives "fg", so the result is "abfg".
                return val.Remove(val.Length - 5) + val.Substring(val.Length - 2);
            });
        }

        /// <summary>
        /// The result is a prefix (tabs, quote and heading markers) built in resultBuilder,
        /// followed by what is left of the line. For table cells, previousLine and nextLine are
        /// passed as null.
        /// </summary>
        private static string ProcessLine(string line, string previousLine, string nextLine, bool cleanLinks, bool extendedFormat, bool codeOption)
        {
            var resultBuilder = new StringBuilder();

            if (line == Decode("HIZWT", ""))
            {
                line = Decode("", "ÇÔÁB7ý");
            }

            // When the prefix matches and the line is longer than three characters, its first
            // three characters are replaced by a fixed prefix, and one character is removed
            // everywhere in the rest of the line.
            if (line.StartsWith(Decode("", ""), StringComparison.OrdinalIgnoreCase) && line.Length > 3)
            {
                line = Decode("ñøÿ", " |a\u0093¼\u0081") + line.Substring(3).Replace(Decode("R", ""), "");
            }

            int columns;
            // Lines that are not table rows get the line fix, token removal and leading-space
            // conversion below. Table rows keep their leading spaces here.
            if (!Ixlerio.Markdown.MarkdownHelper.IsTableRow(line, out columns))
            {
                line = FixLine(line);

                // Each four-character token found (case-insensitive) is removed. A separator is
                // put in its place only when neither side is whitespace; the start and end of the
                // line count as whitespace. For "ab" + token + "cd" the separator is added; for "
                // " + token + "cd" it is not. After each edit the search starts again from the
                // beginning of the line.
                var startingIndex = line.IndexOf(Decode("þ«¢é", "©\u0099¨Ö\u0098¾"), StringComparison.OrdinalIgnoreCase);
                while (startingIndex != -1)
                {
                    int beforeIndex = startingIndex - 1, afterIndex = startingIndex + 4;

                    var hasWhitespaceBefore = false;
                    var hasWhitespaceAfter = false;

                    if (beforeIndex < 0 || WelreLio.Text.CharacterClasses.IsWhitespace(line[beforeIndex]))
                    {
                        hasWhitespaceBefore = true;
                    }

                    if (afterIndex >= line.Length || WelreLio.Text.CharacterClasses.IsWhitespace(line[afterIndex]))
                    {
                        hasWhitespaceAfter = true;
                    }

                    var shouldAddSpace = !hasWhitespaceBefore && !hasWhitespaceAfter;
                    line = line.Substring(0, startingIndex) + (shouldAddSpace ? Decode("¨", "\u001DGî5¯'[") : "") + line.Substring(startingIndex + 4);

                    startingIndex = line.IndexOf(Decode("ò·®Ý", ""), StringComparison.OrdinalIgnoreCase);
                }

                // Every full run of four leading spaces becomes one tab. Two or three leftover
                // spaces are kept, and a single leftover space is dropped. For example, six spaces
                // give one tab and two spaces, and nine spaces give two tabs.
                var trimmedLine = 0;
                var count = 0;
                for (; trimmedLine < line.Length; trimmedLine++)
                {
                    if (line[trimmedLine] != ' ')
                    {
                        break;
                    }

                    count++;
                    if (count == 4)
                    {
                        resultBuilder.Append('\t');
                        count = 0;
                    }
                }

                if (count > 1)
                {
                    while (count > 0)
                    {
                        resultBuilder.Append(' ');
                        count--;
                    }
                }

                // The leading spaces are cut off the line. The tabs and spaces that replace them
                // sit in resultBuilder and are put back in front of the line on return.
                line = line.Substring(trimmedLine);
            }

            // Quote-style lines: each further two-character unit after the first adds one level to
            // the prefix. Then BoxMarker or QuoteMarker, which MarkParagraphs inserted into
            // paragraphs, is consumed and turned into its own two-character prefix; if neither is
            // there, a default prefix is used.
            if (line.StartsWith(Decode("\u0095\u009F", "`BTÁ\u008B\t"), StringComparison.OrdinalIgnoreCase))
            {
                var extraIndent = 0;
                var endQuote = 0;
                // The strict less-than test means a unit is only counted if at least one character
                // follows it, so Substring never reads past the end. The first unit is checked at
                // offset 2, then at 4, 6 and so on.
                while ((endQuote + 2 + (extraIndent * 2) + 2 < line.Length) && (line.Substring(endQuote + 2 + (extraIndent * 2), 2) == Decode("Ñ$", "4³\u009By\r5ý\u008EÑÏL]à\u000B>")))
                {
                    extraIndent++;
                    resultBuilder.Append(Decode("n", "úÝ\u001Dq\u000FÄá"));
                }

                endQuote += 2 + (extraIndent * 2);

                var value = line.Substring(endQuote);
                if (value.StartsWith(BoxMarker))
                {
                    endQuote += BoxMarker.Length;
                    resultBuilder.Append(Decode("±\u0081", ""));
                }
                else if (value.StartsWith(QuoteMarker))
                {
                    endQuote += QuoteMarker.Length;
                    resultBuilder.Append(Decode("\u0090ä", "f\u0015\u008B¶Ø\t±"));
                }
                else
                {
                    resultBuilder.Append(Decode("-.", ""));
                }

                line = line.Substring(endQuote);
            }

            // The seven-character prefix is cut off (Substring(7)) and a two-character prefix is
            // added to resultBuilder in its place.
            if (line.StartsWith(Decode("t;\u0015\u000B\u0002N\\", "¾Q8\ntà`ì"), StringComparison.OrdinalIgnoreCase))
            {
                resultBuilder.Append(Decode("áò", "@uì)õ¤\u0012ÌCß"));
                line = line.Substring(7);
            }

            if (line.StartsWith(Decode("ýq", "\u0017ÄC+\u0017©ó"), StringComparison.OrdinalIgnoreCase))
            {
                resultBuilder.Append(Decode("\u008A\u0087", "=W¹Rrrp^"));
                line = line.Substring(2);
            }

            // If GetHeadingIndent finds indentation in the heading text, the heading is rebuilt as
            // that many indent units, then the hashes, a separator and the remaining text. Without
            // indentation the line stays as it is.
            var headingLevel = Ixlerio.Markdown.MarkdownHelper.GetHeadingLevel(line);
            if (headingLevel > 0)
            {
                var indent = Ixlerio.Markdown.MarkdownHelper.GetHeadingIndent(line.Substring(headingLevel + 1), out string headingText);

                if (indent > 0)
                {
                    var b = new StringBuilder();
                    for (var i = 0; i < indent; i++)
                    {
                        b.Append(Decode("Â$", ""));
                    }

                    b.Append('#', headingLevel);
                    b.Append(Decode("±", "n\u0087XC%Y7e"));
                    b.Append(headingText);
                    line = b.ToString();
                }
            }

            // Tested again after the rewrites above, because they may have changed the start of
            // the line.
            if (Ixlerio.Markdown.MarkdownHelper.IsTableRow(line, out columns))
            {
                // A table row with no table row directly above or below it gets an extra prefix
                // first.
                if (!Ixlerio.Markdown.MarkdownHelper.IsTableRow(nextLine, out columns) && !Ixlerio.Markdown.MarkdownHelper.IsTableRow(previousLine, out columns))
                {
                    resultBuilder.Append(Decode("»²ß", "\n\u009F°m%îÇ`\u0082"));
                }

                // Handle Tables
                var rowData = line.Split(new[] { '|' });
                // Splitting on '|' and skipping the last piece means "|a|b|" gives the pieces "",
                // "a", "b", "". Index 0 is replaced by the fixed opening, "a" and "b" are
                // processed, and the trailing "" is never read.
                var result = new StringBuilder();

                for (var i = 0; i < rowData.Length - 1; i++)
                {
                    if (i == 0)
                    {
                        result.Append(Decode("L", "îþÇz6Yª\u000CÅOÃ\u0092Ñ\u0081\u00AD"));
                    }
                    else
                    {
                        var row = rowData[i].Trim();

                        // Cells with block markup go through the whole ConvertHtmlToMarkdown
                        // pipeline recursively, and the line breaks in its output become CellBreak
                        // so the cell stays on one row. Other cells are split on a four-character
                        // separator, and each part goes through ProcessLine without neighbours.
                        if (ContainsBlockMarkup(row))
                        {
                            row = ConvertHtmlToMarkdown(row, cleanLinks, extendedFormat, codeOption).Replace(Decode("\u0003", "ÐrîÖ5ß£"), Ixlerio.Markdown.MarkdownHelper.CellBreak);
                        }
                        else
                        {
                            var cells = row.Split(new[] { Decode("Î\u009Bs6", "") }, StringSplitOptions.None);
                            for (var j = 0; j < cells.Length; j++)
                            {
                                cells[j] = ProcessLine(cells[j], null, null, cleanLinks, extendedFormat, codeOption);
                            }
                            row = string.Join(Ixlerio.Markdown.MarkdownHelper.CellBreak, cells);
                        }

                        // Separators at either end of the cell are trimmed before doubled
                        // CellBreaks are collapsed in a single Replace pass.
                        row = TrimSeparators(row);
                        row = row.Replace(Ixlerio.Markdown.MarkdownHelper.CellBreak + Ixlerio.Markdown.MarkdownHelper.CellBreak, Ixlerio.Markdown.MarkdownHelper.CellBreak);
                        result.Append(row);
                        result.Append(Decode("\u001C", ""));
                    }
                }

                line = result.ToString();
            }

            return resultBuilder + line;
        }

        private static string TrimSeparators(string text)
        {
            // Each loop step removes exactly four characters from the front (and in the second
            // loop from the back). This assumes every separator it tests for is four characters
            // long.
            while (text.StartsWith(Decode("O\u0018ó¶", "")) || text.StartsWith(Ixlerio.Markdown.MarkdownHelper.CellBreak))
            {
                text = text.Substring(4);
            }

            while (text.EndsWith(Decode("\u00A0ÁØ\u008F", "êïïÑ")) || text.EndsWith(Ixlerio.Markdown.MarkdownHelper.CellBreak))
            {
                text = text.Remove(text.Length - 4);
            }

            return text;
        }

        /// <summary>
        /// Copies the text but leaves out each section from a start marker through three characters
        /// past the start of the next end marker. If a start marker has no end marker after it, the
        /// search stops and everything from that marker on is kept.
        /// </summary>
        private static string RemoveMarkedSections(string text)
        {
            var sb = new StringBuilder();
            var lastPos = 0;

            while (true)
            {
                var ix = text.IndexOf(Decode("ó÷ðÉ", ""), lastPos);
                if (ix == -1)
                {
                    break;
                }

                // The end marker is searched from the start marker's own position, not from after
                // it.
                var ix2 = text.IndexOf(Decode("1\u000E\u0014", "k*w\u000FIBzõ;ÓáÝ"), ix);
                if (ix2 == -1)
                {
                    break;
                }

                sb.Append(text.Substring(lastPos, ix - lastPos));

                lastPos = ix2 + 3;
            }

            sb.Append(text.Substring(lastPos));

            return sb.ToString();
        }

        /// <summary>
        /// Lowercases the text and removes one token first. It returns true when the text both
        /// starts and ends with the bracketing characters, or contains any of three tokens;
        /// otherwise the result depends on whether a fourth token is present.
        /// </summary>
        private static bool ContainsBlockMarkup(string text)
        {
            text = text.ToLowerInvariant().Replace(Decode("Ë\u009Ct3", "»z´\rÅ\u0010L"), "");
            if (
                (!text.StartsWith(Decode("<", "ÏÙ\u001C:\u0094?§Y")) || !text.EndsWith(Decode("Ë", "Q~ØM-"))) &&
                !text.Contains(Decode("&TD\u0011", "óAa\u0083ð\u000CâD8")) &&
                !text.Contains(Decode("È\u0097j4", ":\tßÑTBÖ")) &&
                !text.Contains(Decode("\u001A]\n", "Uö\u008FJ_ªúÈZ"))
            )
            {
                return text.Contains(Decode("", "#Dâ\u0082hT^]$"));
            }

            return true;
        }
        #endregion Private Utility Methods

        /// <summary>
        /// Returns fallback plus a fixed suffix when the trimmed value does not match. On a match,
        /// the three named groups are parsed as decimal integers.
        /// </summary>
        public static string ToHexColor(string value, string fallback)
        {
            var regex = new Regex(Decode("yu{|T\u0011i\u0014\u001F9np`Z?J ²¤©Êå\u0094\u0080\u0080Çè\u0094¼éñ¸\u0098ÍÑ>4H(F\u0014\u0006\u000Bd;vbf!J6\u0002GSÚþ«³\u009D\u0095ò\u0089åõáê\u0087\u009AÙÃÅ\u0080,P`%}\u0001", ""));
            var match = regex.Match(value.Trim());

            if (!match.Success)
            {
                return fallback + Decode("ñ", "Ñ<ñÊÒ\u0099æé\"");
            }

            var r = int.Parse(match.Groups[Decode("³", "\u0016\u001CJe~")].Value);
            var g = int.Parse(match.Groups[Decode("+", "I\u001A\rûM5¼é»@")].Value);
            var b = int.Parse(match.Groups[Decode("ú", "")].Value);

            // Convert.ToString with base 16 gives lowercase digits, and PadLeft only adds zeros.
            // So 255, 8 and 0 become "ff", "08" and "00", while a value of 256 would produce three
            // digits, "100".
            return Decode("°", "G\u000FÕg0è") +
                   Convert.ToString(r, 16).PadLeft(2, '0') +
                   Convert.ToString(g, 16).PadLeft(2, '0') +
                   Convert.ToString(b, 16).PadLeft(2, '0') +
                   Decode("ò", "");
        }

        #region Convert HTML to Markdown Utility Methods

        /// <summary>
        /// True only when the XPath finds a node and its inner HTML contains the given text.
        /// </summary>
        private static bool HasMarkerNode(HtmlDocument document)
        {
            var node = document.DocumentNode.SelectSingleNode(Decode("èá½¹\u0082\u008E", "Ùª±\u0091»]ª\u0013¦Èâ¿CE"));
            return
                node != null &&
                node.InnerHtml.Contains(Decode("", ""));
        }

        /// <summary>
        /// Inside each element that has the required name and attribute value, every descendant
        /// paragraph element gets BoxMarker or QuoteMarker put in front of its inner HTML,
        /// depending on an attribute. ProcessLine later turns these markers into line prefixes.
        /// </summary>
        private static bool MarkParagraphs(HtmlDocument document)
        {
            var result = false;

            foreach (var container in document.DocumentNode.Descendants()
            .Where(node => node.NodeType == HtmlNodeType.Element)
            .Where(node =>
                node.Name == Decode("\u00AD³", "")
                && node.GetAttributeValue(Decode("\u0094\u0092g~g", "\u0014AÀá\u009EY"), "") == Decode("N\\^!\"<>-\u0011", "O\u008EöX\u0011")))
            {
                foreach (var paragraph in container.Descendants()
                    .Where(node => node.NodeType == HtmlNodeType.Element)
                    .Where(node => node.Name == Decode("\\^", "\u00858÷zi\n\u0093ú*F")))
                {
                    // Paragraphs that already start with either marker are skipped. A paragraph
                    // reached through two matching nested containers is therefore marked only
                    // once.
                    if (!paragraph.InnerHtml.StartsWith(BoxMarker)
                        && !paragraph.InnerHtml.StartsWith(QuoteMarker))
                    {
                        var isBox = paragraph.GetAttributeValue(Decode("\u0018âþðµüÎÈ×Ð§\u00AD", "ùÐ\u008C%\u0014P"), "") == Decode("", "â\u0006À6dG");

                        paragraph.InnerHtml =
                            (isBox ? BoxMarker : QuoteMarker)
                            + paragraph.InnerHtml;

                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// HtmlAgilityPack's SelectNodes returns null, not an empty list, when nothing matches. So
        /// this reports a change only when at least one node was removed.
        /// </summary>
        private static bool RemoveNodes(HtmlDocument document)
        {
            var nodes = document.DocumentNode.SelectNodes(Decode("V¯äáøñÆÄÅ\u0090\u0096", "3X5¸Ï/ë\u0005£îøgì\u00106"));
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

        private static bool RemoveAttributes(HtmlDocument document)
        {
            var result = false;

            // Only elements that have the attribute are visited, so the result is true only when
            // some element's attribute was actually removed.
            foreach (var element in document.DocumentNode.Descendants()
            .Where(node => node.NodeType == HtmlNodeType.Element)
            .Where(node => node.Name == Decode("Ã", "") && node.GetAttributeValue(Decode("ëã÷î×", "i²\u008Aá|\u000Bo´Åb\u0082"), null) != null))
            {
                element.Attributes.Remove(Decode("", "¬õêZl\tÎ"));
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns null when the XPath finds no node, which tells the caller to use the whole
        /// document instead.
        /// </summary>
        private static string GetNodeInnerHtml(HtmlDocument document)
        {
            var node = document.DocumentNode.SelectSingleNode(Decode("\u009D\u0096¢¨ª¬", "Â\u0008;¬6;)÷Ó\u009DÛ\u008F\""));

            if (node != null)
            {
                return node.InnerHtml;
            }

            return null;
        }

        private static string FixLine(string line)
        {
            // The IsMatch check lets lines without a match come back as the same string, with no
            // Replace call.
            if (RegexHelper.IsMatch(LineFixRegex, line))
            {
                return LineFixRegex.Replace(line, Decode("O", "\u001AìD$\u0096[Ý¢\u000B\u0083ÖÒÀ"));
            }

            return line;
        }

        private static string WrapBracketed(string text)
        {
            return BracketRegex.Replace(text, match =>
            {
                // The first and last characters of each match are swapped for fixed opening and
                // closing text. A match shorter than two characters would make Substring throw.
                return Decode("\u000C]L\u0004", "") + match.Value.Substring(1, match.Value.Length - 2) + Decode("\u000EHB\u0006", "å´c*F");
            });
        }

        private static string ReplaceFences(string text)
        {
            return FenceRegex.Replace(text, match =>
            {
                // Only matches exactly two characters longer than CodeFence are replaced with
                // fixed text; every other match is deleted.
                return match.Value.Length - CodeFence.Length != 2 ? "" : Decode("ª", "Ö\u001AÆè`\u0091G¾/Éy");
            }
            );
        }

        private static string EscapeEmphasis(string text)
        {
            return EmphasisRegex.Replace(text, match =>
            {
                // Only group 2 gets the character swaps. The output is rebuilt from fixed text,
                // group 1 and the altered group 2, so anything else in the match is dropped.
                var remainder = match.Groups[2].Value;
                remainder = remainder.Replace(Decode("Ü", ""), FirstPlaceholder);
                remainder = remainder.Replace(Decode("Õ", "£õâ\u000EÎøÜ"), SecondPlaceholder);

                return Decode("[", "pS¡\u009A]`O=×#\u0007\u0087¶aL") + $"{match.Groups[1]}" +
                       Decode("\u008Aö", "") + remainder + Decode("O", "");
            });
        }

        private static string ReplaceLinks(string text)
        {
            return LinkRegex.Replace(text, match =>
            {
                // Every match becomes the same fixed text, so the captured link content is thrown
                // away.
                return Decode("EVW¤¡\u0098", "oiÙ¼(\u001D&Õä³°èö");
            });
        }

        private static string FormatLabels(string text)
        {
            return LabelRegex.Replace(text, match =>
            {
                // Which output is built depends on whether group 2 captured anything: groups 4 and
                // 6 when it is empty, otherwise groups 1 and 3, each pair joined by a fixed
                // separator.
                return match.Groups[2].Length <= 0 ?
                    match.Groups[4].Value + Decode("E\r", "\u0010º§¦ô«¯\u0085°") + match.Groups[6].Value :
                    match.Groups[1].Value + Decode("®Ô", "R\u0081ÅY´vji½\u0002d*z") + match.Groups[3].Value;
            });
        }

        private static string FormatDefinitions(string text)
        {
            return DefinitionRegex.Replace(text, match =>
            {
                // Same selection rule as FormatLabels, but on DefinitionRegex with its own
                // separators. It runs after FirstPlaceholder has been restored.
                return match.Groups[2].Length <= 0 ?
                    match.Groups[4].Value + Decode("uo", "d*ÀÙz§9\u00183¤") + match.Groups[6].Value :
                    match.Groups[1].Value + Decode("Cy", "0Ó/ëE¸¼ólVÖ\u0094") + match.Groups[3].Value;
            });
        }

        private static string FormatImages(string text)
        {
            return ImageRegex.Replace(text, match =>
            {
                // The output is rebuilt from groups 1, 3 and 4 with fixed text between them; group
                // 2 is not used.
                return Decode("¼", "\u0013\u000Cj^\u0094°õI") + match.Groups[1].Value +
                       Decode("7", "") + match.Groups[3].Value + Decode("Ù£", "") +
                       match.Groups[4].Value + Decode("\u009F", "");
            });
        }

        private static string RemoveMatches(string text)
        {
            return CleanupRegex.Replace(text, string.Empty);
        }

        /// <summary>
        /// Each occurrence of find is replaced, with a line break added before it unless it is at
        /// the start of the text or already follows '\n'. A space is added after it unless it ends
        /// the text or a space already follows. For example, "a" + find + "b" becomes "a\n" +
        /// replacement + " b".
        /// </summary>
        private static string ReplaceAtLineStart(string text, string find, string replacement)
        {
            var result = new System.Text.StringBuilder();
            var lastPos = 0;

            for (; lastPos < text.Length;)
            {
                var ix = text.IndexOf(find, lastPos);
                if (ix == -1)
                {
                    result.Append(text.Substring(lastPos));
                    break;
                }

                result.Append(text.Substring(lastPos, ix - lastPos));

                // Make sure it's preceded by a \n
                if (ix != 0)
                {
                    if (text[ix - 1] != '\n')
                    {
                        result.Append('\n');
                    }
                }

                result.Append(replacement);

                var ixEnd = ix + find.Length;
                if (ixEnd < text.Length && text[ixEnd] != ' ')
                {
                    result.Append(' ');
                }

                // Scanning resumes after the matched marker, so text that the replacement adds is
                // never searched.
                lastPos = ixEnd;
            }

            return result.ToString();
        }

        private static string FormatDetails(string text)
        {
            return DetailsRegex.Replace(text, match =>
            {
                var tags = match.Groups[2].Value;
                var content = match.Groups[6].Value;
                // The captured content (group 6) is written twice, once in each of two fixed
                // frames, and the tags from group 2 go in front.
                return Decode("T7F", "¥i\u008CsmÞã.\r£FY") + tags + Decode("ãí¤§®\u0091\u009BÕÙÒlat4XGZBH&.|:\u000F\nA\u0003\u0015¬", "ÍÛÂRQ¥\u000BìÛÇIP2") + content + Decode("", "2Á÷=¤\u0098Ûz") + content + Decode("«", "ÊD\u0096Ü\u0017e\u00A0¿½Ãñ");
            });
        }

        private static string ReplaceMarkup(string text)
        {
            return MarkupRegex.Replace(text, Decode("j?\u0016U", "õW$ä\u0092\u0084ïÂAè"));
        }

        private static string NormalizeProtocol(string text)
        {
            return ProtocolRegex.Replace(text, match =>
            {
                return Decode("n;\u0012Yd", "");
            });
        }

        private static string AddIndentTabs(string text)
        {
            return IndentRegex.Replace(text, match =>
            {
                var sb = new StringBuilder();
                if (Int32.TryParse(match.Groups[1].Value, out int msg))
                {
                    // Group 1 is parsed as an integer, and one indent unit is added per full 30:
                    // 75 gives two units and 29 gives none. Text that does not parse, or a
                    // negative value, adds nothing.
                    var j = msg / 30;
                    for (var i = 0; i < j; i++)
                    {
                        sb.Append(Decode("\u0006\u001F", "\u0085<~÷ä"));
                    }
                }

                // Matches starting with the given prefix (case-insensitive) are returned as they
                // are, so the units built above are thrown away for them.
                if (match.Value.StartsWith(Decode("¯öÈ\u0088", "!C$\u000B%Õ\"M"), StringComparison.OrdinalIgnoreCase))
                {
                    return match.Value;
                }
                else
                {
                    return match.Value + sb;
                }
            });
        }

        #endregion Convert HTML to Markdown Utility Methods

        /// <summary>
        /// Null or empty gives false, and only the ' ' character counts, so a tab makes the result
        /// false.
        /// </summary>
        public static bool IsOnlySpaces(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            for (var i = 0; i < text.Length; i++)
            {
                if (text[i] != ' ')
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Looks only at top-level nodes, with names lowercased. Nodes of one name are skipped and
        /// nodes of a second name are counted; any other node gives false at once. The result is
        /// true only when exactly one node was counted.
        /// </summary>
        public static bool HasSingleElement(string html)
        {
            var doc = new HtmlDocument();
            doc.LoadHtml(html);

            var count = 0;
            foreach (var node in doc.DocumentNode.ChildNodes)
            {
                var name = node.Name.ToLower();
                if (name == Decode("ÿüÔÆ", ""))
                {
                    continue;
                }

                if (name == Decode("\u0090lo", "&\u0006ëá\tfÖ\u0002"))
                {
                    count++;
                }
                else
                {
                    return false;
                }
            }

            return count == 1;
        }

        /// <summary>
        /// A key shorter than four characters returns the text unchanged. Otherwise the seed is the
        /// sum of the first four key characters, truncated to a char. Character i is XORed with
        /// (seed + 7i) % 255, because % binds tighter than ^. For a seed of 10, character 0 is
        /// XORed with 10 and character 1 with 17.
        /// </summary>
        private static string Decode(string text, string key)
        {
            if (key.Length < 4) return text;
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        /// <summary>
        /// Static readonly fields are initialized in the order they are written. Each pattern
        /// string must therefore stay above the Regex built from it, or the Regex constructor would
        /// get null.
        /// </summary>
        private static readonly string LinkPlaceholder = Decode("", "");
        private static readonly string BoxMarker = Decode("", "Hã?)Ãz\u001AÞb¤");
        private static readonly string QuoteMarker = Decode("FM5XJLS\\\\*4\u00064\u0002\0\n\u0015\u0016áïßøÒÌËÇ\u009D\u0083\u008A", "¨i\u0016ÝÐÑ\u0015ÊÄ");
        internal static readonly string BlockStartMarker = Decode("£ªÐµai{tp`BT[T$\",\u0018\n\u000C\u0013\u001C\u001BáÁòèÊÍÝ\u0097ý\u0084", "");
        internal static readonly string SectionStartMarker = Decode("", "½2³¯ì\u001DÇß");
        private static readonly string CodeFence = Decode("", "Þ×Äº¤;Ö¶Ä[7~í");
        public static readonly string FirstPlaceholder = Decode("", "");
        public static readonly string SecondPlaceholder = Decode("ª±ÙTfi@rGOCK\\)?1z\")", "");

        private static readonly string SuffixPattern = Decode("=6\u0005R#¬\u00ADÈõù\u0084ì\u009Cãå", "");
        /// <summary>
        /// Multiline makes ^ and $ in this pattern match at every line, which matters because it
        /// runs on the whole joined result.
        /// </summary>
        private static readonly Regex SuffixRegex = new Regex(SuffixPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);

        private static readonly string LineFixPattern = Decode("XVe8B\u000C\u0011VI|\u0012\u000C#~8G", "");
        private static readonly Regex LineFixRegex = new Regex(LineFixPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string BracketPattern = Decode("", ".Ç\u009DOÀt\u0094æ");
        private static readonly Regex BracketRegex = new Regex(BracketPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string FencePattern = Decode("", "R\u0092Óê³*°5\u0014|ª");
        private static readonly Regex FenceRegex = new Regex(FencePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string EmphasisPattern = Decode("ÓÍµÿõî×\u009C\u009A\u0093ÿãÊ¶¬¤(/UK@Mv\u0018e\u0015yd\u0008r", "");
        /// <summary>
        /// Unlike most patterns here, EmphasisRegex and ImageRegex are case-sensitive.
        /// </summary>
        private static readonly Regex EmphasisRegex = new Regex(EmphasisPattern, RegexOptions.Compiled);

        private static readonly string LinkPattern = Decode("\u0014y\u0004c\u0004\u001F(E«¶¸ºå\u0096\u0080ÎÆ\u009E³üú\u00A0ÍÃ®ÅczS(4\u001B\u000F", "ñ¯p8\u0087õ\u008C(");
        /// <summary>
        /// Multiline lets the anchors in this pattern match at each line of the converted Markdown.
        /// </summary>
        private static readonly Regex LinkRegex = new Regex(LinkPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);

        private static readonly string LabelPattern = Decode("\u001C`\u001E\u001E\r+\0LD^S©Ôø¿á\u008C÷Å\u0090èêçý\u0087¿½¬\u0084$.", "óüÆ|×%\r.%\u0098\u001F÷");
        private static readonly Regex LabelRegex = new Regex(LabelPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string DefinitionPattern = Decode("B*$(ÛñÊ²\u008Aö\u0099\u009Fâ²å¯ò½\u009FÆÞ¢,$HFvuS\u0012\u0014", "");
        private static readonly Regex DefinitionRegex = new Regex(DefinitionPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string ImagePattern = Decode("", "\u0093ÃÌyÑl3s\u00833W$:");
        private static readonly Regex ImageRegex = new Regex(ImagePattern, RegexOptions.Compiled);

        private static readonly string CleanupPattern = Decode("\u000Fr[\u0014\u001F6qgeY@YV¨³¯·¡\u008C\u0087ïÆè", "");
        private static readonly Regex CleanupRegex = new Regex(CleanupPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string DetailsPattern = Decode("Âª¦!ZrK5\u007Fq\u0019ca\u001A#\u000F\u0006H@-+V\u00ADäçîÑ\u0092ó\u0099áë·º\u00AD\u0094\u0097\u009DÏ\u00A0+W=0\u0008^A@H6\u0016\u007F:::B\u0008\u000CõþÌ¹çÊÙÇÏ£\u00ADáµ²\u0089·ÝÑvi{uux\u0014D\u0004<\"#79\u00076^QV®ÑÇ±\u008Bõ\u0099", "?ÀÃ'\u0089åÇÔ%\u009DÇ");
        private static readonly Regex DetailsRegex = new Regex(DetailsPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string MarkupPattern = Decode("XK\u001C÷Ðà°ú\u0088ó\u0099àûõû", "øX÷'C");
        private static readonly Regex MarkupRegex = new Regex(MarkupPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string ProtocolPattern = Decode("", "");
        private static readonly Regex ProtocolRegex = new Regex(ProtocolPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string IndentPattern = Decode("Í£^;0Ir~\0\u000Cd\u001D\u001D\u0013he>\u0007,U#¯üòþÅÁÁÑ\u0090¨®´\u00ADÚÇÑÝ\u00A0` ;iX\u001C\u0011nb\u007Ft\r6\u0003D0^Y¼", "këj0\u000F\u0008p");
        private static readonly Regex IndentRegex = new Regex(IndentPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
    }
}
