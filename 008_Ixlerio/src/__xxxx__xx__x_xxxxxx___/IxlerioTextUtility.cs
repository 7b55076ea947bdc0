using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using HtmlAgilityPack;
using Ixlerio._________________________________;
using Ixlerio.___xxx_xx___x_________xxx_;
using Ixlerio._x____________xxxx_;
using Ixlerio._xxxxxx_____x___xxx_x_;
using Ixlerio._xxx_x_x_x_x__xxx____x;
using ReverseMarkdown;
using SkiaSharp;
using WelreLio;
using WelreLio._xxxxxxxxx_xx________x__;
using WelreLio._xxxxxxxxx_xx________x__._x_x_xx__xx_xxxx__x_xxxx;
using WelreLio._xxxxxxxxx_xx________x__._x_x_xx__xx_xxxx__x_xxxx._xxxxx____x__xx__x_xx_;

namespace Ixlerio.__xxxx__xx__x_xxxxxx___ {
    /// <summary>
    /// Static field initializers run in declaration order before the static constructor body, so a
    /// pattern or regex field may build only on fields declared above it, as SoftTabLinePattern and
    /// the compiled regexes do.
    /// </summary>
    public static class IxlerioTextUtility
    {
        /// <summary>
        /// FindHotspots appends one copy of this string for every character of a matched tag
        /// marker, and FindSoftTab repeats its first character across an embed span. Offsets in the
        /// working string stay aligned with the input only while this is a single character.
        /// </summary>
        public readonly static string FillerText = Decode("\"", "");

        /// <summary>
        /// Stands in for a whole hard-tab match inside FindHotspots, which records the start and
        /// the number of characters dropped (match length minus this length) in hardTabRanges.
        /// </summary>
        private readonly static string HardTabReplacement = Decode("ü", "");

        /// <summary>
        /// Compiled into SoftTabRegex and also used as the front part of SoftTabLinePattern;
        /// FindHotspots reads group 1 of each match as the soft tab's name.
        /// </summary>
        private readonly static string SoftTabPattern = "";

        /// <summary>
        /// Matched by IsTableRow, which cuts a row at the first match before testing for table
        /// dividers, and by ParseSoftTabLine.
        /// </summary>
        private readonly static string SoftTabLinePattern = SoftTabPattern + Decode("\u0016", "]y\u0019BÄ\u0083");

        /// <summary>
        /// UrlRegex marks whole matches as link spans in FindHotspots and reports them in FindText.
        /// </summary>
        private readonly static string UrlPattern = Decode("ß¢óêþÏÃ\u008Eçí\u0095ÿùôÚ°Ú", "¿½µP");

        /// <summary>
        /// LinkRegex is read only by FindText, which reports group 8 of each match instead of the
        /// whole match.
        /// </summary>
        private readonly static string LinkPattern = Decode("'>CXwN\u0010hotxfCC\rPE«\u00A0´²Þ\u0081\u009D\u009A\u0084åå¯òÈÁÇÕ\u00864 %g\u0008\u0001\u0007\t\0db", "");

        /// <summary>
        /// Compiled case-insensitively; each whole match becomes one span in FindHotspots.
        /// </summary>
        private readonly static string SchedulePattern = Decode("\u0002'>se=GPH", "ÞÔÀÉ{Øk");

        /// <summary>
        /// Used by ReplaceCellDividers (group 1) and reported by FindText.
        /// </summary>
        private readonly static string CellDividerPattern = Decode("", "³\u001E'²\u0093");

        /// <summary>
        /// IsTableRow requires group 1 of the first and last match to sit at the line's two ends;
        /// SplitTableCells splits on it.
        /// </summary>
        private readonly static string TablePattern = Decode("", "");

        /// <summary>
        /// Caps the number of columns IsTableRow reports and the number of cells SplitTableCells
        /// returns.
        /// </summary>
        public readonly static int MaxTableColumns = 50;

        /// <summary>
        /// Group 2 of each match is the code body; MaskEscapedCharacters and FindHotspots both rely
        /// on that group number.
        /// </summary>
        private readonly static string InlineCodePattern = Decode("", "");

        /// <summary>
        /// FindHotspots assumes a delimiter of this length on each side of an inline-code body when
        /// it places the marker marks.
        /// </summary>
        public readonly static string InlineCodeDelimiter = Decode("ÁÈ", "\"±6ÛâBðÁ\tÂ");

        public readonly static string SectionMarker = Decode("¶óê¡", "&:\u0088¡-w´ì5=ÉM");

        public readonly static string BlockMarker = Decode("0<5\u001D", "");

        /// <summary>
        /// Leading-tab counting, the code-line test and the tab marks inside inline code all
        /// compare against this single character.
        /// </summary>
        internal const char TabCharacter = '\t';

        public readonly static string TabString = $"{TabCharacter}";

        /// <summary>
        /// IsSeparatorLine compares a whole line to this text by exact equality.
        /// </summary>
        public readonly static string SeparatorLineText = Decode("", "");

        /// <summary>
        /// Characters that a preceding backslash escapes. MaskEscapedCharacters, Unescape, Escape
        /// and several FindHotspots passes consult it, and a space is excluded explicitly wherever
        /// it is tested.
        /// </summary>
        private readonly static string EscapableCharacters = Decode("Ôï¼ÂßÖéäèîíþñÍË\u008DÂ<9Pk8\u0003", "ås\u001F\u0010Ê/>");

        /// <summary>
        /// Escape leaves these characters without a backslash when skipOptional is true.
        /// </summary>
        private readonly static string OptionalEscapeCharacters = Decode("©¤ÈÎÍÞÑ**(%\u001E\u0007", "");

        private readonly static string SpecialCharacters = Decode("", "sí\u0081T");

        /// <summary>
        /// Written over an escaped character or a quoted-body character so later regex passes
        /// cannot read it as markup; one character replaces one character, so offsets are kept.
        /// </summary>
        internal readonly static char EscapedPlaceholder = '@';

        /// <summary>
        /// FindHotspots writes this over escapable characters that lie between a pair of U+F408
        /// toggle characters.
        /// </summary>
        internal readonly static char HiddenPlaceholder = 'x';

        /// <summary>
        /// The regexes are compiled once at type initialization and shared by every call.
        /// </summary>
        public readonly static Regex SoftTabRegex = new Regex(SoftTabPattern, RegexOptions.Compiled);

        public readonly static Regex SoftTabLineRegex = new Regex(SoftTabLinePattern, RegexOptions.Compiled);

        public readonly static Regex UrlRegex = new Regex(UrlPattern, RegexOptions.Compiled);

        private readonly static Regex LinkRegex = new Regex(LinkPattern, RegexOptions.Compiled);

        private readonly static Regex ScheduleRegex = new Regex(SchedulePattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);

        public readonly static Regex CellDividerRegex = new Regex(CellDividerPattern, RegexOptions.Compiled);

        public readonly static Regex TableRegex = new Regex(TablePattern, RegexOptions.Compiled);

        public readonly static Regex InlineCodeRegex = new Regex(InlineCodePattern, RegexOptions.Compiled);

        /// <summary>
        /// The paragraph-formatting pass in FindHotspots runs only when the working string is
        /// shorter than this; longer lines get no bold, italic or interlinear marks.
        /// </summary>
        private readonly static int MaxFormattedLength = 500;

        /// <summary>
        /// ParseAlignment tests the three prefixes in the order left, center, right,
        /// case-insensitively; GetAlignmentPrefix and GetLinePrefixText write them back.
        /// </summary>
        public readonly static string AlignLeftPrefix = Decode("ÐÜÕ ", "äé\u001Füí\u00ADÛ8\u0099");

        public readonly static string AlignCenterPrefix = Decode("\u0005kwt", "G#;\u0099\u009A7±\u001Bª");

        public readonly static string AlignRightPrefix = Decode("`yaB", "Z&\u00975êÇÅ·x.¾ï°");

        /// <summary>
        /// EmbedTag uses these as its separate opening and closing markers, and FindSoftTab masks
        /// the first embed span before it looks for a soft tab.
        /// </summary>
        public readonly static string EmbedStart = Decode("û³", "%@\u001F=¦D\u0081½");

        public readonly static string EmbedEnd = Decode("í\u00AD", "â¹\u0004ï×¼M\u007F«YgþÅ0vª");

        /// <summary>
        /// BoldTag, BoldAlternateTag and BoldCompatibleTag share one FormatMarkKind. FindTag
        /// returns the first tag of a kind in an array, so DefaultTags resolves that kind to
        /// BoldTag and CompatibleTags resolves it to BoldCompatibleTag.
        /// </summary>
        public readonly static __x____xx____xxx____xx BoldTag = new __x____xx____xxx____xx(
            false,
            Decode("ÚÝ", ""),
            FormatMarkKind._xx__xxxx___xx_xx___x_,
            false,
            false,
            false
        );

        public readonly static __x____xx____xxx____xx BoldAlternateTag = new __x____xx____xxx____xx(
            false,
            Decode("<5", ""),
            FormatMarkKind._xx__xxxx___xx_xx___x_,
            false,
            false,
            false
        );

        public readonly static __x____xx____xxx____xx BoldCompatibleTag = new __x____xx____xxx____xx(
            false,
            Decode("ëò", "ßG¹Ê×ï\u00A0*Í²"),
            FormatMarkKind._xx__xxxx___xx_xx___x_,
            false,
            false,
            false
        );

        /// <summary>
        /// StrikeTag, StrikeSymbolTag and LineStrikeTag share one kind, so FindTag in DefaultTags
        /// resolves it to StrikeTag.
        /// </summary>
        public readonly static __x____xx____xxx____xx StrikeTag = new __x____xx____xxx____xx(
            false,
            Decode("x", "»?\tN\u001DÓ\u0084è"),
            FormatMarkKind._____x_x________x__xx_xx,
            false,
            false,
            false
        );

        /// <summary>
        /// The marker is a private-use character, so it cannot collide with ordinary typed text.
        /// </summary>
        public readonly static __x____xx____xxx____xx StrikeSymbolTag = new __x____xx____xxx____xx(
            false,
            "\uF50A",
            FormatMarkKind._____x_x________x__xx_xx,
            false,
            false,
            false
        );

        /// <summary>
        /// The seven-argument form takes separate opening and closing marker strings; FindTagSpan
        /// then balances nested openings, as described there.
        /// </summary>
        public readonly static __x____xx____xxx____xx PairedTag = new __x____xx____xxx____xx(
            false,
            Decode("\u0004K", ""),
            Decode("®÷", "ÍsJH¿aÉ"),
            FormatMarkKind.__xx___x____x_x_x_xx,
            false,
            false,
            false
        );

        /// <summary>
        /// SuperscriptTag and SubscriptTag pass true as their fifth argument, unlike the bold and
        /// strike tags above.
        /// </summary>
        public readonly static __x____xx____xxx____xx SuperscriptTag = new __x____xx____xxx____xx(
            false,
            Decode("+", "V;|g\u0086Ð^jk¨Äð"),
            FormatMarkKind.__xxxx_xxxx__xxx_xxxx__x,
            false,
            true,
            false
        );

        public readonly static __x____xx____xxx____xx SubscriptTag = new __x____xx____xxx____xx(
            false,
            Decode("Ñ", ""),
            FormatMarkKind.__x_x__xx_xxxx___xxx_xxx,
            false,
            true,
            false
        );

        public readonly static __x____xx____xxx____xx MarkedTag = new __x____xx____xxx____xx(
            false,
            Decode("|Q", "&\u0085Y\u001EKJÎ"),
            Decode("mH", "\u0080\tü\u0089"),
            FormatMarkKind._x___xxx___xxxxxxxxx_xxx,
            false,
            false,
            false
        );

        /// <summary>
        /// Spans found for this tag's kind get two extra pairs of marks over the opening and
        /// closing markers in FindHotspots.
        /// </summary>
        public readonly static __x____xx____xxx____xx EmbedTag = new __x____xx____xxx____xx(
            false,
            EmbedStart,
            EmbedEnd,
            FormatMarkKind.___xx_xx___________xxx__,
            false,
            false,
            false
        );

        /// <summary>
        /// The four note tags pass true as their first and last arguments and use private-use
        /// characters; FindHotspots also flags a whole line containing U+F400 to U+F403.
        /// </summary>
        public readonly static __x____xx____xxx____xx NoteLinkTag = new __x____xx____xxx____xx(
            true,
            "\uF400",
            FormatMarkKind.__x_xxx__x____xxxxx____,
            false,
            false,
            true
        );

        public readonly static __x____xx____xxx____xx NoteReferenceTag = new __x____xx____xxx____xx(
            true,
            "\uF404",
            FormatMarkKind._xxx_x_x_xx___x___xxx__,
            false,
            false,
            true
        );

        public readonly static __x____xx____xxx____xx NoteAnchorTag = new __x____xx____xxx____xx(
            true,
            "\uF406",
            FormatMarkKind._xx__x_____xxxxx_xx_x_xx,
            false,
            false,
            true
        );

        public readonly static __x____xx____xxx____xx NoteFieldTag = new __x____xx____xxx____xx(
            true,
            "\uF407",
            FormatMarkKind._x__xx_x__xx____x_xxx_,
            false,
            false,
            true
        );

        /// <summary>
        /// LineStrikeTag and LineMarkedTag differ from the other single-marker tags by passing true
        /// as their fourth argument.
        /// </summary>
        public readonly static __x____xx____xxx____xx LineStrikeTag = new __x____xx____xxx____xx(
            false,
            Decode("ß", "g.±9~ò\u009DO¹\u009F)\u0011A\u00AD¥ÁÛË"),
            FormatMarkKind._____x_x________x__xx_xx,
            true,
            false,
            false
        );

        public readonly static __x____xx____xxx____xx LineMarkedTag = new __x____xx____xxx____xx(
            false,
            Decode("\u0093", "6«\u008B_oÂèÞ¸³ÇÃw"),
            FormatMarkKind._x___xxx___xxxxxxxxx_xxx,
            true,
            false,
            false
        );

        /// <summary>
        /// FindHotspots searches the tags in array order and masks each span it finds, so an
        /// earlier tag claims its text before a later tag can match it. DefaultTags and
        /// AlternativeTags differ only in the last entry, LineStrikeTag versus LineMarkedTag.
        /// </summary>
        public readonly static __x____xx____xxx____xx[] DefaultTags = new __x____xx____xxx____xx[]
        {
            BoldTag, BoldAlternateTag, StrikeTag, StrikeSymbolTag, PairedTag, SuperscriptTag, SubscriptTag, MarkedTag, EmbedTag, NoteLinkTag, NoteReferenceTag, NoteAnchorTag, NoteFieldTag, LineStrikeTag
        };

        public readonly static __x____xx____xxx____xx[] AlternativeTags = new __x____xx____xxx____xx[]
        {
            BoldTag, BoldAlternateTag, StrikeTag, StrikeSymbolTag, PairedTag, SuperscriptTag, SubscriptTag, MarkedTag, EmbedTag, NoteLinkTag, NoteReferenceTag, NoteAnchorTag, NoteFieldTag, LineMarkedTag
        };

        /// <summary>
        /// Holds only the link, reference and anchor note tags; NoteFieldTag is not included.
        /// </summary>
        public readonly static __x____xx____xxx____xx[] NoteTags = new __x____xx____xxx____xx[]
        {
            NoteLinkTag, NoteReferenceTag, NoteAnchorTag
        };

        /// <summary>
        /// Differs from DefaultTags only in its first entry. ConvertTags from DefaultTags to
        /// CompatibleTags therefore rewrites only the markers of the bold kind, because every other
        /// kind resolves to the same tag object with the same opening string.
        /// </summary>
        public readonly static __x____xx____xxx____xx[] CompatibleTags = new __x____xx____xxx____xx[]
        {
            BoldCompatibleTag, BoldAlternateTag, StrikeTag, StrikeSymbolTag, PairedTag, SuperscriptTag, SubscriptTag, MarkedTag, EmbedTag, NoteLinkTag, NoteReferenceTag, NoteAnchorTag, NoteFieldTag, LineStrikeTag
        };

        /// <summary>
        /// IsRuleMarker matches a line equal to this prefix followed by U+F401.
        /// </summary>
        public readonly static string RulePrefix = Decode("",  "\u0003-Õ\u0092");

        /// <summary>
        /// A flat array of alternating line type and prefix string: even indexes hold the type and
        /// odd indexes its prefix. BuildPrefixTables reads it two items at a time.
        /// </summary>
        private static object[] LineTypePrefixPairs;
        /// <summary>
        /// Looked up by GetLinePrefix; HR has no pair, so GetLinePrefix throws KeyNotFoundException
        /// for it.
        /// </summary>
        private static Dictionary<____xxxxx_xxx_x__xx_xx_x, string> PrefixByLineType;
        /// <summary>
        /// Built alongside PrefixByLineType as its reverse, so every prefix in the pairs must be
        /// distinct, including the empty one for Normal.
        /// </summary>
        private static Dictionary<string, ____xxxxx_xxx_x__xx_xx_x> LineTypeByPrefix;

        /// <summary>
        /// Runs after all field initializers. Every parser that reaches GetLinePrefix, such as
        /// GetBulletType, ParseLineType and IsStructuralLine, needs the tables built here first.
        /// </summary>
        static IxlerioTextUtility()
        {
            // Normal maps to the empty prefix. Each other type needs its own distinct prefix,
            // because Dictionary.Add throws on a duplicate key in either table.
            LineTypePrefixPairs = new object[]
            {
                ____xxxxx_xxx_x__xx_xx_x.Normal, "",

                ____xxxxx_xxx_x__xx_xx_x.H1, Decode("\u0012\u0018", ""),
                ____xxxxx_xxx_x__xx_xx_x.H2, Decode("KLV", "l\u0003\nî`=ä.8Ø"),
                ____xxxxx_xxx_x__xx_xx_x.H3, Decode("ß'(2", "d\u0010Ú\u00AD"),
                ____xxxxx_xxx_x__xx_xx_x.H4, Decode("", ",jô¡7ÍTâ\u0006õ\u0013¦"),
                ____xxxxx_xxx_x__xx_xx_x.H5, Decode("ýÆÏÐÙ\"", "²c¡'~{i"),
                ____xxxxx_xxx_x__xx_xx_x.H6, Decode("", ""),

                ____xxxxx_xxx_x__xx_xx_x.BulletDone, Decode("ÈÊ", "e\\ÖK3¶¿Zõµ\u0089"),
                ____xxxxx_xxx_x__xx_xx_x.BulletTodo, Decode("\r\u0007", "jà\u0006ÎÙ85ÕÝ\u001Cp½"),
                ____xxxxx_xxx_x__xx_xx_x.BulletUnordered, Decode("ÍÎ", "ô\u007FÂ°pù\u0016Ýe"),
                ____xxxxx_xxx_x__xx_xx_x.BulletOrdered, Decode("õåò", ""),

                ____xxxxx_xxx_x__xx_xx_x.Code, Decode("ipw~", "´Ãcm\u00166²`")
            };

            // Must come after the pairs array is assigned, since BuildPrefixTables reads it.
            BuildPrefixTables();
        }

        /// <summary>
        /// The inverse of ParseAlignment: Default yields an empty prefix, and an enum value outside
        /// the four cases throws.
        /// </summary>
        public static string GetAlignmentPrefix(__x__x_xxx_xxx_x_xxxxxxx alignment)
        {
            switch (alignment)
            {
                case __x__x_xxx_xxx_x_xxxxxxx.Default:
                    return "";

                case __x__x_xxx_xxx_x_xxxxxxx.Left:
                    return AlignLeftPrefix;

                case __x__x_xxx_xxx_x_xxxxxxx.Center:
                    return AlignCenterPrefix;

                case __x__x_xxx_xxx_x_xxxxxxx.Right:
                    return AlignRightPrefix;
                default:
                    throw new Exception(Decode("þÜÒ®¨¹»ü\u0089\u009F\u0082\u008Ciagv}WC^V\u001F24$>", ""));
            }
        }

        /// <summary>
        /// Counts stacked quote markers at the start of a line. TrimStart is used only for the
        /// test, so leading whitespace before a marker is consumed along with it. Each pass skips
        /// to the first marker plus a fixed two characters; a line with two stacked markers loops
        /// twice, returns 2, and leaves in rest the text after the second marker.
        /// </summary>
        public static int CountQuoteLevels(string line, out string rest)
        {
            int levels = 0;
            while (line.TrimStart().StartsWith(Decode("+<", "\u0017\u000E2½Ëù\u001BkHÏÉ"), StringComparison.OrdinalIgnoreCase))
            {
                levels++;
                int next = line.IndexOf(Decode("ñö", "{¥\u0006¨I\"v\u000Fù¼"), StringComparison.OrdinalIgnoreCase) + "> ".Length;
                line = line.Substring(next);
            }
            rest = line;
            return levels;
        }

        /// <summary>
        /// Strips quotes and alignment first, then decides the type in a fixed precedence: heading,
        /// code (unless ignoreCode), horizontal line, then bullet. prefixLength counts only the
        /// quote and alignment characters, and bulletIndent is set from GetBulletType only when
        /// that final branch runs; otherwise it stays 0.
        /// </summary>
        public static ____xxxxx_xxx_x__xx_xx_x ParseLineType(
          string line, bool ignoreCode,
          out __x__x_xxx_xxx_x_xxxxxxx alignment,
          out int quoteLevel, out int prefixLength,
          out int bulletIndent,
          Func<____xxxxx_xxx_x__xx_xx_x, __x__x_xxx_xxx_x_xxxxxxx> defaultAlignment
            )
        {
            string rest;

            quoteLevel = CountQuoteLevels(line, out rest);
            // The quote prefix length is the number of characters CountQuoteLevels removed, e.g. a
            // 10-character line whose rest has 8 characters gives 2.
            prefixLength = line.Length - rest.Length;
            line = rest;

            alignment = ParseAlignment(line, out rest);
            prefixLength = prefixLength + (line.Length - rest.Length);
            // The heading, code, rule and bullet tests all run on the text after the quote and
            // alignment prefixes.
            int headingLevel = GetHeadingLevel(rest);
            ____xxxxx_xxx_x__xx_xx_x lineType = ____xxxxx_xxx_x__xx_xx_x.Normal;
            bulletIndent = 0;

            // Relies on H1 to H6 being consecutive enum values: level 3 gives H1 + 2, which is H3.
            if (headingLevel > 0) lineType = (____xxxxx_xxx_x__xx_xx_x)((int)____xxxxx_xxx_x__xx_xx_x.H1 + headingLevel - 1);
            else if (!ignoreCode && IsCodeLine(rest)) lineType = ____xxxxx_xxx_x__xx_xx_x.Code;
            else if (IsHorizontalLine(rest)) lineType = ____xxxxx_xxx_x__xx_xx_x.HR;
            else switch (GetBulletType(rest, out bulletIndent))
            {
                case _xxx_xxx__xx____x_xxx_xx._x_xx___xxx_xxx_xx_x: lineType = ____xxxxx_xxx_x__xx_xx_x.BulletUnordered; break;
                case _xxx_xxx__xx____x_xxx_xx._x_x_x_x_x__xxx_x_x__x__: lineType = ____xxxxx_xxx_x__xx_xx_x.BulletDone; break;
                case _xxx_xxx__xx____x_xxx_xx.__x_x__x_xxxx_x_x_xx____: lineType = ____xxxxx_xxx_x__xx_xx_x.BulletTodo; break;
                case _xxx_xxx__xx____x_xxx_xx.__xx___xx__x___xx_xxxx_x: lineType = ____xxxxx_xxx_x__xx_xx_x.BulletOrdered; break;
            }

            // The callback sees the final line type and is consulted only when the line carries no
            // explicit alignment prefix; a null callback keeps Default.
            if (alignment == __x__x_xxx_xxx_x_xxxxxxx.Default && defaultAlignment != null) alignment = defaultAlignment(lineType);
            return lineType;
        }

        /// <summary>
        /// True when one of the six heading prefixes matches at the very start of the line, with no
        /// quote or alignment stripping.
        /// </summary>
        public static bool IsHeading(string line)
        {
            return GetHeadingLevel(line) > 0;
        }

        /// <summary>
        /// When that static setting is false, every line counts as structural. Otherwise a blank
        /// line, heading, horizontal line or any bullet type other than the zero value qualifies.
        /// </summary>
        public static bool IsStructuralLine(string line)
        {
            int tabCount;
            return !_x_x_xx_xxx_x___xx_.__xxx_xx_xx__x__xx_____ || line.Trim().Length == 0 || IsHeading(line) || GetBulletType(line, out tabCount) != 0 || IsHorizontalLine(line);
        }

        // Check format of horizontal line
        public static bool IsHorizontalLine(string line)
        {
            // The rule-marker line is accepted before the character scan, which would otherwise
            // reject its private-use character.
            if (IsRuleMarker(line))
                return true;

            // A line may hold only spaces, characters accepted by the helper below, and one kind
            // of '_', '-' or '=', with at least three of that kind. "- - -" gives dashes 3 and one
            // kind, so it is true; "-=-" mixes two kinds and "--" has only two, so both are false.
            int dashes = 0, underscores = 0, equals = 0;
            for (int i = 0; i < line.Length; i += 1)
            {
                char c = line[i];
                switch (c)
                {
                    case ' ': break;
                    case '_':
                        underscores++; break;
                    case '-':
                        dashes++; break;
                    case '=':
                        equals++; break;
                    // Any other character is allowed only if that helper accepts it; the first
                    // rejected character ends the test with false.
                    default: if (!_x_xx_xxxx_xxxx__x___xxx.___x_x___xxx_x_x__x____x(c)) return false; break;
                }
            }

            int kinds = 0;
            if (dashes > 0) kinds++;
            if (underscores > 0) kinds++;
            if (equals > 0) kinds++;
            // Mixing two or three of the rule characters, or having none at all, as in an empty
            // line, is not a horizontal line.
            if (kinds != 1) return false;

            if (underscores >= 3 || dashes >= 3 || equals >= 3)
                return true;

            return false;
        }

        /// <summary>
        /// An exact comparison: trailing spaces or other text make it false.
        /// </summary>
        public static bool IsRuleMarker(string line)
        {
            return line == RulePrefix + "\uF401";
        }

        public static bool IsSeparatorLine(string line)
        {
            return line == SeparatorLineText;
        }

        /// <summary>
        /// Null-safe, and the prefix test ignores case.
        /// </summary>
        public static bool IsFormatLine(string line)
        {
            return line != null && line.StartsWith(Decode("FMT", "NúO\u008DliÚ»"), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Maps H1 to 1 through H6 to 6 by enum distance from H1, and returns 0 for every other
        /// line type.
        /// </summary>
        public static int GetHeadingLevel(____xxxxx_xxx_x__xx_xx_x lineType)
        {
            if (lineType >= ____xxxxx_xxx_x__xx_xx_x.H1 && lineType <= ____xxxxx_xxx_x__xx_xx_x.H6)
            {
                return (int)(lineType - ____xxxxx_xxx_x__xx_xx_x.H1) + 1;
            }

            return 0;
        }

        /// <summary>
        /// Cleans the line before the divider test: drops an alignment prefix, cuts at the first
        /// U+F406 (NoteAnchorTag's marker), cuts at the first soft-tab-line match, then runs the
        /// helper below. It is a row only when the first divider sits at index 0, the last sits at
        /// the final index, and they differ.
        /// </summary>
        internal static bool IsTableRow(string line, out int columnCount)
        {
            ParseAlignment(line, out line);
            int anchor = line.IndexOf('\uF406');
            if (anchor != -1) line = line.Remove(anchor);
            Match m = SoftTabLineRegex.Match(line);
            if (m.Success) line = line.Remove(m.Index);

            line = _x_xx_xxxx_xxxx__x___xxx.__x_x_xx_xxx___x__xxxxxx(line);
            columnCount = 0;

            MatchCollection mc = TableRegex.Matches(line);
            if (mc.Count == 0) return false;
            // a and b are the positions of the first and last divider captures; a single divider
            // gives a == b and is rejected.
            int a = mc.Cast<Match>().First().Groups[1].Index, b = mc.Cast<Match>().Last().Groups[1].Index;
            if (a != 0 || b != line.Length - 1 || a == b) return false;

            // n dividers bound n - 1 cells. The count is capped at MaxTableColumns and then raised
            // by 2, so 4 dividers give 5, and 60 dividers give 59, capped to 50, then 52.
            columnCount = mc.Count - 1;
            columnCount = Math.Min(columnCount, MaxTableColumns);
            columnCount = columnCount + 2;

            return true;
        }

        /// <summary>
        /// True for every line type declared from BulletDone through BulletTodo in the enum's
        /// order. FindHotspots tests BulletOrdered before calling this.
        /// </summary>
        public static bool IsBullet(____xxxxx_xxx_x__xx_xx_x lineType)
        {
            if (lineType >= ____xxxxx_xxx_x__xx_xx_x.BulletDone && lineType <= ____xxxxx_xxx_x__xx_xx_x.BulletTodo) return true;

            return false;
        }

        /// <summary>
        /// The first prefix to match, tested from level 1 upward and ignoring case, decides the
        /// level. Callers such as GetHeadingPrefixLength, GetLineMarkupLength and FindHotspots
        /// treat the heading markup as level + 1 characters long.
        /// </summary>
        public static int GetHeadingLevel(string line)
        {
            if (line.StartsWith(Decode("§«", "»6ú\u0097#\u008FEkð"), StringComparison.OrdinalIgnoreCase)) return 1;
            if (line.StartsWith(Decode("\u0004\r\u0015", "Ëß\u0005v\u0001@ìGñ"), StringComparison.OrdinalIgnoreCase)) return 2;
            if (line.StartsWith(Decode("ùÂËÏ", "d6â]\u000CÏH\u0087.nÚ²·L"), StringComparison.OrdinalIgnoreCase)) return 3;
            if (line.StartsWith(Decode("\u0011\u001Acdn", "8\u007FìÞø\u0019JÙ"), StringComparison.OrdinalIgnoreCase)) return 4;
            if (line.StartsWith(Decode("xAJST^", "ë4\u00047#N"), StringComparison.OrdinalIgnoreCase)) return 5;
            if (line.StartsWith(Decode("OPY¢«¬¶", "m\u008F%JZÍ$*\u008A0wÌn"), StringComparison.OrdinalIgnoreCase)) return 6;
            return 0;
        }

        /// <summary>
        /// Parses the text before the first '.', so "12. item" gives 12. int.TryParse allows
        /// surrounding whitespace and a sign, so leading tabs are tolerated. A line with no dot, or
        /// with text before the dot that is not an integer, throws.
        /// </summary>
        public static int ParseOrderedNumber(string line)
        {
            int dot = line.IndexOf('.');
            if (dot == -1) throw new Exception(Decode("\u000C&$w?\u000BL\u001C\u0008åíýóù\u0084ÇÛÊ´ç¢¼²\u0086Ä", "lBÀÒ\u0007©âÖ\u0015®"));
            string digits = line.Remove(dot);
            int number;
            if (int.TryParse(digits, out number)) return number;
            throw new Exception(Decode("", "Ä×^åXï¡Dþo¬Ë4") + digits);
        }

        /// <summary>
        /// The null check makes the build run once. Every pair is added to both dictionaries, so a
        /// repeated type or prefix throws during type initialization.
        /// </summary>
        private static void BuildPrefixTables()
        {
            if (PrefixByLineType == null)
            {
                PrefixByLineType = new Dictionary<____xxxxx_xxx_x__xx_xx_x, string>();
                LineTypeByPrefix = new Dictionary<string, ____xxxxx_xxx_x__xx_xx_x>();

                for (var i = 0; i < LineTypePrefixPairs.Length; i += 2)
                {
                    PrefixByLineType.Add((____xxxxx_xxx_x__xx_xx_x)LineTypePrefixPairs[i], (string)LineTypePrefixPairs[i + 1]);
                    LineTypeByPrefix.Add((string)LineTypePrefixPairs[i + 1], (____xxxxx_xxx_x__xx_xx_x)LineTypePrefixPairs[i]);
                }
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for a line type with no pair, such as HR.
        /// </summary>
        public static string GetLinePrefix(____xxxxx_xxx_x__xx_xx_x lineType)
        {
            return PrefixByLineType[lineType];
        }

        public static _xxx_xxx__xx____x_xxx_xx GetBulletType(string line, out int tabCount)
        {
            tabCount = CountLeadingTabs(line);
            string rest = line.Substring(tabCount);

            // Check for bullet list items
            if (rest.StartsWith(GetLinePrefix(____xxxxx_xxx_x__xx_xx_x.BulletUnordered), StringComparison.InvariantCultureIgnoreCase))
                return _xxx_xxx__xx____x_xxx_xx._x_xx___xxx_xxx_xx_x;
            if (rest.StartsWith(GetLinePrefix(____xxxxx_xxx_x__xx_xx_x.BulletTodo), StringComparison.InvariantCultureIgnoreCase))
                return _xxx_xxx__xx____x_xxx_xx.__x_x__x_xxxx_x_x_xx____;
            if (rest.StartsWith(GetLinePrefix(____xxxxx_xxx_x__xx_xx_x.BulletDone), StringComparison.InvariantCultureIgnoreCase))
                return _xxx_xxx__xx____x_xxx_xx._x_x_x_x_x__xxx_x_x__x__;
            if (IsOrderedBullet(line))
                return _xxx_xxx__xx____x_xxx_xx.__xx___xx__x___xx_xxxx_x;

            return _xxx_xxx__xx____x_xxx_xx._xx__xxxxx_xx__x___x__;
        }

        /// <summary>
        /// Discards every out value and keeps only the yes or no answer.
        /// </summary>
        public static bool IsOrderedBullet(string line)
        {
            return IsOrderedBullet(line, out var _, out var _, out var _, out var _);
        }

        /// <summary>
        /// Strips quotes, alignment and tabs, adding each removed length to numberIndex, then
        /// requires digits, one dot and a space. For "\t12. x", tabCount is 1, the digits span 0 to
        /// 2, the space is at 3, so number is 12, numberIndex is 1 and prefix is "\t".
        /// </summary>
        public static bool IsOrderedBullet(string line, out int tabCount, out int number, out int numberIndex, out string prefix)
        {
            number = -1;
            numberIndex = 0;
            prefix = null;

            string original = line;
            int digitsStart = -1, dotIndex = -1;

            string withoutQuotes;

            if (CountQuoteLevels(line, out withoutQuotes) > 0)
            {
                // numberIndex accumulates the quote characters so the final index points into the
                // original line, not the stripped copy.
                numberIndex = numberIndex + (line.Length - withoutQuotes.Length);
                line = withoutQuotes;
            }
            string withoutAlignment;
            if (ParseAlignment(line, out withoutAlignment) != __x__x_xxx_xxx_x_xxxxxxx.Default)
            {
                numberIndex = numberIndex + (line.Length - withoutAlignment.Length);
                line = withoutAlignment;
            }

            // Tabs are counted after the quote and alignment prefixes, and they too move
            // numberIndex forward.
            tabCount = CountLeadingTabs(line);
            numberIndex = numberIndex + tabCount;
            line = line.Substring(tabCount);

            bool hasDigits = false, hasDot = false;
            for (int i = 0; i < line.Length; i += 1)
            {
                // The first space ends the scan, and it only succeeds after at least one digit and
                // a dot; "12 x" has no dot and fails here.
                if (line[i] == ' ')
                {
                    if (hasDot)
                    {
                        string digits = line.Substring(digitsStart, dotIndex - digitsStart);
                        // Only 1 to 6 digits are accepted, so int.Parse cannot overflow; "1234567.
                        // x" returns false.
                        if (digits.Length < 7)
                        {
                            number = int.Parse(digits);
                            numberIndex = numberIndex + digitsStart;
                            // prefix is everything in the original line before the first digit:
                            // quote markers, alignment prefix and tabs.
                            prefix = original.Remove(numberIndex);
                            return true;
                        }
                        else return false;
                    }
                    else return false;
                }

                // Parse the dot
                if (line[i] == '.')
                {
                    // A dot needs digits before it and may occur once; ". x" and "1.2. x" both
                    // return false.
                    if (hasDigits)
                    {
                        if (hasDot) return false;
                        else
                        {
                            dotIndex = i;
                            hasDot = true;
                        }
                    }
                    else return false;
                }
                else if (line[i] >= '0' && line[i] <= '9')
                {
                    // A digit after the dot fails, so "1.2 x" is not an ordered bullet.
                    if (hasDot) return false;
                    else
                    {
                        // Since any character other than a digit, dot or space returns false, the
                        // first digit is always at index 0 of the stripped line.
                        if (!hasDigits) digitsStart = i;
                        hasDigits = true;
                    }
                }
                else return false;
            }
            // Reaching the end without a space, as with "12.", is not an ordered bullet.
            return false;
        }

        /// <summary>
        /// Counts only the contiguous run at the start; a tab after any other character stops the
        /// count.
        /// </summary>
        public static int CountLeadingTabs(string line)
        {
            int count = 0;
            for (int i = 0; i < line.Length; i += 1)
            {
                if (line[i] != TabCharacter) break;
                count = i + 1;
            }
            return count;
        }

        /// <summary>
        /// Code lines get no indent. Ordered bullets and the other bullet types start from their
        /// own constants, plus bulletLevel steps on the left. Centered text then moves the
        /// first-line indent into the left indent, and finally indentLevel steps are added to all
        /// three.
        /// </summary>
        public static void GetIndents(____xxxxx_xxx_x__xx_xx_x lineType, int bulletLevel, int indentLevel, bool centered, out float firstIndent, out float leftIndent, out float rightIndent)
        {
            if (lineType == ____xxxxx_xxx_x__xx_xx_x.Code) firstIndent = leftIndent = rightIndent = 0;
            else if (lineType == ____xxxxx_xxx_x__xx_xx_x.BulletOrdered)
            {
                firstIndent = Ixlerio._x____x_x_xx_xxxx__xxxx.__x__xx_____xx___x_x.______xxx_xx__x___xx__x_;
                leftIndent = Ixlerio._x____x_x_xx_xxxx__xxxx.__x__xx_____xx___x_x._xxx_x_x____xx_x_xxx_x_x + bulletLevel * Ixlerio._x____x_x_xx_xxxx__xxxx.__x__xx_____xx___x_x._xx_x_xxxxxxxxxxx_xx_xxx;
                rightIndent = 0;
            }
            else if (lineType == ____xxxxx_xxx_x__xx_xx_x.BulletUnordered || lineType == ____xxxxx_xxx_x__xx_xx_x.BulletTodo || lineType == ____xxxxx_xxx_x__xx_xx_x.BulletDone)
            {
                firstIndent = Ixlerio._x____x_x_xx_xxxx__xxxx.__x__xx_____xx___x_x.__x___xx_x__x__x__xx__x_;
                leftIndent = Ixlerio._x____x_x_xx_xxxx__xxxx.__x__xx_____xx___x_x._xxxx__x____xx__xxxx_xx + bulletLevel * Ixlerio._x____x_x_xx_xxxx__xxxx.__x__xx_____xx___x_x._xx_x_xxxxxxxxxxx_xx_xxx;
                rightIndent = 0;
            }
            else
                firstIndent = leftIndent = rightIndent = 0;

            // With first F and left L, centering yields first 0 and left L - F, so the first line
            // is not pushed off center.
            if (centered && firstIndent > 0)
            {
                leftIndent -= firstIndent;
                firstIndent = 0;
            }

            // The same per-level step is added to all three indents; with indentLevel 2 each grows
            // by twice the step.
            firstIndent += indentLevel * Ixlerio._x____x_x_xx_xxxx__xxxx.__x__xx_____xx___x_x._x__xx_xxxxxxx_x_x____xx;
            leftIndent += indentLevel * Ixlerio._x____x_x_xx_xxxx__xxxx.__x__xx_____xx___x_x._x__xx_xxxxxxx_x_x____xx;
            rightIndent += indentLevel * Ixlerio._x____x_x_xx_xxxx__xxxx.__x__xx_____xx___x_x._x__xx_xxxxxxx_x_x____xx;
        }

        /// <summary>
        /// The code prefix may follow any number of leading tabs, and the test ignores case.
        /// </summary>
        public static bool IsCodeLine(string line)
        {
            int index = CountLeadingTabs(line);
            return line.Substring(index)
                        .StartsWith(Decode("\u001Bbip", "ù¢ÈÕs\u008D"), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Heading markup is the level characters plus one more, so a level 2 heading has a
        /// 3-character prefix; non-headings give 0.
        /// </summary>
        public static int GetHeadingPrefixLength(string line)
        {
            int level = GetHeadingLevel(line);
            if (level > 0) return level + 1;
            return 0;
        }

        /// <summary>
        /// Finds every mark using fromTags, then rebuilds the text, swapping the opening string of
        /// a from-tag for that of the matching to-tag wherever a mark of that kind sits. Only the
        /// opening string is swapped, at both the opening and closing positions, and only for kinds
        /// whose opening strings differ.
        /// </summary>
        public static string ConvertTags(string text,
            string fromFormat, string toFormat,
            ____xxxxx_xxx_x__xx_xx_x lineType,
            int indentLevel, int quoteLength,
            __x____xx____xxx____xx[] fromTags,
            __x____xx____xxx____xx[] toTags)
        {
            // Passes caretIndex -1, so every inline-code span gets the non-caret kind, and spaced
            // markers are not accepted.
            var hotspots = FindHotspots(
                text,
                lineType,
                indentLevel,
                quoteLength,
                fromTags,
                true, false, -1);

            StringBuilder result = new StringBuilder();
            int lastCopied = 0;
            foreach (FormatMark m in hotspots)
            {
                var before = FindTag(m.Kind, fromTags);
                var after = FindTag(m.Kind, toTags);

                if (before != null && after != null && before._x_xxx_x___x___xx_____ != after._x_xxx_x___x___xx_____)
                {
                    // An on mark sits just after the opening marker, so its start is Offset minus
                    // the marker length; an off mark already sits at the start of the closing
                    // marker.
                    int f;
                    if (m.IsOn) f = m.Offset - before._x_xxx_x___x___xx_____.Length;
                    else f = m.Offset;

                    // A marker starting before the last copied position overlaps a replacement
                    // already made and is skipped.
                    if (f >= lastCopied)
                    {
                        bool replaced = true;

                        int g = f + before._x_xxx_x___x___xx_____.Length;
                        // A marker running past the end of the text is not replaced; copying
                        // continues from the end.
                        if (g > text.Length)
                        {
                            g = text.Length;
                            replaced = false;
                        }
                        else
                        {
                            var e = text.Substring(f, g - f);
                            // When the text at that position is not the from-tag marker, nothing
                            // is inserted and g is reset to f, so the original characters are
                            // copied on the next step.
                            if (e != before._x_xxx_x___x___xx_____)
                            {
                                g = f;
                                replaced = false;
                            }
                        }

                        var d = text.Substring(lastCopied, f - lastCopied);
                        result.Append(d);
                        if (replaced) result.Append(after._x_xxx_x___x___xx_____);
                        lastCopied = g;
                    }
                }
            }

            var rest = text.Substring(lastCopied);
            result.Append(rest);

            return result.ToString();
        }
        /// <summary>
        /// Returns the first tag of the kind in array order, or null when none matches; ConvertTags
        /// skips marks whose kind is missing from either array.
        /// </summary>
        private static __x____xx____xxx____xx FindTag(
            FormatMarkKind hotspotType,
            __x____xx____xxx____xx[] tags)
        {
            return tags.FirstOrDefault(tag => tag.__xxxx_xxx__x__xx_xxx_x == hotspotType);
        }

        /// <summary>
        /// Splits on '\n' and leaves table rows untouched, while other lines go through
        /// ReplaceCellDividers. The lines are rejoined with a decoded separator between them but
        /// not after the last, and any '\r' stays inside its line.
        /// </summary>
        public static string ReplaceCellDividersOutsideTables(string text)
        {
            StringBuilder result = new StringBuilder();

            string[] lines = text.Split(new char[] { '\n' });
            int j = 0;
            foreach (string i in lines)
            {
                int columns;
                if (!IsTableRow(i, out columns))
                {
                    var replaced = ReplaceCellDividers(i);
                    result.Append(replaced);
                }
                else result.Append(i);
                if (j < lines.Length - 1) result.Append(Decode("\u009A", ""));
                j++;
            }
            return result.ToString();
        }

        /// <summary>
        /// Null input returns null. With no replacement, a decoded default is used, and the regex
        /// helper gets the divider regex with group 1.
        /// </summary>
        public static string ReplaceCellDividers(string text, string replacement = null)
        {
            if (text == null) return null;
            if (replacement == null) replacement = Decode("¨", "");

            return _xx__xxx___x__x______._x_xx____x___xxxxxx___xx(CellDividerRegex, text, replacement, 1);
        }

        /// <summary>
        /// Narrows the marks to one kind and, at every on and off mark of it, writes toTag's
        /// opening string in place of fromTag's opening-string length. The text is returned
        /// unchanged when either array lacks the kind.
        /// </summary>
        public static string ReplaceTag(
            FormatMarkKind hotspotType,
            string text,
            string unusedText,
            string unusedFormat,
            ____xxxxx_xxx_x__xx_xx_x lineType,
            int indentLevel, int quoteLength,
            __x____xx____xxx____xx[] fromTags,
            __x____xx____xxx____xx[] toTags)
        {
            __x____xx____xxx____xx fromTag = fromTags.FirstOrDefault(tag => tag.__xxxx_xxx__x__xx_xxx_x == hotspotType);
            if (fromTag == null) return text;

            __x____xx____xxx____xx toTag = toTags.FirstOrDefault(tag => tag.__xxxx_xxx__x__xx_xxx_x == hotspotType);
            if (toTag == null) return text;

            var hotspots = FindHotspots(
                text,
                lineType,
                indentLevel, quoteLength,
                fromTags,
                true, false, -1).Where(hotspot => hotspot.Kind == hotspotType).ToList();

            StringBuilder result = new StringBuilder();

            int lastCopiedAt = 0;
            foreach (var m in hotspots)
            {
                int i;
                // The offset arithmetic matches ConvertTags: an on mark is after the opening
                // marker, an off mark at the closing marker's start.
                if (m.IsOn) i = m.Offset - fromTag._x_xxx_x___x___xx_____.Length;
                else i = m.Offset;

                int j = i + fromTag._x_xxx_x___x___xx_____.Length;
                string between = text.Substring(lastCopiedAt, i - lastCopiedAt);

                result.Append(between + toTag._x_xxx_x___x___xx_____);
                lastCopiedAt = j;
            }
            string rest = text.Substring(lastCopiedAt);
            result.Append(rest);
            return result.ToString();
        }

        /// <summary>
        /// Calls the full overload with an empty prefix and suffix, then subtracts 1 from every
        /// offset to drop the leading sentinel, so the offsets index the given text. A caret of -1
        /// becomes 0 inside, which lies before any inline-code body.
        /// </summary>
        public static List<FormatMark> FindHotspots(
            string text,
            ____xxxxx_xxx_x__xx_xx_x lineType,
            int indentLevel, int quoteLength,
            __x____xx____xxx____xx[] tags,
            bool parseMarkup, bool allowSpacedMarkers, int caretIndex)
        {
            var found = FindHotspots(
                text, "", "",
                lineType,
                indentLevel, quoteLength,
                tags,
                parseMarkup, allowSpacedMarkers, caretIndex);

            List<FormatMark> shifted = new List<FormatMark>();
            foreach (var i in found) shifted.Add(new FormatMark(i.Kind, i.Offset - 1, i.IsOn, i.FirstText, i.SecondText));
            return shifted;
        }

        /// <summary>
        /// Expects the list in ascending offset order. It walks marks up to the position and the
        /// last mark of the kind decides: with on at 3 and off at 7, position 5 is inside and
        /// position 7 is not, since the off mark at 7 is still read.
        /// </summary>
        internal static bool IsInsideHotspot(FormatMarkKind hotspotType, int position, List<FormatMark> hotspots)
        {
            bool found = false;

            foreach (FormatMark c in hotspots)
            {
                if (c.Offset > position) break;
                if (c.Kind == hotspotType) found = c.IsOn;
            }

            return found;
        }

        /// <summary>
        /// Collects backtick-quoted ranges and inline-code bodies, then replaces the escapable
        /// character after an outside backslash with EscapedPlaceholder. The backslash stays, so
        /// length and offsets match the input; only the escaped character changes.
        /// </summary>
        public static string MaskEscapedCharacters(string text)
        {
            var ranges = FindQuotedRanges(text);

            foreach (Match m in InlineCodeRegex.Matches(text))
            {
                int i = m.Groups[2].Index;
                int j = i + m.Groups[2].Length;
                // Inline-code bodies are added with delimiter length 2, so escapes inside code are
                // left as written.
                ranges.Add(i, j, 2);
            }

            char[] s = text.ToCharArray();
            for (int i = 1; i < s.Length; i += 1)
            {
                // ranges.Contains(i - 1) tests the backslash's index, with both range ends
                // inclusive.
                if (s[i - 1] == '\\' && EscapableCharacters.Contains(s[i]) && ranges.Contains(i - 1) == false)
                {
                    s[i] = EscapedPlaceholder;
                    i += 1;
                }
            }
            return new string(s);
        }

        /// <summary>
        /// Drops each backslash that precedes an escapable character and keeps that character, so
        /// "a\Xb" becomes "aXb" when X is escapable. A backslash in the last position is always
        /// kept.
        /// </summary>
        public static string Unescape(string text)
        {
            var result = new StringBuilder();
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i += 1)
                if (i >= chars.Length - 1 || chars[i] != '\\' || !EscapableCharacters.Contains(chars[i + 1]))
                    result.Append(chars[i]);

            return result.ToString();
        }

        /// <summary>
        /// Puts a backslash before each escapable character other than a space. When skipOptional
        /// is true, characters in OptionalEscapeCharacters are left bare.
        /// </summary>
        public static string Escape(string text, bool skipOptional)
        {
            var result = new StringBuilder();
            for (int i = 0; i < text.Length; i += 1)
            {
                if (text[i] != ' ' && EscapableCharacters.Contains(text[i]))
                {
                    if (!skipOptional || !OptionalEscapeCharacters.Contains(text[i])) result.Append('\\');
                }
                result.Append(text[i]);
            }
            return result.ToString();
        }

        public static bool IsSpecialCharacter(char c)
        {
            return SpecialCharacters.Contains(c);
        }

        /// <summary>
        /// Finds backtick-quoted runs: an opening run of n backticks closes at the next run of the
        /// same n. Each range spans from after the opening run to the start of the closing run. In
        /// "a ``b`c`` d" the opening run at 2 has count 2, the closing "``" is found at 7, so the
        /// range is (4, 7, 2) and scanning resumes at 9.
        /// </summary>
        public static QuotedRangeList FindQuotedRanges(string text)
        {
            QuotedRangeList ranges = new QuotedRangeList();

            // Two decoded text forms make the scan stop early and return no ranges.
            if (text == Decode("¸¿\u0086", "Ç1\u0010ÏÌ\u009BÝ") || text.Length > 3 && text.StartsWith(Decode("ç\u009F\u008C", "ǶÍíá×õÃ}ä")) && text.IndexOf('`', 3) == -1) return ranges;

            int position = 0;
            while (true)
            {
                int quoteStart = text.IndexOf('`', position);
                if (quoteStart == -1) break;

                // A backtick right after a backslash is skipped and does not open a run.
                bool escaped = quoteStart > 0 && text[quoteStart - 1] == '\\';
                if (escaped == true) position = quoteStart + 1;
                else
                {
                    position = quoteStart;
                    int count = 1;
                    for (; position + count < text.Length; count += 1)
                        if (text[position + count] != '`') break;

                    string delimiter = new string('`', count);
                    position += count;
                    int quoteEnd = text.IndexOf(delimiter, position);
                    // An opening run with no matching close records nothing; scanning continues
                    // just past that run.
                    if (quoteEnd != -1) { ranges.Add(quoteStart + delimiter.Length, quoteEnd, delimiter.Length); position = quoteEnd + delimiter.Length; }
                }
            }

            return ranges;
        }

        /// <summary>
        /// Builds every formatting mark for one line in working-string coordinates, where offset 0
        /// is the start of prefix. Passes run in a fixed order, and each one overwrites what it
        /// consumed so later regexes cannot match it again. The marks are sorted at the end, except
        /// for rule and format lines, which return early.
        /// </summary>
        public static List<FormatMark> FindHotspots(
            string text,
            string prefix, string suffix,
            ____xxxxx_xxx_x__xx_xx_x lineType,
            int indentLevel, int quoteLength,
            __x____xx____xxx____xx[] tags,
            bool parseMarkup, bool allowSpacedMarkers, int caretIndex)
        {
            char[] chars = text.ToCharArray();
            bool insideProtected = false;
            for (int i = 0; i < chars.Length; i += 1)
            {
                // Characters between a pair of U+F408 toggles are hidden from markup; the toggle
                // characters themselves stay, so the length is kept.
                if (chars[i] == '\uF408') insideProtected = !insideProtected;
                else if (insideProtected && EscapableCharacters.Contains(chars[i]) && chars[i] != ' ')
                    chars[i] = HiddenPlaceholder;
            }
            text = new string(chars);

            // The text is wrapped in one-character sentinels between prefix and suffix. original
            // keeps an unmasked copy for reading real content, such as colour values or italic
            // text, after working has been masked.
            string working = prefix + Decode("\u001E", "c=WFT®±") + text + Decode("\u009C", "-k¾evùe§*\u0014\u0096Ó") + suffix;
            string original = working;

            // Moves the caret into working coordinates by the prefix length plus the one-character
            // sentinel.
            caretIndex += (prefix + Decode("\u0009", "")).Length;

            List<FormatMark> hotspots = new List<FormatMark>();

            // Code lines never parse markup. Tags flagged for use without markup, and the
            // paragraph pass when its setting is on, still run.
            if (lineType == ____xxxxx_xxx_x__xx_xx_x.Code)
                parseMarkup = false;

            List<Tuple<int, int>> hardTabRanges = new List<Tuple<int, int>>();
            // Hard tabs, quotes, inline code and escapes are handled only when parsing markup on a
            // line that is not a format line.
            if (parseMarkup && !IsFormatLine(text))
            {
                // Find hard tabs
                List<__xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_> hardTabs = _x_xx____x_x____x_x__xx.___x_xx__x_xxxx__xxx_x_(working);
                // Hard tabs are replaced first; every mark built after this loop receives
                // hardTabRanges along with its offset.
                if (hardTabs.Any())
                {
                    StringBuilder sb = new StringBuilder();
                    int copied = 0;
                    foreach (var hardTab in hardTabs)
                    {
                        // The target text is read from original at group 2. For a target starting
                        // with one of three scheme prefixes, only its first space-separated word
                        // is kept, so a target followed by a space and a title keeps just the
                        // target.
                        string link = original.Substring(hardTab._____x__x_x_x____xxxx_x_[2]._xxxx_____xx_x__x_x_x, hardTab._____x__x_x_x____xxxx_x_[2].__x_x_xx__x_x_xxx__x_x__);
                        if (link.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || link.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || link.StartsWith(Decode("npl~\u001C", "°'\u0085¬\u0089\u008C¥:vÒbè\""), StringComparison.OrdinalIgnoreCase))
                        {
                            string[] items = link.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            if (items.Length > 0) link = items[0];
                        }

                        // These two marks are in coordinates of the string before any replacement
                        // and get no hardTabRanges: the on mark sits 2 characters before group 1,
                        // and the off mark 1 character past the end of group 2.
                        hotspots.Add(new FormatMark(
                            FormatMarkKind.___x___xxxx_____x_xx_x,
                            hardTab._____x__x_x_x____xxxx_x_[1]._xxxx_____xx_x__x_x_x - 2,
                            true, null, link));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind.___x___xxxx_____x_xx_x,
                            hardTab._____x__x_x_x____xxxx_x_[2]._xxxx_____xx_x__x_x_x + hardTab._____x__x_x_x____xxxx_x_[2].__x_x_xx__x_x_xxx__x_x__ + 1,
                            false, null, null));

                        // All hard-tab matches come from the same unreplaced string, so copying
                        // resumes after each whole match and the replacement is inserted once per
                        // tab.
                        sb.Append(working.Substring(copied, hardTab.___xx___x____x___ - copied));
                        sb.Append(HardTabReplacement);

                        copied = hardTab.___xx___x____x___ + hardTab._x_xx__xxx___xxxx__xx__;
                        // Records where the tab started and how many characters were dropped; a
                        // 20-character tab replaced by one character records (start, 19).
                        hardTabRanges.Add(new Tuple<int, int>(hardTab.___xx___x____x___, hardTab._x_xx__xxx___xxxx__xx__ - HardTabReplacement.Length));
                    }
                    sb.Append(working.Substring(copied));

                    working = sb.ToString();
                    // original is reset so later substrings of original index the same shortened
                    // string as working.
                    original = working;
                }

                // Find quotes
                QuotedRangeList quoted = FindQuotedRanges(working);
                // Each quoted range gives a pair over its body and marker pairs over both
                // delimiter runs; the body's escapable characters then become EscapedPlaceholder.
                // For range (4, 7, 2), the body marks are at 4 and 7 and the delimiter marks cover
                // 2 to 4 and 7 to 9.
                if (quoted.Ranges.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    int copied = 0;
                    foreach (var range in quoted.Ranges)
                    {
                        hotspots.Add(new FormatMark(
                            FormatMarkKind._x__xx__x__x__xx_xxx,
                            range.Start,
                            hardTabRanges, true, null, null));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind._x__xx__x__x__xx_xxx,
                            range.End,
                            hardTabRanges, false, null, null));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind.__xxx______x_xx__x_x___x,
                            range.Start - range.DelimiterLength,
                            hardTabRanges, true, null, null));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind.__xxx______x_xx__x_x___x,
                            range.Start,
                            hardTabRanges, false, null, null));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind.__xxx______x_xx__x_x___x,
                            range.End,
                            hardTabRanges, true, null, null));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind.__xxx______x_xx__x_x___x,
                            range.End + range.DelimiterLength,
                            hardTabRanges, false, null, null));

                        sb.Append(working.Substring(copied, range.Start - copied));
                        for (int j = range.Start; j < range.End; j = j + 1)
                        {
                            char c = working[j];
                            if (EscapableCharacters.Contains(c)) sb.Append(EscapedPlaceholder);
                            else sb.Append(working[j]);
                        }

                        // Copying resumes at the range end, so the closing delimiter run is copied
                        // unchanged.
                        copied = range.End;
                    }
                    sb.Append(working.Substring(copied));
                    working = sb.ToString();
                }

                // Find code
                foreach (Match m in InlineCodeRegex.Matches(working))
                {
                    // The matches are collected before the loop, and each body is overwritten with
                    // 'x' of equal length, so the indexes of the remaining matches stay valid.
                    int codeStart = m.Groups[2].Index;
                    int codeEnd = codeStart + m.Groups[2].Length;

                    __xxx___x_xxxx_xx_x__x_ formula = new __xxx___x_xxxx_xx_x__x_() { Expression = m.Groups[2].Value };
                    // A caret inside the body or on either edge selects the caret kind, with a
                    // body from 10 to 15 and a caret at 15 counting as inside. That kind also
                    // marks each tab character in the expression with its own one-character pair.
                    if (caretIndex >= codeStart && caretIndex <= codeEnd)
                    {
                        hotspots.Add(new FormatMark(
                            FormatMarkKind.___xxxxx__xx___x_____xx,
                            codeStart, hardTabRanges, true, null, formula._x_xx__xx_x___x_xxx_x___));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind.___xxxxx__xx___x_____xx,
                            codeEnd, hardTabRanges, false, null, null));

                        for (var j = 0; j < formula.Expression.Length; j += 1)
                        {
                            if (formula.Expression[j] == TabCharacter)
                            {
                                hotspots.Add(new FormatMark(FormatMarkKind._x__xxxxxxxxxx_xx____xx_,
                                    codeStart + j, hardTabRanges, true, null, null));

                                hotspots.Add(new FormatMark(FormatMarkKind._x__xxxxxxxxxx_xx____xx_,
                                    codeStart + j + 1, hardTabRanges, false, null, null));
                            }
                        }
                    }
                    else
                    {
                        hotspots.Add(new FormatMark(
                            FormatMarkKind.__x____x_x__xx__xxxxx_x,
                            codeStart, hardTabRanges, true, null, formula._x_xx__xx_x___x_xxx_x___));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind.__x____x_x__xx__xxxxx_x,
                            codeEnd, hardTabRanges, false, null, null));
                    }

                    // The delimiter marks assume InlineCodeDelimiter's length on both sides of
                    // group 2.
                    hotspots.Add(new FormatMark(
                        FormatMarkKind.__xxx______x_xx__x_x___x,
                        codeStart - InlineCodeDelimiter.Length, hardTabRanges, true, null, null));

                    hotspots.Add(new FormatMark(
                        FormatMarkKind.__xxx______x_xx__x_x___x,
                        codeStart, hardTabRanges, false, null, null));

                    hotspots.Add(new FormatMark(
                        FormatMarkKind.__xxx______x_xx__x_x___x,
                        codeEnd, hardTabRanges, true, null, null));

                    hotspots.Add(new FormatMark(
                        FormatMarkKind.__xxx______x_xx__x_x___x,
                        codeEnd + InlineCodeDelimiter.Length, hardTabRanges, false, null, null));

                    working = working.Remove(codeStart) + new string('x', codeEnd - codeStart) + working.Substring(codeEnd);
                }

                // Escaped characters
                for (int i = 0; i < working.Length - 1; i += 1)
                {
                    // A backslash outside quoted ranges that precedes an escapable character gets
                    // a one-character marker pair; the escaped character is skipped so it is not
                    // read as a backslash in turn.
                    if (!quoted.Contains(i) && working[i] == '\\' && EscapableCharacters.Contains(working[i + 1]))
                    {
                        hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, i, hardTabRanges, true, null, null));
                        hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, i + 1, hardTabRanges, false, null, null));
                        i += 1;
                    }
                }

                // Masks the escaped characters so the later regex passes treat them as plain text.
                working = MaskEscapedCharacters(working);
            }

            // The offset in working where the text after the quote prefix begins: the prefix
            // length, plus 1 for the sentinel, plus quoteLength, so an empty prefix with
            // quoteLength 2 gives 3.
            int textStart = prefix.Length + 1 + quoteLength;

            // The quote prefix itself is covered by a marker pair from the sentinel end to
            // textStart.
            if (quoteLength > 0)
            {
                hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, textStart - quoteLength, hardTabRanges, true, null, null));
                hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, textStart, hardTabRanges, false, null, null));
            }

            // contentStart begins at the quote length and grows by the line markup below; the tag
            // search starts from it.
            int headingLevel = parseMarkup ? GetHeadingLevel(lineType) : 0;
            int contentStart = quoteLength;
            // Leading tabs are counted after the quote characters of text.
            int tabCount = CountLeadingTabs(text.Substring(quoteLength));

            if (parseMarkup)
            {
                // A heading gets its kind over the whole line and two adjacent marker ranges: the
                // level characters and the one after them. For level 2 with textStart 1, the
                // markers cover 1 to 3 and 3 to 4, and contentStart grows by 3.
                if (headingLevel > 0)
                {
                    hotspots.Add(new FormatMark(FormatMarkKind._xxx__xxx__x_x_x_xx___xx, textStart, hardTabRanges, true, null, null));
                    hotspots.Add(new FormatMark(FormatMarkKind._xxx__xxx__x_x_x_xx___xx, textStart + text.Length, hardTabRanges, false, null, null));

                    hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, textStart, hardTabRanges, true, null, null));
                    hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, textStart + headingLevel, hardTabRanges, false, null, null));
                    hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, textStart + headingLevel, hardTabRanges, true, null, null));
                    hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, textStart + headingLevel + 1, hardTabRanges, false, null, null));

                    contentStart += headingLevel + 1;
                }
                else if (lineType == ____xxxxx_xxx_x__xx_xx_x.BulletOrdered)
                {
                    // ParseOrderedNumber throws when the line has no dot. For "12. x" with no tabs
                    // and textStart 1, digits is 2, the number mark covers 1 to 5, and
                    // contentStart grows by 3.
                    int digits = ParseOrderedNumber(text.Substring(quoteLength + tabCount)).ToString().Length;

                    hotspots.Add(new FormatMark(FormatMarkKind._x_xx_xxx_x___x_xx______, textStart + tabCount, hardTabRanges, true, null, null));
                    hotspots.Add(new FormatMark(FormatMarkKind._x_xx_xxx_x___x_xx______, textStart + tabCount + digits + 2, hardTabRanges, false, null, null));

                    contentStart += digits + 1 + tabCount;
                }
                else if (IsBullet(lineType))
                {
                    // Other bullet types get a one-character mark after the tabs, and content
                    // starts 2 characters later.
                    hotspots.Add(new FormatMark(FormatMarkKind._xxx___x_x_xx_x__x__xx, textStart + tabCount, hardTabRanges, true, null, null));
                    hotspots.Add(new FormatMark(FormatMarkKind._xxx___x_x_xx_x__x__xx, textStart + tabCount + 1, hardTabRanges, false, null, null));

                    contentStart += 2 + tabCount;
                }
                else
                {
                    // A rule line returns here with both marks set on, so no tag, URL or
                    // formatting marks are produced, and the list is returned without the sort at
                    // the end.
                    if (lineType == ____xxxxx_xxx_x__xx_xx_x.HR)
                    {
                        hotspots.Add(new FormatMark(FormatMarkKind._xx_x_xx_x_xx___x_xxxxxx, textStart, hardTabRanges, true, null, null));
                        hotspots.Add(new FormatMark(FormatMarkKind._xx_x_xx_x_xx___x_xxxxxx, textStart + text.Length, hardTabRanges, true, null, null));
                        return hotspots;
                    }
                    // A format line gets one marker pair over its whole text and also returns
                    // before the sort.
                    if (IsFormatLine(text))
                    {
                        hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, textStart, hardTabRanges, true, null, null));
                        hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, textStart + text.Length, hardTabRanges, false, null, null));
                        return hotspots;
                    }
                }
            }

            // Leading tabs get their own pair, whether or not markup is parsed.
            if (tabCount > 0)
            {
                hotspots.Add(new FormatMark(FormatMarkKind.______x___x___xxxxxxxxx, textStart, hardTabRanges, true, null, null));
                hotspots.Add(new FormatMark(FormatMarkKind.______x___x___xxxxxxxxx, textStart + tabCount, hardTabRanges, false, null, null));
            }

            // Any of the characters U+F400 to U+F403 anywhere in the working string flags the
            // whole line, from the sentinel end through the text length.
            if (working.Contains('\uF401') || working.Contains('\uF402') || working.Contains('\uF400') || working.Contains('\uF403'))
            {
                hotspots.Add(new FormatMark(FormatMarkKind.__xxx__xxx_xx___x_xx_xxx, textStart - quoteLength, hardTabRanges, true, null, null));
                hotspots.Add(new FormatMark(FormatMarkKind.__xxx__xxx_xx___x_xx_xxx, textStart + text.Length, hardTabRanges, false, null, null));
            }

            // The three scanners report (start, length) spans in working coordinates, and each
            // span becomes an on/off pair; they run even without markup parsing.
            WelreLio._xxxxxxxxx_xx________x__._x_x_xx__xx_xxxx__x_xxxx._xxxxx____x__xx__x_xx_.____x_xx__xx__xx_x__(working, (spanStart, spanLength) => {
                hotspots.Add(new FormatMark(FormatMarkKind.___xx_x__xx_xxx___xxxx__, spanStart, hardTabRanges, true, null, null));
                hotspots.Add(new FormatMark(FormatMarkKind.___xx_x__xx_xxx___xxxx__, spanStart + spanLength, hardTabRanges, false, null, null));
            });

            WelreLio._xxxxxxxxx_xx________x__._x_x_xx__xx_xxxx__x_xxxx._xxxxx____x__xx__x_xx_.__x__xxx_x__x___xxx_xx(working, (spanStart, spanLength) => {
                hotspots.Add(new FormatMark(FormatMarkKind._xx__x__xxx_x___xx______, spanStart, hardTabRanges, true, null, null));
                hotspots.Add(new FormatMark(FormatMarkKind._xx__x__xxx_x___xx______, spanStart + spanLength, hardTabRanges, false, null, null));
            });

            _x_xx_xxxx_xxxx__x___xxx.___x_x__xx__x_xxxxx_xx_(working, (spanStart, spanLength) => {
                hotspots.Add(new FormatMark(FormatMarkKind._______xx__xx_____x_x__x, spanStart, hardTabRanges, true, null, null));
                hotspots.Add(new FormatMark(FormatMarkKind._______xx__xx_____x_x__x, spanStart + spanLength, hardTabRanges, false, null, null));
            });

            if (parseMarkup)
            {
                // Each whole URL match becomes a pair; URLs are not masked, so later passes still
                // see their text.
                MatchCollection urls = UrlRegex.Matches(working);
                if (urls.Count > 0)
                {
                    foreach (Match m in urls)
                    {
                        hotspots.Add(new FormatMark(FormatMarkKind._x_x_xx_xx_x_x___x, m.Groups[0].Index, hardTabRanges, true, null, null));
                        hotspots.Add(new FormatMark(FormatMarkKind._x_x_xx_xx_x_x___x, m.Groups[0].Index + m.Groups[0].Length, hardTabRanges, false, null, null));
                    }
                }

                // Color formatting
                List<__xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_> colorTags = ___x__x________xxxxxx__x.__xxxx__x_xx_x_xxxxx__x_(working);
                // For each colour tag, group 1 is the name and group 2 the text; only group 2 is
                // blanked with spaces in a copy. value is the first word of group 2 taken from
                // original, and it is carried as FirstText by several of the marks.
                if (colorTags.Count > 0)
                {
                    var masked = working.ToCharArray();
                    foreach (var colorTag in colorTags)
                    {
                        var textGroup = colorTag._____x__x_x_x____xxxx_x_[2];
                        var nameGroup = colorTag._____x__x_x_x____xxxx_x_[1];
                        for (int k = textGroup._xxxx_____xx_x__x_x_x; k < textGroup._xxxx_____xx_x__x_x_x + textGroup.__x_x_xx__x_x_xxx__x_x__; k += 1) masked[k] = ' ';

                        string value = original.Substring(textGroup._xxxx_____xx_x__x_x_x, textGroup.__x_x_xx__x_x_xxx__x_x__);

                        string[] items = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (items.Length > 0) value = items[0];

                        int nameStart = nameGroup._xxxx_____xx_x__x_x_x;
                        // The value span starts one character after the name and is the tag length
                        // minus the name and two characters: a 20-character tag whose name group
                        // starts at 11 with length 3 gives valueStart 15 and valueLength 15.
                        int valueStart = nameGroup._xxxx_____xx_x__x_x_x + nameGroup.__x_x_xx__x_x_xxx__x_x__ + 1;
                        int valueLength = colorTag._x_xx__xxx___xxxx__xx__ - (nameGroup.__x_x_xx__x_x_xxx__x_x__ + 2);

                        // The character before the name and the one between name and value get
                        // single-character marker pairs, around the name span.
                        hotspots.Add(new FormatMark(
                            FormatMarkKind.__xxx______x_xx__x_x___x,
                            nameStart - 1, hardTabRanges, true, value, null));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind.__xxx______x_xx__x_x___x,
                            nameStart, hardTabRanges, false, null, null));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind.__x__x_xxx_xxx__x__x____,
                            nameStart, hardTabRanges, true, value, null));
                        hotspots.Add(new FormatMark(
                            FormatMarkKind.__x__x_xxx_xxx__x__x____,
                            valueStart - 1, hardTabRanges, false, null, null));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind.__xxx______x_xx__x_x___x,
                            valueStart - 1, hardTabRanges, true, value, null));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind.__xxx______x_xx__x_x___x,
                            valueStart, hardTabRanges, false, null, null));

                        hotspots.Add(new FormatMark(
                            FormatMarkKind._xx_x_x_xxx__x___xxxx,
                            valueStart, hardTabRanges, true, value, null));
                        hotspots.Add(new FormatMark(
                            FormatMarkKind._xx_x_x_xxx__x___xxxx,
                            valueStart + valueLength, hardTabRanges, false, null, null));
                    }
                    working = new string(masked);
                }

                // Soft tabs
                MatchCollection softTabs = SoftTabRegex.Matches(working);
                // The inside of each soft tab, everything but its first and last characters, is
                // blanked. The whole match gets a marker pair and a pair of its own kind that
                // carries group 1 as SecondText.
                if (softTabs.Count > 0)
                {
                    char[] masked = working.ToCharArray();
                    foreach (Match m in softTabs)
                    {
                        for (int k = m.Groups[0].Index + 1; k < m.Groups[0].Index + m.Groups[0].Length - 1; k += 1)
                            masked[k] = ' ';

                        var name = m.Groups[1].Value;
                        int position = m.Groups[0].Index;

                        hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, position, hardTabRanges, true, null, null));
                        hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, position + m.Groups[0].Length, hardTabRanges, false, null, null));

                        hotspots.Add(new FormatMark(FormatMarkKind.___xx_x_x_x_x___x_xxx_x_, position, hardTabRanges, true, null, name));
                        hotspots.Add(new FormatMark(FormatMarkKind.___xx_x_x_x_x___x_xxx_x_, position + m.Groups[0].Length, hardTabRanges, false, null, null));
                    }
                    working = new string(masked);
                }

                // Find overdue tasks
                MatchCollection schedules = ScheduleRegex.Matches(working);
                // Schedule matches are not masked; each whole match becomes one pair.
                if (schedules.Count > 0)
                {
                    foreach (Match m in schedules)
                    {
                        int d = m.Groups[0].Index;
                        hotspots.Add(new FormatMark(FormatMarkKind._x__x__xxx__x___x_xxxxx_, d, hardTabRanges, true, null, null));
                        hotspots.Add(new FormatMark(FormatMarkKind._x__x__xxx__x___x_xxxxx_, d + m.Groups[0].Length, hardTabRanges, false, null, null));
                    }
                }
            }

            // Paragraph formatting
            if (parseMarkup || _x_x_xx_xxx_x___xx_.__xxx_x_x_xx__x_xx_xxx_x)
            {
                // Bold matches yield content from the second character to the match end,
                // unescaped, and the whole match is masked with 'x' so the italic and interlinear
                // regexes cannot reuse it.
                if (working.Length < MaxFormattedLength)
                {
                    MatchCollection bold = _xx__xxx___x__x______._x_x_x_xxxxx_xxxx.Matches(working);
                    if (bold.Count > 0)
                    {
                        char[] masked = working.ToCharArray();
                        foreach (Match m in bold)
                        {
                            string content = working.Substring(m.Index + 1, m.Length - 1);
                            content = Unescape(content);

                            for (var k = m.Index; k < m.Index + m.Length; k += 1) masked[k] = 'x';

                            hotspots.Add(new FormatMark(FormatMarkKind.____x__xxx_x_xx___xxxxx_, m.Index + 1, hardTabRanges, true, content, null));
                            hotspots.Add(new FormatMark(FormatMarkKind.____x__xxx_x_xx___xxxxx_, m.Index + m.Length, hardTabRanges, false, null, null));
                        }
                        working = new string(masked);
                    }

                    // The italic and interlinear passes run only when this static setting is on,
                    // after the bold masking.
                    if (_x_x_xx_xxx_x___xx_._x_x_x_x____x__xx___xx_)
                    {
                        MatchCollection italic = _xx__xxx___x__x______.____xx__x_xxxxxx_x_x_xx.Matches(working);
                        if (italic.Count > 0)
                        {
                            char[] masked = working.ToCharArray();
                            foreach (Match m in italic)
                            {
                                // Only group 1 is marked and masked. The content is a decoded
                                // prefix plus the unmasked text from original, then unescaped.
                                int start = m.Groups[1].Index;
                                int length = m.Groups[1].Length;

                                string content = Decode("Z_, '5[", "höß÷:{£") + original.Substring(start, length);
                                content = Unescape(content);

                                for (int k = start; k < start + length; k += 1) masked[k] = 'x';

                                hotspots.Add(new FormatMark(FormatMarkKind.____x__xxx_x_xx___xxxxx_, start, hardTabRanges, true, content, null));
                                hotspots.Add(new FormatMark(FormatMarkKind.____x__xxx_x_xx___xxxxx_, start + length, hardTabRanges, false, null, null));
                            }

                            working = new string(masked);
                        }

                        MatchCollection interlinear = _xx__xxx___x__x______._____xx__x_xx_xx__xx__x.Matches(working);
                        if (interlinear.Count > 0)
                        {
                            char[] masked = working.ToCharArray();
                            foreach (Match m in interlinear)
                            {
                                // Remove external spaces before counting offsets
                                string trimmed = m.Value.Trim();
                                // For a match "  ab " at index 10, the trimmed text "ab" is found
                                // at offset 2, so the span starts at 12 with length 2.
                                int offset = m.Value.IndexOf(trimmed);

                                int start = m.Index + offset;
                                int length = trimmed.Length;

                                string content = Decode("ah!", "Ç.p^8") + original.Substring(start, length);

                                content = Unescape(content);

                                for (int k = start; k < start + length; k += 1) masked[k] = 'x';

                                hotspots.Add(new FormatMark(FormatMarkKind.____x__xxx_x_xx___xxxxx_, start, hardTabRanges, true, content, null));
                                hotspots.Add(new FormatMark(FormatMarkKind.____x__xxx_x_xx___xxxxx_, start + length, hardTabRanges, false, null, null));
                            }
                            working = new string(masked);
                        }
                    }
                }
            }

            // Formatting tags
            if (tags != null)
            {
                // Each tag is searched repeatedly from searchFrom until no span remains, then the
                // next tag starts again at contentStart. Tags are skipped when markup is off,
                // unless the tag's own flag allows them.
                int tagIndex = 0;
                int searchFrom = contentStart;
                while (tagIndex < tags.Length)
                {
                    __x____xx____xxx____xx tag = tags[tagIndex];
                    string open = tag._x_xxx_x___x___xx_____;
                    string close = tag._x__xxxxx____x____xxxx;
                    if (parseMarkup || tag._____xxx__x_xxx_x____x_)
                    {
                        int openIndex, closeIndex;
                        bool closed;
                        // Spaced markers are allowed either by the caller or by the tag itself.
                        if (FindTagSpan(working, open, close, searchFrom, tag.__xx__x_xxx____xxxxxxxxx, tag._x___x_xxxx__xx_xx_xx_x_, allowSpacedMarkers || tag.__xx_x_x___xxx_xxxxx_xx_, out openIndex, out closeIndex, out closed))
                        {
                            // The tag kind covers the text between the markers, and the opening
                            // marker gets its own marker pair; embed tags get an extra pair over
                            // the opening marker.
                            hotspots.Add(new FormatMark(tag.__xxxx_xxx__x__xx_xxx_x, openIndex + open.Length, hardTabRanges, true, null, null));
                            hotspots.Add(new FormatMark(tag.__xxxx_xxx__x__xx_xxx_x, closeIndex, hardTabRanges, false, null, null));
                            hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, openIndex, hardTabRanges, true, null, null));
                            hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, openIndex + open.Length, hardTabRanges, false, null, null));
                            if (tag.__xxxx_xxx__x__xx_xxx_x == FormatMarkKind.___xx_xx___________xxx__)
                            {
                                hotspots.Add(new FormatMark(FormatMarkKind.__x__xx_x_x__x__xx_____, openIndex, hardTabRanges, true, null, null));
                                hotspots.Add(new FormatMark(FormatMarkKind.__x__xx_x_x__x__xx_____, openIndex + open.Length, hardTabRanges, false, null, null));
                            }

                            // An unclosed span gets no closing marks. close becomes empty so no
                            // closing characters are masked, and closeIndex then ends the span.
                            if (closed)
                            {
                                hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, closeIndex, hardTabRanges, true, null, null));
                                hotspots.Add(new FormatMark(FormatMarkKind.__xxx______x_xx__x_x___x, closeIndex + close.Length, hardTabRanges, false, null, null));
                                if (tag.__xxxx_xxx__x__xx_xxx_x == FormatMarkKind.___xx_xx___________xxx__)
                                {
                                    hotspots.Add(new FormatMark(FormatMarkKind.___xx____xx_xx___xxx____, closeIndex, hardTabRanges, true, null, null));
                                    hotspots.Add(new FormatMark(FormatMarkKind.___xx____xx_xx___xxx____, closeIndex + close.Length, hardTabRanges, false, null, null));
                                }
                            }
                            else close = "";

                            // With identical markers the search resumes past the close, so the
                            // same pair is not found again. With different markers it resumes
                            // after the opening marker, so a nested span can still be found.
                            if (open == close) searchFrom = closeIndex + 1;
                            else searchFrom = openIndex + open.Length;

                            // Both markers are overwritten with FillerText, so a later search, or
                            // a later tag, cannot match them; the inner text is kept.
                            StringBuilder sb = new StringBuilder();
                            sb.Append(working.Substring(0, openIndex));
                            for (int k = 0; k < open.Length; k += 1) sb.Append(FillerText);
                            int innerLength = closeIndex - (openIndex + open.Length);
                            sb.Append(working.Substring(openIndex + open.Length, innerLength));
                            for (int k = 0; k < close.Length; k += 1) sb.Append(FillerText);
                            sb.Append(working.Substring(closeIndex + close.Length));
                            working = sb.ToString();
                        }
                        else
                        {
                            tagIndex++;
                            searchFrom = contentStart;
                        }
                    }
                    else
                    {
                        tagIndex++;
                        searchFrom = contentStart;
                    }
                }
            }

            // Callers such as IsInsideHotspot and FindTagRanges walk the list in offset order and
            // need this sort.
            hotspots.Sort();
            InheritHotspotContent(hotspots);
            return hotspots;
        }

        /// <summary>
        /// When an on mark of kind ___x___xxxx_____x_xx_x shares its offset with the on mark just
        /// before it of the colour-name kind or the paragraph-formatting kind, it takes that mark's
        /// FirstText and keeps its own SecondText.
        /// </summary>
        private static void InheritHotspotContent(
            List<FormatMark> hotspots)
        {
            for (int i = 1; i < hotspots.Count; i += 1)
            {
                FormatMark previous = hotspots[i - 1], current = hotspots[i];
                if (previous.Offset == current.Offset && previous.IsOn && current.IsOn && current.Kind == FormatMarkKind.___x___xxxx_____x_xx_x)
                {
                    if (previous.Kind == FormatMarkKind.__x__x_xxx_xxx__x__x____ || previous.Kind == FormatMarkKind.____x__xxx_x_xx___xxxxx_)
                        hotspots[i] = new FormatMark(hotspots[i].Kind, hotspots[i].Offset, hotspots[i].IsOn, previous.FirstText, hotspots[i].SecondText);
                }
            }
        }

        /// <summary>
        /// Returns the opening and closing marker ranges, as (start, length) pairs, for spans of
        /// one tag kind. Depth counters track open marker marks and open marks of the kind. For a
        /// span starting at 5 and ending at 9 with a 2-character marker, it adds (3, 2) and (9, 2).
        /// </summary>
        internal static List<Tuple<int, int>> FindTagRanges(
            FormatMarkKind hotspotType, string text,
            ____xxxxx_xxx_x__xx_xx_x lineType, int indentLevel,
            int quoteLength, __x____xx____xxx____xx[] tags)
        {
            List<Tuple<int, int>> ranges = new List<Tuple<int, int>>();

            var tag = tags.FirstOrDefault(t => t.__xxxx_xxx__x__xx_xxx_x == hotspotType);
            if (tag == null)
                return ranges;

            int markerLength = tag._x_xxx_x___x___xx_____.Length;

            var hotspots = FindHotspots(
                text,
                lineType,
                indentLevel,
                quoteLength,
                tags,
                true, false, -1);

            int genericDepth = 0, tagDepth = 0;
            bool skip = false;

            int position = 0, start = 0, end = 0;
            foreach (FormatMark m in hotspots)
            {
                // On stepping to a new offset while inside the kind with no marker mark open, the
                // current span is flagged and will not be reported.
                if (m.Offset > position)
                {
                    position = m.Offset;
                    skip |= genericDepth == 0 && tagDepth > 0;
                }

                if (m.Kind == FormatMarkKind.__xxx______x_xx__x_x___x)
                {
                    genericDepth += m.IsOn ? 1 : -1;
                }
                else if (m.Kind == hotspotType)
                {
                    tagDepth += m.IsOn ? 1 : -1;
                    // Each new on mark of the kind resets the flag and records where the span
                    // starts.
                    if (tagDepth > 0) { start = position; skip = false; }
                    else
                    {
                        end = position;
                        if (!skip)
                        {
                            ranges.Add(new Tuple<int, int>(start - markerLength, markerLength));
                            ranges.Add(new Tuple<int, int>(end, markerLength));
                        }
                    }
                }
            }

            return ranges;
        }

        /// <summary>
        /// Builds a style string from a decoded base and a decoded suffix for each alignment;
        /// Default gives an empty string and other values throw.
        /// </summary>
        internal static string GetAlignmentStyle(__x__x_xxx_xxx_x_xxxxxxx alignment)
        {
            if (alignment == __x__x_xxx_xxx_x_xxxxxxx.Default) return "";

            string style = Decode("Õ×", "öµáòéç");
            switch (alignment)
            {
                case __x__x_xxx_xxx_x_xxxxxxx.Left: return style + Decode("Ö×", "õ±¢³øµ");
                case __x__x_xxx_xxx_x_xxxxxxx.Center: return style + Decode("àïÿìúÔ", "Ð\\\u000BKç¨ý[[©Ú");
                case __x__x_xxx_xxx_x_xxxxxxx.Right: return style + Decode("EW\"$'", "7eAYeq|\u0094õö");
                default: throw new Exception(Decode("t*=35\t\u0003N\u001F\tðþøþöÅÌÀÒ\u00AD§", "\u0096?\n]RPt"));
            }
        }

        /// <summary>
        /// Returns a decoded attribute for each explicit alignment, an empty string for Default,
        /// and throws for other values.
        /// </summary>
        internal static string GetAlignmentAttribute(__x__x_xxx_xxx_x_xxxxxxx alignment)
        {
            if (alignment == __x__x_xxx_xxx_x_xxxxxxx.Default) return "";
            switch (alignment)
            {
                case __x__x_xxx_xxx_x_xxxxxxx.Left: return Decode("Ð", "Û½@\u0080\u008día");
                case __x__x_xxx_xxx_x_xxxxxxx.Center: return Decode("Ø", "ëïò×ù");
                case __x__x_xxx_xxx_x_xxxxxxx.Right: return Decode("%.$:\r\u0005_\u0015åáú¯ýÖÞÞ", "\u0085CG8®");
                default: throw new Exception(Decode("\u0014õºÝûÿ\u009d\u0090ü¯¦Ô©¸»ý", "v¤àâëûèè"));
            }
        }
        /// <summary>
        /// An exact, case-sensitive comparison with the three prefixes, unlike ParseAlignment,
        /// which ignores case.
        /// </summary>
        internal static bool IsAlignmentPrefix(string text)
        {
            return text == AlignLeftPrefix || text == AlignCenterPrefix || text == AlignRightPrefix;
        }

        /// <summary>
        /// The first of the left, center and right prefixes that matches, ignoring case, decides
        /// the alignment and is cut off; with no match, rest is the whole line and Default is
        /// returned.
        /// </summary>
        public static __x__x_xxx_xxx_x_xxxxxxx ParseAlignment(
            string line, out string rest)
        {
            if (line.StartsWith(AlignLeftPrefix, StringComparison.OrdinalIgnoreCase))
            {
                rest = line.Substring(AlignLeftPrefix.Length);
                return __x__x_xxx_xxx_x_xxxxxxx.Left;
            }
            if (line.StartsWith(AlignCenterPrefix, StringComparison.OrdinalIgnoreCase))
            {
                rest = line.Substring(AlignCenterPrefix.Length);
                return __x__x_xxx_xxx_x_xxxxxxx.Center;
            }
            if (line.StartsWith(AlignRightPrefix, StringComparison.OrdinalIgnoreCase))
            {
                rest = line.Substring(AlignRightPrefix.Length);
                return __x__x_xxx_xxx_x_xxxxxxx.Right;
            }
            rest = line;
            return __x__x_xxx_xxx_x_xxxxxxx.Default;
        }

        /// <summary>
        /// Rebuilds the markup that precedes a line's content. The quote prefix is copied as
        /// written; a code line returns right after it with a decoded code prefix. Otherwise the
        /// stored alignment prefix, one decoded string per leading tab and a bullet string follow,
        /// and heading markup is not included.
        /// </summary>
        internal static string GetLinePrefixText(string line)
        {
            string rest;
            CountQuoteLevels(line, out rest);
            string quotePrefix = line.Substring(0, line.Length - rest.Length);
            if (IsCodeLine(rest)) return quotePrefix + Decode("úÁÈÏ", "");

            __x__x_xxx_xxx_x_xxxxxxx alignment;
            string afterAlignment;
            alignment = ParseAlignment(rest, out afterAlignment);
            string alignmentPrefix = "";
            switch (alignment)
            {
                case __x__x_xxx_xxx_x_xxxxxxx.Left:
                    alignmentPrefix = AlignLeftPrefix;
                    break;
                case __x__x_xxx_xxx_x_xxxxxxx.Right:
                    alignmentPrefix = AlignRightPrefix;
                    break;
                case __x__x_xxx_xxx_x_xxxxxxx.Center:
                    alignmentPrefix = AlignCenterPrefix;
                    break;
                case __x__x_xxx_xxx_x_xxxxxxx.Default: break;
            }

            _xxx_xxx__xx____x_xxx_xx bulletType;
            int tabCount;
            bulletType = GetBulletType(afterAlignment, out tabCount);

            string bulletPrefix = "";
            // Any bullet type other than the zero value gets a rebuilt bullet prefix.
            if (bulletType != 0)
            {
                var sb = new StringBuilder();
                for (int i = 0; i < tabCount; i++) sb.Append(Decode("Ï", "¦PÈ\u0007í1\u0094"));

                switch (bulletType)
                {
                    case _xxx_xxx__xx____x_xxx_xx._x_xx___xxx_xxx_xx_x:
                        sb.Append(Decode("±\u0082", "×Âm\u0093Ç"));
                        break;
                    case _xxx_xxx__xx____x_xxx_xx.__x_x__x_xxxx_x_x_xx____:
                    case _xxx_xxx__xx____x_xxx_xx._x_x_x_x_x__xxx_x_x__x__:
                        sb.Append(Decode("nj", ""));
                        break;
                    case _xxx_xxx__xx____x_xxx_xx.__xx___xx__x___xx_xxxx_x:
                        // The number is parsed from the text after alignment; leading tabs pass
                        // int.TryParse as whitespace, so "\t3. x" yields 3 followed by the decoded
                        // suffix.
                        int number = ParseOrderedNumber(afterAlignment);
                        sb.Append($"{number}" + Decode("0\u0005", ""));
                        break;
                }

                bulletPrefix = sb.ToString();
            }
            return quotePrefix + alignmentPrefix + bulletPrefix;
        }

        /// <summary>
        /// Table rows report no prefix. Otherwise this is the rebuilt prefix length, plus level + 1
        /// when a heading follows it.
        /// </summary>
        internal static int GetLinePrefixLength(string line)
        {
            if (IsTableRow(line, out var columns)) return 0;
            var prefix = GetLinePrefixText(line);
            int headingLevel = GetHeadingLevel(line.Substring(prefix.Length));
            if (headingLevel > 0) return prefix.Length + headingLevel + 1;
            return prefix.Length;
        }

        /// <summary>
        /// Adds up three lengths: the quote and alignment prefix from ParseLineType, the raw tabs
        /// after it, and the bullet or heading markup measured on the remainder. With no quotes or
        /// alignment, two tabs and markup of length m, it returns 2 + m, and content is the rest.
        /// </summary>
        internal static int StripLinePrefix(string line, out string content)
        {
            int prefixLength;
            __x__x_xxx_xxx_x_xxxxxxx alignment;
            int quoteLevel;
            int bulletIndent;
            ParseLineType(line, false, out alignment, out quoteLevel, out prefixLength, out bulletIndent, null);
            int tabs = 0;
            for (; prefixLength + tabs < line.Length && line[prefixLength + tabs] == '\t'; tabs++) ;

            line = line.Substring(prefixLength + tabs);
            int markupLength = GetLinePrefixLength(line);
            content = line.Substring(markupLength);
            return prefixLength + tabs + markupLength;
        }

        /// <summary>
        /// Finds the next opening marker from startIndex, ignoring case, then its close. A line-end
        /// tag closes at its one-character close, or before a break character. Other tags search
        /// for the close string, balancing nested openings when the two markers differ. Returns
        /// true when a close position was set.
        /// </summary>
        public static bool FindTagSpan(string text, string open, string close, int startIndex, bool skipSurrounded, bool closeAtLineEnd, bool allowSpaced, out int openIndex, out int closeIndex, out bool closed)
        {
            openIndex = closeIndex = -1;
            closed = false;
            // A line-end tag that does not skip surrounded markers needs a non-break character
            // right before its opening marker.
            bool differentMarkers = close != open, requireTextBefore = !skipSurrounded & closeAtLineEnd;
            while (openIndex == -1)
            {
                openIndex = text.IndexOf(open, startIndex, StringComparison.OrdinalIgnoreCase);
                if (openIndex == -1) break;
                bool skip = false;
                if (skipSurrounded && IsSurroundedBySeparators(text, open, openIndex)) skip = true;
                // With identical markers, an opening marker followed by a character the helper
                // accepts is skipped unless spaced markers are allowed.
                if (!differentMarkers && !allowSpaced && openIndex + open.Length < text.Length && WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__._xxxxx_xxx___xx_x___x_(text[openIndex + open.Length])) skip = true;
                if (requireTextBefore)
                {
                    if (openIndex == 0 || WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__._xxxxx_xxx___xx_x___x_(text[openIndex - 1])) skip = true;
                }
                // A rejected candidate moves the search past the marker, and the loop tries the
                // next occurrence.
                if (skip) { startIndex = openIndex + open.Length; openIndex = -1; }
            }
            // The opening marker must start before text.Length - close.Length. The close search
            // starts close.Length past the opening marker's start, which equals the opening
            // marker's length when the two markers are the same.
            if (openIndex != -1 && openIndex < text.Length - close.Length)
            {
                startIndex = openIndex + close.Length;
                if (closeAtLineEnd)
                {
                    // Line-end tags must have a one-character close; any other length throws.
                    if (close.Length != 1) throw new Exception(Decode("ÜùíÍÈÆ\u009B®¬¾°ª\u008DÌ\u009E\u008Fq}0u{\u0005\u001D\u0013M)-!v8\n\u000F\u001B\u0017çÎýÚì×ÃÞÖÞª", ""));
                    int lastSeparator = -1;
                    for (; startIndex < text.Length; startIndex++)
                    {
                        char c = text[startIndex];
                        // The close character ends the span as closed. Separator characters are
                        // remembered, and a break character ends the span unclosed at the last
                        // separator, or at the break itself when none was seen.
                        if (c == close[0]) { closeIndex = startIndex; closed = true; break; }
                        if (WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__._______x__x_xx_x_x_xx_xx(c)) lastSeparator = startIndex;
                        else if (WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__._xxxxx_xxx___xx_x___x_(c))
                        {
                            closed = false;
                            if (lastSeparator != -1) { closeIndex = lastSeparator; lastSeparator = -1; break; }
                            else { closeIndex = startIndex; break; }
                        }
                    }
                    // Reaching the end of the text leaves the span unclosed, ending at the last
                    // separator or at the text length, so this branch always reports success.
                    if (closeIndex == -1)
                    {
                        closed = false;
                        if (lastSeparator != -1) closeIndex = lastSeparator;
                        else closeIndex = text.Length;
                    }
                }
                else
                {
                    closed = true;
                    while (closeIndex == -1)
                    {
                        closeIndex = text.IndexOf(close, startIndex, StringComparison.OrdinalIgnoreCase);
                        if (closeIndex == -1) break;
                        bool skip = false;
                        if (skipSurrounded && IsSurroundedBySeparators(text, close, closeIndex)) skip = true;
                        if (!differentMarkers)
                        {
                            // With identical markers, a close preceded by a character the helper
                            // accepts is skipped unless spaced markers are allowed.
                            if (!allowSpaced && closeIndex > 0 && WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__._xxxxx_xxx___xx_x___x_(text[closeIndex - 1])) skip = true;
                        }
                        else
                        {
                            string between = text.Substring(startIndex, closeIndex - startIndex);
                            // With open "[" and close "]" in "[a[b]c]", the first "]" at 4 has one
                            // unmatched "[" before it and is skipped; searching resumes at 5, and
                            // the "]" at 6 is accepted.
                            int opens = CountOccurrences(open, between), closes = CountOccurrences(close, between);
                            if (opens > closes) skip = true;
                        }
                        if (skip) { startIndex = closeIndex + close.Length; closeIndex = -1; }
                    }
                }
            }
            return closeIndex != -1;
        }
        /// <summary>
        /// True only when both neighbours of the marker are characters the helper accepts, or are
        /// the marker's own character for a one-character marker. A marker at the start or end of
        /// the text is never surrounded.
        /// </summary>
        private static bool IsSurroundedBySeparators(string text, string marker, int index)
        {
            bool before = false, after = false;
            if (index > 0)
            {
                if (WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__._x__xxx__x____x__xxxx_x(text[index - 1]) || text[index - 1] == marker[0] && marker.Length == 1) before = true;
            }
            if (index < text.Length - marker.Length)
            {
                if (WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__._x__xxx__x____x__xxxx_x(text[index + marker.Length]) || text[index + marker.Length] == marker[0] && marker.Length == 1) after = true;
            }
            return before & after;
        }
        /// <summary>
        /// Counts overlapping occurrences with ordinal comparison, so "aa" occurs twice in "aaa".
        /// </summary>
        private static int CountOccurrences(string value, string text)
        {
            int count = 0;
            for (int i = 0; i <= text.Length - value.Length; i++)
            {
                if (text.Substring(i, value.Length) == value) count++;
            }
            return count;
        }
        /// <summary>
        /// Starts from a new style object and fills only the properties that the inline style
        /// names.
        /// </summary>
        public static __x_x_xx_xx___x_____x_xx ParseStyle(string text)
        {
            var style = new __x_x_xx_xx___x_____x_xx();
            ApplyStyle(style, text);
            return style;
        }
        /// <summary>
        /// Reads a colour after one of two decoded prefixes. After the second prefix, a 7-character
        /// value goes to SKColor.TryParse, and a 9-character value is read as red, green, blue,
        /// then alpha, so digits 11223344 give r 0x11, g 0x22, b 0x33, a 0x44. A bad value or any
        /// other prefix yields SKColor.Empty.
        /// </summary>
        private static SKColor ParseColor(string value)
        {
            SKColor color = SKColor.Empty;
            if (value.StartsWith(Decode("T]", "Ó\u0001ü¥T¾\u0092ó"))) SKColor.TryParse(value.Substring(2), out color);
            else if (value.StartsWith(Decode(" ", "ç(A±oC\u001A")))
            {
                if (value.Length == 7)
                    SKColor.TryParse(value.Substring(1), out color);
                else if (value.Length == 9)
                {
                    try
                    {
                        byte r = byte.Parse(value.Substring(1, 2), NumberStyles.HexNumber);
                        byte g = byte.Parse(value.Substring(3, 2), NumberStyles.HexNumber);
                        byte b = byte.Parse(value.Substring(5, 2), NumberStyles.HexNumber);
                        byte a = byte.Parse(value.Substring(7, 2), NumberStyles.HexNumber);
                        // The colour is assigned only after all four bytes parse, so a failure
                        // partway leaves SKColor.Empty.
                        color = new SKColor(r, g, b, a);
                    }
                    catch
                    {
                    }
                }
            }
            return color;
        }
        /// <summary>
        /// Finds a decoded start marker, reads from 7 characters after it up to a decoded end
        /// marker, and splits the declarations on ';'. A null text, a missing marker or a missing
        /// end leaves the style unchanged.
        /// </summary>
        public static void ApplyStyle(__x_x_xx_xx___x_____x_xx style, string text)
        {
            if (text != null)
            {
                int start = text.IndexOf(Decode("W\\]@Y+\"$", "ü"), StringComparison.OrdinalIgnoreCase);
                if (start != -1)
                {
                    int end = text.IndexOf(Decode("=", "´?.ü\\,¦¹ù=Ë\u0005õ"), start + 7, StringComparison.OrdinalIgnoreCase);
                    if (end != -1)
                    {
                        string[] declarations = text.Substring(start + 7, end - (start + 7)).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string s in declarations)
                        {
                            string[] parts = s.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                            // A declaration must split into exactly two non-empty parts, so a
                            // value that contains ':' is ignored; "color: #112233" gives name
                            // "color" and value "#112233".
                            if (parts.Length == 2)
                            {
                                string name = parts[0].Trim().ToLower();
                                string value = parts[1].Trim();
                                // Names are trimmed and lower-cased, and any name other than these
                                // four is ignored.
                                switch (name)
                                {
                                    case "background-color":
                                        style.___xxx____x_xx__x__ = ParseColor(value);
                                        break;
                                    case "color":
                                        style.______xxx__x_xx_____xxxx = ParseColor(value);
                                        break;
                                    case "font-family":
                                        style._x_xx___xx____x__xx_x___ = value;
                                        break;
                                    case "font-size":
                                        style.____xx_xxxx_xxxx__x_x__ = value;
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Succeeds only when the text holds exactly one hard tab and that match covers the whole
        /// text; link is the value of group 2.
        /// </summary>
        public static bool TryGetHardTabLink(string text, out string link)
        {
            List<__xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_> hardTabs = _x_xx____x_x____x_x__xx.___x_xx__x_xxxx__xxx_x_(text);
            if (hardTabs.Count == 1)
            {
                if (hardTabs[0].___xx___x____x___ == 0 && hardTabs[0]._x_xx__xxx___xxxx__xx__ == text.Length)
                {
                    link = hardTabs[0]._____x__x_x_x____xxxx_x_[2]._x_xxx_x__x__x_x__xx_xx;
                    return true;
                }
            }
            link = null;
            return false;
        }

        public static bool ContainsHardTab(string text)
        {
            if (_x_xx____x_x____x_x__xx.___x_xx__x_xxxx__xxx_x_(text).Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Succeeds only when the text holds exactly one colour tag covering the whole text; group
        /// 1 gives the colour and group 2 the content.
        /// </summary>
        public static bool TryGetColorTag(string text, out string color, out string content)
        {
            var l = ___x__x________xxxxxx__x.__xxxx__x_xx_x_xxxxx__x_(text);
            if (l.Count == 1)
            {
                if (l[0].___xx___x____x___ == 0 && l[0]._x_xx__xxx___xxxx__xx__ == text.Length)
                {
                    color = l[0]._____x__x_x_x____xxxx_x_[1]._x_xxx_x__x__x_x__xx_xx;
                    content = l[0]._____x__x_x_x____xxxx_x_[2]._x_xxx_x__x__x_x__xx_xx;
                    return true;
                }
            }
            color = null;
            content = null;
            return false;
        }

        /// <summary>
        /// Hands each colour-tag match to the callback in the order the scanner returns them.
        /// </summary>
        internal static void FindColorTags(string text, IxlerioTextUtility.LinkFound found)
        {
            foreach (__xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_ colorTag in ___x__x________xxxxxx__x.__xxxx__x_xx_x_xxxxx__x_(text)) found(colorTag);
        }
        /// <summary>
        /// Masks escaped characters first, so reported offsets match the input while escaped markup
        /// is not matched. Each pass then reports its own matches without masking, so reports can
        /// overlap, and the reported values show escaped characters as EscapedPlaceholder.
        /// </summary>
        internal static void FindText(string text, bool skipLinks, IxlerioTextUtility.TextFound found)
        {
            text = MaskEscapedCharacters(text);

            ReportHardTabs(text, found, -1);

            ReportMatches(text, found, SoftTabRegex, -1);
            ReportMatches(text, found, UrlRegex, -1);
            ReportMatches(text, found, ScheduleRegex, -1);
            ReportMatches(text, found, CellDividerRegex, -1);

            // Link matches report group 8 rather than the whole match.
            if (!skipLinks)
                ReportMatches(text, found, LinkRegex, 8);

            foreach (__xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_ k in ___x__x________xxxxxx__x.__xxxx__x_xx_x_xxxxx__x_(text))
            {
                // Uses the same arithmetic as FindHotspots: the value starts one character after
                // the name and its length is the tag length minus the name and two characters.
                int p = k._____x__x_x_x____xxxx_x_[1]._xxxx_____xx_x__x_x_x + k._____x__x_x_x____xxxx_x_[1].__x_x_xx__x_x_xxx__x_x__ + 1;
                found.Invoke(p, k._x_xx__xxx___xxxx__xx__ - (k._____x__x_x_x____xxxx_x_[1].__x_x_xx__x_x_xxx__x_x__ + 2), k.__xxx_xxxx___xx_xxx_x_);
            }
        }

        /// <summary>
        /// With group -1, the whole match's index and length are reported; otherwise the group's
        /// index and length are reported, with the whole match's value in both cases.
        /// </summary>
        private static void ReportMatches(
            string text,
            IxlerioTextUtility.TextFound found,
            Regex regex, int group = -1)
        {
            MatchCollection mc = regex.Matches(text);
            foreach (Match m in mc)
            {
                if (group != -1) found(m.Groups[group].Index, m.Groups[group].Length, m.Value);
                else found(m.Index, m.Length, m.Value);
            }
        }

        /// <summary>
        /// Mirrors ReportMatches for hard tabs; with group -1 the whole hard-tab match is reported.
        /// </summary>
        private static void ReportHardTabs(
            string text,
            IxlerioTextUtility.TextFound found,
            int group = -1)
        {
            foreach (__xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_ k in _x_xx____x_x____x_x__xx.___x_xx__x_xxxx__xxx_x_(text))
            {
                if (group != -1) found(k._____x__x_x_x____xxxx_x_[group]._xxxx_____xx_x__x_x_x, k._____x__x_x_x____xxxx_x_[group].__x_x_xx__x_x_xxx__x_x__, k.__xxx_xxxx___xx_xxx_x_);
                else found(k.___xx___x____x___, k._x_xx__xxx___xxxx__xx__, k.__xxx_xxxx___xx_xxx_x_);
            }
        }

        internal static bool HasHardTabs(string text)
        {
            return _x_xx____x_x____x_x__xx.___x_xx__x_xxxx__xxx_x_(text).Count > 0;
        }

        /// <summary>
        /// Splits on the table regex into at most MaxTableColumns cells. When the line has a
        /// terminator character, it is appended to every cell that does not contain U+F400
        /// (NoteLinkTag's marker), unless omitTerminator is set.
        /// </summary>
        public static string[] SplitTableCells(string line, bool omitTerminator = false)
        {
            string[] cells = _xx__xxx___x__x______._x_xxx_____x____xx__x_(TableRegex, line, 1, MaxTableColumns);
            char? terminator;
            if (__xxx_x__xx_x__xx_xx__x_._x____x_x_x____xx_x_x_xx(line, out terminator))
            {
                if (omitTerminator == false)
                {
                    for (int i = 0; i < cells.Length; i += 1)
                        if (cells[i].Contains('\uF400') == false)
                            cells[i] += terminator.Value.ToString();
                }
            }
            return cells;
        }

        /// <summary>
        /// offsets[i] is the start of cell i, counting one divider character between cells. The
        /// final slot is never written and stays 0, so cells "ab", "c" and "" give [0, 3, 5, 0].
        /// </summary>
        public static int[] GetCellOffsets(string line, bool omitTerminator = false)
        {
            string[] cells = SplitTableCells(line, omitTerminator);
            int[] offsets = new int[cells.Length + 1];

            int t = 0;
            for (int i = 0; i < cells.Length; i += 1)
            {
                offsets[i] = t;
                t += cells[i].Length + 1;
            }
            return offsets;
        }

        /// <summary>
        /// Returns the cell whose range between consecutive offsets holds the position. With [0, 3,
        /// 5, 0], position 4 gives 1, and position 7 matches no range and falls back to the last
        /// cell, 2.
        /// </summary>
        public static int GetCellIndex(int[] offsets, int position)
        {
            int cellIndex = -1;
            int lastCell = offsets.Length - 1;
            for (int i = 0; i < lastCell; i++)
            {
                if ((position >= offsets[i])
                    &&
                    (position < offsets[i + 1])
                )
                {
                    cellIndex = i;
                    break;
                }
            }

            // Position 0 reaches this fallback only when no range holds it, as with a single cell
            // where offsets are [0, 0]; it then gives -1, while any other unmatched position gives
            // the last cell.
            if (cellIndex == -1)
            {
                if (position == 0)
                {
                    cellIndex = -1;
                }
                else cellIndex = lastCell - 1;
            }
            return cellIndex;
        }

        /// <summary>
        /// An ordinal, bounds-checked test: "abc".MatchesAt("bc", 1) is true, while index 2 or a
        /// negative index gives false.
        /// </summary>
        public static bool MatchesAt(this string text, string value, int index)
        {
            return index >= 0 && index + value.Length <= text.Length
                && value == text.Substring(index, value.Length);
        }
        /// <summary>
        /// Masks the first embed span, through the end of its closing marker, with FillerText's
        /// first character so a soft tab inside it is not matched. Masking keeps the length, so the
        /// returned index and length also fit the unmasked text.
        /// </summary>
        internal static string FindSoftTab(string text, out int index, out int length)
        {
            __x____xx____xxx____xx embed = EmbedTag;
            if (FindTagSpan(text, embed._x_xxx_x___x___xx_____, embed._x__xxxxx____x____xxxx, 0, embed.__xx__x_xxx____xxxxxxxxx, embed._x___x_xxxx__xx_xx_xx_x_, embed.__xx_x_x___xxx_xxxxx_xx_, out int openIndex, out int closeIndex, out bool closed))
            {
                closeIndex += embed._x__xxxxx____x____xxxx.Length;
                string before = text.Substring(0, openIndex);
                string masked = new string(FillerText[0], closeIndex - openIndex);
                string after = text.Substring(closeIndex);
                text = before + masked + after;
            }

            Match m = SoftTabRegex.Match(text);
            // With no soft tab, the method returns null with index -1 and length 0.
            if (m.Success == false)
            {
                index = -1;
                length = 0;
                return null;
            }

            index = m.Index;
            length = m.Length;
            return m.Value;
        }

        /// <summary>
        /// Returns null when no soft tab is found; otherwise the matched text goes to the parser
        /// and index and length locate it in text.
        /// </summary>
        public static ______x___xx_x_x_xx_x_xx ParseSoftTab(string text, out int index, out int length)
        {
            string softTab = FindSoftTab(text, out index, out length);
            if (softTab == null) return null;
            return ______x___xx_x_x_xx_x_xx.__x__x_xx_x__xx___xx__xx(softTab);
        }

        /// <summary>
        /// Finds a soft-tab line, parses the first soft tab within the matched text, and moves
        /// index by the match start so it points into text; length stays the soft tab's own length.
        /// </summary>
        public static ______x___xx_x_x_xx_x_xx ParseSoftTabLine(string text, out int index, out int length)
        {
            index = -1;
            length = -1;

            Match m = SoftTabLineRegex.Match(text);
            if (m.Success == false) return null;

            var decoded = ParseSoftTab(m.Value, out index, out length);
            index = index + m.Index;
            return decoded;
        }

        /// <summary>
        /// Passes the index and value of group 2 for each hard tab, in match order.
        /// </summary>
        public static void ForEachHardTabLink(string text, System.Action<int, string> action)
        {
            foreach (__xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_ k in _x_xx____x_x____x_x__xx.___x_xx__x_xxxx__xxx_x_(text))
            {
                action(k._____x__x_x_x____xxxx_x_[2]._xxxx_____xx_x__x_x_x, k._____x__x_x_x____xxxx_x_[2]._x_xxx_x__x__x_x__xx_xx);
            }
        }
        /// <summary>
        /// Passes each hard tab's match start and value.
        /// </summary>
        internal static void ForEachHardTab(string text, System.Action<int, string> action)
        {
            foreach (__xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_ k in _x_xx____x_x____x_x__xx.___x_xx__x_xxxx__xxx_x_(text))
            {
                action(k.___xx___x____x___, k.__xxx_xxxx___xx_xxx_x_);
            }
        }
        /// <summary>
        /// Rewrites each hard tab as HTML through the helper. The target is cut at the first '#'
        /// for the file checks. When the helper rejects the path, it is not a file as written, and
        /// it exists under basePath joined by a decoded separator, basePath is written before the
        /// target; otherwise the target is used unchanged.
        /// </summary>
        public static string HardTabsToHtml(string text, string basePath)
        {
            return _x_xx____x_x____x_x__xx.__xxx__x___x__(text, (__xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_ k) =>
            {
                string html;
                string target = k._____x__x_x_x____xxxx_x_[2]._x_xxx_x__x__x_x__xx_xx;
                int hash = target.IndexOf('#');
                string path = hash == -1 ? target : target.Remove(hash);

                if (_xx__xxx___x__x______.__x_xx__xx__xxx__xxx_x_(path) == false && System.IO.File.Exists(path) == false && System.IO.File.Exists(basePath + Decode(" ", "ÿÅÀê³×ÁÒ") + path))
                {
                    html = Decode("|?", "\u0087\tÙò\u009C\u000C") + k._____x__x_x_x____xxxx_x_[1]._x_xxx_x__x__x_x__xx_xx + Decode("\u007F\u0001", "\u0082ìàÑ\u0093ý\r") + basePath + Decode("¼", "bDóøÔï÷âõÛ") + target + Decode("»", "\u0019lLÀ©");
                }
                else
                {
                    html = Decode("8{", "ÀG\u008D\u0083°åq\u009DüÖZùZ¯") + k._____x__x_x_x____xxxx_x_[1]._x_xxx_x__x__x_x__xx_xx + Decode("Ö×", "ö°¢³÷") + target + Decode("Ö×", "öµ¡¶ãð¸êèæÇ¬èÍÀúá");
                }
                return html;
            }, -1, 0);
        }

        /// <summary>
        /// Returns the line after its quote and alignment prefix, tabs and bullet or heading
        /// markup.
        /// </summary>
        public static string StripLineMarkup(string line, out ____xxxxx_xxx_x__xx_xx_x lineType, out string markup) {
            return line.Substring(GetLineMarkupLength(line, out lineType, out markup));
        }
        public static int GetLineMarkupLength(string line, out ____xxxxx_xxx_x__xx_xx_x lineType, out string markup) {
            lineType = ParseLineType(line, false, out var alignment, out var quoteLevel, out var prefixLength, out var bulletIndent, null);
            int markupLength = 0;

            if (lineType == ____xxxxx_xxx_x__xx_xx_x.BulletDone ||
                lineType == ____xxxxx_xxx_x__xx_xx_x.BulletUnordered ||
                lineType == ____xxxxx_xxx_x__xx_xx_x.BulletTodo) {
                markupLength = 2;
            } else if (lineType == ____xxxxx_xxx_x__xx_xx_x.BulletOrdered) {
                markupLength = line.IndexOf(Decode("×!", "8õ!ªÚ\n")) + 2 - prefixLength - bulletIndent;
            } else if (lineType >= ____xxxxx_xxx_x__xx_xx_x.H1 && lineType <= ____xxxxx_xxx_x__xx_xx_x.H6) {
                markupLength = lineType - ____xxxxx_xxx_x__xx_xx_x.H1 + 2;
            }

            // markup is read from just after the prefix and tabs, and is empty for other line
            // types.
            if (markupLength > 0) markup = line.Substring(prefixLength + bulletIndent, markupLength);
            else markup = "";
            return markupLength + prefixLength + bulletIndent;
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters. Each character is XORed with
        /// (seed + 7 × index) mod 255, so the output has the input's length, and applying it again
        /// with the same key restores the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i += 1) chars[i] = (char)((int)(chars[i]) ^ (int)(((int)(seed) + (int)i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Start is the first character after the opening backtick run, End the first character of
        /// the closing run, and DelimiterLength the run length; "a ``b`c`` d" gives (4, 7, 2).
        /// </summary>
        public struct QuotedRange
        {
            public readonly int Start;

            public readonly int End;
            public readonly int DelimiterLength;

            public QuotedRange(int start, int end, int delimiterLength)
            {
                Start = start;
                End = end;
                DelimiterLength = delimiterLength;
            }
        }

        /// <summary>
        /// Holds the ranges in the order they were added; FindQuotedRanges adds them from left to
        /// right.
        /// </summary>
        public class QuotedRangeList
        {
            public List<QuotedRange> Ranges { get { return ranges; } }
            public void Add(int start, int end, int delimiterLength)
            {
                ranges.Add(new QuotedRange(start, end, delimiterLength));
            }

            /// <summary>
            /// Both ends are inclusive, so for range (4, 7) positions 4 to 7 count as inside, while
            /// 3 and 8 do not.
            /// </summary>
            public bool Contains(int position) { return ranges.Any(range => range.Start <= position && !(range.End < position)); }
            /// <summary>
            /// Writes each range as its start, a decoded separator, its end and a decoded
            /// terminator, in list order.
            /// </summary>
            public override string ToString()
            {
                System.Text.StringBuilder result = new System.Text.StringBuilder();
                foreach (QuotedRange range in ranges)
                {
                    result.Append(range.Start.ToString() + Decode("\u0003", "yNQ n_P÷") + range.End.ToString() + Decode("\u0084\u008F", "4u5ÉË\u0005à9"));
                }
                return result.ToString();
            }
            /// <summary>
            /// Uses the same XOR scheme as the outer Decode, for this class's own strings.
            /// </summary>
            private static string Decode(string value, string key) {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] chars = value.ToCharArray();
                for (int i = 0; i < chars.Length; i += 1) chars[i] = (char)((int)(chars[i]) ^ (int)(((int)(seed) + (int)i * 7) % 255));
                return new string(chars);
            }
            private List<QuotedRange> ranges = new List<QuotedRange>();
            public QuotedRangeList() { }
        }

        /// <summary>
        /// FindColorTags calls this once for each colour-tag match.
        /// </summary>
        public delegate void LinkFound(__xxxx__x___xxxx_x__x_x_._xxx_xx_____x____xxxxxx_ colorTag);
        /// <summary>
        /// Receives an offset and length in the text passed to FindText, with the matched value.
        /// </summary>
        public delegate void TextFound(int index, int length, string value);
    }
}
