/*
 * Converts an HTML string to Markdown in three stages. First, HtmlAgilityPack edits the parsed
 * document: it adds marker prefixes to selected child elements, removes some nodes and strips an
 * attribute. Next, regular-expression and string replacements rewrite the resulting HTML, and
 * ReverseMarkdown converts it with several tag-specific converters registered. Finally, the
 * Markdown passes through more regex rewrites, a merge of lines that run from an opening to a
 * closing marker, and ProcessLine, which rebuilds each line's indentation, prefixes, headings and
 * table rows. Decode produces most literal strings and every regex pattern at run time. Table
 * cells that look like HTML re-enter ToMarkdown recursively.
 */
namespace Ixlerio.Converters
{
    /// <summary>
    /// Converts HTML strings to Markdown.
    /// </summary>
    public static class HtmlToMarkdown {

        /// <summary>
        /// Used only when preserveBreaks is set. ToMarkdown puts it in place of a break sequence
        /// before ReverseMarkdown runs, then removes or replaces it in the Markdown afterwards, so
        /// the break survives conversion.
        /// </summary>
        private static readonly string BreakPlaceholder = Decode("", "");

        /// <summary>
        /// ConvertTaskLists prepends this marker to items judged checked. ProcessLine looks for it
        /// after a line's leading list units, strips it and writes its own two-character prefix
        /// instead. Changing it means both places must still agree.
        /// </summary>
        private static readonly string CheckedTaskMarker = Decode("÷þä\u008F»¿\u0082\u0083\u008D\u0099\u0085FdvyJMK{\\6 7+A'.", "\u0006¿þòb\\Å");

        /// <summary>
        /// The unchecked counterpart of CheckedTaskMarker. It is inserted and recognised in the
        /// same two places, and ConvertTaskLists skips any item whose inner HTML already starts
        /// with either marker.
        /// </summary>
        private static readonly string UncheckedTaskMarker = Decode("&-U8êìóüüÊÔæÔ¢\u00A0ªµ¶\u0081\u008F¿\u0098scjd<dk", "eèDÓ\"Bï@¦\u0001ø\\");

        /// <summary>
        /// One of the two tokens that EnsureLineBreakBefore replaces near the end of ToMarkdown, so
        /// that each replacement starts its own line and is followed by a space.
        /// </summary>
        internal static readonly string LineStartTokenA = Decode("", "þêüè6¡\u0017÷ýb");

        internal static readonly string LineStartTokenB = Decode("", "©\u001F°Ü÷â");

        /// <summary>
        /// Inserted next to several replacements before conversion. CollapseSeparatorRuns subtracts
        /// its length from each match length to decide whether a run survives as one character or
        /// is removed.
        /// </summary>
        private static readonly string Separator = Decode("", "");

        /// <summary>
        /// EscapeLinkTargets swaps one character in link targets for this token. ToMarkdown swaps
        /// the token back only after RewriteDelimitedText has run, so that rewrite never sees the
        /// original character inside a link target.
        /// </summary>
        public static readonly string EscapeTokenA = Decode("ÏÖ¼ðÊÕý¡´¦ô\u009C£", "ý¢\u0091]ýyÐW");

        /// <summary>
        /// Works like EscapeTokenA, but it is restored only after RewriteAlternateDelimitedText has
        /// run.
        /// </summary>
        public static readonly string EscapeTokenB = Decode("", ".q¥ù*Xc");

        private static readonly string IgnoredMarkupPattern = Decode("", "Y\u001F´1_<qÆõ~\u0018®Í");

        /// <summary>
        /// Static initializers run in declaration order, so each pattern string must be declared
        /// above the Regex built from it; otherwise the constructor would receive null. Every Regex
        /// field here is compiled once and shared by all calls.
        /// </summary>
        private static readonly global::System.Text.RegularExpressions.Regex IgnoredMarkupRegex = new global::System.Text.RegularExpressions.Regex(IgnoredMarkupPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Multiline | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string SpacingPattern = Decode("\u0017\u000C#t9FS&ïÓ¢Ê¶ù\u008B", "\u0019w6\u0082\u00A0¡");

        private static readonly global::System.Text.RegularExpressions.Regex SpacingRegex = new global::System.Text.RegularExpressions.Regex(SpacingPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Multiline | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string ConditionalPattern = Decode("¬¢r-I1\u001EKB\te\u00198s\u0007J", "ú\u0094\u001BM?þ§PÛ¾yð7J#");

        /// <summary>
        /// Unlike most patterns here, this one has no Multiline option, so ^ and $ in it match only
        /// at the ends of the whole line passed to ReplaceWhenMatched.
        /// </summary>
        private static readonly global::System.Text.RegularExpressions.Regex ConditionalRegex = new global::System.Text.RegularExpressions.Regex(ConditionalPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string WrapPattern = Decode("", "");

        private static readonly global::System.Text.RegularExpressions.Regex WrapRegex = new global::System.Text.RegularExpressions.Regex(WrapPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string SeparatorRunPattern = Decode("à\u0093¸â¸«®¹ MwboEeWN,. 0\u0011\u0002\u0018\u001A\u001D\r§ÑÔÇâõÞ\u0088\u0097", "gêê\u008B\u0082");

        private static readonly global::System.Text.RegularExpressions.Regex SeparatorRunRegex = new global::System.Text.RegularExpressions.Regex(SeparatorRunPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string LinkPattern = Decode("", "wø\u0080óKxÓàªð3");

        /// <summary>
        /// This is the only field pattern built without IgnoreCase, so its matches are
        /// case-sensitive. EscapeLinkTargets reads its groups 1 and 2.
        /// </summary>
        private static readonly global::System.Text.RegularExpressions.Regex LinkRegex = new global::System.Text.RegularExpressions.Regex(LinkPattern, global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string FixedPattern = Decode("~\u000Fr\t^1\u0016oq`N@\u000FH®ôìÈå\u0096\u0080Î\u0093é\u0094ó´¯¸ÕÛÆ%", "");

        /// <summary>
        /// Every match is replaced with the same constant by ReplaceFixedPattern.
        /// </summary>
        private static readonly global::System.Text.RegularExpressions.Regex FixedRegex = new global::System.Text.RegularExpressions.Regex(FixedPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Multiline | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string DelimiterPattern = Decode("C)%×ÚòËµ\u008B\u0087\u0098\u0090ã±ä¨ó¾\u009EÙßÓ/%OGutL\u0013\u0017", "ìOPÞbÚD5");

        /// <summary>
        /// RewriteDelimitedText picks its output from groups 1 to 6 depending on whether group 2 is
        /// empty, so the group numbering is part of this pattern's contract.
        /// </summary>
        private static readonly global::System.Text.RegularExpressions.Regex DelimiterRegex = new global::System.Text.RegularExpressions.Regex(DelimiterPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string AlternateDelimiterPattern = Decode("]'ßÝÌäÁ\u008F\u0085ë\u0092ê\u0095§þ¢Í°\u0084Ó*V9?Ey{nFea", "¡Ã½Raë_ºñ");

        private static readonly global::System.Text.RegularExpressions.Regex AlternateDelimiterRegex = new global::System.Text.RegularExpressions.Regex(AlternateDelimiterPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string GroupedPattern = Decode("", "");

        /// <summary>
        /// RebuildGroupedMatches keeps groups 1, 3 and 4 of each match and drops group 2.
        /// </summary>
        private static readonly global::System.Text.RegularExpressions.Regex GroupedRegex = new global::System.Text.RegularExpressions.Regex(GroupedPattern, global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string LeftoverPattern = Decode("", "Úü\u0099Ø>\u009D\u0010âw¢pÕÆ%");

        private static readonly global::System.Text.RegularExpressions.Regex LeftoverRegex = new global::System.Text.RegularExpressions.Regex(LeftoverPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string EmbedPattern = Decode("g\r\u0003E6\u000E'©ÛÕ½Çýößãâìä\u0089\u0087ÊÁ\u0098\u0083\u008Av7H4~\u0006L_J1< `=G3YT¬òýìÔÒò\u009BÞ¦\u0096þ¤¨\u0091\u009A¨ÕzedljDH\u001AX-$\u000Cxv\u0012\r\u0007\u0019éÔ°à\u00A0ØÎßÛ¥£\u0092úõÊÂ\u00AD«*.R<", "è\u008Cïé");

        /// <summary>
        /// RewriteEmbeds reads only groups 2 and 6 of each match, and writes group 6 into its
        /// output twice.
        /// </summary>
        private static readonly global::System.Text.RegularExpressions.Regex EmbedRegex = new global::System.Text.RegularExpressions.Regex(EmbedPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string TagPattern = Decode("\\GàûÌä´þ\u008Cï\u0095\u009C÷ñÿ", "{½Wã\u0008\r¸$Lr");

        private static readonly global::System.Text.RegularExpressions.Regex TagRegex = new global::System.Text.RegularExpressions.Regex(TagPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string TokenTagPattern = Decode("", "\r\u0083:\u008Am");

        private static readonly global::System.Text.RegularExpressions.Regex TokenTagRegex = new global::System.Text.RegularExpressions.Regex(TokenTagPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        private static readonly string MarginPattern = Decode("\u000Eb\u001E{p\t2>@L$]ÝÓ¨¥þÇì\u0095ãï¼²¾\u0085\u0081\u0081\u0091Ðiiun\u001B\u0008\u0010\u001Ea `{)\u0018\\Q.\"¿´ÍöÃ\u0084ð\u009E\u0099ü", "¢rÀ\\\u008D±");

        /// <summary>
        /// ConvertMarginsToIndentation parses group 1 as a whole number of margin units.
        /// </summary>
        private static readonly global::System.Text.RegularExpressions.Regex MarginRegex = new global::System.Text.RegularExpressions.Regex(MarginPattern, global::System.Text.RegularExpressions.RegexOptions.IgnoreCase | global::System.Text.RegularExpressions.RegexOptions.Compiled);

        /// <summary>
        /// HTML에서 마크다운으로 변환하는 주 메서드
        /// </summary>
        public static string ToMarkdown(string html, bool preserveBreaks, bool convertIndentation, bool converterOption) {
            // Everything from the first NUL character onward is discarded before parsing. For
            // example, "ab\0cd" becomes "ab".
            if ((html.IndexOf('\0') != -1)) {
                html = html.Remove(html.IndexOf('\0'));
            }
            global::HtmlAgilityPack.HtmlDocument doc = new global::HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(html);
            // Checked on the untouched document, before any edits. The result is used only at the
            // very end, together with ConverterSettings.CleanGeneratorArtifacts.
            bool hasSignature = HasGeneratorSignature(doc);
            bool modified = ConvertTaskLists(doc);
            // The compound |= does not short-circuit, so every DOM pass runs even after an earlier
            // one has reported a change.
            modified |= RemoveEmptyElements(doc);
            modified |= RemoveMatchingNodes(doc);
            modified |= StripElementAttribute(doc);
            // The body is read from the already-edited document, so the DOM edits carry over. A
            // full reserialization happens only when there is no body and something changed;
            // otherwise the original string is kept as it is.
            string bodyHtml = GetBodyHtml(doc);
            if ((bodyHtml != null)) {
                html = bodyHtml;
            }
            else if (modified) {
                html = DocumentToHtml(doc);
            }
            html = RemoveIgnoredMarkup(html);
            html = WrapMatchedContent(html);
            // The break sequence is swapped for BreakPlaceholder here and a second sequence is
            // rewritten, both before tag replacement. This lets them pass through ReverseMarkdown
            // and be restored after conversion.
            if (preserveBreaks) {
                html = html.Replace(Decode("\u000BN{j=8\u0012\u0018TJRôµ\u0098", "ÍÁv1ã*\u0015\u0090ê"), BreakPlaceholder);
                html = html.Replace(Decode("", "d³ÌGnþ\u0011z\u009Eµ¿"), Decode("'@[\u000E=", ">Dk-¤L)j\u0001\u0017^Ñ"));
            }
            html = ReplaceTags(html);
            html = ReplaceTokenTags(html);
            // Margin conversion runs only in indentation mode, and the same flag later picks the
            // converter registered for one tag.
            if (convertIndentation) {
                html = ConvertMarginsToIndentation(html);
            }
            html = html.Replace(Decode("ò·®ÝàÍ\u008Dl9", "s»x'O\u0019\u0091"), Decode("\u0003,br\u001B", "S¬T´þ±ü\u0081XÙHÐ\u000FpY"));
            html = html.Replace(Decode("u2%`oP\u001C\u0016¿", ""), Decode("ÐÝ\u0087\u0083È", "ÅüÉN*\u001B"));
            // These replacements bracket their results with Separator. CollapseSeparatorRuns later
            // trims or removes the runs of separators they leave behind.
            html = html.Replace(Decode("í÷ª\u008AÓþ", "µÕiÜtV#¿\u0090"), Decode(".6UK\u0010", "ÆR¯IG\u0096c\u00AD®\u0099") + Separator + Decode("\u0006", "A\u001AmCþÝµ\u000B"));
            html = html.Replace(Decode("is\u000C\u0006Or", "\u000E\u000Eý;P`P\u00A0¨]"), Decode("A«äþ§", "!ñ\u008EÛ¦Ö5") + Separator + Decode("º", "Çjñ\u008Cà"));
            html = html.Replace(Decode("", ">.ótß¨"), Separator + Decode("\u0092ÁÝ¡¦´æ", "¯i«ézÚ_"));
            html = html.Replace(Decode("|h:4>\u000F\u000FO", ""), Decode("", "C+¬±'\u0085\u0015") + Separator);
            html = html.Replace(Decode("", "òk\u008E§Ú7\u0097³ý[$¸"), Decode("\u008B\u0082)&PkAN@{S7/\"\u001A>\u0015\u0008YVü", "\u0086PHÖ¾\u0015j"));
            // Comments are stripped by hand before conversion, in addition to the RemoveComments
            // option set on the ReverseMarkdown configuration below.
            html = RemoveHtmlComments(html);
            global::ReverseMarkdown.Config config = new global::ReverseMarkdown.Config();
            // With Bypass, ReverseMarkdown drops a tag that has no converter but still converts
            // that tag's inner content.
            config.UnknownTags = global::ReverseMarkdown.Config.UnknownTagsOption.Bypass;
            config.GithubFlavored = true;
            config.RemoveComments = true;
            config.SmartHrefHandling = true;
            global::ReverseMarkdown.Converter converter = new global::ReverseMarkdown.Converter(config);
            converter.Register(Decode("äúë×Ý", ">´\u0016\u0084."), new CustomConverterA(converter));
            converter.Register(Decode("t{w", "@l\u0091È\tßo"), new CustomConverterB(converter));
            converter.Register(Decode("P_A", ""), new CustomConverterC(converter));
            converter.Register(Decode("\t", "Á\u0015\u007F&wë"), new CustomConverterD(converter));
            // Only one of the two converters is registered for this tag name. Both receive
            // converterOption, so the two flags together decide how the tag is rendered.
            if (convertIndentation) {
                converter.Register(Decode("7;37", "ú%¸k\u008FÄÍÁÉy×"), new IndentedTagConverter(converter, converterOption));
            }
            else {
                converter.Register(Decode("¢¨¾\u0088", "\u0007ëÓ\u000BÍé¤v"), new FlatTagConverter(converter, converterOption));
            }
            converter.Register(Decode("\u0097kj", ";\"\u009F\u0002é¿£¤"), new CustomConverterE(converter));
            converter.Register(Decode("", "è§6\u0016¨ÄÏO"), new CustomConverterF(converter));
            // NestedContentConverter gets its own separate Converter built from the same config,
            // so none of the custom registrations above apply to content it converts.
            converter.Register(Decode("%.\u0006", ""), new NestedContentConverter(new global::ReverseMarkdown.Converter(config)));
            string markdown = converter.Convert(html);
            // Placeholders preceded by a particular sequence are deleted together with that
            // sequence. Any remaining placeholders are then replaced, so the order of these two
            // calls matters.
            if (preserveBreaks) {
                markdown = markdown.Replace(Decode("^\u000B\u0002I", "") + BreakPlaceholder, "");
                markdown = markdown.Replace(BreakPlaceholder, Decode("â", "î>û¿/W\u001C"));
            }
            markdown = markdown.Replace(Decode("\u009D\u0094ÜÕBuo|rmEE]L\u0004,'>OD\u000E", "*#á´\u000Bì\u009A"), Decode("", "S}\u000Bâ1Ùz®T"));
            markdown = markdown.Replace(Decode("\u0004phf\u001C`", ""), Decode("7Fy\u0003", "Eý ²\u0092N\u0011¨ñõ¶ÄG"));
            // Entities are decoded only after conversion, so any entity-encoded markup reaches
            // this point as plain text instead of being read as tags.
            markdown = global::System.Net.WebUtility.HtmlDecode(markdown);
            markdown = markdown.Replace(Decode("¨¤", ""), Decode("à", "Ä,Ûò;\u0087úØ"));
            markdown = markdown.Replace(Decode("\u0012,", "\u008Fòb:"), Decode("\u0012", "v\u0013é¤VÎ\u0096"));
            markdown = ReplaceFixedPattern(markdown);
            // The following steps form a fixed chain. Link targets are shielded with EscapeTokenA
            // and EscapeTokenB first, each delimiter rewrite runs, and then its token is restored.
            // Reordering these lines would expose link targets to the rewrites.
            markdown = EscapeLinkTargets(markdown);
            markdown = RewriteDelimitedText(markdown);
            markdown = markdown.Replace(EscapeTokenA, Decode("8", "\u0005UwCäQsNÐ"));
            markdown = RewriteAlternateDelimitedText(markdown);
            markdown = markdown.Replace(EscapeTokenB, Decode("æ", "0â/w=@i\u0093\u0001ÖVQ"));
            markdown = CollapseSeparatorRuns(markdown);
            markdown = RebuildGroupedMatches(markdown);
            markdown = RewriteEmbeds(markdown);
            markdown = RemoveLeftoverMarkup(markdown);
            markdown = BalanceDelimiters(markdown);
            // Splitting on '\n' alone leaves any '\r' at the end of each line.
            global::System.Collections.Generic.List<string> lines = global::System.Linq.Enumerable.ToList(markdown.Split(new char[] {
                        '\n'}));
            for ( int lineIndex = 0; (lineIndex < lines.Count); lineIndex = (lineIndex + 1)) {
                string line = lines[lineIndex];
                // A line that has the opening marker but not the closing one looks ahead for the
                // first later line that ends with the closing marker. The search stops early at a
                // line starting with the stop marker. If no closing line is found, nothing is
                // merged.
                if ((line.StartsWith(Decode("\u0092", ")\u00A0u¯\u0006>")) && !line.EndsWith(Decode("a", "Q\u0006\u00905äUA®ý;\u0084¶þ")))) {
                    for ( int nextIndex = (lineIndex + 1); (nextIndex < lines.Count); nextIndex = (nextIndex + 1)) {
                        string nextLine = lines[nextIndex];
                        if (nextLine.StartsWith(Decode("¡", "\\2´\u009AA\u00A0\u0093"))) {
                            break;
                        }
                        if (nextLine.EndsWith(Decode("4", "Èét!G"))) {
                            global::System.Text.StringBuilder merged = new global::System.Text.StringBuilder();
                            merged.Append(line);
                            for ( int mergeIndex = (lineIndex + 1); (mergeIndex <= nextIndex); mergeIndex = (mergeIndex + 1)) {
                                merged.Append(lines[mergeIndex]);
                            }
                            lines[lineIndex] = merged.ToString();
                            lines.RemoveRange((lineIndex + 1), (nextIndex - lineIndex));
                            break;
                        }
                    }
                }
            }
            global::System.Text.StringBuilder output = new global::System.Text.StringBuilder();
            for ( int index = 0; (index < lines.Count); index = (index + 1)) {
                string current = lines[index];
                // Only an empty first line is dropped. Every other line, including empty ones, is
                // processed and gets a terminator. The neighbours passed in are the merged but
                // still unprocessed lines.
                if (((index != 0) 
                            || (current.Length != 0))) {
                    string previous = ((index > 0) ? lines[(index - 1)] : "");
                    string next = ((index < (lines.Count - 1)) ? lines[(index + 1)] : "");
                    current = ProcessLine(current, previous, next, preserveBreaks, convertIndentation, converterOption);
                    output.Append(current);
                    output.Append(Decode("Ä", "HGdÚ9ìùç"));
                }
            }
            int trailingNewLines = 0;
            // Counts trailing '\n' characters but never index 0. For example, "ab\n\n" loses two
            // characters, while a lone "\n" is kept.
            for ( int position = (output.Length - 1); (position > 0); position = (position - 1)) {
                if ((output[position] != '\n')) {
                    break;
                }
                trailingNewLines = (trailingNewLines + 1);
            }
            if ((trailingNewLines > 0)) {
                output.Remove((output.Length - trailingNewLines), trailingNewLines);
            }
            string result = output.ToString();
            // These run after the trailing-newline trim, so a token near the end can still add a
            // newline before itself.
            result = EnsureLineBreakBefore(result, LineStartTokenA, Decode("Q", "èôý\u009E»(@"));
            result = EnsureLineBreakBefore(result, LineStartTokenB, Decode("d", "G\u00921>ÁËã"));
            result = TrimMatchedSpacing(result);
            result = result.Replace(Decode("E\\WIF_s", ""), Decode("", "®ÀÒa¾\u009EµI1B"));
            // Applied only when the input carried the generator signature and the global setting
            // is on.
            if ((hasSignature && ConverterSettings.CleanGeneratorArtifacts)) {
                result = result.Replace(Decode("\u007Fv", "øLTÛ±X92\u0012d"), Decode("~", ""));
            }
            return result;
        }

        private static string RemoveIgnoredMarkup(string html) {
            return IgnoredMarkupRegex.Replace(html, "");
        }

        /// <summary>
        /// Converts an HtmlAgilityPack.HtmlDocument to an HTML string.
        /// </summary>
        /// <param name="doc">The HtmlAgilityPack.HtmlDocument to convert.</param>
        /// <returns>An HTML string representing the content of the HtmlAgilityPack.HtmlDocument.</returns>
        public static string DocumentToHtml(global::HtmlAgilityPack.HtmlDocument doc) {
            using (global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream()) {
                doc.Save(stream, global::System.Text.Encoding.UTF8);
                stream.Seek(0, global::System.IO.SeekOrigin.Begin);
                using (global::System.IO.StreamReader reader = new global::System.IO.StreamReader(stream, global::System.Text.Encoding.UTF8)) {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Each character is XORed with (seed + index * 7) % 255, where seed is the sum of key's
        /// first four characters cast to char. At index 2, for instance, the mask is (seed + 14) %
        /// 255. The mask is always 0 to 254, so only the low eight bits of each character change,
        /// and the output has the same length as the input. Running Decode twice with the same key
        /// returns the original string.
        /// </summary>
        private static string Decode(string encoded, string key) {
            char seed = ((char)((key[0] + key[1] + key[2] + key[3])));
            char[] chars = encoded.ToCharArray();
            for ( int index = 0; (index < chars.Length); index = (index + 1)) {
                chars[index] = ((char)((chars[index] ^ ((seed + (index * 7)) % 255))));
            }
            return new string(chars);
        }

        private static string BalanceDelimiters(string text) {
            string[] lines = text.Split('\n');
            for ( int index = 0; (index < lines.Length); index = (index + 1)) {
                string line = lines[index];
                // The pattern is counted once on the line as it stands. When the count is odd, one
                // leading character and one trailing character may each be removed, and both can
                // happen on the same line.
                if (((global::System.Text.RegularExpressions.Regex.Matches(line, Decode("æ", "ÆûóÏ=îÉ¿}\u0006\r")).Count % 2) != 0)) {
                    // Exactly one character is removed, and only when the line starts with the
                    // single-character marker but not with the two-character sequence.
                    if ((line.StartsWith(Decode("\u000B", "¼û|6µM1X\u0011\u0098d")) && !line.StartsWith(Decode("\u001Cã", "¥\u009BöDÑ~7¿ió÷ºó")))) {
                        line = line.Substring(1);
                    }
                    if ((line.EndsWith(Decode("\u0086", "\u00AD±Î¸é\u0099\u009C?(")) && !line.EndsWith(Decode("\u008A\u0091", "\u0002\u0091\u00A0¶»D")))) {
                        line = line.Substring(0, (line.Length - 1));
                    }
                }
                lines[index] = line;
            }
            // The lines are joined with a decoded one-character separator.
            return string.Join(Decode("½", "@I\u0013\u001B××\u008EHÄh){v"), lines);
        }

        private static string TrimMatchedSpacing(string text) {
            return SpacingRegex.Replace(text, new global::System.Text.RegularExpressions.MatchEvaluator((global::System.Text.RegularExpressions.Match match) => {
                string value = match.Value;
                // Cuts the three characters at positions Length-5 to Length-3 out of each match.
                // For example, "abcdefgh" becomes "abc" + "gh" = "abcgh".
                return (value.Remove((value.Length - 5)) + value.Substring((value.Length - 2)));
            }));
        }

        /// <summary>
        /// Rebuilds one Markdown line. Leading whitespace and recognised line prefixes are
        /// collected into prefix and removed from line. Then heading indentation is moved in front
        /// of the heading marks, and table rows are rebuilt cell by cell. The result is prefix
        /// followed by what remains of line. Table cells call this method or ToMarkdown
        /// recursively.
        /// </summary>
        private static string ProcessLine(string line, string previousLine, string nextLine, bool preserveBreaks, bool convertIndentation, bool converterOption) {
            global::System.Text.StringBuilder prefix = new global::System.Text.StringBuilder();
            if ((line == Decode("EVW¤¡", ""))) {
                line = Decode("", "");
            }
            // The case-insensitive three-character start is replaced with another prefix, and
            // every occurrence of one character is deleted from the rest of the line.
            if ((line.StartsWith(Decode("DKR", "#ºB\u0004\u001B\u008F4"), global::System.StringComparison.OrdinalIgnoreCase) 
                        && (line.Length > 3))) {
                line = (Decode("", "bA,\u00A0s\tÖÍ\u008D") + line.Substring(3).Replace(Decode("\u009A", "\u0088\u00AD¦\u001E"), ""));
            }
            int columnCount;
            if (!global::Ixlerio.Text.MarkdownSyntax.IsTableRow(line, out columnCount)) {
                line = ReplaceWhenMatched(line);
                // Each four-character occurrence is cut out. One character goes in its place only
                // when the characters on both sides of it are non-boundary characters. For
                // example, "abXXXXcd" becomes "ab" + the character + "cd", while a match at the
                // start of the line leaves nothing.
                for ( int index = line.IndexOf(Decode("Ë\u009Ct3", "§ó\u0097Ä\u000F"), global::System.StringComparison.OrdinalIgnoreCase); (index != -1); index = line.IndexOf(Decode("h9\u0010W", "\u0094UÞ\u008Bß"), global::System.StringComparison.OrdinalIgnoreCase)) {
                    int before = (index - 1);
                    int after = (index + 4);
                    bool atStart = false;
                    bool atEnd = false;
                    if (((before < 0) 
                                || global::WelreLio.Text.CharTests.IsWordBoundary(line[before]))) {
                        atStart = true;
                    }
                    if (((after >= line.Length) 
                                || global::WelreLio.Text.CharTests.IsWordBoundary(line[after]))) {
                        atEnd = true;
                    }
                    bool needsSpace = (!atStart && !atEnd);
                    line = (line.Substring(0, index) 
                                + (needsSpace ? Decode("\u0089", "¼oÌ°¡«5\u0095Ó") : "") 
                                + line.Substring((index + 4)));
                }
                int position = 0;
                int spaces = 0;
                // Every four leading spaces become one tab. Leftover spaces are kept only when
                // there are at least two. For example, 6 spaces give a tab and 2 spaces, 5 spaces
                // give a single tab, and 1 space disappears.
                for ( ; (position < line.Length); position = (position + 1)) {
                    if ((line[position] != ' ')) {
                        break;
                    }
                    spaces = (spaces + 1);
                    if ((spaces == 4)) {
                        prefix.Append('\t');
                        spaces = 0;
                    }
                }
                if ((spaces > 1)) {
                    for ( ; (spaces > 0); spaces = (spaces - 1)) {
                        prefix.Append(' ');
                    }
                }
                line = line.Substring(position);
            }
            if (line.StartsWith(Decode("íç", ""), global::System.StringComparison.OrdinalIgnoreCase)) {
                int depth = 0;
                int offset = 0;
                // Consecutive two-character units starting at offset 2 are counted as depth, and
                // each one adds a character to prefix. The check on the loop condition requires
                // text beyond each unit. For example, units matching at 2 and 4 but not at 6 give
                // depth 2 and offset 6.
                for ( int step = 2; ((offset + step + 2) < line.Length); step = (step + 2)) {
                    if ((line.Substring((offset + step), 2) != Decode("vB", "Ðñ+ms\u0086ç"))) {
                        break;
                    }
                    depth = (depth + 1);
                    prefix.Append(Decode("å", ""));
                }
                offset = (offset + (2 + (depth * 2)));
                string rest = line.Substring(offset);
                // A task marker right after the units is removed and replaced by its own
                // two-character prefix. Without a marker, a plain two-character prefix is used.
                if (rest.StartsWith(CheckedTaskMarker)) {
                    offset = (offset + CheckedTaskMarker.Length);
                    prefix.Append(Decode("ii", "êÀÎÇ\u0093\u0018\u000E\"+\u00AD[²ÒX,"));
                }
                else if (rest.StartsWith(UncheckedTaskMarker)) {
                    offset = (offset + UncheckedTaskMarker.Length);
                    prefix.Append(Decode("\u008A\u008E", "D\nvâm[\u009EÈ¢²ý"));
                }
                else {
                    prefix.Append(Decode("¸¹", ""));
                }
                line = line.Substring(offset);
            }
            if (line.StartsWith(Decode("\u001C#=#:fD", ""), global::System.StringComparison.OrdinalIgnoreCase)) {
                prefix.Append(Decode("[X", "\u0085LªôQ£±ð"));
                // Cuts seven characters, matching the length of the seven-character prefix tested
                // above.
                line = line.Substring(7);
            }
            if (line.StartsWith(Decode(".\u0080", ""), global::System.StringComparison.OrdinalIgnoreCase)) {
                prefix.Append(Decode("\u000E\u000B", "¬ÉlA\u00AD\u001B¤"));
                line = line.Substring(2);
            }
            int headingLevel = global::Ixlerio.Text.MarkdownSyntax.GetHeadingLevel(line);
            if ((headingLevel > 0)) {
                string headingText;
                // The text after the heading marks and one following character is checked for
                // indentation. If there is any, the indentation is moved in front of the marks as
                // repeated two-character units. For example, level 2 with indent 1 gives one unit,
                // "##", a separator and the heading text.
                int indent = global::Ixlerio.Text.MarkdownSyntax.CountLeadingIndent(line.Substring((headingLevel + 1)), out headingText);
                if ((indent > 0)) {
                    global::System.Text.StringBuilder heading = new global::System.Text.StringBuilder();
                    for ( int level = 0; (level < indent); level = (level + 1)) {
                        heading.Append(Decode("\u0097\u0090", ""));
                    }
                    heading.Append(new string('#', headingLevel) + Decode("q", "%\u0090ÌÎ"));
                    heading.Append(headingText);
                    line = heading.ToString();
                }
            }
            if (global::Ixlerio.Text.MarkdownSyntax.IsTableRow(line, out columnCount)) {
                // A table row with no table row immediately above or below it gets an extra
                // prefix.
                if ((!global::Ixlerio.Text.MarkdownSyntax.IsTableRow(nextLine, out columnCount) && !global::Ixlerio.Text.MarkdownSyntax.IsTableRow(previousLine, out columnCount))) {
                    prefix.Append(Decode("-$U", "¡\u008CLÖ×"));
                }
                string[] cells = line.Split(new char[] {
                            '|'}, global::System.StringSplitOptions.None);
                global::System.Text.StringBuilder row = new global::System.Text.StringBuilder();
                // For example, "| a | b |" splits into "", " a ", " b ", "". Index 0 becomes the
                // row opener, the middle cells are trimmed and converted, and the piece after the
                // last pipe is skipped.
                for ( int cellIndex = 0; (cellIndex < (cells.Length - 1)); cellIndex = (cellIndex + 1)) {
                    if ((cellIndex == 0)) {
                        row.Append(Decode("Ï", "\u008E\u0003ì5«!X"));
                    }
                    else {
                        string cell = cells[cellIndex].Trim();
                        if (LooksLikeHtml(cell)) {
                            // A cell that looks like HTML goes back through ToMarkdown with the
                            // same flags, and a one-character sequence in the result is replaced
                            // with LineBreakTag so the cell stays on one row.
                            cell = ToMarkdown(cell, preserveBreaks, convertIndentation, converterOption).Replace(Decode("M", "³6Í\u008F\rz"), global::Ixlerio.Text.MarkdownSyntax.LineBreakTag);
                        }
                        else {
                            string[] parts = cell.Split(new string[] {
                                        Decode("}*=h", "\u0006òôS@~,QÍ[\\\u0098")}, global::System.StringSplitOptions.None);
                            for ( int partIndex = 0; (partIndex < parts.Length); partIndex = (partIndex + 1)) {
                                // Plain cells are split on a four-character sequence, and each
                                // part is processed as a line of its own without neighbours.
                                parts[partIndex] = ProcessLine(parts[partIndex], null, null, preserveBreaks, convertIndentation, converterOption);
                            }
                            cell = string.Join(global::Ixlerio.Text.MarkdownSyntax.LineBreakTag, parts);
                        }
                        cell = TrimCellBreaks(cell);
                        // String.Replace makes one pass, so three tags in a row become two, not
                        // one.
                        cell = cell.Replace((global::Ixlerio.Text.MarkdownSyntax.LineBreakTag + global::Ixlerio.Text.MarkdownSyntax.LineBreakTag), global::Ixlerio.Text.MarkdownSyntax.LineBreakTag);
                        row.Append(cell);
                        row.Append(Decode("í", "Pºõ\u0090\u0006PÈ/A"));
                    }
                }
                line = row.ToString();
            }
            return (prefix.ToString() + line);
        }

        private static string TrimCellBreaks(string cell) {
            // Removes four characters per iteration from each end, as long as the cell starts or
            // ends with either the four-character sequence or LineBreakTag.
            while ((cell.StartsWith(Decode("+|W\u0012", "û\u00800jÀ\u0016\r°<!6\u000C±")) 
                        || cell.StartsWith(global::Ixlerio.Text.MarkdownSyntax.LineBreakTag))) {
                cell = cell.Substring(4);
            }
            while ((cell.EndsWith(Decode("\u0099ÎÁ\u0084", "\u0017@Ä\u0089ð")) 
                        || cell.EndsWith(global::Ixlerio.Text.MarkdownSyntax.LineBreakTag))) {
                cell = cell.Remove((cell.Length - 4));
            }
            return cell;
        }

        private static string RemoveHtmlComments(string html) {
            global::System.Text.StringBuilder builder = new global::System.Text.StringBuilder();
            int start = 0;
            while (true) {
                // The text between the opening sequence and three characters past the closing
                // match is skipped. The close is searched from the opening's start. An opening
                // with no close stops the scan, so the rest is kept as it is.
                int open = html.IndexOf(Decode("A¥¦¿", "i<buÂÑ\u0089ù\u0014\u0018ÙA×\u00AD"), start);
                if ((open == -1)) {
                    break;
                }
                int close = html.IndexOf(Decode("", "X.ÓN\u0093"), open);
                if ((close == -1)) {
                    break;
                }
                builder.Append(html.Substring(start, (open - start)));
                start = (close + 3);
            }
            builder.Append(html.Substring(start));
            return builder.ToString();
        }

        private static bool LooksLikeHtml(string text) {
            // The text is lowercased and a four-character sequence is removed first. It then
            // counts as HTML if it starts and ends with the two delimiter characters, or if it
            // contains any of four substrings.
            text = text.ToLowerInvariant().Replace(Decode("*\u007FV\u0015", "{Õ%\u009Fõ\nc"), "");
            if ((!text.StartsWith(Decode("~", "\u008FW¤¶Å>(ä\u0018")) || !text.EndsWith(Decode("¥", "")))) {
                if ((!text.Contains(Decode("Ò\u0080\u0090:", "ñ¶`åà")) && !text.Contains(Decode("\u0081¨¢ì", "\u00A0¥#T.")) && !text.Contains(Decode("\u0087²÷", "\u0088ª-[K+sã\u00919M")))) {
                    return text.Contains(Decode("t`%-\u0005\u0005L", ""));
                }
            }
            return true;
        }

        /// <summary>
        /// Converts an HTML color value to its hexadecimal representation.
        /// </summary>
        /// <param name="value">The HTML color value to convert.</param>
        /// <param name="defaultColor">The default color value to return if the input is invalid.</param>
        /// <returns>The hexadecimal representation of the HTML color, or the default color.</returns>
        public static string HtmlColorToHex(string value, string defaultColor) {
            // A fresh Regex is built on every call. The three channels are read from named groups.
            global::System.Text.RegularExpressions.Regex colorRegex = new global::System.Text.RegularExpressions.Regex(Decode("ïÃÉîÊÿ\u009Bæ\u0089¯ÜÂÎÄR9U%1\u001AwJ\t\u0013u0}\u0007\u0011V\\+\rº¤¬¦æ\u0096ô\u0086\u0090ý\u0096©èÌÔ\u0093Ü\u00A0w4>ES\u0018\u0006\n\0\u0001t\nhr_0\u000FJ®ºí¾ÂÖ\u0093ï\u0093", ""));
            global::System.Text.RegularExpressions.Match match = colorRegex.Match(value.Trim());
            if (!match.Success) {
                // On no match, the default colour is returned with the same closing character that
                // a successful result carries.
                return (defaultColor + Decode("Ç", "¾|C~E£"));
            }
            // The groups are parsed as decimal, and a non-numeric value makes int.Parse throw.
            // Convert.ToString(n, 16) gives lowercase hex: 255, 0 and 128 give "ff", "00" and
            // "80". PadLeft never truncates, so values above 255 produce three digits.
            int red = int.Parse(match.Groups[Decode("\u008A", "")].Value);
            int green = int.Parse(match.Groups[Decode("(", "%½ÑºFX5b¯¶")].Value);
            int blue = int.Parse(match.Groups[Decode("¸", "ò@Òôd\u0090")].Value);
            return (Decode("Í", "©2þ\u00148¿[\u008Du") 
                        + global::System.Convert.ToString(red, 16).PadLeft(2, '0') 
                        + global::System.Convert.ToString(green, 16).PadLeft(2, '0') 
                        + global::System.Convert.ToString(blue, 16).PadLeft(2, '0') 
                        + Decode("Ö", "%C\u0090ôo\u0094½Ø·"));
        }

        private static bool HasGeneratorSignature(global::HtmlAgilityPack.HtmlDocument doc) {
            // HtmlAgilityPack's SelectSingleNode returns null when nothing matches, which this
            // method reports as false.
            global::HtmlAgilityPack.HtmlNode node = doc.DocumentNode.SelectSingleNode(Decode("\u009E\u0097×£¬°", "8\u001AÕ\u0089%¨Í=yÕ"));
            return (node != null && node.InnerHtml.Contains(Decode("-uzRL\u0014U#$5j|5\u001E\u001C\u001DÈì\u00AD¶þËÅÆÜ®³ó÷\u008B\u008C\u0098\u0095ÖDhm`qFDE\u001A\u0001", "C,b?Pâý\u008F")));
        }

        private static bool ConvertTaskLists(global::HtmlAgilityPack.HtmlDocument doc) {
            bool modified = false;
            // Selects elements by name and attribute value, then visits every descendant element
            // of the item name, including those in nested lists.
            foreach (global::HtmlAgilityPack.HtmlNode list in global::System.Linq.Enumerable.Where(doc.DocumentNode.Descendants(), (global::HtmlAgilityPack.HtmlNode node) => (node.NodeType == global::HtmlAgilityPack.HtmlNodeType.Element 
                            && node.Name == Decode("È¨", "¿\u0099É\u009A") 
                            && node.GetAttributeValue(Decode("\u0099nhcd", ""), "") == Decode("", "Tæf ZOÑA\u0094\u0094")))) {
                foreach (global::HtmlAgilityPack.HtmlNode item in global::System.Linq.Enumerable.Where(list.Descendants(), (global::HtmlAgilityPack.HtmlNode node) => (node.NodeType == global::HtmlAgilityPack.HtmlNodeType.Element 
                                && node.Name == Decode("\u0013ï", "4\u0013£\u0094ª")))) {
                    // Items whose inner HTML already starts with either marker are left alone, so
                    // an item reached again through an enclosing list is not prefixed twice.
                    if ((!item.InnerHtml.StartsWith(CheckedTaskMarker) && !item.InnerHtml.StartsWith(UncheckedTaskMarker))) {
                        // An item counts as checked if its attribute equals the given value or if
                        // any direct child carries the class. Otherwise it gets the unchecked
                        // marker.
                        bool isChecked = item.GetAttributeValue(Decode("", "àr.Ý\u001DÙ\u0097>\u000C"), "") == Decode("ÇÈ´\u00AD", "u¼#^");
                        bool hasCheckedChild = global::System.Linq.Enumerable.Any(item.ChildNodes, (global::HtmlAgilityPack.HtmlNode child) => child.HasClass(Decode("", "\u000EÞ\u001Aá")));
                        item.InnerHtml = (((isChecked || hasCheckedChild) 
                                    ? CheckedTaskMarker 
                                    : UncheckedTaskMarker) + item.InnerHtml);
                        modified = true;
                    }
                }
            }
            return modified;
        }

        private static bool RemoveMatchingNodes(global::HtmlAgilityPack.HtmlDocument doc) {
            // HtmlAgilityPack's SelectNodes returns null rather than an empty collection when
            // nothing matches, so the null check is how this method detects that there is nothing
            // to remove.
            global::HtmlAgilityPack.HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes(Decode("", ""));
            if ((nodes != null)) {
                foreach (global::HtmlAgilityPack.HtmlNode node in nodes) {
                    node.ParentNode.RemoveChild(node);
                }
                return true;
            }
            return false;
        }

        private static bool RemoveEmptyElements(global::HtmlAgilityPack.HtmlDocument doc) {
            // The matches are copied into a list first, so the tree can be changed while this
            // method walks them.
            global::System.Collections.Generic.List<global::HtmlAgilityPack.HtmlNode> elements = global::System.Linq.Enumerable.ToList(global::System.Linq.Enumerable.Where(doc.DocumentNode.Descendants(), (global::HtmlAgilityPack.HtmlNode node) => (node.NodeType == global::HtmlAgilityPack.HtmlNodeType.Element 
                            && node.Name == Decode("N4*<", ""))));
            if ((elements != null)) {
                foreach (global::HtmlAgilityPack.HtmlNode element in elements) {
                    // A missing attribute is read as the empty default before the comparison.
                    if ((element.GetAttributeValue(Decode("\u0096\u0090exa", "km?Ýñ"), "") == Decode("", ""))) {
                        element.ParentNode.RemoveChild(element);
                    }
                }
                return true;
            }
            return false;
        }

        private static bool StripElementAttribute(global::HtmlAgilityPack.HtmlDocument doc) {
            bool modified = false;
            foreach (global::HtmlAgilityPack.HtmlNode element in global::System.Linq.Enumerable.Where(doc.DocumentNode.Descendants(), (global::HtmlAgilityPack.HtmlNode node) => (node.NodeType == global::HtmlAgilityPack.HtmlNodeType.Element 
                            && node.Name == Decode(" ", "") 
                            && node.GetAttributeValue(Decode("j|vmV", ""), (string)null) != null))) {
                element.Attributes.Remove(Decode("Z,&=&", "Z~¿\u00A03ß?\u0099"));
                modified = true;
            }
            return modified;
        }

        private static string GetBodyHtml(global::HtmlAgilityPack.HtmlDocument doc) {
            global::HtmlAgilityPack.HtmlNode body = doc.DocumentNode.SelectSingleNode(Decode("\u009E\u0097Ý©©\u00AD", ""));
            if ((body != null)) {
                // Returns the inner HTML of the body, without the body tag itself. Null tells
                // ToMarkdown to fall back to the whole document or the original string.
                return body.InnerHtml;
            }
            return null;
        }

        private static string ReplaceWhenMatched(string text) {
            // Replacement happens only when RegexHelper.IsMatchSafe reports a match. Every match
            // is then replaced with a single character.
            if (RegexHelper.IsMatchSafe(ConditionalRegex, text)) {
                return ConditionalRegex.Replace(text, Decode("H", ""));
            }
            return text;
        }

        private static string WrapMatchedContent(string html) {
            return WrapRegex.Replace(html, new global::System.Text.RegularExpressions.MatchEvaluator((global::System.Text.RegularExpressions.Match match) => {
                // The first and last characters of each match are dropped and the rest is wrapped
                // in four-character prefix and suffix strings. For example, a match "abcde"
                // becomes prefix + "bcd" + suffix.
                return (Decode("\u0003@G\u0001", "'O\u0087'\u0003ãG¤") + match.Value.Substring(1, (match.Value.Length - 2)) + Decode("G\u000F\u001BM", ""));
            }));
        }

        private static string CollapseSeparatorRuns(string text) {
            return SeparatorRunRegex.Replace(text, new global::System.Text.RegularExpressions.MatchEvaluator((global::System.Text.RegularExpressions.Match match) => {
                // A run whose length is exactly two more than Separator's length becomes one
                // character. A run of any other length is removed entirely.
                return (((match.Value.Length - Separator.Length) != 2) ? "" : Decode("ï", ""));
            }));
        }

        private static string EscapeLinkTargets(string text) {
            return LinkRegex.Replace(text, new global::System.Text.RegularExpressions.MatchEvaluator((global::System.Text.RegularExpressions.Match match) => {
                // Only the target in group 2 is escaped. The text in group 1 is copied through
                // unchanged between the rebuilt delimiters.
                string target = match.Groups[2].Value;
                target = target.Replace(Decode("Ê", ""), EscapeTokenA);
                target = target.Replace(Decode("\u0012", "râ¿8\u0017ê"), EscapeTokenB);
                return string.Concat(Decode("\u000E", ""), match.Groups[1].Value, Decode("«Õ", "ªL\u009BdJ!¦"), target, Decode("q", ""));
            }));
        }

        private static string ReplaceFixedPattern(string text) {
            return FixedRegex.Replace(text, new global::System.Text.RegularExpressions.MatchEvaluator((global::System.Text.RegularExpressions.Match match) => {
                // An evaluator that returns a constant is used instead of a replacement string, so
                // any '$' in the output is written literally rather than read as a group
                // reference.
                return Decode("\u00AD®¿¼\u0089\u00A0", "\u0099&Ts±ªl");
            }));
        }

        private static string RewriteDelimitedText(string text) {
            return DelimiterRegex.Replace(text, new global::System.Text.RegularExpressions.MatchEvaluator((global::System.Text.RegularExpressions.Match match) => {
                // Group 2 decides which alternative matched. When it is empty, groups 4 and 6 are
                // joined around a two-character string; otherwise groups 1 and 3 are.
                return ((match.Groups[2].Length <= 0) 
                            ? (match.Groups[4].Value + Decode("\u008Bó", "") + match.Groups[6].Value) 
                            : (match.Groups[1].Value + Decode("ê\u0090", "`ÈV7\u0092^bÕ") + match.Groups[3].Value));
            }));
        }

        private static string RewriteAlternateDelimitedText(string text) {
            return AlternateDelimiterRegex.Replace(text, new global::System.Text.RegularExpressions.MatchEvaluator((global::System.Text.RegularExpressions.Match match) => {
                // Same group logic as RewriteDelimitedText, with its own pattern and joining
                // string.
                return ((match.Groups[2].Length <= 0) 
                            ? (match.Groups[4].Value + Decode("\u0094\u0090", "") + match.Groups[6].Value) 
                            : (match.Groups[1].Value + Decode("E\u007F", "tô'\u0088¸é¯\u000F°¾4\u001F¾") + match.Groups[3].Value));
            }));
        }

        private static string RebuildGroupedMatches(string text) {
            return GroupedRegex.Replace(text, new global::System.Text.RegularExpressions.MatchEvaluator((global::System.Text.RegularExpressions.Match match) => {
                return (Decode("\u0003", "îu´?\u0093Ëª\u009A`´") + match.Groups[1].Value + Decode("w", "\u0083q\u001BG)Ú~") + match.Groups[3].Value + Decode("\u0015g", "") + match.Groups[4].Value + Decode("_", "T÷y°Â\u0097"));
            }));
        }

        private static string RemoveLeftoverMarkup(string text) {
            return LeftoverRegex.Replace(text, "");
        }

        /// <summary>
        /// Each token occurrence becomes the replacement string. A '\n' is inserted before it
        /// unless it is at the start of the text or already follows a newline, and a space is added
        /// after it unless it is at the end or already followed by a space. For example, "a " +
        /// token + "b" becomes "a \n" + replacement + " b".
        /// </summary>
        private static string EnsureLineBreakBefore(string text, string token, string replacement) {
            global::System.Text.StringBuilder builder = new global::System.Text.StringBuilder();
            int start = 0;
            while ((start < text.Length)) {
                int index = text.IndexOf(token, start);
                if ((index == -1)) {
                    builder.Append(text.Substring(start));
                    break;
                }
                builder.Append(text.Substring(start, (index - start)));
                if (((index != 0) 
                            && (text[(index - 1)] != '\n'))) {
                    builder.Append('\n');
                }
                builder.Append(replacement);
                int next = (index + token.Length);
                if (((next < text.Length) 
                            && (text[next] != ' '))) {
                    builder.Append(' ');
                }
                start = next;
            }
            return builder.ToString();
        }

        private static string RewriteEmbeds(string text) {
            return EmbedRegex.Replace(text, new global::System.Text.RegularExpressions.MatchEvaluator((global::System.Text.RegularExpressions.Match match) => {
                string first = match.Groups[2].Value;
                string second = match.Groups[6].Value;
                // Builds the output from literal pieces around group 2 once and group 6 twice.
                return (Decode(" £Ò", "©°6ê\u0016ê#39") + first + Decode("A\u000BBELO5w{t\u000B\u0004\u0017Y\u0007êùçïÃÍ\u0081ÕÒ©ä¤°Ï", "É\u0082âìïa§x¶và\u000Fë.") + second + Decode("", "") + second + Decode("\u0082", ""));
            }));
        }

        private static string ReplaceTags(string html) {
            // Every tag match is replaced with the same four-character string.
            return TagRegex.Replace(html, Decode("Ï\u0098p7", "\u00ADJÒ)ahþ@=\u008C"));
        }

        private static string ReplaceTokenTags(string html) {
            return TokenTagRegex.Replace(html, new global::System.Text.RegularExpressions.MatchEvaluator((global::System.Text.RegularExpressions.Match match) => {
                return Decode("3to\u001A!", "ö\u0097*V9\u0085");
            }));
        }

        private static string ConvertMarginsToIndentation(string html) {
            return MarginRegex.Replace(html, new global::System.Text.RegularExpressions.MatchEvaluator((global::System.Text.RegularExpressions.Match match) => {
                global::System.Text.StringBuilder indentation = new global::System.Text.StringBuilder();
                int margin;
                if (int.TryParse(match.Groups[1].Value, out margin)) {
                    // The margin is divided by 30 with integer division, and one two-character
                    // unit is added per level. For example, 29 gives 0 units, 45 gives 1 and 90
                    // gives 3; negative or non-numeric margins add none.
                    for ( int levels = (margin / 30), level = 0; (level < levels); level = (level + 1)) {
                        indentation.Append(Decode("eB", "=ÆH\u000F\u0086qÚÉ"));
                    }
                }
                // A match starting with this case-insensitive four-character sequence is returned
                // unchanged, so it gets no indentation.
                if (match.Value.StartsWith(Decode("Aèâ²", "\u0099\u0013\u0012¾dù\u001CÌÕ(0ÄÄÛ,g\u000B"), global::System.StringComparison.OrdinalIgnoreCase)) {
                    return match.Value;
                }
                return (match.Value + indentation.ToString());
            }));
        }

        /// <summary>
        /// Determines whether the given string is non-empty and consists only of space characters.
        /// </summary>
        /// <param name="text">The string to check.</param>
        /// <returns>True if the string is non-empty and consists only of spaces, otherwise false.</returns>
        public static bool IsOnlySpaces(string text) {
            // Only U+0020 counts. A string containing tabs or other whitespace returns false.
            if (string.IsNullOrEmpty(text)) {
                return false;
            }
            for ( int index = 0; (index < text.Length); index = (index + 1)) {
                if ((text[index] != ' ')) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether the given HTML fragment holds exactly one element of the target tag and, besides it, only nodes of the allowed kind.
        /// </summary>
        /// <param name="html">The HTML string to check.</param>
        /// <returns>True if the fragment holds exactly one target tag and nothing else, false otherwise.</returns>
        public static bool IsSingleTagFragment(string html) {
            global::HtmlAgilityPack.HtmlDocument doc = new global::HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(html);
            // Only the document's top-level child nodes are examined. Their names are lowercased,
            // so tag case does not matter.
            global::HtmlAgilityPack.HtmlNodeCollection nodes = doc.DocumentNode.ChildNodes;
            int count = 0;
            foreach (global::HtmlAgilityPack.HtmlNode node in nodes) {
                string name = node.Name.ToLower();
                // Nodes of the ignored kind are skipped, and each target tag is counted. Any other
                // top-level node returns false at once, so the result is true only when exactly
                // one target tag sits among ignored nodes.
                if (!(name == Decode("#0(\u0002", "åþ\u0086â´dÑ¬2l\u0002¹"))) {
                    if ((name == Decode("heh", "ØûÆej©"))) {
                        count = (count + 1);
                    }
                    else {
                        return false;
                    }
                }
            }
            return (count == 1);
        }
    }
}
