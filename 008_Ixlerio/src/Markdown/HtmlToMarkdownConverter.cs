/*
 * Converts an HTML string to Markdown in three stages. First it edits the parsed HtmlAgilityPack
 * document: it marks task-list items, drops selected nodes and attributes, and takes the inner
 * HTML of one selected node when that node exists. Next it rewrites the HTML text with fixed
 * replacements and regexes and runs ReverseMarkdown with custom tag converters. Last it
 * post-processes the Markdown with more regex passes, line merging, a per-line ProcessLine pass
 * and marker placement. Every literal and regex pattern goes through DecodeString, and the static
 * placeholders link the stages, because some are inserted before conversion and only resolved
 * afterwards.
 */
using HtmlAgilityPack;
using ReverseMarkdown;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using BlockTagConverter = Ixlerio.Converters.ClassAwareStrongConverter;
using InlineTagConverter = Ixlerio.Converters.ClassAwareBlockQouteConverter;
using ShortTagConverter = Ixlerio.Converters.ClassAwarePreConverter;
using IndentedTagConverter = Ixlerio.Converters.ClassAwareCodeConverterIxlerio;
using PlainTagConverter = Ixlerio.Converters.ClassAwareCodeConverter;
using MarkupTagConverter = Ixlerio.Converters.ClassAwareDivConverter;
using ExtendedTagConverter = Ixlerio.Converters.ClassAwareLinkConverter;
using NestedContentConverter = Ixlerio.Converters.PandocStyleTableConverter;

namespace Ixlerio.Markdown
{
    /// <summary>
    /// Stateless apart from the readonly fields, which are set once when the type initializes;
    /// static initializers run in textual order, so each pattern string must stay above the Regex
    /// built from it, or the Regex constructor gets null and type initialization fails.
    /// </summary>
    public static class HtmlToMarkdownConverter
    {
        /// <summary>
        /// Inserted into the HTML when handleBreaks is set and resolved only after conversion, so
        /// it has to pass through ReverseMarkdown unchanged.
        /// </summary>
        private static readonly string BreakPlaceholder = DecodeString("", "");
        /// <summary>
        /// Prepended to checked task-list items by MarkTaskListItems and recognised again by
        /// ProcessLine, which swaps it for a list prefix; both methods must see the same value.
        /// </summary>
        private static readonly string CheckedItemMarker = DecodeString("gn\u0014\u007F+/23=\t\u00157\u0013çêûòúèÍÁÑ¤ºî\u0096\u009D", "");
        /// <summary>
        /// Unchecked counterpart of CheckedItemMarker, shared in the same way by MarkTaskListItems
        /// and ProcessLine.
        /// </summary>
        private static readonly string UncheckedItemMarker = DecodeString("\u00AD´Ú@bt{tDBLn,*82=\u000E\t\u00177àúäóï\u0085ëò", "ï\u0017÷î¿&0\u0016ó¸i");
        /// <summary>
        /// Added around several fixed replacements before conversion; CollapseLineTokens later
        /// turns runs of it into a fixed string or removes them.
        /// </summary>
        private static readonly string LineToken = DecodeString("", "");
        /// <summary>
        /// Stands in for one character inside spans matched by ProtectSpans and is replaced again
        /// right after RewriteFirstPairs, so the protected character cannot be matched by that
        /// rewrite.
        /// </summary>
        public static readonly string FirstCharPlaceholder = DecodeString("", "\u007FÁæ\u008D©½");
        /// <summary>
        /// Same role as FirstCharPlaceholder for a second character; it is resolved only after
        /// RewriteSecondPairs has run.
        /// </summary>
        public static readonly string SecondCharPlaceholder = DecodeString("+2XÔæéÀòÇÏÃËÜ©¿±ú¢©", "dU\u00A0\u0011&\u0091EH");
        /// <summary>
        /// Passed to PlaceMarkerOnNewLine at the end of ConvertHtml, which moves each occurrence to
        /// the start of a line and replaces it.
        /// </summary>
        internal static readonly string PrimaryLineMarker = DecodeString("", "Ê\u001Eæe@ÄëIc");
        internal static readonly string SecondaryLineMarker = DecodeString("", "H©»ù\u001EªÛ");
        private static readonly string SpacingPattern = DecodeString("", "");

        /// <summary>
        /// Compiled once and shared by every call; Multiline makes ^ and $ anchor at each line of
        /// the finished Markdown.
        /// </summary>
        private static readonly Regex SpacingRegex = new Regex(SpacingPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
        private static readonly string LineCleanupPattern = DecodeString("6(\u000F¢Ôº«ü×\u0092èæµè\u0092ý", "ð`\u0088\u0093¬Ó©\u008BÚõÍÀÒÑN");
        private static readonly Regex LineCleanupRegex = new Regex(LineCleanupPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly string HtmlWrapPattern = DecodeString("\u009FöÂ\u0092ä\u009AºõøÆÌÖÐÔ-Q;&\u001DwoWE91-w<CGIGØ¥ÉÅ×\u0086\u008D\u0091\u0099åíûó\u0083ÉÐË¥\\jjdbX\0i\u0010kc\u0010\u007Fa_7/\rÜ\u00A0°¬ÆøÜ\u009Fäê\u009C\u0092¢\u0081ÊÕ\u00ADÖ),UIk~\u0002\u000E\u0002d\u001A:y\u0006H2,\0#¬Ðà°\u009F\u0097", "Å9k9*W\u009A®¦z\u0097n×n");
        private static readonly Regex HtmlWrapRegex = new Regex(HtmlWrapPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly string LineTokenRunPattern = DecodeString("", "");
        private static readonly Regex LineTokenRunRegex = new Regex(LineTokenRunPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly string ProtectedSpanPattern = DecodeString("uk\u001Fe\u001B\u0010=\u0006<5EITØÖÎ±\u0088üðéÒ\u009Fã\u008CòàÏ±Ý", "`ÒB³\u001FË\u00ADíÔn\u0007h\u0014Ê");
        private static readonly string _unusedProtectedSpanPattern = null;
        /// <summary>
        /// Used without IgnoreCase, unlike most regexes here, so its matches are case-sensitive.
        /// </summary>
        private static readonly Regex ProtectedSpanRegex = new Regex(ProtectedSpanPattern, RegexOptions.Compiled);
        private static readonly string FixedReplacementPattern = DecodeString("áî\u0091è¹\u0090µÎÞÁ. o(\u000ETLhEv`.sI4S\u0014\u000FØµ»¦\u0084", "¼~\u0096íT\u001ALà");
        private static readonly Regex FixedReplacementRegex = new Regex(FixedReplacementPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
        private static readonly string FirstPairPattern = DecodeString("ö¾°¤§~W9?3\u000C\u0004oMh4g\n*MC_P¨ÜÒÂÁß\u008E\u0098", "M;xÝ.SbP\u0084");
        private static readonly Regex FirstPairRegex = new Regex(FirstPairPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly string SecondPairPattern = DecodeString("QÛÛÙÈàý\u0083\u0099ç\u0096î\u0091£ò\u009EÁ¬\u0080×.R=3yugjBae", "Â\\\u0002X\u009C{^");
        private static readonly Regex SecondPairRegex = new Regex(SecondPairPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly string TripleGroupPattern = DecodeString("", "\u0014'y¿:;\u001C");
        private static readonly Regex TripleGroupRegex = new Regex(TripleGroupPattern, RegexOptions.Compiled);
        private static readonly string RemovalPattern = DecodeString("", "õu\u0018A[o0°¼æ9");
        private static readonly Regex RemovalRegex = new Regex(RemovalPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly string RebuildPattern = DecodeString("j\u0012\u000Ev\u0003\u00192Z&Ú\u00A0ÔÈÁÊðï\u0093é\u009A\u0092ýô\u008B\u009E\u0085\u0088:[!I3_BELO5w\u0008t>FY_\u0007êùçïý\u0086ÍÓáë·¥®\u0097»À\u008C\u0093q\u007Fg{E\tMZQ\u001Fey/>\u0012\u000E\u001C'½ÿ\u00ADëûÈÎÖÞ\u009Dçæÿõ¸¸ØÐ]!", "\u0013\t7î\u009Cxëmô¸À¾Â²");
        private static readonly Regex RebuildRegex = new Regex(RebuildPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly string HtmlReplacePattern = DecodeString("", "¯µ\u00961ób/\u00A0Üe");
        private static readonly Regex HtmlReplaceRegex = new Regex(HtmlReplacePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly string HtmlConstantPattern = DecodeString("]@áøÍëµý\u008Dè\u0094\u009FöîþöÚÑ¨¤^gM>", "îªir¦");
        private static readonly Regex HtmlConstantRegex = new Regex(HtmlConstantPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly string IndentPattern = DecodeString("", "");
        private static readonly Regex IndentRegex = new Regex(IndentPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// Entry point, also reached recursively from ProcessLine for table cells that look like
        /// HTML; the three flags are passed unchanged into those calls. handleBreaks enables the
        /// break-placeholder round trip, handleIndent enables AppendIndentation and selects the
        /// indented code converter, and converterFlag is only forwarded to the two code converters.
        /// </summary>
        public static string ConvertHtml(string html, bool handleBreaks, bool handleIndent, bool converterFlag)
        {
            // Everything from the first NUL character on is discarded, so "ab\0cd" is processed as
            // "ab".
            if (html.IndexOf('\0') != -1)
            {
                html = html.Substring(0, html.IndexOf('\0'));
            }
            HtmlDocument htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(html);
            // Checked before any DOM edits, so the removals below cannot change the answer that
            // decides the final joining step.
            bool hasSignature = ContainsSignature(htmlDocument);
            // Each helper reports whether it changed the DOM; the results are ORed, so one change
            // is enough to force re-serialization.
            bool modified = MarkTaskListItems(htmlDocument);
            modified |= RemoveNodes(htmlDocument);
            modified |= RemoveAttributes(htmlDocument);
            // When the selected node exists, its inner HTML (already reflecting the edits above)
            // replaces the input, and the whole-document save below is skipped.
            string innerContent = GetInnerContent(htmlDocument);
            if (innerContent != null)
            {
                html = innerContent;
            }
            else if (modified)
            {
                // Saving to a UTF-8 stream and reading it back with the same encoding turns the
                // edited DOM into text; when nothing was modified the original string is kept
                // unchanged.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    htmlDocument.Save(memoryStream, Encoding.UTF8);
                    memoryStream.Seek(0L, SeekOrigin.Begin);
                    using (StreamReader streamReader = new StreamReader(memoryStream, Encoding.UTF8))
                    {
                        html = streamReader.ReadToEnd();
                    }
                }
            }
            // The string-level passes from here on operate on raw HTML text, so they also see tags
            // and attributes, not only text content.
            html = WrapMatches(html);
            if (handleBreaks)
            {
                // Only in break mode is a fixed string replaced with BreakPlaceholder; the
                // matching clean-up after conversion is guarded by the same flag.
                html = html.Replace(DecodeString("", "\u008C\u001EQfÆ\u000C"), BreakPlaceholder);
                html = html.Replace(DecodeString("ÜÈ\u009EËö8{,", "®e\u0007Å\u008D"), DecodeString("¾ëâ©\u0094", "¢à\u00ADQ\u000F5.}"));
            }
            html = ReplaceHtmlPattern(html);
            html = ReplaceHtmlConstants(html);
            if (handleIndent)
            {
                html = AppendIndentation(html);
            }
            // These fixed replacements run in order, and several surround their output with
            // LineToken, so a change here also affects how CollapseLineTokens merges runs later.
            html = html.Replace(DecodeString("l5,[fO\u000Fí¶", "\u00AD|×Nn"), DecodeString("\u0082³ãñ\u009A", "H\u000B\u0015 \t¨\u0081#ûAù\u001AL"));
            html = html.Replace(DecodeString("i>\u0011T{D\u0010ê³", "\u0084Ú4ÁJ"), DecodeString("\u0088µÿû\u00A0", "®Öi\u0093[0¡^?NÐy\u0095\u009Dè½ eR"));
            html = html.Replace(DecodeString("Ç,\u007F}&\u0015", "s&\u000BWÛ\u008AÜb(\u0002"), DecodeString("¾¦åû\u00A0", "B½ºÇ&?Ù\n") + LineToken + DecodeString("8", "\u0012\u009B\rw"));
            html = html.Replace(DecodeString("ou\u000E\u0004Q|", ""), DecodeString("¯µÎÄ\u0091", "/\\\u008B|*H>Ý") + LineToken + DecodeString("y", "Yá=ú,!²F"));
            html = html.Replace(DecodeString("l#?\u0007\0\u0016D", "\n(-ð\u0087"), LineToken + DecodeString("&UIMZXz", "ú\u00A0\u0085ø\u0016{kÎT¢®]"));
            html = html.Replace(DecodeString("ÉÓpjpuE\u0019", "ç\u0092k\u0010TÔÖ8ú"), DecodeString("", "0[nO£\u0008\u0081k") + LineToken);
            html = html.Replace(DecodeString("", "L\u0099±\u00919\\W×ö¸"), DecodeString("\r\u0004¬¥ÍäüÍÅüÖ´¢½\u0097½\u0090\u008FÜÕ~", ""));
            // Cuts out every span from a start token to the next end token before conversion.
            html = RemoveDelimitedBlocks(html);
            // Unknown tags are bypassed rather than dropped or rejected, comments are removed, and
            // GitHub-flavored output is enabled.
            Config value = new Config
            {
                UnknownTags = Config.UnknownTagsOption.Bypass,
                GithubFlavored = true,
                RemoveComments = true,
                SmartHrefHandling = true
            };
            Converter converter = new Converter(value);
            // Each custom converter gets the same Converter instance it is registered on, so all
            // of them share one configuration and registration table.
            converter.Register(DecodeString("Ö¨½¡¯", "\u000B\u0095í1Á÷_f,Áø"), new BlockTagConverter(converter));
            converter.Register(DecodeString("ÞÁÙ", ""), new InlineTagConverter(converter));
            converter.Register(DecodeString("«ª\u0096", "¯ýv´>Ë\u0098"), new ShortTagConverter(converter));
            // handleIndent decides whether IndentedTagConverter or PlainTagConverter is
            // registered; both receive converterFlag.
            if (handleIndent)
            {
                converter.Register(DecodeString("\u0082\u0088ai", "@èôÓf·À"), new IndentedTagConverter(converter, converterFlag));
            }
            else
            {
                converter.Register(DecodeString("RXNX", "ò\\Òþ\u0083"), new PlainTagConverter(converter, converterFlag));
            }
            converter.Register(DecodeString("XUX", "n\u0007²\t\u0014P¬âÍr"), new MarkupTagConverter(converter));
            converter.Register(DecodeString("ÅÕÈ\u00A0¥ª", ""), new ExtendedTagConverter(converter));
            // The table converter gets its own new Converter built from the same Config, which
            // carries none of the custom registrations above.
            converter.Register(DecodeString("", "5\u0014\u001CþI"), new NestedContentConverter(new Converter(value)));
            string markdown = converter.Convert(html);
            if (handleBreaks)
            {
                // In break mode, a placeholder preceded by a fixed prefix is removed together with
                // that prefix first; any placeholder left is then replaced by a fixed string.
                markdown = markdown.Replace(DecodeString("P\u0011\u0008¿", ";à0 \u0087<Ò{b\u0093") + BreakPlaceholder, "");
                markdown = markdown.Replace(BreakPlaceholder, DecodeString(".", "W¥m¹\u00A0¬\nU\u0003\u009BÇë~L"));
            }
            markdown = markdown.Replace(DecodeString("", "´zqì\r\u0015U¸m"), DecodeString("Æ#$=UlDE]t.<*%\u001F\u0005\u0018\u0017T\u00AD¹", "ÉTZ\u0082^])©ga?"));
            markdown = markdown.Replace(DecodeString("T ØÖÌ°", ""), DecodeString("\u0083òí\u009F", "\u0099ßÍ[·,ê\u0089\n¤"));
            // Entities are decoded only after ReverseMarkdown has run and before the regex passes,
            // so those passes see literal characters rather than entity text.
            markdown = WebUtility.HtmlDecode(markdown);
            markdown = markdown.Replace(DecodeString("\u0012\n", "¶®\u001CÌ×g!ðÕï"), DecodeString("Õ", "FTn\u0081ú"));
            markdown = markdown.Replace(DecodeString("\u001A\u0014", "Þ\u009C£÷\u001Dóåeb,¹Èk"), DecodeString("\u0081", "y\u00878R3\u000C|\u007F"));
            markdown = ReplaceFixedMatches(markdown);
            // The order matters: ProtectSpans hides two characters, each pair rewrite runs, and
            // only then is the matching placeholder resolved, so protected text escapes both
            // rewrites.
            markdown = ProtectSpans(markdown);
            markdown = RewriteFirstPairs(markdown);
            markdown = markdown.Replace(FirstCharPlaceholder, DecodeString("È", ""));
            markdown = RewriteSecondPairs(markdown);
            markdown = markdown.Replace(SecondCharPlaceholder, DecodeString("\u0001", "úáÆºÔjØë\u0092"));
            markdown = CollapseLineTokens(markdown);
            markdown = RewriteTripleGroups(markdown);
            markdown = RebuildMatches(markdown);
            markdown = RemoveMatches(markdown);
            markdown = TrimUnbalancedMarkers(markdown);
            // Joins multi-line constructs. A line that starts with one token but does not end with
            // another is merged with the following lines up to the first one that ends with that
            // token. The lines are concatenated without a separator. The search is abandoned,
            // leaving the lines alone, when a line starting with a stop token appears first or no
            // closing line is found.
            List<string> lines = markdown.Split('\n').ToList();
            for (int i = 0; i < lines.Count; i++)
            {
                string startLine = lines[i];
                if (!startLine.StartsWith(DecodeString("¸", "O½X_åzÑª")) || startLine.EndsWith(DecodeString("d", "8·KÜ\u0086×H±\\\u0095Ky")))
                {
                    continue;
                }
                for (int j = i + 1; j < lines.Count; j++)
                {
                    string followingLine = lines[j];
                    if (followingLine.StartsWith(DecodeString("S", "úý¶\u007F`")))
                    {
                        break;
                    }
                    if (followingLine.EndsWith(DecodeString("9", "+7øé\u009C")))
                    {
                        StringBuilder stringBuilder = new StringBuilder();
                        stringBuilder.Append(startLine);
                        for (int k = i + 1; k <= j; k++)
                        {
                            stringBuilder.Append(lines[k]);
                        }
                        lines[i] = stringBuilder.ToString();
                        // Removes the lines just merged (j - i of them) so the loop continues with
                        // the line after the merged block; the merged line itself is not checked
                        // again.
                        lines.RemoveRange(i + 1, j - i);
                        break;
                    }
                }
            }
            // Rebuilds the text line by line, giving ProcessLine the neighbouring lines as context
            // (an empty string at either end) and appending a fixed terminator after each.
            StringBuilder output = new StringBuilder();
            for (int l = 0; l < lines.Count; l++)
            {
                string line = lines[l];
                // A leading empty line is skipped, so the output never starts with an empty first
                // line.
                if (l == 0 && line.Length == 0)
                {
                    continue;
                }
                string previousLine = ((l > 0) ? lines[l - 1] : "");
                string nextLine = ((l < lines.Count - 1) ? lines[l + 1] : "");
                line = ProcessLine(line, previousLine, nextLine, handleBreaks, handleIndent, converterFlag);
                output.Append(line);
                output.Append(DecodeString("·", ""));
            }
            int trailingNewLines = 0;
            // Counts trailing '\n' characters but stops at index 1, so a newline at index 0 is
            // never counted; for output ending "a\n\n" two characters are removed.
            for (int position = output.Length - 1; position > 0 && output[position] == '\n'; position--)
            {
                trailingNewLines++;
            }
            if (trailingNewLines > 0)
            {
                output.Remove(output.Length - trailingNewLines, trailingNewLines);
            }
            string result = output.ToString();
            // Runs after ProcessLine so the inserted line breaks are not changed by the per-line
            // pass.
            result = PlaceMarkerOnNewLine(result, PrimaryLineMarker, DecodeString("²", "-M8æ"));
            result = PlaceMarkerOnNewLine(result, SecondaryLineMarker, DecodeString("F", ""));
            result = CollapseSpacing(result);
            result = result.Replace(DecodeString("ô\u000C\u000796\u000F#", ""), DecodeString("g~V¯¤\u009A", "üÄ\u0094\u0017³`Õ»I<y"));
            // The final joining replacement depends both on the signature found in the original
            // DOM and on the global MarkdownSettings.JoinFencedBlocks switch.
            if (hasSignature && MarkdownSettings.JoinFencedBlocks)
            {
                result = result.Replace(DecodeString("\u000F\u0006", ""), DecodeString("å", "ØgçÇ\u0010¢uc"));
            }
            return result;
        }

        /// <summary>
        /// For each line with an odd number of matches of a marker pattern, it drops a single
        /// leading marker character, unless the line starts with the doubled form. It treats a
        /// single trailing one the same way. Lines with an even count are left alone, and the lines
        /// are joined again with a fixed separator.
        /// </summary>
        private static string TrimUnbalancedMarkers(string markdown)
        {
            string[] array = markdown.Split('\n');
            for (int i = 0; i < array.Length; i++)
            {
                string text = array[i];
                if (Regex.Matches(text, DecodeString("E", "3J0w\u000B")).Count % 2 != 0)
                {
                    if (text.StartsWith(DecodeString("º", "\u000B¾\u0003\u000E\t,çË")) && !text.StartsWith(DecodeString("ýÄ", "Õ:\u0001\u008Ca[")))
                    {
                        text = text.Substring(1);
                    }
                    if (text.EndsWith(DecodeString("ð", "5\u0007\u0080Ó~é")) && !text.EndsWith(DecodeString("\u0084\u008B", "")))
                    {
                        text = text.Substring(0, text.Length - 1);
                    }
                }
                array[i] = text;
            }
            return string.Join(DecodeString("þ", ""), array);
        }

        /// <summary>
        /// Returns value unchanged when key has fewer than four characters; otherwise the first
        /// four key characters are added into b, with the sum wrapping to char size, and character
        /// i is XORed with (b + 7i) mod 255. For example, key codes summing to 400 XOR index 0 with
        /// 145 and index 1 with 152; key characters after the fourth are ignored.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            if (key.Length < 4) return value;
            char b = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((b + (i * 7)) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// Keeps the first part and the last two characters of each match and drops the three
        /// characters before those two, so a seven-character match "abcdefg" becomes "abfg";
        /// matches need at least five characters.
        /// </summary>
        private static string CollapseSpacing(string text)
        {
            return SpacingRegex.Replace(text, delegate (Match match)
            {
                string value = match.Value;
                return value.Remove(value.Length - 5) + value.Substring(value.Length - 2);
            });
        }

        /// <summary>
        /// Normalises one Markdown line. Leading syntax is moved into a separate prefix builder
        /// that is put back in front of the remaining text at the end. The recognised syntax is
        /// indentation, list and task markers, two fixed prefixes, heading indentation and table
        /// cells. Table cells call this method again, or ConvertHtml, with null neighbours.
        /// </summary>
        private static string ProcessLine(string line, string previousLine, string nextLine, bool handleBreaks, bool handleIndent, bool converterFlag)
        {
            StringBuilder prefix = new StringBuilder();
            if (line == DecodeString(":74\u0005\u0006", "\u0017áv\u00A0D|Ô\u0090Wjx-"))
            {
                line = DecodeString("\u0099\u0096ï", "");
            }
            if (line.StartsWith(DecodeString("ëòù", "ßX\u001C7\u009Eñ1î¨lÄ¡º¶"), StringComparison.OrdinalIgnoreCase) && line.Length > 3)
            {
                line = DecodeString("", "'\u0017ÑßÈ") + line.Substring(3).Replace(DecodeString("³", "\u0017[ A-÷ì¡\u0090ç*\rÐ"), "");
            }
            // Token removal and space-to-tab indentation apply only to lines that are not table
            // rows, so table rows keep their own leading spaces for the table branch below.
            if (!MarkdownHelper.IsTableRow(line, out int columnCount))
            {
                line = CleanLine(line);
                // Each occurrence of a four-character token is removed. A separator is inserted
                // only when characters other than whitespace sit on both sides. For example, a
                // token between "b" and "c" leaves "b", the separator, then "c", while a token at
                // the line start simply disappears.
                for (int index = line.IndexOf(DecodeString("\u0014MD\u0003", ""), StringComparison.OrdinalIgnoreCase); index != -1; index = line.IndexOf(DecodeString("ô\u00AD¤ã", "E?Æ}Z`à\u0087"), StringComparison.OrdinalIgnoreCase))
                {
                    int before = index - 1;
                    int after = index + 4;
                    bool atStart = false;
                    bool atEnd = false;
                    if (before < 0 || WelreLio.Text.CharacterClasses.IsWhitespace(line[before]))
                    {
                        atStart = true;
                    }
                    if (after >= line.Length || WelreLio.Text.CharacterClasses.IsWhitespace(line[after]))
                    {
                        atEnd = true;
                    }
                    bool needsSeparator = !atStart && !atEnd;
                    line = line.Substring(0, index) + (needsSeparator ? DecodeString("ã", "å¤ù?®kÊp") : "") + line.Substring(index + 4);
                }
                // Every four leading spaces become a tab; a leftover of two or three spaces is
                // kept, but a single leftover space is dropped. Six spaces give a tab plus two
                // spaces, five spaces give one tab.
                int position = 0;
                int spaces = 0;
                while (position < line.Length && line[position] == ' ')
                {
                    spaces++;
                    if (spaces == 4)
                    {
                        prefix.Append('\t');
                        spaces = 0;
                    }
                    position++;
                }
                if (spaces > 1)
                {
                    while (spaces > 0)
                    {
                        prefix.Append(' ');
                        spaces--;
                    }
                }
                line = line.Substring(position);
            }
            // For list lines, each repeated two-character token after the first counts as one
            // nesting level and adds one prefix string. The offset skips 2 + 2 * level characters,
            // so two repeats skip six. A task marker left by MarkTaskListItems then selects the
            // checked or unchecked prefix, and any other line gets the plain list prefix.
            if (line.StartsWith(DecodeString("\u0090ä", ""), StringComparison.OrdinalIgnoreCase))
            {
                int nestingLevel = 0;
                int offset = 0;
                for (int step = 2; offset + step + 2 < line.Length && line.Substring(offset + step, 2) == DecodeString("\u0010d", "\rk\u009F%viZ"); step += 2)
                {
                    nestingLevel++;
                    prefix.Append(DecodeString("f", ".9J½\u00939Ï¶²ö"));
                }
                offset += 2 + nestingLevel * 2;
                string rest = line.Substring(offset);
                if (rest.StartsWith(CheckedItemMarker))
                {
                    offset += CheckedItemMarker.Length;
                    prefix.Append(DecodeString("ÈÊ", ""));
                }
                else if (rest.StartsWith(UncheckedItemMarker))
                {
                    offset += UncheckedItemMarker.Length;
                    prefix.Append(DecodeString("\u001F\u0019", ""));
                }
                else
                {
                    prefix.Append(DecodeString("\u008C\u008D", ""));
                }
                line = line.Substring(offset);
            }
            // Seven characters are cut after the prefix check, which matches the length of the
            // compared token.
            if (line.StartsWith(DecodeString("3~VF]\u0003\u001F", ""), StringComparison.OrdinalIgnoreCase))
            {
                prefix.Append(DecodeString("àñ", "ÉÌ\u00022qÞ\u0019òï"));
                line = line.Substring(7);
            }
            if (line.StartsWith(DecodeString("ür", "Û°ª\u0014Áq¿þ"), StringComparison.OrdinalIgnoreCase))
            {
                prefix.Append(DecodeString("\u0095æ", "ÒW¢òûT"));
                line = line.Substring(2);
            }
            // When the heading helper reports both a level and a positive indent, the heading is
            // rebuilt with one fixed string per indent level, then that many '#' characters, a
            // separator and the heading text.
            int headingLevel = MarkdownHelper.GetHeadingLevel(line);
            if (headingLevel > 0)
            {
                int indentLevel = MarkdownHelper.GetHeadingIndent(line.Substring(headingLevel + 1), out var headingText);
                if (indentLevel > 0)
                {
                    StringBuilder heading = new StringBuilder();
                    for (int i = 0; i < indentLevel; i++)
                    {
                        heading.Append(DecodeString("çÀ", ""));
                    }
                    heading.Append(new string('#', headingLevel) + DecodeString("Q", ""));
                    heading.Append(headingText);
                    line = heading.ToString();
                }
            }
            // A table row with no table row directly above or below it gets an extra prefix
            // string.
            if (MarkdownHelper.IsTableRow(line, out columnCount))
            {
                if (!MarkdownHelper.IsTableRow(nextLine, out columnCount) && !MarkdownHelper.IsTableRow(previousLine, out columnCount))
                {
                    prefix.Append(DecodeString(" \u001F`", ""));
                }
                // Splitting on '|' leaves the text before the first pipe in element 0, which is
                // replaced by a fixed opening, and the text after the last pipe, which the loop
                // bound skips.
                string[] cells = line.Split('|');
                StringBuilder row = new StringBuilder();
                for (int cellIndex = 0; cellIndex < cells.Length - 1; cellIndex++)
                {
                    if (cellIndex == 0)
                    {
                        row.Append(DecodeString("«", "¶Ã\u0091Ë[&·F¹H\u000C"));
                        continue;
                    }
                    string cell = cells[cellIndex].Trim();
                    // Cells that look like HTML are converted recursively, and one character of
                    // the result becomes CellBreak; other cells are split on a fixed token, each
                    // part goes through ProcessLine, and the parts are joined with CellBreak.
                    if (LooksLikeHtml(cell))
                    {
                        cell = ConvertHtml(cell, handleBreaks, handleIndent, converterFlag).Replace(DecodeString("ï", "\u008C\u001F\u008D¬÷»w¡0\u0001õU<â4\u000B}å!"), MarkdownHelper.CellBreak);
                    }
                    else
                    {
                        string[] parts = cell.Split(new string[1] { DecodeString("\u0095ÒÅ\u0080", "") }, StringSplitOptions.None);
                        for (int partIndex = 0; partIndex < parts.Length; partIndex++)
                        {
                            parts[partIndex] = ProcessLine(parts[partIndex], null, null, handleBreaks, handleIndent, converterFlag);
                        }
                        cell = string.Join(MarkdownHelper.CellBreak, parts);
                    }
                    cell = TrimCellBreaks(cell);
                    // Replace makes one non-overlapping pass, so three consecutive CellBreaks
                    // become two, not one.
                    cell = cell.Replace(MarkdownHelper.CellBreak + MarkdownHelper.CellBreak, MarkdownHelper.CellBreak);
                    row.Append(cell);
                    row.Append(DecodeString("®", "\u000CÌ+Î\u0082¥\u0012õà¥"));
                }
                line = row.ToString();
            }
            return prefix.ToString() + line;
        }

        /// <summary>
        /// Strips four characters from either end as long as the cell starts or ends with a fixed
        /// token or with MarkdownHelper.CellBreak.
        /// </summary>
        private static string TrimCellBreaks(string cell)
        {
            while (cell.StartsWith(DecodeString("Ë\u009Ct3", "\"ZS(²7")) || cell.StartsWith(MarkdownHelper.CellBreak))
            {
                cell = cell.Substring(4);
            }
            while (cell.EndsWith(DecodeString("j?\u0016U", "é´ÔâÏ¯")) || cell.EndsWith(MarkdownHelper.CellBreak))
            {
                cell = cell.Remove(cell.Length - 4);
            }
            return cell;
        }

        /// <summary>
        /// Copies the text outside each start/end token pair. The end is searched from the start
        /// position, and the position then moves three characters past the end match. When no start
        /// or no end is found, the rest of the text from the current position is copied unchanged,
        /// including an unterminated start token.
        /// </summary>
        private static string RemoveDelimitedBlocks(string html)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int position = 0;
            while (true)
            {
                int start = html.IndexOf(DecodeString("\\FCX", ""), position);
                if (start == -1)
                {
                    break;
                }
                int end = html.IndexOf(DecodeString("ËÀÊ", ",Ì\rà?}[\u009F¾²¨"), start);
                if (end == -1)
                {
                    break;
                }
                stringBuilder.Append(html.Substring(position, start - position));
                position = end + 3;
            }
            stringBuilder.Append(html.Substring(position));
            return stringBuilder.ToString();
        }

        /// <summary>
        /// After lowercasing and removing one token, it returns true when the text both starts and
        /// ends with certain characters, or when it contains any of four fixed substrings.
        /// </summary>
        private static bool LooksLikeHtml(string text)
        {
            text = text.ToLowerInvariant().Replace(DecodeString("X\t\0G", "{]Î¼WQs\u0092\u001D"), "");
            if ((!text.StartsWith(DecodeString("¥", "]'í'\n'Î")) || !text.EndsWith(DecodeString("g", "¦7È²"))) && !text.Contains(DecodeString("Cóáª", "ÌM\u008CØ\u000F±")) && !text.Contains(DecodeString("\u0085¬®ð", "ýá'²")) && !text.Contains(DecodeString("®é\u009E", "ÍÏß\u0015I")))
            {
                return text.Contains(DecodeString("\u007Fe\"(>\u0008S", "gºÓM®ÕÆîöø\u0017"));
            }
            return true;
        }

        /// <summary>
        /// Turns a match of a three-group pattern into two-digit lowercase hex per component behind
        /// a fixed prefix and suffix. For example, 255, 8 and 0 give "ff", "08" and "00". Without a
        /// match it returns fallback plus a suffix. int.Parse throws if a group is not numeric, and
        /// PadLeft only widens, so a two-digit result needs values from 0 to 255.
        /// </summary>
        public static string RgbToHex(string value, string fallback)
        {
            Regex regex = new Regex(DecodeString("", ""));
            Match match = regex.Match(value.Trim());
            if (!match.Success)
            {
                return fallback + DecodeString("O", "\u0088DCd\u0001ñD");
            }
            int red = int.Parse(match.Groups[DecodeString("n", "çIGÃ\u0089¢ÆFÈcNy")].Value);
            int green = int.Parse(match.Groups[DecodeString("¹", "")].Value);
            int blue = int.Parse(match.Groups[DecodeString("ì", "aOï\u000EéÛæ")].Value);
            return DecodeString("Ú", "") + Convert.ToString(red, 16).PadLeft(2, '0') + Convert.ToString(green, 16).PadLeft(2, '0') + Convert.ToString(blue, 16).PadLeft(2, '0') + DecodeString("U", "Öu²o²\u00AD3");
        }

        /// <summary>
        /// Looks up one node by XPath and checks whether its inner HTML contains a fixed string; it
        /// returns false when the node is absent.
        /// </summary>
        private static bool ContainsSignature(HtmlDocument htmlDocument)
        {
            HtmlNode htmlNode = htmlDocument.DocumentNode.SelectSingleNode(DecodeString("²\u008BÃ×Ø¤", "UOP¨çô\u0003"));
            if (htmlNode != null)
            {
                return htmlNode.InnerHtml.Contains(DecodeString("@îïåù¿ÈÌÙÞÿë\u0080¥±\u0082¥\u0097Ø\"j\u007Fyj@BG\u0007c\u001F $9J/\u001D\u001Aõêëûè\u0081\u0094", "~\u008De\u000B"));
            }
            return false;
        }

        /// <summary>
        /// Prepends CheckedItemMarker or UncheckedItemMarker, chosen by an attribute value, to each
        /// item element under a list element with a given attribute value. Nested lists are visited
        /// again through Descendants, but the StartsWith check stops an item from being marked
        /// twice. It returns true when any item changed.
        /// </summary>
        private static bool MarkTaskListItems(HtmlDocument htmlDocument)
        {
            bool result = false;
            foreach (HtmlNode listNode in htmlDocument.DocumentNode.Descendants().Where((HtmlNode node) => node.NodeType == HtmlNodeType.Element).Where((HtmlNode node) => node.Name == DecodeString("±§", "S·5\u0084Ý(\u000B±Ù¦\rÅÞÂ¶Ãá\u009C") && node.GetAttributeValue(DecodeString("/?;\u0012\u001B", ""), "") == DecodeString("\u0090\u0092gj{{wVX", "")))
            {
                foreach (HtmlNode itemNode in listNode.Descendants().Where((HtmlNode node) => node.NodeType == HtmlNodeType.Element).Where((HtmlNode node) => node.Name == DecodeString("ÎÀ", "T»\u0007\u008B÷ww2HC>à")))
                {
                    if (!itemNode.InnerHtml.StartsWith(CheckedItemMarker) && !itemNode.InnerHtml.StartsWith(UncheckedItemMarker))
                    {
                        bool isChecked = itemNode.GetAttributeValue(DecodeString("", "DúÛCà¿s"), "") == DecodeString("ghTM", "");
                        itemNode.InnerHtml = (isChecked ? CheckedItemMarker : UncheckedItemMarker) + itemNode.InnerHtml;
                        result = true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// SelectNodes gives null when nothing matches, which is reported as no change; otherwise
        /// every matched node is detached from its parent.
        /// </summary>
        private static bool RemoveNodes(HtmlDocument htmlDocument)
        {
            HtmlNodeCollection htmlNodeCollection = htmlDocument.DocumentNode.SelectNodes(DecodeString("*#puLEJXIlb", "ñ\u000E+Ùe{8þ(AÕ2"));
            if (htmlNodeCollection != null)
            {
                foreach (HtmlNode item in htmlNodeCollection)
                {
                    item.ParentNode.RemoveChild(item);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Calls Attributes.Remove for each element of a given name that carries a given attribute,
        /// and returns true when at least one element matched.
        /// </summary>
        private static bool RemoveAttributes(HtmlDocument htmlDocument)
        {
            bool result = false;
            foreach (HtmlNode item in htmlDocument.DocumentNode.Descendants().Where((HtmlNode node) => node.NodeType == HtmlNodeType.Element).Where((HtmlNode node) => node.Name == DecodeString("0", "u'ZINà") && node.GetAttributeValue(DecodeString("ýÉÍÀÉ", ""), (string)null) != null))
            {
                item.Attributes.Remove(DecodeString("", ""));
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns the inner HTML of the XPath-selected node, or null when it is absent;
        /// ConvertHtml then falls back to the whole document.
        /// </summary>
        private static string GetInnerContent(HtmlDocument htmlDocument)
        {
            return htmlDocument.DocumentNode.SelectSingleNode(DecodeString("\u0092ë©½½\u0099", "\u001E¨ê\u000C6ñî~%"))?.InnerHtml;
        }

        /// <summary>
        /// Replaces matches only after RegexHelper.IsMatch confirms one; otherwise the same string
        /// instance is returned.
        /// </summary>
        private static string CleanLine(string line)
        {
            if (RegexHelper.IsMatch(LineCleanupRegex, line))
            {
                return LineCleanupRegex.Replace(line, DecodeString("Ç", "£µÄÉ*x"));
            }
            return line;
        }

        /// <summary>
        /// Drops the first and last character of each match and wraps the rest in fixed strings, so
        /// a five-character match keeps its middle three.
        /// </summary>
        private static string WrapMatches(string html)
        {
            return HtmlWrapRegex.Replace(html, (Match match) => DecodeString("\u0097ÔËý", "¶`\u0006\u00943÷i179") + match.Value.Substring(1, match.Value.Length - 2) + DecodeString("\"lf\"", "«\u0018\u0016*º¶àA"));
        }

        /// <summary>
        /// A run whose length is exactly LineToken.Length + 2 becomes a fixed string, and every
        /// other run is removed.
        /// </summary>
        private static string CollapseLineTokens(string text)
        {
            return LineTokenRunRegex.Replace(text, delegate (Match match)
            {
                return (match.Value.Length - LineToken.Length == 2) ? DecodeString("I", "Gµ\u0099¬oÚ\u0019Ñ") : "";
            });
        }

        /// <summary>
        /// Rebuilds each match from group 1 and group 2, after swapping two characters in group 2
        /// for the public placeholders.
        /// </summary>
        private static string ProtectSpans(string text)
        {
            return ProtectedSpanRegex.Replace(text, delegate (Match match)
            {
                string content = match.Groups[2].Value;
                content = content.Replace(DecodeString("Ù", "J?\u009FË\u0085ÜÄ-÷\tß6"), FirstCharPlaceholder);
                content = content.Replace(DecodeString("\u0013", ""), SecondCharPlaceholder);
                return DecodeString("¯", "\u008BpR¦ù\u0098VIË") + $"{match.Groups[1]}" + DecodeString(".R", "") + content + DecodeString("Ò", "=xPõó').¾¥r");
            });
        }

        /// <summary>
        /// Every match becomes the same fixed string, regardless of what was matched.
        /// </summary>
        private static string ReplaceFixedMatches(string text)
        {
            return FixedReplacementRegex.Replace(text, (Match match) => DecodeString("\u001C\u001DnkxS", "^LÑ¹\u00A0\u0010á\u001DFÙ"));
        }

        /// <summary>
        /// With a non-empty group 2, it keeps groups 1 and 3 around a fixed separator; otherwise it
        /// keeps groups 4 and 6.
        /// </summary>
        private static string RewriteFirstPairs(string text)
        {
            return FirstPairRegex.Replace(text, (Match match) => (match.Groups[2].Length <= 0) ? (match.Groups[4].Value + DecodeString("\\*", "¯\u001A\u0016 5Y*") + match.Groups[6].Value) : (match.Groups[1].Value + DecodeString("_'", "ÚØÀ\u008E\u009A") + match.Groups[3].Value));
        }

        /// <summary>
        /// Same group logic as RewriteFirstPairs with its own pattern and separator; it runs after
        /// FirstCharPlaceholder has been restored.
        /// </summary>
        private static string RewriteSecondPairs(string text)
        {
            return SecondPairRegex.Replace(text, (Match match) => (match.Groups[2].Length <= 0) ? (match.Groups[4].Value + DecodeString("â\u009A", "¢Ï¸\u0093$'²õ®¿A\u009B\u009A8a") + match.Groups[6].Value) : (match.Groups[1].Value + DecodeString("â\u009A", "Íòc\u009AÞè\u009C") + match.Groups[3].Value));
        }

        /// <summary>
        /// Rebuilds each match from groups 1, 3 and 4 with fixed delimiters and leaves group 2 out.
        /// </summary>
        private static string RewriteTripleGroups(string text)
        {
            return TripleGroupRegex.Replace(text, (Match match) => DecodeString("º", "d°²\u001AÏ") + match.Groups[1].Value + DecodeString("w", "pÙEÇ\u000EEP<") + match.Groups[3].Value + DecodeString(",P", "{\u0095»¤³!a\u0096") + match.Groups[4].Value + DecodeString("g", ""));
        }

        private static string RemoveMatches(string text)
        {
            return RemovalRegex.Replace(text, "");
        }

        /// <summary>
        /// Puts a newline before each occurrence of marker unless it is at the very start or
        /// already follows a newline, writes replacement in its place, and adds a space unless one
        /// already follows or the marker ends the text. For example, "ab" + marker + "c" becomes
        /// "ab\n" + replacement + " c".
        /// </summary>
        private static string PlaceMarkerOnNewLine(string text, string marker, string replacement)
        {
            StringBuilder stringBuilder = new StringBuilder();
            int index;
            for (int position = 0; position < text.Length; position = index + marker.Length)
            {
                index = text.IndexOf(marker, position);
                if (index == -1)
                {
                    stringBuilder.Append(text.Substring(position));
                    break;
                }
                stringBuilder.Append(text.Substring(position, index - position));
                if (index != 0 && text[index - 1] != '\n')
                {
                    stringBuilder.Append('\n');
                }
                stringBuilder.Append(replacement);
                if (index + marker.Length < text.Length && text[index + marker.Length] != ' ')
                {
                    stringBuilder.Append(' ');
                }
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Reassembles each match from groups 2 and 6 inside fixed text, and group 6 appears twice
        /// in the result.
        /// </summary>
        private static string RebuildMatches(string text)
        {
            return RebuildRegex.Replace(text, delegate (Match match)
            {
                string first = match.Groups[2].Value;
                string second = match.Groups[6].Value;
                return DecodeString("ø\u008Bê", "") + first + DecodeString("", "7u\u008A¹¦]") + second + DecodeString("\u000CGP@M#>0>\u0004\u0008\u0005\u001B\n«æãý\u0088õ\u0087ÞÉ°»¡ãÏÈ\u0097\u009A\u0089p~<{E\u0008", "ÁÐ4\\[\u0092Dù3") + second + DecodeString("H", "");
            });
        }

        /// <summary>
        /// Replaces every match with one fixed string before conversion.
        /// </summary>
        private static string ReplaceHtmlPattern(string html)
        {
            return HtmlReplaceRegex.Replace(html, DecodeString("n;\u0012Y", "cj\"b,Lø&êoóüÂ'"));
        }

        private static string ReplaceHtmlConstants(string html)
        {
            return HtmlConstantRegex.Replace(html, (Match match) => DecodeString("½êý¨\u0097", ""));
        }

        /// <summary>
        /// Appends one fixed string per full 30 units of the number in group 1, so 95 gives three
        /// and 29 gives none; a non-numeric or negative value appends nothing. Matches starting
        /// with a certain token are returned unchanged.
        /// </summary>
        private static string AppendIndentation(string html)
        {
            return IndentRegex.Replace(html, delegate (Match match)
            {
                StringBuilder stringBuilder = new StringBuilder();
                if (int.TryParse(match.Groups[1].Value, out var indent))
                {
                    int count = indent / 30;
                    for (int i = 0; i < count; i++)
                    {
                        stringBuilder.Append(DecodeString("\u001B\u000C", "Rx\u0013G§æû¿"));
                    }
                }
                if (match.Value.StartsWith(DecodeString("óº´Ä", ""), StringComparison.OrdinalIgnoreCase))
                {
                    return match.Value;
                }
                string value = match.Value;
                StringBuilder indentation = stringBuilder;
                string suffix;
                if (indentation == null)
                {
                    suffix = null;
                }
                else
                {
                    suffix = indentation.ToString();
                }
                return value + suffix;
            });
        }

        /// <summary>
        /// Returns false for null or empty input and true only when every character is a space;
        /// tabs and other whitespace do not count.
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
        /// Parses the fragment and looks only at top-level nodes. One node name is ignored and
        /// another is counted, while any other name makes the result false at once. It returns true
        /// only when exactly one counted node was found.
        /// </summary>
        public static bool HasSingleTopLevelElement(string html)
        {
            HtmlDocument htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(html);
            HtmlNodeCollection childNodes = htmlDocument.DocumentNode.ChildNodes;
            int count = 0;
            foreach (HtmlNode item in childNodes)
            {
                string name = item.Name.ToLower();
                if (!(name == DecodeString("©®¦¸", "\u000B\u008AAí")))
                {
                    if (name == DecodeString("Ò¯®", ""))
                    {
                        count++;
                        continue;
                    }
                    return false;
                }
            }
            return count == 1;
        }
    }
}
