using Newtonsoft.Json;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Core;
using System.Text.RegularExpressions;
using WelreLio.Core.Extensions;

namespace Ixlerio.Formatting
{
    /// <summary>
    /// Static values and methods to be used throughout Ixlerio
    /// </summary>
    public static class TextFormat
    {
        /// <summary>
        /// GetFormatPoints writes this over each character of a consumed formatting marker, and
        /// FindUrl repeats its first character over a verbatim span; it is one character long, so
        /// masked text keeps its length and later indexes stay valid.
        /// </summary>
        public static readonly string MaskCharacter;
        /// <summary>
        /// Replaces a whole markdown link in the working copy inside GetFormatPoints; the link
        /// length minus this string's length is the shortening recorded in the collapsed list.
        /// </summary>
        private static readonly string LinkPlaceholder;
        private static readonly string UrlPattern;
        private static readonly string LeadingUrlPattern;
        private static readonly string TagPattern;
        private static readonly string TimestampPattern;
        private static readonly string EmailPattern;
        private static readonly string MarkupPattern;
        private static readonly string TabPattern;
        /// <summary>
        /// Caps the indent that IsIndentLine counts before it adds 2, and is passed to
        /// TextPatterns.Split by SplitSegments.
        /// </summary>
        public static readonly int MaxIndent;
        private static readonly string MathPattern;
        public static readonly string MathDelimiter;
        public static readonly string ParagraphMark;
        public static readonly string SectionMark;
        /// <summary>
        /// The only character CountLeadingTabs counts; TabString holds the same character as a
        /// string.
        /// </summary>
        internal const char TabChar = '\t';
        public static readonly string TabString;
        public static readonly string EmptyBadgeCode;
        /// <summary>
        /// Characters that a preceding backslash escapes. MaskEscapes, Unescape, Escape and the
        /// glyph and code-span masking in GetFormatPoints all test membership here, so changing it
        /// changes escaping, unescaping and marker detection together.
        /// </summary>
        private static readonly string EscapableCharacters;
        /// <summary>
        /// Subset that Escape leaves without a backslash when skipOptional is true.
        /// </summary>
        private static readonly string OptionalEscapeCharacters;
        private static readonly string WordSeparators;
        /// <summary>
        /// Written over an escaped character (MaskEscapes) or over an escapable character inside a
        /// code span (GetFormatPoints) so that marker and regex searches ignore it; being a single
        /// char, it keeps string length and therefore indexes unchanged.
        /// </summary>
        internal static readonly char EscapedReplacement;
        internal static readonly char CodeReplacement;
        /// <summary>
        /// GetFormatPoints takes group 1 as the value stored on the Url point, while FindUrl and
        /// FindTextItems use the whole match.
        /// </summary>
        public static readonly Regex UrlRegex;
        /// <summary>
        /// IsIndentLine cuts the line at this match, and GetLeadingLink searches inside the match
        /// for a link.
        /// </summary>
        public static readonly Regex LeadingUrlRegex;
        public static readonly Regex TagRegex;
        private static readonly Regex TimestampRegex;
        private static readonly Regex EmailRegex;
        public static readonly Regex MarkupRegex;
        /// <summary>
        /// IsIndentLine reads group 1 of the first and last matches, and SplitSegments splits lines
        /// on it.
        /// </summary>
        public static readonly Regex TabRegex;
        /// <summary>
        /// Group 2 is the math body: MaskEscapes treats it like a code span, and GetFormatPoints
        /// builds a MathExpression from it and hides MathDelimiter.Length characters on each side.
        /// </summary>
        public static readonly Regex MathRegex;
        /// <summary>
        /// Path detection in GetFormatPoints runs only while the padded working text is shorter
        /// than this.
        /// </summary>
        private static readonly int MaxPathDetectionLength;
        public static readonly string AlignLeftCode;
        public static readonly string AlignCenterCode;
        public static readonly string AlignRightCode;
        public static readonly string VerbatimOpen;
        public static readonly string VerbatimClose;
        public static readonly FormattingRule BoldRule;
        public static readonly FormattingRule BoldAltRule;
        public static readonly FormattingRule BoldExportRule;
        public static readonly FormattingRule ItalicRule;
        public static readonly FormattingRule ItalicSymbolRule;
        public static readonly FormattingRule StrikethroughRule;
        public static readonly FormattingRule SuperscriptRule;
        public static readonly FormattingRule SubscriptRule;
        public static readonly FormattingRule UnderlineRule;
        public static readonly FormattingRule VerbatimRule;
        public static readonly FormattingRule Glyph1Rule;
        public static readonly FormattingRule Glyph2Rule;
        public static readonly FormattingRule Glyph3Rule;
        public static readonly FormattingRule Glyph4Rule;
        public static readonly FormattingRule ItalicWordRule;
        public static readonly FormattingRule UnderlineWordRule;
        /// <summary>
        /// The sets differ in a few members: EditorRules ends with ItalicWordRule, DisplayRules has
        /// UnderlineWordRule there, ExportRules starts with BoldExportRule instead of BoldRule, and
        /// GlyphRules holds Glyph1Rule to Glyph3Rule. Order matters because GetFormatPoints applies
        /// rules in array order, masking earlier rules' markers before later ones search, and
        /// FindRule returns the first rule with a given tag.
        /// </summary>
        public static readonly FormattingRule[] EditorRules;
        public static readonly FormattingRule[] DisplayRules;
        public static readonly FormattingRule[] GlyphRules;
        public static readonly FormattingRule[] ExportRules;
        public static readonly string BadgePlaceholderCode;
        /// <summary>
        /// Flat list of alternating BadgeType and string entries. InitializeBadgeStrings reads it
        /// two at a time, so an odd length or a swapped pair fails with an index or cast exception
        /// inside the static constructor.
        /// </summary>
        private static object[] badgeStringTable;
        /// <summary>
        /// Forward map read by GetBadgeString; a type missing from the table, such as HR, throws
        /// KeyNotFoundException on lookup, and a repeated type in the table makes Dictionary.Add
        /// throw during initialization.
        /// </summary>
        private static Dictionary<BadgeType, string> badgeStrings;
        private static Dictionary<string, BadgeType> badgeTypes;
        /// <summary>
        /// Initializes static values. Should only be called by static constructors.
        /// </summary>
        static TextFormat() {
            // Unicode Placeholders
            MaskCharacter = Decode("é", "¦\u0084÷¤Ú\n\u0092");
            // Decode returns a string of the same length as its first argument, so the marker
            // lengths that later code hard-codes (such as the + 2 and + 7 offsets) follow from the
            // lengths of these encoded arguments.
            LinkPlaceholder = Decode("\u0095", "¬c)\u0094È#ºÐjÚÐ\u0094");

            // Regex
            UrlPattern = Decode("±Î§+\"Mo4\u001B\u000Foe`\u0014zu\u0002\u0016FZQÝ¡Ó¬", "");
            // Built by appending to UrlPattern, so UrlPattern must be assigned first.
            LeadingUrlPattern = UrlPattern + Decode("=", "fUnîöU\u0095\u0097");
            TagPattern = Decode("", "O\u007F6P7");
            TimestampPattern = Decode("\u009D\u0094\u009D¶\u008D¤öÎÅÎÖ9*8d7\u001C\0\u0019\u001Bk5xzs_LZ\u0006©¡¦¾¾ß\u009A\u009E\u008F½îçýãÞÊØ", "O2\n*d¹Ï!");
            EmailPattern = Decode("ß\u0088\u0083Ø?[!*\"", "\u0008È®dl'µ±á");
            MarkupPattern = Decode("7\u0019\u0011\u0015g\u001E`xhd90/&¨¢§íóÈÖ\u009B", "");
            TabPattern = Decode("", "");

            // General
            MaxIndent = 50;
            MathPattern = Decode("íóïû½´ÆÞÂ?POF}\u0001\u0005\u001Ea`\u0017vqNMQ]C¾ÖµÄ»\u008F\u0084è\u009F\u009Eíù", "");
            MathDelimiter = Decode("©°", "Aã\u0087à\u0095\u0015v\rÜ!/Õt");
            ParagraphMark = Decode("s4/Z", "\tóÃ\u008EE¦");
            SectionMark = Decode("\"\u000E\u000B\u0013", "\u00931ò¡U\n:");
            // A one-character string holding the same tab as TabChar.
            TabString = string.Format("{0}", '\t');
            EmptyBadgeCode = Decode("Ö.'<52\u000B\0\u0019\u0016", "B\u001AFYåd ¼,Ì®");
            EscapableCharacters = Decode("´\u008FÜ¢~qHG\t\u0001\u000C\u001D\u0010jj.c\\Y0\u000BX£", "");
            OptionalEscapeCharacters = Decode("¹´øþýÎÁÝÛ85.7", "");
            WordSeparators = Decode("\u0084¿Ì²¯¦]t", "");
            EscapedReplacement = '@';
            CodeReplacement = 'x';
            // The regexes are compiled once here and reused on every call; each pattern field must
            // be assigned before its regex is built from it.
            UrlRegex = new Regex(UrlPattern, RegexOptions.Compiled);
            LeadingUrlRegex = new Regex(LeadingUrlPattern, RegexOptions.Compiled);
            TagRegex = new Regex(TagPattern, RegexOptions.Compiled);
            TimestampRegex = new Regex(TimestampPattern, RegexOptions.Compiled);
            // The only regex here that is built case-insensitive.
            EmailRegex = new Regex(EmailPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
            MarkupRegex = new Regex(MarkupPattern, RegexOptions.Compiled);
            TabRegex = new Regex(TabPattern, RegexOptions.Compiled);
            MathRegex = new Regex(MathPattern, RegexOptions.Compiled);

            // Limits
            MaxPathDetectionLength = 500;

            // Alignment codes
            AlignLeftCode = Decode("^F_Y", "=Ü(\"(\nÚ\u001Eáà©1@P");
            AlignCenterCode = Decode("é÷ÛÈ", "\u009BCÎ&xO");
            AlignRightCode = Decode("", "d]¡DG");
            VerbatimOpen = Decode("è¢", "øÏ\u0090y[\u008AÁoæX");
            VerbatimClose = Decode("\u0094Ê", "Ãâç[YÝ");

            // Generic menu options
            BoldRule = new FormattingRule(false, Decode("ìç", ""), FormattingTag.Bold, false, false, false);
            BoldAltRule = new FormattingRule(false, Decode("±ª", ""), FormattingTag.Bold, false, false, false);
            BoldExportRule = new FormattingRule(false, Decode("\")", "E%ð\u0007§äK.\\U"), FormattingTag.Bold, false, false, false);
            ItalicRule = new FormattingRule(false, Decode("Ú", ""), FormattingTag.Italic, false, false, false);
            ItalicSymbolRule = new FormattingRule(false, "\uF50A", FormattingTag.Italic, false, false, false);
            StrikethroughRule = new FormattingRule(false, Decode("\u00118", "óÅ\u00A0áL»\u001F"), Decode("q>", "@\u0099y¸+®\t"), FormattingTag.Strikethrough, false, false, false);
            SuperscriptRule = new FormattingRule(false, Decode("N", "Ö\u00ADè¢\u008F"), FormattingTag.Superscript, false, true, false);
            SubscriptRule = new FormattingRule(false, Decode("À", "½\u0098\u001BMô$APð"), FormattingTag.Subscript, false, true, false);
            UnderlineRule = new FormattingRule(false, Decode("\u0092¯", "\r\t~9z\u0090"), Decode("\\w", ""), FormattingTag.Underline, false, false, false);
            // Uses the same VerbatimOpen and VerbatimClose fields that FindUrl reaches through
            // VerbatimRule, so both mask the same markers.
            VerbatimRule = new FormattingRule(false, VerbatimOpen, VerbatimClose, FormattingTag.Verbatim, false, false, false);
            Glyph1Rule = new FormattingRule(true, "\uF400", FormattingTag.Glyph1, false, false, true);
            Glyph2Rule = new FormattingRule(true, "\uF404", FormattingTag.Glyph2, false, false, true);
            Glyph3Rule = new FormattingRule(true, "\uF406", FormattingTag.Glyph3, false, false, true);
            Glyph4Rule = new FormattingRule(true, "\uF407", FormattingTag.Glyph4, false, false, true);
            ItalicWordRule = new FormattingRule(false, Decode("ò", "òR¡Æ¿£ûõRÞ¨<Ü\u0088"), FormattingTag.Italic, true, false, false);
            UnderlineWordRule = new FormattingRule(false, Decode("\u0089", ""), FormattingTag.Underline, true, false, false);

            // Generic menu options collections
            EditorRules = new FormattingRule[] { BoldRule, BoldAltRule, ItalicRule, ItalicSymbolRule, StrikethroughRule, SuperscriptRule, SubscriptRule, UnderlineRule, VerbatimRule, Glyph1Rule, Glyph2Rule, Glyph3Rule, Glyph4Rule, ItalicWordRule };
            DisplayRules = new FormattingRule[] { BoldRule, BoldAltRule, ItalicRule, ItalicSymbolRule, StrikethroughRule, SuperscriptRule, SubscriptRule, UnderlineRule, VerbatimRule, Glyph1Rule, Glyph2Rule, Glyph3Rule, Glyph4Rule, UnderlineWordRule };
            // Glyph4Rule is left out of this set, though the other three sets include it.
            GlyphRules = new FormattingRule[] { Glyph1Rule, Glyph2Rule, Glyph3Rule };
            ExportRules = new FormattingRule[] { BoldExportRule, BoldAltRule, ItalicRule, ItalicSymbolRule, StrikethroughRule, SuperscriptRule, SubscriptRule, UnderlineRule, VerbatimRule, Glyph1Rule, Glyph2Rule, Glyph3Rule, Glyph4Rule, ItalicWordRule };

            // Constants
            BadgePlaceholderCode = Decode("\u0019\u0016odmzcHQ^G¬¥¢»", " ®\u007Fåìûë½W*\u0090ë\u008D?");

            // Calculations
            badgeStringTable = new object[]
            {
                BadgeType.Normal, "", BadgeType.H1, Decode("©±", "\u0094¿ù<\u0098"), BadgeType.H2, Decode("ajp", "Z¤oÓx¤Âô{"), BadgeType.H3, Decode("MV_£", ""), BadgeType.H4, Decode("öÿÀÉÑ", "QL¦\u0091n2\u0086Õ/¸%"), BadgeType.H5, Decode("ÓÔÝ%.4", "¿¨\u0003\u0085î4pj÷£\u0089|Z\u00AD"), BadgeType.H6, Decode("Öß'(1:\0", ""), BadgeType.BulletDone, Decode("DV", "úï}\u0007\u0003Ò\u001AAÈqn°×"), BadgeType.BulletTodo, Decode("º¾", ")×°å\u000B5TÁj"), BadgeType.BulletUnordered, Decode("\u0085\u0096", "\u00028{ù}G"), BadgeType.BulletOrdered, Decode("¥µ\u0082", "ªÈ1ï\u0096¹¶Të\u009D,"), BadgeType.Code, Decode("v}DK", "9\"è\u0012Ä_C}áyM")
            };

            // Must stay after badgeStringTable is assigned; later methods read badgeStrings
            // without checking it.
            InitializeBadgeStrings();
        }


        /// <summary>
        /// Default maps to an empty code so callers can prepend the result in every case; an
        /// Alignment value outside the four handled throws.
        /// </summary>
        public static string GetAlignmentCode(Alignment alignment)
        {
            switch (alignment)
            {
                case Alignment.Default:
                    return "";

                case Alignment.Left:
                    return AlignLeftCode;

                case Alignment.Center:
                    return AlignCenterCode;

                case Alignment.Right:
                    return AlignRightCode;

                default:
                    throw new Exception(Decode("\u008B\u008B\u0087\u009D\u0095ug0}kVXZ\\(+.\"4\u000B\u0005R\rù÷ë", "ØsÓ¾L8½\u0013C3®ç"));
            }
        }

        /// <summary>
        /// Counts the indentation markers at the start of the string.
        /// </summary>
        /// <param name="text">String to test</param>
        /// <param name="rest">Output parameter: the string with the indentation markers removed from the start</param>
        /// <returns>Number of indentation markers at the start of the string</returns>
        public static int CountIndentMarkers(string text, out string rest)
        {
            int number = 0;

            // The test ignores leading whitespace through TrimStart, but the cut below uses
            // IndexOf on the untrimmed text, so whitespace before a marker is dropped along with
            // it.
            while (text.TrimStart().StartsWith(Decode("\u0015\u0012", "V\u001B\u0012§ïH "), StringComparison.OrdinalIgnoreCase))
            {
                number++;

                // The + 2 skips a two-character marker, the length of the string searched for;
                // with two markers at the start the loop runs twice, returns 2, and rest begins
                // after the second marker.
                int startIndex = text.IndexOf(Decode("ãÄ", ""), StringComparison.OrdinalIgnoreCase) + 2;

                text = text.Substring(startIndex);
            }

            rest = text;

            return number;
        }

        /// <summary>
        /// Determines the badge type and alignment of the line.
        /// </summary>
        /// <param name="line">The line</param>
        /// <param name="noCode">If <c>true</c>, the line is never treated as code</param>
        /// <param name="alignment">Output parameter: the alignment</param>
        /// <param name="indentMarkerCount">Output parameter: the number of indentation markers at the start</param>
        /// <param name="prefixLength">Output parameter: the number of characters taken by the indentation markers and the alignment code</param>
        /// <param name="bulletTabCount">Output parameter: the number of tab characters in front of a bullet</param>
        /// <param name="getDefaultAlignment">Gives the alignment for the badge when none is set in the line</param>
        /// <returns>The badge type of the line</returns>
        public static BadgeType ParseLine(string line,
            bool noCode,
            out Alignment alignment,
            out int indentMarkerCount,
            out int prefixLength,
            out int bulletTabCount,
            Func<BadgeType, Alignment> getDefaultAlignment
            )
        {
            string s;
            indentMarkerCount = CountIndentMarkers(line, out s);

            // prefixLength first counts the characters taken by the indent markers, then gains
            // those taken by the alignment code; markers of 4 characters plus a 3-character code
            // give 7.
            prefixLength = line.Length - s.Length;

            line = s;

            alignment = GetAlignment(line, out s);
            prefixLength += line.Length - s.Length;

            // Checks run in priority order: a header badge wins over code, code over a horizontal
            // rule, and bullets are tried only when none of those applies. The mapping relies on
            // H1 to H6 being consecutive enum values, so level 3 gives H1 + 2, which is H3.
            int headerLevel = GetHeaderLevel(s);
            BadgeType badgeType = BadgeType.Normal;
            // bulletTabCount is overwritten only when the bullet branch runs, so header, code and
            // rule lines report 0 even when they have leading tabs.
            bulletTabCount = 0;
            if (headerLevel > 0)
            {
                badgeType = (BadgeType)((int)BadgeType.H1 + headerLevel - 1);
            }
            else if (!noCode && IsCode(s))
            {
                badgeType = BadgeType.Code;
            }
            else if (IsHorizontalRule(s))
            {
                badgeType = BadgeType.HR;
            }
            else
            {
                switch (GetBulletType(s, out bulletTabCount))
                {
                    case BulletType.Unordered:
                        badgeType = BadgeType.BulletUnordered;
                        break;

                    case BulletType.Done:
                        badgeType = BadgeType.BulletDone;
                        break;

                    case BulletType.Todo:
                        badgeType = BadgeType.BulletTodo;
                        break;

                    case BulletType.Ordered:
                        badgeType = BadgeType.BulletOrdered;
                        break;
                }
            }
            if (alignment == Alignment.Default
                // If it is still default (user hasn't set it to something else), ask the callee for an 
                // alignment (which will be based on the badge)
                && getDefaultAlignment != null)
            {
                alignment = getDefaultAlignment(badgeType);
            }
            return badgeType;
        }

        /// <summary>
        /// If the string contains a header badge at its start, returns <c>true</c>. <c>false</c> otherwise
        /// </summary>
        /// <param name="text">The string</param>
        /// <returns><c>true</c> if it contains a header badge</returns>
        public static bool HasHeaderBadge(string text)
        {
            return GetHeaderLevel(text) > 0;
        }

        /// <summary>
        /// XOR-decrypts the given encrypted string
        /// </summary>
        /// <param name="encrypted">String to decrypt</param>
        /// <param name="key">Key with which the string was encrypted</param>
        /// <returns>Decrypted string</returns>
        private static string Decode(string encrypted, string key)
        {
            // The seed is the sum of the key's first four characters, truncated to a 16-bit char,
            // and character v is XORed with (seed + 7v) mod 255; with seed 300 the character at
            // index 2 is XORed with (300 + 14) % 255 = 59. The output has the input's length, and
            // running it again with the same key restores the input because XOR undoes itself.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = encrypted.ToCharArray();
            for (int v = 0; v < s.Length; v++)
            {
                s[v] = (char)(s[v] ^ ((seed + v * 7) % 255));
            }
            return new string(s);
        }

        /// <summary>
        /// Determines whether the given text object is empty or not
        /// </summary>
        /// <param name="text">The text object</param>
        /// <returns><c>true</c> if the text object is empty</returns>
        public static bool IsEmptyText(string text)
        {
            int bulletTabCount;
            // When Settings.DetectEmptyText is off every string is reported empty; otherwise
            // whitespace-only text counts as empty, and so does text that begins with a header
            // badge or a bullet or that forms a horizontal rule.
            return !Settings.DetectEmptyText || text.Trim().Length == 0 ||
                HasHeaderBadge(text) || GetBulletType(text, out bulletTabCount) != BulletType.None || IsHorizontalRule(text);
        }

        /// <summary>
        /// Tests the string to see if it is a horizontal rule (dashed, equal or dotted)
        /// </summary>
        /// <param name="text">String to test</param>
        /// <returns><c>true</c> if the string contains a horizontal rule, <c>false</c> otherwise</returns>
        public static bool IsHorizontalRule(string text)
        {
            // HR must have 3, but can have more
            if (IsEmptyBadge(text))
                return true;
            // Underscores are counted in iDashed and hyphens in iDots; spaces are ignored, and any
            // other character that TextUtils.IsRuleFiller rejects ends the test with false.
            int iDashed = 0, iDots = 0, iEquals = 0;
            for (int v = 0; v < text.Length; v++)
            {
                switch (text[v])
                {
                    case ' ':
                        break;

                    case '_':
                        iDashed++;
                        break;

                    case '-':
                        iDots++;
                        break;

                    case '=':
                        iEquals++;
                        break;

                    default:
                        if (TextUtils.IsRuleFiller(text[v]) == false)
                            return false;
                        break;
                }
            }

            // Ensure there is only 1 hr style
            int hrCounter = 0;
            // Exactly one of the three kinds may appear, at least three times: "- - -" passes,
            // "--==" fails for mixing kinds, "__" fails for being too short, and an empty or
            // all-space string fails because no kind appears.
            if (iDashed > 0)
                hrCounter += 1;
            if (iDots > 0)
                hrCounter += 1;
            if (iEquals > 0)
                hrCounter += 1;
            if (hrCounter != 1)
                return false;

            if (iDashed >= 3 || iDots >= 3 || iEquals >= 3)
                return true;
            return false;
        }

        /// <summary>
        /// Determines whether the given string is an empty badge or not
        /// </summary>
        /// <param name="text">The string</param>
        /// <returns><c>true</c> if the string is an empty badge</returns>
        public static bool IsEmptyBadge(string text)
        {
            // Exact equality, so any further text, even a trailing space, makes this false.
            return text == BadgePlaceholderCode + "\uF401"; // BADGE CHARACTER PLACEHOLDER CODE + empty badge character
        }

        /// <summary>
        /// Determines whether the given string is the empty badge code or not
        /// </summary>
        /// <param name="text">The string</param>
        /// <returns><c>true</c> if the string is the empty badge code</returns>
        public static bool IsEmptyBadgeCode(string text)
        {
            return text == EmptyBadgeCode; // BADGE CHARACTER PLACEHOLDER CODE
        }

        public static bool IsFence(string text)
        {
            // Returns false for null instead of throwing; GetFormatPoints uses this test to hide
            // fence lines whole and to skip link, code and math detection on them.
            return text != null && text.StartsWith(Decode("ÿÆÍ", ""), StringComparison.OrdinalIgnoreCase);
        }



        /// <summary>
        /// Determines the header level of the badge type
        /// </summary>
        /// <param name="badgeType">Badge type</param>
        /// <returns>Header level, or 0 when the badge is not a header</returns>
        public static int GetHeaderLevel(BadgeType badgeType)
        {
            // Header
            if ((int)badgeType >= (int)BadgeType.H1 && (int)badgeType <= (int)BadgeType.H6)
                return (int)badgeType - (int)BadgeType.H1 + 1;

            // unknown
            return 0;
        }

        /// <summary>
        /// Tests the line to see if it has an indentation TAB character
        /// </summary>
        /// <param name="line">The line to check</param>
        /// <param name="indent">Output parameter, the indentation of the line</param>
        /// <returns><c>true</c> if the line has an indentation TAB character, <c>false</c> otherwise</returns>
        internal static bool IsIndentLine(string line, out int indent)
        {
            GetAlignment(line, out line);
            int glyphIndex = line.IndexOf('\uF406');
            if (glyphIndex != -1)
            {
                line = line.Remove(glyphIndex);
            }

            Match m = LeadingUrlRegex.Match(line);
            if (m.Success)
            {
                line = line.Remove(m.Index);
            }

            // Invisible characters are removed last, just before the index checks that compare
            // against the line's final position.
            line = TextUtils.RemoveInvisibleCharacters(line);

            indent = 0;

            MatchCollection matchCollection = TabRegex.Matches(line);
            if (matchCollection.Count == 0)
                return false;


            // The line counts as an indent line only if the first match's group 1 is at index 0,
            // the last match's group 1 is on the final character, and the two differ, so at least
            // two matches are needed.
            int indexOfFirstTabChar = matchCollection.Cast<Match>().First().Groups[1].Index;
            int indexOfLastTabChar = matchCollection.Cast<Match>().Last().Groups[1].Index;
            if (indexOfFirstTabChar == 0 && indexOfLastTabChar == line.Length - 1 && indexOfFirstTabChar != indexOfLastTabChar)
            {
                // The indent is the match count minus one, capped at MaxIndent, plus 2: three
                // qualifying matches give min(2, 50) + 2 = 4, and any result lies between 3 and
                // 52.
                indent = matchCollection.Count - 1;

                indent = Math.Min(indent, MaxIndent);

                indent += 2;

                return true;
            }
            else
                return false;
        }

        public static bool IsBullet(BadgeType badgeType)
        {
            // Relies on BulletDone through BulletOrdered forming a contiguous enum range; a badge
            // type declared between them would also count as a bullet.
            if (badgeType >= BadgeType.BulletDone && badgeType <= BadgeType.BulletOrdered)
                return true;
            return false;
        }

        /// <summary>
        /// Gets the header level of the badge at the start of the line
        /// </summary>
        /// <param name="line">Line</param>
        /// <returns>Header level, or 0 when there is no header badge</returns>
        public static int GetHeaderLevel(string line)
        {
            // Level n is tested against an encoded candidate of n + 1 characters, from level 1
            // upward, and the first case-insensitive prefix match wins. GetTextStart,
            // GetBadgeLength, GetPrefixLength and GetFormatPoints all count a header badge as
            // level + 1 characters, matching those lengths.
            if (line.StartsWith(Decode("\u0001\t", "æÉ¥ËÇ+A]_ø,\u0008ï"), StringComparison.OrdinalIgnoreCase))
                return 1;
            if (line.StartsWith(Decode("\u00A0©±", ""), StringComparison.OrdinalIgnoreCase))
                return 2;
            if (line.StartsWith(Decode("yBKO", "Õ}ÃC×÷ö"), StringComparison.OrdinalIgnoreCase))
                return 3;
            if (line.StartsWith(Decode("ghqz@", "ð;ÆQ\u001E³\u008Bïh£¥"), StringComparison.OrdinalIgnoreCase))
                return 4;
            if (line.StartsWith(Decode("\u009Cåî÷øÂ", ""), StringComparison.OrdinalIgnoreCase))
                return 5;
            if (line.StartsWith(Decode("CDMV_\u00A0ª", "ñ\u000Byé48p´"), StringComparison.OrdinalIgnoreCase))
                return 6;
            return 0;
        }

        public static int GetOrderedNumber(string line)
        {
            // Parses the text before the first '.': "12. item" gives 12, and since int.TryParse
            // accepts leading whitespace, "\t12. x" gives 12 too. A line with no dot, or with a
            // non-integer before it, throws, so callers must already know the line is an ordered
            // bullet.
            int p = line.IndexOf('.');
            if (p == -1)
                throw new Exception(Decode("ûÓ·ê°¶ÿ\u0089\u009F\u0090\u009Eqou8sO^@\u001B. >2p", "v\u0090äÉPS©¹¹¢Ü\u0013ZXß¢"));

            string s = line.Remove(p);
            int i;
            if (int.TryParse(s, out i))
                return i;
            throw new Exception(Decode("îÀÃÝ¯£µø°\u0094\u0089\u0091\u0089fn1tvUY\u0014U7$22,E", ";\u0080n}\t»\tÏ") + s);
        }



        /// <summary>
        /// Initializes the badge strings
        /// </summary>
        private static void InitializeBadgeStrings()
        {
            // The null check turns repeated calls into no-ops; both maps are filled in one pass
            // over the pairs.
            if (badgeStrings == null)
            {
                badgeStrings = new Dictionary<BadgeType, string>();
                badgeTypes = new Dictionary<string, BadgeType>();
                for (int i = 0; i < badgeStringTable.Length; i += 2)
                {
                    badgeStrings.Add((BadgeType)badgeStringTable[i], (string)badgeStringTable[i + 1]);
                    badgeTypes.Add((string)badgeStringTable[i + 1], (BadgeType)badgeStringTable[i]);
                }
            }
        }

        /// <summary>
        /// Returns the Ixlerio FontBadge character for the given type of badge
        /// </summary>
        /// <param name="badgeType">Badge type</param>
        /// <returns>Badge character</returns>
        public static string GetBadgeString(BadgeType badgeType)
        {
            // Throws KeyNotFoundException for a type not listed in badgeStringTable, such as HR.
            return badgeStrings[badgeType];
        }

        /// <summary>
        /// Determines what type of bullet the line contains, and where it starts
        /// </summary>
        /// <param name="line">The line</param>
        /// <param name="bulletStart">The number of TAB characters in front of the bullet</param>
        /// <returns>The bullet type</returns>
        public static BulletType GetBulletType(string line, out int bulletStart)
        {
            bulletStart = CountLeadingTabs(line);
            string s = line.Substring(bulletStart);
            if (s.StartsWith(GetBadgeString(BadgeType.BulletUnordered), StringComparison.InvariantCultureIgnoreCase))
                return BulletType.Unordered;
            if (s.StartsWith(GetBadgeString(BadgeType.BulletTodo), StringComparison.InvariantCultureIgnoreCase))
                return BulletType.Todo;
            if (s.StartsWith(GetBadgeString(BadgeType.BulletDone), StringComparison.InvariantCultureIgnoreCase))
                return BulletType.Done;
            if (IsOrderedBullet(line))
                return BulletType.Ordered;
            return BulletType.None;
        }

        /// <summary>
        /// Tests if the line is a badge ordered number prefix. For example <c>'1. '</c>
        /// </summary>
        /// <param name="line">The line</param>
        /// <returns><c>true</c> if the line has it</returns>
        public static bool IsOrderedBullet(string line)
        {
            int unused1, unused2, unused3;
            string unused4;
            // Forwards to the full overload and discards all of its details.
            return IsOrderedBullet(line, out unused1, out unused2, out unused3, out unused4);
        }
        /// <summary>
        /// Tests if the line is a bullet ordered number prefix. For example <c>'1. '</c>
        /// </summary>
        /// <param name="line">The line</param>
        /// <param name="tabCount">Output parameter, number of TAB characters in front of the number</param>
        /// <param name="number">Output parameter, the number</param>
        /// <param name="numberStart">Output parameter, index of the start of the number</param>
        /// <param name="prefix">Output parameter, the text in front of the number</param>
        /// <returns><c>true</c> if the line has it</returns>
        public static bool IsOrderedBullet(string line, out int tabCount, out int number, out int numberStart, out string prefix)
        {
            // number stays -1 and prefix stays null whenever the method returns false, while
            // numberStart may already hold the offset of the stripped prefix.
            number = -1;
            numberStart = 0;
            prefix = null;

            // x keeps the untouched line, because line is reassigned below and prefix is cut from
            // the original.
            string x = line;
            int iStart = -1, iEnd = -1;

            string rest;
            if (CountIndentMarkers(line, out rest) > 0)
            {
                // numberStart gathers what each stripped part took (indent markers, then alignment
                // code, then tabs), so it ends as the number's index in the original line.
                numberStart = numberStart + (line.Length - rest.Length);
                line = rest;
            }

            string rest2;
            if (GetAlignment(line, out rest2) != Alignment.Default)
            {
                numberStart = numberStart + (line.Length - rest2.Length);
                line = rest2;
            }

            tabCount = CountLeadingTabs(line);
            numberStart = numberStart + tabCount;
            line = line.Substring(tabCount);

            //Now check if it's a numbered bullet
            bool bTextMode = false;
            bool bFoundDot = false;
            // The accepted shape is digits, one dot, then a space. A dot before any digit, a
            // second dot, a digit after the dot, a space before the dot or any other character
            // returns false, and so does reaching the end with no space, as in "3.".
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == ' ')
                {
                    if (bFoundDot)
                    {
                        string sNumber = line.Substring(iStart, iEnd - iStart);
                        // Fewer than seven digits keeps int.Parse below overflow, at most 999999.
                        // Tracing "\t\t12. x": tabCount is 2, iStart 0, iEnd 2, number 12,
                        // numberStart 2 and prefix "\t\t".
                        if (sNumber.Length < 7)
                        {
                            number = int.Parse(sNumber);
                            numberStart = numberStart + iStart;
                            prefix = x.Remove(numberStart);
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                        return false;
                }
                else if (line[i] == '.')
                {
                    if (bTextMode)
                    {
                        if (bFoundDot)
                            return false;
                        else
                        {
                            iEnd = i;
                            bFoundDot = true;
                        }
                    }
                    else
                        return false;
                }
                else if (line[i] >= '0' && line[i] <= '9')
                {
                    if (bFoundDot)
                        return false;
                    if (!bTextMode)
                        iStart = i;
                    bTextMode = true;
                }
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Counts the number of TAB characters at the start of the string
        /// </summary>
        /// <param name="text">Text</param>
        /// <returns>Number of TAB characters at the start of the string</returns>
        public static int CountLeadingTabs(string text)
        {
            // index trails i by one, so it ends as the count of leading tabs; empty text gives 0.
            int index = 0;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] != TabChar)
                    break;
                index = i + 1;
            }
            return index;
        }

        /// <summary>
        /// Calculates the indentation of the badge and the text
        /// </summary>
        /// <param name="badgeType">Badge type</param>
        /// <param name="numeralCount">Number of numerals (not all badges use this)</param>
        /// <param name="indentLevel">Text indentation</param>
        /// <param name="tabBullet">Whether the bullet is preceded by TAB characters</param>
        /// <param name="badgeIndent">Badge's indentation</param>
        /// <param name="textIndent">Indentation of the text</param>
        /// <param name="extraIndent">Additional indentation</param>
        public static void CalculateIndents(BadgeType badgeType, int numeralCount, int indentLevel, bool tabBullet, out float badgeIndent, out float textIndent, out float extraIndent)
        {
            // Code lines get no badge or text indent of their own, only the indentLevel share
            // added at the end.
            if (badgeType == BadgeType.Code)
            {
                badgeIndent = textIndent = 0;
                extraIndent = 0;
            }
            else if (badgeType == BadgeType.BulletOrdered)
            {
                badgeIndent = Ixlerio.Rendering.LayoutMetrics.OrderedBulletIndent;
                // Ordered bullets widen the text by NumeralWidth per numeral: two numerals at
                // indentLevel 1 give textIndent = OrderedTextIndent + 2 * NumeralWidth +
                // IndentWidth and badgeIndent = OrderedBulletIndent + IndentWidth.
                textIndent = Ixlerio.Rendering.LayoutMetrics.OrderedTextIndent + numeralCount * Ixlerio.Rendering.LayoutMetrics.NumeralWidth;
                extraIndent = 0;
            }
            else if (badgeType == BadgeType.BulletUnordered
                || badgeType == BadgeType.BulletTodo
                || badgeType == BadgeType.BulletDone)
            {
                badgeIndent = Ixlerio.Rendering.LayoutMetrics.BulletIndent;
                textIndent = Ixlerio.Rendering.LayoutMetrics.BulletTextIndent + numeralCount * Ixlerio.Rendering.LayoutMetrics.NumeralWidth;
                extraIndent = 0;
            }
            else
                badgeIndent = textIndent = extraIndent = 0;

            //When prebullet is a tab, tabs are included in spaceCount, 
            //so we're "overlapping" the line just a little bit
            if (tabBullet && badgeIndent > 0)
            {
                // For tab-led bullets the badge position is folded into the text indent: the gap
                // between badge and text stays the same while the badge moves to 0. Lines whose
                // computed badge indent is not positive are left alone.
                textIndent = textIndent - badgeIndent;
                badgeIndent = 0;
            }

            // extraIndent is 0 in every branch before this point, so it always ends as indentLevel
            // * IndentWidth.
            badgeIndent += indentLevel * Ixlerio.Rendering.LayoutMetrics.IndentWidth;
            textIndent += indentLevel * Ixlerio.Rendering.LayoutMetrics.IndentWidth;
            extraIndent += indentLevel * Ixlerio.Rendering.LayoutMetrics.IndentWidth;
        }

        public static bool IsCode(string text)
        {
            
            // Leading tabs, counted into spaceCount, are skipped before the prefix test, so
            // tab-indented code lines still count as code.
            int spaceCount = CountLeadingTabs(text);
            return text.Substring(spaceCount).StartsWith(Decode("GNU\\", ""), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets the start of the actual text (after the badge) in number of characters
        /// </summary>
        /// <param name="text">The string</param>
        /// <returns>The start of the actual text (after the badge) in number of characters</returns>
        public static int GetTextStart(string text)
        {
            // A header of level n occupies n + 1 characters, so the text starts there; every other
            // line, bullets included, reports 0.
            int badgeCharCount = GetHeaderLevel(text);
            if (badgeCharCount > 0)
                return badgeCharCount + 1;
            return 0;
        }

        /// <summary>
        /// Replaces the formatting markers of one rule set with those of another
        /// </summary>
        /// <param name="text">Line</param>
        /// <returns>Converted line</returns>
        public static string ConvertFormatting(
            string text,
            string prefix,
            string suffix,
            BadgeType badgeType,
            int indentMarkerCount,
            int prefixLength,
            FormattingRule[] sourceRules,
            FormattingRule[] targetRules)
        {
            // Points come from the text-relative overload of GetFormatPoints, so their indexes
            // line up with text itself.
            List<FormatPoint> prereplacements = GetFormatPoints(text, badgeType, indentMarkerCount, prefixLength, sourceRules, true, false, -1);

            StringBuilder output = new StringBuilder();

            int start = 0;
            foreach (FormatPoint reps in prereplacements)
            {
                // A point is rewritten only when both rule sets have a rule for its tag and their
                // opening markers differ. FindRule takes the first rule per tag, so with
                // EditorRules as the source a Bold point is matched against BoldRule's marker, not
                // BoldAltRule's.
                FormattingRule prestates = FindRule(reps.Tag, sourceRules);
                FormattingRule replacements = FindRule(reps.Tag, targetRules);
                if (prestates != null && replacements != null && prestates.Open != replacements.Open)
                {
                    int parts;
                    // Points mark where formatted content begins or ends, so an opening marker
                    // sits Open.Length characters before an open point and a closing one starts at
                    // a close point; with a two-character marker and an open point at 5, the
                    // marker is expected at 3 to 5.
                    if (reps.IsOpen)
                        parts = reps.Index - prestates.Open.Length;
                    else
                        parts = reps.Index;
                    // A point that falls before start lies in text already copied and is skipped.
                    if (parts >= start)
                    {
                        bool foundClose = true;
                        int end = parts + prestates.Open.Length;
                        if (end > text.Length)
                        {
                            end = text.Length;
                            foundClose = false;
                        }
                        else if (text.Substring(parts, end - parts) != prestates.Open)
                        {
                            // If the text at that spot is not the source marker, nothing is
                            // replaced: the text up to the spot is copied and copying resumes from
                            // it.
                            end = parts;
                            foundClose = false;
                        }
                        string part = text.Substring(start, parts - start);
                        output.Append(part);
                        if (foundClose == true)
                        {
                            output.Append(replacements.Open);
                        }
                        start = end;
                    }
                }
            }
            // Whatever follows the last handled marker is copied unchanged.
            string lastPart = text.Substring(start);
            output.Append(lastPart);

            return output.ToString();
        }

        private static FormattingRule FindRule(FormattingTag tag, FormattingRule[] rules)
        {
            // Returns null when no rule carries the tag, which the callers test before using the
            // rule.
            return rules.FirstOrDefault(rule => rule.Tag == tag);
        }

        /// <summary>
        /// Replaces the markup of every line that is not an indentation line
        /// </summary>
        /// <param name="text">Text</param>
        /// <returns>Converted text</returns>
        public static string RemoveMarkup(string text)
        {
            // Indent lines pass through untouched, while every other line has its markup replaced;
            // lines are rejoined with an encoded separator placed only between lines, so the line
            // count is preserved.
            StringBuilder builder = new StringBuilder();

            string[] lines = text.Split('\n');

            int index = 0;
            foreach (string s in lines)
            {
                int indent;
                if (!IsIndentLine(s, out indent))
                {
                    builder.Append(ReplaceMarkup(s));
                }
                else
                    builder.Append(s);
                if (index < lines.Length - 1)
                {
                    builder.Append(Decode("\u009F", "P2ËG7À\u0089Ýía¾\u0012\""));
                }
                index++;
            }

            return builder.ToString();
        }

        public static string ReplaceMarkup(string text, string replacement = null)
        {
            // Null passes through as null, and without an explicit replacement an encoded default
            // is used.
            if (text == null)
                return null;
            if (replacement == null)
                replacement = Decode("@", "s\u0013\u000EµALcáá$\u000B");
            return TextPatterns.Replace(MarkupRegex, text, replacement, 1);
        }

        /// <summary>
        /// Replaces the markers of one formatting tag with the markers of another rule set
        /// </summary>
        /// <returns>The converted line</returns>
        public static string ReplaceRuleMarkers(FormattingTag tag, string text, string prefix, string suffix, BadgeType badgeType, int indentMarkerCount, int prefixLength, FormattingRule[] sourceRules, FormattingRule[] targetRules)
        {
            // Unlike ConvertFormatting, this handles a single tag and does not check the text at
            // the computed position. It returns text unchanged when either rule set lacks the tag,
            // and when no point has the tag the loop adds nothing and the whole text is copied.
            FormattingRule prestates = sourceRules.FirstOrDefault(rule => rule.Tag == tag);
            if (prestates == null)
                return text;

            FormattingRule replacements = targetRules.FirstOrDefault(rule => rule.Tag == tag);
            if (replacements == null)
                return text;

            List<FormatPoint> prereplacements = GetFormatPoints(text, badgeType, indentMarkerCount, prefixLength, sourceRules, true, false, -1)
                .Where(point => point.Tag == tag).ToList();

            StringBuilder output = new StringBuilder();
            int start = 0;
            foreach (FormatPoint prestate in prereplacements)
            {
                int parts;
                // Same position rule as ConvertFormatting: an opener lies Open.Length before an
                // open point, a closer starts at a close point, and the target's Open marker is
                // written in both cases.
                if (prestate.IsOpen)
                    parts = prestate.Index - prestates.Open.Length;
                else
                    parts = prestate.Index;

                int end = parts + prestates.Open.Length;
                string part = text.Substring(start, parts - start);
                output.Append(part + replacements.Open);
                start = end;
            }
            string lastPart = text.Substring(start);
            output.Append(lastPart);

            return output.ToString();
        }

        /// <summary>
        /// Finds the formatting points of a line, shifted to positions in the line itself
        /// </summary>
        public static List<FormatPoint> GetFormatPoints(string text, BadgeType badgeType, int indentMarkerCount, int prefixLength, FormattingRule[] rules, bool formatting, bool ignoreWhitespaceRules, int caret)
        {
            // The full overload puts one extra character in front of the text, so its indexes are
            // one too high for text; subtracting 1 maps them back, so a point at 4 becomes 3, the
            // fourth character of text.
            List<FormatPoint> points = GetFormatPoints(text, "", "", badgeType, indentMarkerCount, prefixLength, rules, formatting, ignoreWhitespaceRules, caret);
            List<FormatPoint> shifted = new List<FormatPoint>();
            foreach (FormatPoint point in points)
            {
                shifted.Add(new FormatPoint(point.Tag, point.Index - 1, point.IsOpen, point.Target, point.Value));
            }
            return shifted;
        }

        internal static bool IsTagOpenAt(FormattingTag tag, int index, List<FormatPoint> points)
        {
            // Expects points sorted by Index: the walk stops at the first point past index, and
            // the last point of the tag at or before index decides. With an open point at 2 and a
            // close point at 6, index 4 gives true, while index 6 and index 1 give false.
            bool open = false;
            foreach (FormatPoint point in points)
            {
                if (point.Index > index)
                    break;
                if (point.Tag == tag)
                    open = point.IsOpen;
            }
            return open;
        }

        public static string MaskEscapes(string text)
        {
            // Math bodies are added to the code spans, with a fence length of 2, so backslashes
            // inside code or math are left alone.
            TextFormat.CodeSpans codeSpans = FindCodeSpans(text);
            char[] chars;
            foreach (Match match in MathRegex.Matches(text))
            {
                int start = match.Groups[2].Index;
                int end = start + match.Groups[2].Length;
                codeSpans.Add(start, end, 2);
            }
            chars = text.ToCharArray();
            // Starting at 1 lets the loop look back at chars[i - 1]. Only the escaped character is
            // replaced and the backslash stays, so the string keeps its length and positions still
            // match the input.
            for (int i = 1; i < chars.Length; i++)
            {
                if (chars[i - 1] == '\\' && StringExtensions.Contains(EscapableCharacters, chars[i]) && !codeSpans.Contains(i - 1))
                {
                    chars[i] = EscapedReplacement;
                    // Skips past the character just replaced before the next look-back.
                    i++;
                }
            }
            return new string(chars);
        }

        public static string Unescape(string text)
        {
            StringBuilder builder = new StringBuilder();
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // A backslash is dropped only when an escapable character follows it, and that
                // character is kept on the next pass: if c is escapable, "a\c" becomes "ac". A
                // trailing backslash is kept because nothing follows it.
                if (i >= chars.Length - 1 || chars[i] != '\\' || !StringExtensions.Contains(EscapableCharacters, chars[i + 1]))
                    builder.Append(chars[i]);
            }
            return builder.ToString();
        }

        public static string Escape(string text, bool skipOptional)
        {
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                // A backslash goes before every escapable character except a space; with
                // skipOptional, characters in OptionalEscapeCharacters are also left bare.
                if (text[i] != ' ' && StringExtensions.Contains(EscapableCharacters, text[i]))
                {
                    if (!skipOptional || !StringExtensions.Contains(OptionalEscapeCharacters, text[i]))
                        builder.Append('\\');
                }
                builder.Append(text[i]);
            }
            return builder.ToString();
        }

        public static bool IsWordSeparator(char c)
        {
            // Membership test against the encoded WordSeparators set.
            return StringExtensions.Contains(WordSeparators, c);
        }

        /// <summary>
        /// Finds the inline code spans (between backticks) of the text
        /// </summary>
        public static TextFormat.CodeSpans FindCodeSpans(string text)
        {
            TextFormat.CodeSpans spans = new TextFormat.CodeSpans();
            // Text equal to one encoded three-character string, or starting with another and
            // having no backtick from index 3 on, yields no spans.
            if (text == Decode("¹\u0080\u0087", "Jõ¢ö\u000E\u0099\u000C") || text.Length > 3 && text.StartsWith(Decode("Ý¤«", "")) && text.IndexOf('`', 3) == -1)
                return spans;
            int position = 0;
            while (true)
            {
                int tick = text.IndexOf('`', position);
                if (tick == -1)
                    break;
                // A backtick right after a backslash is escaped and cannot open a span.
                if (tick > 0 && text[tick - 1] == '\\')
                {
                    position = tick + 1;
                }
                else
                {
                    position = tick;
                    int fenceLength = 1;
                    // The opening run's length becomes the fence, and the closer is the next place
                    // that many backticks appear. In "a ``b`c`` d" the run at 2 has length 2, the
                    // closer is found at 7, and the stored span is 4 to 7, covering "b`c".
                    for (; position + fenceLength < text.Length; fenceLength++)
                    {
                        if (text[position + fenceLength] != '`')
                            break;
                    }
                    string fence = new string('`', fenceLength);
                    position += fenceLength;
                    int closing = text.IndexOf(fence, position);
                    // An unclosed run is skipped: position has already moved past it, so the
                    // search continues after it.
                    if (closing != -1)
                    {
                        spans.Add(tick + fence.Length, closing, fence.Length);
                        position = closing + fence.Length;
                    }
                }
            }
            return spans;
        }

        /// <summary>
        /// Finds all formatting points (opening and closing positions of every formatting tag) of a line
        /// </summary>
        public static List<FormatPoint> GetFormatPoints(string text, string prefix, string suffix, BadgeType badgeType, int indentMarkerCount, int prefixLength, FormattingRule[] rules, bool formatting, bool ignoreWhitespaceRules, int caret)
        {
            char[] chars = text.ToCharArray();
            bool inGlyph = false;
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == '\uF408')
                    inGlyph = !inGlyph;
                else if (inGlyph && StringExtensions.Contains(EscapableCharacters, chars[i]) && chars[i] != ' ')
                    chars[i] = CodeReplacement;
            }
            text = new string(chars);
            // work pads text with one encoded character on each side, after prefix and before
            // suffix, and every index recorded below refers to work; original keeps a copy for
            // reading link targets and paths without the masks applied later.
            string work = prefix + Decode("°", "") + text + Decode("å", "=ÙIeõ1") + suffix;
            string original = work;
            // The caret is moved into work coordinates, so a caret of -1 becomes prefix.Length.
            caret += (prefix + Decode("ç", "OÈw8Z\u007FYD}")).Length;
            List<FormatPoint> points = new List<FormatPoint>();
            // Code lines keep only the passes that ignore formatting: leading tabs, icons, emoji,
            // symbols, special characters, path detection when Settings.DetectPaths is on, and
            // rules marked AlwaysOn.
            if (badgeType == BadgeType.Code)
                formatting = false;
            // Each link collapse adds its start and the number of characters it removed, and this
            // list is handed to the FormatPoints built after the link pass.
            List<Tuple<int, int>> collapsed = new List<Tuple<int, int>>();
            // Fence lines skip link, code span, math and escape detection.
            if (formatting && !IsFence(text))
            {
                List<LinkMatcher.LinkMatch> links = MarkdownLinkFinder.Find(work);
                TextFormat.CodeSpans codeSpans;
                if (links.Any())
                {
                    StringBuilder builder = new StringBuilder();
                    int copied = 0;
                    foreach (LinkMatcher.LinkMatch link in links)
                    {
                        string target = original.Substring(link.Groups[2].Index, link.Groups[2].Length);
                        // For targets that begin with one of three encoded prefixes, only the
                        // first space-separated word is kept.
                        if (target.StartsWith(Decode("", "Å·°0\u00AD¿aÙ~õ\u0082"), StringComparison.OrdinalIgnoreCase)
                            || target.StartsWith(Decode("¡¤£®\u0096ÖÜÕ", "ÏôAÃ¤ºcÆQ\u009B\u0091\u0011¢"), StringComparison.OrdinalIgnoreCase)
                            || target.StartsWith(Decode("\u009Caso/", "öa÷¨ÄD¼w"), StringComparison.OrdinalIgnoreCase))
                        {
                            string[] parts = target.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            if (parts.Length != 0)
                                target = parts[0];
                        }
                        // LinkLabel points use positions in the uncollapsed text, two characters
                        // before group 1 to one past the end of group 2, carry the target as their
                        // value, and are built without the collapsed list.
                        points.Add(new FormatPoint(FormattingTag.LinkLabel, link.Groups[1].Index - 2, true, null, target));
                        points.Add(new FormatPoint(FormattingTag.LinkLabel, link.Groups[2].Index + link.Groups[2].Length + 1, false, null, null));
                        builder.Append(work.Substring(copied, link.Index - copied));
                        builder.Append(LinkPlaceholder);
                        copied = link.Index + link.Length;
                        // Each link is then replaced by LinkPlaceholder, and original is reset to
                        // the collapsed text, so later original.Substring calls use collapsed
                        // positions.
                        collapsed.Add(new Tuple<int, int>(link.Index, link.Length - LinkPlaceholder.Length));
                    }
                    builder.Append(work.Substring(copied));
                    work = builder.ToString();
                    original = work;
                }
                // Code spans are found in the collapsed text. Each yields six points, InlineCode
                // over the content and Hidden over each fence, and escapable characters inside
                // become EscapedReplacement so later passes ignore them.
                codeSpans = FindCodeSpans(work);
                if (codeSpans.Spans.Count > 0)
                {
                    StringBuilder builder = new StringBuilder();
                    int copied = 0;
                    foreach (TextFormat.CodeSpan span in codeSpans.Spans)
                    {
                        points.Add(new FormatPoint(FormattingTag.InlineCode, span.Start, collapsed, true, null, null));
                        points.Add(new FormatPoint(FormattingTag.InlineCode, span.End, collapsed, false, null, null));
                        points.Add(new FormatPoint(FormattingTag.Hidden, span.Start - span.FenceLength, collapsed, true, null, null));
                        points.Add(new FormatPoint(FormattingTag.Hidden, span.Start, collapsed, false, null, null));
                        points.Add(new FormatPoint(FormattingTag.Hidden, span.End, collapsed, true, null, null));
                        points.Add(new FormatPoint(FormattingTag.Hidden, span.End + span.FenceLength, collapsed, false, null, null));
                        builder.Append(work.Substring(copied, span.Start - copied));
                        for (int i = span.Start; i < span.End; i++)
                        {
                            char c = work[i];
                            if (StringExtensions.Contains(EscapableCharacters, c))
                                builder.Append(EscapedReplacement);
                            else
                                builder.Append(work[i]);
                        }
                        copied = span.End;
                    }
                    builder.Append(work.Substring(copied));
                    work = builder.ToString();
                }
                // A math body (group 2) gets MathEditing points, carrying the LaTeX form and a
                // MathTab pair per tab, when the caret lies within or on the edges of the body,
                // and plain Math points otherwise; MathDelimiter.Length characters on each side
                // are hidden.
                foreach (Match match in MathRegex.Matches(work))
                {
                    int start = match.Groups[2].Index;
                    int end = start + match.Groups[2].Length;
                    MathExpression expression = new MathExpression() { Expression = match.Groups[2].Value };
                    if (caret >= start && caret <= end)
                    {
                        points.Add(new FormatPoint(FormattingTag.MathEditing, start, collapsed, true, null, expression.Latex));
                        points.Add(new FormatPoint(FormattingTag.MathEditing, end, collapsed, false, null, null));
                        for (int i = 0; i < expression.Expression.Length; i++)
                        {
                            if (expression.Expression[i] == '\t')
                            {
                                points.Add(new FormatPoint(FormattingTag.MathTab, start + i, collapsed, true, null, null));
                                points.Add(new FormatPoint(FormattingTag.MathTab, start + i + 1, collapsed, false, null, null));
                            }
                        }
                    }
                    else
                    {
                        points.Add(new FormatPoint(FormattingTag.Math, start, collapsed, true, null, expression.Latex));
                        points.Add(new FormatPoint(FormattingTag.Math, end, collapsed, false, null, null));
                    }
                    points.Add(new FormatPoint(FormattingTag.Hidden, start - MathDelimiter.Length, collapsed, true, null, null));
                    points.Add(new FormatPoint(FormattingTag.Hidden, start, collapsed, false, null, null));
                    points.Add(new FormatPoint(FormattingTag.Hidden, end, collapsed, true, null, null));
                    points.Add(new FormatPoint(FormattingTag.Hidden, end + MathDelimiter.Length, collapsed, false, null, null));
                    // The body is overwritten with 'x' at equal length, so the remaining matches,
                    // computed on the earlier string, still line up.
                    work = work.Remove(start) + new string('x', end - start) + work.Substring(end);
                }
                // Outside code spans, a backslash before an escapable character is hidden by
                // itself and the escaped character is skipped; MaskEscapes then replaces that
                // character so no rule sees it.
                for (int i = 0; i < work.Length - 1; i++)
                {
                    if (!codeSpans.Contains(i) && work[i] == '\\' && StringExtensions.Contains(EscapableCharacters, work[i + 1]))
                    {
                        points.Add(new FormatPoint(FormattingTag.Hidden, i, collapsed, true, null, null));
                        points.Add(new FormatPoint(FormattingTag.Hidden, i + 1, collapsed, false, null, null));
                        i++;
                    }
                }
                work = MaskEscapes(work);
            }
            // textStart is where the line's content begins in work, past prefix, the padding
            // character and the indent or alignment prefix; with an empty prefix and prefixLength
            // 3, the prefix occupies 1 to 4 and is hidden, and textStart is 4.
            int textStart = prefix.Length + 1 + prefixLength;
            if (prefixLength > 0)
            {
                points.Add(new FormatPoint(FormattingTag.Hidden, textStart - prefixLength, collapsed, true, null, null));
                points.Add(new FormatPoint(FormattingTag.Hidden, textStart, collapsed, false, null, null));
            }
            int headerLevel = formatting ? GetHeaderLevel(badgeType) : 0;
            // searchStart is where rule searches begin; the badge branches below push it past the
            // badge.
            int searchStart = prefixLength;
            // Leading tabs are counted in text after the line prefix, not in work.
            int leadingTabs = CountLeadingTabs(text.Substring(prefixLength));
            if (formatting)
            {
                if (headerLevel > 0)
                {
                    // A header span starts at textStart, and its badge is hidden as level
                    // characters plus one more, matching the level + 1 length of a header badge.
                    points.Add(new FormatPoint(FormattingTag.Header, textStart, collapsed, true, null, null));
                    points.Add(new FormatPoint(FormattingTag.Header, textStart + text.Length, collapsed, false, null, null));
                    points.Add(new FormatPoint(FormattingTag.Hidden, textStart, collapsed, true, null, null));
                    points.Add(new FormatPoint(FormattingTag.Hidden, textStart + headerLevel, collapsed, false, null, null));
                    points.Add(new FormatPoint(FormattingTag.Hidden, textStart + headerLevel, collapsed, true, null, null));
                    points.Add(new FormatPoint(FormattingTag.Hidden, textStart + headerLevel + 1, collapsed, false, null, null));
                    searchStart += headerLevel + 1;
                }
                else if (badgeType == BadgeType.BulletOrdered)
                {
                    // The ordered number's digit count, plus the dot and one more character, sets
                    // the OrderedBullet span. badgeType must come from this same line, because
                    // GetOrderedNumber throws when no number is there.
                    int numberLength = GetOrderedNumber(text.Substring(prefixLength + leadingTabs)).ToString().Length;
                    points.Add(new FormatPoint(FormattingTag.OrderedBullet, textStart + leadingTabs, collapsed, true, null, null));
                    points.Add(new FormatPoint(FormattingTag.OrderedBullet, textStart + leadingTabs + numberLength + 2, collapsed, false, null, null));
                    searchStart += numberLength + 1 + leadingTabs;
                }
                else if (IsBullet(badgeType))
                {
                    // Other bullets mark a single badge character after any leading tabs, and rule
                    // searches begin two characters further on.
                    points.Add(new FormatPoint(FormattingTag.Bullet, textStart + leadingTabs, collapsed, true, null, null));
                    points.Add(new FormatPoint(FormattingTag.Bullet, textStart + leadingTabs + 1, collapsed, false, null, null));
                    searchStart += 2 + leadingTabs;
                }
                else
                {
                    if (badgeType == BadgeType.HR)
                    {
                        // A rule line returns at once, before sorting and before any formatting
                        // rule is applied.
                        points.Add(new FormatPoint(FormattingTag.HorizontalRule, textStart, collapsed, true, null, null));
                        points.Add(new FormatPoint(FormattingTag.HorizontalRule, textStart + text.Length, collapsed, true, null, null));
                        return points;
                    }
                    if (IsFence(text))
                    {
                        // A fence line is hidden whole and also returns early.
                        points.Add(new FormatPoint(FormattingTag.Hidden, textStart, collapsed, true, null, null));
                        points.Add(new FormatPoint(FormattingTag.Hidden, textStart + text.Length, collapsed, false, null, null));
                        return points;
                    }
                }
            }
            if (leadingTabs > 0)
            {
                points.Add(new FormatPoint(FormattingTag.Indent, textStart, collapsed, true, null, null));
                points.Add(new FormatPoint(FormattingTag.Indent, textStart + leadingTabs, collapsed, false, null, null));
            }
            // Any of four icon characters anywhere in work marks the whole line, from the start of
            // text, as Icon.
            if (StringExtensions.Contains(work, '\uF401') || StringExtensions.Contains(work, '\uF402') || StringExtensions.Contains(work, '\uF400') || StringExtensions.Contains(work, '\uF403'))
            {
                points.Add(new FormatPoint(FormattingTag.Icon, textStart - prefixLength, collapsed, true, null, null));
                points.Add(new FormatPoint(FormattingTag.Icon, textStart + text.Length, collapsed, false, null, null));
            }
            // Each callback turns one found range into an open and close pair.
            CharacterTypes.Finder.FindEmoji(work, new CharacterTypes.TargetCharacterTypeFound((int index, int length) =>
            {
                points.Add(new FormatPoint(FormattingTag.Emoji, index, collapsed, true, null, null));
                points.Add(new FormatPoint(FormattingTag.Emoji, index + length, collapsed, false, null, null));
            }));
            CharacterTypes.Finder.FindSymbols(work, new CharacterTypes.TargetCharacterTypeFound((int index, int length) =>
            {
                points.Add(new FormatPoint(FormattingTag.Symbol, index, collapsed, true, null, null));
                points.Add(new FormatPoint(FormattingTag.Symbol, index + length, collapsed, false, null, null));
            }));
            TextUtils.FindSpecialCharacters(work, new CharacterTypes.TargetCharacterTypeFound((int index, int length) =>
            {
                points.Add(new FormatPoint(FormattingTag.Special, index, collapsed, true, null, null));
                points.Add(new FormatPoint(FormattingTag.Special, index + length, collapsed, false, null, null));
            }));
            if (formatting)
            {
                // Tag matches are recorded but, unlike references and URLs, not masked.
                MatchCollection matches = TagRegex.Matches(work);
                if (matches.Count > 0)
                {
                    foreach (Match match in matches)
                    {
                        points.Add(new FormatPoint(FormattingTag.Tag, match.Groups[0].Index, collapsed, true, null, null));
                        points.Add(new FormatPoint(FormattingTag.Tag, match.Groups[0].Index + match.Groups[0].Length, collapsed, false, null, null));
                    }
                }
                // Reference targets (group 2) are blanked with spaces so the URL, email and path
                // passes below cannot match inside them; the target's first space-separated word
                // is read from original.
                List<LinkMatcher.LinkMatch> references = ReferenceLinkFinder.Find(work);
                if (references.Count > 0)
                {
                    char[] masked = work.ToCharArray();
                    foreach (LinkMatcher.LinkMatch reference in references)
                    {
                        for (int i = reference.Groups[2].Index; i < reference.Groups[2].Index + reference.Groups[2].Length; i++)
                        {
                            masked[i] = ' ';
                        }
                        string target = original.Substring(reference.Groups[2].Index, reference.Groups[2].Length);
                        string[] parts = target.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (parts.Length != 0)
                            target = parts[0];
                        // For a reference at 10 of length 20 whose label (group 1) starts at 11
                        // with length 5: Hidden 10 to 11, LinkText 11 to 16, Hidden 16 to 17 and
                        // LinkTarget 17 to 30, since the target length is 20 - (5 + 2) = 13.
                        int labelStart = reference.Groups[1].Index;
                        int labelEnd = reference.Groups[1].Index + reference.Groups[1].Length + 1;
                        int targetLength = reference.Length - (reference.Groups[1].Length + 2);
                        points.Add(new FormatPoint(FormattingTag.Hidden, labelStart - 1, collapsed, true, target, null));
                        points.Add(new FormatPoint(FormattingTag.Hidden, labelStart, collapsed, false, null, null));
                        points.Add(new FormatPoint(FormattingTag.LinkText, labelStart, collapsed, true, target, null));
                        points.Add(new FormatPoint(FormattingTag.LinkText, labelEnd - 1, collapsed, false, null, null));
                        points.Add(new FormatPoint(FormattingTag.Hidden, labelEnd - 1, collapsed, true, target, null));
                        points.Add(new FormatPoint(FormattingTag.Hidden, labelEnd, collapsed, false, null, null));
                        points.Add(new FormatPoint(FormattingTag.LinkTarget, labelEnd, collapsed, true, target, null));
                        points.Add(new FormatPoint(FormattingTag.LinkTarget, labelEnd + targetLength, collapsed, false, null, null));
                    }
                    work = new string(masked);
                }
                // URL matches are blanked except for their first and last characters; the whole
                // match is both Hidden and Url, with group 1 as the point's value.
                matches = UrlRegex.Matches(work);
                if (matches.Count > 0)
                {
                    char[] masked = work.ToCharArray();
                    foreach (Match match in matches)
                    {
                        for (int i = match.Groups[0].Index + 1; i < match.Groups[0].Index + match.Groups[0].Length - 1; i++)
                        {
                            masked[i] = ' ';
                        }
                        string url = match.Groups[1].Value;
                        int start = match.Groups[0].Index;
                        points.Add(new FormatPoint(FormattingTag.Hidden, start, collapsed, true, null, null));
                        points.Add(new FormatPoint(FormattingTag.Hidden, start + match.Groups[0].Length, collapsed, false, null, null));
                        points.Add(new FormatPoint(FormattingTag.Url, start, collapsed, true, null, url));
                        points.Add(new FormatPoint(FormattingTag.Url, start + match.Groups[0].Length, collapsed, false, null, null));
                    }
                    work = new string(masked);
                }
                matches = EmailRegex.Matches(work);
                if (matches.Count > 0)
                {
                    foreach (Match match in matches)
                    {
                        int start = match.Groups[0].Index;
                        points.Add(new FormatPoint(FormattingTag.Email, start, collapsed, true, null, null));
                        points.Add(new FormatPoint(FormattingTag.Email, start + match.Groups[0].Length, collapsed, false, null, null));
                    }
                }
            }
            // Path detection runs when formatting is on or Settings.DetectPaths is set, and only
            // for working text shorter than MaxPathDetectionLength; each detector masks its
            // matches with 'x' before the next one runs.
            if (formatting || Settings.DetectPaths)
            {
                if (work.Length < MaxPathDetectionLength)
                {
                    MatchCollection matches = TextPatterns.PrefixedPathRegex.Matches(work);
                    if (matches.Count > 0)
                    {
                        char[] masked = work.ToCharArray();
                        foreach (Match match in matches)
                        {
                            // Prefixed paths drop their first character and are unescaped, and the
                            // PathLink starts one past the match.
                            string path = work.Substring(match.Index + 1, match.Length - 1);
                            path = Unescape(path);
                            for (int i = match.Index; i < match.Index + match.Length; i++)
                            {
                                masked[i] = 'x';
                            }
                            points.Add(new FormatPoint(FormattingTag.PathLink, match.Index + 1, collapsed, true, path, null));
                            points.Add(new FormatPoint(FormattingTag.PathLink, match.Index + match.Length, collapsed, false, null, null));
                        }
                        work = new string(masked);
                    }
                    if (Settings.DetectFilePaths)
                    {
                        matches = TextPatterns.WindowsPathRegex.Matches(work);
                        if (matches.Count > 0)
                        {
                            char[] masked = work.ToCharArray();
                            foreach (Match match in matches)
                            {
                                // Windows path matches use group 1, read from original and given
                                // an encoded prefix before unescaping.
                                int start = match.Groups[1].Index;
                                int length = match.Groups[1].Length;
                                string path = Decode("úÿÌÀÇÕû", "") + original.Substring(start, length);
                                path = Unescape(path);
                                for (int i = start; i < start + length; i++)
                                {
                                    masked[i] = 'x';
                                }
                                points.Add(new FormatPoint(FormattingTag.PathLink, start, collapsed, true, path, null));
                                points.Add(new FormatPoint(FormattingTag.PathLink, start + length, collapsed, false, null, null));
                            }
                            work = new string(masked);
                        }
                        matches = TextPatterns.DomainRegex.Matches(work);
                        if (matches.Count > 0)
                        {
                            char[] masked = work.ToCharArray();
                            foreach (Match match in matches)
                            {
                                // Domain matches are trimmed, and the offset of the trimmed value
                                // within the match moves the start accordingly.
                                string value = match.Value.Trim();
                                int offset = match.Value.IndexOf(value);
                                int start = match.Index + offset;
                                int length = value.Length;
                                string path = Decode("ÛÓÑþ", "³,uZý") + original.Substring(start, length);
                                path = Unescape(path);
                                for (int i = start; i < start + length; i++)
                                {
                                    masked[i] = 'x';
                                }
                                points.Add(new FormatPoint(FormattingTag.PathLink, start, collapsed, true, path, null));
                                points.Add(new FormatPoint(FormattingTag.PathLink, start + length, collapsed, false, null, null));
                            }
                            work = new string(masked);
                        }
                    }
                }
            }
            if (rules != null)
            {
                // Rules run in array order. A rule is applied again and again until FindSpan finds
                // no further span, then the next rule starts over from searchStart; a rule is
                // skipped unless formatting is on or it is AlwaysOn.
                int ruleIndex = 0;
                int searchFrom = searchStart;
                while (ruleIndex < rules.Length)
                {
                    FormattingRule rule = rules[ruleIndex];
                    string open = rule.Open;
                    string close = rule.Close;
                    if (formatting || rule.AlwaysOn)
                    {
                        int spanStart, spanEnd;
                        bool closed;
                        if (FindSpan(work, open, close, searchFrom, rule.SkipIsolated, rule.UntilWordEnd, ignoreWhitespaceRules || rule.AllowWhitespace, out spanStart, out spanEnd, out closed))
                        {
                            // Content lies between the end of the opener and spanEnd. The opener
                            // is hidden, and so is the closer when FindSpan reports it closed,
                            // with extra VerbatimOpen and VerbatimClose marks for verbatim spans.
                            points.Add(new FormatPoint(rule.Tag, spanStart + open.Length, collapsed, true, null, null));
                            points.Add(new FormatPoint(rule.Tag, spanEnd, collapsed, false, null, null));
                            points.Add(new FormatPoint(FormattingTag.Hidden, spanStart, collapsed, true, null, null));
                            points.Add(new FormatPoint(FormattingTag.Hidden, spanStart + open.Length, collapsed, false, null, null));
                            if (rule.Tag == FormattingTag.Verbatim)
                            {
                                points.Add(new FormatPoint(FormattingTag.VerbatimOpen, spanStart, collapsed, true, null, null));
                                points.Add(new FormatPoint(FormattingTag.VerbatimOpen, spanStart + open.Length, collapsed, false, null, null));
                            }
                            if (closed)
                            {
                                points.Add(new FormatPoint(FormattingTag.Hidden, spanEnd, collapsed, true, null, null));
                                points.Add(new FormatPoint(FormattingTag.Hidden, spanEnd + close.Length, collapsed, false, null, null));
                                if (rule.Tag == FormattingTag.Verbatim)
                                {
                                    points.Add(new FormatPoint(FormattingTag.VerbatimClose, spanEnd, collapsed, true, null, null));
                                    points.Add(new FormatPoint(FormattingTag.VerbatimClose, spanEnd + close.Length, collapsed, false, null, null));
                                }
                            }
                            else
                                close = "";
                            // An unclosed span masks no closing characters. With identical markers
                            // the next search begins past spanEnd; otherwise it begins right after
                            // the opener, so a nested span of the same rule can still be found.
                            if (open == close)
                                searchFrom = spanEnd + 1;
                            else
                                searchFrom = spanStart + open.Length;
                            // Both markers are overwritten with MaskCharacter, one per character,
                            // which keeps the length and stops the same opener from being found
                            // again, so the loop makes progress. With a two-character opener at 3
                            // and spanEnd 9, the content is 5 to 9, Hidden covers 3 to 5 and 9 to
                            // 11, and with matching markers the next search starts at 10.
                            StringBuilder builder = new StringBuilder();
                            builder.Append(work.Substring(0, spanStart));
                            for (int i = 0; i < open.Length; i++)
                                builder.Append(MaskCharacter);
                            int innerLength = spanEnd - (spanStart + open.Length);
                            builder.Append(work.Substring(spanStart + open.Length, innerLength));
                            for (int i = 0; i < close.Length; i++)
                                builder.Append(MaskCharacter);
                            builder.Append(work.Substring(spanEnd + close.Length));
                            work = builder.ToString();
                        }
                        else
                        {
                            ruleIndex++;
                            searchFrom = searchStart;
                        }
                    }
                    else
                    {
                        ruleIndex++;
                        searchFrom = searchStart;
                    }
                }
            }
            // The sort uses FormatPoint's own ordering, and MergeLinkData expects sorted input.
            points.Sort();
            MergeLinkData(points);
            return points;
        }

        private static void MergeLinkData(List<FormatPoint> points)
        {
            // Only neighbouring points are compared: a LinkLabel opening at the same index as a
            // LinkText or PathLink opening just before it takes that point's Target, keeping its
            // own tag, index and value.
            for (int i = 1; i < points.Count; i++)
            {
                FormatPoint previous = points[i - 1];
                FormatPoint current = points[i];
                if (previous.Index == current.Index && previous.IsOpen && current.IsOpen && current.Tag == FormattingTag.LinkLabel)
                {
                    if (previous.Tag == FormattingTag.LinkText || previous.Tag == FormattingTag.PathLink)
                        points[i] = new FormatPoint(points[i].Tag, points[i].Index, points[i].IsOpen, previous.Target, points[i].Value);
                }
            }
        }

        /// <summary>
        /// Finds the marker positions of empty spans of the given formatting tag
        /// </summary>
        internal static List<Tuple<int, int>> FindMarkerRanges(FormattingTag tag, string text, BadgeType badgeType, int indentMarkerCount, int prefixLength, FormattingRule[] rules)
        {
            // Collects, as (start, length) pairs, the opener and closer of each span of this tag
            // whose content shows nothing visible; positions come from the text-relative overload.
            List<Tuple<int, int>> ranges = new List<Tuple<int, int>>();
            FormattingRule rule = rules.FirstOrDefault(r => r.Tag == tag);
            if (rule == null)
                return ranges;
            int markerLength = rule.Open.Length;
            List<FormatPoint> points = GetFormatPoints(text, badgeType, indentMarkerCount, prefixLength, rules, true, false, -1);
            int hiddenDepth = 0;
            int tagDepth = 0;
            bool visibleInside = false;
            int position = 0;
            int openPosition = 0;
            int closePosition = 0;
            foreach (FormatPoint point in points)
            {
                // On reaching a new index, the walk notes whether the stretch just passed was
                // inside the tag and not hidden. Opening the tag records its position and clears
                // that flag, and closing it adds both markers if nothing was visible.
                if (point.Index > position)
                {
                    position = point.Index;
                    visibleInside |= hiddenDepth == 0 && tagDepth > 0;
                }
                if (point.Tag == FormattingTag.Hidden)
                {
                    hiddenDepth += point.IsOpen ? 1 : -1;
                }
                else if (point.Tag == tag)
                {
                    tagDepth += point.IsOpen ? 1 : -1;
                    if (tagDepth > 0)
                    {
                        openPosition = position;
                        visibleInside = false;
                    }
                    else
                    {
                        closePosition = position;
                        if (!visibleInside)
                        {
                            // Both markers are taken as Open.Length long: with a two-character
                            // marker and open and close points both at 5, the ranges are (3, 2)
                            // and (5, 2).
                            ranges.Add(new Tuple<int, int>(openPosition - markerLength, markerLength));
                            ranges.Add(new Tuple<int, int>(closePosition, markerLength));
                        }
                    }
                }
            }
            return ranges;
        }

        internal static string GetAlignmentName(Alignment alignment)
        {
            // Default yields an empty name; other values get an encoded prefix plus an encoded
            // name, and unknown values throw.
            if (alignment == Alignment.Default)
                return "";
            string prefix = Decode("", "");
            switch (alignment)
            {
                case Alignment.Left:
                    return prefix + Decode("ZX\"?", "Õß\u008Eñ");
                case Alignment.Center:
                    return prefix + Decode("p\u007FO\\JD", ".\u001FÆþ¢·'n\u0089");
                case Alignment.Right:
                    return prefix + Decode("`pGOZ", "");
                default:
                    throw new Exception(Decode("", "\u009DÈxþÝ\u001DÁ¿{"));
            }
        }

        internal static string GetAlignmentStyle(Alignment alignment)
        {
            // Same pattern as GetAlignmentName, with encoded style strings.
            if (alignment == Alignment.Default)
                return "";
            switch (alignment)
            {
                case Alignment.Left:
                    return Decode("", "¥É\nDÌ2¥Ea>");
                case Alignment.Center:
                    return Decode("sD^TS/r.#)\u000B", "");
                case Alignment.Right:
                    return Decode("", "");
                default:
                    throw new Exception(Decode("\u001E0\u0013\r\u001F\u0013å¨åãîÐÂÔÐ£¦º¼³\u008D", "ð»\u009C\u000E6y_Ö"));
            }
        }

        internal static bool IsAlignmentCode(string text)
        {
            // The whole string must equal one of the codes, so a code followed by text fails.
            return text == AlignLeftCode || text == AlignCenterCode || text == AlignRightCode;
        }

        public static Alignment GetAlignment(string line, out string rest)
        {
            // Left, center and right codes are tested in that order, case-insensitively, and the
            // first prefix match wins; with no match, rest is the unchanged line.
            if (line.StartsWith(AlignLeftCode, StringComparison.OrdinalIgnoreCase))
            {
                rest = line.Substring(AlignLeftCode.Length);
                return Alignment.Left;
            }
            if (line.StartsWith(AlignCenterCode, StringComparison.OrdinalIgnoreCase))
            {
                rest = line.Substring(AlignCenterCode.Length);
                return Alignment.Center;
            }
            if (line.StartsWith(AlignRightCode, StringComparison.OrdinalIgnoreCase))
            {
                rest = line.Substring(AlignRightCode.Length);
                return Alignment.Right;
            }
            rest = line;
            return Alignment.Default;
        }

        /// <summary>
        /// Builds the prefix (indentation, alignment and bullet) of the line
        /// </summary>
        internal static string GetLinePrefix(string line)
        {
            string text;
            // Rebuilds the prefix from the line: the indent marker text is copied as written, a
            // code line gets an encoded code prefix and stops there, and otherwise the alignment
            // constant, the bullet tabs and a bullet marker follow; header badges are not
            // included.
            CountIndentMarkers(line, out text);
            string indent = line.Substring(0, line.Length - text.Length);
            if (IsCode(text))
                return indent + Decode("zAHO", "\u000C\u0082§$ÌÚð§Þ");
            string rest;
            Alignment alignment = GetAlignment(text, out rest);
            string alignmentCode = "";
            switch (alignment)
            {
                case Alignment.Left:
                    alignmentCode = AlignLeftCode;
                    break;
                case Alignment.Right:
                    alignmentCode = AlignRightCode;
                    break;
                case Alignment.Center:
                    alignmentCode = AlignCenterCode;
                    break;
                case Alignment.Default:
                    break;
            }
            int tabs;
            BulletType bullet = GetBulletType(rest, out tabs);
            string bulletPrefix = "";
            if (bullet != BulletType.None)
            {
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < tabs; i++)
                    builder.Append(Decode("Ð", "4-P(\u008E\u008B½Æ"));
                switch (bullet)
                {
                    case BulletType.Unordered:
                        builder.Append(Decode("íî", "ãû®9<\u008E_\rf"));
                        break;
                    case BulletType.Todo:
                    case BulletType.Done:
                        builder.Append(Decode("ùû", ""));
                        break;
                    case BulletType.Ordered:
                        // rest still carries its leading tabs, which int.TryParse inside
                        // GetOrderedNumber skips as leading whitespace.
                        int number = GetOrderedNumber(rest);
                        builder.Append(string.Format("{0}", number) + Decode("P¥", "¹q\u0091Á=\u0011Pg¡Û!Ë³"));
                        break;
                }
                bulletPrefix = builder.ToString();
            }
            return indent + alignmentCode + bulletPrefix;
        }

        internal static int GetPrefixLength(string line)
        {
            int indent;
            // Indent lines report 0; otherwise the result is the rebuilt prefix length, plus level
            // + 1 when a header badge follows it.
            if (IsIndentLine(line, out indent))
                return 0;
            string prefix = GetLinePrefix(line);
            int headerLevel = GetHeaderLevel(line.Substring(prefix.Length));
            if (headerLevel > 0)
                return prefix.Length + headerLevel + 1;
            return prefix.Length;
        }

        internal static int SplitPrefix(string line, out string text)
        {
            Alignment alignment;
            int indentMarkerCount, prefixLength, bulletTabCount;
            // ParseLine supplies the indent and alignment length, the tabs after it are skipped,
            // and GetPrefixLength then measures the badge on the rest; the return value is the
            // offset of text within the original line.
            ParseLine(line, false, out alignment, out indentMarkerCount, out prefixLength, out bulletTabCount, null);
            int tabs = 0;
            while (prefixLength + tabs < line.Length && line[prefixLength + tabs] == '\t')
                tabs++;
            line = line.Substring(prefixLength + tabs);
            int badgeLength = GetPrefixLength(line);
            text = line.Substring(badgeLength);
            return prefixLength + tabs + badgeLength;
        }

        /// <summary>
        /// Finds the next span enclosed by the given opening and closing markers
        /// </summary>
        public static bool FindSpan(string text, string open, string close, int startIndex, bool skipIsolated, bool untilWordEnd, bool allowWhitespace, out int start, out int end, out bool closed)
        {
            start = end = -1;
            closed = false;
            bool differentMarkers = close != open;
            // Word-end rules that do not skip isolated markers need a non-whitespace character
            // before the opener.
            bool needsPrecedingText = !skipIsolated & untilWordEnd;
            while (start == -1)
            {
                // Openers are searched case-insensitively, and a rejected one resumes the search
                // right after it.
                start = text.IndexOf(open, startIndex, StringComparison.OrdinalIgnoreCase);
                if (start == -1)
                    break;
                bool skip = false;
                // An opener is rejected if it is isolated (with skipIsolated), if identical
                // markers are followed by whitespace (unless allowWhitespace), or if it needs
                // preceding text and sits at 0 or after whitespace.
                if (skipIsolated && IsIsolated(text, open, start))
                    skip = true;
                if (!differentMarkers && !allowWhitespace && start + open.Length < text.Length && CharClass.IsWhiteSpace(text[start + open.Length]))
                    skip = true;
                if (needsPrecedingText)
                {
                    if (start == 0 || CharClass.IsWhiteSpace(text[start - 1]))
                        skip = true;
                }
                if (skip)
                {
                    startIndex = start + open.Length;
                    start = -1;
                }
            }
            // The opener must leave room for a closer before the end of the text.
            if (start != -1 && start < text.Length - close.Length)
            {
                startIndex = start + close.Length;
                if (untilWordEnd)
                {
                    // Word-end mode compares single characters, so a closer of any other length
                    // throws.
                    if (close.Length != 1)
                        throw new Exception(Decode("", "¬iÈ»l(Ln\u0008e.ìX\u008F|\u0086"));
                    // The span ends at the closing character (closed), or at whitespace, in which
                    // case it ends at the last punctuation before it if there is any; at the end
                    // of the text it stops at the last punctuation or at text.Length, unclosed.
                    // With an opener at 0, punctuation at 4 and whitespace at 5, end is 4, so the
                    // trailing punctuation stays outside the span.
                    int lastPunctuation = -1;
                    for (; startIndex < text.Length; startIndex++)
                    {
                        char c = text[startIndex];
                        if (c == close[0])
                        {
                            end = startIndex;
                            closed = true;
                            break;
                        }
                        if (CharClass.IsPunctuation(c))
                        {
                            lastPunctuation = startIndex;
                        }
                        else if (CharClass.IsWhiteSpace(c))
                        {
                            closed = false;
                            if (lastPunctuation != -1)
                            {
                                end = lastPunctuation;
                                break;
                            }
                            end = startIndex;
                            break;
                        }
                    }
                    if (end == -1)
                    {
                        closed = false;
                        if (lastPunctuation != -1)
                            end = lastPunctuation;
                        else
                            end = text.Length;
                    }
                }
                else
                {
                    // A closer is rejected if it is isolated, if identical markers have whitespace
                    // before it, or, for different markers, if the text between the search start
                    // and the closer holds more openers than closers. For opener A and closer B in
                    // "AxAyBzB", the B at 4 is rejected (one A, no B in "xAy"), the search resumes
                    // at 5, and the B at 6 ends the span.
                    closed = true;
                    while (end == -1)
                    {
                        end = text.IndexOf(close, startIndex, StringComparison.OrdinalIgnoreCase);
                        if (end == -1)
                            break;
                        bool skip = false;
                        if (skipIsolated && IsIsolated(text, close, end))
                            skip = true;
                        if (!differentMarkers)
                        {
                            if (!allowWhitespace && end > 0 && CharClass.IsWhiteSpace(text[end - 1]))
                                skip = true;
                        }
                        else
                        {
                            string inner = text.Substring(startIndex, end - startIndex);
                            int openCount = CountOccurrences(open, inner);
                            int closeCount = CountOccurrences(close, inner);
                            if (openCount > closeCount)
                                skip = true;
                        }
                        if (skip)
                        {
                            startIndex = end + close.Length;
                            end = -1;
                        }
                    }
                }
            }
            // When no closer is found, end stays -1 and the result is false.
            return end != -1;
        }

        private static bool IsIsolated(string text, string marker, int index)
        {
            // Isolated means boundary characters on both sides, where for a one-character marker a
            // neighbouring copy of the marker also counts; a marker at the very start or end of
            // the text is never isolated.
            bool before = false;
            bool after = false;
            if (index > 0)
            {
                if (CharClass.IsBoundary(text[index - 1]) || text[index - 1] == marker[0] && marker.Length == 1)
                    before = true;
            }
            if (index < text.Length - marker.Length)
            {
                if (CharClass.IsBoundary(text[index + marker.Length]) || text[index + marker.Length] == marker[0] && marker.Length == 1)
                    after = true;
            }
            return before & after;
        }

        private static int CountOccurrences(string part, string text)
        {
            // Counts overlapping matches with ordinal comparison, so "aa" occurs twice in "aaa";
            // text shorter than part gives 0.
            int count = 0;
            for (int i = 0; i <= text.Length - part.Length; i++)
            {
                if (text.Substring(i, part.Length) == part)
                    count++;
            }
            return count;
        }

        public static StyleInfo ParseStyle(string text)
        {
            // Starts from a fresh StyleInfo, so properties absent from the text keep StyleInfo's
            // defaults.
            StyleInfo style = new StyleInfo();
            ApplyStyle(style, text);
            return style;
        }

        private static SKColor ParseColor(string value)
        {
            // Two encoded prefixes are recognized. After the first, the rest goes to
            // SKColor.TryParse; after the second, 6 hex digits go to SKColor.TryParse and 8 digits
            // are read as red, green, blue and alpha pairs. Other lengths leave SKColor.Empty.
            SKColor color = SKColor.Empty;
            if (value.StartsWith(Decode("^§", "")))
            {
                SKColor.TryParse(value.Substring(2), out color);
            }
            else if (value.StartsWith(Decode("\u0002", "\u009AèJS")))
            {
                if (value.Length == 7)
                {
                    SKColor.TryParse(value.Substring(1), out color);
                }
                else if (value.Length == 9)
                {
                    try
                    {
                        // Offsets 1, 3, 5 and 7 take the byte pairs after the one-character
                        // prefix; byte.Parse throws on bad digits, which the empty catch absorbs,
                        // leaving SKColor.Empty.
                        byte red = byte.Parse(value.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
                        byte green = byte.Parse(value.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
                        byte blue = byte.Parse(value.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
                        byte alpha = byte.Parse(value.Substring(7, 2), System.Globalization.NumberStyles.HexNumber);
                        color = new SKColor(red, green, blue, alpha);
                    }
                    catch
                    {
                    }
                }
            }
            return color;
        }

        public static void ApplyStyle(StyleInfo style, string text)
        {
            if (text == null)
                return;
            // Declarations sit between an encoded seven-character opening string, which the + 7
            // offsets skip, and an encoded closing string found after it; without both, the style
            // is left untouched.
            int styleStart = text.IndexOf(Decode("ããçÉÉ\u008E\u0098", ""), StringComparison.OrdinalIgnoreCase);
            if (styleStart == -1)
                return;
            int styleEnd = text.IndexOf(Decode("â", "W\u009Do\\\u0086t^N\rþ\\T\u0003ë"), styleStart + 7, StringComparison.OrdinalIgnoreCase);
            if (styleEnd == -1)
                return;
            // Declarations split on ';' and name from value on ':', so a value containing ':'
            // yields more than two parts and is skipped; names are trimmed and lower-cased, and
            // unknown names are ignored.
            foreach (string declaration in text.Substring(styleStart + 7, styleEnd - (styleStart + 7)).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = declaration.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length != 2)
                    continue;
                string name = parts[0].Trim().ToLower();
                string value = parts[1].Trim();
                switch (name)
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

        public static bool IsSingleLink(string text, out string target)
        {
            List<LinkMatcher.LinkMatch> links = MarkdownLinkFinder.Find(text);
            // True only when exactly one link spans the whole text, and target is then its group
            // 2.
            if (links.Count == 1 && links[0].Index == 0 && links[0].Length == text.Length)
            {
                target = links[0].Groups[2].Value;
                return true;
            }
            target = null;
            return false;
        }

        public static bool ContainsLink(string text)
        {
            if (MarkdownLinkFinder.Find(text).Count > 0)
                return true;
            return false;
        }

        public static bool IsSingleLabeledLink(string text, out string label, out string target)
        {
            List<LinkMatcher.LinkMatch> links = ReferenceLinkFinder.Find(text);
            // Same test using the reference-link finder, where group 1 is the label and group 2
            // the target.
            if (links.Count == 1 && links[0].Index == 0 && links[0].Length == text.Length)
            {
                label = links[0].Groups[1].Value;
                target = links[0].Groups[2].Value;
                return true;
            }
            label = null;
            target = null;
            return false;
        }

        internal static void ForEachLabeledLink(string text, TextFormat.LinkFound found)
        {
            foreach (LinkMatcher.LinkMatch link in ReferenceLinkFinder.Find(text))
            {
                found(link);
            }
        }

        /// <summary>
        /// Finds links, addresses, tags and other recognised items in text and calls the given delegate for each
        /// </summary>
        internal static void FindTextItems(string text, bool skipTimestamps, TextFormat.TextFound found)
        {
            // Escapes are masked first at equal length, so escaped characters cannot start an item
            // while reported indexes still match the text. The passes run one after another on the
            // same masked text, so found may receive overlapping ranges.
            text = MaskEscapes(text);
            FindLinks(text, found, -1);
            FindRegexMatches(text, found, UrlRegex, -1);
            FindRegexMatches(text, found, TagRegex, -1);
            FindRegexMatches(text, found, EmailRegex, -1);
            FindRegexMatches(text, found, MarkupRegex, -1);
            if (!skipTimestamps)
                FindRegexMatches(text, found, TimestampRegex, 8);
            foreach (LinkMatcher.LinkMatch link in ReferenceLinkFinder.Find(text))
            {
                // A reference target starts one past the label group, and its length is the link
                // length minus the label and two more characters.
                int targetStart = link.Groups[1].Index + link.Groups[1].Length + 1;
                found(targetStart, link.Length - (link.Groups[1].Length + 2), link.Value);
            }
        }

        private static void FindRegexMatches(string text, TextFormat.TextFound found, Regex regex, int group = -1)
        {
            foreach (Match match in regex.Matches(text))
            {
                // A group selects the reported position and length, but the value passed is still
                // the whole match.
                if (group != -1)
                    found(match.Groups[group].Index, match.Groups[group].Length, match.Value);
                else
                    found(match.Index, match.Length, match.Value);
            }
        }

        private static void FindLinks(string text, TextFormat.TextFound found, int group = -1)
        {
            foreach (LinkMatcher.LinkMatch link in MarkdownLinkFinder.Find(text))
            {
                // Same group rule as FindRegexMatches, applied to markdown links.
                if (group != -1)
                    found(link.Groups[group].Index, link.Groups[group].Length, link.Value);
                else
                    found(link.Index, link.Length, link.Value);
            }
        }

        /// <summary>
        /// Tests a line to see if it contains a link
        /// </summary>
        /// <param name="line">Line to test</param>
        /// <returns><c>true</c> if the line contains a link</returns>
        internal static bool HasLink(string line)
        {
            return MarkdownLinkFinder.Find(line).Count > 0;
        }

        /// <summary>
        /// Splits the line into its TAB-separated segments
        /// </summary>
        /// <param name="line">Line</param>
        /// <param name="ignoreTrailingWhitespace">If <c>true</c>, the trailing whitespace character is not added to the segments</param>
        /// <returns>The segments</returns>
        public static string[] SplitSegments(string line, bool ignoreTrailingWhitespace = false)
        {
            string[] results = TextPatterns.Split(TabRegex, line, 1, MaxIndent);
            char? whitespaceChar;
            if (WhitespaceHelper.TryGetTrailingWhitespace(line, out whitespaceChar) && !ignoreTrailingWhitespace)
            {
                for (int i = 0; i < results.Length; i++)
                {
                    if (!StringExtensions.Contains(results[i], '\uF400'))
                        results[i] += whitespaceChar.Value.ToString();
                }
            }
            return results;
        }

        /// <summary>
        /// Gets the start index of each segment of a multi-segmented string
        /// </summary>
        /// <param name="text">String to find the segment start indexes of</param>
        /// <param name="ignoreTrailingWhitespace">If <c>true</c>, the trailing whitespace character is not added to the segments</param>
        /// <returns>The start index of all string segments, in characters</returns>
        public static int[] GetSegmentStarts(string text, bool ignoreTrailingWhitespace = false)
        {
            string[] segments = SplitSegments(text, ignoreTrailingWhitespace);

            int[] boundaries = new int[segments.Length + 1];
            int runningLength = 0;
            // Each start is the sum of the earlier segment lengths plus one separator per segment,
            // so segments "ab", "c", "def" start at 0, 3 and 5; the lengths include any whitespace
            // SplitSegments appended.
            for (int boundary = 0; boundary < segments.Length; boundary++)
            {
                boundaries[boundary] = runningLength;
                runningLength += segments[boundary].Length + 1;
            }

            return boundaries;
        }

        /// <summary>
        /// Tests if a string has a substring at a index
        /// </summary>
        /// <param name="text">String</param>
        /// <param name="part">Substring to test for</param>
        /// <param name="index">Index to start at</param>
        /// <returns><c>true</c> if the string has <paramref name="part"/> at index <paramref name="index"/></returns>
        public static bool HasSubstringAt(this string text, string part, int index)
        {
            // Out-of-range positions give false instead of throwing: "hello".HasSubstringAt("lo",
            // 3) is true, and at 4 it is false.
            if (index < 0 || index + part.Length > text.Length)
                return false;
            return part == text.Substring(index, part.Length);
        }

        /// <summary>
        /// Finds the first link-like pattern in a line and gives back the link and its position
        /// </summary>
        /// <param name="line">Line</param>
        /// <param name="index">Index of the link</param>
        /// <param name="length">Length of the link</param>
        /// <returns>The link-like pattern</returns>
        internal static string FindUrl(string line, out int index, out int length)
        {
            FormattingRule rule = VerbatimRule;
            int index1, index2;
            bool closed;
            // The first verbatim span, markers included, is overwritten with MaskCharacter's first
            // character at equal length, so a URL inside it is not reported and the returned index
            // still fits the original line; later verbatim spans are not masked.
            if (FindSpan(line, rule.Open, rule.Close, 0, rule.SkipIsolated, rule.UntilWordEnd, rule.AllowWhitespace, out index1, out index2, out closed))
            {
                index2 += rule.Close.Length;
                string part1 = line.Substring(0, index1);
                string part2 = new string(MaskCharacter[0], index2 - index1);
                string part3 = line.Substring(index2);
                line = part1 + part2 + part3;
            }
            Match match = UrlRegex.Match(line);
            if (!match.Success)
            {
                index = -1;
                length = 0;
                return null;
            }
            index = match.Index;
            length = match.Length;
            return match.Value;
        }

        /// <summary>
        /// Determines if a line contains any part of an actual link
        /// </summary>
        /// <param name="line">Line to test</param>
        /// <param name="start">Output parameter, the beginning of the link</param>
        /// <param name="length">Output parameter, the length of the link</param>
        /// <returns>The link</returns>
        public static Link GetLink(string line, out int start, out int length)
        {
            // With no URL found, FindUrl has set start to -1 and length to 0, and null is
            // returned; otherwise the matched text goes to Link.Parse.
            string s = FindUrl(line, out start, out length);
            if (s == null)
            {
                return null;
            }
            else
            {
                return Link.Parse(s);
            }
        }

        public static Link GetLeadingLink(string line, out int start, out int length)
        {
            start = -1;
            length = -1;
            Match m = LeadingUrlRegex.Match(line);
            if (!m.Success)
                return null;
            // The link is searched inside the leading match, so its start is shifted by the match
            // index to refer to line.
            Link tLink = GetLink(m.Value, out start, out length);
            start = start + m.Index;
            return tLink;
        }

        /// <summary>
        /// Finds all links in text and calls the given lambda
        /// </summary>
        /// <param name="text">Text to find links in</param>
        /// <param name="action">A lambda passed the start index and the target of each link</param>
        public static void ForEachLinkTarget(string text, Action<int, string> action)
        {
            foreach (LinkMatcher.LinkMatch match in MarkdownLinkFinder.Find(text))
            {
                // Passes the target group's index and value, not the whole link.
                action.Invoke(match.Groups[2].Index, match.Groups[2].Value);
            }
        }

        /// <summary>
        /// Finds all links in text and calls the given lambda
        /// </summary>
        /// <param name="text">Text to find links in</param>
        /// <param name="action">A lambda passed the index and the text of each link</param>
        internal static void ForEachLinkMatch(string text, Action<int, string> action)
        {
            foreach (LinkMatcher.LinkMatch match in MarkdownLinkFinder.Find(text))
            {
                action(match.Index, match.Value);
            }
        }

        /// <summary>
        /// Rewrites links to local files that only exist relative to the given folder
        /// </summary>
        public static string ResolveLocalLinks(string text, string basePath)
        {
            return MarkdownLinkFinder.Replace(text, new Func<LinkMatcher.LinkMatch, string>(link =>
            {
                string result;
                string target = link.Groups[2].Value;
                // The anchor after '#' is ignored for the file checks but kept in the rewritten
                // target.
                int hashIndex = target.IndexOf('#');
                string path = hashIndex == -1 ? target : target.Remove(hashIndex);
                // A link is rewritten against basePath only when its path is not a URL, is not
                // found as given (File.Exists resolves relative paths against the current
                // directory), and exists under basePath joined with an encoded separator; other
                // links are rebuilt from their label and target with encoded delimiters.
                if (!TextPatterns.IsUrl(path) && !File.Exists(path) && File.Exists(basePath + Decode("\u008A", "") + path))
                {
                    result = Decode("Ñ¬", ".o\u008DÅ\u009Dü") + link.Groups[1].Value + Decode("{\u0005", "\u0018¶wßÊUèE\"\u000C\u0084") + basePath + Decode("P", "") + target + Decode("\u0080", "ÌôH\u009Fô");
                }
                else
                {
                    result = Decode("s\u0002", "SÛ°r¤Y'\nÇ¬") + link.Groups[1].Value + Decode("Ý¯", "") + target + Decode("j", "");
                }
                return result;
            }), -1, 0);
        }

        public static string StripBadge(string line, out BadgeType badgeType, out string badge)
        {
            // Removes the indent, alignment, tabs and badge, as measured by GetBadgeLength.
            return line.Substring(GetBadgeLength(line, out badgeType, out badge));
        }

        public static int GetBadgeLength(string line, out BadgeType badgeType, out string badge)
        {
            Alignment alignment;
            int indentMarkerCount, prefixLength, bulletTabCount;
            badgeType = ParseLine(line, false, out alignment, out indentMarkerCount, out prefixLength, out bulletTabCount, null);
            int badgeLength = 0;
            if (badgeType == BadgeType.BulletDone || badgeType == BadgeType.BulletUnordered || badgeType == BadgeType.BulletTodo)
            {
                badgeLength = 2;
            }
            else if (badgeType == BadgeType.BulletOrdered)
            {
                badgeLength = line.IndexOf(Decode("x}", "\u001BÐW\u0013\u0005{")) + 2 - prefixLength - bulletTabCount;
            }
            else if ((int)badgeType >= (int)BadgeType.H1 && (int)badgeType <= (int)BadgeType.H6)
            {
                badgeLength = (int)badgeType - (int)BadgeType.H1 + 2;
            }
            // badge is cut from after the prefix and tabs, and other line types get an empty
            // badge. Because the bullet test sets bulletTabCount, a plain line with leading tabs
            // still counts them in the result, while a code line counts none.
            if (badgeLength > 0)
                badge = line.Substring(prefixLength + bulletTabCount, badgeLength);
            else
                badge = "";
            return badgeLength + prefixLength + bulletTabCount;
        }

        /// <summary>
        /// Start and End bound the content between the fences; FenceLength is the backtick run
        /// length, or 2 for the math bodies that MaskEscapes adds.
        /// </summary>
        public struct CodeSpan
        {
            public readonly int Start;
            public readonly int End;
            public readonly int FenceLength;
            public CodeSpan(int start, int end, int fenceLength)
            {
                Start = start;
                End = end;
                FenceLength = fenceLength;
            }
        }

        public class CodeSpans
        {
            public List<TextFormat.CodeSpan> Spans
            {
                get { return spans; }
            }

            public void Add(int start, int end, int fenceLength)
            {
                spans.Add(new TextFormat.CodeSpan(start, end, fenceLength));
            }

            public bool Contains(int index)
            {
                // Inclusive at both ends, so a span (4, 7) contains indexes 4 through 7, including
                // the first closing backtick; the spans are scanned in order until one matches.
                return spans.Any(span => span.Start <= index && span.End >= index);
            }

            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();
                foreach (TextFormat.CodeSpan span in spans)
                {
                    // Each span is written as its start, an encoded separator, its end, and an
                    // encoded two-character terminator.
                    builder.Append(span.Start.ToString() + Decode("u", "") + span.End.ToString() + Decode("bu", "÷.n¹÷¨¡Þ\u0017\u0016"));
                }
                return builder.ToString();
            }

            /// <summary>
            /// Same steps as TextFormat.Decode, kept private to this nested class.
            /// </summary>
            private static string Decode(string encrypted, string key)
            {
                char seed = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] s = encrypted.ToCharArray();
                for (int v = 0; v < s.Length; v++)
                {
                    s[v] = (char)(s[v] ^ ((seed + v * 7) % 255));
                }
                return new string(s);
            }

            /// <summary>
            /// Filled only through Add.
            /// </summary>
            private List<TextFormat.CodeSpan> spans = new List<TextFormat.CodeSpan>();
        }

        /// <summary>
        /// Receives each reference-link match that ForEachLabeledLink finds.
        /// </summary>
        public delegate void LinkFound(LinkMatcher.LinkMatch link);

        /// <summary>
        /// index and length describe the reported range, which may be a single group, while value
        /// is the whole match.
        /// </summary>
        public delegate void TextFound(int index, int length, string value);
    }
}
