/*
 * Converts an HTML fragment to Markdown through a fixed pipeline: the HTML is parsed with
 * HtmlAgilityPack and edited as a DOM, then rewritten with string replacements and regexes,
 * converted by a ReverseMarkdown Converter with custom tag converters, and rewritten again line by
 * line. Every marker string and regex pattern is a static readonly field built once through
 * Decode. Markers inserted before conversion are searched for by later steps, so the order of the
 * steps in ToMarkdown matters. Table cells that look like math go back through ToMarkdown, and
 * other cells go through ProcessLine.
 */
namespace Ixlerio.Markdown
{
    using HtmlAgilityPack;
    using Ixlerio.Formatting;
    using ReverseMarkdown;
    using ReverseMarkdown.Converters;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Text.RegularExpressions;
    using TagConverterA = Ixlerio.Converters.ClassAwareStrongConverter;
    using TagConverterB = Ixlerio.Converters.ClassAwareBlockQouteConverter;
    using TagConverterC = Ixlerio.Converters.ClassAwarePreConverter;
    using MathConverter = Ixlerio.Converters.ClassAwareCodeConverterIxlerio;
    using PlainMathConverter = Ixlerio.Converters.ClassAwareCodeConverter;
    using TagConverterD = Ixlerio.Converters.ClassAwareDivConverter;
    using TagConverterE = Ixlerio.Converters.ClassAwareLinkConverter;
    using NestedContentConverter = Ixlerio.Converters.PandocStyleTableConverter;

    /// <summary>
    /// Provides functionality to convert HTML to Markdown format with enhanced processing.
    /// </summary>
    public static class ReverseMarkdownConverter
    {
        /// <summary>
        /// Put into the HTML in place of one substring when handleEquations is set, then removed or
        /// replaced in the Markdown. The round trip needs it to pass through the ReverseMarkdown
        /// converter unchanged.
        /// </summary>
        private static readonly string EquationPlaceholder = Decode("*1Y:èùñéòÅÑÔÛ\u00AD£¿¾\u0084\u009AÎ¶½", "\u0082³¶¢ËÁ\u008D");

        /// <summary>
        /// AdjustListItems prepends this to the inner HTML of matching list items whose attribute
        /// test succeeds. ProcessLine strips it and appends its own two-character prefix instead.
        /// </summary>
        internal static readonly string CheckedMarker = Decode("", "¢Í\u001FÊ\u0089cê_");

        /// <summary>
        /// AdjustListItems prepends this when the attribute test fails. ProcessLine checks it only
        /// after CheckedMarker has not matched.
        /// </summary>
        internal static readonly string UncheckedMarker = Decode("ïö\u009C\u0087£·º\u008B\u0085\u0081\u008D©jhz|CLKQq\"8:=-G-4", "x0Í9»´\u009Fk");

        /// <summary>
        /// InsertSeparator finds each occurrence in the final text and replaces it with a
        /// one-character separator that starts a new line.
        /// </summary>
        internal static readonly string SeparatorMarkerA = Decode("\u0082\u0089ñ\u009A¿\u008B\u0099\u0092\u0096AautuGCKy)-,=8\0&\u0013\u000Bëâü´Üã", "\u0085óÎzáö");

        /// <summary>
        /// Handled the same way as SeparatorMarkerA but with a different separator character, in a
        /// second pass that runs after it.
        /// </summary>
        internal static readonly string SeparatorMarkerB = Decode("OV<iJ\\L!+\r=9\0\u0001\u0013\u0017\u0007Óã÷óÇÊÛÒÚ\u0088\u00AD¡±\u0084\u009AÎ¶½", "\u00EEö\u0000òÚôÂæÏº");

        /// <summary>
        /// The pre-conversion replacements insert this next to certain substrings. ReplaceBreakRuns
        /// later checks the length of each run against this marker's length.
        /// </summary>
        private static readonly string LineBreakMarker = Decode("ºB(UojWM}_6$&88)\n\0\u0012åõ¯ÕÜ", "á\u0095Ð=\"+ZC\u001DkA");

        /// <summary>
        /// ConvertAlignment substitutes this for one character inside aligned content. ToMarkdown
        /// turns it into a single character after ConvertShortcodesA, so that pass never sees the
        /// original character.
        /// </summary>
        public static readonly string OpenMarker = Decode("Za\t{WZ\0*!1A'.", "H\u0015½þ°");

        /// <summary>
        /// Substituted by ConvertAlignment like OpenMarker, but it is reverted only after
        /// ConvertShortcodesB has run, so it is shielded from both shortcode passes.
        /// </summary>
        public static readonly string CloseMarker = Decode("j~3d[K7F.CI]dü\u008EÁø¸è\u0001r=%2>ü\u0089¸òÍÞ\u0003]C\u001A\u00AD¹àéû\0\u008D", "\u009D1\u009A©Þ7");

        private static readonly string TrailingPattern = Decode("4Ôyæ-êY\u008Aâ¿\u0002Ðóä\f0<5(P\u001D\u00891{ø\u00ADible\u000F¹\u0003\u0087º§¼\u0089uæþ!TìçÅý<<¡äî8¶\u009C¼²\u001Aª³K\u000BÞøÜöú\u00ADàë;Y.ÙÓ ß", "îÊ\u00A0¢\u00AD\"\u00AD^");

        /// <summary>
        /// Multiline makes ^ and $ match at every line, so CleanupMatches can act on individual
        /// lines of the final text.
        /// </summary>
        private static readonly Regex TrailingRegex = new Regex(TrailingPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);

        private static readonly string LinePattern = Decode("\u0001=\u001CO+W¸éà§ûûÚ\u0095áè", "}S?Ù\u001D");

        /// <summary>
        /// Used only by ReplaceLineMatch, on lines that are not table rows.
        /// </summary>
        private static readonly Regex LineRegex = new Regex(LinePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string DelimitedPattern = Decode("õ\u008C¤ô¾°\u0084Û!-519\u000F\u0007o\u0015|w\u0011\t=\u001F\u0017\u000F\u0007\u00ADÚ¥½£\u0099ö\u009Fãã±ì÷ÿÇÏ×ÝÕZ\")$|vPLB82~\u0007JAE6U»±ÉÅ×ú\u0086\u008A\u0086\u0098\u0096¦õ\u0082Ì¶¨\u008C^#.D1\u000F\u0006og5\u0014xhd>0\u0004WÜ¢ÔÊêù\u0082îÊêùñ", "ÇÚ8î2\u008E");

        /// <summary>
        /// Used by RewrapDelimited on the raw HTML before any other string replacement runs.
        /// </summary>
        private static readonly Regex DelimitedRegex = new Regex(DelimitedPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string BreakRunPattern = Decode("/[bDdN¥¹ßv_\u0019Ç\u0018¿ê\u009Aö¦?ÐÍ\u008E½(r[3Ð¸ç´Ð\u0015yÕÚØô\"@W§Ùì·3¿´=¾§-{I±ê?z¤ßb)äá¿1Ë^¹øöüÓ6\u007F?GHÞ-", "á¿Õè¤y1B");

        /// <summary>
        /// Each match is either deleted or collapsed to one character, depending on its length.
        /// </summary>
        private static readonly Regex BreakRunRegex = new Regex(BreakRunPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string AlignmentPattern = Decode("füò0î¾\t\u000E\0Ï!tÏòÁ±>å:ÚC", "WÈ\u0090\u0006");

        /// <summary>
        /// Case-sensitive, unlike most of the other patterns. ConvertAlignment reads capture groups
        /// 1 and 2.
        /// </summary>
        private static readonly Regex AlignmentRegex = new Regex(AlignmentPattern, RegexOptions.Compiled);

        private static readonly string MarkerBlockPattern = Decode("\u0014y\u0004c\u0004\u001F(E«¶¸ºå\u0096\u0080ÎÆ\u009E³üú\u00A0ÍÃ®ÅczS(4\u001B\u000F", "_ü×Bu¬çM");

        /// <summary>
        /// Every match becomes the same fixed six-character string.
        /// </summary>
        private static readonly Regex MarkerBlockRegex = new Regex(MarkerBlockPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);

        private static readonly string ShortcodePatternA = Decode("Û¡^^Mk@\u000C\u0004\u001E\u0013i\u00148\u007F!L7\u0005P¨ª§½ÇÿýìÄ\u009Bï", "W%¹f§");

        /// <summary>
        /// ConvertShortcodesA expects six capture groups and picks an output depending on whether
        /// group 2 is empty.
        /// </summary>
        private static readonly Regex ShortcodeRegexA = new Regex(ShortcodePatternA, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string ShortcodePatternB = Decode("\u0014\u0018\u0016\u0006\u0005#8D\\$«¡Ìà·Ù\u0084ïÍèà\u0090ÿõ¿·¥¤},&", "ÔòD0");

        /// <summary>
        /// ConvertShortcodesB uses the same group layout as ShortcodeRegexA.
        /// </summary>
        private static readonly Regex ShortcodeRegexB = new Regex(ShortcodePatternB, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string ReorderPattern = Decode("¼´÷Ç%¿\u00AD.£C^H\u0007\u0003÷ñîìÇ.Bw'PUãReáêÜ²", "Úª\u001AÞ");

        /// <summary>
        /// ReorderGroups rebuilds each match from groups 1, 3 and 4, so whatever group 2 captured
        /// is dropped.
        /// </summary>
        private static readonly Regex ReorderRegex = new Regex(ReorderPattern, RegexOptions.Compiled);

        private static readonly string RemovablePattern = Decode("!Ly6yP\u0013\u0005{wb{pNQMY¿®¥Éà\u008A", "\u0016uÒªQ\u0082\u000C»\u00A0");

        /// <summary>
        /// Matches are deleted outright.
        /// </summary>
        private static readonly Regex RemovableRegex = new Regex(RemovablePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string AdjacentFencePattern = Decode("ñ»¹Ï¨\u0080Z\"NB\u0008|piR\u0018\u0017{q\u0002:E\\\u0013öýà\u00ADÂ\u008Að\u009CÆ©¼»¦®Þ·Ý¥.!'orQ_Gen%+\ts\u001F\u001D\u0006\u000F#¨ôûîÖÜÒÒ\u0090¦£¾\u0086ÎÀ\u0098\u0097\u0089fdO%W\u0015SSP&.6\u0005ONG] Ð\u00A0¸Ä¶", "ÁÉmÔz");

        /// <summary>
        /// MergeAdjacentFences reads group 2 as the language and group 6 as the separator.
        /// </summary>
        private static readonly Regex AdjacentFenceRegex = new Regex(AdjacentFencePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string HeadingPattern = Decode("2\u001DJ]jNn\u0010r\u0005O:QKU", "óE³-ÎòeÊdý½\u000E\u0002");

        /// <summary>
        /// Every match is replaced with one constant string.
        /// </summary>
        private static readonly Regex HeadingRegex = new Regex(HeadingPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string TableBreakPattern = Decode("ÞÁg~Oi\u000Bs\u000Fj\u0012\u0019tlpHXS.\"ßäÌ±", "¼ä\u0016?\u001E\u0092Ú5\nrÅ2#(\t");

        /// <summary>
        /// Every match is replaced with a fixed five-character string.
        /// </summary>
        private static readonly Regex TableBreakRegex = new Regex(TableBreakPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly string WidthPattern = Decode("@ØÔ\u00AD¦ÃÈð\u009E\u0086\u009Eë\u008B\u0089âÛ°\u009D¦ T:g\u007FAHZT&e#3;\u0010QRF¨Ûê¾µÓÒ\u008A\u0087ä\u0098ñê\u0087\u008CµÒªÔ$3", "êF{ÏP\u0082");

        /// <summary>
        /// PadByWidth reads the number in group 1.
        /// </summary>
        private static readonly Regex WidthRegex = new Regex(WidthPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// handleEquations turns on the placeholder round trip. preserveLayout turns on PadByWidth
        /// and picks which math converter is registered. mathOption is passed to both math
        /// converters and to recursive calls made for table cells.
        /// </summary>
        public static string ToMarkdown(
            string html,
            bool handleEquations,
            bool preserveLayout,
            bool mathOption)
        {
            // Everything from the first NUL character on is dropped. html must not be null,
            // because IndexOf would throw.
            if (html.IndexOf('\0') != -1)
            {
                html = html.Substring(
                    0,
                    html.IndexOf('\0'));
            }

            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(html);

            // Read before the DOM edits, which could remove or rewrite the element this check
            // inspects.
            bool hasTemplateMarker = HasTemplateMarker(document);
            // |= lets every edit run while recording whether any of them changed the document.
            bool modified = AdjustListItems(document);
            modified |= RemoveBypassedNodes(document);
            modified |= RemoveAttributes(document);

            // Read from the edited document, so the edits above are included when a content node
            // exists.
            string contentHtml = GetContentHtml(document);

            // A found content node replaces the whole input with its inner HTML.
            if (contentHtml != null)
            {
                html = contentHtml;
            }
            else if (modified)
            {
                // Reserialised only when the DOM changed and no content node was found. Otherwise
                // the input string is used as given after the NUL cut.
                using (MemoryStream stream = new MemoryStream())
                {
                    document.Save(
                        stream,
                        Encoding.UTF8);
                    // The stream must be rewound after Save, or the reader would start at the end
                    // and return an empty string.
                    stream.Seek(0, SeekOrigin.Begin);

                    using (StreamReader reader = new StreamReader(
                        stream,
                        Encoding.UTF8))
                    {
                        html = reader.ReadToEnd();
                    }
                }
            }

            // Delimited spans are rewrapped before any marker is inserted, so the regex sees only
            // the original text.
            html = RewrapDelimited(html);

            if (handleEquations)
            {
                // Swaps one substring for EquationPlaceholder, which the Markdown post-processing
                // below reverses.
                html = html.Replace(
                    Decode("¼÷°³òÁÙÁ\u0083\u0083é½êÑ", "»È\u009B`é#\u0006-"),
                    EquationPlaceholder);
                html = html.Replace(
                    Decode("\u008C\u0098ÎûÆïªß", ""),
                    Decode("Ý\u008A\u009DÈ÷", ""));
            }

            // Heading and table-break rewrites run before PadByWidth and before the
            // LineBreakMarker replacements.
            html = ReplaceHeadings(html);
            html = ReplaceTableBreaks(html);

            if (preserveLayout)
            {
                // Appends padding after elements whose width attribute is large enough, as
                // computed in PadByWidth.
                html = PadByWidth(html);
            }

            // The next replacements put LineBreakMarker next to fixed substrings so that break
            // positions survive conversion and can be collapsed later by ReplaceBreakRuns.
            html = html.Replace(
                Decode("\u009BÌÇ\u0082Éö¤´á", "Ýü\u001D¯QÀð\u0016a¸Ò"),
                Decode("/\u0010FV\u007F", "ç\u001CGÙr"));
            html = html.Replace(
                Decode("@áø¯\u0092£ÉÁ\u008A", "y\u0094ñ|§{i"),
                Decode("\u008B´àú£", "¿SG'\u0007VèáV2"));

            html = html.Replace(
                Decode("ãÉ\u0098\u0098Å\t", "E\u008CÅHÄ'ðý]"),
                Decode("\u0084\u0090³¡ê", "") + LineBreakMarker + Decode("*", "H\"\u0008\u00ADöeäDG"));
            html = html.Replace(
                Decode("õÿ¸²Ûæ", ""),
                Decode("øä½µÞ", "\u0002¾<Ç]Þ") + LineBreakMarker + Decode("\n", ""));
            html = html.Replace(
                Decode("®íÁÅÂÐ\u0082", "4\u0082\u0087T"),
                LineBreakMarker + Decode(".mAEBP\u0002", "ó)I«\u000Càð"));

            html = html.Replace(
                Decode("ª²ÐÊÐÕ¥ù", ""),
                Decode("G\u00ADýñõòÀ\u0092", "lDO{á\u000BÑ\u0005") + LineBreakMarker);
            html = html.Replace(
                Decode("{oxq!\u0018\u0010\u0011\u0011ÈâàþÑëÑÄÛèáí", "\u0002ÖÌ¡\u0085EAc¬"),
                Decode("\u0007þª£×îÂÃßöÐ²¨§\u0099\u0083\u009A\u0095ÚÓx", "q\nW¦"));
            // Spans are cut after every replacement above, so inserted markers can fall inside a
            // removed span.
            html = RemoveSections(html);

            // Bypass keeps the content of unrecognised tags but drops the tags. RemoveComments
            // drops HTML comments. GithubFlavored and SmartHrefHandling are ReverseMarkdown output
            // options.
            Config config = new Config
            {
                UnknownTags = Config.UnknownTagsOption.Bypass,
                GithubFlavored = true,
                RemoveComments = true,
                SmartHrefHandling = true
            };
            Converter converter = new Converter(config);
            // Each Register call ties a tag name to a custom converter, which takes the place of
            // that tag's default handling.
            converter.Register(Decode("", "\u008Dù*17\u0008K\u0086¯)òO@ÌÅ"), new TagConverterA(converter));

            converter.Register(Decode("", "\")¾f\u000Ca\u007FW&"), new TagConverterB(converter));
            converter.Register(Decode("åèÔ", ""), new TagConverterC(converter));

            // The two branches register different converter classes and pass different tag-name
            // arguments.
            if (preserveLayout)
            {
                converter.Register(Decode("%-\u0005\u0005", ""), new MathConverter(converter, mathOption));
            }
            else
            {
                converter.Register(Decode("", ""), new PlainMathConverter(converter, mathOption));
            }

            converter.Register(Decode("âÿþ", "!ANÚ\u0012"), new TagConverterD(converter));
            converter.Register(Decode("\u001A\u001Cóéâó", "\u00A0¾\"ñ¥\u0011QAf"), new TagConverterE(converter));
            // The table converter gets a new Converter with the same config but none of the
            // registrations above, so nested content uses ReverseMarkdown's default tag handling.
            converter.Register(Decode("·¼°", "\u0080Lì\u000E«2"), new NestedContentConverter(new Converter(config)));

            string markdown = converter.Convert(html);

            // The prefixed form must be removed first, because the bare replacement on the next
            // line would otherwise leave the prefix behind.
            if (handleEquations)
            {
                markdown = markdown.Replace(Decode("\u0098ÉÀ\u0087", "\u0091N]g\u0010@") + EquationPlaceholder, "");
                markdown = markdown.Replace(EquationPlaceholder, Decode("D", "·\t\u0094ø\"It13Q\u00951"));
            }

            markdown = markdown.Replace(Decode("õì´\u008DåÜÔÕ\u00AD\u0084¾¬º\u0095¯\u0095\u0088f'<f", "\u0096³Mó«n\u001E¦÷ç"), Decode("", ")\u0016 Ë\u0014"));
            markdown = markdown.Replace(Decode("", "~[/±p"), Decode("Ì¯¦+", "ç\u000C²GA\u0011"));

            // Entities are decoded only after conversion. The two replacements that follow work on
            // the decoded characters.
            markdown = WebUtility.HtmlDecode(markdown);
            markdown = markdown.Replace(Decode("\0<", ""), Decode("9", "r6Uh\u001C8"));
            markdown = markdown.Replace(Decode("55", ""), Decode("Ï", "\u0006ë¯$ùwu\u0095K"));

            markdown = ReplaceMarkerBlocks(markdown);

            markdown = ConvertAlignment(markdown);

            // OpenMarker is reverted right after ConvertShortcodesA and CloseMarker right after
            // ConvertShortcodesB, so each marker shields its character from the pass that runs
            // before it is reverted.
            markdown = ConvertShortcodesA(markdown);

            markdown = markdown.Replace(OpenMarker, Decode("\u001A", "\u0094UJ\u0003%yæW\u00A0Ù6"));

            markdown = ConvertShortcodesB(markdown);

            markdown = markdown.Replace(CloseMarker, Decode("Y", "ÖQ9¤>\r^²"));

            markdown = ReplaceBreakRuns(markdown);

            markdown = ReorderGroups(markdown);

            markdown = MergeAdjacentFences(markdown);

            markdown = RemoveMatches(markdown);

            // Splits on '\n' only, so any '\r' stays at the end of its line and takes part in the
            // StartsWith and EndsWith checks below.
            List<string> lines = markdown.Split(new[] { '\n' }, StringSplitOptions.None).ToList();
            for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
            {
                string firstLine = lines[lineIndex];

                // An opening line that lacks the closing suffix is joined to the following lines,
                // up to and including the first one that has the suffix. The lines are
                // concatenated with no separator.
                if (firstLine.StartsWith(Decode("6", "ûWÓ#æ°ù4\u001Eè1")) && !firstLine.EndsWith(Decode("´", "Ô\u0087üo")))
                {
                    for (int endIndex = lineIndex + 1;
                        endIndex < lines.Count;
                        endIndex++)
                    {
                        string candidate = lines[endIndex];

                        // A candidate with this prefix abandons the join, and the opening line
                        // stays as it is.
                        if (candidate.StartsWith(Decode("E", "")))
                        {
                            break;
                        }

                        if (candidate.EndsWith(Decode("\u009A", "")))
                        {
                            StringBuilder joined = new StringBuilder();
                            joined.Append(firstLine);
                            for (int partIndex = lineIndex + 1;
                                partIndex <= endIndex;
                                partIndex++)
                            {
                                joined.Append(lines[partIndex]);
                            }

                            lines[lineIndex] = joined.ToString();
                            // Removes the absorbed lines. Example: with lineIndex 0 and endIndex
                            // 2, RemoveRange(1, 2) leaves the joined line at index 0. The loop
                            // then moves on without rechecking the joined line.
                            lines.RemoveRange(
                                lineIndex + 1,
                                endIndex - lineIndex);
                            break;
                        }
                    }
                }
            }

            StringBuilder builder = new StringBuilder();
            for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++)
            {
                string line = lines[lineIndex];
                // Only an empty first line is skipped. Empty lines further down are kept.
                if (lineIndex == 0 && line.Length == 0)
                {
                    continue;
                }

                // Neighbours come from the unprocessed list, so ProcessLine's table-row checks see
                // the original lines.
                string previousLine = lineIndex > 0 ? lines[lineIndex - 1] : "";
                string nextLine = lineIndex < (lines.Count - 1) ? lines[lineIndex + 1] : "";

                line = ProcessLine(
                    line,
                    previousLine,
                    nextLine,
                    handleEquations,
                    preserveLayout,
                    mathOption);

                builder.Append(line);
                // Each line, including the last, is followed by one fixed character.
                builder.Append(Decode("^", ""));
            }

            // remove trailing linefeeds
            int keptLength = builder.Length;
            // The loop stops at position 1, so the first character is never trimmed and text made
            // only of linefeeds keeps one. Example: "ab\n\n" gives keptLength 2.
            for (int position = builder.Length - 1; position > 0; position--)
            {
                if (builder[position] != '\n')
                {
                    break;
                }

                keptLength--;
            }

            // The start index simplifies to keptLength, so this removes exactly the trailing
            // characters counted above.
            builder.Remove(
                builder.Length - (builder.Length - keptLength),
                builder.Length - keptLength);

            string result = builder.ToString();

            // InsertSeparator puts each marker on a new line and follows it with a space. The
            // marker A pass runs before the marker B pass.
            result = InsertSeparator(
                result,
                SeparatorMarkerA,
                Decode("¤", ""));

            result = InsertSeparator(
                result,
                SeparatorMarkerB,
                Decode("\u00A0", ""));
            // Runs after separators are inserted, so the line-anchored pattern sees the final line
            // layout.
            result = CleanupMatches(result);
            result = result.Replace(
                Decode("¶ÉÀüõòì", "cßò\u0086.Gû"),
                Decode("", "ÌeôfpêïO"));

            // Applies only when the input had the template marker and the global setting is on.
            if (hasTemplateMarker && MarkdownSettings.JoinFencedBlocks)
            {
                result = result.Replace(
                    Decode("/&", ""),
                    Decode("ÿ", "ê\u0088\u000Bw\u0002£ÊHî£Tù"));
            }

            return result;
        }

        /// <summary>
        /// Each match loses three characters: the five before its last two, minus those last two,
        /// which are kept. Example: "abcdefg" gives "ab" + "fg" = "abfg". Matches shorter than five
        /// characters would make Remove throw, so the pattern must not produce them.
        /// </summary>
        private static string CleanupMatches(string text)
        {
            return TrailingRegex.Replace(
                text,
                delegate (Match match)
                {
                    string value = match.Value;
                    return value.Remove(value.Length - 5) + value.Substring(value.Length - 2);
                });
        }

        /// <summary>
        /// Returns a built-up prefix plus the rewritten line. Table cells call it recursively with
        /// null neighbours.
        /// </summary>
        private static string ProcessLine(
            string line,
            string previousLine,
            string nextLine,
            bool handleEquations,
            bool preserveLayout,
            bool mathOption)
        {
            StringBuilder prefix = new StringBuilder();

            // Only an exact whole-line match is replaced.
            if (line == Decode("\u0098\u0099êçä", ""))
            {
                line = Decode("B[P", "2 WÅ9^Ìé\u001C");
            }

            if (
                line.StartsWith(Decode("", ""), StringComparison.OrdinalIgnoreCase)
                && line.Length > 3)
            {
                // The first three characters are replaced with a fixed three-character string, and
                // every occurrence of one character is removed from the rest.
                line = Decode("29\0", "ÖK\u0005+Ì/Ê^")
                       + line.Substring(3).Replace(Decode("³", ",?.:+\rÀÎ"), "");
            }

            // Inline cleanup and indentation normalisation apply only to lines that are not table
            // rows. Table rows are handled cell by cell further down.
            if (!MarkdownHelper.IsTableRow(line, out int columns))
            {
                line = ReplaceLineMatch(line);

                // Each found four-character sequence is removed. It is replaced by one character
                // only when non-whitespace sits on both sides. Example: a match at index 0 has
                // boundaryBefore set and is dropped entirely.
                for (int index = line.IndexOf(Decode("ó´¯Ú", "ÌïÍEÜ÷"), StringComparison.OrdinalIgnoreCase);
                     index != -1;
                     index = line.IndexOf(Decode("\u0004]4s", ""), StringComparison.OrdinalIgnoreCase))
                {
                    int before = index - 1;
                    int after = index + 4;
                    bool boundaryBefore = false;
                    bool boundaryAfter = false;

                    if (
                        before < 0
                        || WelreLio.Text.CharacterClasses.IsWhitespace(line[before]))
                    {
                        boundaryBefore = true;
                    }

                    if (
                        after >= line.Length
                        || WelreLio.Text.CharacterClasses.IsWhitespace(line[after]))
                    {
                        boundaryAfter = true;
                    }

                    bool keepMarker = !boundaryBefore && !boundaryAfter;

                    line =
                        line.Substring(0, index)
                        + (keepMarker ? Decode("è", "¼UÓâs=") : "")
                        + line.Substring(index + 4);
                }

                // Each complete group of four leading spaces becomes a tab. Example: six spaces
                // become one tab plus two spaces.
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

                // A leftover of two or three spaces is kept as spaces, but a single leftover space
                // is dropped. Example: five spaces become one tab.
                if (spaceCount > 1)
                {
                    for (; spaceCount > 0; spaceCount--)
                    {
                        prefix.Append(' ');
                    }
                }

                line = line.Substring(position);
            }

            // List-line handling: each extra two-character pair after the opening two adds one
            // nesting character to the prefix.
            if (line.StartsWith(Decode("Y[", "Ê\u009F*ß~Öý\u0087Û`,"), StringComparison.OrdinalIgnoreCase))
            {
                int depth = 0;
                int offset = 0;
                // offset stays 0 inside the loop, so step alone walks the pairs. The loop stops
                // when a pair differs or when fewer than three characters remain from the step
                // position.
                for (int step = 2; offset + step + 2 < line.Length; step += 2)
                {
                    if (line.Substring(offset + step, 2) != Decode("\\X", ""))
                    {
                        break;
                    }

                    depth++;
                    prefix.Append(Decode("\u007F", ""));
                }

                // Example: depth 2 gives offset 6, past the opener and both nesting pairs.
                offset += 2 + (depth * 2);
                string rest = line.Substring(offset);

                // CheckedMarker is tested first. Whichever marker matches is skipped, and the
                // prefix gets that marker's two-character form. A line with neither gets a third
                // form.
                if (rest.StartsWith(CheckedMarker))
                {
                    offset += CheckedMarker.Length;
                    prefix.Append(Decode("\u001D\u001D", "\u0091áçÚ\u0007\tZøm"));
                }
                else if (rest.StartsWith(UncheckedMarker))
                {
                    offset += UncheckedMarker.Length;
                    prefix.Append(Decode("øü", "Ð³!0jµ\u0088E¹K"));
                }
                else
                {
                    prefix.Append(Decode("èé", "ø7 rÚ®àN\u008DFèd"));
                }

                line = line.Substring(offset);
            }

            if (line.StartsWith(Decode("&e{yp\u0018\n", "n7P\n§}"), StringComparison.OrdinalIgnoreCase))
            {
                prefix.Append(Decode("\u000C\r", "\u0016?¦*!Â\u00ADX¼Ù"));
                // The seven-character prefix is replaced by a two-character prefix.
                line = line.Substring(7);
            }

            if (line.StartsWith(Decode("aý", "à·Á|m\u00104Jð{Â"), StringComparison.OrdinalIgnoreCase))
            {
                prefix.Append(Decode("\"/", ""));
                line = line.Substring(2);
            }

            int headingLevel = MarkdownHelper.GetHeadingLevel(line);
            if (headingLevel > 0)
            {
                // Skips headingLevel + 1 characters before passing the text to GetHeadingIndent,
                // which also returns the heading text through an out parameter.
                int indentLevel = MarkdownHelper.GetHeadingIndent(line.Substring(headingLevel + 1), out string headingText);

                // An indented heading is rebuilt from indentLevel copies of a two-character unit,
                // then headingLevel '#' characters, one fixed character, and the heading text.
                if (indentLevel > 0)
                {
                    StringBuilder heading = new StringBuilder();
                    for (int level = 0; level < indentLevel; level++)
                    {
                        heading.Append(Decode("VO", "£Wº²ÊÍHÑ"));
                    }

                    heading.Append(new string('#', headingLevel) + Decode("\n", "L^>A²6gÅ-"));
                    heading.Append(headingText);

                    line = heading.ToString();
                }
            }

            if (MarkdownHelper.IsTableRow(line, out columns))
            {
                // A row with no table row directly above or below gets an extra three-character
                // prefix.
                if (!MarkdownHelper.IsTableRow(nextLine, out columns)
                    && !MarkdownHelper.IsTableRow(previousLine, out columns))
                {
                    prefix.Append(Decode("OFK", "!ÁÄ\u008B_T\u0093"));
                }

                string[] cells = line.Split('|');
                StringBuilder row = new StringBuilder();
                // The segment after the last '|' is never visited, and the segment before the
                // first '|' becomes one fixed character.
                for (int cellIndex = 0; cellIndex < cells.Length - 1; cellIndex++)
                {
                    if (cellIndex == 0)
                    {
                        row.Append(Decode("\u008D", ""));
                    }
                    else
                    {
                        string cell = cells[cellIndex].Trim();

                        if (IsMath(cell))
                        {
                            // A math cell goes through the whole converter. Its one-character line
                            // breaks are then replaced with MarkdownHelper.CellBreak so the cell
                            // stays on one row.
                            cell = ToMarkdown(cell, handleEquations, preserveLayout, mathOption).Replace(
                                Decode("¨", ""),
                                MarkdownHelper.CellBreak);
                        }
                        else
                        {
                            // Other cells are split on a four-character separator, and each part
                            // goes through ProcessLine with null neighbours.
                            string[] parts = cell.Split(new[] { Decode("ê¿\u0096Õ", "\u008BÒ!WO\u00A0M\u000F") }, StringSplitOptions.None);
                            for (int partIndex = 0; partIndex < parts.Length; partIndex++)
                            {
                                parts[partIndex] =
                                    ProcessLine(
                                        parts[partIndex],
                                        null,
                                        null,
                                        handleEquations,
                                        preserveLayout,
                                        mathOption);
                            }

                            cell = string.Join(MarkdownHelper.CellBreak, parts);
                        }

                        cell =
                            TrimBreaks(cell);
                        // Replace makes a single pass, so runs of three CellBreaks become two
                        // rather than one.
                        cell = cell.Replace(
                            MarkdownHelper.CellBreak + MarkdownHelper.CellBreak,
                            MarkdownHelper.CellBreak);

                        row.Append(cell);
                        // Each processed cell is followed by one fixed character.
                        row.Append(Decode("Û", "\u000Bü\u0098\u0007¯'¹"));
                    }
                }

                line = row.ToString();
            }

            return prefix.ToString() + line;
        }

        /// <summary>
        /// Both ends are stripped repeatedly, and each step removes four characters whether the
        /// four-character literal or CellBreak matched.
        /// </summary>
        private static string TrimBreaks(string text)
        {
            while (
                text.StartsWith(Decode("\t^1t", "è1~\u009CdK"))
                || text.StartsWith(MarkdownHelper.CellBreak))
            {
                text = text.Substring(4);
            }

            while (
                text.EndsWith(Decode("s4/Z", "Êu¸V\u008Fa-\u0006Ñ"))
                || text.EndsWith(MarkdownHelper.CellBreak))
            {
                text = text.Remove(text.Length - 4);
            }

            return text;
        }

        private static string RemoveSections(string text)
        {
            StringBuilder builder = new StringBuilder();
            int start = 0;
            while (true)
            {
                // A span runs from a four-character opener to the first three-character closer
                // found after it. Openers do not nest.
                int begin = text.IndexOf(Decode("9->7", "´;í'jG«°\u009Fò7\u0080"), start);
                if (begin == -1)
                {
                    break;
                }

                int end = text.IndexOf(Decode("µ²\u0098", ""), begin);
                // If an opener has no closer, the rest of the text, opener included, is kept
                // unchanged.
                if (end == -1)
                {
                    break;
                }

                builder.Append(text.Substring(start, begin - start));
                // Skips the closer itself, so it is removed along with the span.
                start = end + 3;
            }

            builder.Append(text.Substring(start));

            return builder.ToString();
        }

        private static bool IsMath(string text)
        {
            // Lower-cases the text and removes one substring before testing, so the tests are
            // case-insensitive.
            text = text.ToLowerInvariant().Replace(Decode("\u0008Y0w", ""), "");
            // && binds tighter than ||, so the start and end checks form one condition and each
            // Contains check alone is enough.
            if (text.StartsWith(Decode("\\", "%Évú\u001EÚÕï")) && text.EndsWith(Decode("Ñ", "°\u0015©\u0080©"))
                || text.Contains(Decode("Ï\u008Fn7", "§]Y\u0095,Kµx"))
                || text.Contains(Decode("J\u0011íµ", "")) || text.Contains(Decode("\u0008K|", "$îÁ_(¬}h<\u0012Ó\u009F©þ")) || text.Contains(Decode("", "\u0018¥\u0099ñTp>ù5$")))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the regex on every call. It reads three single-character named groups as integers
        /// and formats each as lowercase hex padded to two digits. Example: 255, 0, 128 give "ff",
        /// "00", "80" between fixed leading and trailing characters. A non-match returns the
        /// fallback plus one character.
        /// </summary>
        public static string ToHexColor(string value, string fallback)
        {
            Regex colorRegex = new Regex(Decode("\u001E\u0014\u0018Ýû°ÊµøØ\u008D\u0091ÿû\u009Cë\u0087ÓÇÈ¥{6\"&a\nvB\u0007\u0013\u001A>ks]U7I%µ¡ªÇÚ\u0099\u0083\u0085Àí\u0097¡æÌ»\u009DÊÔ;7P'{\u0017\u0003\u000Ca8{}k\"O1\u0007DÞ\u00A0", ""));
            Match match = colorRegex.Match(value.Trim());

            if (!match.Success)
            {
                return fallback + Decode("²", "");
            }

            int red = int.Parse(match.Groups[Decode("/", "")].Value);
            int green = int.Parse(match.Groups[Decode("h", "KÎ\u008B\u0089\u000C½¼4")].Value);
            int blue = int.Parse(match.Groups[Decode("é", "Ù!\t§\u00059`1,°\u0013")].Value);

            return $"{Decode("I", "ðyè\u0017n")}{Convert.ToString(red, 16).PadLeft(2, '0')}{Convert.ToString(green, 16).PadLeft(2, '0')}{Convert.ToString(blue, 16).PadLeft(2, '0')}{Decode("$", "0´¥\u0094iòì")}";
        }

        /// <summary>
        /// Only the first element with an id attribute, in document order, is checked.
        /// </summary>
        private static bool HasTemplateMarker(HtmlDocument document)
        {
            HtmlNode node = document.DocumentNode.SelectSingleNode("//*[@id]");

            return node != null && node.InnerHtml.Contains(Decode("", "áàô²\u001A¸ò\u0006·"));
        }

        /// <summary>
        /// Every matching descendant item of each selected list is prefixed with a marker. Items
        /// whose inner HTML already starts with either marker are skipped, so running this twice
        /// does not double the prefix.
        /// </summary>
        private static bool AdjustListItems(HtmlDocument document)
        {
            bool modified = false;

            foreach (HtmlNode list in document.DocumentNode.Descendants().Where(node => node.NodeType == HtmlNodeType.Element).Where(node => node.Name == Decode("VF", "½m1ÆÆK`\u0088O") && node.GetAttributeValue(Decode("06\0\u001B\u001C", "ESèÑû"), "") == Decode("l~xG@^P33", "+ºõ3píø\u009Aðhýª\u0005,]½")))
            {
                foreach (HtmlNode item in list.Descendants().Where(node => node.NodeType == HtmlNodeType.Element).Where(node => node.Name == Decode("ØÒ", "S½®ôä\"±ª")))
                {
                    if (!item.InnerHtml.StartsWith(CheckedMarker)
                        && !item.InnerHtml.StartsWith(UncheckedMarker))
                    {
                        // The checked marker is chosen only when the attribute equals one fixed
                        // value. A missing attribute falls back to the empty default.
                        bool isChecked = item.GetAttributeValue(Decode("", "n\u0002¡ÏúÑn"), "") == Decode("\u0002\u000Fñî", "");
                        item.InnerHtml = (isChecked ? CheckedMarker : UncheckedMarker) + item.InnerHtml;

                        modified = true;
                    }
                }
            }

            return modified;
        }

        /// <summary>
        /// HtmlAgilityPack's SelectNodes returns null when nothing matches, so the method returns
        /// true only when at least one node was removed along with its subtree.
        /// </summary>
        private static bool RemoveBypassedNodes(HtmlDocument document)
        {
            HtmlNodeCollection nodes = document.DocumentNode.SelectNodes(Decode(".'lypIN\\Mhn", "ê\u009A¥ÕÛÜ\u0085OáQ"));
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
        /// Strips an attribute from every element with a given name that has the tested attribute.
        /// The result reports whether any element was touched.
        /// </summary>
        private static bool RemoveAttributes(HtmlDocument document)
        {
            bool modified = false;
            foreach (HtmlNode element in document.DocumentNode.Descendants().Where(node => node.NodeType == HtmlNodeType.Element).Where(node => node.Name == Decode("\u008D", "\u0097Ôí£x×÷\u009Aüõ") && node.GetAttributeValue(Decode("\u0010\u0016àûü", "\u0093Èç/xE"), null) != null))
            {
                element.Attributes.Remove(Decode("s{\u007FV_", "Ó IÒÄ"));
                modified = true;
            }

            return modified;
        }

        /// <summary>
        /// Keys shorter than four characters return the value unchanged. Otherwise the seed is the
        /// sum of the first four key characters cut to 16 bits. Each character is XORed with (seed
        /// + index * 7) % 255, where % is applied before ^. The output has the input's length, and
        /// applying the same key twice restores the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            if (key.Length < 4) return value;
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = value.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }

            return new string(characters);
        }

        /// <summary>
        /// Returns the inner HTML of the first node the XPath selects, or null when none does.
        /// ToMarkdown treats null as "keep the whole document".
        /// </summary>
        private static string GetContentHtml(HtmlDocument document)
        {
            HtmlNode node = document.DocumentNode.SelectSingleNode(Decode("", "Åe~+-Zõ\u0007"));

            if (node != null)
            {
                return node.InnerHtml;
            }

            return null;
        }

        private static string ReplaceLineMatch(string line)
        {
            // All matches in the line are replaced with the same single character.
            if (RegexHelper.IsMatch(LineRegex, line))
            {
                return LineRegex.Replace(line, Decode("u", ""));
            }

            return line;
        }

        private static string RewrapDelimited(string text)
        {
            return DelimitedRegex.Replace(text, delegate (Match match)
            {
                // Drops the first and last character of each match and wraps the remainder in two
                // fixed four-character strings.
                return Decode(")zi\u001F", "") + match.Value.Substring(1, match.Value.Length - 2) + Decode("Ã\u008B\u0087Á", "");
            });
        }

        private static string ReplaceBreakRuns(string text)
        {
            return BreakRunRegex.Replace(text, delegate (Match match)
            {
                // Example: a match exactly LineBreakMarker.Length + 2 characters long becomes one
                // character. Any other match length is deleted.
                return match.Value.Length - LineBreakMarker.Length != 2 ? "" : Decode("\u0085", "");
            });
        }

        private static string ConvertAlignment(string text)
        {
            return AlignmentRegex.Replace(text, delegate (Match match)
            {
                // Inside group 2, two characters are swapped for OpenMarker and CloseMarker, which
                // ToMarkdown reverts after the shortcode passes. The output places group 1 and the
                // content between fixed characters.
                string content = match.Groups[2].Value;
                content = content.Replace(
                    Decode("\u001F", "±²bkKä\u0087"),
                    OpenMarker);
                content = content.Replace(Decode("¢", "è\u00AD#DP¿²\u00ADP\u0014"), CloseMarker);

                return Decode("ª", "\u009AËm\u001EË") + $"{match.Groups[1]}" + Decode("]/", "\nç/Þ©a\u0017e\u001Fs")
                       +
                       content + Decode("!", "g^¡\u00A0\u0001þ¤©Ð");
            });
        }

        private static string ReplaceMarkerBlocks(string text)
        {
            return MarkerBlockRegex.Replace(text, delegate (Match match)
            {
                return Decode("üýÎËØó", "");
            });
        }

        private static string ConvertShortcodesA(string text)
        {
            return ShortcodeRegexA.Replace(text, delegate (Match match)
            {
                // When group 2 is empty, groups 4 and 6 are joined by two characters. Otherwise
                // groups 1 and 3 are joined.
                if (match.Groups[2].Length == 0)
                {
                    return match.Groups[4].Value + Decode("ì\u009A", "c}\u0004ËÚy") + match.Groups[6].Value;
                }

                return match.Groups[1].Value + Decode("ºÀ", "[^7õ\u008Dí²") + match.Groups[3].Value;
            });
        }

        private static string ConvertShortcodesB(string text)
        {
            return ShortcodeRegexB.Replace(text, delegate (Match match)
            {
                // Same rule as ConvertShortcodesA, but with its own two-character joiners.
                if (match.Groups[2].Length == 0)
                {
                    return match.Groups[4].Value + Decode("öî", "53\u000B7Õ") + match.Groups[6].Value;
                }

                return match.Groups[1].Value + Decode("ÉÃ", "") + match.Groups[3].Value;
            });
        }

        private static string ReorderGroups(string text)
        {
            return ReorderRegex.Replace(text, delegate (Match match)
            {
                return Decode("Î", "\tÓIo\u0014#¯Ì")
                       + match.Groups[1].Value + Decode("y", "Ænð3Ðµ6U\u0096")
                       + match.Groups[3].Value
                       + Decode("àì", "õ-¶ãÁ")
                       + match.Groups[4].Value + Decode("!", "y¡xtÉÚG´í@\u0081");
            });
        }

        private static string RemoveMatches(string text)
        {
            return RemovableRegex.Replace(text, "");
        }

        /// <summary>
        /// Insert separator
        /// </summary>
        private static string InsertSeparator(string text, string marker, string separator)
        {
            // Each marker is replaced by the separator. A newline is added before it unless it is
            // at the start or already follows a newline, and a space is added after it unless it
            // ends the text or a space follows. Example: "ab" + marker + "cd" gives "ab\n" +
            // separator + " cd".
            StringBuilder builder = new StringBuilder();

            int position = 0;

            while (position < text.Length)
            {
                int index = text.IndexOf(marker, position);
                if (index == -1)
                {
                    builder.Append(text.Substring(position));
                    break;
                }

                builder.Append(text.Substring(position, (index - position)));
                if (index != 0 && text[index - 1] != '\n')
                {
                    builder.Append('\n');
                }

                builder.Append(separator);

                position = index + marker.Length;
                if (position < text.Length && text[position] != ' ')
                {
                    builder.Append(' ');
                }
            }

            return builder.ToString();
        }

        private static string MergeAdjacentFences(string text)
        {
            return AdjacentFenceRegex.Replace(text, delegate (Match match)
            {
                string language = match.Groups[2].Value;
                string separator = match.Groups[6].Value;
                // Rebuilds the match from fixed strings, with the language used once and the
                // separator used twice.
                return Decode("~\rh", "\u00A0F;\u0003ÝÛfÁ") + language + Decode("î\u0092©¼»¦®ÞÄÝ\u0090lo!orQ_G[%i-:1L\u001C\u0018W", ";\u0016¸©\u0089\"/") + separator + Decode("'bweVNA]%!/ 0\u0017D\u001B\u0008\u0018¯Ð¼óÖÝÀÄ\u0084êãªµ\u0094\u009C\u009AØ\u009F`#", "") + separator + Decode("Î", "");
            });
        }

        private static string ReplaceHeadings(string text)
        {
            return HeadingRegex.Replace(text, Decode("¥ÂÕ\u0090", "ÝÝF\u0097Þ_\u001EµZµ"));
        }

        private static string ReplaceTableBreaks(string text)
        {
            return TableBreakRegex.Replace(text, delegate (Match match)
            {
                return Decode("X\t\0G\u008A", "");
            });
        }

        private static string PadByWidth(string text)
        {
            return WidthRegex.Replace(text, delegate (Match match)
            {
                StringBuilder padding = new StringBuilder();
                // Each full 30 of the width adds one two-character padding unit. Example: 95 gives
                // 3 units. A non-numeric group 1 gives no padding.
                if (int.TryParse(match.Groups[1].Value, out int width))
                {
                    // 30 chars to 1 level
                    for (int levels = width / 30, level = 0; level < levels; level++)
                    {
                        padding.Append(Decode("«¼", ""));
                    }
                }

                // Matches starting with this four-character prefix are returned unchanged, and the
                // computed padding is discarded.
                if (match.Value.StartsWith(Decode("<kg5", ""), StringComparison.OrdinalIgnoreCase))
                {
                    return match.Value;
                }

                return match.Value + padding;
            });
        }

        /// <summary>
        /// is all space
        /// </summary>
        public static bool IsAllSpaces(string text)
        {
            // Null and empty both count as false. Only ' ' counts as a space, so tabs make the
            // result false.
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            for (int index = 0; index < text.Length; index++)
            {
                if (text[index] != ' ')
                {
                    return false;
                }
            }

            return true;
        }

        public static bool IsSingleHtmlBlock(string html)
        {
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(html);

            // Only top-level nodes are inspected. Nodes with one name are ignored, and any other
            // name except the block name makes the result false at once.
            HtmlNodeCollection nodes = document.DocumentNode.ChildNodes;
            int blockCount = 0;
            foreach (HtmlNode node in nodes)
            {
                string name = node.Name.ToLower();
                if (name != Decode("áöîÀ", ""))
                {
                    if (name == Decode("\r\u0006\u0015", "c2¢,b¢"))
                    {
                        blockCount++;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // True only when exactly one block node was found. Zero blocks give false.
            return blockCount == 1;
        }
    }
}
