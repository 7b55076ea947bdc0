/*
 * Converts an HTML string to Markdown in three stages: HtmlAgilityPack edits on a parsed DOM,
 * string and regex rewrites of the HTML, then ReverseMarkdown conversion with custom per-tag
 * converters followed by regex and line-by-line repair of the Markdown text. Every literal and
 * regex pattern is produced at run time by DecodeString, so the static fields hold the markers and
 * placeholders that one stage inserts and a later stage replaces. Several passes depend on that
 * order: code newlines and asterisks are hidden behind placeholders before the emphasis fixes and
 * restored only afterwards. ConvertLine handles indentation, quote and heading prefixes and table
 * rows for each output line, and calls ToMarkdown again for table cells that hold inline HTML.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using ReverseMarkdown;
using Ixlerio.Formatting;

namespace CalsaVia {
    /// <summary>
    /// Stateless static helper: every field is readonly and set once during type initialization, so
    /// concurrent calls share no mutable state.
    /// </summary>
    public static class HtmlToMarkdown
    {
        /// <summary>
        /// Inserted in place of a literal before ReverseMarkdown runs when compactBlocks is set,
        /// then stripped or replaced after conversion.
        /// </summary>
        static readonly string BlockPlaceholder = DecodeString("®µÝAef|RwBT_&\">4;\u0003\u001FU;Â", "");
        static readonly string BlockCodeMarker = DecodeString("", "");
        /// <summary>
        /// Prefixed to element content by MarkCodeBlocks; ConvertLine later recognizes the same
        /// prefix at the start of a prefixed line and emits its own replacement for it.
        /// </summary>
        static readonly string InlineCodeMarker = DecodeString("nu\u001D\0\"4;4\u0004\u0002\u000C.ìêøòýÎÉ×÷\u00A0º¤³¯Å«²", "dü£)Äð\u00A0\u0090ë°ÕR");

        /// <summary>
        /// Internal, so other types in the assembly can insert it; near the end of ToMarkdown each
        /// occurrence is moved onto its own line by ReplaceOnOwnLine.
        /// </summary>
        internal static readonly string UnescapeMarker = DecodeString("", " º\u0084ø{Jv£¹1r$QN");
        internal static readonly string EscapeHtmlMarker = DecodeString("ª±ÙMf``}OiY]\\-/;#7\u0007\u0013\u001F\u001BæçöþìÉÝÝØ¶ê\u0092\u0099", "");
        static readonly string TagMarker = DecodeString("", "");
        /// <summary>
        /// Public, so converters elsewhere can emit it; ConvertCodeBlocks writes it in place of a
        /// character inside code, and ToMarkdown restores it only after FixEmphasisSpacing has run.
        /// </summary>
        public static readonly string CodeNewlinePlaceholder = DecodeString("²¹ \\nqYEXZ\u0018\0\u0007", "ä»,&\u0086\u001Bg(\r':\u00A0\u00A0i#");
        /// <summary>
        /// Shields a character inside code from FixStrongSpacing; restored right after that pass.
        /// </summary>
        public static readonly string CodeAsteriskPlaceholder = DecodeString("JQ9KGJaU&,\"$=\n\u001E\u0016[ÁÈ", "");

        /// <summary>
        /// Static initializers run in textual order, so each pattern string has to be declared
        /// before the Regex built from it; a pattern that fails to parse makes the whole type fail
        /// to initialize.
        /// </summary>
        static readonly string StripPattern = DecodeString("\u0017AM9++}rHUX$Põùí÷Ç\u0097", "Ü5ü\u001CÚ¢ZÔíü");
        /// <summary>
        /// Compiled once per process; the cost is paid at type initialization rather than on each
        /// call.
        /// </summary>
        static readonly Regex StripRegex = new Regex(StripPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        static readonly string EscapedComparisonPattern = DecodeString("", "");
        static readonly Regex EscapedComparisonRegex = new Regex(EscapedComparisonPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        static readonly string IndentPattern = DecodeString("", "");
        static readonly Regex IndentRegex = new Regex(IndentPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        static readonly string InlineTagPattern = DecodeString("", "Jã}N¹W\u008CN'µà6");
        static readonly Regex InlineTagRegex = new Regex(InlineTagPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        static readonly string MarkerRunPattern = DecodeString("", "Ç\rkÍá.\u007FN\u00934");
        static readonly Regex MarkerRunRegex = new Regex(MarkerRunPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        static readonly string CodeBlockPattern = DecodeString("", "£å!\u008CR_");
        static readonly Regex CodeBlockRegex = new Regex(CodeBlockPattern, RegexOptions.Compiled);

        static readonly string LineBreakRunPattern = DecodeString("", ".5p\u0081ñIM");
        static readonly Regex LineBreakRunRegex = new Regex(LineBreakRunPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        static readonly string EmphasisSpacingPattern = DecodeString("", "\u000FÌqÙ¬@");
        static readonly Regex EmphasisSpacingRegex = new Regex(EmphasisSpacingPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        static readonly string StrongSpacingPattern = DecodeString("Å¯§TWmF6\u000Er\u001D\u0013\u001E>y+v9\u001BZRÞ¡§ÍÁóöÎ\u009Dé", "§p6\u009FÃ³\u008C");
        static readonly Regex StrongSpacingRegex = new Regex(StrongSpacingPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        static readonly string LinkPattern = DecodeString("", "`Pæ\u000B1\u0082v°°ª\u001FÊ");
        static readonly Regex LinkRegex = new Regex(LinkPattern, RegexOptions.Compiled);

        static readonly string CleanupPattern = DecodeString("", "îUë?yÕ!");
        static readonly Regex CleanupRegex = new Regex(CleanupPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        static readonly string ImageLinkPattern = DecodeString("\u0016\u001E\u0012r\u0007\u001D6F*&¬ÐÌÅÎüó\u009F\u0095\u009E\u0096ùð·\u0092\u0099\u0084Á_%M7cNY@K1s\u000Cx\u0002JE[\u0003îýûãÁ\u008AÉ×åï»¹¢«¿Ä\u0088\u0097us{wy\rI^Ucie#:\u0016\n\u0018+Aó±ïÿÌÊÊÒáëâûñ¼´ÄÜ\u00A0-", "v\u0093VÝ¨ý\u00AD");
        static readonly Regex ImageLinkRegex = new Regex(ImageLinkPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        static readonly string SpacerPattern = DecodeString("\u008B\u0096ÓÊãµç\u008Fû¾Æ\u00ADÈÀ/", "ØYT\u001D\u0095\u00A0ÎúÎ");
        static readonly Regex SpacerRegex = new Regex(SpacerPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        static readonly string MetaTagPattern = DecodeString("", "");
        static readonly Regex MetaTagRegex = new Regex(MetaTagPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        static readonly string ImageTagPattern = DecodeString("\u0098ðì\u0085þ\u009B\u00A0\u0088öÞ¶Ó£^;0Ir\u007F\u0008l\u0012O')02\u000C\u000E]\u001B\u001Bãø©º\u009E\u0080óÒ\u0096í»ªâß¼°ÉÂXeN;}\r\u000C\u000B", "");
        static readonly Regex ImageTagRegex = new Regex(ImageTagPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Returns Markdown for html. compactBlocks enables the placeholder swap around conversion
        /// and changes ConvertLine output; formatImages adds image spacing and picks which image
        /// converter is registered; keepImageUrls is passed to both image converters and through
        /// recursive calls.
        /// </summary>
        public static string ToMarkdown(string html, bool compactBlocks, bool formatImages, bool keepImageUrls)
        {
            if (html.IndexOf('\0') != -1) // Cut off at the first null character.
            {
                html = html.Remove(html.IndexOf('\0'));
            }
            HtmlDocument htmlDocumentOrig = new();
            htmlDocumentOrig.LoadHtml(html);

            // Read from the unmodified DOM, before any pass edits it; the result gates the final
            // replacement near the end.
            bool classesModified = ContainsClassMarker(htmlDocumentOrig);

            // The flags are ORed so any pass that changed the DOM makes the document be
            // re-serialized below.
            bool codeTagModified = MarkCodeBlocks(htmlDocumentOrig);
            codeTagModified |= RemoveMarkedElements(htmlDocumentOrig);
            codeTagModified |= RemoveComments(htmlDocumentOrig);
            codeTagModified |= RemoveExtraAttributes(htmlDocumentOrig);
            // The container's inner HTML takes precedence; otherwise the DOM is written back out
            // only if a pass reported a change, and the original string is kept when nothing
            // changed.
            string documentNodeHtml = GetContainerHtml(htmlDocumentOrig);
            if (documentNodeHtml != null)
            {
                html = documentNodeHtml;
            }
            else if (codeTagModified)
            {
                // get corrected html
                html = GetHtml(htmlDocumentOrig);
            }

            // From here on the work is string-based; the DOM edits above are carried only through
            // the html string.
            html = StripUnwanted(html);
            html = WrapInlineTags(html);

            if (compactBlocks)
            {
                // The first literal becomes a placeholder so ReverseMarkdown does not act on it;
                // the second is dropped outright. Both are undone or finished after conversion.
                html = html.Replace(DecodeString("¦Ñ\u0096\u0089Øß·»éåÏ\u0097Ðÿ", "Zô\u0006EWªdy"), BlockPlaceholder);
                html = html.Replace(DecodeString("\\H\u001EKv¿ú¯", "r\u0098üX\u0003=C£"), "");
            }


            html = ReplaceSpacers(html);

            html = ReplaceMetaTags(html);
            if (formatImages)
            {
                html = AddImageSpacing(html);
            }
            html = html.Replace("", DecodeString("¾\u0087·¥î", ""));
            html = html.Replace(DecodeString("Gàû®\u009D¢ÊÀ\u008D", "\u001A·¥\u0004+çÝÛ¡}/Õ"), DecodeString("Íòº°Ý", ""));
            html = html.Replace(DecodeString("§\u008DÜÜ\u0089´", " ÙUL)"), DecodeString("|h;9b", "UIÄÜ\u0088E·") + TagMarker + DecodeString("½", "÷4\u009Eì\"\u0099#Ã"));
            html = html.Replace(DecodeString("\u0098\u0084ÝÕþÍ", "Ææ\u0002ôHµB/Y/"), DecodeString("ÿå¾´á", "") + TagMarker + DecodeString("\u001E", ""));
            html = html.Replace(DecodeString("H\u000Fãëüò\u00A0", "\nðJ/W\"\u0081Î1"), TagMarker + DecodeString("", "¨à\u0082O%\u009Aô~P"));
            html = html.Replace(DecodeString("\0l>0:3\u0003S", ""), DecodeString("", "Â·µ²c\u0004\u00ADydx\u0010\u0097,ä") + TagMarker);
            html = html.Replace(DecodeString("o{LE-\u0004\u001CíåÜöÔÂÝ÷Ý°¯üõá", "3ª\u0091ã×à\u0019çæûß\u0019`"), DecodeString("\u0016\u0011[PÆùóðÎéÁÁÙ°\u0088°«ºËÀ\u008A", "¿fËvÔì8\n"));

            // Cuts delimited sections out of the string before conversion, so their content never
            // reaches the Markdown output.
            html = RemoveMarkedSections(html);

            // Update text, convert from HTML to Markdown
            Config mdConfigToUse = new()
            {
                UnknownTags = Config.UnknownTagsOption.Bypass,
                GithubFlavored = true,
                RemoveComments = true,
                SmartHrefHandling = true
            };
            // Register binds a custom converter to a tag name, overriding ReverseMarkdown's
            // default for that tag.
            var converter = new ReverseMarkdown.Converter(mdConfigToUse);
            converter.Register("", new EmojiConverter(converter));
            converter.Register(DecodeString("$+\u0007", "×\u0083Í.\u0085ëÜ¶"), new DetailsConverter(converter));
            converter.Register(DecodeString("", "\u0093\u0017eÐÆ"), new DivConverter(converter));
            converter.Register(DecodeString("\u009E", "4£JÉø\u009DùúÙ085´7Ê\u000F,"), new HtmlConverter(converter));
            if (formatImages)
            {
                // Only one image converter is registered, chosen by formatImages; both receive
                // keepImageUrls.
                converter.Register(DecodeString("J0& ", ";!Û\u0001ÒÁ\u000F\rÔp"), new ImageConverter(converter, keepImageUrls));
            }
            else
            {
                converter.Register(DecodeString("æìÂÄ", "}½\u0097Âõ?\u0014h|l"), new ImageConvertWithUrlEvenIfRemovingConverter(converter, keepImageUrls));
            }

            converter.Register(DecodeString("òÏÎ", ""), new LinkConverter(converter));
            converter.Register(DecodeString("\r\r\0\u0018íâ", ""), new SpanConverter(converter));
            // The table converter gets a separate Converter with the same config but none of the
            // registrations above, so cells it converts use ReverseMarkdown's default tag
            // handling.
            converter.Register(DecodeString(":#=", ""), new TableConverter(new ReverseMarkdown.Converter(mdConfigToUse)));
            html = converter.Convert(html);

            if (compactBlocks)
            {
                // The prefixed pair must be removed before the bare placeholder is replaced,
                // otherwise the second Replace would already have consumed the placeholder inside
                // the pair.
                html = html.Replace(DecodeString("õ²¥à", "Ù51\u0089÷Ì{\u008D") + BlockPlaceholder, "");
                html = html.Replace(BlockPlaceholder, DecodeString("¡", "7N\u009E\u0087(Ñ{¨¶"));

            }
            html = html.Replace(DecodeString("½´üõ\u009D\u0094\u008C\u009D\u0095Mee}ldLG^od.", ""), DecodeString("ÖÐÕ-E|tuMd^LZ5\u000F5(\u0007D]I", "êêÜ8÷h\u0085¼E"));
            html = html.Replace(DecodeString("±ËÅùñ\u009B", ""), DecodeString("$WN2", "\u0017_¼Ñ´$"));

            // Decode it again, just in-case
            html = WebUtility.HtmlDecode(html);

            html = html.Replace(DecodeString("\u009A\u0092", "1\n®Üöàµ"), DecodeString("\u0008", ""));
            html = html.Replace(DecodeString("<2", "\u001Dfó¹hÍ3"), DecodeString("e", ""));
            html = ReplaceLineBreakRuns(html);

            // Must run before the two spacing fixes: it hides a character inside code behind
            // placeholders so those regexes cannot match it, and each placeholder is restored
            // right after the pass it guards.
            html = ConvertCodeBlocks(html);
            html = FixEmphasisSpacing(html);
            html = html.Replace(CodeNewlinePlaceholder, DecodeString("¿", "ê\u0088±mXCï\u009AO]S"));
            html = FixStrongSpacing(html);
            html = html.Replace(CodeAsteriskPlaceholder, DecodeString("\u0095", ""));

            html = CollapseMarkerRuns(html);

            html = RewriteLinks(html);
            html = RewriteImageLinks(html);
            html = RemoveLeftovers(html);
            html = FixUnbalancedEmphasis(html);

            var _docLines = html.Split('\n').ToList();
            for (int i = 0; i < _docLines.Count; i++)
            {
                var _line = _docLines[i];
                if (_line.StartsWith(DecodeString("H", "ü\u008C\u008A Ø#~bè")) && !_line.EndsWith(DecodeString("¡", "v+)\u0013Â>Â~\u0008Òm")))
                {
                    for (int j = i + 1; j < _docLines.Count; j++)
                    {
                        var _k = _docLines[j];
                        if (_k.StartsWith(DecodeString("S", "³v7ÍQ×\u009CëÓ")))
                        {
                            break;
                        }
                        if (_k.EndsWith(DecodeString("\u0087", "EdèièÍ¡\u0016ñ")))
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.Append(_line);
                            for (int x = i + 1; x <= j; x++)
                            {
                                sb.Append(_docLines[x]);
                            }
                            _docLines[i] = sb.ToString();
                            // After merging, the outer loop moves on to the next remaining line,
                            // so a merged line is not scanned again.
                            _docLines.RemoveRange(i + 1, j - i);
                            break;
                        }
                    }
                }
            }

            StringBuilder _sb = new StringBuilder();
            for (int i = 0; i < _docLines.Count; i++)
            {
                var _line = _docLines[i];
                // Drops only an empty first line; empty lines elsewhere are kept.
                if (i == 0 && _line.Length == 0)
                {
                    continue;
                }
                // The neighbours come from the unconverted list, so ConvertLine's table checks see
                // the raw adjacent lines, not their rewritten forms.
                var _prevLine = i > 0 ? _docLines[i - 1] : "";
                var _nextLine = i < _docLines.Count - 1 ? _docLines[i + 1] : "";

                _line = ConvertLine(_line, _prevLine, _nextLine, compactBlocks, formatImages, keepImageUrls);

                _sb.Append(_line);
                _sb.Append(DecodeString("\u0089", "\u0012\u000Cªº9Äj"));
            }

            int _cutOffSize = 0;
            // Counts trailing newlines from the end, stopping at index 1, so index 0 is never
            // inspected. Example: "a\n\n" counts 2 and becomes "a".
            for (int i = _sb.Length - 1; i > 0; i--)
            {
                if (_sb[i] != '\n') break;
                _cutOffSize++;
            }
            if (_cutOffSize > 0)
            {
                _sb.Remove(_sb.Length - _cutOffSize, _cutOffSize);
            }

            var symbolReplacements = _sb.ToString();

            // Runs after the line pass, so each marker and its replacement are placed on a fresh
            // line in the final text.
            symbolReplacements = ReplaceOnOwnLine(symbolReplacements, UnescapeMarker, DecodeString("v", ""));

            symbolReplacements = ReplaceOnOwnLine(symbolReplacements, EscapeHtmlMarker, DecodeString("+", "áû\u007F¨ÍïC"));

            symbolReplacements = FixEscapedComparisons(symbolReplacements);

            symbolReplacements = symbolReplacements.Replace(DecodeString("åü÷(!>\u0010", ""), DecodeString("", "Ò¨v$æ\u009Câ\u0084"));

            // Applied only when the original document contained the class marker and the global
            // setting allows it.
            if (classesModified && MarkdownSettings.FixClassMarkers)
            {
                symbolReplacements = symbolReplacements.Replace(DecodeString("ýô", ""), DecodeString("i", "·¯\u0095f"));
            }

            return symbolReplacements;
        }

        /// <summary>
        /// Each output character is the input character XORed with (seed + 7*i) % 255, where seed
        /// is the sum of the first four key characters truncated to a char. Example: seed 300 gives
        /// masks 45, 52, 59 for i = 0, 1, 2. The output length always equals the input length, and
        /// callers that cut a fixed number of characters rely on this.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        private static string StripUnwanted(string text)
        {
            return StripRegex.Replace(text, "");
        }

        /// <summary>
        /// Save leaves the stream positioned at its end, so the Seek back to the start is needed
        /// before reading; without it ReadToEnd returns an empty string.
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
        /// Works line by line: when a line has an odd number of matches, a single leading character
        /// is dropped if the line starts with it but not with the two-character form, and the same
        /// is done at the end. Lines with an even count are left as they are.
        /// </summary>
        private static string FixUnbalancedEmphasis(string text)
        {
            var lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                var containedEmphasisCharacters = Regex.Matches(lines[i], DecodeString("V", "Ë´\t¬z\u009C¬üYNó")).Count;
                if (containedEmphasisCharacters % 2 != 0)
                {
                    if (lines[i].StartsWith(DecodeString("¥", "ÉâPÈºáÅX")) && !lines[i].StartsWith(DecodeString("\u0096\u009D", "")))
                    {
                        lines[i] = lines[i].Substring(1);
                    }
                    if (lines[i].EndsWith(DecodeString("\u0099", "\u009C\u008E&¨ü\nð¡")) && !lines[i].EndsWith(DecodeString("\u0087\u008E", "ÓxÍÍ\u009AøC1C")))
                    {
                        lines[i] = lines[i].Substring(0, lines[i].Length - 1);
                    }
                }

            }


            return string.Join(DecodeString("\u0018", "\u008EªÌ\u000C7\u009Aá\u001B´çÙÔÒÉ"), lines);
        }

        /// <summary>
        /// For each match, the three characters just before its last two are removed. Example: a
        /// match "abcdefgh" becomes "abc" + "gh" = "abcgh"; this assumes every match is at least
        /// five characters long.
        /// </summary>
        private static string FixEscapedComparisons(string input)
        {
            return EscapedComparisonRegex.Replace(input, match =>
            {
                string value = match.Value;
                return value.Remove(value.Length - 5) + value.Substring(value.Length - 2);
            });
        }

        /// <summary>
        /// Rewrites one Markdown line. sb collects prefixes such as tabs, indent and quote strings,
        /// while line shrinks as they are consumed; the result is sb followed by what remains of
        /// line. Table rows skip the indentation step and have their cells rebuilt at the end.
        /// </summary>
        private static string ConvertLine(string line, string prevLine, string nextLine, bool compactBlocks, bool formatImages, bool keepImageUrls)
        {
            StringBuilder sb = new StringBuilder();

            if (line == DecodeString("\"/<=\u000E", ""))
            {
                line = DecodeString("\u009E\u0097ì", "");
            }

            // Needs more than the three-character prefix so that the remainder is not empty; the
            // remainder also has one character removed throughout.
            if (line.StartsWith(DecodeString("x\u007FF", "F\u0016¸\u00038Äþ4\\"), StringComparison.OrdinalIgnoreCase) && line.Length > 3)
                line = DecodeString("", "h\u008AT¥®") + line.Substring(3).Replace(DecodeString("\u000E", "6ô¥\u009DHÇP6¼æ)"), "");

            if (!MarkdownHelper.IsTableRow(line, out int cellCount))
            {
                line = ReplaceIndent(line);

                // Each four-character match is removed; a replacement is inserted only when both
                // neighbours exist and neither is a separator. A match at the start or end of the
                // line, or next to a separator, is simply deleted.
                int idx = line.IndexOf(DecodeString("4md#", "L¿¸C8kØÊ®¨"), StringComparison.OrdinalIgnoreCase);
                while (idx != -1)
                {
                    var _whiteSpaceBeforeTab = idx - 1;
                    var _arrowIndexAfter = idx + 4;
                    bool _isTopLevelArrowSpaceBefore = false;
                    bool _isTopLevelArrowSpaceAfter = false;
                    if (_whiteSpaceBeforeTab < 0 || WelreLio.Text.CharHelper.IsSeparator(line[_whiteSpaceBeforeTab]))
                    {
                        _isTopLevelArrowSpaceBefore = true;
                    }
                    if (_arrowIndexAfter >= line.Length || WelreLio.Text.CharHelper.IsSeparator(line[_arrowIndexAfter]))
                    {
                        _isTopLevelArrowSpaceAfter = true;
                    }
                    var _isTopLevelArrow = !_isTopLevelArrowSpaceBefore && !_isTopLevelArrowSpaceAfter;
                    line = line.Substring(0, idx) + (_isTopLevelArrow ? DecodeString("÷", "n¸\u0005«\u0095®>¨ê") : "") + line.Substring(idx + 4);
                    // Searches again from the start of the modified line, so the loop ends only
                    // when this second string no longer occurs.
                    idx = line.IndexOf(DecodeString("\u0015RE\0", "@\u0083ß\u0085"), StringComparison.OrdinalIgnoreCase);
                }

                int newTabIndex = 0;
                int numberOfSpaces = 0;
                // Each full run of four leading spaces becomes a tab; newTabIndex still advances
                // past every leading space.
                for (; newTabIndex < line.Length; newTabIndex++)
                {
                    if (line[newTabIndex] != ' ')
                    {
                        break;
                    }
                    numberOfSpaces++;
                    if (numberOfSpaces == 4)
                    {
                        sb.Append('\t');
                        numberOfSpaces = 0;
                    }
                }
                // A remainder of two or three spaces is kept, but a single one is dropped.
                // Example: six spaces give a tab and two spaces, and five spaces give only a tab.
                // All leading spaces are then cut from line below.
                if (numberOfSpaces > 1)
                {
                    for (; numberOfSpaces > 0; numberOfSpaces--)
                    {
                        sb.Append(' ');
                    }
                }

                line = line.Substring(newTabIndex);
            }
            if (line.StartsWith(DecodeString("\u00A0´", "Ý\u0017õ¢ì_\\¸Ð"), StringComparison.OrdinalIgnoreCase))
            {
                int _indentationCode = 0;
                int _nextIndex = 0;
                // Scans two-character pairs after the two-character prefix, adding one string to
                // sb per matching pair. The bound i + 2 < Length keeps a pair that ends exactly at
                // the end of the line from being counted.
                for (int i = 2; _nextIndex + i + 2 < line.Length; i += 2)
                {
                    if (line.Substring((_nextIndex + i), 2) != DecodeString("0\u0004", ""))
                        break;

                    _indentationCode++;
                    sb.Append(DecodeString("Õ", ""));
                }
                // Skips the prefix plus two characters for each level found. Example: two levels
                // skip 6 characters.
                _nextIndex += 2 + _indentationCode * 2;

                var _normalizedHtmlBlock = line.Substring(_nextIndex);
                // The block marker is tested before the inline marker, so when both would match at
                // this position the block form is the one emitted.
                if (_normalizedHtmlBlock.StartsWith(BlockCodeMarker))
                {
                    _nextIndex += BlockCodeMarker.Length;
                    sb.Append(DecodeString("3?", "¦3\u001D!"));
                }
                else if (_normalizedHtmlBlock.StartsWith(InlineCodeMarker))
                {
                    _nextIndex += InlineCodeMarker.Length;
                    sb.Append(DecodeString("$0", "=ì©5¥\u001Fqrl"));
                }
                else
                {
                    sb.Append(DecodeString("\u000B\u0008", "¸d\u0090s"));
                }

                line = line.Substring(_nextIndex);
            }

            if (line.StartsWith(DecodeString("ê±¯\u008D\u0084ÔÖ", ""), StringComparison.OrdinalIgnoreCase))
            {
                sb.Append(DecodeString("äõ", "\u0003(h;¹íÔ?h"));
                // Cuts seven characters, the length of the prefix just tested, because decoding
                // keeps length.
                line = line.Substring(7);
            }

            if (line.StartsWith(DecodeString("á}", ""), StringComparison.OrdinalIgnoreCase))
            {
                sb.Append(DecodeString("Ñ#", ""));
                line = line.Substring(2);
            }

            // For a heading whose text begins with quote markers, the markers are moved in front:
            // one string per marker, then '#' repeated to the heading level, a separator and the
            // rest. Example: level 2 with one marker gives marker + "##" + separator + text.
            var _headerI = MarkdownHelper.GetHeadingLevel(line);
            if (_headerI > 0)
            {
                var _numberOfHeaders = MarkdownHelper.CountQuoteMarkers(line.Substring(_headerI + 1), out var _startHeading);
                if (_numberOfHeaders > 0)
                {
                    // Build new heading
                    StringBuilder sb2 = new StringBuilder();
                    for (int j = 0; j < _numberOfHeaders; j++)
                    {
                        sb2.Append(DecodeString("\u008D\u009A", "\u0018¢&Ò"));
                    }
                    sb2.Append($"{new string('#', _headerI)}{DecodeString("Y", "£qÅ\u009EºÇ4½Õ\u0096")}");
                    sb2.Append(_startHeading);
                    line = sb2.ToString();
                }
            }


            if (MarkdownHelper.IsTableRow(line, out cellCount))
            {
                // A row with no table row above or below gets an extra prefix, so a single row
                // stands as its own table.
                if (!MarkdownHelper.IsTableRow(nextLine, out cellCount) && !MarkdownHelper.IsTableRow(prevLine, out cellCount))
                {
                    sb.Append(DecodeString("½´Å", "°ÕOën3û÷\u0016[\""));
                }
                string[] _headerSplit = line.Split('|');
                // rebuild
                StringBuilder sb2 = new StringBuilder();
                // The bound Length - 1 drops whatever follows the last '|'; segment 0, before the
                // first '|', is replaced by a fixed string rather than converted.
                for (int j = 0; j < _headerSplit.Length - 1; j++)
                {
                    if (j == 0)
                    {
                        sb2.Append(DecodeString("\u0004", "U¨)Q\u0008[¯ýDª\u00AD"));
                    }
                    else
                    {
                        var _normalizedHtmlBlock = _headerSplit[j].Trim();

                        if (IsInlineHtml(_normalizedHtmlBlock))
                        {
                            // Cell content that looks like inline HTML goes through the full
                            // pipeline again, with newlines turned into the Markdown line break so
                            // the cell stays on one row.
                            _normalizedHtmlBlock = ToMarkdown(_normalizedHtmlBlock, compactBlocks, formatImages, keepImageUrls).Replace(DecodeString("p", "á\u008D2ØØªºÜ±£-û@\u0006MA."), MarkdownHelper.LineBreak);
                        }
                        else
                        {
                            // may be multi-phrase
                            var phrases = _normalizedHtmlBlock.Split(new[] { DecodeString("Ü\u0085\u009CË", "ã\u0014qw1öM\u001De") }, StringSplitOptions.None);
                            for (int p = 0; p < phrases.Length; p++)
                            {
                                // Each phrase is converted without neighbours, so the
                                // table-neighbour checks inside do not see the surrounding rows.
                                phrases[p] = ConvertLine(phrases[p], null, null, compactBlocks, formatImages, keepImageUrls);
                            }
                            _normalizedHtmlBlock = string.Join(MarkdownHelper.LineBreak, phrases);
                        }

                        _normalizedHtmlBlock = TrimLineBreaks(_normalizedHtmlBlock);

                        // Collapses a doubled line break once; a run of three becomes two, not
                        // one.
                        _normalizedHtmlBlock = _normalizedHtmlBlock.Replace(MarkdownHelper.LineBreak + MarkdownHelper.LineBreak, MarkdownHelper.LineBreak);
                        sb2.Append(_normalizedHtmlBlock);
                        sb2.Append(DecodeString("\u008F", "#\u0087\u00A0¨\u00833rd"));
                    }
                }

                line = sb2.ToString();
            }

            return sb.ToString() + line;
        }

        /// <summary>
        /// Strips leading and trailing breaks four characters per pass, matching the four-character
        /// literal tested in each condition.
        /// </summary>
        private static string TrimLineBreaks(string text)
        {
            while (text.StartsWith(DecodeString("\u009BÌÇ\u0082", "Ö\u009C|·G\u008C")) || text.StartsWith(MarkdownHelper.LineBreak))
            {
                text = text.Substring(4);
            }
            while (text.EndsWith(DecodeString("\u0097ÐËþ", "Ýè#Á¿Wm\u0012w\u0016")) || text.EndsWith(MarkdownHelper.LineBreak))
            {
                text = text.Remove(text.Length - 4);
            }
            return text;
        }

        /// <summary>
        /// Copies the text outside each start/end pair: the end is searched from the start
        /// position, and copying resumes three characters past it. If a start has no end, the loop
        /// stops and everything from that start onward is kept unchanged. Example: "aSxEb" with
        /// markers S and E gives "ab".
        /// </summary>
        private static string RemoveMarkedSections(string text)
        {
            StringBuilder sb = new StringBuilder();
            int startIndex = 0;
            while (true)
            {
                int sectionStart = text.IndexOf(DecodeString("\u00AD¹²\u008B", "aTcx\u00A0ñ)"), startIndex);
                if (sectionStart == -1)
                {
                    break;
                }
                int sectionEnd = text.IndexOf(DecodeString("±\u008E\u0094", "P]ðý¾Á\u000C"), sectionStart);
                if (sectionEnd == -1)
                {
                    break;
                }
                sb.Append(text.Substring(startIndex, sectionStart - startIndex));
                startIndex = sectionEnd + 3;
            }

            // Append any remaining content
            sb.Append(text.Substring(startIndex));

            return sb.ToString();
        }

        /// <summary>
        /// Lowercases first so the prefix, suffix and substring tests match regardless of case; a
        /// removed substring is also ignored before testing.
        /// </summary>
        private static bool IsInlineHtml(string text)
        {
            text = text.ToLowerInvariant().Replace(DecodeString("\0!8o", ""), "");
            if (text.StartsWith(DecodeString("`", "l¹¥\u0090)_¤")) && text.EndsWith(DecodeString("y", "ÏÑ)|X¹$")))
            {
                return true;
            }
            if (text.Contains(DecodeString("\u0093ÃÑú", "ù\u008F\\É4Bn\u0084_ì")) || text.Contains(DecodeString("o6\u0008V", "-|m<=")) || text.Contains(DecodeString("\u001CW\u0010", "ç\u0093\u0001£")) || text.Contains(DecodeString("¶¾ëïÇÃ\u008A", "Ï,Ï¾ß\u0098Bæ")))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses three integers from named regex groups and formats each as lowercase base 16,
        /// left-padded to two digits, between a fixed prefix and suffix. Example: 255, 0, 10 give
        /// "ff000a" inside the wrapper. PadLeft never truncates, so a value above 255 yields three
        /// digits. When the input does not match, fallback plus a suffix is returned.
        /// </summary>
        public static string RgbToHex(string value, string fallback)
        {
            Regex matchPattern = new Regex(DecodeString("\u001F\u0013\u0019Þú¯Ë¶ùß\u008C\u0092þô\u009Dè\u0086ÔÆË¤z9#%`\rwA\u0006l\u001B=jt\\V6F$¶\u00A0\u00ADÆÙ\u0098\u009C\u0084Ãì\u0090\u00A0åÍ´\u009CÉÕ:0Q$z\u0018\u0002\u000F`?z~j\u001DN2\u0006Cß£", "Ë\u0014ÃÉõ%ü«û\u000BÐWE%\u007F"));

            Match luminanceCheck = matchPattern.Match(value.Trim());
            if (!luminanceCheck.Success)
                return fallback + DecodeString("\u0010", "WäòûÄ");

            int r = int.Parse(luminanceCheck.Groups[DecodeString("ü", "2\n$No[aý1")].Value);
            int g = int.Parse(luminanceCheck.Groups[DecodeString("í", "K¾\u0095\u000B\u0003È")].Value);
            int b = int.Parse(luminanceCheck.Groups[DecodeString("l", "ÔWÜ%Ò¾û0«Þó\u0085\u0080")].Value);

            // Basic setup, just convert each value to a hex-value, pad it to 2 characters, and place into a string:
            string hexStr = DecodeString("\u001A", "èS\u000Eîï%ìç÷ÃM") + Convert.ToString(r, 16).PadLeft(2, '0') + Convert.ToString(g, 16).PadLeft(2, '0') + Convert.ToString(b, 16).PadLeft(2, '0') + DecodeString("æ", "ÊêÀg\u0098]êÐ\u0002\u00A0ô¾");
            return hexStr;
        }

        /// <summary>
        /// Looks only inside the single node the XPath selects; false when there is no such node.
        /// </summary>
        private static bool ContainsClassMarker(HtmlDocument document)
        {
            HtmlNode bodyNode = document.DocumentNode.SelectSingleNode(DecodeString("\u0082\u009BÓ§¨´", "<\u001D^õ\u0096uIë"));
            return bodyNode != null && bodyNode.InnerHtml.Contains(DecodeString("", "þ\u0094G\r÷åèø\u008A±"));
        }

        /// <summary>
        /// Finds elements with a given name and attribute value, then prefixes each descendant of a
        /// second name with BlockCodeMarker when it carries a given attribute value or has a child
        /// with a given class, and with InlineCodeMarker otherwise. Content already starting with
        /// either marker is skipped, so a descendant reached through nested matching ancestors is
        /// prefixed only once.
        /// </summary>
        private static bool MarkCodeBlocks(HtmlDocument document)
        {
            bool modified = false;
            var nodes = document.DocumentNode.Descendants()
                         .Where(n => n.NodeType == HtmlNodeType.Element
                                      && n.Name == DecodeString("Ì¬", "ä±·kí&\tNrêõ") && n.GetAttributeValue(DecodeString("3;?\u0016\u001F", ""), "") == DecodeString("9\t\r\u000C\u001D\u0011íøæ", ""));

            foreach (var node in nodes)
            {
                var catNodes = node.Descendants()
                                     .Where(n => n.NodeType == HtmlNodeType.Element
                                                  && n.Name == DecodeString("\u0005\u0019", "£\u0015;uºmd÷¹"));

                foreach (var catNode in catNodes)
                {
                    if (!catNode.InnerHtml.StartsWith(BlockCodeMarker) && !catNode.InnerHtml.StartsWith(InlineCodeMarker))
                    {
                        bool _containsTitle = catNode.GetAttributeValue(DecodeString("", ")¥Þ>Dõ$Ï\u0008Û"), "") == DecodeString("S\\@Y", "");
                        bool _containsGutter = catNode.ChildNodes.Any(n => n.HasClass(DecodeString("Ø¬¤´", "ùïK\u0087^\u009A==óy²")));
                        catNode.InnerHtml = (_containsTitle || _containsGutter ? BlockCodeMarker : InlineCodeMarker) + catNode.InnerHtml;
                        modified = true;
                    }
                }
            }
            return modified;
        }

        private static bool RemoveComments(HtmlDocument document)
        {
            // HtmlAgilityPack's SelectNodes returns null rather than an empty collection when
            // nothing matches, hence the check.
            var comments = document.DocumentNode.SelectNodes(DecodeString("", ""));
            if (comments != null)
            {
                foreach (var comment in comments)
                {
                    comment.ParentNode.RemoveChild(comment);
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Removes each element of one name whose attribute equals a given value. The list is
        /// materialized first so removal does not disturb the enumeration.
        /// </summary>
        private static bool RemoveMarkedElements(HtmlDocument document)
        {
            var _codeNodes = document.DocumentNode.Descendants()
                                .Where(n => n.NodeType == HtmlNodeType.Element && n.Name == DecodeString("²¸®¸", "À\u0080ã\u009C ")).ToList();
            // ToList never returns null, so this branch runs on every call and the method reports
            // a change even when nothing was removed.
            if (_codeNodes != null)
            {
                foreach (var code in _codeNodes)
                {
                    if (code.GetAttributeValue(DecodeString("\u009Fhjaj", "M5i\u0011á=x\u009C%"), "") == DecodeString("", "^Z\u0089ïÊ©"))
                    {
                        code.ParentNode.RemoveChild(code);
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Strips one attribute from each element of one name that has it; true if at least one
        /// element was touched.
        /// </summary>
        private static bool RemoveExtraAttributes(HtmlDocument document)
        {
            bool modified = false;
            var nodes = document.DocumentNode.Descendants()
                         .Where(n => n.NodeType == HtmlNodeType.Element && n.Name == DecodeString("±", "") && n.GetAttributeValue(DecodeString(")=9,\u0015", "C8èåí8æ?*òµ±\u009ErJ\u0090\u0088"), null) != null);

            foreach (var node in nodes)
            {
                node.Attributes.Remove(DecodeString("ÉÝÙÌµ", "\tù\u009F\u0008ìß\u009Dsp·WmP\u0003F0,"));
                modified = true;
            }
            return modified;
        }

        /// <summary>
        /// Returns null when the XPath selects nothing, and ToMarkdown then falls back to the whole
        /// document.
        /// </summary>
        private static string GetContainerHtml(HtmlDocument document)
        {
            HtmlNode documentNode = document.DocumentNode.SelectSingleNode(DecodeString(",%sw{_", "\u008Cuu\u008B¼\u00ADê+ü.¥"));
            return documentNode != null ? documentNode.InnerHtml : null;
        }

        private static string ReplaceIndent(string text)
        {
            // Checks for a match before replacing, so a line with no match is returned as the same
            // instance.
            if (RegexHelper.HasMatch(IndentRegex, text))
                return IndentRegex.Replace(text, DecodeString(")", "\u0001nl-t,ð¶Y"));
            else
                return text;
        }

        private static string WrapInlineTags(string text)
        {
            // Drops the first and last character of each match and surrounds the rest with fixed
            // four-character strings.
            return InlineTagRegex.Replace(text, match => DecodeString("J\u001F\u000Eº", "\u001A22í¾(²7ô\u0002Y\u0001R") + match.Value.Substring(1, match.Value.Length - 2) + DecodeString("b,&b", ""));
        }

        private static string CollapseMarkerRuns(string text)
        {
            // A match exactly two characters longer than TagMarker becomes one character; any
            // other length is deleted.
            return MarkerRunRegex.Replace(text, match => match.Value.Length - TagMarker.Length != 2 ? "" : DecodeString("°", "q|áêeÁ"));
        }

        private static string ConvertCodeBlocks(string text)
        {
            return CodeBlockRegex.Replace(text, match =>
            {
                // Group 1 is written back unchanged and group 2 has two characters swapped for
                // placeholders; anything else in the match is replaced by the fixed literals.
                string _code = match.Groups[2].Value;
                _code = _code.Replace(DecodeString("T", "ñÚ\u007F-XjlÃ"), CodeNewlinePlaceholder);
                _code = _code.Replace(DecodeString("\u0014", "pÁ1ç\u001DY\u009F5¯`p>C"), CodeAsteriskPlaceholder);
                return $"{DecodeString("8", "¤R\u00AD¾í\u0092\u008CC/FÄ=\u009B")}{match.Groups[1]}{DecodeString("²Þ", "")}{_code}{DecodeString("\n", "\u0010ÌÉ|ÈCôúÄV")}";
            });
        }

        private static string ReplaceLineBreakRuns(string text)
        {
            return LineBreakRunRegex.Replace(text, match => DecodeString("þûÈÉÚý", "e_`¯\u000Cº¨"));
        }

        private static string FixEmphasisSpacing(string text)
        {
            return EmphasisSpacingRegex.Replace(text, match =>
            {
                // When group 2 is empty the result is groups 4 and 6 around a two-character
                // string, otherwise groups 1 and 3; text in the other groups is dropped.
                return match.Groups[2].Length == 0 ? match.Groups[4].Value + DecodeString("x\u0006", "jß4¥è½xÂr\u0094") + match.Groups[6].Value : match.Groups[1].Value + DecodeString("Ä²", "") + match.Groups[3].Value;
            });
        }

        private static string FixStrongSpacing(string text)
        {
            return StrongSpacingRegex.Replace(text, match =>
            {
                // Same group logic as FixEmphasisSpacing with a different pattern and joining
                // string.
                return match.Groups[2].Length == 0 ? match.Groups[4].Value + DecodeString("¢Y", "F\u0082qÄ3¹\u001D") + match.Groups[6].Value : match.Groups[1].Value + DecodeString("\u0002:", "åIãKù\u0002à!") + match.Groups[3].Value;
            });
        }

        private static string RewriteLinks(string text)
        {
            // Rebuilds each match from groups 1, 3 and 4 between fixed strings; group 2 and any
            // other captured text are dropped.
            return LinkRegex.Replace(text, match => DecodeString("v", "\u0017Ò©\u0099±ï¬£") + match.Groups[1].Value + DecodeString("\u0082", "") + match.Groups[3].Value + DecodeString("\u0015g", "") + match.Groups[4].Value + DecodeString("õ", ""));
        }

        private static string RemoveLeftovers(string text)
        {
            return CleanupRegex.Replace(text, "");
        }

        /// <summary>
        /// Replaces each occurrence of <paramref name="find"/> with <paramref name="replacement"/>, putting a newline before it
        /// when it does not already start a line, and a space after it when none follows.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="find"></param>
        /// <param name="replacement"></param>
        /// <returns></returns>
        private static string ReplaceOnOwnLine(string text, string find, string replacement)
        {
            // Example: text "a#b", find "#", replacement "R" gives "a\nR b". Text between matches
            // is copied unchanged, and a match at index 0 gets no newline.
            StringBuilder sb = new StringBuilder();

            {
                int startIndex = 0;
                int index;

                while (startIndex < text.Length)
                {
                    index = text.IndexOf(find, startIndex);

                    if (index == -1)
                    {
                        sb.Append(text.Substring(startIndex));
                        break;
                    }

                    sb.Append(text.Substring(startIndex, index - startIndex));

                    if (index != 0 && text[index - 1] != '\n')
                    {
                        sb.Append('\n');
                    }

                    sb.Append(replacement);

                    startIndex = index + find.Length;

                    if (startIndex < text.Length && text[startIndex] != ' ')
                    {
                        sb.Append(' ');
                    }
                }
            }

            return sb.ToString();
        }

        private static string RewriteImageLinks(string text)
        {
            return ImageLinkRegex.Replace(text, match =>
            {
                // Group 6 is written twice into the rebuilt text; other groups except 2 are
                // dropped.
                var linkToImageTitle = match.Groups[2].Value;
                var linkStyleImageDescription = match.Groups[6].Value;
                return DecodeString("x\u000Bj", "\u000B¹uè\u007F") + linkToImageTitle + DecodeString("", "") + linkStyleImageDescription + DecodeString("¡øýÛØÔËÛ£«µ®\u008E\u009DÞ\u009D\u008Ea$I3J]DGM\u007Fc|#\u000E\u001D\u001B\u0003Sæî½", "»¥«\u0081õ\u009B`5l") + linkStyleImageDescription + DecodeString("Â", "");
            });
        }

        private static string ReplaceSpacers(string text)
        {
            return SpacerRegex.Replace(text, DecodeString("\u001EKB\t", "l\u00A0:Ú\u009Bï\u0084u"));
        }

        private static string ReplaceMetaTags(string text)
        {
            // Every match is replaced by the same constant, whatever it contains.
            return MetaTagRegex.Replace(text, match =>
            {
                return DecodeString("Ø\u0089\u0080Ç\u000B", "ÒÕcØ");
            });
        }

        private static string AddImageSpacing(string text)
        {
            return ImageTagRegex.Replace(text, match =>
            {
                StringBuilder sb = new StringBuilder();

                // Adds one two-character string per full 30 units of group 1, by integer division.
                // Example: 95 gives 3, anything below 30 gives none, and a value that does not
                // parse adds nothing.
                if (int.TryParse(match.Groups[1].Value, out int num))
                {
                    for (int i = num / 30; i > 0; i--)
                    {
                        sb.Append(DecodeString("\u0018\r", "Ô$ö6\u000F\u0089XÇ"));
                    }
                }
                // Matches beginning with this prefix, compared case-insensitively, are returned
                // untouched even though the spacing above was already built.
                if (match.Value.StartsWith(DecodeString("\u0006-!o", ""), StringComparison.OrdinalIgnoreCase))
                {
                    return match.Value;
                }
                return match.Value + sb;
            });
        }

        /// <summary>
        /// Null and empty both return false; only ' ' counts, so tabs or other whitespace give
        /// false.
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
        /// Parses html and checks its top-level nodes: nodes of one name are ignored, nodes of a
        /// second name are counted, and any other node returns false at once. True only when
        /// exactly one counted node is present; zero gives false.
        /// </summary>
        public static bool IsSingleRootElement(string html)
        {
            var _parentElement = new HtmlDocument();
            _parentElement.LoadHtml(html);

            var allSiblings = _parentElement.DocumentNode.ChildNodes;
            int classMatch = 0;
            foreach (var child in allSiblings)
            {
                string _nodeName = child.Name.ToLower();
                if (_nodeName == DecodeString("\u001F\u001Côæ", ""))
                    continue;
                else if (_nodeName == DecodeString("6\u000B\n", ""))
                {
                    classMatch++;
                }
                else
                {
                    return false;
                }
            }
            if (classMatch == 1)
            {
                return true;
            }

            return false;
        }
    }

}
