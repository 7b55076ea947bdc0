/*
 * Splits lines of a markdown-like text format into line types and inline markup tags.
 * ParseLineType and its helpers look at the start of a line in a fixed order: leading markers, an
 * alignment marker, then heading, code, horizontal-rule and bullet prefixes. ParseMarkup turns one
 * line into a sorted list of MarkupTag positions. It works on a working copy of the line and runs
 * passes for links, code spans, math, escapes, emoji, tags, named links, block labels, entities,
 * autolinks and paired markers, each pass masking the characters it has claimed so later passes
 * cannot match them again. Other helpers rewrite markup from one definition set to another, escape
 * and unescape special characters, split table columns, read inline style declarations and resolve
 * link paths. The static constructor fills the prefix lookup tables before GetLinePrefix can be
 * called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio.Layout;
using SkiaSharp;
using WelreLio.Extensions;
using WelreLio.Text;
using WelreLio.Text.Characters;

namespace Ixlerio.Markdown
{
    /// <summary>
    /// All state lives in static fields: compiled regexes, marker strings, markup definitions and
    /// two prefix dictionaries that the static constructor fills, so the class needs no instance
    /// and no setup call.
    /// </summary>
    public static class MarkdownParser
    {
        /// <summary>
        /// Unscramble returns a string as long as its value, so this marker is a single character.
        /// ParseMarkup writes one copy for each hidden marker character and FindBlockLabelText uses
        /// its first character, so hiding markers never moves any later index.
        /// </summary>
        public static readonly string HiddenMarker = Unscramble("\u0007", "IÜ\u0005ý&£$Þ");
        /// <summary>
        /// ParseMarkup swaps each whole link for this text and records the link length minus this
        /// text's length in removedRanges.
        /// </summary>
        private static readonly string LinkPlaceholder = Unscramble("\t", "");
        private static readonly string BlockLabelPattern = Unscramble("\u000Bd9D[&ö£²´Æú\u0089ï\u0093â\u009B½ÿõÈ¶Ø¤:", "\\ÔBã¤´");
        /// <summary>
        /// TrailingBlockLabelRegex matches BlockLabelPattern followed by a further piece.
        /// TryGetColumnCount drops the line from the match start onward, and
        /// ParseTrailingBlockLabel parses the matched text again with BlockLabelRegex.
        /// </summary>
        private static readonly string TrailingBlockLabelPattern = BlockLabelPattern + Unscramble(";", "(?\u0092%7R");
        private static readonly string InlineTagPattern = Unscramble("À\u008BÈÃÙÖ¨÷\u0088ô¾ÆÞÝÁZ$", "cÐ\u0091ÖÔíÑû£Ý");
        private static readonly string ReferencePattern = Unscramble("", "1R¤Z\u009A\u009F+¦ nkß¬·");
        private static readonly string EntityPattern = Unscramble("f\u0003\u001AOI!«´¬", "s\\\u0099ð®¥úR,Ï,¢á");
        private static readonly string CommandPattern = Unscramble("')!\u0005wn\u0010hxt\t\0?6XRWýãøæ\u008B", "½Þ$N");
        private static readonly string ColumnSeparatorPattern = Unscramble("oqi}?6XP@¼ÑÈÇþ\u0080\u009A\u009Fâ¹å", "#=C£éÆå\u0016ÇË6\"å");
        /// <summary>
        /// Caps the count in TryGetColumnCount and is passed as the split limit in SplitColumns.
        /// </summary>
        public static readonly int MaxColumns = 50;
        private static readonly string MathExpressionPattern = Unscramble("", "X))Êy");
        public static readonly string MathDelimiter = Unscramble("Ü$", "É×6!×Ó3>SÑ\u0082U");
        public static readonly string ParagraphMarker = Unscramble("\u001BLG\u0002", "");
        public static readonly string LineBreakMarker = Unscramble("ÞÂßÇ", "Õ¶IÏ2Z");
        internal const char IndentChar = '\t';
        /// <summary>
        /// Holds the same tab character as IndentChar, as a string, for string operations.
        /// </summary>
        public static readonly string IndentString = string.Format("{0}", '\t');
        public static readonly string PlaceholderLine = Unscramble("", "º\u009F©m®\u007FTÃnÈÒ8´R");
        private static readonly string SpecialCharacters = Unscramble("a$a\r\"\u001D<3]U\u00A0¡¼¶¾Ú\u0097\u0088\u0085\u009C·ô÷", "è\u001EäQ-Q#4\u009Aß>");
        private static readonly string UnescapedCharacters = Unscramble("", "r]0\u0097f");
        private static readonly string PunctuationCharacters = Unscramble("", "ºa3ÜÝÛ");
        /// <summary>
        /// Overwrites escaped characters and the special characters inside code spans. The
        /// overwrite keeps the string length unchanged, so markup passes skip those characters
        /// while every index still lines up with the unmasked text.
        /// </summary>
        internal static readonly char EscapedReplacement = '@';
        /// <summary>
        /// Replaces special characters that lie between two U+F408 toggle characters at the start
        /// of ParseMarkup, with the same length-preserving effect.
        /// </summary>
        internal static readonly char MaskCharacter = 'x';
        /// <summary>
        /// The regexes are built and compiled once for the type and shared by every call, so all
        /// parsing threads share the same immutable Regex objects.
        /// </summary>
        public static readonly Regex BlockLabelRegex = new Regex(BlockLabelPattern, RegexOptions.Compiled);
        public static readonly Regex TrailingBlockLabelRegex = new Regex(TrailingBlockLabelPattern, RegexOptions.Compiled);
        public static readonly Regex InlineTagRegex = new Regex(InlineTagPattern, RegexOptions.Compiled);
        private static readonly Regex ReferenceRegex = new Regex(ReferencePattern, RegexOptions.Compiled);
        private static readonly Regex EntityRegex = new Regex(EntityPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
        public static readonly Regex CommandRegex = new Regex(CommandPattern, RegexOptions.Compiled);
        public static readonly Regex ColumnSeparatorRegex = new Regex(ColumnSeparatorPattern, RegexOptions.Compiled);
        public static readonly Regex MathExpressionRegex = new Regex(MathExpressionPattern, RegexOptions.Compiled);
        /// <summary>
        /// ParseMarkup runs URL, mail and domain detection only on working lines shorter than this
        /// many characters.
        /// </summary>
        private static readonly int MaxAutoLinkLength = 500;
        public static readonly string LeftAlignMarker = Unscramble("ËÕ-'", "");
        public static readonly string CenterAlignMarker = Unscramble("", "ä8\u0017ô\u0002");
        public static readonly string RightAlignMarker = Unscramble("@YA¢", "");
        public static readonly string BlockStartMarker = Unscramble("Ð\u008A", "ÌÇ\\ù\u0093¬,ìÇ\u009F");
        public static readonly string BlockEndMarker = Unscramble("\u001AT", "");
        public static readonly MarkupDefinition BoldDefinition = new MarkupDefinition(false, Unscramble("^Q", "rã¬qC\u009C\u0005;È¯\u00AD\u009F)"), MarkupType.Bold, false, false, false);
        public static readonly MarkupDefinition BoldAlternateDefinition = new MarkupDefinition(false, Unscramble("îç", ""), MarkupType.Bold, false, false, false);
        public static readonly MarkupDefinition BoldUnderscoreDefinition = new MarkupDefinition(false, Unscramble("u|", "øíÎ\u007FQA»g:ü"), MarkupType.Bold, false, false, false);
        public static readonly MarkupDefinition ItalicDefinition = new MarkupDefinition(false, Unscramble("0", "o_º\u0090Ä?/"), MarkupType.Italic, false, false, false);
        /// <summary>
        /// This definition and the four glyph definitions below use private-use code points as
        /// markers instead of Unscramble output.
        /// </summary>
        public static readonly MarkupDefinition ItalicSymbolDefinition = new MarkupDefinition(false, "\uF50A", MarkupType.Italic, false, false, false);
        public static readonly MarkupDefinition StrikethroughDefinition = new MarkupDefinition(false, Unscramble("_\u0002", "êkHÓ\u0089"), Unscramble("÷¼", "G\u001F°s{\u009Eî"), MarkupType.Strikethrough, false, false, false);
        public static readonly MarkupDefinition SubscriptDefinition = new MarkupDefinition(false, Unscramble("´", ""), MarkupType.Subscript, false, true, false);
        public static readonly MarkupDefinition SuperscriptDefinition = new MarkupDefinition(false, Unscramble("\u0091", "is\u007F\u0093j[ôüZ"), MarkupType.Superscript, false, true, false);
        public static readonly MarkupDefinition HighlightDefinition = new MarkupDefinition(false, Unscramble("*\u0007", "ê@¨¡Ç½\u0016Q"), Unscramble("Ñì", ""), MarkupType.Highlight, false, false, false);
        public static readonly MarkupDefinition BlockDefinition = new MarkupDefinition(false, BlockStartMarker, BlockEndMarker, MarkupType.Block, false, false, false);
        public static readonly MarkupDefinition Glyph0Definition = new MarkupDefinition(true, "\uF400", MarkupType.Glyph0, false, false, true);
        public static readonly MarkupDefinition Glyph4Definition = new MarkupDefinition(true, "\uF404", MarkupType.Glyph4, false, false, true);
        public static readonly MarkupDefinition Glyph6Definition = new MarkupDefinition(true, "\uF406", MarkupType.Glyph6, false, false, true);
        public static readonly MarkupDefinition Glyph7Definition = new MarkupDefinition(true, "\uF407", MarkupType.Glyph7, false, false, true);
        public static readonly MarkupDefinition ItalicWordDefinition = new MarkupDefinition(false, Unscramble("û", "TEÌ>W"), MarkupType.Italic, true, false, false);
        public static readonly MarkupDefinition HighlightWordDefinition = new MarkupDefinition(false, Unscramble("W", "Û(z\u0089\u009AM"), MarkupType.Highlight, true, false, false);
        /// <summary>
        /// ParseMarkup applies definitions in array order and hides each found pair before moving
        /// on, so an earlier entry claims its markers before later entries search. The sets differ
        /// only in their last entry (ItalicWordDefinition or HighlightWordDefinition) and, in
        /// AlternateDefinitions, in BoldUnderscoreDefinition taking BoldDefinition's place.
        /// FindDefinition picks the first entry of a MarkupType, so in StandardDefinitions the Bold
        /// type resolves to BoldDefinition and in AlternateDefinitions to BoldUnderscoreDefinition.
        /// </summary>
        public static readonly MarkupDefinition[] StandardDefinitions = new MarkupDefinition[] { BoldDefinition, BoldAlternateDefinition, ItalicDefinition, ItalicSymbolDefinition, StrikethroughDefinition, SubscriptDefinition, SuperscriptDefinition, HighlightDefinition, BlockDefinition, Glyph0Definition, Glyph4Definition, Glyph6Definition, Glyph7Definition, ItalicWordDefinition };
        public static readonly MarkupDefinition[] HighlightWordDefinitions = new MarkupDefinition[] { BoldDefinition, BoldAlternateDefinition, ItalicDefinition, ItalicSymbolDefinition, StrikethroughDefinition, SubscriptDefinition, SuperscriptDefinition, HighlightDefinition, BlockDefinition, Glyph0Definition, Glyph4Definition, Glyph6Definition, Glyph7Definition, HighlightWordDefinition };
        /// <summary>
        /// Holds only three of the glyph definitions: Glyph7Definition is not part of this set.
        /// </summary>
        public static readonly MarkupDefinition[] GlyphDefinitions = new MarkupDefinition[] { Glyph0Definition, Glyph4Definition, Glyph6Definition };
        public static readonly MarkupDefinition[] AlternateDefinitions = new MarkupDefinition[] { BoldUnderscoreDefinition, BoldAlternateDefinition, ItalicDefinition, ItalicSymbolDefinition, StrikethroughDefinition, SubscriptDefinition, SuperscriptDefinition, HighlightDefinition, BlockDefinition, Glyph0Definition, Glyph4Definition, Glyph6Definition, Glyph7Definition, ItalicWordDefinition };
        public static readonly string HorizontalRuleMarker = Unscramble("|urKPYF¯´½ª³\u0088\u0081\u009E", "");
        /// <summary>
        /// Alternating LineType and prefix entries, read two at a time by InitializePrefixTables.
        /// Both dictionaries are filled with Add, so a repeated type or a repeated prefix string
        /// would make the static constructor throw. LineType.HR and other types left out of the
        /// table have no prefix.
        /// </summary>
        private static object[] LinePrefixTable = new object[]
        {
            LineType.Normal, "",
            LineType.H1, Unscramble("øÂ", ""),
            LineType.H2, Unscramble(":\u0003\u0007", "4®ßVË"),
            LineType.H3, Unscramble("Öß'+", ""),
            LineType.H4, Unscramble("\u00AD¶¿\u0080\u008A", "·\u00176\u0089"),
            LineType.H5, Unscramble("NWX¡ª°", ""),
            LineType.H6, Unscramble("pyBKLU]", ""),
            LineType.BulletDone, Unscramble("¡±", "n\u0096ªÚ<ß"),
            LineType.BulletTodo, Unscramble("¢¶", "äÝdhmZM"),
            LineType.BulletUnordered, Unscramble("ÉÊ", "~GÑL\u0083"),
            LineType.BulletOrdered, Unscramble("\u0086\u0090å", ""),
            LineType.Code, Unscramble("ÁÈÏÖ", "¦N\u000FÝD¨¡è Ó¦Ñ")
        };
        /// <summary>
        /// Built once from LinePrefixTable. GetLinePrefix indexes this directly and throws
        /// KeyNotFoundException for a type that is not in the table.
        /// </summary>
        private static Dictionary<LineType, string> PrefixByLineType;
        private static Dictionary<string, LineType> LineTypeByPrefix;

        /// <summary>
        /// Receives the start index, length and matched text of each element that FindTextElements
        /// reports.
        /// </summary>
        public delegate void TextFound(int index, int length, string text);

        public delegate void LinkFound(LinkParsing.LinkMatch link);

        /// <summary>
        /// Fills the prefix dictionaries before any static member runs, because GetBulletKind and
        /// GetLinePrefix index them without a null check.
        /// </summary>
        static MarkdownParser()
        {
            InitializePrefixTables();
        }

        /// <summary>
        /// Maps Default to an empty string and the other three values to their marker fields. Any
        /// other enum value throws.
        /// </summary>
        public static string GetAlignmentMarker(Alignment alignment)
        {
            switch (alignment)
            {
                case Alignment.Default:
                    return "";
                case Alignment.Left:
                    return LeftAlignMarker;
                case Alignment.Center:
                    return CenterAlignMarker;
                case Alignment.Right:
                    return RightAlignMarker;
                default:
                    throw new Exception(Unscramble("xZP,&'9~\u000F\u0019\0\u000EèîæõüÐÂÝ×à³·¥¹", "È»bF\u0004mª«"));
            }
        }
        /// <summary>
        /// Each pass counts one marker, where the trimmed chunk must start with the marker ignoring
        /// case. It then cuts the chunk at two characters past the first occurrence of the cut
        /// text, so whitespace before a marker is dropped along with it. The chunk left after the
        /// last marker is returned through remainingChunk.
        /// </summary>
        public static int CountLeadingMarkers(string chunk, out string remainingChunk)
        {
            int count = 0;
            while (chunk.TrimStart().StartsWith(Unscramble("I^", "f_fK/Uù\u0086\u0004"), StringComparison.OrdinalIgnoreCase))
            {
                count++;
                int cut =
                    chunk.IndexOf(Unscramble("h}", "øS¤e®B"), StringComparison.OrdinalIgnoreCase)
                    + 2;
                chunk = chunk.Substring(cut);
            }
            remainingChunk = chunk;
            return count;
        }
        /// <summary>
        /// First strips leading markers and then an alignment marker, adding both to prefixLength.
        /// It then tests the rest in priority order: heading, code (only when command is false),
        /// horizontal rule, then bullet kind. indentLevel is set only by the bullet check and stays
        /// 0 for other types. For a heading, the level offsets from H1, which relies on H1 to H6
        /// being consecutive enum values; level 3 gives H3.
        /// </summary>
        public static LineType ParseLineType(string line, bool command, out Alignment alignment, out int markerCount, out int prefixLength, out int indentLevel, Func<LineType, Alignment> defaultAlignment)
        {
            markerCount = CountLeadingMarkers(line, out string rest);
            prefixLength = line.Length - rest.Length;
            line = rest;

            alignment =
                ParseAlignment(line, out rest);
            prefixLength += (line.Length - rest.Length);

            int headingLevel = GetHeadingLevel(rest);
            LineType lineType = LineType.Normal;
            indentLevel = 0;

            if (headingLevel > 0)
                lineType = (LineType)((int)LineType.H1 + headingLevel - 1);
            else if (!command && IsCodeLine(rest))
                lineType = LineType.Code;
            else if (IsHorizontalRule(rest))
                lineType = LineType.HR;
            else
            {
                switch (GetBulletKind(rest, out indentLevel))
                {
                    case BulletKind.Unordered:
                        lineType = LineType.BulletUnordered;
                        break;
                    case BulletKind.Done:
                        lineType = LineType.BulletDone;
                        break;
                    case BulletKind.Todo:
                        lineType = LineType.BulletTodo;
                        break;
                    case BulletKind.Ordered:
                        lineType = LineType.BulletOrdered;
                        break;
                }
            }

            // The defaultAlignment callback runs only when the line has no explicit alignment
            // marker, and it is given the line type that was just found.
            if (alignment == Alignment.Default && defaultAlignment != null)
                alignment = defaultAlignment(lineType);

            return lineType;
        }
        public static bool IsHeading(string line)
        {
            return GetHeadingLevel(line) > 0;
        }
        /// <summary>
        /// When ParagraphDetection is off, every line counts as structured. Otherwise only blank
        /// lines, headings, bullet lines and horizontal rules do.
        /// </summary>
        public static bool IsStructuredLine(string line)
        {
            return !ParserSettings.ParagraphDetection || line.Trim().Length == 0 || IsHeading(line) || GetBulletKind(line, out _) != BulletKind.None || IsHorizontalRule(line);
        }
        /// <summary>
        /// Apart from the exact marker form, a line is a rule when it holds only spaces, ignorable
        /// characters and a single kind of rule character among underscore, dash and equals, with
        /// at least three of that kind. For example, "- - -" has three dashes and passes, "--_"
        /// mixes two kinds and fails, and an empty line has no kind and fails.
        /// </summary>
        public static bool IsHorizontalRule(string line)
        {
            if (IsHorizontalRuleMarker(line))
                return true;

            int underscores = 0;
            int dashes = 0;
            int equals = 0;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                switch (c)
                {
                    case ' ':
                        continue;
                    case '_':
                        underscores++;
                        break;
                    case '-':
                        dashes++;
                        break;
                    case '=':
                        equals++;
                        break;
                    default:
                        if (!MarkdownText.IsIgnorable(c))
                            return false;
                        break;
                }
            }

            int kinds = 0;
            if (dashes > 0)
                kinds++;
            if (underscores > 0)
                kinds++;
            if (equals > 0)
                kinds++;
            if (kinds != 1)
                return false;

            if (underscores >= 3 || dashes >= 3 || equals >= 3)
                return true;

            return false;
        }
        /// <summary>
        /// Needs exact equality with HorizontalRuleMarker followed by U+F401. Nothing else on the
        /// line is allowed.
        /// </summary>
        public static bool IsHorizontalRuleMarker(string line)
        {
            return line == HorizontalRuleMarker + "\uF401";
        }
        public static bool IsPlaceholderLine(string line)
        {
            return line == PlaceholderLine;
        }
        /// <summary>
        /// A null line counts as not raw. The prefix test ignores case.
        /// </summary>
        public static bool IsRawLine(string line)
        {
            return line != null && line.StartsWith(Unscramble("/6=", ""), StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Maps H1 to 1 through H6 to 6 using enum arithmetic, and returns 0 for every other type.
        /// </summary>
        public static int GetHeadingLevel(LineType lineType)
        {
            if (lineType >= LineType.H1 && lineType <= LineType.H6)
                return (int)lineType - (int)LineType.H1 + 1;

            return 0;
        }
        /// <summary>
        /// Before counting, the line loses its alignment marker, everything from the first U+F406,
        /// any trailing block label and its symbols. The first separator's group 1 must sit at
        /// index 0, the last one's at the final index, and the two must differ. The result is the
        /// separator count minus one, capped at MaxColumns, plus two; for example, three separators
        /// give 3 - 1 + 2 = 4.
        /// </summary>
        internal static bool TryGetColumnCount(string line, out int columnCount)
        {
            ParseAlignment(line, out line);

            int cut = line.IndexOf('\uF406');
            if (cut != -1)
                line = line.Remove(cut);

            Match label = TrailingBlockLabelRegex.Match(line);
            if (label.Success)
                line = line.Remove(label.Index);
            line = MarkdownText.StripSymbols(line);

            columnCount = 0;
            MatchCollection separators = ColumnSeparatorRegex.Matches(line);
            if (separators.Count == 0)
                return false;

            int first = separators.Cast<Match>().First().Groups[1].Index;
            int last = separators.Cast<Match>().Last().Groups[1].Index;
            if (first != 0 || last != line.Length - 1 || first == last)
                return false;

            columnCount = separators.Count - 1;
            columnCount = Math.Min(columnCount, MaxColumns);
            columnCount += 2;

            return true;
        }
        public static bool IsBulletType(LineType lineType)
        {
            if (lineType == LineType.BulletDone || lineType == LineType.BulletTodo || lineType == LineType.BulletUnordered || lineType == LineType.BulletOrdered)
                return true;

            return false;
        }
        /// <summary>
        /// Tests the level prefixes from 1 upward, ignoring case, and the first prefix that matches
        /// gives the level. 0 means no heading.
        /// </summary>
        public static int GetHeadingLevel(string line)
        {
            if (line.StartsWith(Unscramble("BH", "×áw0ñ\u009Aßx\u0086"), StringComparison.OrdinalIgnoreCase))
                return 1;
            if (line.StartsWith(Unscramble("\u0004\r\u0015", "Õ\u0002QýÓ[Ñ½Z\u000C"),
                StringComparison.OrdinalIgnoreCase))
                return 2;
            if (line.StartsWith(Unscramble("DMV\\", "í°\u0088@:ï"),
                StringComparison.OrdinalIgnoreCase))
                return 3;
            if (line.StartsWith(
                Unscramble("áêóôþ", "\tÝ\u0085V\u008AÀëöÊo\u0093Ñ¸"), StringComparison.OrdinalIgnoreCase))
                return 4;
            if (line.StartsWith(Unscramble("ÏÐÙ!*0", ""),
                StringComparison.OrdinalIgnoreCase))
                return 5;
            if (line.StartsWith(Unscramble("", "é[ý^dø6Ö\u0006\u0097"),
                StringComparison.OrdinalIgnoreCase))
                return 6;

            return 0;
        }
        /// <summary>
        /// Parses the text before the first dot with int.TryParse; "12. item" gives 12. It throws
        /// when there is no dot or when that text is not an integer, so callers must already know
        /// the line is an ordered bullet.
        /// </summary>
        public static int ParseOrderedNumber(string line)
        {
            int dotIndex = line.IndexOf('.');
            if (dotIndex == -1)
                throw new Exception(Unscramble("", "\"\u0007¦½álà"));
            string digits = line.Remove(dotIndex);
            if (int.TryParse(digits, out int number))
                return number;
            throw new Exception(Unscramble("ÑñÐÌØÒ¦é¿¥º\u0080\u009E\u0096\u009E\"eydj\u0005BFW#-=v", "")
                                + digits);
        }
        /// <summary>
        /// The null check makes the fill happen once, even if this is called again after the static
        /// constructor.
        /// </summary>
        private static void InitializePrefixTables()
        {
            if (PrefixByLineType == null)
            {
                PrefixByLineType = new Dictionary<LineType, string>();
                LineTypeByPrefix = new Dictionary<string, LineType>();
                for (int i = 0; i < LinePrefixTable.Length; i += 2)
                {
                    PrefixByLineType.Add(
                        (LineType) LinePrefixTable[i],
                        (string) LinePrefixTable[i + 1]
                    );
                    LineTypeByPrefix.Add(
                        (string) LinePrefixTable[i + 1],
                        (LineType) LinePrefixTable[i]
                    );
                }
            }
        }
        public static string GetLinePrefix(
            LineType lineType) => PrefixByLineType[lineType];
        public static BulletKind GetBulletKind(string line,
            out int indentLevel)
        {
            indentLevel = CountIndentTabs(line);
            string content = line.Substring(indentLevel);

            if (content.StartsWith(GetLinePrefix(LineType.BulletUnordered), StringComparison.InvariantCultureIgnoreCase))
                return BulletKind.Unordered;

            if (content.StartsWith(GetLinePrefix(LineType.BulletTodo),
                StringComparison.InvariantCultureIgnoreCase))
                return BulletKind.Todo;
            if (content.StartsWith(GetLinePrefix(LineType.BulletDone),
                StringComparison.InvariantCultureIgnoreCase))
                return BulletKind.Done;

            if (IsOrderedBullet(line))
                return BulletKind.Ordered;

            return BulletKind.None;
        }
        public static bool IsOrderedBullet(string line) =>
            IsOrderedBullet(line, out _, out _, out _, out _);
        /// <summary>
        /// After optional leading markers, alignment and tabs, the rest must be one or more digits,
        /// exactly one dot, then a space. A digit after the dot, a second dot, any other character,
        /// or reaching the end without a space all fail. Numbers of seven or more digits are
        /// rejected, which keeps int.Parse within range. Since the first scanned character must be
        /// a digit, digitsStart is 0 on success, so prefix is everything before the number. For
        /// example, "\t\t12. x" gives indentLevel 2, number 12, numberOffset 2 and prefix "\t\t",
        /// while "1.5 x" fails.
        /// </summary>
        public static bool IsOrderedBullet(string line, out int indentLevel,
            out int number, out int numberOffset, out string prefix)
        {
            number = -1;
            numberOffset = 0;
            prefix = null;

            string original = line;

            int digitsStart = -1;
            int dotIndex = -1;

            if (CountLeadingMarkers(line, out string withoutMarkers) > 0)
            {
                numberOffset = numberOffset + (line.Length - withoutMarkers.Length);
                line = withoutMarkers;
            }

            if (ParseAlignment(line, out string withoutAlignment) !=
                Alignment.Default)
            {
                numberOffset = numberOffset + (line.Length - withoutAlignment.Length);
                line = withoutAlignment;
            }

            indentLevel = CountIndentTabs(line);
            numberOffset = numberOffset + indentLevel;
            line = line.Substring(indentLevel);
            bool digitFound = false;
            bool dotFound = false;
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == ' ')
                {
                    if (dotFound)
                    {
                        string digits = line.Substring(digitsStart, dotIndex - digitsStart);
                        if (digits.Length < 7)
                        {
                            number = int.Parse(digits);
                            numberOffset = numberOffset + digitsStart;
                            prefix = original.Remove(numberOffset);
                            return true;
                        }

                        return false;
                    }

                    return false;
                }

                if (line[i] == '.')
                {
                    if (digitFound)
                    {
                        if (dotFound)
                            return false;

                        dotIndex = i;
                        dotFound = true;
                    }
                    else
                        return false;
                }
                else if (line[i] >= '0' && line[i] <= '9')
                {
                    if (dotFound)
                        return false;

                    if (!digitFound)
                        digitsStart = i;

                    digitFound = true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }
        /// <summary>
        /// Counts only the unbroken run of tabs at the start; any other character ends the count.
        /// </summary>
        public static int CountIndentTabs(string line)
        {
            int count = 0;
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] != '\t')
                    break;
                count = i + 1;
            }

            return count;
        }
        /// <summary>
        /// Code and non-bullet lines start from zero. Ordered and other bullets get a bullet indent
        /// plus a text indent that widens by DigitWidth for each marker character. hangBullet moves
        /// the text left by the bullet indent and puts the bullet at zero. Last, every value,
        /// including those for code lines, gains indentLevel times IndentWidth. For example, a
        /// bullet with markerWidth 2 and indentLevel 1 gets textIndent = BulletTextIndent + 2 *
        /// DigitWidth + IndentWidth.
        /// </summary>
        public static void GetIndents(LineType lineType, int markerWidth, int indentLevel, bool hangBullet, out float bulletIndent, out float textIndent, out float continuationIndent)
        {
            if (lineType == LineType.Code)
            {
                bulletIndent = textIndent = 0;
                continuationIndent = 0;
            }
            else if (lineType == LineType.BulletOrdered)
            {
                bulletIndent = LayoutMetrics.OrderedBulletIndent;
                textIndent = LayoutMetrics.OrderedTextIndent + markerWidth *
                    LayoutMetrics.DigitWidth;
                continuationIndent = 0;
            }
            else if (lineType == LineType.BulletUnordered || lineType == LineType.BulletTodo || lineType == LineType.BulletDone)
            {
                bulletIndent = LayoutMetrics.BulletIndent;
                textIndent = LayoutMetrics.BulletTextIndent + markerWidth *
                    LayoutMetrics.DigitWidth;
                continuationIndent = 0;
            }
            else
                bulletIndent = textIndent = continuationIndent = 0;

            if (hangBullet && bulletIndent > 0)
            {
                textIndent = textIndent - bulletIndent;
                bulletIndent = 0;
            }

            bulletIndent = bulletIndent + indentLevel * LayoutMetrics.IndentWidth;
            textIndent = textIndent + indentLevel * LayoutMetrics.IndentWidth;
            continuationIndent = continuationIndent + (indentLevel * LayoutMetrics.IndentWidth);
        }
        /// <summary>
        /// The code prefix is tested after leading tabs, ignoring case, so indented code lines
        /// still count.
        /// </summary>
        public static bool IsCodeLine(string line)
        {
            int tabs = CountIndentTabs(line);
            string content = line.Substring(tabs);

            return content.StartsWith(Unscramble("", "uÙB\u00934<|~`êàn"), StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// A level-n heading returns n + 1; for example, level 2 gives 3.
        /// </summary>
        public static int GetHeadingPrefixLength(string line)
        {
            int headingLevel = GetHeadingLevel(line);
            if (headingLevel > 0)
                return 1 + headingLevel;

            return 0;
        }
        /// <summary>
        /// Parses with fromDefinitions and, for each tag whose type has a definition in both sets
        /// with different start markers, swaps the source start marker for the target one. Start
        /// tags point just past their marker, so the marker begins StartMarker.Length earlier,
        /// while end tags point at their marker. Tags before the copied position are skipped, so
        /// overlapping tags cannot copy text twice. The real text is compared with the source
        /// marker before writing. For example, when converting Bold from StandardDefinitions to
        /// AlternateDefinitions, a pair written with BoldAlternateDefinition's markers still has
        /// type Bold, but its text does not match BoldDefinition's marker and is left unchanged.
        /// </summary>
        public static string ReplaceMarkup(string text, string prefix, string suffix, LineType lineType, int level, int contentStart, MarkupDefinition[] fromDefinitions, MarkupDefinition[] toDefinitions)
        {
            List<MarkupTag>
                tags = ParseMarkup(text, lineType, level, contentStart,
                    fromDefinitions, true, false, -1);

            StringBuilder result = new StringBuilder();
            int copied = 0;
            foreach (MarkupTag tag in tags)
            {
                MarkupDefinition source = FindDefinition(tag.Type, fromDefinitions);
                MarkupDefinition target = FindDefinition(tag.Type, toDefinitions);

                if (source != null && target != null && !(source.StartMarker == target.StartMarker))
                {
                    int markerStart = tag.IsStart
                        ? tag.Position -
                          source.StartMarker.Length
                        : tag.Position;
                    if (markerStart >= copied)
                    {
                        bool markerPresent = true;
                        int markerEnd = markerStart + source.StartMarker.Length;
                        if (markerEnd > text.Length)
                        {
                            markerEnd = text.Length;
                            markerPresent = false;
                        }
                        else if (text.Substring(markerStart, markerEnd - markerStart) !=
                                 source.StartMarker)
                        {
                            markerEnd = markerStart;
                            markerPresent = false;
                        }

                        string chunk =
                            text.Substring(copied,
                                markerStart - copied);

                        result.Append(chunk);

                        if (markerPresent)
                        {
                            result.Append(target.StartMarker);
                        }

                        copied = markerEnd;
                    }
                }
            }

            string rest =
                text.Substring(copied);
            result.Append(rest);

            return result.ToString();
        }
        /// <summary>
        /// Returns the first definition of the type or null. Arrays holding two definitions of one
        /// type always resolve to the earlier one.
        /// </summary>
        private static MarkupDefinition FindDefinition(MarkupType type, MarkupDefinition[] definitions) =>
            definitions.FirstOrDefault(definition =>
                definition.Type == type);

        /// <summary>
        /// Lines that TryGetColumnCount treats as table rows are copied unchanged, and all other
        /// lines go through ConvertCommandLine. The joining text is written between lines but not
        /// after the last, so the line count is kept.
        /// </summary>
        public static string ConvertCommands(string text)
        {
            var result = new StringBuilder();
            string[] lines = text.Split(new[] { '\n' }, StringSplitOptions.None);

            int lineIndex = 0;
            foreach (string line in lines)
            {
                if (!TryGetColumnCount(line, out _))
                {
                    result.Append(ConvertCommandLine(line));
                }
                else
                    result.Append(line);
                if (lineIndex < lines.Length - 1)
                {
                    result.Append(Unscramble("6", "¥ÚVe\u008At6$"));
                }

                lineIndex++;
            }

            return result.ToString();
        }
        /// <summary>
        /// A null text returns null. Without a replacement a default is used, and only capture
        /// group 1 of each CommandRegex match is replaced, through RegexHelper.ReplaceGroup.
        /// </summary>
        public static string ConvertCommandLine(string text, string replacement = null)
        {
            if (text == null)
                return null;
            if (replacement == null)
                replacement = Unscramble("5", "ÙB¸j\u0012\u008F÷IuÚa°5}");
            return RegexHelper.ReplaceGroup(CommandRegex, text, replacement, 1);
        }
        /// <summary>
        /// Returns the text unchanged when either set has no definition of the type. Unlike
        /// ReplaceMarkup, it replaces each tag's span of source.StartMarker.Length characters with
        /// target.StartMarker without first comparing that span with the source marker. The Where
        /// filter leaves out Delimiter and all other tag types.
        /// </summary>
        public static string ReplaceMarkupType(MarkupType type, string text, string prefix, string suffix, LineType lineType, int level, int contentStart, MarkupDefinition[] fromDefinitions, MarkupDefinition[] toDefinitions)
        {
            MarkupDefinition source = fromDefinitions
                .FirstOrDefault(definition => definition.Type ==
                                              type);
            if (source == null)
                return text;
            MarkupDefinition target =
                toDefinitions
                    .FirstOrDefault(definition => definition.Type ==
                                                  type);
            if (target == null)
                return text;

            List<MarkupTag> tags = ParseMarkup(text, lineType, level,
                    contentStart, fromDefinitions, true, false, -1)
                .Where(tag => tag.Type == type)
                .ToList();
            var result = new StringBuilder();
            int copied = 0;
            foreach (MarkupTag tag in tags)
            {
                int markerStart = tag.IsStart
                    ? tag.Position -
                      source.StartMarker.Length
                    : tag.Position;
                int markerEnd = markerStart + source.StartMarker.Length;

                string chunk = text.Substring(copied,
                    markerStart - copied);
                result.Append(chunk + target.StartMarker);

                copied = markerEnd;
            }

            string rest =
                text.Substring(copied);
            result.Append(rest);

            return result.ToString();
        }
        /// <summary>
        /// The full overload puts prefix and one extra character in front of the text. With an
        /// empty prefix, moving each tag back by one turns its position into an index into text.
        /// The copied tags are built without removedRanges.
        /// </summary>
        public static List<MarkupTag> ParseMarkup(string text, LineType lineType, int level, int contentStart, MarkupDefinition[] definitions, bool parseInline, bool ignoreSurroundings, int caretPosition)
        {
            List<MarkupTag> parsed =
                ParseMarkup(text, "", "", lineType, level,
                    contentStart, definitions, parseInline, ignoreSurroundings,
                    caretPosition);
            List<MarkupTag> tags = new List<MarkupTag>();
            foreach (MarkupTag tag in parsed)
                tags.Add(new MarkupTag(tag.Type, tag.Position - 1, tag.IsStart, tag.Link, tag.Value));
            return tags;
        }

        /// <summary>
        /// Expects tags sorted by position. The last tag of the type at or before position decides.
        /// For example, with a start at 3 and an end at 8, position 5 is inside, while 8 and 2 are
        /// not.
        /// </summary>
        internal static bool IsInsideMarkup(MarkupType type, int position, List<MarkupTag> tags)
        {
            bool inside = false;
            foreach (MarkupTag tag in tags)
            {
                if (tag.Position > position)
                    break;
                if (tag.Type == type)
                    inside = tag.IsStart;
            }

            return inside;
        }
        /// <summary>
        /// Code spans and the group 2 range of each math match are excluded. For every other
        /// backslash followed by a member of SpecialCharacters, the following character, not the
        /// backslash, becomes EscapedReplacement. The string length never changes, so indices stay
        /// valid for the unmasked text.
        /// </summary>
        public static string MaskEscapedCharacters(string text)
        {
            CodeSpanList spans = FindCodeSpans(text);
            foreach (Match match in MathExpressionRegex.Matches(text))
            {
                int start = match.Groups[2].Index;
                int end = start + match.Groups[2].Length;
                spans.Add(start, end, 2);
            }

            char[] chars = text.ToCharArray();
            for (int i = 1; i < chars.Length; i++)
            {
                if (chars[i - 1] == '\\' && StringExtensions.Contains(SpecialCharacters, chars[i]) &&
                    !spans.Covers(i - 1))
                {
                    chars[i] = EscapedReplacement;
                    i++;
                }
            }
            return new string(chars);
        }

        /// <summary>
        /// Drops each backslash that is followed by a member of SpecialCharacters and keeps every
        /// other character. A trailing backslash is kept because it has no following character.
        /// </summary>
        public static string Unescape(string text)
        {
            var result = new StringBuilder();
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (i >= chars.Length - 1 || chars[i] != '\\' || !StringExtensions.Contains(SpecialCharacters, chars[i + 1]))
                {
                    result.Append(chars[i]);
                }
            }
            return result.ToString();
        }
        /// <summary>
        /// Puts a backslash before each member of SpecialCharacters other than a space. With
        /// allowUnescaped, members of UnescapedCharacters are also left bare.
        /// </summary>
        public static string Escape(string text, bool allowUnescaped)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != ' ' && StringExtensions.Contains(SpecialCharacters, text[i]))
                {
                    if (!allowUnescaped || !StringExtensions.Contains(UnescapedCharacters, text[i]))
                    {
                        result.Append('\\');
                    }
                }

                result.Append(text[i]);
            }
            return result.ToString();
        }
        public static bool IsPunctuation(char c) => StringExtensions.Contains(PunctuationCharacters, c);

        /// <summary>
        /// Two exact forms of the text return no spans at once. Otherwise each unescaped run of n
        /// backticks opens a span that ends at the next occurrence of n backticks. For example, "a
        /// ``b`c`` d" has its run at 2 with n = 2, the closing pair is found at 7, and Add(4, 7, 2)
        /// records the inner "b`c". An opening run with no closing run adds nothing, and the search
        /// goes on after it.
        /// </summary>
        public static CodeSpanList FindCodeSpans(string text)
        {
            var spans = new CodeSpanList();

            if (text == Unscramble("8?\u0006", "Å«ëúïíðZx") ||
                text.Length > 3 && text.StartsWith(Unscramble("\")0", "Ü\u0017D\n\u007F2î@/")) && text.IndexOf('`', 3) == -1) return spans;
            int searchFrom = 0;
            while (true)
            {
                int tickIndex = text.IndexOf('`', searchFrom);
                if (tickIndex == -1)
                    break;
                if (tickIndex > 0 &&
                    text[tickIndex - 1] == '\\') searchFrom = tickIndex + 1;
                else
                {
                    searchFrom = tickIndex;
                    int tickCount = 1;
                    for (;
                         searchFrom + tickCount <
                         text.Length;
                         tickCount++)
                        if (text[searchFrom + tickCount] != '`')
                            break;
                    string delimiter = new string('`', tickCount);
                    searchFrom += tickCount;
                    int closingIndex = text.IndexOf(delimiter, searchFrom);
                    if (closingIndex != -1)
                    {
                        spans.Add(tickIndex + delimiter.Length,
                            closingIndex, delimiter.Length);
                        searchFrom = closingIndex + delimiter.Length;
                    }
                }
            }

            return spans;
        }
        /// <summary>
        /// Builds a working line and runs the passes in a fixed order. Each pass adds start and end
        /// tag pairs and then masks what it claimed with characters that keep the length. Because
        /// of this, a later pass cannot match inside earlier results, and an index into the working
        /// line is also an index into original.
        /// </summary>
        public static List<MarkupTag> ParseMarkup(string text, string prefix, string suffix, LineType lineType, int level, int contentStart, MarkupDefinition[] definitions, bool parseInline, bool ignoreSurroundings, int caretPosition)
        {
            // Special characters between pairs of U+F408 toggles become MaskCharacter, so no
            // markup pass sees them. The toggle characters themselves are kept.
            char[] chars = text.ToCharArray();
            bool insideToggle = false;
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == '\uF408')
                {
                    insideToggle = !insideToggle;
                }
                else if (insideToggle && StringExtensions.Contains(SpecialCharacters, chars[i]) && chars[i] != ' ')
                    chars[i] = MaskCharacter;
            }

            text = new string(chars);
            // The text is wrapped in prefix, one character, the text, one character and suffix;
            // both wrap strings are one character long. Every tag position is measured in this
            // line, which is why content begins at prefix.Length + 1 and the caret is moved by the
            // same amount.
            string line = prefix + Unscramble("÷", "¾c\"\u0093\u0095") + text +
                          Unscramble("ò", "\u00995+Ø\u00A0") + suffix;
            string original = line;
            caretPosition += (prefix + Unscramble("¡", "\u0092Ø¦onìï")).Length;
            List<MarkupTag> tags = new List<MarkupTag>();
            // Code lines never get inline parsing. Only indent, glyph, emoji, symbol and
            // special-character tags and AlwaysActive definitions can apply to them.
            if (lineType == LineType.Code)
                parseInline = false;
            List<Tuple<int, int>> removedRanges = new List<Tuple<int, int>>();
            MatchCollection matches;

            if (parseInline && !IsRawLine(text))
            {
                // For each link, the target is read from the unmasked line. When it starts with
                // one of three prefixes, only its first space-separated word is kept. The whole
                // link then collapses to LinkPlaceholder, and removedRanges records the shrink.
                // Tags added after that receive removedRanges. original is reset to the shortened
                // line so later substrings stay aligned.
                List<LinkParsing.LinkMatch> links = LinkParser.FindAll(line);
                if (links.Any())
                {
                    StringBuilder replaced = new StringBuilder();
                    int copied = 0;
                    foreach (LinkParsing.LinkMatch link in links)
                    {
                        string target = original.Substring(link.Groups[2].Index, link.Groups[2].Length);
                        if (target.StartsWith(Unscramble("=(\u0017\u001AKWP", "'\u0003Ë_r\u000Càö"), StringComparison.OrdinalIgnoreCase) ||
                            target.StartsWith(Unscramble("pkR]G\u0001mf", " :ÝßR$\u0088^ëÃ\u00133©\u0096à"), StringComparison.OrdinalIgnoreCase) ||
                            target.StartsWith(Unscramble("tvjD\u0016", ""), StringComparison.OrdinalIgnoreCase))
                        {
                            string[] parts = target.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            if (parts.Length != 0)
                                target = parts[0];
                        }
                        tags.Add(new MarkupTag(MarkupType.LinkTarget, link.Groups[1].Index - 2, true, null, target));
                        tags.Add(new MarkupTag(MarkupType.LinkTarget, link.Groups[2].Index + link.Groups[2].Length + 1, false, null, null));
                        replaced.Append(line.Substring(copied, link.Index - copied));
                        replaced.Append(LinkPlaceholder);
                        copied = link.Index + link.Length;
                        removedRanges.Add(new Tuple<int, int>(link.Index, link.Length - LinkPlaceholder.Length));
                    }
                    replaced.Append(line.Substring(copied));
                    line = replaced.ToString();
                    original = line;
                }

                // Each span gets a Code tag for its inner text and Delimiter tags for both
                // backtick runs. Special characters inside are replaced with EscapedReplacement,
                // so markers in code are never paired.
                CodeSpanList codeSpans = FindCodeSpans(line);
                if (codeSpans.Spans.Count > 0)
                {
                    StringBuilder masked = new StringBuilder();
                    int copied = 0;
                    foreach (CodeSpan span in codeSpans.Spans)
                    {
                        tags.Add(new MarkupTag(MarkupType.Code, span.Start, removedRanges, true, null, null));
                        tags.Add(new MarkupTag(MarkupType.Code, span.End, removedRanges, false, null, null));
                        tags.Add(new MarkupTag(MarkupType.Delimiter, span.Start - span.DelimiterLength, removedRanges, true, null, null));
                        tags.Add(new MarkupTag(MarkupType.Delimiter, span.Start, removedRanges, false, null, null));
                        tags.Add(new MarkupTag(MarkupType.Delimiter, span.End, removedRanges, true, null, null));
                        tags.Add(new MarkupTag(MarkupType.Delimiter, span.End + span.DelimiterLength, removedRanges, false, null, null));
                        masked.Append(line.Substring(copied, span.Start - copied));
                        for (int i = span.Start; i < span.End; i++)
                        {
                            char c = line[i];
                            if (StringExtensions.Contains(SpecialCharacters, c))
                                masked.Append(EscapedReplacement);
                            else
                                masked.Append(line[i]);
                        }
                        copied = span.End;
                    }
                    masked.Append(line.Substring(copied));
                    line = masked.ToString();
                }

                // The matches were computed before this loop, but each replacement keeps the line
                // length, so the remaining match positions stay valid. A caret within the
                // expression, counting both ends, gives MathEditing tags plus a MathTab tag for
                // each tab. Otherwise a MathFormula tag carries expression.Result. The delimiter
                // tags take each delimiter to be MathDelimiter.Length characters.
                foreach (Match match in MathExpressionRegex.Matches(line))
                {
                    int start = match.Groups[2].Index;
                    int end = start + match.Groups[2].Length;
                    MathExpression expression = new MathExpression { Expression = match.Groups[2].Value };
                    if (caretPosition >= start && caretPosition <= end)
                    {
                        tags.Add(new MarkupTag(MarkupType.MathEditing, start, removedRanges, true, null, expression.Result));
                        tags.Add(new MarkupTag(MarkupType.MathEditing, end, removedRanges, false, null, null));
                        for (int i = 0; i < expression.Expression.Length; i++)
                        {
                            if (expression.Expression[i] == '\t')
                            {
                                tags.Add(new MarkupTag(MarkupType.MathTab, start + i, removedRanges, true, null, null));
                                tags.Add(new MarkupTag(MarkupType.MathTab, start + i + 1, removedRanges, false, null, null));
                            }
                        }
                    }
                    else
                    {
                        tags.Add(new MarkupTag(MarkupType.MathFormula, start, removedRanges, true, null, expression.Result));
                        tags.Add(new MarkupTag(MarkupType.MathFormula, end, removedRanges, false, null, null));
                    }
                    tags.Add(new MarkupTag(MarkupType.Delimiter, start - MathDelimiter.Length, removedRanges, true, null, null));
                    tags.Add(new MarkupTag(MarkupType.Delimiter, start, removedRanges, false, null, null));
                    tags.Add(new MarkupTag(MarkupType.Delimiter, end, removedRanges, true, null, null));
                    tags.Add(new MarkupTag(MarkupType.Delimiter, end + MathDelimiter.Length, removedRanges, false, null, null));
                    line = line.Remove(start) + new string('x', end - start) + line.Substring(end);
                }

                // Outside code spans, a backslash before a member of SpecialCharacters gets a
                // one-character Delimiter tag, and the index then skips the escaped character.
                // MaskEscapedCharacters then overwrites the escaped character so markup pairing
                // ignores it.
                for (int i = 0; i < line.Length - 1; i++)
                {
                    if (!codeSpans.Covers(i) && line[i] == '\\' && StringExtensions.Contains(SpecialCharacters, line[i + 1]))
                    {
                        tags.Add(new MarkupTag(MarkupType.Delimiter, i, removedRanges, true, null, null));
                        tags.Add(new MarkupTag(MarkupType.Delimiter, i + 1, removedRanges, false, null, null));
                        i++;
                    }
                }
                line = MaskEscapedCharacters(line);
            }

            // contentStart counts leading characters of text that belong to the line prefix. When
            // it is positive, they are covered by one Delimiter tag that ends where the content
            // begins.
            int contentPosition = prefix.Length + 1 + contentStart;
            if (contentStart > 0)
            {
                tags.Add(new MarkupTag(MarkupType.Delimiter, contentPosition - contentStart, removedRanges, true, null, null));
                tags.Add(new MarkupTag(MarkupType.Delimiter, contentPosition, removedRanges, false, null, null));
            }

            // searchStart, where marker pairing later begins, moves past the heading marker,
            // ordered number or bullet, so those characters cannot open a pair.
            int headingLevel = parseInline ? GetHeadingLevel(lineType) : 0;
            int searchStart = contentStart;
            int indent = CountIndentTabs(text.Substring(contentStart));
            if (parseInline)
            {
                if (headingLevel > 0)
                {
                    // The Heading tag spans the whole text. Two Delimiter tags cover the level
                    // characters and the one character after them.
                    tags.Add(new MarkupTag(MarkupType.Heading, contentPosition, removedRanges, true, null, null));
                    tags.Add(new MarkupTag(MarkupType.Heading, contentPosition + text.Length, removedRanges, false, null, null));
                    tags.Add(new MarkupTag(MarkupType.Delimiter, contentPosition, removedRanges, true, null, null));
                    tags.Add(new MarkupTag(MarkupType.Delimiter, contentPosition + headingLevel, removedRanges, false, null, null));
                    tags.Add(new MarkupTag(MarkupType.Delimiter, contentPosition + headingLevel, removedRanges, true, null, null));
                    tags.Add(new MarkupTag(MarkupType.Delimiter, contentPosition + headingLevel + 1, removedRanges, false, null, null));
                    searchStart += headingLevel + 1;
                }
                else if (lineType == LineType.BulletOrdered)
                {
                    // The tag length comes from the parsed number's decimal form. For "\t12. x",
                    // indent 1 and two digits place OrderedBullet from contentPosition + 1 to
                    // contentPosition + 5.
                    int digits = ParseOrderedNumber(text.Substring(contentStart + indent)).ToString().Length;
                    tags.Add(new MarkupTag(MarkupType.OrderedBullet, contentPosition + indent, removedRanges, true, null, null));
                    tags.Add(new MarkupTag(MarkupType.OrderedBullet, contentPosition + indent + digits + 2, removedRanges, false, null, null));
                    searchStart += digits + 1 + indent;
                }
                else if (IsBulletType(lineType))
                {
                    tags.Add(new MarkupTag(MarkupType.Bullet, contentPosition + indent, removedRanges, true, null, null));
                    tags.Add(new MarkupTag(MarkupType.Bullet, contentPosition + indent + 1, removedRanges, false, null, null));
                    searchStart += 2 + indent;
                }
                else
                {
                    // Horizontal rules and raw lines return here, so they never get indent, glyph,
                    // emoji, autolink or definition tags.
                    if (lineType == LineType.HR)
                    {
                        tags.Add(new MarkupTag(MarkupType.HorizontalRule, contentPosition, removedRanges, true, null, null));
                        tags.Add(new MarkupTag(MarkupType.HorizontalRule, contentPosition + text.Length, removedRanges, true, null, null));
                        return tags;
                    }
                    if (IsRawLine(text))
                    {
                        tags.Add(new MarkupTag(MarkupType.Delimiter, contentPosition, removedRanges, true, null, null));
                        tags.Add(new MarkupTag(MarkupType.Delimiter, contentPosition + text.Length, removedRanges, false, null, null));
                        return tags;
                    }
                }
            }

            if (indent > 0)
            {
                tags.Add(new MarkupTag(MarkupType.Indent, contentPosition, removedRanges, true, null, null));
                tags.Add(new MarkupTag(MarkupType.Indent, contentPosition + indent, removedRanges, false, null, null));
            }

            // If any of the four glyph code points appears anywhere, one Glyphs tag spans the
            // whole content, including the contentStart prefix.
            if (StringExtensions.Contains(line, '\uF401') || StringExtensions.Contains(line, '\uF402') || StringExtensions.Contains(line, '\uF400') || StringExtensions.Contains(line, '\uF403'))
            {
                tags.Add(new MarkupTag(MarkupType.Glyphs, contentPosition - contentStart, removedRanges, true, null, null));
                tags.Add(new MarkupTag(MarkupType.Glyphs, contentPosition + text.Length, removedRanges, false, null, null));
            }

            CharacterFinder.FindEmoji(line, (foundIndex, foundLength) =>
            {
                tags.Add(new MarkupTag(MarkupType.Emoji, foundIndex, removedRanges, true, null, null));
                tags.Add(new MarkupTag(MarkupType.Emoji, foundIndex + foundLength, removedRanges, false, null, null));
            });
            CharacterFinder.FindSymbols(line, (foundIndex, foundLength) =>
            {
                tags.Add(new MarkupTag(MarkupType.Symbol, foundIndex, removedRanges, true, null, null));
                tags.Add(new MarkupTag(MarkupType.Symbol, foundIndex + foundLength, removedRanges, false, null, null));
            });
            MarkdownText.FindSpecialCharacters(line, (foundIndex, foundLength) =>
            {
                tags.Add(new MarkupTag(MarkupType.SpecialCharacter, foundIndex, removedRanges, true, null, null));
                tags.Add(new MarkupTag(MarkupType.SpecialCharacter, foundIndex + foundLength, removedRanges, false, null, null));
            });

            if (parseInline)
            {
                matches = InlineTagRegex.Matches(line);
                if (matches.Count > 0)
                {
                    foreach (Match match in matches)
                    {
                        tags.Add(new MarkupTag(MarkupType.Tag, match.Groups[0].Index, removedRanges, true, null, null));
                        tags.Add(new MarkupTag(MarkupType.Tag, match.Groups[0].Index + match.Groups[0].Length, removedRanges, false, null, null));
                    }
                }

                // The URL part of each named link is blanked with spaces, so the autolink passes
                // later cannot find a URL there. The target's first word is read from original.
                // Each link gets Delimiter, LinkText, Delimiter and LinkUrl tags in sequence. For
                // example, text in group 1 starting at 11 with length 4 gives LinkText 11 to 15, a
                // Delimiter 15 to 16, and LinkUrl from 16 for the link length minus 6.
                List<LinkParsing.LinkMatch> namedLinks = NamedLinkParser.FindAll(line);
                if (namedLinks.Count > 0)
                {
                    char[] masked = line.ToCharArray();
                    foreach (LinkParsing.LinkMatch link in namedLinks)
                    {
                        for (int i = link.Groups[2].Index; i < link.Groups[2].Index + link.Groups[2].Length; i++)
                        {
                            masked[i] = ' ';
                        }
                        string target = original.Substring(link.Groups[2].Index, link.Groups[2].Length);
                        string[] parts = target.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length != 0)
                            target = parts[0];
                        int textStart = link.Groups[1].Index;
                        int textEnd = link.Groups[1].Index + link.Groups[1].Length + 1;
                        int urlLength = link.Length - (link.Groups[1].Length + 2);
                        tags.Add(new MarkupTag(MarkupType.Delimiter, textStart - 1, removedRanges, true, target, null));
                        tags.Add(new MarkupTag(MarkupType.Delimiter, textStart, removedRanges, false, null, null));
                        tags.Add(new MarkupTag(MarkupType.LinkText, textStart, removedRanges, true, target, null));
                        tags.Add(new MarkupTag(MarkupType.LinkText, textEnd - 1, removedRanges, false, null, null));
                        tags.Add(new MarkupTag(MarkupType.Delimiter, textEnd - 1, removedRanges, true, target, null));
                        tags.Add(new MarkupTag(MarkupType.Delimiter, textEnd, removedRanges, false, null, null));
                        tags.Add(new MarkupTag(MarkupType.LinkUrl, textEnd, removedRanges, true, target, null));
                        tags.Add(new MarkupTag(MarkupType.LinkUrl, textEnd + urlLength, removedRanges, false, null, null));
                    }
                    line = new string(masked);
                }

                // Each label's inner characters, without its first and last, are blanked. The
                // whole match gets both a Delimiter and a BlockLabel tag, and group 1 is stored as
                // the label value.
                matches = BlockLabelRegex.Matches(line);
                if (matches.Count > 0)
                {
                    char[] masked = line.ToCharArray();
                    foreach (Match match in matches)
                    {
                        for (int i = match.Groups[0].Index + 1; i < match.Groups[0].Index + match.Groups[0].Length - 1; i++)
                        {
                            masked[i] = ' ';
                        }
                        string label = match.Groups[1].Value;
                        int labelStart = match.Groups[0].Index;
                        tags.Add(new MarkupTag(MarkupType.Delimiter, labelStart, removedRanges, true, null, null));
                        tags.Add(new MarkupTag(MarkupType.Delimiter, labelStart + match.Groups[0].Length, removedRanges, false, null, null));
                        tags.Add(new MarkupTag(MarkupType.BlockLabel, labelStart, removedRanges, true, null, label));
                        tags.Add(new MarkupTag(MarkupType.BlockLabel, labelStart + match.Groups[0].Length, removedRanges, false, null, null));
                    }
                    line = new string(masked);
                }

                matches = EntityRegex.Matches(line);
                if (matches.Count > 0)
                {
                    foreach (Match match in matches)
                    {
                        int entityStart = match.Groups[0].Index;
                        tags.Add(new MarkupTag(MarkupType.Entity, entityStart, removedRanges, true, null, null));
                        tags.Add(new MarkupTag(MarkupType.Entity, entityStart + match.Groups[0].Length, removedRanges, false, null, null));
                    }
                }
            }

            // Autolinks are found even without inline parsing when AutoLinksAlways is set. URL
            // tags start one character after the match start. The mail and domain passes run only
            // with ExtendedAutoLinks. Each found address is overwritten with 'x' so the next pass
            // cannot claim it again.
            if (parseInline || ParserSettings.AutoLinksAlways)
            {
                if (line.Length < MaxAutoLinkLength)
                {
                    matches = RegexHelper.UrlRegex.Matches(line);
                    if (matches.Count > 0)
                    {
                        char[] masked = line.ToCharArray();
                        foreach (Match match in matches)
                        {
                            string url = line.Substring(match.Index + 1, match.Length - 1);
                            url = Unescape(url);
                            for (int i = match.Index; i < match.Index + match.Length; i++)
                            {
                                masked[i] = 'x';
                            }
                            tags.Add(new MarkupTag(MarkupType.AutoLink, match.Index + 1, removedRanges, true, url, null));
                            tags.Add(new MarkupTag(MarkupType.AutoLink, match.Index + match.Length, removedRanges, false, null, null));
                        }
                        line = new string(masked);
                    }

                    if (ParserSettings.ExtendedAutoLinks)
                    {
                        matches = RegexHelper.MailRegex.Matches(line);
                        if (matches.Count > 0)
                        {
                            char[] masked = line.ToCharArray();
                            foreach (Match match in matches)
                            {
                                int addressStart = match.Groups[1].Index;
                                int addressLength = match.Groups[1].Length;
                                string url = Unscramble("", "") + original.Substring(addressStart, addressLength);
                                url = Unescape(url);
                                for (int i = addressStart; i < addressStart + addressLength; i++)
                                {
                                    masked[i] = 'x';
                                }
                                tags.Add(new MarkupTag(MarkupType.AutoLink, addressStart, removedRanges, true, url, null));
                                tags.Add(new MarkupTag(MarkupType.AutoLink, addressStart + addressLength, removedRanges, false, null, null));
                            }
                            line = new string(masked);
                        }

                        matches = RegexHelper.DomainRegex.Matches(line);
                        if (matches.Count > 0)
                        {
                            char[] masked = line.ToCharArray();
                            foreach (Match match in matches)
                            {
                                // Whitespace around the domain match is left outside the tag. The
                                // trim offset moves the start onto the first domain character.
                                string trimmed = match.Value.Trim();
                                int trimOffset = match.Value.IndexOf(trimmed);
                                int domainStart = match.Index + trimOffset;
                                int domainLength = trimmed.Length;
                                string url = Unscramble("µ\u00AD£ì", "\u009F_ÄýîdÄ¥") + original.Substring(domainStart, domainLength);
                                url = Unescape(url);
                                for (int i = domainStart; i < domainStart + domainLength; i++)
                                {
                                    masked[i] = 'x';
                                }
                                tags.Add(new MarkupTag(MarkupType.AutoLink, domainStart, removedRanges, true, url, null));
                                tags.Add(new MarkupTag(MarkupType.AutoLink, domainStart + domainLength, removedRanges, false, null, null));
                            }
                            line = new string(masked);
                        }
                    }
                }
            }

            // The current definition is applied again and again until FindMarkupPair fails, and
            // only then does the next definition start from searchStart. A definition is used only
            // when inline parsing is on or it is AlwaysActive. An unclosed pair gets no closing
            // Delimiter tag, and its end marker counts as empty.
            if (definitions != null)
            {
                int definitionIndex = 0;
                int searchFrom = searchStart;
                while (definitionIndex < definitions.Length)
                {
                    MarkupDefinition definition = definitions[definitionIndex];
                    string startMarker = definition.StartMarker;
                    string endMarker = definition.EndMarker;
                    if (parseInline || definition.AlwaysActive)
                    {
                        if (FindMarkupPair(line, startMarker, endMarker, searchFrom, definition.IgnoreDetached, definition.EndsAtWhitespace, ignoreSurroundings || definition.IgnoreSurroundings, out int startIndex, out int endIndex, out bool closed))
                        {
                            tags.Add(new MarkupTag(definition.Type, startIndex + startMarker.Length, removedRanges, true, null, null));
                            tags.Add(new MarkupTag(definition.Type, endIndex, removedRanges, false, null, null));
                            tags.Add(new MarkupTag(MarkupType.Delimiter, startIndex, removedRanges, true, null, null));
                            tags.Add(new MarkupTag(MarkupType.Delimiter, startIndex + startMarker.Length, removedRanges, false, null, null));
                            if (definition.Type == MarkupType.Block)
                            {
                                tags.Add(new MarkupTag(MarkupType.BlockStart, startIndex, removedRanges, true, null, null));
                                tags.Add(new MarkupTag(MarkupType.BlockStart, startIndex + startMarker.Length, removedRanges, false, null, null));
                            }
                            if (closed)
                            {
                                tags.Add(new MarkupTag(MarkupType.Delimiter, endIndex, removedRanges, true, null, null));
                                tags.Add(new MarkupTag(MarkupType.Delimiter, endIndex + endMarker.Length, removedRanges, false, null, null));
                                if (definition.Type == MarkupType.Block)
                                {
                                    tags.Add(new MarkupTag(MarkupType.BlockEnd, endIndex, removedRanges, true, null, null));
                                    tags.Add(new MarkupTag(MarkupType.BlockEnd, endIndex + endMarker.Length, removedRanges, false, null, null));
                                }
                            }
                            else
                            {
                                endMarker = "";
                            }

                            // With identical markers the next search starts past the closing
                            // position. With different markers it resumes right after the opening
                            // marker, so a nested pair of the same definition can still be found.
                            if (startMarker == endMarker)
                                searchFrom = endIndex + 1;
                            else
                                searchFrom = startIndex + startMarker.Length;

                            // The found markers become HiddenMarker characters without changing
                            // the length, so neither the next search nor later definitions can
                            // pair them again. For example, one-character markers found at 2 and 6
                            // give a type tag from 3 to 6, Delimiter tags at 2 to 3 and 6 to 7,
                            // and both positions hidden.
                            StringBuilder hidden = new StringBuilder();
                            hidden.Append(line.Substring(0, startIndex));
                            for (int i = 0; i < startMarker.Length; i++)
                            {
                                hidden.Append(HiddenMarker);
                            }
                            int innerLength = endIndex - (startIndex + startMarker.Length);
                            hidden.Append(line.Substring(startIndex + startMarker.Length, innerLength));
                            for (int i = 0; i < endMarker.Length; i++)
                            {
                                hidden.Append(HiddenMarker);
                            }
                            hidden.Append(line.Substring(endIndex + endMarker.Length));
                            line = hidden.ToString();
                        }
                        else
                        {
                            definitionIndex++;
                            searchFrom = searchStart;
                        }
                    }
                    else
                    {
                        definitionIndex++;
                        searchFrom = searchStart;
                    }
                }
            }

            tags.Sort();
            CarryLinkTargets(tags);
            return tags;
        }

        /// <summary>
        /// Runs after sorting. A LinkTarget start tag that directly follows a LinkText or AutoLink
        /// start tag at the same position takes that tag's Link value, so a link target has the URL
        /// of the element it shares a position with.
        /// </summary>
        private static void CarryLinkTargets(List<MarkupTag> tags)
        {
            for (int i = 1; i < tags.Count; i++)
            {
                MarkupTag previous = tags[i - 1];
                MarkupTag current = tags[i];
                if (previous.Position == current.Position && previous.IsStart && current.IsStart && current.Type == MarkupType.LinkTarget)
                {
                    if (previous.Type == MarkupType.LinkText || previous.Type == MarkupType.AutoLink)
                    {
                        tags[i] = new MarkupTag(tags[i].Type, tags[i].Position, tags[i].IsStart, previous.Link, tags[i].Value);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the positions and lengths of the opening and closing markers of each pair of the
        /// given type that holds no visible content. Content counts only when the position moves
        /// forward while inside the type and outside every Delimiter. For example, a start tag and
        /// end tag both at 5 give ranges (5 - markerLength, markerLength) and (5, markerLength).
        /// StartMarker length is used for both markers.
        /// </summary>
        internal static List<Tuple<int, int>> FindEmptyMarkupRanges(MarkupType type, string text, LineType lineType, int level, int contentStart, MarkupDefinition[] definitions)
        {
            List<Tuple<int, int>> ranges = new List<Tuple<int, int>>();
            MarkupDefinition definition = definitions.FirstOrDefault(candidate => candidate.Type == type);
            if (definition == null)
            {
                return ranges;
            }

            int markerLength = definition.StartMarker.Length;

            List<MarkupTag> tags = ParseMarkup(text, lineType, level, contentStart, definitions, true, false, -1);
            int delimiterDepth = 0;
            int typeDepth = 0;
            bool hasContent = false;
            int position = 0;
            int openedAt = 0;
            int closedAt = 0;
            foreach (MarkupTag tag in tags)
            {
                if (tag.Position > position)
                {
                    position = tag.Position;
                    // The check uses the depths from before the tags at the new position, so it
                    // judges the stretch between the previous and current positions.
                    hasContent |= delimiterDepth == 0 && typeDepth > 0;
                }

                if (tag.Type == MarkupType.Delimiter)
                {
                    delimiterDepth += tag.IsStart ? 1 : -1;
                }
                else if (tag.Type == type)
                {
                    typeDepth += tag.IsStart ? 1 : -1;
                    if (typeDepth > 0)
                    {
                        openedAt = position;
                        hasContent = false;
                    }
                    else
                    {
                        closedAt = position;
                        if (!hasContent)
                        {
                            ranges.Add(new Tuple<int, int>(openedAt - markerLength, markerLength));
                            ranges.Add(new Tuple<int, int>(closedAt, markerLength));
                        }
                    }
                }
            }

            return ranges;
        }

        /// <summary>
        /// Default gives an empty string. The other values join a shared lead text and an
        /// alignment-specific text, and any other enum value throws.
        /// </summary>
        internal static string GetAlignmentStyle(Alignment alignment)
        {
            if (alignment == Alignment.Default)
                return "";
            string style = Unscramble("óëíè\u008EËÝÑØ¨÷", "\u000C\u0008¹¹u\u0093]y-õØ");
            switch (alignment)
            {
                case Alignment.Left:
                    return style + Unscramble("««³¨", "t\u0081ù×t\u0098¬Ma");
                case Alignment.Center:
                    return style + Unscramble("", "");
                case Alignment.Right:
                    return style + Unscramble("¢¾¹\u008D\u0098", "\u009Cu\u0008¶Eç");
                default:
                    throw new Exception(Unscramble("^pSM_S%h%#.\u0010\u0002\u0014\u0010ãæúüóÍ", "I¥cÄÙ]"));
            }
        }

        internal static string GetAlignmentTag(Alignment alignment)
        {
            if (alignment == Alignment.Default)
                return "";
            switch (alignment)
            {
                case Alignment.Left:
                    return Unscramble("", "EWö\u001E*tÒ\u0011Ê·7X1");
                case Alignment.Center:
                    return Unscramble("", "");
                case Alignment.Right:
                    return Unscramble("W :(?3I\u0007\u0017\u001Fô½ïàèÌ", "{\r\u0089(0.½P¨%M");
                default:
                    throw new Exception(Unscramble("", ""));
            }
        }

        /// <summary>
        /// Needs exact, case-sensitive equality, unlike ParseAlignment, which ignores case.
        /// </summary>
        internal static bool IsAlignmentMarker(string text)
        {
            return text == LeftAlignMarker || text == CenterAlignMarker || text == RightAlignMarker;
        }

        /// <summary>
        /// Left, Center and Right are tested in that order, ignoring case. rest loses only the
        /// matched marker, and with no marker rest is the whole line.
        /// </summary>
        public static Alignment ParseAlignment(string line, out string rest)
        {
            if (line.StartsWith(LeftAlignMarker, StringComparison.OrdinalIgnoreCase))
            {
                rest = line.Substring(LeftAlignMarker.Length);
                return Alignment.Left;
            }
            if (line.StartsWith(CenterAlignMarker, StringComparison.OrdinalIgnoreCase))
            {
                rest = line.Substring(CenterAlignMarker.Length);
                return Alignment.Center;
            }
            if (line.StartsWith(RightAlignMarker, StringComparison.OrdinalIgnoreCase))
            {
                rest = line.Substring(RightAlignMarker.Length);
                return Alignment.Right;
            }
            rest = line;
            return Alignment.Default;
        }

        internal static string GetLinePrefixText(string line)
        {
            CountLeadingMarkers(line, out string withoutMarkers);
            string markers = line.Substring(0, line.Length - withoutMarkers.Length);
            if (IsCodeLine(withoutMarkers))
            {
                return markers + Unscramble("¡¨¯¶", "]äþ@\u000CTÜý");
            }

            Alignment alignment = ParseAlignment(withoutMarkers, out string content);
            string alignmentMarker = "";
            switch (alignment)
            {
                case Alignment.Left:
                    alignmentMarker = LeftAlignMarker;
                    break;
                case Alignment.Right:
                    alignmentMarker = RightAlignMarker;
                    break;
                case Alignment.Center:
                    alignmentMarker = CenterAlignMarker;
                    break;
                case Alignment.Default:
                    break;
            }

            BulletKind bulletKind = GetBulletKind(content, out int indentLevel);
            string bullet = "";
            if (bulletKind != BulletKind.None)
            {
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < indentLevel; i++)
                {
                    builder.Append(Unscramble("Û", "°A\"¾\u009E}Xá\u0084"));
                }
                switch (bulletKind)
                {
                    case BulletKind.Unordered:
                        builder.Append(Unscramble("%6", ""));
                        break;
                    case BulletKind.Todo:
                    case BulletKind.Done:
                        builder.Append(Unscramble("BV", "÷cä/«\u008D\u0007b.ùþ"));
                        break;
                    case BulletKind.Ordered:
                        int number = ParseOrderedNumber(content);
                        builder.Append(string.Format("{0}", number) + Unscramble("µ\u0082", ""));
                        break;
                }
                bullet = builder.ToString();
            }

            return markers + alignmentMarker + bullet;
        }

        /// <summary>
        /// Table lines have no prefix. For other lines, a heading right after the standard prefix
        /// adds its level plus one.
        /// </summary>
        internal static int GetPrefixLength(string line)
        {
            if (TryGetColumnCount(line, out _))
                return 0;
            string prefix = GetLinePrefixText(line);
            int headingLevel = GetHeadingLevel(line.Substring(prefix.Length));
            if (headingLevel > 0)
                return prefix.Length + headingLevel + 1;
            return prefix.Length;
        }

        /// <summary>
        /// Adds three lengths: the markers and alignment found by ParseLineType, the tabs that
        /// follow, and whatever GetPrefixLength finds in the rest. content is the text after all
        /// three.
        /// </summary>
        internal static int SplitLinePrefix(string line, out string content)
        {
            ParseLineType(line, false, out _, out _, out int prefixLength, out _, null);
            int tabs = 0;
            while (prefixLength + tabs < line.Length && line[prefixLength + tabs] == '\t')
                tabs++;
            line = line.Substring(prefixLength + tabs);
            int contentPrefix = GetPrefixLength(line);
            content = line.Substring(contentPrefix);
            return prefixLength + tabs + contentPrefix;
        }

        /// <summary>
        /// Finds the next start marker from searchFrom and then its end, ignoring case. It returns
        /// true only when an end position was set. closed tells whether a real end marker was found
        /// or the pair just stopped. Pairs that start too close to the end of the text to fit an
        /// end marker are rejected.
        /// </summary>
        public static bool FindMarkupPair(string text, string startMarker, string endMarker, int searchFrom, bool ignoreDetached, bool endAtWhitespace, bool ignoreSpacing, out int startIndex, out int endIndex, out bool closed)
        {
            startIndex = endIndex = -1;
            closed = false;
            bool differentMarkers = endMarker != startMarker;
            // Despite the name, when this is set a start candidate is rejected if it is at index 0
            // or has whitespace before it.
            bool needsLeadingSpace = !ignoreDetached & endAtWhitespace;
            while (startIndex == -1)
            {
                startIndex = text.IndexOf(startMarker, searchFrom, StringComparison.OrdinalIgnoreCase);
                if (startIndex == -1)
                    break;
                bool skip = false;
                if (ignoreDetached && IsStandalone(text, startMarker, startIndex))
                    skip = true;
                if (!differentMarkers && !ignoreSpacing && startIndex + startMarker.Length < text.Length && CharacterClasses.IsWhitespace(text[startIndex + startMarker.Length]))
                    skip = true;
                if (needsLeadingSpace)
                {
                    if (startIndex == 0 || CharacterClasses.IsWhitespace(text[startIndex - 1]))
                        skip = true;
                }
                if (skip)
                {
                    searchFrom = startIndex + startMarker.Length;
                    startIndex = -1;
                }
            }

            if (startIndex != -1 && startIndex < text.Length - endMarker.Length)
            {
                searchFrom = startIndex + endMarker.Length;
                // In word mode the end marker must be one character or the method throws. The scan
                // stops at that character, where the pair is closed, or at whitespace, where it is
                // unclosed. An unclosed pair ends at the last punctuation character seen, or at
                // the whitespace if there was none. With neither marker nor whitespace before the
                // end, it ends at the last punctuation or at the text length.
                if (endAtWhitespace)
                {
                    if (endMarker.Length != 1)
                        throw new Exception(Unscramble("", "¦±p\u0001¦\u0092MÞq#è\u0004Q¾\u0095êt"));
                    int lastPunctuation = -1;
                    for (; searchFrom < text.Length; searchFrom++)
                    {
                        char c = text[searchFrom];
                        if (c == endMarker[0])
                        {
                            endIndex = searchFrom;
                            closed = true;
                            break;
                        }
                        if (CharacterClasses.IsPunctuation(c))
                        {
                            lastPunctuation = searchFrom;
                        }
                        else if (CharacterClasses.IsWhitespace(c))
                        {
                            closed = false;
                            if (lastPunctuation != -1)
                            {
                                endIndex = lastPunctuation;
                                break;
                            }
                            endIndex = searchFrom;
                            break;
                        }
                    }
                    if (endIndex == -1)
                    {
                        closed = false;
                        if (lastPunctuation != -1)
                            endIndex = lastPunctuation;
                        else
                            endIndex = text.Length;
                    }
                }
                else
                {
                    closed = true;
                    while (endIndex == -1)
                    {
                        endIndex = text.IndexOf(endMarker, searchFrom, StringComparison.OrdinalIgnoreCase);
                        if (endIndex == -1)
                            break;
                        bool skip = false;
                        if (ignoreDetached && IsStandalone(text, endMarker, endIndex))
                            skip = true;
                        if (!differentMarkers)
                        {
                            if (!ignoreSpacing && endIndex > 0 && CharacterClasses.IsWhitespace(text[endIndex - 1]))
                                skip = true;
                        }
                        else
                        {
                            // With different markers, the end is rejected while the text before it
                            // holds more start markers than end markers, which balances one level
                            // of nesting. For example, with hypothetical markers ( and ) in
                            // "(a(b)c)", the ) at 4 follows "a(b" and is skipped, and the ) at 6
                            // is accepted.
                            string inner = text.Substring(searchFrom, endIndex - searchFrom);
                            int openCount = CountOccurrences(startMarker, inner);
                            int closeCount = CountOccurrences(endMarker, inner);
                            if (openCount > closeCount)
                                skip = true;
                        }
                        if (skip)
                        {
                            searchFrom = endIndex + endMarker.Length;
                            endIndex = -1;
                        }
                    }
                }
            }

            return !(endIndex == -1);
        }

        /// <summary>
        /// A marker is standalone only when both sides are separators. For a one-character marker,
        /// the same character next to it also counts. At either end of the text the missing side
        /// counts as not separated, so the result there is false.
        /// </summary>
        private static bool IsStandalone(string text, string marker, int index)
        {
            bool separatedBefore = false;
            bool separatedAfter = false;
            if (index > 0)
            {
                if (CharacterClasses.IsSeparator(text[index - 1]) || text[index - 1] == marker[0] && marker.Length == 1)
                    separatedBefore = true;
            }
            if (index < text.Length - marker.Length)
            {
                if (CharacterClasses.IsSeparator(text[index + marker.Length]) || text[index + marker.Length] == marker[0] && marker.Length == 1)
                    separatedAfter = true;
            }
            return separatedBefore & separatedAfter;
        }

        /// <summary>
        /// Counts overlapping occurrences with ordinal comparison; "aaa" holds "aa" twice.
        /// </summary>
        private static int CountOccurrences(string value, string text)
        {
            int count = 0;
            for (int i = 0; i <= text.Length - value.Length; i++)
            {
                if (text.Substring(i, value.Length) == value)
                    count++;
            }
            return count;
        }

        public static TextStyle ParseStyle(string html)
        {
            TextStyle style = new TextStyle();
            ApplyStyle(style, html);
            return style;
        }

        /// <summary>
        /// A two-character lead sends the rest to SKColor.TryParse. With the single-character lead,
        /// seven characters are parsed the same way, and nine characters are read as hex pairs in
        /// the order red, green, blue, alpha. Any other shape or any parse failure leaves
        /// SKColor.Empty.
        /// </summary>
        private static SKColor ParseColor(string value)
        {
            var color = SKColor.Empty;
            if (value.StartsWith(Unscramble("\u0001\n", "\u001DU°þ¶éY")))
            {
                SKColor.TryParse(value.Substring(2), out color);
            }

            else if (value.StartsWith(Unscramble("+", "")))
            {
                if (value.Length == 7)
                {
                    SKColor.TryParse(value.Substring(1), out color);
                }

                else if (value.Length == 9)
                {
                    try
                    {
                        byte red = byte.Parse(value.Substring(1, 2),
                            NumberStyles.HexNumber);
                        byte green = byte.Parse(value.Substring(3, 2),
                            NumberStyles.HexNumber);
                        byte blue = byte.Parse(value.Substring(5, 2),
                            NumberStyles.HexNumber);
                        byte alpha = byte.Parse(value.Substring(7, 2),
                            NumberStyles.HexNumber);
                        color = new SKColor(red, green,
                            blue, alpha);
                    }

                    catch
                    {
                    }
                }
            }

            return color;
        }
        /// <summary>
        /// Reads the attribute value after its seven-character opening up to the closing text. It
        /// splits that value on ';' and each declaration on ':'. A declaration that does not split
        /// into exactly two parts, such as one whose value holds a colon, is skipped. The
        /// lowercased property is matched against four names, and any other property is ignored.
        /// </summary>
        public static void ApplyStyle(TextStyle style, string html)
        {
            if (html == null)
                return;

            int styleStart = html.IndexOf(Unscramble("uymwG\u0014\u0012", "þ\u0088Ö§\u008FAÑ´"), StringComparison.OrdinalIgnoreCase);
            if (styleStart == -1)
                return;

            int styleEnd = html.IndexOf(Unscramble("4", ""), styleStart + 7, StringComparison.OrdinalIgnoreCase);
            if (styleEnd == -1)
                return;

            string[] declarations = html.Substring(styleStart + 7, styleEnd - (styleStart + 7)).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string declaration in declarations)
            {
                string[] parts = declaration.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 2)
                    continue;

                string property = parts[0].Trim().ToLower();
                string value = parts[1].Trim();

                switch (property)
                {
                    case "background-color":
                        style.BackgroundColor = ParseColor(value);
                        break;
                    case "color":
                        style.Color = ParseColor(value);
                        break;
                    case "font-family":
                        style.FontFamily = value;
                        break;
                    case "font-size":
                        style.FontSize = value;
                        break;
                }
            }
        }
        /// <summary>
        /// Succeeds only when exactly one link spans the entire text, and then returns its group 2.
        /// </summary>
        public static bool TryGetSingleLink(string text, out string target)
        {
            List<LinkParsing.LinkMatch> links = LinkParser.FindAll(text);
            if (links.Count == 1 && links[0].Index == 0 && links[0].Length == text.Length)
            {
                target = links[0].Groups[2].Value;
                return true;
            }
            target = null;
            return false;
        }
        public static bool ContainsLink(string text) => LinkParser.FindAll(text).Count > 0;

        public static bool TryGetSingleNamedLink(string text, out string name, out string target)
        {
            List<LinkParsing.LinkMatch> links = NamedLinkParser.FindAll(text);
            if (links.Count == 1 && links[0].Index == 0 && links[0].Length == text.Length)
            {
                name = links[0].Groups[1].Value;
                target = links[0].Groups[2].Value;
                return true;
            }
            name = null;
            target = null;
            return false;
        }
        internal static void FindNamedLinks(
            string text,
            LinkFound found)
        {
            foreach (LinkParsing.LinkMatch link in
            NamedLinkParser.FindAll(text)
            )
            {
                found.Invoke(link);
            }
        }
        /// <summary>
        /// Escapes are masked first so they are not reported; the length is kept, so reported
        /// indices fit the caller's text. Unlike ParseMarkup, no pass masks what an earlier pass
        /// found, so reported ranges can overlap. Reference matches report capture group 8 and are
        /// left out when skipReferences is set. Named links report only their URL part.
        /// </summary>
        internal static void FindTextElements(
            string text,
            bool skipReferences,
            TextFound found)
        {
            text = MaskEscapedCharacters(text);
            ReportLinks(text, found);
            ReportMatches(text, found, BlockLabelRegex);
            ReportMatches(text, found, InlineTagRegex);
            ReportMatches(text, found, EntityRegex);
            ReportMatches(text, found, CommandRegex);
            if (!skipReferences)
                ReportMatches(text, found, ReferenceRegex, 8);
            foreach (LinkParsing.LinkMatch link in
            NamedLinkParser.FindAll(text)
            )
            {
                var urlStart = link.Groups[1].Index +
                               link.Groups[1].Length + 1;
                found(urlStart,
                    link.Length -
                    (link.Groups[1].Length + 2),
                    link.Value);
            }
        }
        /// <summary>
        /// With group -1 the whole match range is reported. Otherwise the group's range is
        /// reported, but the text passed is always the whole match.
        /// </summary>
        private static void ReportMatches(
            string text,
            TextFound found,
            Regex regex,
            int group = -1)
        {
            foreach (Match match in regex.Matches(text))
            {
                if (group != -1)
                    found.Invoke(
                        match.Groups[group].Index,
                        match.Groups[group].Length,
                        match.Value);
                else
                    found.Invoke(
                        match.Index,
                        match.Length,
                        match.Value);
            }
        }

        private static void ReportLinks(
            string text,
            TextFound found,
            int group = -1)
        {
            foreach (LinkParsing.LinkMatch link in
            LinkParser.FindAll(text)
            )
            {
                if (group != -1)
                    found.Invoke(
                        link.Groups[group].Index,
                        link.Groups[group].Length,
                        link.Value);
                else
                    found.Invoke(
                        link.Index,
                        link.Length,
                        link.Value);
            }
        }

        internal static bool HasLinks(string text) => LinkParser.FindAll(text).Count > 0;

        /// <summary>
        /// Splits on the column separator, with 1 and MaxColumns passed to RegexHelper.Split. When
        /// the line has a terminator and raw is false, the terminator is appended to every column
        /// that lacks U+F400.
        /// </summary>
        public static string[] SplitColumns(string line, bool raw = false)
        {
            string[] columns = RegexHelper.Split(ColumnSeparatorRegex, line, 1, MaxColumns);
            if (ColumnFormatting.TryGetTerminator(line, out char? terminator) && !raw)
            {
                for (int i = 0; i < columns.Length; i++)
                {
                    if (!StringExtensions.Contains(columns[i], '\uF400'))
                    {
                        columns[i] += terminator.Value.ToString();
                    }
                }
            }


            return columns;
        }

        /// <summary>
        /// Each offset adds the previous column's length plus one for the separator; columns "ab"
        /// and "c" give offsets 0 and 3. The array has one slot more than there are columns.
        /// </summary>
        public static int[] GetColumnOffsets(string line, bool raw = false)
        {
            string[] columns = SplitColumns(line, raw);
            int[] offsets = new int[columns.Length + 1];
            int offset = 0;
            for (int i = 0; i < columns.Length; i++)
            {
                offsets[i] = offset;
                offset += columns[i].Length + 1;
            }

            return offsets;
        }

        /// <summary>
        /// Returns false instead of throwing when the range would fall outside text, and otherwise
        /// compares ordinally.
        /// </summary>
        public static bool MatchesAt(this string text, string value, int index)
        {
            if (index < 0 || index + value.Length > text.Length)
                return false;

            return value ==
                   text.Substring(index, value.Length);
        }
        /// <summary>
        /// The first Block pair, from its start marker through its end marker, is overwritten with
        /// HiddenMarker characters of the same length, so a label inside the block is not found.
        /// The label search then runs on the hidden copy, and because the length is kept,
        /// labelStart is still valid for the caller's text.
        /// </summary>
        internal static string FindBlockLabelText(
            string text,
            out int labelStart,
            out int labelLength)
        {
            MarkupDefinition definition = BlockDefinition;
            bool found = FindMarkupPair(text,
                definition.StartMarker,
                definition.EndMarker, 0, definition.IgnoreDetached,
                definition.EndsAtWhitespace, definition.IgnoreSurroundings, out int blockStart,
                out int blockEnd,
                out _);
            if (found)
            {
                blockEnd += definition.EndMarker.Length;
                string before = text.Substring(0, blockStart);
                string hidden = new string(HiddenMarker[0], blockEnd - blockStart);
                string after = text.Substring(blockEnd);
                text = before +
                       hidden +
                       after;
            }

            Match match = BlockLabelRegex.Match(text);
            if (!match.Success)
            {
                labelStart = -1;
                labelLength = 0;
                return null;
            }

            labelStart = match.Index;
            labelLength = match.Length;
            return match.Value;
        }
        public static BlockLabel ParseBlockLabel(string text, out int labelStart, out int labelLength)
        {
            string labelText = FindBlockLabelText(text, out labelStart, out labelLength);
            if (labelText == null)
                return null;
            return BlockLabel.Parse(labelText);
        }
        /// <summary>
        /// On no match, labelStart and labelLength are both -1. Otherwise the matched text is
        /// parsed again, and labelStart is moved by the match index so it points into the original
        /// text.
        /// </summary>
        public static BlockLabel ParseTrailingBlockLabel(string text, out int labelStart, out int labelLength)
        {
            labelStart = -1;
            labelLength = -1;
            Match match = TrailingBlockLabelRegex.Match(text);
            if (!match.Success)
                return null;
            BlockLabel label = ParseBlockLabel(match.Value, out labelStart, out labelLength);
            labelStart = labelStart + match.Index;
            return label;
        }
        public static void ForEachLinkTarget(string text, Action<int, string> action)
        {
            foreach (LinkParsing.LinkMatch link in LinkParser.FindAll(text))
                action.Invoke(link.Groups[2].Index, link.Groups[2].Value);
        }
        internal static void ForEachLinkSpan(string text, Action<int, string> action)
        {
            foreach (LinkParsing.LinkMatch link in LinkParser.FindAll(text))
                action.Invoke(link.Index, link.Value);
        }
        /// <summary>
        /// Each link is rebuilt. When its target, without any '#' part, is neither a URL nor an
        /// existing file but does exist under basePath, the rebuilt link uses basePath joined to
        /// the full target, anchor included. Otherwise the target is kept as it was. File.Exists
        /// reads the file system for every link.
        /// </summary>
        public static string ResolveLinkPaths(string text, string basePath)
        {
            return LinkParser.Replace(text, link =>
            {
                string result;
                string target = link.Groups[2].Value;
                int anchorIndex = target.IndexOf('#');
                string path = anchorIndex == -1 ? target : target.Remove(anchorIndex);
                if (!RegexHelper.IsUrl(path) && !File.Exists(path) && File.Exists(basePath + Unscramble("z", "\u0010íhî") + path))
                {
                    result = Unscramble("v\u0005", "") + link.Groups[1].Value + Unscramble("ý\u008F", "") + basePath + Unscramble(" ", "") + target + Unscramble("\u007F", "¸n\u008C¢ºñÁH¡\u0006Ô\u008D5°");
                }
                else
                {
                    result = Unscramble("\u0097æ", "") + link.Groups[1].Value + Unscramble("F\n", "") + target + Unscramble("\u0004", "");
                }
                return result;
            }, -1, 0);
        }
        public static string StripLinePrefix(string line, out LineType lineType, out string prefix)
        {
            return line.Substring(GetLinePrefixLength(line, out lineType, out prefix));
        }
        public static int GetLinePrefixLength(string line, out LineType lineType, out string prefix)
        {
            lineType = ParseLineType(line, false, out _, out _, out int prefixLength, out int indentLevel, null);
            int markerLength = 0;
            if (lineType == LineType.BulletDone || lineType == LineType.BulletUnordered || lineType == LineType.BulletTodo)
            {
                markerLength = 2;
            }
            else if (lineType == LineType.BulletOrdered)
            {
                markerLength = line.IndexOf(Unscramble("av", "")) + 2 - prefixLength - indentLevel;
            }
            else if (lineType >= LineType.H1 && lineType <= LineType.H6)
            {
                markerLength = (int)lineType - (int)LineType.H1 + 2;
            }
            if (markerLength > 0)
                prefix = line.Substring(prefixLength + indentLevel, markerLength);
            else
                prefix = "";
            return markerLength + prefixLength + indentLevel;
        }
        /// <summary>
        /// The seed is the sum of the first four key characters cast to char. Because % binds
        /// tighter than ^, character i is XORed with (seed + 7i) % 255. For example, seed 300 and i
        /// = 2 give (300 + 14) % 255 = 59. The result has the same length as value, and applying
        /// the transform twice with the same key restores the input.
        /// </summary>
        private static string Unscramble(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Start is the first index inside the delimiters and End is the index where the closing
        /// delimiter begins; for math ranges DelimiterLength is 2.
        /// </summary>
        public struct CodeSpan
        {
            public readonly int Start;
            public readonly int End;
            public readonly int DelimiterLength;
            public CodeSpan(int start, int end, int delimiterLength)
            {
                Start = start;
                End = end;
                DelimiterLength = delimiterLength;
            }
        }
        public class CodeSpanList
        {
            private List<CodeSpan> spans = new List<CodeSpan>();

            public List<CodeSpan> Spans
            {
                get => spans;
            }
            public void Add(int start, int end, int delimiterLength)
            {
                spans.Add(new CodeSpan(start, end, delimiterLength));
            }
            /// <summary>
            /// The end is inclusive, so a span (4, 7) covers positions 4 through 7, including the
            /// first closing delimiter character.
            /// </summary>
            public bool Covers(int position)
            {
                return spans.Any(span => {
                    return span.Start <= position && !(span.End < position);
                });
            }
            /// <summary>
            /// Writes each span's start and end with joining texts between them, in the order the
            /// spans were added.
            /// </summary>
            public override string ToString()
            {
                StringBuilder result = new StringBuilder();
                foreach (CodeSpan span in spans)
                {
                    result.Append(span.Start.ToString() + Unscramble("ý", "¶ñ\u0005\u001AÃó") + span.End.ToString() + Unscramble("\u001C\u0017", ""));
                }
                return result.ToString();
            }
            /// <summary>
            /// A private copy of the outer transform with the same seed rule and per-index XOR.
            /// </summary>
            private static string Unscramble(string value, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = value.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
                }
                return new string(chars);
            }
        }
    }
}
