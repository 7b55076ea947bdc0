/*
 * Renders an inclusive range of source lines into one output string by classifying each line as a
 * block type, splitting it into inline sections and appending decoded markup fragments around
 * HTML-encoded characters. IxlerioToMarkdown carries running state from line to line: the block
 * wrapper still open, the list depth, the nesting level and the type rendered last. It emits
 * opening and closing fragments only when one of these changes, and unwinds all of them after the
 * last line. Inside a line, SectionMarkup fragments are placed between characters by index, and
 * FindTarget resolves the target of each target span. When line numbers are off, placeholder
 * fields are swapped for final text in a closing chain of Replace calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Ixlerio.Processing;

namespace Ixlerio.IxlerioMarkdown
{
    /// <summary>
    /// converts ixlerio to markdown
    /// </summary>
    public partial class IxlerioMarkdownMaker
    {
        /// <summary>
        /// Every literal fragment in the class passes through this helper, which hands the text and
        /// its key to WelreLio.EncodedStringTable.Decode and returns the result unchanged.
        /// </summary>
        private static string Unscramble(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        #region PUBLIC

        /// <summary>
        /// Lines startLine through endLine are both included because the loop uses &lt;=.
        /// withLineNumbers does three things: it appends index markers, it lets comment lines
        /// through as ordinary lines, and it skips the final Replace chain. extraTags are literal
        /// replacements applied to non-embeddable lines, and isSubprocess drops comment lines
        /// entirely.
        /// </summary>
        public string IxlerioToMarkdown(
            int startLine,
            int endLine,
            bool withLineNumbers,
            IxlerioEnv env,
            Dictionary<string, string> extraTags = null,
            bool isSubprocess = false
            )
        {
            // Set when env's start or end position is written into the output; if env was supplied
            // and this is still false at the end, a warning is logged.
            bool foundLineNumberComment = false;

            // The using block disposes the SubProcessData even when an exception escapes. It is
            // built with this converter so that SubProcessAt can find sub processes by line index.
            using (SubProcessData subPrcssData = new SubProcessData(null, this))
            {
                StringBuilder markdown = new StringBuilder();
                // open is the wrapper type the current line needs, and openPrevious is the one
                // left open by earlier lines; a difference between them closes one wrapper and
                // opens the other.
                MarkdownOpenType? open = null;
                MarkdownOpenType? openPrevious = null;
                // Type of the last line rendered outside a sub process, used to emit the code
                // opener and closer only on transitions into and out of Code.
                MarkdownOpenType mostRecentlyOpenedType = MarkdownOpenType.Unknown;

                // listLevel takes the repeatables count of wrapped lines. levelWhenPreviousClosed
                // is the nesting depth already emitted: moving from 0 to 2 appends the opening
                // fragment twice and leaves it at 2, and a later line at level 1 appends one
                // closing fragment.
                int listLevel = 0;
                int listLevelPrevious = 0;
                int level = 0;
                int levelWhenPreviousClosed = 0;
                // Set only by BlockTagFromLine, so an embeddable line keeps the alignment and
                // level of the line before it.
                TextAlignment alignment = TextAlignment.Unknown;
                bool alignmentOpened = false;

                for (int index = startLine; index <= endLine; index++)
                {
                    string line = GetLine(index);

                    // Comment lines get special handling only when line numbers are off; with line
                    // numbers they are rendered like any other line.
                    if (!withLineNumbers && IsComment(line))
                    {
                        if (isSubprocess)
                        {
                            // A null line takes the blank branch below, so a comment inside a sub
                            // process produces no output at all.
                            line = null;
                        }
                        else
                        {
                            line = ConvertTagsWhereRequired(line, index);
                            // Both substitutions insert placeholder fields that the Replace chain
                            // at the end turns into final text; that chain runs on this path
                            // because withLineNumbers is false here.
                            line = line.Replace(IxlerioMarkup.CommentMarker, __xx___xxxxx_xxxxxxxxx_);
                            line = line.Replace(Unscramble("\t\u001E", "w(é\u00AD,ñãý"), __x_x__x___xx_xxxx__x_x_);
                        }
                    }

                    // The blank check below runs after this call, so it tests the substituted
                    // text.
                    line = ProcessValueTags(line);

                    // Blank lines leave the open, list and level state unchanged, so a wrapper
                    // opened before a blank line stays open across it. With line numbers on, only
                    // the index marker is written.
                    if (line == null || IxlerioMarkup.IsBlankLine(line))
                    {
                        if (withLineNumbers)
                        {
                            markdown.Append(string.Format("{0}{1}{2}", _xxxx__xx_xxxxxx____x_, index, __xxx___x_xxx___xx_xx_xx));
                        }
                    }
                    else
                    {
                        // Embeddable lines are forced to the Code type, skip the extraTags
                        // replacements and do not call BlockTagFromLine.
                        bool isEmbeddable = isEmbeddableCode(index);

                        int bracketSpan;
                        int repeatables;
                        SubProcess subProcess;
                        MarkdownOpenType thisMarkupOpen;
                        List<TheSection> theSections;

                        if (!isEmbeddable && extraTags != null)
                        {
                            // Replacements run in dictionary enumeration order, so text produced
                            // by one key can be matched again by a later key.
                            foreach (KeyValuePair<string, string> inlineTag in extraTags)
                            {
                                line = line.Replace(inlineTag.Key, inlineTag.Value);
                            }
                        }

                        // Reset because the out arguments are assigned only when BlockTagFromLine
                        // runs; for embeddable lines these two stay 0.
                        bracketSpan = 0;
                        repeatables = 0;
                        subProcess = subPrcssData.SubProcessAt(index);
                        thisMarkupOpen = isEmbeddable
                            ? MarkdownOpenType.Code
                            : IxlerioMarkup.BlockTagFromLine(line, isCodeBlockLine(index), out alignment, out level, out bracketSpan, out repeatables, DefaultAlignmentFor);
                        // The returned sections carry start indexes into the line that the
                        // character loop uses to place their markup.
                        theSections = IxlerioMarkup.Sectionize(line, thisMarkupOpen, level, bracketSpan, _x____xxx_x____xx___xxx_, true, true, -1);

                        // A sub process that starts at this line is rendered whole by
                        // AppendSubProcess. Block, list and level state is left untouched, so
                        // wrappers that were open stay open around it.
                        if (subProcess != null)
                        {
                            // Any alignment other than Default, Unknown included, gets a style
                            // wrapper that is closed straight after the sub process.
                            if (alignment != TextAlignment.Default)
                            {
                                markdown.Append(Unscramble("", "ÅAÝR\u0002LÊt±\u009F¹") + IxlerioMarkup.AlignmentStyle(alignment) + Unscramble("`\u0015\0\u0014\u0003\u0016¿êúî\u008CËÀØÉ¡¥¦âÇÙ", "?Ï¢©§sß\u0080Ë[\u0088v"));
                                alignmentOpened = true;
                            }

                            AppendSubProcess(markdown, withLineNumbers, line, subProcess, null);

                            if (alignmentOpened)
                            {
                                markdown.Append(Unscramble("øä¶°\u0096Ù", "æ\u0082\u0002Y¼"));
                                alignmentOpened = false;
                            }

                            // Jumping to the sub process's last line lets the loop increment
                            // resume on the first line after it.
                            index = subProcess.LastLine;
                        }
                        else
                        {
                            // disallow subsequent levels
                            if (level != levelWhenPreviousClosed)
                            {
                                // One fragment is appended per step down and one per step up, so
                                // afterwards the emitted depth equals level.
                                while (level < levelWhenPreviousClosed)
                                {
                                    markdown.Append(Unscramble("", "") + _xxx___xxx_x_x_x_xxx_x__);
                                    levelWhenPreviousClosed--;
                                }

                                while (level > levelWhenPreviousClosed)
                                {
                                    markdown.Append(Unscramble("", "Ä´ObuC\u0019ØªÐ%") + _xxx___xxx_x_x_x_xxx_x__);
                                    levelWhenPreviousClosed++;
                                }
                            }

                            // BlockOpenType returns null for line types that need no enclosing
                            // wrapper.
                            open = BlockOpenType(thisMarkupOpen);

                            if (open.HasValue)
                            {
                                // repeatables is moved into listLevel and zeroed, so the per-line
                                // repeat loop further down does nothing for wrapped lines and
                                // their depth is expressed by nesting instead.
                                listLevel = repeatables;
                                repeatables = 0;
                            }
                            else
                            {
                                listLevel = 0;
                            }

                            // When the wrapper type changes, the old one is closed before the new
                            // one opens. Closing passes a null line to BlockTagName, while opening
                            // passes the line so the name can depend on it.
                            if (open != openPrevious)
                            {
                                if (openPrevious.HasValue)
                                {
                                    markdown.Append(Unscramble("mw", "dK\u001F\u0082\"T") + BlockTagName(openPrevious.Value, null) + Unscramble("ß", "") + _xxx___xxx_x_x_x_xxx_x__);
                                }

                                if (open.HasValue)
                                {
                                    markdown.Append(Unscramble("B", "") + BlockTagName(open.Value, line) + Unscramble("\u0085", "æ\u0083-$]ù\n") + _xxx___xxx_x_x_x_xxx_x__);
                                }
                            }

                            // Example: listLevelPrevious 1 and listLevel 3 append the nested
                            // opening fragment twice, leaving both at 3.
                            if (listLevel != listLevelPrevious)
                            {
                                while (listLevel < listLevelPrevious)
                                {
                                    markdown.Append(Unscramble(";!", "\u0080OÇo»ªÙ[¯\u001Eª") + BlockTagName(openPrevious.Value, null) + Unscramble("\u008E", "\u0081H\u00AD9¬Í\u000C\u001E") + _xxx___xxx_x_x_x_xxx_x__);
                                    listLevelPrevious--;
                                }

                                while (listLevel > listLevelPrevious)
                                {
                                    markdown.Append(Unscramble("Ú", "") + BlockTagName(open.Value, line) + Unscramble("¢", "") + _xxx___xxx_x_x_x_xxx_x__);
                                    listLevelPrevious++;
                                }
                            }

                            openPrevious = open;
                            listLevelPrevious = listLevel;

                            // Both checks are needed for a change such as Code to Paragraph-like
                            // types, and neither fires for Code followed by Code, so consecutive
                            // code lines share one opener and closer.
                            if (mostRecentlyOpenedType != thisMarkupOpen)
                            {
                                if (thisMarkupOpen == MarkdownOpenType.Code)
                                {
                                    markdown.Append(Unscramble("N\u001Déñ®öðÂÙÂ\u0085\u009D¥¢°¾Ï\u008B\u009C\u0098\u009Dm/4hRL\\[]-)01\\J\t\u0017\u0011÷î°§", "Fï\u0083¸Ã"));
                                }

                                if (mostRecentlyOpenedType == MarkdownOpenType.Code)
                                {
                                    markdown.Append(Unscramble("ÉÓ`bd'", "\u00AD*HÕI¾q®Ë\u009AI\u0014'\u009Fs]"));
                                }
                            }

                            // Code lines are HTML-encoded as a whole, without inline sections or
                            // per-character handling.
                            if (thisMarkupOpen == MarkdownOpenType.Code)
                            {
                                markdown.Append(Unscramble("0wsW\u0016", "\\\u0007õ²ywËg¬uð~") + HttpUtility.HtmlEncode(line));

                                if (withLineNumbers)
                                {
                                    markdown.Append(string.Format("{0}{1}{2}", _xxxx__xx_xxxxxx____x_, index, __xxx___x_xxx___xx_xx_xx));
                                }

                                markdown.Append(Unscramble("÷ý½\u0089\u0091Ð", "\u0018A\u0091à"));
                            }
                            else
                            {
                                string attribute;
                                string kind;
                                // BlockElementFor supplies the element name and, through out
                                // arguments, an optional attribute and kind.
                                string element = BlockElementFor(thisMarkupOpen, out attribute, out kind);

                                // When present, the attribute is wrapped in decoded delimiters;
                                // otherwise it contributes nothing to the element.
                                attribute = attribute != null ? Unscramble("æ®¸º\u0091\u009AÍÕ", "") + attribute + Unscramble("©", "|\u0093Â¸\u000C\u00ADO\u0082ª") : "";

                                string prefix;
                                string alignmentAttribute;

                                // The richer prefix with a label is used only when kind matches
                                // one of two decoded values and line numbers are on.
                                if ((kind == Unscramble("äèàð", "@\u0007Uãrî7%") || kind == Unscramble("³¡±³", "°c\u0094\u001F¨KÁñ@¸\u009C_Å{")) && withLineNumbers)
                                {
                                    string label = kind == Unscramble("J*(<", "") ? Unscramble("¡®\u0096\u008F", "ðnªËßO/$\u008DÕ") : Unscramble("ÇÉÃÅØ", "");
                                    prefix = kind != null ? Unscramble("", "") + kind + Unscramble("rw1\u000B\u000F\u001F\u0013âã²´îÁßñÑ¥¤¥·³\u009BÂ", "°¸¾(=EyI") + label + Unscramble("", "¡r1]3") : "";
                                }
                                else
                                {
                                    // When kind is null the prefix is empty.
                                    prefix = kind != null ? Unscramble("ý»¿·³Ä\u0088\u009E\u0098r{24", "") + kind + Unscramble("", "ú³ß¢") : "";
                                }

                                // Only Center and Right add an alignment attribute; every other
                                // alignment adds none.
                                if (alignment == TextAlignment.Center)
                                {
                                    alignmentAttribute = Unscramble("", "");
                                }
                                else if (alignment == TextAlignment.Right)
                                {
                                    alignmentAttribute = Unscramble("", "\u009A}\rüH");
                                }
                                else
                                {
                                    alignmentAttribute = "";
                                }

                                markdown.Append(Unscramble("{", "0+ªA¹«\u001A\u009C)AäJZØ«Ì") + element + alignmentAttribute + attribute + Unscramble("\u0016", "?\u0086wêtzdÐG"));

                                if (prefix != null)
                                {
                                    markdown.Append(prefix);
                                }

                                // repeatables is zero for wrapped lines, so this fragment repeats
                                // only for lines without a block wrapper.
                                for (int repeat = 0; repeat < repeatables; repeat++)
                                {
                                    markdown.Append(Unscramble("\u009FÙÁÙÑæ®¸º\u0091\u009AÍÕ\u008Ago6%\u001E\u0006CG_+r", "\u0087&\u0091dÀéBH¤\u001Cñ§@c"));
                                }

                                // Only opening image sections are counted; with more than one, the
                                // line content gets an extra wrapper that is closed after the
                                // character loop.
                                int imageCount = 0;
                                foreach (TheSection section in theSections)
                                {
                                    if (section.SectionType == SectionType.Image && section.IsOpening)
                                    {
                                        imageCount++;
                                    }
                                }

                                bool wrapped = false;
                                if (imageCount > 1)
                                {
                                    markdown.Append(Unscramble("°àêÀÆ\u008FÅÉ½§·äÂ\u0083\u0087\u0086\u008Chjk#\0ABPDx+=18\u0008@\u001D\u000Fçäã\u00AD¾ÃÀÖÂì\u00AD¡²æÆÕ", "yJRvÑ\u000Fâ"));
                                    wrapped = true;
                                }

                                // Each CharInfo carries its index into the line. A '\0' character
                                // ends the loop, but only after the sections and env markers at
                                // its index have been written.
                                List<CharInfo> characters = CharactersOf(line, thisMarkupOpen, theSections);
                                bool hasContent = false;
                                int previousIndex = -1;
                                bool previousWasSpace = false;

                                for (int charNumber = 0; charNumber < characters.Count; charNumber++)
                                {
                                    CharInfo character = characters[charNumber];
                                    int charIndex = character.Index;

                                    // HR lines emit no characters. The break comes before any
                                    // section is written, so hasContent stays false, and the
                                    // empty-content fragment is also skipped for HR.
                                    if (thisMarkupOpen == MarkdownOpenType.HR)
                                    {
                                        break;
                                    }

                                    // A section is written before the first character whose index
                                    // reaches its start, that is, when its StartInd is in
                                    // (previousIndex, charIndex]. Starting previousIndex at -1
                                    // lets sections at index 0 through. For example, with
                                    // characters at 0 and 3, a section starting at 2 is written
                                    // just before the character at 3.
                                    foreach (TheSection section in theSections.Where(s => s.StartInd > previousIndex && s.StartInd <= charIndex).ToList())
                                    {
                                        TheSection? target = null;

                                        if (section.SectionType == SectionType.TargetSpan && section.IsOpening)
                                        {
                                            // Only opening target spans look up their target;
                                            // closing spans pass null, which SectionMarkup does
                                            // not read for them.
                                            target = FindTarget(section, theSections);
                                        }

                                        markdown.Append(SectionMarkup(section, target, index));

                                        // An image counts as content even though it writes no
                                        // character.
                                        if (section.SectionType == SectionType.Image)
                                        {
                                            hasContent = true;
                                        }
                                    }

                                    if (env != null)
                                    {
                                        // The env start and end markers use the same index window
                                        // as sections, but only on the line named by each
                                        // position. The end marker is checked only when env.HasEnd
                                        // is true.
                                        if (env.Start.Line == index && env.Start.Offset > previousIndex && env.Start.Offset <= charIndex)
                                        {
                                            markdown.Append(_x_xxx____x__xx__xxxxxx_);
                                            foundLineNumberComment = true;
                                        }

                                        if (env.HasEnd && env.End.Line == index && env.End.Offset > previousIndex && env.End.Offset <= charIndex)
                                        {
                                            markdown.Append(__xx_x_xxxx_x_x__xx__xxx);
                                            foundLineNumberComment = true;
                                        }
                                    }

                                    previousIndex = charIndex;

                                    if (character.Character == '\0')
                                    {
                                        break;
                                    }

                                    if (character.Character == ' ')
                                    {
                                        // The first character, the second-to-last character, and a
                                        // space that follows a plain space are written as a
                                        // decoded fragment instead of a space. A run of three
                                        // inner spaces therefore comes out as plain, fragment,
                                        // plain.
                                        if (charNumber == 0 || charNumber == characters.Count - 2 || previousWasSpace)
                                        {
                                            markdown.Append(Unscramble("\u0090Ó¦¸¢â", "HzÛ\u0018"));
                                            previousWasSpace = false;
                                        }
                                        else
                                        {
                                            markdown.Append(' ');
                                            previousWasSpace = true;
                                        }
                                    }
                                    else
                                    {
                                        // Characters inside a RawHtml section are written as they
                                        // are; all others are HTML-encoded.
                                        if (IxlerioMarkup.IsWithin(SectionType.RawHtml, character.Index, theSections))
                                        {
                                            markdown.Append(character.Character.ToString());
                                        }
                                        else
                                        {
                                            markdown.Append(HttpUtility.HtmlEncode(character.Character.ToString()));
                                        }

                                        previousWasSpace = false;
                                    }

                                    hasContent = true;
                                }

                                if (wrapped)
                                {
                                    markdown.Append(Unscramble("°¼éÑÉÁ\u0088", ""));
                                }

                                // A fallback fragment keeps lines that produced no characters or
                                // images from yielding an empty element.
                                if (!hasContent && thisMarkupOpen != MarkdownOpenType.HR)
                                {
                                    markdown.Append(Unscramble("\u0005\"5ak", "ç²ç¶j|\u0097·o"));
                                }

                                if (withLineNumbers)
                                {
                                    markdown.Append(string.Format("{0}{1}{2}", _xxxx__xx_xxxxxx____x_, index, __xxx___x_xxx___xx_xx_xx));
                                }

                                markdown.Append(Unscramble("is", "") + element + Unscramble("\u0087", "\u0095ÌzÜ-Î") + _xxx___xxx_x_x_x_xxx_x__);
                            }

                            // Updated only for lines rendered here; blank lines and sub processes
                            // leave it unchanged.
                            mostRecentlyOpenedType = thisMarkupOpen;
                        }
                    }
                }

                // After the last line, state is unwound in reverse order of opening: code closer
                // first, then the list levels, the block wrapper and the nesting levels.
                if (mostRecentlyOpenedType == MarkdownOpenType.Code)
                {
                    markdown.Append(Unscramble("ÉÓ`bd'", "\u00AD*HÕI¾q®Ë\u009AI\u0014'\u009Fs]"));
                }

                while (listLevelPrevious > 0)
                {
                    markdown.Append(Unscramble(";!", "\u0080OÇo»ªÙ[¯\u001Eª") + BlockTagName(openPrevious.Value, null) + Unscramble("\u008E", "\u0081H\u00AD9¬Í\u000C\u001E") + _xxx___xxx_x_x_x_xxx_x__);
                    listLevelPrevious--;
                }

                if (openPrevious.HasValue)
                {
                    markdown.Append(Unscramble("mw", "dK\u001F\u0082\"T") + BlockTagName(openPrevious.Value, null) + Unscramble("ß", "") + _xxx___xxx_x_x_x_xxx_x__);
                }

                while (levelWhenPreviousClosed > 0)
                {
                    markdown.Append(Unscramble("", "") + _xxx___xxx_x_x_x_xxx_x__);
                    levelWhenPreviousClosed--;
                }

                if (env != null && !foundLineNumberComment)
                {
                    // env is formatted into the warning text, together with a fixed code.
                    _x__x___xx__x__xxxx____.Warn(WelreLio.Diagnostics.Logging.LogText.Format(Unscramble("JrsMMK\u0016I+k=,\u0014\u0017\u001B\u0001\\àÿãëðÔ\u008D", "®jY\u0099¹Ë\u0090") + string.Format("{0}", env), Array.Empty<object>()), 2786);
                }

                if (!withLineNumbers)
                {
                    // Order matters: the first Replace produces _xx_xxxxx_x__xx_x___xxxx, which
                    // the third then turns into _xxx__xx_xxx_x_x_x_x__xx. Text matching
                    // ____xx__xxxx___xxx____x therefore ends as the third value.
                    return markdown.ToString()
                        .Replace(____xx__xxxx___xxx____x, _xx_xxxxx_x__xx_x___xxxx)
                        .Replace(_xxx__xx_xxxx_xxx______x, _xxxxx__x_x__xx____xx__x)
                        .Replace(_xx_xxxxx_x__xx_x___xxxx, _xxx__xx_xxx_x_x_x_x__xx)
                        .Replace(__xx___xxxxx_xxxxxxxxx_, Unscramble("\u0003$?{e", ""))
                        .Replace(__x_x__x___xx_xxxx__x_x_, Unscramble("É\u008Ftj|9CKOFO~h%9=DSHTñùñù\u00A0", "ÁpÇû>\u009Aµ©\u0005õ"));
                }

                // With line numbers on, the comment placeholders were never inserted, so the text
                // is returned as built.
                return markdown.ToString();
            }
        }

        #endregion

        #region PRIVATE

        /// <summary>
        /// Walks the target-span sections while counting nesting depth and records the depth at
        /// which the given section opens. Its match is the first closing span that brings the depth
        /// below that value. For example, with open A, open B, close, close, B matches the first
        /// close and A the second. From the match it searches backward for the nearest opening
        /// Target section, and it throws if there is no match or no such section.
        /// </summary>
        TheSection? FindTarget(TheSection section, List<TheSection> theSections)
        {
            TheSection? closing = null;
            int depth = 0;
            int sectionDepth = -1;

            for (int i = 0; i < theSections.Count; i++)
            {
                TheSection candidate = theSections[i];

                if (candidate.SectionType == SectionType.TargetSpan)
                {
                    if (candidate.IsOpening)
                    {
                        depth++;

                        if (candidate.Equals(section))
                        {
                            sectionDepth = depth;
                        }
                    }
                    else
                    {
                        depth--;

                        if (depth < sectionDepth)
                        {
                            closing = candidate;
                            break;
                        }
                    }
                }
            }

            if (!closing.HasValue)
            {
                throw new Exception(Unscramble("", "\u000B\u009ECîÇøèÜ"));
            }

            // The search starts just before the closing span, so the chosen Target may lie inside
            // the span or anywhere before it.
            for (int i = theSections.IndexOf(closing.Value) - 1; i >= 0; i--)
            {
                if (theSections[i].SectionType == SectionType.Target && theSections[i].IsOpening)
                {
                    return theSections[i];
                }
            }

            throw new Exception(Unscramble("q)m5/\u0016\u001B\u0019\u0015\u000BñéàºÇÄÎÑ\u009D¢¤§·\u0084", "ßL¿S¤%²õö"));
        }

        /// <summary>
        /// Returns the decoded opening or closing fragment for each inline section type. Link,
        /// Image, Reference and opening target spans also insert encoded data from the section.
        /// Types not listed, and closing Image and Reference sections, return an empty string.
        /// </summary>
        string SectionMarkup(TheSection section, TheSection? target, int lineIndex)
        {
            if (section.SectionType == SectionType.Bold)
            {
                if (!section.IsOpening)
                {
                    return Unscramble("", "");
                }
                return Unscramble("ö³æ", "\\Ê{(^_±");
            }

            if (section.SectionType == SectionType.Italic)
            {
                if (!section.IsOpening)
                {
                    return Unscramble("úâ½å", "");
                }
                return Unscramble("\u0086¨ö", "5\u0097(Åcõ");
            }

            if (section.SectionType == SectionType.Underline)
            {
                if (!section.IsOpening)
                {
                    return Unscramble("\r\u0017Jx", "");
                }
                return Unscramble("\u0014Z\u0008", "F~ß\u0083Ö\u0087>b\u009Fiã·ë");
            }

            if (section.SectionType == SectionType.Strikethrough)
            {
                if (!section.IsOpening)
                {
                    return Unscramble("¤°Õ\u0093", "PM\u009C^\u0014");
                }
                return Unscramble("¡×\u0095", "");
            }

            if (section.SectionType == SectionType.Code)
            {
                if (!section.IsOpening)
                {
                    return Unscramble("7=zOCK\u000B", "");
                }
                return Unscramble("\u0095ÓØÚ\u00A0ò", "s»S'£\u0008\u0084");
            }

            if (section.SectionType == SectionType.Superscript)
            {
                if (!section.IsOpening)
                {
                    return Unscramble("ùã\u00A0¯\u0091Ö", "\u00AD\u007F(p\u000FjP¤Ù´");
                }
                return Unscramble("", "ö@ \u0005.ÄpO°N");
            }

            if (section.SectionType == SectionType.Subscript)
            {
                if (!section.IsOpening)
                {
                    return Unscramble("ÏÕq|r)", "");
                }
                return Unscramble("©ïÖÈ\u008F", "");
            }

            if (section.SectionType == SectionType.Link)
            {
                if (!section.IsOpening)
                {
                    return Unscramble("", "k\u00959l´¿Ï");
                }
                // The URL is attribute-encoded so that it can be placed inside an attribute value.
                return Unscramble("})o>/\u0001\rO[", "") + HttpUtility.HtmlAttributeEncode(section.Url) + Unscramble("ÄÓ", "Ä\u008F#o®");
            }

            if (section.SectionType == SectionType.Image && section.IsOpening)
            {
                return Unscramble("", "") + HttpUtility.HtmlAttributeEncode(section.Text) + Unscramble("51\u001B", "");
            }

            if (section.SectionType == SectionType.Reference && section.IsOpening)
            {
                // A decoded substring is removed from the text before URL-encoding. The result is
                // combined with the line index and the section's Number.
                string encoded = HttpUtility.UrlEncode(section.Text.Replace(Unscramble("»¼\u0090\u0083ÈÖ.", "\u0088Ï(V}\u0014Èµ4"), ""));
                return Unscramble("", "S¬¨H<¼ôK") + encoded + Unscramble("", "") + string.Format("{0}", lineIndex) + Unscramble("j", "k>c9\u0081¥") + string.Format("{0}", section.Number) + Unscramble("", "`Ð\u0087é\u0007á?");
            }

            if (section.SectionType == SectionType.TargetSpan)
            {
                if (!section.IsOpening)
                {
                    return Unscramble("©³ÐÚÐÖ\u0081", "\u0007Î·\u0008%«\\«¾6{O3+");
                }
                // target must hold a value for an opening span; IxlerioToMarkdown ensures this by
                // calling FindTarget first.
                return Unscramble("?yayq\u0006", "}\u008A\u0014æP(.ãàz@×") + HttpUtility.HtmlAttributeEncode(target.Value.Text) + Unscramble("r", "");
            }

            return "";
        }

        #endregion
    }
}
