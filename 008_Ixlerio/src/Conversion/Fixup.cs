/*
 * Converts an HTML fragment to Markdown in three stages. First it parses the text with
 * HtmlAgilityPack and edits the DOM: it prepends break markers, removes chosen elements and
 * attributes, and may narrow the input to one selected node. Next it runs regex and literal
 * substitutions over the HTML string and passes it to a ReverseMarkdown converter with custom tag
 * converters registered. Last it post-processes the Markdown with ordered regex passes, merges
 * spans that run over several lines, and rewrites each line through FixLine, which handles
 * indentation, prefixes, headings and table cells. Table cells that hold HTML go back through
 * DecodeHtml recursively. Every marker and pattern below is built once at type initialisation
 * through Reveal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using Ixlerio.Parsing;

namespace Ixlerio.Conversion
{
    /// <summary>
    /// HTML → Markdown conversion engine, plus the line, heading and table
    /// cleanup helpers applied to the converted text.
    /// </summary>
    public static class Fixup
    {
        #region Markers and patterns

        /// <summary>
        /// Stands in for a fixed token when line breaks are kept. After ReverseMarkdown runs, the
        /// code looks for it in the Markdown output and resolves it back.
        /// </summary>
        private static readonly string BreakMarker = Reveal("ÊÑ¹ÚÈÙÑÉ\u0092¥±´»\u008D\u0083\u009F\u009Eg{1W^", "Ä/Y=ú¥£CÎ");
        /// <summary>
        /// Both break strings are prepended to element content by PrependBreaks. FixLine later
        /// checks for them after a two-character prefix to choose which prefix to emit.
        /// </summary>
        private static readonly string BlockBreak = Reveal("", "");
        private static readonly string BreakNoClose = Reveal("", "");
        /// <summary>
        /// Used only by ReplaceOnOwnLine at the end of DecodeHtml. Each occurrence becomes a fixed
        /// replacement placed at the start of its own line.
        /// </summary>
        internal static readonly string EmptyBreak = Reveal("·¾'@uuWH\\tV /88\u000E\u0010,\u001E\u0018çà÷ýíÆÜÞÙ±ë\u0091\u0098", "");
        internal static readonly string EmptyBreak2 = Reveal("", "\u0089lØèu\\");
        /// <summary>
        /// Inserted around several tokens before conversion. ReplaceMarkerRuns later turns a run
        /// exactly two characters longer than this marker into one fixed string and deletes every
        /// other run.
        /// </summary>
        private static readonly string InnerMarker = Reveal(":Á©ÊîéÖÊüÜ·«§»¹®\u008B\u0083\u0093eu/U\\", "");
        /// <summary>
        /// EscapeGroupContent swaps two characters inside group content for these placeholders.
        /// This hides them from the join pass that runs next. Each placeholder is replaced by a
        /// fixed string right after its matching join pass.
        /// </summary>
        public static readonly string FirstPlaceholder = Reveal("", "c\u0017·\u000C¨k\nIÔØ¬Ä");
        public static readonly string SecondPlaceholder = Reveal("\u009C£Ë¥\u0099gR`qyQYRWM#l\u0014\u001B", "âhc.\u0018");

        /// <summary>
        /// Each pattern is built into a compiled Regex once. Patterns created with Multiline let ^
        /// and $ anchor at every line rather than only at the ends of the whole text.
        /// </summary>
        private static readonly string StrayMarkupPattern = Reveal("", "\u009Eßum\u000Cd\u001EGh");
        private static readonly Regex RegexStrayMarkup =
            new Regex(StrayMarkupPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        private static readonly string ShortenPattern = Reveal("", "");
        private static readonly Regex RegexShorten =
            new Regex(ShortenPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        private static readonly string LeadingMarkerPattern = Reveal("²¬\u0083Þ['(yP\u0017kkJe\u0011x", "");
        private static readonly Regex RegexLeadingMarker =
            new Regex(LeadingMarkerPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string WrapPattern = Reveal("", "ykú\u0013\u008Cu");
        private static readonly Regex RegexWrap =
            new Regex(WrapPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string MarkerRunsPattern = Reveal(".Qz$~ilw\u001F\04'(\0&\n\u0001\u0011íå÷ÔÁÕÅÐÎâ\u0096\u0091\u0084\u009Fº\u0083ËÒ", "");
        private static readonly Regex RegexMarkerRuns =
            new Regex(MarkerRunsPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// This pattern is case-sensitive, unlike most others here. EscapeGroupContent rebuilds
        /// each match from groups 1 and 2 only.
        /// </summary>
        private static readonly string GroupContentPattern = Reveal("¤[/UK@Mvle\u0015yd\u0008\u0006>AX, ÙâÏ³ü\u0082\u0090\u009Fáí", ",¼Û4Æa³êy}");
        private static readonly Regex RegexGroupContent =
            new Regex(GroupContentPattern, RegexOptions.Compiled);

        private static readonly string FixedMatchesPattern = Reveal("Ø¥È§ÀÛì\u0089\u0097úäþ¡ÒÄ\u0092\u008A¢~??g\u0008\0s\n_6\u0017lp_C", "\u00049&#p");
        private static readonly Regex RegexFixedMatches =
            new Regex(FixedMatchesPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

        /// <summary>
        /// The opening and closing patterns each have two alternatives. The join methods test group
        /// 2 to tell which alternative matched: groups 1 and 3 serve one branch, groups 4 and 6 the
        /// other.
        /// </summary>
        private static readonly string OpeningPattern = Reveal("", "9#Vh@önôµ\u009CK");
        private static readonly Regex RegexOpening =
            new Regex(OpeningPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string ClosingPattern = Reveal("", "Oõ!¹Ig\u0013i\u001EoþÛLÜÎ");
        private static readonly Regex RegexClosing =
            new Regex(ClosingPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string RebuildPattern = Reveal("", ".\u008A\u008EPâÆ");
        private static readonly Regex RegexRebuild =
            new Regex(RebuildPattern, RegexOptions.Compiled);

        private static readonly string TrailingPattern = Reveal("1|I\u0006i@cukgrK@^A½©¯¾µùÐ\u009A", "®1ÂvÏ\u00A0÷");
        private static readonly Regex RegexTrailing =
            new Regex(TrailingPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string PairsPattern = Reveal("\u0012\u001A\u0016n\u000B!:B.\"¨ÜÐÉòø÷\u009B\u0091â\u009Aåü³\u0096\u009D\u0080Í¢)Q;gJ]DGM\u007F\u0010|\u0006NAG\u000F\u0012ñÿçÅ\u008EÅËé\u0093¿½¦¯\u0083È\u0094\u009B\u008Ew\u007Fs}1EBYgma'6*\u0006\u0004/E÷µóóðÆÎÖåïîçý\u0080°ÀØ¤)", "¾`WÃ.2µÄ\u0087k\u0007");
        private static readonly Regex RegexPairs =
            new Regex(PairsPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string ReplacementPattern = Reveal("", "=m\u0015))\u0012Ö¥");
        private static readonly Regex RegexReplacement =
            new Regex(ReplacementPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string TextMatchesPattern = Reveal("Ö:ofGQ\u0003k\u0017bj\u0011ldH@PK&Ú×üÄ\u0089", "î¢0=êX×¹~|ì$\u008Du¾Ë");
        private static readonly Regex RegexTextMatches =
            new Regex(TextMatchesPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        private static readonly string MarginPattern = Reveal("\u009Dóñ\u008A\u0083\u0098¥\u008FóÝ»Ì®¢85Nw|\u0005s\u001FL\".511\u0001@\u0018\u001Eäýª·¡\u008Dð×\u0091è¸·íâ¿µÎÇ]fS4@\u000E\t\u000C", "ÔÑ¾<7 ÊHë");
        private static readonly Regex RegexMargin =
            new Regex(MarginPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        #endregion

        #region Conversion

        /// <summary>
        /// Converts html to Markdown.
        /// </summary>
        public static string DecodeHtml(string text, bool keepLineBreaks, bool applyIndentation, bool usePixels)
        {
            // Everything from the first null character onward is discarded before parsing. For
            // example, "ab\0cd" becomes "ab".
            if (text.IndexOf('\0') != -1)
            {
                // Cut the text at the first null character.
                text = text.Remove(text.IndexOf('\0'));
            }

            HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
            document.LoadHtml(text);

            // This check runs on the freshly parsed document. Its result is used only at the very
            // end, to decide whether the non-breaking-space reduction applies.
            bool hadSpacingMarker = HasSpacingMarker(document);
            // The |= operator on bool evaluates its right side every time. So all four DOM passes
            // always run, in this order, whatever the earlier ones returned.
            bool changed = PrependBreaks(document);
            changed |= RemoveMarkedElements(document);
            changed |= RemoveSelectedNodes(document);
            changed |= RemoveMarkerAttributes(document);
            // When a selected node exists, its inner HTML replaces the whole input. That inner
            // HTML already carries the DOM edits above, but content outside the node is dropped.
            string selectedHtml = ExtractSelectedHtml(document);
            if (selectedHtml != null)
            {
                text = selectedHtml;
            }
            else if (changed)
            {
                // RemoveMarkedElements returns true whenever it runs, so this branch is taken
                // whenever no node was selected. The text then becomes the edited DOM
                // re-serialised.
                text = SaveDocument(document);
            }

            // String-level passes on the serialised HTML: first remove stray markup, then wrap
            // matched spans.
            text = RemoveStrayMarkup(text);
            text = WrapMatchedText(text);

            if (keepLineBreaks)
            {
                text = text.Replace(Reveal("", "ñ©Í=9e"), BreakMarker);
                text = text.Replace(Reveal("¯µÑ\u0096¥\u008AÍú", "+e$ÞjÖ\u0089fý\u0090"), Reveal("/xS\u0016%", "RÕ}m§Ø"));
            }

            // These substitutions run on HTML text before conversion. Their order matters because
            // later replacements insert InnerMarker around tokens that earlier ones may have
            // produced.
            text = ApplyReplacementPattern(text);
            text = ReplaceMatchesWithText(text);

            if (applyIndentation)
            {
                text = AddMarginIndent(text);
            }

            text = text.Replace(Reveal("\u001EKB\t4y9?d", "\u0082ì¬\u0006±<Ù\u0015Í6\r\rZí"), Reveal("Åê¨\u0088Õ", ":¬\u000EÚÞ\u0084"));
            text = text.Replace(Reveal("\u0006#:q\\a\u000B\u0007L", ""), Reveal("", "ËD·ÓÑ^evt#Î"));
            text = text.Replace(Reveal("\u001E\u0006E[\0O", "z^ädô\u00855"), Reveal(",8kI\u0012", "Åé\u0003]\t") + InnerMarker + Reveal("H", "°H) \u007F÷Ø\u000B\u007FFà"));
            text = text.Replace(Reveal("eO\u0008\u0002Kv", "!{êÑâ"), Reveal("ûáº°Ý", "") + InnerMarker + Reveal("k", ""));
            text = text.Replace(Reveal("³âüÆÇ×\u0087", "-pV\u009BÜãäóï¯"), InnerMarker + Reveal("\u009BÚÔÞ¯¯ï", "~=\u0087d)g¡\u0081"));
            text = text.Replace(Reveal("ÐÜ\u008Eck|r ", ""), Reveal("", "JþSÆ\u000Fµ\u0017¹û") + InnerMarker);
            text = text.Replace(Reveal("", "ã¼¹M£ò\u009B\u0091ãI<\u0080SlÜ"), Reveal("vq;0fYSP.\t!!9\u0010(\u0010\u000B\u001A«\u00A0ê", "IûìÕot\u001E"));
            // Cuts out each marked section before the converter sees it.
            text = StripMarkedSections(text);

            // Bypass drops unknown tags but keeps their content for conversion. Comments are
            // removed, and links are handled by ReverseMarkdown's smart href option.
            ReverseMarkdown.Config config = new ReverseMarkdown.Config
            {
                UnknownTags = ReverseMarkdown.Config.UnknownTagsOption.Bypass,
                GithubFlavored = true,
                RemoveComments = true,
                SmartHrefHandling = true
            };
            // Registering a converter for a tag name replaces ReverseMarkdown's default handling
            // of that tag.
            ReverseMarkdown.Converter converter = new ReverseMarkdown.Converter(config);
            converter.Register(Reveal("P.7;!", "É\u009D×ùÙ+\t"), new CustomTagConverterA(converter));
            converter.Register(Reveal("\u0085\u0088g", "\u0008äú\u000F¢`6O"), new CustomTagConverterB(converter));
            converter.Register(Reveal("|cm", "ÄßÆ£@^\u009A"), new CustomTagConverterC(converter));
            converter.Register(Reveal("Í", "9ÉfO\u008D|\u0097w"), new CustomTagConverterD(converter));
            // One of two converters is registered, depending on applyIndentation. Both receive
            // usePixels.
            if (applyIndentation)
            {
                converter.Register(Reveal("w{sw", "\u0098§íÕYÖ\u0084"), new IndentedTagConverter(converter, usePixels));
            }
            else
            {
                converter.Register(Reveal("ÐÚÐÖ", "¨b\u009Dú\u007Ft40ô¥ê\u001FÌôü"), new FlatTagConverter(converter, usePixels));
            }
            converter.Register(Reveal("ÀÝÐ", "GãU)7ÝQÔ"), new CustomTagConverterE(converter));
            converter.Register(Reveal("", " àM\u0007;qs½9\u001B"), new CustomTagConverterF(converter));
            // This converter gets its own ReverseMarkdown instance with the same config but none
            // of the custom registrations, so nested content is converted with default handlers
            // only.
            converter.Register(Reveal("òûõ", "A`\u0017Ééà~"), new NestedTagConverter(new ReverseMarkdown.Converter(config)));

            text = converter.Convert(text);

            // A break marker with a fixed text in front of it is deleted outright. Any remaining
            // break markers are replaced by a fixed string.
            if (keepLineBreaks)
            {
                text = text.Replace(Reveal("Åcz1", "î\u001AV\u009AÚë©") + BreakMarker, "");
                text = text.Replace(BreakMarker, Reveal("Å", "syùèÚ-rÉ¶"));
            }

            text = text.Replace(Reveal("úõ¿´âÕÏÜÒ\u008D¥¥½¬¤\u008C\u0087\u009E.'o", "y`hBÉ"), Reveal("¹\u00AD¾·ãÚÎßÓ\u008A¤¦¼\u0093¥\u008F\u0086\u0099)&,", "JËxöI\u008Az\u000FÊ("));
            text = text.Replace(Reveal("\u0081ûõéáë", "\u0008\u0019Á½×l["), Reveal("g\u0016\ts", ")\u0004\u009B}Õª"));

            // Convert html entities to normal text.
            text = WebUtility.HtmlDecode(text);
            // These replacements run after entity decoding, so they also see characters that were
            // written as entities in the source.
            text = text.Replace(Reveal("\u000C\u0008", "âë~\u0003¢3"), Reveal("\u000F", ""));
            text = text.Replace(Reveal("#?", "íùøM3\r"), Reveal("k", "\u0091ërqTX;&"));
            // The order is fixed: escape group content into placeholders, join opening matches,
            // restore the first placeholder, join closing matches, restore the second, then
            // collapse marker runs, rebuild matches, format pairs, trim trailing matches and
            // balance fence characters.
            text = ReplaceFixedMatches(text);
            text = EscapeGroupContent(text);
            text = JoinOpeningMatches(text);
            text = text.Replace(FirstPlaceholder, Reveal("F", ""));
            text = JoinClosingMatches(text);
            text = text.Replace(SecondPlaceholder, Reveal("´", ""));
            text = ReplaceMarkerRuns(text);
            text = RebuildMatches(text);
            text = FormatMatchedPairs(text);
            text = RemoveTrailingMatches(text);
            text = FormatCodeFencesContent(text);

            // The text is split only on '\n', so any '\r' stays at the end of its line.
            List<string> lines = text.Split('\n', StringSplitOptions.None).ToList();

            for (int i = 0; i < lines.Count; i++)
            {
                string currLine = lines[i];
                // A line starting with "<)" that lacks the closing suffix starts a search for the
                // line that ends the span.
                if (currLine.StartsWith("<" + ")") && !currLine.EndsWith(Reveal("\u000F", "Ò©úû|±qMõ\u0008}è")))
                {
                    for (int k = i + 1; k < lines.Count; k++)
                    {
                        string endingLine = lines[k];

                        // A line starting with the stop token ends the search, and nothing is
                        // merged.
                        if (endingLine.StartsWith(Reveal("<", "NnµÍ\u0004\u001E\u0011regnk\n")))
                        {
                            break;
                        }

                        // When line k ends the span, lines i through k are concatenated with no
                        // separator. For example, with A at i and C at i+2, lines[i] becomes A+B+C
                        // and two lines are removed. The loop then moves on to i+1, so the merged
                        // line is not rescanned.
                        if (endingLine.EndsWith(Reveal("\u0012", "âjí3")))
                        {
                            // Make a line of them.
                            StringBuilder target = new StringBuilder();
                            target.Append(currLine);

                            for (int j = i + 1; j <= k; j++)
                            {
                                target.Append(lines[j]);
                            }

                            lines[i] = target.ToString();

                            // Remove the combined lines.
                            lines.RemoveRange(i + 1, k - i);
                            break;
                        }
                    }
                }
            }

            StringBuilder result = new StringBuilder();

            for (int i = 0; i < lines.Count; i++)
            {
                string currentLine = lines[i];

                // Only an empty line at index 0 is skipped. Empty lines further down are kept.
                if (i == 0 && currentLine.Length == 0)
                {
                    // Skip an empty first line.
                    continue;
                }

                // Neighbours are read from the unmodified list, so FixLine always compares against
                // raw lines, never against lines it has already rewritten.
                string prevLine = i > 0 ? lines[i - 1] : "";
                string nextLine = i < lines.Count - 1 ? lines[i + 1] : "";
                currentLine = FixLine(currentLine, prevLine, nextLine, keepLineBreaks, applyIndentation, usePixels);
                result.Append(currentLine);
                result.Append(Reveal("Ú", "¬}})a.åÔÞ\u000F\u0018"));
            }

            // Avoid extra space when possible, by removing extra trailing line breaks.
            int trailingLineBreaks = 0;

            // Counts trailing '\n' characters from the end, stopping before index 0. For "ab\n\n",
            // indices 3 and 2 are counted, 'b' stops the loop, and two characters are removed.
            for (int k = result.Length - 1; k > 0; k--)
            {
                if (result[k] != '\n')
                {
                    break;
                }
                trailingLineBreaks++;
            }

            if (trailingLineBreaks > 0)
            {
                result.Remove(result.Length - trailingLineBreaks, trailingLineBreaks);
            }

            string fixup = result.ToString();

            // Each occurrence of the two empty-break markers is moved onto its own line with its
            // fixed replacement.
            fixup = ReplaceOnOwnLine(fixup, EmptyBreak, Reveal("e", "#Ì6(x\u0006d&ö²"));

            fixup = ReplaceOnOwnLine(fixup, EmptyBreak2, Reveal("\u0084", "\u000C)\u001FU°%_LtJüM\u0091bUY"));

            fixup = ShortenMatches(fixup);

            fixup = fixup.Replace(Reveal("¥¼·éæÿÓ", "¢ÍÊt.\u0097?ö\u00A0A"), Reveal("[RrK@~", "\rã\u0017Iz¹"));

            // The reduction needs both the marker seen in the original document and the global
            // setting to be on.
            if (hadSpacingMarker && ConversionSettings.ReduceNonBreakingSpacesToSingles)
            {
                fixup = fixup.Replace(Reveal("éà", ""), Reveal("À", "@Í\u0012ª\u008A®]2"));
            }

            return fixup;
        }

        static string RemoveStrayMarkup(string html)
        {
            // Every match is deleted.
            return RegexStrayMarkup.Replace(html, "");
        }

        /// <summary>
        /// Writes the document back out as html.
        /// </summary>
        public static string SaveDocument(HtmlAgilityPack.HtmlDocument document)
        {
            // The document is saved as UTF-8 into memory. The stream is rewound because Save
            // leaves the position at the end, and the bytes are then read back as a string with
            // the same encoding.
            using (MemoryStream stream = new MemoryStream())
            {
                document.Save(stream, Encoding.UTF8);
                stream.Seek(0, SeekOrigin.Begin);
                using (StreamReader streamReader = new StreamReader(stream, Encoding.UTF8))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Sums the first four characters of key into a char seed, so key must hold at least four
        /// characters and the rest of it is ignored. Each character of text is XORed with (seed +
        /// index * 7) % 255, because % binds tighter than ^. For seed 100 the masks are 100, 107
        /// and 114 for indices 0, 1 and 2. XOR undoes itself, so applying the same key twice
        /// restores the input. Empty text gives an empty result.
        /// </summary>
        private static string Reveal(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }
            return new string(characters);
        }

        /// <summary>
        /// Balances a stray fence character on lines with an odd number of fence matches.
        /// </summary>
        static string FormatCodeFencesContent(string document)
        {
            string[] lines = document.Split('\n', StringSplitOptions.None);
            for (int index = 0; index < lines.Length; index++)
            {
                string part = lines[index];

                // Only lines with an odd number of matches are touched. At most one character is
                // trimmed from each end, and only where the line does not start or end with the
                // doubled form.
                if (Regex.Matches(part, Reveal("\u0092", "ãø\u00ADh\u001BÝo8W")).Count % 2 != 0)
                {
                    if (part.StartsWith(Reveal("©", "")) && !part.StartsWith(Reveal("\u0083\u008A", "â\u0089\u009EØXfq=ÝÆbx")))
                    {
                        part = part.Substring(1);
                    }
                    if (part.EndsWith(Reveal("g", "")) && !part.EndsWith(Reveal("ip", "O\u00AD\u00A0k\t\\ó\u0096¨\u0091")))
                    {
                        part = part.Substring(0, part.Length - 1);
                    }
                }
                lines[index] = part;
            }
            // The lines are joined back with a fixed separator, not necessarily '\n'.
            return string.Join(Reveal("í", ""), lines);
        }

        static string ShortenMatches(string html)
        {
            return RegexShorten.Replace(html, match =>
            {
                string value = match.Value;
                // Keeps all but the last five characters plus the last two, which drops the three
                // characters before the final two. For example, "abcdefghij" becomes "abcdeij".
                // The pattern must match at least five characters.
                return value.Remove(value.Length - 5) + value.Substring(value.Length - 2);
            });
        }

        #endregion

        #region Line fixes

        /// <summary>
        /// The method collects a prefix (tabs, spaces and block markers) while stripping the
        /// matching text from the front of line. It returns prefix plus the rewritten line. Table
        /// cells call it recursively with null neighbours.
        /// </summary>
        static string FixLine(string line, string previousLine, string nextLine, bool keepLineBreaks, bool applyIndentation, bool usePixels)
        {
            StringBuilder prefix = new StringBuilder();

            if (line == Reveal("åö÷ÄÁ", "Å!oy^\u001CÞí"))
            {
                line = Reveal("qNG", "Ù\u001C¸\u00ADÓ´\u001A3");
            }

            // The first three characters are swapped for a fixed token, and one character is
            // removed from the rest. The line must be longer than three characters.
            if (line.StartsWith(Reveal("", "C_\u0004J\u0012Ñ©a÷'"), StringComparison.OrdinalIgnoreCase) && line.Length > 3)
            {
                line = Reveal("\u0013\u001Aá", "ÁÆH¢·µ¾\u008Fé;2¡\u0083^=") + line.Substring(3).Replace(Reveal("c", "»U\u0004í\u0091m"), "");
            }

            int headingLevel;
            int cellCount;

            // Marker normalisation, token removal and leading-space conversion apply only to lines
            // that are not table rows.
            if (!MarkdownLine.IsTableRow(line, out cellCount))
            {
                line = NormalizeLeadingMarker(line);

                for (int index = line.IndexOf(Reveal("\u001FHC\u0006", "\u0097ïõ¥k\u0095^K~é"), StringComparison.OrdinalIgnoreCase);
                    index != -1;
                    index = line.IndexOf(Reveal("i>\u0011T", "<¶|å\u0093\u0014W"), StringComparison.OrdinalIgnoreCase))
                {
                    // The code assumes the token is four characters long. A token between two
                    // non-separator characters is replaced by one character; otherwise it is
                    // dropped. After each edit, the line is searched again from its start.
                    int before = index - 1;
                    int after = index + 4;
                    bool atStart = before < 0 || WelreLio.Utilities.TextUtil.IsSeparator(line[before]);
                    bool atEnd = after >= line.Length || WelreLio.Utilities.TextUtil.IsSeparator(line[after]);
                    bool inside = !atStart && !atEnd;
                    line = line.Substring(0, index) + (inside ? Reveal("Ø", "") : "") + line.Substring(index + 4);
                }

                // Each full group of four leading spaces becomes a tab. A remainder of two or
                // three spaces is kept, while a single leftover space is dropped. For example, six
                // spaces give a tab plus two spaces, and five give one tab.
                int position = 0;
                int spaces = 0;
                for (; position < line.Length; position++)
                {
                    if (line[position] != ' ')
                    {
                        break;
                    }
                    spaces++;
                    if (spaces == 4)
                    {
                        prefix.Append('\t');
                        spaces = 0;
                    }
                }

                if (spaces > 1)
                {
                    for (; spaces > 0; spaces--)
                    {
                        prefix.Append(' ');
                    }
                }

                line = line.Substring(position);
            }

            if (line.StartsWith(Reveal("\u008B\u008D", "\ráRe<&Ïºü÷"), StringComparison.OrdinalIgnoreCase))
            {
                int depth = 0;
                int offset = 0;
                // Counts repeated two-character pairs after the first two characters, adding one
                // prefix unit per pair. A pair is counted only if at least one character follows
                // it. With two repeats, depth is 2 and offset becomes 6.
                for (int step = 2; offset + step + 2 < line.Length; step += 2)
                {
                    if (line.Substring(offset + step, 2) != Reveal("òÆ", ""))
                    {
                        break;
                    }
                    depth++;
                    prefix.Append(Reveal("Ü", "×bÑÉ4øZ¼\u0089"));
                }

                offset += 2 + depth * 2;
                string rest = line.Substring(offset);
                // The break strings added by PrependBreaks select a different block prefix and are
                // removed from the line.
                if (rest.StartsWith(BlockBreak))
                {
                    offset += BlockBreak.Length;
                    prefix.Append(Reveal("\u000E\u000C", "I½8å` e×\u0017q"));
                }
                else if (rest.StartsWith(BreakNoClose))
                {
                    offset += BreakNoClose.Length;
                    prefix.Append(Reveal("km", ""));
                }
                else
                {
                    prefix.Append(Reveal("vC", "ôÔ·Ú¿ÒK¿¬[<"));
                }

                line = line.Substring(offset);
            }

            if (line.StartsWith(Reveal("2yWE\\\u000C\u001E", ""), StringComparison.OrdinalIgnoreCase))
            {
                prefix.Append(Reveal("\u0086\u0093", "³XÐÏdÆQâº"));
                // Seven characters are cut, matching the length of the token tested above.
                line = line.Substring(7);
            }

            if (line.StartsWith(Reveal("¡=", "±ÅÑÌÃ\u0004\u0091Ô"), StringComparison.OrdinalIgnoreCase))
            {
                prefix.Append(Reveal("\u001E\u001B", ""));
                line = line.Substring(2);
            }

            headingLevel = MarkdownLine.GetHeadingLevel(line);
            if (headingLevel > 0)
            {
                string headingText;
                // The text after the hashes and one following character is split into an indent
                // count and the heading text. Only a positive indent causes the heading to be
                // rebuilt with indent units before the hashes.
                int indent = MarkdownLine.SplitIndent(line.Substring(headingLevel + 1), out headingText);
                if (indent > 0)
                {
                    StringBuilder heading = new StringBuilder();
                    for (int i = 0; i < indent; i++)
                    {
                        heading.Append(Reveal("ÖÏ", "veO½Ú\u0087ÛQo"));
                    }
                    heading.Append(new string('#', headingLevel) + Reveal("ô", "\u009B¯^+¬\u007FN"));
                    heading.Append(headingText);
                    line = heading.ToString();
                }
            }

            if (MarkdownLine.IsTableRow(line, out cellCount))
            {
                // A table row with no table-row neighbour on either side gets an extra prefix.
                if (!MarkdownLine.IsTableRow(nextLine, out cellCount) && !MarkdownLine.IsTableRow(previousLine, out cellCount))
                {
                    prefix.Append(Reveal("¿¶Û", "|6\u0090\u0080"));
                }

                // Splitting on '|' drops the last piece, and the first piece becomes a fixed lead
                // string. For example, "| a | b |" splits into "", " a ", " b ", "", which yields
                // cells a and b.
                string[] cells = line.Split(new char[] { '|' }, StringSplitOptions.None);
                StringBuilder row = new StringBuilder();
                for (int cellIndex = 0; cellIndex < cells.Length - 1; cellIndex++)
                {
                    if (cellIndex == 0)
                    {
                        row.Append(Reveal("\u0093", ""));
                    }
                    else
                    {
                        string cell = cells[cellIndex].Trim();
                        // Cells that look like HTML are converted recursively, and their breaks
                        // are mapped to CellBreak. Other cells are split on a token, each part is
                        // fixed as a line, and the parts are rejoined with CellBreak.
                        if (LooksLikeHtml(cell))
                        {
                            cell = DecodeHtml(cell, keepLineBreaks, applyIndentation, usePixels).Replace(Reveal("9", "Z9PO×_t_"), MarkdownLine.CellBreak);
                        }
                        else
                        {
                            string[] parts = cell.Split(new string[] { Reveal("P\u0011\u0008¿", "\u0087FXF_Y)") }, StringSplitOptions.None);
                            for (int partIndex = 0; partIndex < parts.Length; partIndex++)
                            {
                                parts[partIndex] = FixLine(parts[partIndex], null, null, keepLineBreaks, applyIndentation, usePixels);
                            }
                            cell = string.Join(MarkdownLine.CellBreak, parts);
                        }
                        cell = TrimCellBreaks(cell);
                        // Collapses a doubled CellBreak into one after the ends have been trimmed.
                        cell = cell.Replace(MarkdownLine.CellBreak + MarkdownLine.CellBreak, MarkdownLine.CellBreak);
                        row.Append(cell);
                        row.Append(Reveal("S", "Ü]?µ·09\u009CP"));
                    }
                }
                line = row.ToString();
            }

            return prefix.ToString() + line;
        }

        /// <summary>
        /// Removes four characters per step from either end while the cell starts or ends with the
        /// four-character literal or with CellBreak.
        /// </summary>
        static string TrimCellBreaks(string cell)
        {
            while (cell.StartsWith(Reveal("Ì\u0095\u008C8", "")) || cell.StartsWith(MarkdownLine.CellBreak))
            {
                cell = cell.Substring(4);
            }

            while (cell.EndsWith(Reveal("Í\u009Ar9", "")) || cell.EndsWith(MarkdownLine.CellBreak))
            {
                cell = cell.Remove(cell.Length - 4);
            }

            return cell;
        }

        static string StripMarkedSections(string html)
        {
            StringBuilder result = new StringBuilder();
            int position = 0;
            while (true)
            {
                // Text before each start token is kept. The span from the start token through the
                // three characters at the end token is dropped. If an end token is missing,
                // everything from the current position onward is kept unchanged.
                int start = html.IndexOf(Reveal("", ""), position);
                if (start == -1)
                {
                    break;
                }
                int end = html.IndexOf(Reveal("]Z@", "\u0087©\\âùFsË&i"), start);
                if (end == -1)
                {
                    break;
                }
                result.Append(html.Substring(position, start - position));
                position = end + 3;
            }
            result.Append(html.Substring(position));
            return result.ToString();
        }

        static bool LooksLikeHtml(string cell)
        {
            // Compares in lowercase after removing one token. A cell counts as HTML if it both
            // starts and ends with the expected characters, or otherwise if it contains any one of
            // four tokens.
            cell = cell.ToLowerInvariant().Replace(Reveal("3to\u001A", "\r\u0096F%\u000B"), "");
            if (!cell.StartsWith(Reveal("a", "")) || !cell.EndsWith(Reveal("I", "O´ñ\u0081\n\u001DÚÔõbÕA")))
            {
                if (!cell.Contains(Reveal("¨îÎ\u0097", "¿\u000E\u0005Á"))
                    && !cell.Contains(Reveal("\u0005,.p", "\u0096.úy¦ÆÈ"))
                    && !cell.Contains(Reveal("0c$", "[yDò\\t¾LÚ\u0083")))
                {
                    return cell.Contains(Reveal("", "\u00ADY\u0010Ä\u009AAoÓáb-"));
                }
            }
            return true;
        }

        /// <summary>
        /// Converts a colour value to hex; returns the fallback when it does not match.
        /// </summary>
        public static string ConvertRgbToHex(string value, string fallback)
        {
            // The pattern is built on every call and exposes three named groups parsed as decimal
            // integers. Each value becomes lowercase hex padded to two digits, so 255, 8 and 0
            // give "ff0800" between fixed affixes. A non-match returns fallback with a fixed
            // suffix.
            Regex regex = new Regex(Reveal("¶¬°\u0085\u0093Ø²Ý\u00A0w4:&\u001Cu\u0010n\u000Cns\u000C#nJ^\tRÞú¯»ÂÖ\u0093\u009B\u0085ý\u008Fñ\u008DíÉÒ¯\u00820$<k4xX\r\u0015\u001C4q}c_(O#O«´Éà\u0093\u0085\u0083Ê\u0097\u0099¿ì\u0086È", "©\u008EÃÈ"));
            Match match = regex.Match(value.Trim());

            if (!match.Success)
            {
                return fallback + Reveal("i", "");
            }

            int red = int.Parse(match.Groups[Reveal("Ö", "")].Value);
            int green = int.Parse(match.Groups[Reveal("?", "4\u0086B{:6")].Value);
            int blue = int.Parse(match.Groups[Reveal("@", "")].Value);

            return Reveal("×", ",tø[\u000Edëâ¢") + Convert.ToString(red, 16).PadLeft(2, '0')
                + Convert.ToString(green, 16).PadLeft(2, '0')
                + Convert.ToString(blue, 16).PadLeft(2, '0') + Reveal("÷", "ç\u0010\nÊG");
        }

        #endregion

        #region Document cleanup

        static bool HasSpacingMarker(HtmlAgilityPack.HtmlDocument document)
        {
            // Returns false when no node is selected.
            HtmlNode node = document.DocumentNode.SelectSingleNode(Reveal("", "³¡\u0019îÜ=EÍ_"));
            return node is not null && node.InnerHtml.Contains(Reveal("\0./%9\u007F\u0008\u000C\u0019\u001E¿«ÀåñÂå×\u0098á«\u00A0¸©\u0081\u0085\u0086Ä#_`dy\no]Z5*+;(AT", ""));
        }

        /// <summary>
        /// Prepends a break to the matching child elements; returns true if any changed.
        /// </summary>
        static bool PrependBreaks(HtmlAgilityPack.HtmlDocument document)
        {
            bool dirty = false;

            // The containers are elements with a given name and attribute value. Inside each one,
            // matching descendant elements get a break prepended to their content.
            IEnumerable<HtmlNode> containers = document.DocumentNode.Descendants()
                .Where(node => node.NodeType == HtmlNodeType.Element)
                .Where(node => node.Name == Reveal("\u0099\u009F", "s\u0099áýÁñß\u000BÐ")
                    && node.GetAttributeValue(Reveal(" &0+,", "+SüÇ\u008Dª3Wø7*;:µ=\u000F\u0093"), "") == Reveal("", "yÞ\u000FúÇæ¿NW\u000BÚ"));

            foreach (HtmlNode container in containers)
            {
                IEnumerable<HtmlNode> tags = container.Descendants()
                    .Where(node => node.NodeType == HtmlNodeType.Element)
                    .Where(node => node.Name == Reveal("A]", "£kKÒ\u009D\u0001"));

                foreach (HtmlNode node in tags)
                {
                    // The StartsWith guard stops an element that sits inside two containers from
                    // being prefixed twice.
                    if (!node.InnerHtml.StartsWith(BlockBreak) && !node.InnerHtml.StartsWith(BreakNoClose))
                    {
                        bool hadCursor = node.GetAttributeValue(Reveal("", "©8c\u0094\u000FzÛ£"), "") == Reveal("ÄÅË\u00A0", "·\u0015ß\u0004yò");

                        bool found = node.ChildNodes.Any(currentNode => currentNode.HasClass(Reveal("ÄÈÀÐ", "i`¹\u001D1¯\u0002x")));
                        // The block form is chosen when the element has a certain attribute value
                        // or a child with a certain class. Otherwise the no-close form is used.
                        node.InnerHtml = (hadCursor | found ? BlockBreak : BreakNoClose) + node.InnerHtml;

                        dirty = true;
                    }
                }
            }

            return dirty;
        }

        /// <summary>
        /// Removes the selected nodes; returns true if any were found.
        /// </summary>
        static bool RemoveSelectedNodes(HtmlAgilityPack.HtmlDocument document)
        {
            // HtmlAgilityPack's SelectNodes returns null when nothing matches, so an empty result
            // and no result both return false here.
            var nodes = document.DocumentNode.SelectNodes(Reveal("", ""));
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

        static bool RemoveMarkedElements(HtmlAgilityPack.HtmlDocument document)
        {
            // The matches are collected into a list first, so removing nodes does not disturb the
            // enumeration. ToList never yields null, so this method returns true even when nothing
            // is removed.
            List<HtmlNode> tags = document.DocumentNode.Descendants()
                .Where(node => node.NodeType == HtmlNodeType.Element && node.Name == Reveal(")\u0011\t\u0001", "ó?\u0089\u009DàiÛª8¯\"'F"))
                .ToList();

            if (tags is not null)
            {
                foreach (HtmlNode tag in tags)
                {
                    if (tag.GetAttributeValue(Reveal("¡¥±¤\u00AD", "y\u0092ìÉSÞ6±"), "") == Reveal("üï²ÃÉÝÏ±¬³£·\u008A\u0082", "aR¨5\u000EÓD\u0081"))
                    {
                        tag.ParentNode.RemoveChild(tag);
                    }
                }

                return true;
            }

            return false;
        }

        static bool RemoveMarkerAttributes(HtmlAgilityPack.HtmlDocument document)
        {
            bool result = false;

            IEnumerable<HtmlNode> tags = document.DocumentNode.Descendants()
                .Where(node => node.NodeType == HtmlNodeType.Element)
                .Where(node => node.Name == Reveal("!", "@ç\u008E\u009A²\u000B")
                    && node.GetAttributeValue(Reveal("", "\u0006ÙD¯PA\r"), (string)null) != null);

            // Only attributes are removed, so the tree stays unchanged while the lazy query is
            // enumerated. The result is true if any element matched.
            foreach (HtmlNode node in tags)
            {
                node.Attributes.Remove(Reveal("", "RaYÇ\u00AD\u0081ú"));
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns the inner html of the selected node, or null.
        /// </summary>
        static string ExtractSelectedHtml(HtmlAgilityPack.HtmlDocument document)
        {
            HtmlNode node = document.DocumentNode.SelectSingleNode(Reveal("G@\u0014\u0012àò", "q¹Xä«i©"));
            return node is not null ? node.InnerHtml : null;
        }

        #endregion

        #region Pattern replacements

        static string NormalizeLeadingMarker(string line)
        {
            if (RegexHelper.IsMatch(RegexLeadingMarker, line))
            {
                // Every match on the line is replaced with one fixed string.
                return RegexLeadingMarker.Replace(line, Reveal("5", "\u0082BSüu]ZR"));
            }
            return line;
        }

        static string WrapMatchedText(string html)
        {
            // The first and last characters of each match are dropped, and the rest is wrapped
            // between two fixed strings.
            return RegexWrap.Replace(html, match =>
                Reveal("2wV\u0012", "\u00990>\u000CÜ©") + match.Value.Substring(1, match.Value.Length - 2) + Reveal("\u0013[7q", "@\u0087\u0019T·}kÏ"));
        }

        static string ReplaceMarkerRuns(string html)
        {
            // A run exactly InnerMarker.Length + 2 characters long becomes one fixed string; every
            // other run is deleted.
            return RegexMarkerRuns.Replace(html, match =>
                match.Value.Length - InnerMarker.Length != 2 ? "" : Reveal("J", ""));
        }

        static string EscapeGroupContent(string html)
        {
            return RegexGroupContent.Replace(html, match =>
            {
                string content = match.Groups[2].Value;
                content = content.Replace(Reveal("C", "T\u0099É¶yu´ÊÈ\u0087b¥"), FirstPlaceholder);
                content = content.Replace(Reveal("Å", ""), SecondPlaceholder);
                // Rebuilds the match from group 1 and the escaped group 2, with fixed text between
                // and around them.
                return string.Concat(Reveal("É", "\u001E¨+\u00A0»ÔÌf"), match.Groups[1].Value, Reveal("=O", ""), content, Reveal("Ï", "\u0096'<ìÉ,PÔAù\t§a"));
            });
        }

        static string ReplaceFixedMatches(string html)
        {
            // Every match becomes the same fixed string.
            return RegexFixedMatches.Replace(html, match => Reveal("Ð\"#0=\u0014", "LïòË=îæßkØ"));
        }

        static string JoinOpeningMatches(string html)
        {
            // An unmatched or empty group 2 has Length 0, which selects the branch that joins
            // groups 4 and 6. Otherwise groups 1 and 3 are joined with the fixed joiner.
            return RegexOpening.Replace(html, match =>
                match.Groups[2].Length <= 0
                    ? match.Groups[4].Value + Reveal("\np", "Áõ®ïÃäÍ\u0086ì") + match.Groups[6].Value
                    : match.Groups[1].Value + Reveal("\u008Dõ", "Ý\\ÕÁ\\ì") + match.Groups[3].Value);
        }

        static string JoinClosingMatches(string html)
        {
            // Same branching as the opening join, with a different joiner string.
            return RegexClosing.Replace(html, match =>
                match.Groups[2].Length <= 0
                    ? match.Groups[4].Value + Reveal("ÞÖ", "áN.$") + match.Groups[6].Value
                    : match.Groups[1].Value + Reveal("\u009C\u0098", "gÜö\u0085t1") + match.Groups[3].Value);
        }

        static string RebuildMatches(string html)
        {
            // Groups 1, 3 and 4 are kept inside fixed delimiters, and group 2 is discarded.
            return RegexRebuild.Replace(html, match =>
                Reveal("N", "Ó1ø\u0017\u000CÛ") + match.Groups[1].Value + Reveal("\"", "") + match.Groups[3].Value
                + Reveal("\u000Fq", "\u0090\u001B\u0082$ËDD0×G") + match.Groups[4].Value + Reveal("`", ""));
        }

        static string RemoveTrailingMatches(string html)
        {
            return RegexTrailing.Replace(html, "");
        }

        /// <summary>
        /// Replaces each occurrence of the token, putting the replacement at the
        /// start of its own line and separating it from what follows by a space.
        /// </summary>
        static string ReplaceOnOwnLine(string text, string token, string replacement)
        {
            StringBuilder result = new StringBuilder();
            int position = 0;
            while (position < text.Length)
            {
                // Traced with token T and replacement R, the input "xTy" becomes "x\nR y". A
                // newline is added because 'x' precedes the token, and a space is added because
                // 'y' follows it. A token at the very end gets no trailing space.
                int found = text.IndexOf(token, position);
                if (found == -1)
                {
                    result.Append(text.Substring(position));
                    break;
                }
                result.Append(text.Substring(position, found - position));
                if (found != 0 && text[found - 1] != '\n')
                {
                    result.Append('\n');
                }
                result.Append(replacement);
                position = found + token.Length;
                if (position < text.Length && text[position] != ' ')
                {
                    result.Append(' ');
                }
            }
            return result.ToString();
        }

        static string FormatMatchedPairs(string html)
        {
            // Groups 2 and 6 are emitted inside fixed markup, and group 6 appears twice.
            return RegexPairs.Replace(html, match =>
            {
                string first = match.Groups[2].Value;
                string second = match.Groups[6].Value;
                return Reveal("9H+", "") + first + Reveal("", "iÁËN") + second
                    + Reveal("À\u009B\u009C}~viEMIWH(?|3\u0010\0G(Tëþåèì\u009C\u0082\u009BÂ\u00AD¼¤¢ð\u0087\u0089Ü", ",\u0088ü>Á_¸m\u0097")
                    + second + Reveal("4", "÷¶{òþ:pÃàÝ½");
            });
        }

        static string ApplyReplacementPattern(string html)
        {
            return RegexReplacement.Replace(html, Reveal("u2%`", "W\u008Bç~<\u0011ØÆ%2"));
        }

        static string ReplaceMatchesWithText(string html)
        {
            // Every match becomes the same fixed string.
            return RegexTextMatches.Replace(html, match => Reveal("(yP\u0017:", "P°d®BÛLÄì\u0007n\u001A\u0011"));
        }

        /// <summary>
        /// Appends one indent unit per 30 pixels of the matched margin.
        /// </summary>
        static string AddMarginIndent(string html)
        {
            return RegexMargin.Replace(html, match =>
            {
                StringBuilder indent = new StringBuilder();
                int pixels;
                if (int.TryParse(match.Groups[1].Value, out pixels))
                {
                    // One unit is added per whole 30 pixels using integer division. For example,
                    // 95 gives 3 units and 29 gives none. A value that does not parse adds
                    // nothing.
                    for (int count = pixels / 30, index = 0; index < count; index++)
                    {
                        indent.Append(Reveal("MZ", ""));
                    }
                }

                // Matches starting with this token are returned unchanged, and the indent computed
                // for them is discarded.
                if (match.Value.StartsWith(Reveal("ù\u00A0ºú", ""), StringComparison.OrdinalIgnoreCase))
                {
                    return match.Value;
                }

                return match.Value + indent.ToString();
            });
        }

        #endregion

        #region Checks

        /// <summary>
        /// True when the text is not empty and holds only spaces.
        /// </summary>
        public static bool IsWhitespace(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            for (int index = 0; index < text.Length; index++)
            {
                // Only the space character counts. A tab makes the result false, as do null and
                // empty input.
                if (text[index] != ' ')
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True when the top-level nodes are only of the two allowed kinds
        /// and exactly one of them is of the second kind.
        /// </summary>
        public static bool IsClean(string html)
        {
            HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
            document.LoadHtml(html);
            HtmlNodeCollection nodes = document.DocumentNode.ChildNodes;

            int dependableLineBreaks = 0;

            foreach (HtmlNode node in nodes)
            {
                // Node names are compared in lowercase. Any top-level node outside the two allowed
                // names returns false at once.
                string name = node.Name.ToLower();
                if (name == Reveal("ßÜ´¦", "í&\u008F\u000FeX"))
                {
                    continue;
                }

                if (name == Reveal("\u00A0½°", "\u000FÆ\u0084oHÀ¡>[ÑÎ"))
                {
                    dependableLineBreaks++;
                    continue;
                }

                return false;
            }

            // True only when exactly one node of the second kind was seen. An empty document
            // therefore returns false.
            return dependableLineBreaks == 1;
        }

        #endregion
    }
}
