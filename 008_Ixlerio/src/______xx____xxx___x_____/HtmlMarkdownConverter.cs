/*
 * Converts an HTML fragment to Markdown in three stages. First, HtmlAgilityPack edits the parsed
 * document: it prefixes marker strings onto certain child elements and removes selected nodes and
 * attributes, and it can narrow the input to one selected node's inner HTML. Second, regex and
 * literal substitutions rewrite the HTML string and plant placeholder tokens. Third,
 * ReverseMarkdown converts the result with custom tag converters registered, and the Markdown text
 * is post-processed line by line, where planted tokens are restored, removed or turned into line
 * prefixes. The only shared state is static readonly strings and compiled Regex objects built
 * through DecodeString. ProcessLine calls ConvertHtml again for table cells that hold markup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using System.Net;
using ReverseMarkdown;
using System.IO;
using _xx_x___x_xxx___x___xx_x = Ixlerio.___x_xx_x_xxx_xx_xxxxxx_.ByPassTagConverter;
using __x_____x__xx___xxxxxx_ = Ixlerio.Converters.ClassAwareStrongConverter;
using __xxxx__xx__xxx_x_x__xx = Ixlerio.Converters.ClassAwareBlockQouteConverter;
using _x_xx_xx__xxxx__x_x_x = Ixlerio.Converters.ClassAwarePreConverter;
using _xxx___xxx__x__x_xx____x = Ixlerio.Converters.ClassAwareCodeConverterIxlerio;
using _xxxxx_x_____xxx_x_x__x = Ixlerio.Converters.ClassAwareCodeConverter;
using ___x__x_xxx_x_x__x_x___ = Ixlerio.Converters.ClassAwareDivConverter;
using _x_x_x_x______xx_x__xx_x = Ixlerio.Converters.ClassAwareLinkConverter;
using _xxx___xx___x__x_x_x___ = Ixlerio.Converters.PandocStyleTableConverter;

namespace Ixlerio.______xx____xxx___x_____
{
    /// <summary>
    /// All state lives in static readonly fields set once during type initialization, and no method
    /// here writes to them after that.
    /// </summary>
    public static class HtmlMarkdownConverter
    {
        /// <summary>
        /// Runs the whole pipeline on one fragment. replaceVideos turns on the MediaToken round
        /// trip. handlePreBlocks turns on indent markers and chooses which code converter is
        /// registered. codeBlockOption is passed straight to that converter. html must not be null,
        /// because the first call on it is IndexOf.
        /// </summary>
        public static string ConvertHtml(string html, bool replaceVideos, bool handlePreBlocks, bool codeBlockOption)
        {
            // Everything from the first NUL character onward is dropped, so "ab\0cd" becomes "ab"
            // before parsing.
            if (html.IndexOf('\0') != -1)
            {
                html = html.Remove(html.IndexOf('\0'));
            }

            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(html);

            // Checked before any DOM edit, so it sees the document as given. The result is used
            // only at the very end, together with MarkdownSettings.JoinFencedBlocks.
            bool hasMarker = DocumentHasMarker(document);
            // With |= the right-hand call is always evaluated, so every DOM pass runs even when an
            // earlier one already reported a change.
            bool documentChanged = MarkTaskItems(document);
            documentChanged |= RemoveTaggedElements(document);
            documentChanged |= RemoveSelectedNodes(document);
            documentChanged |= StripElementAttributes(document);

            // When the selector finds a node, its inner HTML replaces the whole input, and it
            // already includes the DOM edits above. Otherwise the document is reserialized only if
            // some pass changed it, so untouched input keeps its exact original text.
            string selectedHtml = GetSelectedInnerHtml(document);
            if (selectedHtml != null)
            {
                html = selectedHtml;
            }
            else if (documentChanged)
            {
                html = DocumentToString(document);
            }

            // String-level cleanup starts only after the DOM stage has produced its final HTML
            // text.
            html = RemoveUnwantedMarkup(html);
            html = WrapMatches(html);

            // Plants MediaToken in place of a fixed substring so that it passes through
            // ReverseMarkdown as plain text. After conversion, the token is removed together with
            // a fixed prefix, and any remaining copies are replaced.
            if (replaceVideos)
            {
                html = html.Replace(DecodeString("¾ù®±ðÇßÃ\u0081ýç¿è×", ""), MediaToken);
                html = html.Replace(DecodeString("þæ\u00A0éÔÙ\u009CÍ", ""), DecodeString("Åcz1\u001C", ""));
            }

            html = ApplySubstitutePattern(html);
            html = ApplyFixedReplacement(html);

            // Indent markers are added only when pre blocks are handled, and the same flag later
            // selects the code converter.
            if (handlePreBlocks)
            {
                html = AddIndentMarkers(html);
            }

            // Fixed literal rewrites run in this order. Several of them insert SpacingToken, which
            // ReplaceSeparators later measures after conversion.
            html = html.Replace(DecodeString(".{R\u0019$\tI/t", "oÉX\u0080\u0097\u0016³YKª,9?×"), DecodeString("Åê¨\u0088Õ", "Y#¸\u009A£ó\u009ASÓ"));
            html = html.Replace(DecodeString("w0+^mR\u001A\u0010½", "\u007Fr\u009A¾1¹"), DecodeString("An6\u000CY", "Q\u0013\u009DI±æ"));
            html = html.Replace(DecodeString("/5TD\u0011<", "\u0098~Å6f\u001C£"), DecodeString(",8kI\u0012", "")
                                                                              + SpacingToken
                                                                              + DecodeString("\u009A", ""));
            html = html.Replace(DecodeString("Â)bx%(", ""), DecodeString("eO\u0008\u0002K", "ÛÈcQ\tü\u0018Í°JY")
                                                           + SpacingToken
                                                           + DecodeString("Å", ""));
            html = html.Replace(DecodeString("Ë\u008Agox~\u001C", "}ôï\u0095kÙ"), SpacingToken
                                                                             + DecodeString("õ¤¶¼\u0089\u0089Í", "?\u0007k\u0018ïuu¦L¸ïn"));
            html = html.Replace(DecodeString("×Ý\u008D`jcs#", ""), DecodeString("", "½ÉoÓv\u008Eõ\u0093")
                                                                  + SpacingToken);
            html = html.Replace(DecodeString("WST\u00ADÅüôõÍäÞÌÚµ\u008Fµ¨\u0087ÄÝÉ", "+ H×\u0094\u0090"), DecodeString("of2\u000BoFZ+'\u001E8*\0\u001F1\u001Bòí¢»ã", ""));
            // Runs after the literal rewrites, so it also sees delimiters those rewrites
            // introduced.
            html = RemoveDelimitedSections(html);

            // Unknown tags are bypassed, meaning their content is kept without the tag. Comments
            // are dropped, and output follows GitHub-flavoured Markdown rules.
            ReverseMarkdown.Config config = new ReverseMarkdown.Config
            {
                UnknownTags = ReverseMarkdown.Config.UnknownTagsOption.Bypass,
                GithubFlavored = true,
                RemoveComments = true,
                SmartHrefHandling = true
            };

            // Each Register call binds a converter to one tag name and takes the place of the
            // library's handler for that tag.
            Converter converter = new Converter(config);
            converter.Register(DecodeString("yynPX", ""), new _xx_x___x_xxx___x___xx_x(converter));
            converter.Register(DecodeString("ÕØÖ", "ØGp\u0016Ã\u0083"), new __x_____x__xx___xxxxxx_(converter));
            converter.Register(DecodeString("-\u0010\u001C", ""), new __xxxx__xx__xxx_x_x__xx(converter));
            converter.Register(DecodeString("Ñ", ""), new _x_xx_xx__xxxx__x_x_x(converter));

            // Only one of the two code converters is registered, so the same tag is handled
            // differently depending on handlePreBlocks.
            if (handlePreBlocks)
            {
                converter.Register(DecodeString("îÔÊÜ", "2\u0016F\u000F´ÁûÝN¤"), new _xxx___xxx__x__x_xx____x(converter, codeBlockOption));
            }
            else
            {
                converter.Register(DecodeString("bh~H", "\u0090½6\u008Cm"), new _xxxxx_x_____xxx_x_x__x(converter, codeBlockOption));
            }

            converter.Register(DecodeString("\u0013ìï", ""), new ___x__x_xxx_x_x__x_x___(converter));
            converter.Register(DecodeString("", "\u0019xêòÛ\u0083h\nÅ"), new _x_x_x_x______xx_x__xx_x(converter));
            // The table converter gets a separate Converter built from the same config without any
            // of the registrations above, so table content it converts uses only the library's own
            // handlers.
            converter.Register(DecodeString("AJZ", "°<±\u0092$\u0093è"), new _xxx___xx___x__x_x_x___(new Converter(config)));

            // From here on the text is Markdown, and the remaining steps work on plain strings.
            string markdown = converter.Convert(html);
            if (replaceVideos)
            {
                // The fixed prefix plus token is removed first. The second call then replaces only
                // the tokens that had no such prefix.
                markdown = markdown.Replace(DecodeString("\u000CUL{", "sZfûXÄuUÚ") + MediaToken, "");
                markdown = markdown.Replace(MediaToken, DecodeString("ç", ""));
            }

            // These two replacements run before HtmlDecode, so they see entity-encoded text. The
            // replacements after it see decoded characters.
            markdown = markdown.Replace(DecodeString("\u001C\u0017]Z<÷íúôïÇÛÓÎ\u0086ª¡¼ÍÊ\u0090", "\u0083\u0012o]0"),
                                        DecodeString("gCD]5\u000CäåýÔÎÜÊÅÿ¥¸·ôÍÙ", "rAu26\u0085äx+"));
            markdown = markdown.Replace(DecodeString("", "á\u0005rl),F"), DecodeString("[ÚÕ§", "ö©+®¼e¯né±C"));
            markdown = WebUtility.HtmlDecode(markdown);
            markdown = markdown.Replace(DecodeString("×Í", ""), DecodeString("M", "]W\u0096Æ\r<à\u0092í"));
            markdown = markdown.Replace(DecodeString(")!", "(®\u001B2\u0091÷xªl\u0092/ï¸£\u0081à\u0086òoX"), DecodeString("Z", "àw<»e"));

            // Order matters below. RewriteGroupedMatches plants LineBreakMarker and SpaceMarker,
            // which hide characters from the first and second link patterns, and each marker is
            // restored only after the link pattern that must not see it.
            markdown = ReplaceFixedMatches(markdown);

            markdown = RewriteGroupedMatches(markdown);
            markdown = ApplyFirstLinkPattern(markdown);

            // LineBreakMarker is restored after the first link pattern but before the second.
            markdown = markdown.Replace(LineBreakMarker,
                                        DecodeString("v", "³Ø«#$ÞY\u0019·"));

            markdown = ApplySecondLinkPattern(markdown);
            // SpaceMarker is restored only after the second link pattern has run.
            markdown = markdown.Replace(SpaceMarker,
                                        DecodeString("»", ""));

            markdown = ReplaceSeparators(markdown);
            markdown = ApplyTriplePattern(markdown);
            markdown = ApplyPairPattern(markdown);
            markdown = ApplyRemovalPattern(markdown);
            markdown = TrimUnbalancedMarkers(markdown);

            // Joins multi-line spans. A line that starts with one fixed string and does not end
            // with another is merged with the following lines, up to the first one that ends with
            // the closing string. The lines are concatenated with no separator. The search stops
            // without merging if a line starting with a third string comes first. For example,
            // lines A, B and C, with C closing, become the single line ABC, and RemoveRange(i + 1,
            // 2) drops B and C.
            List<string> lines = markdown.Split('\n').ToList();
            for (int i = 0; i < lines.Count; i++)
            {
                string current = lines[i];

                if (current.StartsWith(DecodeString("_", "GF½×"))
                    && !current.EndsWith(DecodeString("\u001A", "")))
                {
                    for (int j = i + 1; j < lines.Count; j++)
                    {
                        string candidate = lines[j];
                        if (candidate.StartsWith(DecodeString("R", "½µ\u000C®ö\u0011[82")))
                        {
                            break;
                        }

                        if (candidate.EndsWith(DecodeString("M", "")))
                        {
                            StringBuilder merged = new StringBuilder();
                            merged.Append(current);
                            for (int k = i + 1; k <= j; k++)
                            {
                                merged.Append(lines[k]);
                            }
                            // After the merge, i moves on to the next line, so the merged line
                            // itself is not checked again.
                            lines[i] = merged.ToString();
                            lines.RemoveRange(i + 1, j - i);
                            break;
                        }
                    }
                }
            }

            // Only an empty first line is skipped. Empty lines elsewhere are kept.
            StringBuilder output = new StringBuilder();
            for (int index = 0; index < lines.Count; index++)
            {
                string line = lines[index];

                if (index == 0 && line.Length == 0)
                {
                    continue;
                }

                // Neighbours come from the list, which is never updated with processed values, so
                // ProcessLine always compares against the unprocessed neighbour lines.
                string previousLine = index > 0 ? lines[index - 1] : "";
                string nextLine = index < lines.Count - 1 ? lines[index + 1] : "";

                line = ProcessLine(line, previousLine, nextLine, replaceVideos, handlePreBlocks, codeBlockOption);

                output.Append(line);
                // A fixed separator is appended after every line, including the last. The trailing
                // '\n' characters are trimmed below.
                output.Append(DecodeString("Þ", ""));
            }

            int trailingCount = 0;
            // The loop stops before index 0, so the first character is never counted. Output made
            // only of "\n\n" loses one newline and keeps the other.
            for (int position = output.Length - 1; position > 0; position--)
            {
                if (output[position] != '\n')
                {
                    break;
                }
                trailingCount++;
            }

            if (trailingCount > 0)
            {
                output.Remove(output.Length - trailingCount, trailingCount);
            }

            string result = output.ToString();

            // Each occurrence of the two internal tokens becomes a line prefix.
            // ReplaceTokenAsLinePrefix breaks the line before the token when needed and adds a
            // following space.
            result = ReplaceTokenAsLinePrefix(result, LevelTwoToken, DecodeString("Ù", ""));
            result = ReplaceTokenAsLinePrefix(result, LevelThreeToken, DecodeString("5", ",4\u000F¨Â<Ú"));
            result = ShortenMatches(result);
            result = result.Replace(DecodeString("Ü×îÆßÔ\u000B", " E2?9~"),
                                    DecodeString("\u0088\u0083½º³¯", "zèÖHôêopôð\u0092"));

            // This rewrite applies only when the original document had the marker and the global
            // setting is on.
            if (hasMarker && Ixlerio.MarkdownSettings.JoinFencedBlocks)
            {
                result = result.Replace(DecodeString("ÏÆ", "ãoó~EõL\u000FCå¢ò"),
                                        DecodeString("u", "º\u000FãÑ"));
            }

            return result;
        }

        /// <summary>
        /// Deletes every CleanupPattern match. The pattern uses Multiline, so ^ and $ anchor at
        /// each line.
        /// </summary>
        private static string RemoveUnwantedMarkup(string text)
        { return CleanupPattern.Replace(text, ""); }

        /// <summary>
        /// Serializes the edited document as UTF-8 and reads it back as a string.
        /// </summary>
        public static string DocumentToString(HtmlDocument document)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                document.Save(stream, Encoding.UTF8);
                // The stream has to be rewound after Save, or ReadToEnd would start at the end and
                // return an empty string.
                stream.Seek(0, SeekOrigin.Begin);

                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// For each line where a fixed pattern matches an odd number of times, this removes one
        /// unpaired marker character. It removes the first character if the line starts with a
        /// one-character string but not with a longer two-character form, and it does the same at
        /// the end. Lines with an even count are left unchanged.
        /// </summary>
        private static string TrimUnbalancedMarkers(string text)
        {
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];

                if (Regex.Matches(line, DecodeString("\u0003", "È\u0007u\u001EûùÖ")).Count % 2 != 0)
                {
                    if (line.StartsWith(DecodeString("8", "")) && !line.StartsWith(DecodeString("éð", "")))
                    {
                        line = line.Substring(1);
                    }

                    if (line.EndsWith(DecodeString("n", "E!\u0004£SÀ")) && !line.EndsWith(DecodeString("BI", "")))
                    {
                        line = line.Substring(0, line.Length - 1);
                    }
                }
                lines[i] = line;
            }
            // Lines are rejoined with a fixed one-character separator instead of the '\n' they
            // were split on.
            return string.Join(DecodeString("É", ""), lines);
        }

        /// <summary>
        /// Removes the three characters that sit just before the last two characters of each match.
        /// For example, "abcdefghij" becomes "abcde" plus "ij", giving "abcdeij". Each match must
        /// be at least five characters long for Remove to succeed.
        /// </summary>
        private static string ShortenMatches(string text)
        {
            return ShortenPattern.Replace(text,
                                          match =>
                                          {
                                              string value = match.Value;

                                              return value.Remove(value.Length - 5)
                                                     + value.Substring(value.Length - 2);
                                          });

        }

        /// <summary>
        /// Builds a prefix and a rewritten body and returns prefix + line. The steps are:
        /// exact-line replacement, rewriting of a three-character lead, token removal and tab
        /// normalization for lines that are not table rows, list and marker prefixes, heading
        /// indentation, and finally rebuilding of table rows. Table cells recurse into this method
        /// or into ConvertHtml.
        /// </summary>
        private static string ProcessLine(string line, string previousLine, string nextLine, bool replaceVideos, bool handlePreBlocks, bool codeBlockOption)
        {
            StringBuilder prefix = new StringBuilder();

            if (line == DecodeString("òÿÌÍÞ", ""))
            {
                line = DecodeString("\u0090éæ", "ì\u0081î`\u0083");
            }

            // DecodeString keeps the text's length, so the lead here is three characters long. The
            // Length > 3 check skips lines made only of that lead.
            if (line.StartsWith(DecodeString("[\")", "¬<héü\u0015ÎÙ>j"), StringComparison.OrdinalIgnoreCase)
                && line.Length > 3)
            {
                line = DecodeString("Þ¥¬", "ô¸\u000B\u0006<¦)5")
                       + line.Substring(3).Replace(
                           DecodeString("\u0000", "ÝâÖÈ\u0003[¦"), "");
            }

            // Table rows skip token removal and leading-space normalization, so the columns keep
            // their own spacing.
            if (!Ixlerio.Markdown.MarkdownHelper.IsTableRow(line, out _))
            {
                line = ReplaceIfMatch(line);

                // Each pass removes a four-character token found case-insensitively and searches
                // again from the start of the line. If the characters on both sides are
                // non-whitespace, a single fixed character is put in its place so the words stay
                // apart. So "ab" + token + "cd" gets the character between "ab" and "cd", while "
                // " + token + "cd" becomes " cd".
                for (int index = line.IndexOf(DecodeString("%BU\u0010", "Ò±6^\u0001\u0085ÖË"), StringComparison.OrdinalIgnoreCase);
                         index != -1;
                         index = line.IndexOf(DecodeString("\u0019NA\u0004", "à£j6²¼¯Ö\u0017q"), StringComparison.OrdinalIgnoreCase))
                {
                    int beforeIndex = index - 1;
                    int afterIndex = index + 4;

                    bool beforeIsSymbolOrSpace = false;
                    bool afterIsSymbolOrSpace = false;

                    // A token at the start or the end of the line counts as bordered by space, so
                    // it is simply removed.
                    if (beforeIndex < 0 || WelreLio.Text.CharacterClasses.IsWhitespace(line[beforeIndex]))
                    {
                        beforeIsSymbolOrSpace = true;
                    }

                    if (afterIndex >= line.Length || WelreLio.Text.CharacterClasses.IsWhitespace(line[afterIndex]))
                    {
                        afterIsSymbolOrSpace = true;
                    }

                    bool shouldRemoveSpaceBefore = !beforeIsSymbolOrSpace && !afterIsSymbolOrSpace;

                    line = line.Substring(0, index) +
                           (shouldRemoveSpaceBefore ? DecodeString("Õ", "") : "") +
                           line.Substring(index + 4);
                }

                // Leading spaces are normalized. Every full group of four becomes a tab, a
                // leftover of two or three stays as spaces, and a single leftover space is
                // dropped. Six spaces give a tab plus two spaces, and five give just a tab. The
                // scan stops at the first character that is not a space, including tabs.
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

                // The body loses all the leading spaces that were scanned, including a dropped
                // single space.
                line = line.Substring(position);
            }

            // Handles a two-character lead followed by repeated two-character units. Each unit
            // adds one nesting prefix. The check offset + step + 2 < Length makes sure at least
            // one character remains after a counted unit. For a lead P and unit U, "PUUtext" gives
            // a nesting level of 2 and an offset of 6, so the remainder is "text".
            if (line.StartsWith(DecodeString(")+", "¾\u0087~?q*s"), StringComparison.OrdinalIgnoreCase))
            {
                int nestingLevel = 0;
                int offset = 0;
                for (int step = 2; offset + step + 2 < line.Length; step += 2)
                {
                    if (line.Substring(offset + step, 2) != DecodeString("\u0014`", ""))
                    {
                        break;
                    }

                    nestingLevel++;
                    prefix.Append(DecodeString("\"", "ögÄ\u0008×K"));
                }

                offset += 2 + nestingLevel * 2;
                string remainder = line.Substring(offset);

                // CheckedMarker and UncheckedMarker are the strings MarkTaskItems put at the start
                // of matching elements. Here they are consumed and replaced by fixed two-character
                // prefixes, and lines with neither marker get a default prefix.
                if (remainder.StartsWith(CheckedMarker))
                {
                    offset += CheckedMarker.Length;
                    prefix.Append(DecodeString("dv", "\u0091H)L´ÈeÏ\u0089ï%¡"));
                }
                else if (remainder.StartsWith(UncheckedMarker))
                {
                    offset += UncheckedMarker.Length;
                    prefix.Append(DecodeString("°\u0084", "ÎÆ çM\u009Bj·"));
                }
                else
                {
                    prefix.Append(DecodeString("àñ", ""));
                }

                line = line.Substring(offset);
            }

            if (line.StartsWith(DecodeString("\u008EÍÃÑ¨ðò", "\u0006ÕÁ\u000BdéÄ"), StringComparison.OrdinalIgnoreCase))
            {
                prefix.Append(DecodeString("1\u0002", "Ý\u0088<x%'LT"));
                // The fixed lead is seven characters long, matching the length of its encoded
                // text, so Substring(7) removes exactly that lead.
                line = line.Substring(7);
            }

            if (line.StartsWith(DecodeString("\u000Bã", "ê-ê¹úè³\u0011\u0008Kó/"), StringComparison.OrdinalIgnoreCase))
            {
                prefix.Append(DecodeString("3\0", ""));
                line = line.Substring(2);
            }


            // A positive level from GetHeadingLevel leads to a rebuilt heading. The count returned
            // by GetHeadingIndent from the text after the hashes becomes repeated two-character
            // indent units, followed by that many '#' characters, a separator and endText. Lines
            // where the count is 0 are left as they are.
            int hashStart = Ixlerio.Markdown.MarkdownHelper.GetHeadingLevel(line);
            if (hashStart > 0)
            {
                int count = Ixlerio.Markdown.MarkdownHelper.GetHeadingIndent(line.Substring(hashStart + 1), out string endText);

                if (count > 0)
                {
                    StringBuilder heading = new StringBuilder();
                    for (int i = 0; i < count; i++)
                    {
                        heading.Append(DecodeString("³´", ""));
                    }
                    heading.Append(new string('#', hashStart) + DecodeString("£", "ë!q\u0005î ¬"));
                    heading.Append(endText);
                    line = heading.ToString();
                }
            }

            // A table row with no table row directly above or below it, judged on the unprocessed
            // neighbours, gets an extra fixed prefix.
            if (Ixlerio.Markdown.MarkdownHelper.IsTableRow(line, out _))
            {
                if (!Ixlerio.Markdown.MarkdownHelper.IsTableRow(nextLine, out _) &&
                    !Ixlerio.Markdown.MarkdownHelper.IsTableRow(previousLine, out _))
                {
                    prefix.Append(DecodeString("A8A", "u @g[l@\u0007¾¢\u001D"));
                }

                // After splitting on '|', the text before the first pipe is replaced by a fixed
                // string. The loop bound Length - 1 drops the text after the last pipe. Each
                // middle cell is trimmed and converted.
                string[] cells = line.Split('|');
                StringBuilder row = new StringBuilder();

                for (int cellIndex = 0; cellIndex < cells.Length - 1; cellIndex++)
                {
                    if (cellIndex == 0)
                    {
                        row.Append(DecodeString("$", "!j\u00984JñPv"));
                    }
                    else
                    {
                        string cell = cells[cellIndex].Trim();
                        // Cells that look like markup go back through the full ConvertHtml
                        // pipeline. Their line separators are then turned into CellBreak so that
                        // the cell stays on one table line.
                        if (LooksLikeMarkup(cell))
                        {
                            cell = ConvertHtml(cell,
                                               replaceVideos,
                                               handlePreBlocks,
                                               codeBlockOption
                                              ).Replace(DecodeString("\u008F", "2_+È&4Ì¼"),
                                                        Ixlerio.Markdown.MarkdownHelper.CellBreak);
                        }
                        else
                        {
                            // Plain cells are split on a four-character separator, and each piece
                            // is processed as its own line with no neighbours before being joined
                            // with CellBreak.
                            string[] pieces = cell.Split(new[] { DecodeString("É\u009Ev5", "í+\u008FMiSs&6") }, StringSplitOptions.None);

                            for (int i = 0; i < pieces.Length; i++)
                            {
                                pieces[i] = ProcessLine(pieces[i], null, null, replaceVideos, handlePreBlocks, codeBlockOption);
                            }

                            cell = string.Join(Ixlerio.Markdown.MarkdownHelper.CellBreak, pieces);
                        }

                        cell = TrimSpacing(cell);
                        // Replace does not overlap its matches, so three CellBreaks in a row
                        // become two and four become two. This is not repeated until only one is
                        // left.
                        cell = cell
                                   .Replace(Ixlerio.Markdown.MarkdownHelper.CellBreak
                                          + Ixlerio.Markdown.MarkdownHelper.CellBreak,
                                            Ixlerio.Markdown.MarkdownHelper.CellBreak);
                        row.Append(cell);
                        row.Append(DecodeString("¤", ""));
                    }
                }
                line = row.ToString();
            }

            return prefix + line;
        }

        /// <summary>
        /// Strips four-character units from both ends while they match a fixed string or CellBreak.
        /// Four characters are removed each time whichever of the two matched.
        /// </summary>
        private static string TrimSpacing(string text)
        {
            while (text.StartsWith(DecodeString("H\u0019ð·", "£=\u0089\nln§Ç"))
                || text.StartsWith(Ixlerio.Markdown.MarkdownHelper.CellBreak))
            {
                text = text.Substring(4);
            }
            while (text.EndsWith(DecodeString("\u0086£ºñ", ""))
                || text.EndsWith(Ixlerio.Markdown.MarkdownHelper.CellBreak))
            {
                text = text.Remove(text.Length - 4);
            }
            return text;
        }

        /// <summary>
        /// Removes every span from a four-character opening string through the next closing string
        /// after it. The spans do not nest, because the first closing string found ends the span.
        /// If an opening string has no closing string, the loop stops and the rest of the text is
        /// kept, opening string included.
        /// </summary>
        private static string RemoveDelimitedSections(string text)
        {
            StringBuilder builder = new StringBuilder();
            int position = 0;

            while (true)
            {
                int start = text.IndexOf(DecodeString("_K\\U", ""), position);
                if (start == -1)
                {
                    break;
                }
                int end = text.IndexOf(DecodeString("\u0096ï÷", "§\u000Cý\ný¼\u0011I"), start);
                if (end == -1)
                {
                    break;
                }
                builder.Append(text.Substring(position, start - position));
                // Skips the three-character closing string. This step follows from the closing
                // string's text length of three.
                position = end + 3;
            }

            builder.Append(text.Substring(position));
            return builder.ToString();
        }

        /// <summary>
        /// Turns an encoded literal into its string. The seed is the sum of the key's first four
        /// characters, wrapped to a char. Each character at position i is XORed with (seed + 7i) %
        /// 255, which always lies in 0..254. For a seed of 400, position 0 uses 145 and position 1
        /// uses 152. Because XOR undoes itself, applying the function twice with the same key gives
        /// back the input. The output always has the same length as text.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(
                key[0] +
                key[1] +
                key[2] +
                key[3]
            );

            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// A heuristic for cell content. After lowercasing and removing a fixed four-character
        /// substring, the cell counts as markup if it starts and ends with particular characters or
        /// contains any of four fixed substrings.
        /// </summary>
        private static bool LooksLikeMarkup(string text)
        {
            text = text.ToLowerInvariant().Replace(DecodeString("Í\u009Ar9", ""), "");

            if (text.StartsWith(DecodeString("Þ", "s\n¬¸¹ÕàOt%f")) && text.EndsWith(DecodeString("\u001F", "\u008FRæXÇ2c\u008F")))
            {
                return true;
            }

            if (text.Contains(DecodeString("¯ïÍ\u0096", ""))
            || text.Contains(DecodeString("\u0091ØÒü", ""))
            || text.Contains(DecodeString("w\"g", "=p]@\u0090A¾êY"))
            || text.Contains(DecodeString("\u0090\u009CÉ±©¡è", "N\"Ín\\?ï±«PÕ\u0080")))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parses a colour value with a pattern that has three named groups. Each component is
        /// formatted as lowercase hex padded to at least two digits, so 255, 8 and 0 become "ff",
        /// "08" and "00". Values above 255 are not clamped, so 300 gives "12c". If the pattern does
        /// not match, fallback plus a fixed suffix is returned. int.Parse throws if a group holds
        /// no number.
        /// </summary>
        public static string RgbToHex(string value, string fallback)
        {
            Regex regex = new Regex(DecodeString("èÆÊóÅ\u0082\u0098ã\u008EªßÏÑÉ®:P\"4\u0019zU\u0004\u0010p7x\u0004,YA(\u0008½¡¯«Ù\u009B÷\u0083\u0097ø\u0095´çñ×\u0096Û¥r7#Jn\u001B\u0003\r\u0005\u0002y\u0015eqZ7\nISµð½ÇÑ\u0096ì\u009E", "¨\u009C\u008CÈ\nh\\p\u001ELq½yÂ"));
            Match match = regex.Match(value.Trim());
            if (!match.Success)
            {
                return fallback + DecodeString("Q", "9Ý±¡ ë«");
            }
            int r = int.Parse(match.Groups[DecodeString("Y", "")].Value);
            int g = int.Parse(match.Groups[DecodeString("¦", "")].Value);
            int b = int.Parse(match.Groups[DecodeString("Ü", "Ï¡\u0007&×;àÕ\u0096,w")].Value);

            return DecodeString("p", "«*ú\u0082\u0098ªZ-Ò&:")
                    + Convert.ToString(r, 16).PadLeft(2, '0')
                    + Convert.ToString(g, 16).PadLeft(2, '0')
                    + Convert.ToString(b, 16).PadLeft(2, '0')
                    + DecodeString("e", "");
        }

        private static bool DocumentHasMarker(HtmlDocument document)
        {
            // Only the first node matched by the XPath is checked. The result is true only when
            // that node exists and its inner HTML contains the fixed substring.
            HtmlNode node = document.DocumentNode.SelectSingleNode(DecodeString("\u001B\u0014*,13", "<|¤Ö¸\u0092è"));
            if (node != null && node.InnerHtml.Contains(DecodeString("", "\",IR8\u0095æ£ òt")))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For each element with the given name and attribute value, every descendant element with
        /// a second given name gets CheckedMarker or UncheckedMarker put before its inner HTML. The
        /// marker is checked when an attribute has a fixed value or when any child has a given
        /// class. ProcessLine later turns these markers into prefixes.
        /// </summary>
        private static bool MarkTaskItems(HtmlDocument document)
        {
            bool changed = false;

            foreach (HtmlNode node in document
                                        .DocumentNode.Descendants().Where(element =>
                                                                              element.NodeType == HtmlNodeType.Element)
                                        .Where(element =>
                                                   element.Name == DecodeString("\u001F\u001D", "\u0082|=.H:úl¶´")
                                                && element.GetAttributeValue(DecodeString("", "ø*0\u0091j¸é"), "") == DecodeString("uuAHYU)4:", "\u0010Ð³\u0081Ø|ã,Î")))
            {
                foreach (HtmlNode childNode in node.Descendants().Where(element => element.NodeType == HtmlNodeType.Element)
                                                                 .Where(element => element.Name == DecodeString("jd", "`\u009Cß)ÏðÍÑ\u0014\u00AD \u0013?")))
                {
                    // Children that already start with either marker are skipped, so a second run
                    // adds nothing and does not report a change.
                    if (!childNode.InnerHtml.StartsWith(CheckedMarker)
                        && !childNode.InnerHtml.StartsWith(UncheckedMarker))
                    {
                        bool hasCheckedAttribute = childNode.GetAttributeValue(DecodeString("", "å\\P\u0015\u0098"), "") == DecodeString("õúúó", "");
                        bool hasCheckedChild = childNode.ChildNodes.Any(element => element.HasClass(DecodeString("m\u007Fy{", "\u001F\u0080$E")));
                        childNode.InnerHtml = (hasCheckedAttribute || hasCheckedChild ? CheckedMarker : UncheckedMarker) + childNode.InnerHtml;
                        changed = true;
                    }
                }
            }

            return changed;
        }

        /// <summary>
        /// HtmlAgilityPack's SelectNodes returns null, not an empty collection, when nothing
        /// matches. So true means at least one node was removed.
        /// </summary>
        private static bool RemoveSelectedNodes(HtmlDocument document)
        {
            HtmlNodeCollection nodes = document.DocumentNode
                                               .SelectNodes(DecodeString("", "ct:¿\u0088¾Ff\u007F"));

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

        /// <summary>
        /// Collects elements with a given name and removes those whose attribute equals a fixed
        /// value. ToList materializes the matches first, so removing nodes does not disturb the
        /// Descendants enumeration.
        /// </summary>
        private static bool RemoveTaggedElements(HtmlDocument document)
        {
            List<HtmlNode> elements = document.DocumentNode
                                              .Descendants()
                                              .Where(element =>
                                                         element.NodeType == HtmlNodeType.Element)
                                              .Where(element =>
                                                         element.Name == DecodeString("\\F\\*", "\u001B\u001D\u0016àóZ11¸E»")).ToList();

            if (elements != null)
            {
                foreach (HtmlNode element in elements)
                {
                    if (element.GetAttributeValue(DecodeString("ª¼¶\u00AD\u0096", ""), "")
                        == DecodeString("¸«Î\u008F\u0095\u0091ttkvhJE_", ""))
                    {
                        element.ParentNode.RemoveChild(element);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Edits elements with a given name that carry a given attribute. Any such element sets the
        /// returned flag.
        /// </summary>
        private static bool StripElementAttributes(HtmlDocument document)
        {
            bool flag = false;
            foreach (HtmlNode node in document.DocumentNode.Descendants()
                                              .Where(element =>
                                                         element.NodeType == HtmlNodeType.Element)
                                              .Where(element =>
                                                         element.Name == DecodeString("\r",
                                                                                      "|ÕéA\u001C!6g")
                                                      && element.GetAttributeValue(DecodeString("dbtoP", "T\u009D\u00A0tÄ%b\u0002Ûn."), (string)null) != null))
            {
                node.Attributes.Remove(DecodeString("", ""));
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// Returns null when the XPath matches nothing. ConvertHtml uses that null to fall back to
        /// the whole document.
        /// </summary>
        private static string GetSelectedInnerHtml(HtmlDocument document)
        {
            HtmlNode node = document.DocumentNode.SelectSingleNode(DecodeString("az>\u000C\u000E\u0008", "£±ì\u000C#´F"));
            if (node != null)
            {
                return node.InnerHtml;
            }
            return null;
        }

        /// <summary>
        /// The pattern is first tested through RegexHelper. Text with no match is returned as the
        /// same instance.
        /// </summary>
        private static string ReplaceIfMatch(string text)
        {
            if (Ixlerio.RegexHelper.IsMatch(LinePattern, text))
            {
                return LinePattern.Replace(text, DecodeString("ä", "~\u000C\u0089°&¾vËvê\""));
            }
            return text;
        }

        /// <summary>
        /// Drops the first and last character of each match and wraps what is left in fixed
        /// four-character strings. For example, "xabcx" becomes prefix + "abc" + suffix. Every
        /// match needs at least two characters for the Substring call.
        /// </summary>
        private static string WrapMatches(string text)
        {
            return WrapPattern.Replace(text,
                                       match =>
                                       DecodeString("ï¼£å", "¯t\u0092\u0013") +
                                       match.Value.Substring(1, match.Value.Length - 2) +
                                       DecodeString("`* `", "+07³D\u0090®'É\u0092"));
        }

        /// <summary>
        /// A match exactly two characters longer than SpacingToken becomes one fixed character, and
        /// any other match is deleted. With a token of length n, a match of length n + 2 is kept as
        /// that character, while matches of length n + 1 or n + 3 disappear.
        /// </summary>
        private static string ReplaceSeparators(string text)
        {
            return SeparatorPattern.Replace(text,
                                            match =>
                                            ((match.Value.Length - SpacingToken.Length) != 2) ? ""
                                                : (DecodeString("W", "!Òoùúw«tv\"\u00AD")));
        }

        /// <summary>
        /// Keeps group 1 and shields group 2 by swapping two characters for LineBreakMarker and
        /// SpaceMarker, then wraps both in fixed strings. ConvertHtml restores the markers only
        /// after the link patterns have run.
        /// </summary>
        private static string RewriteGroupedMatches(string text)
        {
            return GroupPattern.Replace(text,
                                        match =>
                                        {
                                            string content = match.Groups[2].Value;
                                            content = content.Replace(
                                                DecodeString("Ë", "KáFs'\u007Fµ"),
                                                LineBreakMarker);

                                            content = content.Replace(
                                                DecodeString("~", "\u0086\u001EÔ§u"),
                                                SpaceMarker);

                                            return (DecodeString("²", "t\u0004=4ÅÛ")
                                                    + match.Groups[1]
                                                    + DecodeString("«Õ", "¤a\u0097Yà\u009F¾¶\n^Ø")
                                                    + content
                                                    + DecodeString("Ç", "Ú½\u0098½'\u0017RécJæÙå"));
                                        });
        }

        /// <summary>
        /// The lambda ignores the match, so every match becomes the same fixed string.
        /// </summary>
        private static string ReplaceFixedMatches(string text)
        {
            return FixedPattern.Replace(text,
                                        match =>
                                        DecodeString("bo|}Na", "H\u0085\u0005uæ"));
        }

        /// <summary>
        /// The pattern has two forms, and an empty group 2 selects the second form. That form joins
        /// groups 4 and 6, while the first form joins groups 1 and 3, each with a fixed separator.
        /// </summary>
        private static string ApplyFirstLinkPattern(string text)
        {
            return FirstLinkPattern.Replace(text,
                                            match =>
                                            {
                                                return match.Groups[2].Length <= 0
                                                    ? match.Groups[4].Value + DecodeString("A\t", "I\u0082êf%\u009B") + match.Groups[6].Value
                                                    : match.Groups[1].Value + DecodeString("Z ", "^\u008Bï,Ó0p") + match.Groups[3].Value;
                                            });
        }

        /// <summary>
        /// Follows the same two-form rule as ApplyFirstLinkPattern with a different pattern and
        /// separator. It runs later, after LineBreakMarker has been restored.
        /// </summary>
        private static string ApplySecondLinkPattern(string text)
        {
            return SecondLinkPattern.Replace(text,
                                             match =>
                                             {
                                                 return match.Groups[2].Length <= 0
                                                     ? match.Groups[4].Value + DecodeString("ØÔ", "r³X\u0006-ûßÈCâz") + match.Groups[6].Value
                                                     : match.Groups[1].Value + DecodeString("îæ", "\u0086ÒF\u0013Î$¹@") + match.Groups[3].Value;
                                             });

        }

        /// <summary>
        /// Rebuilds each match from groups 1, 3 and 4 with fixed separators. Group 2 is left out of
        /// the output.
        /// </summary>
        private static string ApplyTriplePattern(string text)
        {
            return TriplePattern.Replace(text,
                                         match =>
                                         {
                                             return (DecodeString("ê", "")
                                                     + match.Groups[1].Value
                                                     + DecodeString("\u0097", "©±½\u009EJ")
                                                     + match.Groups[3].Value
                                                     + DecodeString("#\u00AD", "¿½û\u0005OÃ\u0013")
                                                     + match.Groups[4].Value
                                                     + DecodeString("þ", "þG\u0099÷YcTk\u0085R"));
                                         });
        }

        private static string ApplyRemovalPattern(string text)
        {
            return RemovalPattern.Replace(text, "");
        }

        /// <summary>
        /// Replaces each occurrence of token with linePrefix at the start of a line. A '\n' is
        /// added before it unless it is already at the text start or right after '\n', and a space
        /// is added after it unless a space or the end of the text follows. With token T and prefix
        /// P, "abcTdef" becomes "abc\nP def".
        /// </summary>
        private static string ReplaceTokenAsLinePrefix(string text, string token, string linePrefix)
        {
            StringBuilder builder = new StringBuilder();
            int position = 0;
            while (position < text.Length)
            {
                int found = text.IndexOf(token, position);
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

                builder.Append(linePrefix);
                position = found + token.Length;
                if (position < text.Length && text[position] != ' ')
                {
                    builder.Append(' ');
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Output uses group 2 once and group 6 twice, joined by fixed strings.
        /// </summary>
        private static string ApplyPairPattern(string text)
        {
            return PairPattern.Replace(text,
                                       match =>
                                       {
                                           string first = match.Groups[2].Value;
                                           string second = match.Groups[6].Value;
                                           return DecodeString("Û¦Õ", "a=È\u0019]¸'\u0013")
                                                  + first
                                                  + DecodeString("", "\u0091l/E1")
                                                  + second
                                                  + DecodeString("", "")
                                                  + second
                                                  + DecodeString("\u0086", "\u0017&H*\u0083FÎ");
                                       });
        }

        private static string ApplySubstitutePattern(string text)
        {
            return SubstitutePattern.Replace(text, DecodeString("1vi\u001C", "½\u001DÑ`ã/"));
        }

        private static string ApplyFixedReplacement(string text)
        {
            return FixedReplacePattern.Replace(text,
                                               match =>
                                               DecodeString(";lg\")", "¹\u009FÔØ¤\u0094ç3"));
        }

        /// <summary>
        /// Group 1 is read as a width, and one two-character marker is added for each full 30
        /// units. A width of 95 gives 3 markers and 29 gives none, and a value that is not a number
        /// also gives none. Matches starting with a fixed four-character string are returned
        /// unchanged, and their computed indent is discarded.
        /// </summary>
        private static string AddIndentMarkers(string text)
        {
            return IndentPattern.Replace(text,
                                         match =>
                                         {
                                             StringBuilder indent = new StringBuilder();
                                             if (int.TryParse(match.Groups[1].Value, out int width))
                                             {
                                                 int count = width / 30;
                                                 for (int i = 0; i < count; i++)
                                                 {
                                                     indent.Append(DecodeString("\u0099\u008E", "Hºë¸>\r/ÁÑØ"));
                                                 }
                                             }

                                             if (match.Value.StartsWith(DecodeString("8g{9", ""), StringComparison.OrdinalIgnoreCase))
                                             {
                                                 return match.Value;
                                             }

                                             return match.Value + indent.ToString();
                                         });
        }

        /// <summary>
        /// Null or empty text returns false, and only the ' ' character counts, so a string
        /// containing a tab returns false.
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
        /// Looks at top-level nodes only. Nodes with one fixed name are ignored, and nodes with a
        /// second name are counted. Any other node returns false at once, so the result is true
        /// only for exactly one counted node.
        /// </summary>
        public static bool IsSingleElement(string html)
        {
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(html);
            HtmlNodeCollection nodes = document.DocumentNode.ChildNodes;

            int count = 0;
            foreach (HtmlNode node in nodes)
            {
                string name = node.Name.ToLower();
                if (name == DecodeString("'4,>", "\tÚ³²V"))
                {
                    continue;
                }

                if (name == DecodeString("áâñ", "ÞõËçÈ"))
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
        /// MediaToken is planted before conversion when replaceVideos is set and must come through
        /// ReverseMarkdown unchanged to be found again afterwards.
        /// </summary>
        private static readonly string MediaToken = DecodeString("@G/PrWOChS'.13\r\u0005\u0014\u0012\u000C¤ÌÓ", "j\u0004q y#Ú");
        /// <summary>
        /// Both markers are written by MarkTaskItems and read by ProcessLine, so they must stay
        /// distinct and neither may be a prefix of the other.
        /// </summary>
        private static readonly string CheckedMarker = DecodeString("", "¸P?uw\u000CËdöà\u008F²oO1");
        private static readonly string UncheckedMarker = DecodeString("=ÄªÑñÅÄÅ×Ó»\u009F¿»·\u0083\u008E\u009F\u009EgGpjtC_\u0015{\u0002", "");
        /// <summary>
        /// These tokens are resolved at the end of ConvertHtml into fixed line prefixes.
        /// </summary>
        internal static readonly string LevelTwoToken = DecodeString("7>¤ÁòôÔÉÃõÕ¡¨¹»\u008F\u009F\u00AD\u009D\u0099g`w}mF\\^Y1k\u0011\u0018", "\u0098µø0w");
        internal static readonly string LevelThreeToken = DecodeString("", "2¦,Z");
        /// <summary>
        /// Inserted by the pre-conversion literal rewrites. ReplaceSeparators uses its length to
        /// decide whether a match is kept.
        /// </summary>
        private static readonly string SpacingToken = DecodeString("Ð×¿àÔÇÈ\u00A0\u0086ª¡±\u008D\u0085\u0097´`zdso\u0005kr", ".ef\u0096,");
        /// <summary>
        /// Stands in for characters hidden by RewriteGroupedMatches and is restored between the two
        /// link patterns.
        /// </summary>
        public static readonly string LineBreakMarker = DecodeString("\u0019 F:\u0014\u001BÇëâð¾æí", ")K-·\u0097\u000B");
        public static readonly string SpaceMarker = DecodeString("", "\u0097{»q");

        /// <summary>
        /// Static initializers run in textual order, so each pattern text field must stay above the
        /// Regex built from it. Otherwise the Regex constructor would receive null.
        /// </summary>
        private static readonly string CleanupPatternText = DecodeString("z> \"\u000E\u000CXYUº¥ÏµÒÜÖÚØú", "÷\u009CÄì\u00821£\u0010QpKÜ~qæ");
        private static readonly Regex CleanupPattern = new Regex(CleanupPatternText, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        private static readonly string ShortenPatternText = DecodeString("HAP\u0001n\u0013`\u001B \u000Eq?A,X", "");
        private static readonly Regex ShortenPattern = new Regex(ShortenPatternText, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        private static readonly string LinePatternText = DecodeString("SSb=y\u0001\u000E[2y\u0015\t(C7Z", "");
        private static readonly Regex LinePattern = new Regex(LinePatternText, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string WrapPatternText = DecodeString("µÌä´þðÄ\u009BâìêðúÎÀ®Ö<7QI}_WOGm\u001Ae}cY6_##ñ¬·¿\u0087\u008F\u0097\u009D\u0095\u0099ãîå¿·\u008F\u008D\u0081xr>G\n\u0001\u0005v\u0015{q\t\u0005\u0017:FJFØÖæµÂ\u008CöèÌ\u009Fàï\u008BðÌÇ¨¦uT8($~pD\u0017\u001Cb\u0014\n*9B.\nª¹±", "");
        private static readonly Regex WrapPattern = new Regex(WrapPatternText, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string SeparatorPatternText = DecodeString("", "\u0017c$ØðÍ\u0098ø");
        private static readonly Regex SeparatorPattern = new Regex(SeparatorPatternText, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string GroupPatternText = DecodeString("", "\u0086¡«øóÊ");
        /// <summary>
        /// Built without IgnoreCase, so it matches case-sensitively, unlike most patterns here.
        /// </summary>
        private static readonly Regex GroupPattern = new Regex(GroupPatternText, RegexOptions.Compiled);

        private static readonly string FixedPatternText = DecodeString("p\u001D`\u007F(#\u0004aOR\\Vùº¼êâú×\u0080\u0096¼áç\u008Aá\u0086\u0099®Ç(7+", "\u009F1óih");
        private static readonly Regex FixedPattern = new Regex(FixedPatternText, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        private static readonly string FirstLinkPatternText = DecodeString("\u0013\u0019\u0015\u0007\n\";E[W¨\u00A0Óá´Ø\u0083îÎéïãüô¸¶¦¥|#'", "U3NdüOK¡\u001A");
        private static readonly Regex FirstLinkPattern = new Regex(FirstLinkPatternText, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string SecondLinkPatternText = DecodeString("", "p»K=Ñ\u0008Gu\u0094&");
        private static readonly Regex SecondLinkPattern = new Regex(SecondLinkPatternText, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string TriplePatternText = DecodeString("þâØÊÓÐ]S'MCxvo\u0013\u007Fnf\t2JB*&#ÝÐ¾¤\u008Bõíë\u0096í\u0097\u008D\u0086\u008F´Æ«×:%O3", "Þ»YâÎs}§|e");
        /// <summary>
        /// Also case-sensitive, since only Compiled is set.
        /// </summary>
        private static readonly Regex TriplePattern = new Regex(TriplePatternText, RegexOptions.Compiled);

        private static readonly string RemovalPatternText = DecodeString("÷º\u0083Ü§\u007F*.\" \u000B\0\u0019\u0011xvphwN0\u000FS", "ýjØ\u009EQ°Þu\u0087¢");
        private static readonly Regex RemovalPattern = new Regex(RemovalPatternText, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string PairPatternText = DecodeString("K1/Y\"úÓ½Çù\u0081ëéâ«\u0097\u008EðÈµ³ÞÕmxgj\u001Bt\0j\u00128#&-\u0010\u0014T)Sß¥¸°æÉØÀÎ\u009Eç²²\u0082Ê\u0090\u0084\u008DuU>nqPXFX$f,908DZ\u000EáóíýÀ\u009CÜ\u008CÄÚ«¯±¿¾ÆÙÞÖZ^>2~\0", "");
        private static readonly Regex PairPattern = new Regex(PairPatternText, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string SubstitutePatternText = DecodeString("\u0008\u001BLG`0`\nx\u0003I0KE«", "");
        private static readonly Regex SubstitutePattern = new Regex(SubstitutePatternText, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string FixedReplacePatternText = DecodeString("", "$Tþä:¼)");
        private static readonly Regex FixedReplacePattern = new Regex(FixedReplacePatternText, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// AddIndentMarkers reads group 1 of this pattern as a width.
        /// </summary>
        private static readonly string IndentPatternText = DecodeString("", "ó7\u0097\u000CtL[ÐV¹Xª\u0091Ä");
        private static readonly Regex IndentPattern = new Regex(IndentPatternText, RegexOptions.IgnoreCase | RegexOptions.Compiled);
    }
}
