/*
 * Parses and classifies single lines of a Markdown-like text and maps the inline markup inside
 * them to ranges of positions. GetParagraphType strips quote and alignment prefixes
 * (CountQuoteLevels, ParseAlignment) before testing for headings, code, rules and bullets.
 * GetFormatRanges builds on the same prefix length to emit paired opening and closing range
 * entries, overwriting each construct it matches so that later passes do not match it again.
 * Helpers for escaping, tables, style text, colors, links and images share the static patterns,
 * compiled regexes, format arrays and prefix dictionaries that the static constructor builds
 * before any other member runs.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio._xxxxx_____x_x_x_xx_____
{
	/// <summary>
	/// Static helpers that work on one line or paragraph of text at a time; the only shared state
	/// is the read-only patterns, regexes and formats, plus the two prefix dictionaries that are
	/// filled once by the static constructor.
	/// </summary>
	public static class MarkdownUtils
	{
		/// <summary>
		/// Appended once per marker character when GetFormatRanges overwrites a matched opening or
		/// closing marker. Its first character also fills the whole masked color span in
		/// FindAttributeText, so later searches cannot match those characters again.
		/// </summary>
		public static readonly string MaskString;
		/// <summary>
		/// GetFormatRanges replaces each whole link in the built line with this text. For each link
		/// it records the start and how many characters the replacement removed, and that record
		/// goes to every later range constructor.
		/// </summary>
		private static readonly string LinkPlaceholder;
		/// <summary>
		/// TrailingAttributePattern is this pattern with one more piece appended, so AttributeRegex
		/// and TrailingAttributeRegex share one attribute syntax.
		/// </summary>
		private static readonly string AttributePattern;
		private static readonly string TrailingAttributePattern;
		private static readonly string MarkerPattern;
		private static readonly string UrlPattern;
		private static readonly string KeywordPattern;
		private static readonly string EscapePattern;
		private static readonly string TableSeparatorPattern;
		/// <summary>
		/// Cap on counted table columns: IsTableRow clamps to it before adding two, and
		/// SplitTableCells passes it to the splitting helper as its limit.
		/// </summary>
		public static readonly int MaxTableColumns;
		private static readonly string MathPattern;
		public static readonly string MathDelimiter;
		public static readonly string SpecialToken1;
		public static readonly string SpecialToken2;
		/// <summary>
		/// The tab character that CountLeadingTabs, IsCodeLine and GetFormatRanges count as one
		/// indent level.
		/// </summary>
		internal const char IndentChar = '\t';
		public static readonly string IndentString;
		public static readonly string EmptyLineMarker;
		private static readonly string EscapableChars;
		private static readonly string SafeEscapeChars;
		private static readonly string DelimiterChars;
		/// <summary>
		/// Replacement for escaped characters, and for escapable characters inside code spans. It
		/// replaces one character with one character, so later indices still line up with the
		/// input.
		/// </summary>
		internal static readonly char EscapedCharMask;
		internal static readonly char HiddenCharMask;
		public static readonly Regex AttributeRegex;
		public static readonly Regex TrailingAttributeRegex;
		public static readonly Regex MarkerRegex;
		private static readonly Regex UrlRegex;
		private static readonly Regex KeywordRegex;
		public static readonly Regex EscapeRegex;
		public static readonly Regex TableSeparatorRegex;
		public static readonly Regex MathRegex;
		/// <summary>
		/// GetFormatRanges runs URL detection only on built lines shorter than this, so lines of
		/// 500 characters or more get no auto-link ranges.
		/// </summary>
		private static readonly int MaxAutoLinkLength;
		public static readonly string AlignLeftPrefix;
		public static readonly string AlignCenterPrefix;
		public static readonly string AlignRightPrefix;
		public static readonly string ColorOpen;
		public static readonly string ColorClose;
		public static readonly _x__xxx_x_xxxx___xx_xx_x InlineFormat1;
		public static readonly _x__xxx_x_xxxx___xx_xx_x InlineFormat2;
		public static readonly _x__xxx_x_xxxx___xx_xx_x InlineFormat3;
		public static readonly _x__xxx_x_xxxx___xx_xx_x InlineFormat4;
		public static readonly _x__xxx_x_xxxx___xx_xx_x InlineFormat5;
		public static readonly _x__xxx_x_xxxx___xx_xx_x InlineFormat6;
		public static readonly _x__xxx_x_xxxx___xx_xx_x InlineFormat7;
		public static readonly _x__xxx_x_xxxx___xx_xx_x InlineFormat8;
		public static readonly _x__xxx_x_xxxx___xx_xx_x InlineFormat9;
		public static readonly _x__xxx_x_xxxx___xx_xx_x ColorFormat;
		public static readonly _x__xxx_x_xxxx___xx_xx_x MarkerFormat1;
		public static readonly _x__xxx_x_xxxx___xx_xx_x MarkerFormat2;
		public static readonly _x__xxx_x_xxxx___xx_xx_x MarkerFormat3;
		public static readonly _x__xxx_x_xxxx___xx_xx_x MarkerFormat4;
		public static readonly _x__xxx_x_xxxx___xx_xx_x WordFormat1;
		public static readonly _x__xxx_x_xxxx___xx_xx_x WordFormat2;
		/// <summary>
		/// Format arrays are consumed in order by GetFormatRanges, which overwrites each match
		/// before searching for the next format, so array order decides which of two overlapping
		/// markers wins.
		/// </summary>
		public static readonly _x__xxx_x_xxxx___xx_xx_x[] DefaultFormats;
		public static readonly _x__xxx_x_xxxx___xx_xx_x[] AlternateFormats;
		public static readonly _x__xxx_x_xxxx___xx_xx_x[] MarkerFormats;
		public static readonly _x__xxx_x_xxxx___xx_xx_x[] LegacyFormats;
		public static readonly string HorizontalRulePrefix;
		/// <summary>
		/// Flat array that alternates a paragraph type and its prefix string; InitializePrefixMaps
		/// reads it two entries at a time.
		/// </summary>
		private static object[] TypePrefixPairs;
		/// <summary>
		/// Forward and reverse lookups built from TypePrefixPairs; GetTypePrefix, and through it
		/// GetBulletKind, read the forward map.
		/// </summary>
		private static Dictionary<__x__xxxxx___x___xxx_xx_, string> PrefixByType;
		private static Dictionary<string, __x__xxxxx___x___xxx_xx_> TypeByPrefix;
		/// <summary>
		/// Assignments run in the order written, and that order matters. TrailingAttributePattern
		/// is built from AttributePattern, each regex from its pattern, ColorFormat from ColorOpen
		/// and ColorClose, and the arrays from the formats. InitializePrefixMaps reads
		/// TypePrefixPairs.
		/// </summary>
		static MarkdownUtils()
		{
			// Text constants here come from Decode over a pair of literals. The result is as long
			// as the first literal, and later code relies on that where it adds fixed lengths,
			// such as 7 in ApplyStyle or 2 in ParseColor.
			MaskString = Decode("\u0099", "\u0086Ä·´\u0080");
			LinkPlaceholder = Decode("\u0005", "XN\u0004²jieTßî\u0004¿\u0013");
			AttributePattern = Decode("\u009Eó\u008Cÿö¹\u009BØÇ RN5C\u000F\u000EoIkad\nt8Q", "¯·6%ö,k!c£\u009Aè\u009D\u0003");
			TrailingAttributePattern = AttributePattern + Decode("ü", "r·\u0002¬C.");
			MarkerPattern = Decode("", "Ð\u000EÜ\u001Aãììu!ìGý");
			UrlPattern = Decode("íä\u008D¦½\u0094ÆÞÕ?!):\u0008T\u0007\u000C\u0010ik{%HJCO\\ªö¹±¶\u008E\u008EÏ\u008Aîÿ\u00ADþ÷ÍÓÎÚ+", "Ã8qX\u0010ü:J\u0007H@íÔ");
			KeywordPattern = Decode("\u008CÕÌåó\u008FõÞÖ", "\u0017'Â¯R.Õ\u007F");
			EscapePattern = Decode("vZPR&Ý¡§©§ø÷îåéíæ®²\u008F\u0097Ø", "");
			TableSeparatorPattern = Decode("", "É\u001B\u0017#\u0097OÃÓ");
			// With this cap, a row with 60 separator matches is reported by IsTableRow as 50 + 2 =
			// 52 columns.
			MaxTableColumns = 50;
			MathPattern = Decode("", "ý\u001BÎD¤\u001F");
			MathDelimiter = Decode("¡¨", "³Ì:Ê«ó2\u00ADI~\u001ES3'c0");
			SpecialToken1 = Decode("\u0017PK~", "\u0090²\u008FXè_¨ýÈ");
			SpecialToken2 = Decode("aODR", "\u009B'²¤\u001B");
			// A one-character string holding the same tab as IndentChar.
			IndentString = string.Format("{0}", '\t');
			EmptyLineMarker = Decode("", "");
			EscapableChars = Decode("To<B_Vidhnm~qMK\rBC¸Óê¿\u0082", "ê ?½bàS");
			SafeEscapeChars = Decode("*%wON_V¬¨ª«\u00A0\u0085", "PC\t´\u0003");
			DelimiterChars = Decode("^i:HExrM", "àïâNr\u0004¬");
			EscapedCharMask = '@';
			HiddenCharMask = 'x';
			// RegexOptions.Compiled pays its build cost once, inside this constructor, and every
			// later match uses the compiled form.
			AttributeRegex = new Regex(AttributePattern, RegexOptions.Compiled);
			TrailingAttributeRegex = new Regex(TrailingAttributePattern, RegexOptions.Compiled);
			MarkerRegex = new Regex(MarkerPattern, RegexOptions.Compiled);
			UrlRegex = new Regex(UrlPattern, RegexOptions.Compiled);
			// KeywordRegex is the only regex built case-insensitive; FindTextTokens and
			// GetFormatRanges therefore report keywords in any letter case.
			KeywordRegex = new Regex(KeywordPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
			EscapeRegex = new Regex(EscapePattern, RegexOptions.Compiled);
			TableSeparatorRegex = new Regex(TableSeparatorPattern, RegexOptions.Compiled);
			MathRegex = new Regex(MathPattern, RegexOptions.Compiled);
			MaxAutoLinkLength = 500;
			AlignLeftPrefix = Decode("~f\u007Fy", "");
			AlignCenterPrefix = Decode("", "");
			AlignRightPrefix = Decode("cxfC", "Q·õOtÒøo");
			ColorOpen = Decode("\u0085½", "J¡ijÅ4!1oíq");
			ColorClose = Decode("\u009FÓ", "Ü¢9*\u0002");
			// Each format is built from a leading flag, one or two marker strings, a kind from
			// ___xxx_xx_xxxxxx__x_xxx and three trailing flags. The four MarkerFormat entries are
			// the only ones with true as the leading flag, WordFormat1 and WordFormat2 the only
			// ones with true as the fourth argument, and InlineFormat7 and InlineFormat8 with true
			// as the fifth.
			InlineFormat1 = new _x__xxx_x_xxxx___xx_xx_x(false, Decode("Ó+", "!\u0002\u0003Ó"), ___xxx_xx_xxxxxx__x_xxx.__xx_x_x_x___xxxxx_, false, false, false);
			InlineFormat2 = new _x__xxx_x_xxxx___xx_xx_x(false, Decode(".'", "¿ýX["), ___xxx_xx_xxxxxx__x_xxx.__xx_x_x_x___xxxxx_, false, false, false);
			InlineFormat3 = new _x__xxx_x_xxxx___xx_xx_x(false, Decode("\u0087\u008E", "AAª\u009A·"), ___xxx_xx_xxxxxx__x_xxx.__xx_x_x_x___xxxxx_, false, false, false);
			InlineFormat4 = new _x__xxx_x_xxxx___xx_xx_x(false, Decode("¤", "´ý\u0010Ë¾+"), ___xxx_xx_xxxxxx__x_xxx.____xxx_x__xxx__x_x__x_, false, false, false);
			InlineFormat5 = new _x__xxx_x_xxxx___xx_xx_x(false, "\uF50A", ___xxx_xx_xxxxxx__x_xxx.____xxx_x__xxx__x_x__x_, false, false, false);
			InlineFormat6 = new _x__xxx_x_xxxx___xx_xx_x(false, Decode("\u0083Î", "ÆÔt\u009Eù\u0006üonÊ×"), Decode("\u0012[", "4?\u0089rzpÉö\u0085â"), ___xxx_xx_xxxxxx__x_xxx._xx_xx__xxx__xxx____x, false, false, false);
			InlineFormat7 = new _x__xxx_x_xxxx___xx_xx_x(false, Decode("Á", ""), ___xxx_xx_xxxxxx__x_xxx._x_____x_xxxxx___xx__, false, true, false);
			InlineFormat8 = new _x__xxx_x_xxxx___xx_xx_x(false, Decode("ß", ""), ___xxx_xx_xxxxxx__x_xxx.__x__x____x_xx_xxxxx___x, false, true, false);
			InlineFormat9 = new _x__xxx_x_xxxx___xx_xx_x(false, Decode("qN", "#«#<G©\u0080ó#\u008F."), Decode("qL", "³\u008EoZ\u008D'¾"), ___xxx_xx_xxxxxx__x_xxx.__x__xx_x_x_x_x_x_xxxxxx, false, false, false);
			// ColorFormat is the one format built from fields assigned earlier, so ColorOpen and
			// ColorClose must already be set here. FindAttributeText and the color branches in
			// GetFormatRanges depend on it.
			ColorFormat = new _x__xxx_x_xxxx___xx_xx_x(false, ColorOpen, ColorClose, ___xxx_xx_xxxxxx__x_xxx.__xx__x__xx_x_xx_xx_____, false, false, false);
			MarkerFormat1 = new _x__xxx_x_xxxx___xx_xx_x(true, "\uF400", ___xxx_xx_xxxxxx__x_xxx.__xxx__xxx_xx__x_x____xx, false, false, true);
			MarkerFormat2 = new _x__xxx_x_xxxx___xx_xx_x(true, "\uF404", ___xxx_xx_xxxxxx__x_xxx._xxx_x_xxx_x_____xx_xxxx, false, false, true);
			MarkerFormat3 = new _x__xxx_x_xxxx___xx_xx_x(true, "\uF406", ___xxx_xx_xxxxxx__x_xxx.____xx_x___xxxx__x__xx_x, false, false, true);
			MarkerFormat4 = new _x__xxx_x_xxxx___xx_xx_x(true, "\uF407", ___xxx_xx_xxxxxx__x_xxx._x__x_x_xxx___x__x__xx_x, false, false, true);
			WordFormat1 = new _x__xxx_x_xxxx___xx_xx_x(false, Decode("Å", "\u0016¸chÀ-"), ___xxx_xx_xxxxxx__x_xxx.____xxx_x__xxx__x_x__x_, true, false, false);
			WordFormat2 = new _x__xxx_x_xxxx___xx_xx_x(false, Decode("O", "N0#n\u008B"), ___xxx_xx_xxxxxx__x_xxx.__x__xx_x_x_x_x_x_xxxxxx, true, false, false);
			// DefaultFormats and AlternateFormats hold the same fourteen formats in the same order
			// except the last entry, WordFormat1 versus WordFormat2. InlineFormat3 appears in
			// neither.
			DefaultFormats = new _x__xxx_x_xxxx___xx_xx_x[] { InlineFormat1, InlineFormat2, InlineFormat4, InlineFormat5, InlineFormat6, InlineFormat7, InlineFormat8, InlineFormat9, ColorFormat, MarkerFormat1, MarkerFormat2, MarkerFormat3, MarkerFormat4, WordFormat1 };
			AlternateFormats = new _x__xxx_x_xxxx___xx_xx_x[] { InlineFormat1, InlineFormat2, InlineFormat4, InlineFormat5, InlineFormat6, InlineFormat7, InlineFormat8, InlineFormat9, ColorFormat, MarkerFormat1, MarkerFormat2, MarkerFormat3, MarkerFormat4, WordFormat2 };
			// MarkerFormats lists only the first three marker formats, not MarkerFormat4.
			MarkerFormats = new _x__xxx_x_xxxx___xx_xx_x[] { MarkerFormat1, MarkerFormat2, MarkerFormat3 };
			// LegacyFormats matches DefaultFormats except that InlineFormat3 takes the first slot
			// in place of InlineFormat1.
			LegacyFormats = new _x__xxx_x_xxxx___xx_xx_x[] { InlineFormat3, InlineFormat2, InlineFormat4, InlineFormat5, InlineFormat6, InlineFormat7, InlineFormat8, InlineFormat9, ColorFormat, MarkerFormat1, MarkerFormat2, MarkerFormat3, MarkerFormat4, WordFormat1 };
			HorizontalRulePrefix = Decode("", "\u0095)§\u0091uõ#");
			// Each type is followed by its prefix. Normal maps to the empty string and HR has no
			// entry, so GetTypePrefix throws for HR. InitializePrefixMaps adds entries in both
			// directions with Dictionary.Add, so both the types and the prefixes must be distinct
			// or the static constructor throws.
			TypePrefixPairs = new object[] { __x__xxxxx___x___xxx_xx_.Normal, "", __x__xxxxx___x___xxx_xx_.H1, Decode("ÀÊ", "Oá\u001D\u0095O"), __x__xxxxx___x___xxx_xx_.H2, Decode("ÏÐÚ", "x°\u009D&äU]y±ß5Pû"), __x__xxxxx___x___xxx_xx_.H3, Decode("", "QøÎ\u0086\u0095MÍ\u0010eüÕñ°"), __x__xxxxx___x___xxx_xx_.H4, Decode("@IR[_", ""), __x__xxxxx___x___xxx_xx_.H5, Decode("ÆÏÐÙ!)", "Ê\u0084þ\u0097\"ì"), __x__xxxxx___x___xxx_xx_.H6, Decode("ÐÙ!*34>", "MQ!4\u009Da\u001D"), __x__xxxxx___x___xxx_xx_.BulletDone, Decode("pB", "i0\u0096+"), __x__xxxxx___x___xxx_xx_.BulletTodo, Decode("\\X", ""), __x__xxxxx___x___xxx_xx_.BulletUnordered, Decode("\u008D\u008E", "\tC\u0087ÓÈ\u0010LFÖ°éÍ"), __x__xxxxx___x___xxx_xx_.BulletOrdered, Decode("SGP", "¬\u000C\\M%Î¤!"), __x__xxxxx___x___xxx_xx_.Code, Decode("8?\u0006\r", "S8\u0094÷\u0014Ð§") };
			// Must run after TypePrefixPairs is assigned, because it reads that array.
			InitializePrefixMaps();
		}

		/// <summary>
		/// Maps an alignment to its prefix text, returning the empty string for Default; any enum
		/// value outside the four named ones throws. ParseAlignment performs the reverse step.
		/// </summary>
		public static string GetAlignmentPrefix(_xxx_xx_xxxx_xxx_xxxx_x alignment)
		{
			switch (alignment)
			{
				case _xxx_xx_xxxx_xxx_xxxx_x.Default:
					return "";
				case _xxx_xx_xxxx_xxx_xxxx_x.Left:
					return AlignLeftPrefix;
				case _xxx_xx_xxxx_xxx_xxxx_x.Center:
					return AlignCenterPrefix;
				case _xxx_xx_xxxx_xxx_xxxx_x.Right:
					return AlignRightPrefix;
				default:
					throw new Exception(Decode("é\u00AD¡¿·¨\u0088Í\u009E\u008Ep~x~vEL@R-'p#'\u0015\t", ""));
			}
		}

		/// <summary>
		/// Counts how many quote prefixes start the line. The loop test ignores leading whitespace,
		/// but the cut is made on the untrimmed text. Each pass drops everything up to two
		/// characters past the first place where the second searched string occurs, so rest keeps
		/// what follows the last quote prefix. A line with no prefix returns 0, and rest equals
		/// text.
		/// </summary>
		public static int CountQuoteLevels(string text, out string rest)
		{
			int level = 0;
			while (text.TrimStart().StartsWith(Decode("ÛÌ", ""), StringComparison.OrdinalIgnoreCase))
			{
				level++;
				int start = text.IndexOf(Decode("\u0086\u009F", "(*.8}:T\u0011"), StringComparison.OrdinalIgnoreCase) + 2;
				text = text.Substring(start);
			}
			rest = text;
			return level;
		}

		/// <summary>
		/// Strips quote prefixes first, then the alignment prefix, and classifies what remains. The
		/// tests run in this order: heading, code (unless ignoreCode), horizontal rule, then the
		/// bullet kinds; anything else stays Normal. prefixLength counts the quote and alignment
		/// characters removed. indent is the bullet's leading tab count and stays 0 for
		/// non-bullets.
		/// </summary>
		public static __x__xxxxx___x___xxx_xx_ GetParagraphType(string text, bool ignoreCode, out _xxx_xx_xxxx_xxx_xxxx_x alignment, out int quoteLevel, out int prefixLength, out int indent, Func<__x__xxxxx___x___xxx_xx_, _xxx_xx_xxxx_xxx_xxxx_x> defaultAlignment)
		{
			string rest;
			quoteLevel = CountQuoteLevels(text, out rest);
			prefixLength = text.Length - rest.Length;
			text = rest;
			// Alignment is recognised only after the quote prefixes, so an alignment prefix
			// written before a quote marker stops the quote count at 0 instead.
			alignment = ParseAlignment(text, out rest);
			// prefixLength grows by exactly the characters ParseAlignment removed, so it stays an
			// offset into the caller's original text.
			prefixLength = prefixLength + (text.Length - rest.Length);
			int headingLevel = GetHeadingLevel(rest);
			__x__xxxxx___x___xxx_xx_ result = __x__xxxxx___x___xxx_xx_.Normal;
			indent = 0;
			if (headingLevel > 0)
			{
				// Relies on H1 through H6 being consecutive values. For example, heading level 3
				// gives H1 + 2, which GetHeadingLevel(type) maps back to 3.
				result = (__x__xxxxx___x___xxx_xx_)((int)__x__xxxxx___x___xxx_xx_.H1 + headingLevel - 1);
			}
			else if (!ignoreCode && IsCodeLine(rest))
			{
				result = __x__xxxxx___x___xxx_xx_.Code;
			}
			else if (IsHorizontalRule(rest))
			{
				result = __x__xxxxx___x___xxx_xx_.HR;
			}
			else
			{
				switch (GetBulletKind(rest, out indent))
				{
					case ___xx_x__xxxx_x_x_x_x_x.__x_x_xx_x_x_xxxx___x_x:
						result = __x__xxxxx___x___xxx_xx_.BulletUnordered;
						break;
					case ___xx_x__xxxx_x_x_x_x_x._x_x__x____x______x_xxx:
						result = __x__xxxxx___x___xxx_xx_.BulletDone;
						break;
					case ___xx_x__xxxx_x_x_x_x_x.__x_x__x_xx________xx_:
						result = __x__xxxxx___x___xxx_xx_.BulletTodo;
						break;
					case ___xx_x__xxxx_x_x_x_x_x.__x_x_x_x_xxxx_____xxx_:
						result = __x__xxxxx___x___xxx_xx_.BulletOrdered;
						break;
				}
			}
			// The callback is consulted only when the line has no explicit alignment prefix, and
			// it receives the final paragraph type.
			if (alignment == _xxx_xx_xxxx_xxx_xxxx_x.Default && defaultAlignment != null)
			{
				alignment = defaultAlignment(result);
			}
			return result;
		}

		public static bool IsHeading(string text)
		{
			return GetHeadingLevel(text) > 0;
		}

		/// <summary>
		/// Returns true for every line while the static flag __xxx___xxx_x_x___xx_xxx is off.
		/// Otherwise a blank line, a heading, any bullet kind or a horizontal rule breaks the
		/// paragraph. The tests run on the raw text, without first stripping quote or alignment
		/// prefixes.
		/// </summary>
		public static bool BreaksParagraph(string text)
		{
			if (!_xx__x_xx_xx__x_xx_x_x__.__xxx___xxx_x_x___xx_xxx)
			{
				return true;
			}
			if (text.Trim().Length == 0)
			{
				return true;
			}
			if (IsHeading(text))
			{
				return true;
			}
			int indent;
			// GetBulletKind also recognises ordered items, so a numbered line breaks the paragraph
			// too.
			if (GetBulletKind(text, out indent) != ___xx_x__xxxx_x_x_x_x_x._____xxx____xx_xxx_x___xxx_x)
			{
				return true;
			}
			if (IsHorizontalRule(text))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A line counts as a rule when it uses exactly one of '-', '_' or '=' at least three
		/// times, and every other character is a space or passes the _____xxxxxxxx__x__xx__x test.
		/// For example, "- - -" has 3 dashes and one kind, so it is true. "--__" uses two kinds and
		/// is false, "--" is too short, and the empty string has no kind and is false.
		/// </summary>
		public static bool IsHorizontalRule(string text)
		{
			// The exact special-rule text is accepted before the character scan starts.
			if (IsSpecialRule(text))
			{
				return true;
			}
			int underscores = 0;
			int dashes = 0;
			int equals = 0;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				switch (c)
				{
					case ' ':
						break;
					case '_':
						underscores++;
						break;
					case '-':
						dashes++;
						break;
					case '=':
						equals++;
						break;
					// A character that is not a space, not a rule character and not accepted by
					// the helper ends the scan at once with false.
					default:
						if (!_x________xxx_xxxx_xxxxx._____xxxxxxxx__x__xx__x(c))
						{
							return false;
						}
						break;
				}
			}
			int kinds = 0;
			if (dashes > 0)
			{
				kinds++;
			}
			if (underscores > 0)
			{
				kinds++;
			}
			if (equals > 0)
			{
				kinds++;
			}
			// Mixed rule characters, or none at all, disqualify the line.
			if (kinds != 1)
			{
				return false;
			}
			if (underscores >= 3 || dashes >= 3 || equals >= 3)
			{
				return true;
			}
			return false;
		}

		public static bool IsSpecialRule(string text)
		{
			return text == HorizontalRulePrefix + "\uF401";
		}

		public static bool IsEmptyLineMarker(string text)
		{
			return text == EmptyLineMarker;
		}

		/// <summary>
		/// A null text gives false instead of throwing; otherwise this is a case-insensitive prefix
		/// test at the very start of the text.
		/// </summary>
		public static bool IsRawLine(string text)
		{
			return text != null && text.StartsWith(Decode("¼\u0083\u008A", "\u0004þ\u001C½§}¿<"), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// H1 gives 1 and so on up to H6, which gives 6; any other type gives 0. This reverses the
		/// cast in GetParagraphType.
		/// </summary>
		public static int GetHeadingLevel(__x__xxxxx___x___xxx_xx_ type)
		{
			if (type >= __x__xxxxx___x___xxx_xx_.H1 && type <= __x__xxxxx___x___xxx_xx_.H6)
			{
				return (int)type - (int)__x__xxxxx___x___xxx_xx_.H1 + 1;
			}
			return 0;
		}

		internal static bool IsTableRow(string line, out int columns)
		{
			// ParseAlignment writes the remainder back into line, replacing the parameter's value.
			ParseAlignment(line, out line);
			int markerIndex = line.IndexOf('\uF406');
			if (markerIndex != -1)
			{
				line = line.Remove(markerIndex);
			}
			Match attributes = TrailingAttributeRegex.Match(line);
			if (attributes.Success)
			{
				line = line.Remove(attributes.Index);
			}
			line = _x________xxx_xxxx_xxxxx._xxxx_x_xx____x_x___x___(line);
			columns = 0;
			MatchCollection separators = TableSeparatorRegex.Matches(line);
			if (separators.Count == 0)
			{
				return false;
			}
			int first = separators.Cast<Match>().First().Groups[1].Index;
			int last = separators.Cast<Match>().Last().Groups[1].Index;
			// first == last can only happen on a one-character line holding a single separator,
			// and that case is rejected.
			if (first != 0 || last != line.Length - 1 || first == last)
			{
				return false;
			}
			columns = separators.Count - 1;
			columns = Math.Min(columns, MaxTableColumns);
			columns = columns + 2;
			return true;
		}

		/// <summary>
		/// Tests the raw enum values 10 through 13 rather than named members, so the result depends
		/// on how the paragraph-type enum is numbered.
		/// </summary>
		public static bool IsBullet(__x__xxxxx___x___xxx_xx_ type)
		{
			if ((int)type >= 10 && (int)type <= 13)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Prefixes are compared case-insensitively from level 1 upward, and the first match wins.
		/// Leading whitespace is not skipped, so callers strip quote and alignment prefixes before
		/// calling.
		/// </summary>
		public static int GetHeadingLevel(string text)
		{
			if (text.StartsWith(Decode("|F", ""), StringComparison.OrdinalIgnoreCase))
			{
				return 1;
			}
			if (text.StartsWith(Decode("ýÆÌ", "9{\u001A\u0010"), StringComparison.OrdinalIgnoreCase))
			{
				return 2;
			}
			if (text.StartsWith(Decode("ÇÈÑÙ", ""), StringComparison.OrdinalIgnoreCase))
			{
				return 3;
			}
			if (text.StartsWith(Decode("éòûüÆ", ""), StringComparison.OrdinalIgnoreCase))
			{
				return 4;
			}
			if (text.StartsWith(Decode("", "L\rîY\u000B\u000Fl\u0084"), StringComparison.OrdinalIgnoreCase))
			{
				return 5;
			}
			if (text.StartsWith(Decode("", ""), StringComparison.OrdinalIgnoreCase))
			{
				return 6;
			}
			return 0;
		}

		/// <summary>
		/// Reads the integer before the first '.'; for example, "12. item" yields 12. int.TryParse
		/// accepts surrounding whitespace and a leading sign, so leading tabs, as passed by
		/// GetLinePrefix, still parse. Text without a '.', or with a non-numeric part before it,
		/// throws.
		/// </summary>
		public static int ParseOrderedNumber(string text)
		{
			int dotIndex = text.IndexOf('.');
			if (dotIndex == -1)
			{
				throw new Exception(Decode("WOS\u000ETRc%#<:\u0014\u0008\u0010[îàãã¾ÉÅÝßï", ""));
			}
			string number = text.Remove(dotIndex);
			if (int.TryParse(number, out int result))
			{
				return result;
			}
			throw new Exception(Decode("", "n¸û\u0086") + number);
		}

		/// <summary>
		/// The null check makes every call after the first a no-op. Pairs are read type first, then
		/// prefix, and Dictionary.Add throws on a repeated key in either map.
		/// </summary>
		private static void InitializePrefixMaps()
		{
			if (PrefixByType == null)
			{
				PrefixByType = new Dictionary<__x__xxxxx___x___xxx_xx_, string>();
				TypeByPrefix = new Dictionary<string, __x__xxxxx___x___xxx_xx_>();
				for (int i = 0; i < TypePrefixPairs.Length; i += 2)
				{
					PrefixByType.Add((__x__xxxxx___x___xxx_xx_)TypePrefixPairs[i], (string)TypePrefixPairs[i + 1]);
					TypeByPrefix.Add((string)TypePrefixPairs[i + 1], (__x__xxxxx___x___xxx_xx_)TypePrefixPairs[i]);
				}
			}
		}

		/// <summary>
		/// Throws KeyNotFoundException for a type that has no entry in TypePrefixPairs, such as HR.
		/// </summary>
		public static string GetTypePrefix(__x__xxxxx___x___xxx_xx_ type)
		{
			return PrefixByType[type];
		}

		public static ___xx_x__xxxx_x_x_x_x_x GetBulletKind(string text, out int indent)
		{
			indent = CountLeadingTabs(text);
			string rest = text.Substring(indent);
			if (rest.StartsWith(GetTypePrefix(__x__xxxxx___x___xxx_xx_.BulletUnordered), StringComparison.InvariantCultureIgnoreCase))
			{
				return ___xx_x__xxxx_x_x_x_x_x.__x_x_xx_x_x_xxxx___x_x;
			}
			if (rest.StartsWith(GetTypePrefix(__x__xxxxx___x___xxx_xx_.BulletTodo), StringComparison.InvariantCultureIgnoreCase))
			{
				return ___xx_x__xxxx_x_x_x_x_x.__x_x__x_xx________xx_;
			}
			if (rest.StartsWith(GetTypePrefix(__x__xxxxx___x___xxx_xx_.BulletDone), StringComparison.InvariantCultureIgnoreCase))
			{
				return ___xx_x__xxxx_x_x_x_x_x._x_x__x____x______x_xxx;
			}
			if (IsOrderedListItem(text))
			{
				return ___xx_x__xxxx_x_x_x_x_x.__x_x_x_x_xxxx_____xxx_;
			}
			return ___xx_x__xxxx_x_x_x_x_x._____xxx____xx_xxx_x___xxx_x;
		}

		public static bool IsOrderedListItem(string text)
		{
			int tabs, number, prefixLength;
			string prefix;
			return IsOrderedListItem(text, out tabs, out number, out prefixLength, out prefix);
		}

		/// <summary>
		/// After stripping quotes, alignment and tabs, the text must start with one to six digits,
		/// then a single '.', then a space; prefix receives the original text up to the first
		/// digit. For example, "\t\t12. x" has 2 tabs, digits "12", the dot at 2 and a space at 3,
		/// so number is 12, prefixLength is 2 and prefix is the two tabs. "1.2. x", ".5 x", "3."
		/// and "1234567. x" all return false.
		/// </summary>
		public static bool IsOrderedListItem(string text, out int tabs, out int number, out int prefixLength, out string prefix)
		{
			number = -1;
			prefixLength = 0;
			prefix = null;
			string original = text;
			int digitStart = -1;
			int dotIndex = -1;
			string unquoted;
			if (CountQuoteLevels(text, out unquoted) > 0)
			{
				prefixLength = prefixLength + (text.Length - unquoted.Length);
				text = unquoted;
			}
			string unaligned;
			if (ParseAlignment(text, out unaligned) != _xxx_xx_xxxx_xxx_xxxx_x.Default)
			{
				prefixLength = prefixLength + (text.Length - unaligned.Length);
				text = unaligned;
			}
			tabs = CountLeadingTabs(text);
			prefixLength = prefixLength + tabs;
			text = text.Substring(tabs);
			bool hasDigits = false;
			bool hasDot = false;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == ' ')
				{
					if (hasDot)
					{
						string digits = text.Substring(digitStart, dotIndex - digitStart);
						// The six-digit limit keeps int.Parse inside the int range.
						if (digits.Length < 7)
						{
							number = int.Parse(digits);
							// digitStart is always 0 here, because any non-digit before the first
							// digit returns false. prefixLength therefore already equals the
							// stripped prefix length.
							prefixLength = prefixLength + digitStart;
							prefix = original.Remove(prefixLength);
							return true;
						}
						return false;
					}
					return false;
				}
				if (text[i] == '.')
				{
					if (hasDigits)
					{
						if (hasDot)
						{
							return false;
						}
						dotIndex = i;
						hasDot = true;
					}
					else
					{
						return false;
					}
				}
				else if (text[i] >= '0' && text[i] <= '9')
				{
					if (hasDot)
					{
						return false;
					}
					if (!hasDigits)
					{
						digitStart = i;
					}
					hasDigits = true;
				}
				else
				{
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Counts tab characters before the first non-tab: "" gives 0, "x\t" gives 0 and "\t\tx"
		/// gives 2.
		/// </summary>
		public static int CountLeadingTabs(string text)
		{
			int count = 0;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] != '\t')
				{
					break;
				}
				count = i + 1;
			}
			return count;
		}

		/// <summary>
		/// Code and every type other than the bullets start from zero. Ordered and other bullets
		/// take a first-line constant and a left indent of a base plus indentLevel times a
		/// per-level step, so indentLevel 2 adds two steps. flattenHanging folds a positive
		/// first-line value into the left indent. Finally quoteLevel times a per-quote step is
		/// added to all three outputs.
		/// </summary>
		public static void GetIndents(__x__xxxxx___x___xxx_xx_ type, int indentLevel, int quoteLevel, bool flattenHanging, out float firstLineIndent, out float leftIndent, out float extraIndent)
		{
			if (type == __x__xxxxx___x___xxx_xx_.Code)
			{
				firstLineIndent = (leftIndent = 0f);
				extraIndent = 0f;
			}
			else if (type == __x__xxxxx___x___xxx_xx_.BulletOrdered)
			{
				firstLineIndent = Ixlerio._x_xx_x____x_x_x_xx__xx.___x_____xx_x_xx__x_x_xx._x_xxxx___x_x__x_x__x;
				leftIndent = Ixlerio._x_xx_x____x_x_x_xx__xx.___x_____xx_x_xx__x_x_xx._xxx__xxx___x_xxxx_xxx__ + indentLevel * Ixlerio._x_xx_x____x_x_x_xx__xx.___x_____xx_x_xx__x_x_xx.____xxx_____xx____x_x__x;
				extraIndent = 0f;
			}
			else if (type == __x__xxxxx___x___xxx_xx_.BulletUnordered || type == __x__xxxxx___x___xxx_xx_.BulletTodo || type == __x__xxxxx___x___xxx_xx_.BulletDone)
			{
				firstLineIndent = Ixlerio._x_xx_x____x_x_x_xx__xx.___x_____xx_x_xx__x_x_xx._x_x__xxxx_x_x___xx_xxxx;
				leftIndent = Ixlerio._x_xx_x____x_x_x_xx__xx.___x_____xx_x_xx__x_x_xx.__x_____xx__x___xx__xxx_ + indentLevel * Ixlerio._x_xx_x____x_x_x_xx__xx.___x_____xx_x_xx__x_x_xx.____xxx_____xx____x_x__x;
				extraIndent = 0f;
			}
			else
			{
				firstLineIndent = (leftIndent = (extraIndent = 0f));
			}
			// Flattening subtracts the first-line value from the left indent and then sets the
			// first-line value to zero.
			if (flattenHanging && firstLineIndent > 0f)
			{
				leftIndent = leftIndent - firstLineIndent;
				firstLineIndent = 0f;
			}
			firstLineIndent += quoteLevel * Ixlerio._x_xx_x____x_x_x_xx__xx.___x_____xx_x_xx__x_x_xx._x_x___x___x____x_x_;
			leftIndent += quoteLevel * Ixlerio._x_xx_x____x_x_x_xx__xx.___x_____xx_x_xx__x_x_xx._x_x___x___x____x_x_;
			extraIndent += quoteLevel * Ixlerio._x_xx_x____x_x_x_xx__xx.___x_____xx_x_xx__x_x_xx._x_x___x___x____x_x_;
		}

		/// <summary>
		/// Leading tabs are skipped before the case-insensitive prefix test, so an indented line
		/// can still be code.
		/// </summary>
		public static bool IsCodeLine(string text)
		{
			int tabs = CountLeadingTabs(text);
			return text.Substring(tabs).StartsWith(Decode("", "tëEý:\u0015\u000BL\u00A0b9A"), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// The heading marker is level characters long and is followed by one more character, so
		/// level 2 gives 3. This is the same span that GetFormatRanges hides for headings.
		/// </summary>
		public static int GetHeadingPrefixLength(string text)
		{
			int level = GetHeadingLevel(text);
			if (level > 0)
			{
				return level + 1;
			}
			return 0;
		}

		/// <summary>
		/// Rewrites each marker whose format kind appears in both arrays with different opening
		/// text, and copies everything else unchanged. Positions come from the public
		/// GetFormatRanges, so an opening range sits just after its marker and a closing range sits
		/// at the start of its marker. The opening text of each format is used for both ends.
		/// </summary>
		public static string ConvertFormatMarkers(string text, string before, string after, __x__xxxxx___x___xxx_xx_ paragraphType, int quoteLevel, int prefixLength, _x__xxx_x_xxxx___xx_xx_x[] fromFormats, _x__xxx_x_xxxx___xx_xx_x[] toFormats)
		{
			List<_x_x_xx_x______xx____xxx> list = GetFormatRanges(text, paragraphType, quoteLevel, prefixLength, fromFormats, true, false, -1);
			StringBuilder stringBuilder = new StringBuilder();
			int copied = 0;
			foreach (_x_x_xx_x______xx____xxx item in list)
			{
				_x__xxx_x_xxxx___xx_xx_x fromFormat = FindFormat(item.__xxx__xx_x_x_xx_x___x_, fromFormats);
				_x__xxx_x_xxxx___xx_xx_x toFormat = FindFormat(item.__xxx__xx_x_x_xx_x___x_, toFormats);
				if (fromFormat != null && toFormat != null && fromFormat._xxxx___x___xx_x__xx_x != toFormat._xxxx___x___xx_x__xx_x)
				{
					// For an opening range at 7 with a two-character marker, the marker starts at
					// 5; a closing range at 12 has its marker starting at 12.
					int markerStart;
					if (item._xxxxxx_x__xx_x__xx_x__)
					{
						markerStart = item.__x__xx_x__x___xxx_xx__x - fromFormat._xxxx___x___xx_x__xx_x.Length;
					}
					else
					{
						markerStart = item.__x__xx_x__x___xxx_xx__x;
					}
					// A range whose marker starts before the text already copied is skipped, so
					// overlapping markers are written at most once.
					if (markerStart >= copied)
					{
						bool replace = true;
						int markerEnd = markerStart + fromFormat._xxxx___x___xx_x__xx_x.Length;
						if (markerEnd > text.Length)
						{
							markerEnd = text.Length;
							replace = false;
						}
						else if (text.Substring(markerStart, markerEnd - markerStart) != fromFormat._xxxx___x___xx_x__xx_x)
						{
							markerEnd = markerStart;
							replace = false;
						}
						string value = text.Substring(copied, markerStart - copied);
						stringBuilder.Append(value);
						if (replace)
						{
							stringBuilder.Append(toFormat._xxxx___x___xx_x__xx_x);
						}
						copied = markerEnd;
					}
				}
			}
			string str = text.Substring(copied);
			stringBuilder.Append(str);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Returns the first format of the given kind, or null when the array has none.
		/// </summary>
		private static _x__xxx_x_xxxx___xx_xx_x FindFormat(___xxx_xx_xxxxxx__x_xxx type, _x__xxx_x_xxxx___xx_xx_x[] formats)
		{
			return formats.FirstOrDefault((_x__xxx_x_xxxx___xx_xx_x format) => format._xx_x_xxx__xx___xxx_xx__ == type);
		}

		/// <summary>
		/// Splits on '\n', escapes each line that IsTableRow rejects and copies table rows
		/// verbatim. The pieces are then joined with a separator string between lines but not after
		/// the last one.
		/// </summary>
		public static string EscapeLines(string text)
		{
			StringBuilder stringBuilder = new StringBuilder();
			string[] lines = text.Split(new char[] { '\n' }, StringSplitOptions.None);
			int index = 0;
			foreach (string line in lines)
			{
				int columns;
				if (!IsTableRow(line, out columns))
				{
					stringBuilder.Append(Escape(line, null));
				}
				else
				{
					stringBuilder.Append(line);
				}
				if (index < lines.Length - 1)
				{
					stringBuilder.Append(Decode("ù", ""));
				}
				index++;
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// A null text stays null, and a null replacement is swapped for a default one. The regex,
		/// the replacement and 1 are handed to ___x_xx_xxx_xx____xxx__, which produces the result.
		/// </summary>
		public static string Escape(string text, string replacement = null)
		{
			if (text == null)
			{
				return null;
			}
			if (replacement == null)
			{
				replacement = Decode("¡", "");
			}
			return __x_xx_x__x_xx____x___.___x_xx_xxx_xx____xxx__(EscapeRegex, text, replacement, 1);
		}

		/// <summary>
		/// Works like ConvertFormatMarkers but for one kind only. When the kind is in both arrays,
		/// each of its ranges is rewritten with toFormat's opening text at the same computed marker
		/// start. The characters at that position are not compared with the marker first. If either
		/// array lacks the kind, text is returned unchanged.
		/// </summary>
		public static string ReplaceFormatMarkers(___xxx_xx_xxxxxx__x_xxx type, string text, string before, string after, __x__xxxxx___x___xxx_xx_ paragraphType, int quoteLevel, int prefixLength, _x__xxx_x_xxxx___xx_xx_x[] fromFormats, _x__xxx_x_xxxx___xx_xx_x[] toFormats)
		{
			_x__xxx_x_xxxx___xx_xx_x fromFormat = fromFormats.FirstOrDefault((_x__xxx_x_xxxx___xx_xx_x format) => format._xx_x_xxx__xx___xxx_xx__ == type);
			if (fromFormat == null)
			{
				return text;
			}
			_x__xxx_x_xxxx___xx_xx_x toFormat = toFormats.FirstOrDefault((_x__xxx_x_xxxx___xx_xx_x format) => format._xx_x_xxx__xx___xxx_xx__ == type);
			if (toFormat == null)
			{
				return text;
			}
			List<_x_x_xx_x______xx____xxx> list = (from range in GetFormatRanges(text, paragraphType, quoteLevel, prefixLength, fromFormats, true, false, -1)
				where range.__xxx__xx_x_x_xx_x___x_ == type
				select range).ToList();
			StringBuilder stringBuilder = new StringBuilder();
			int copied = 0;
			foreach (_x_x_xx_x______xx____xxx item in list)
			{
				int markerStart;
				if (item._xxxxxx_x__xx_x__xx_x__)
				{
					markerStart = item.__x__xx_x__x___xxx_xx__x - fromFormat._xxxx___x___xx_x__xx_x.Length;
				}
				else
				{
					markerStart = item.__x__xx_x__x___xxx_xx__x;
				}
				int markerEnd = markerStart + fromFormat._xxxx___x___xx_x__xx_x.Length;
				string value = text.Substring(copied, markerStart - copied);
				stringBuilder.Append(value + toFormat._xxxx___x___xx_x__xx_x);
				copied = markerEnd;
			}
			string str = text.Substring(copied);
			stringBuilder.Append(str);
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Runs the full overload with empty before and after texts. It shifts each position down
		/// by one, because the full overload puts one wrapper character in front of the text; a
		/// range at line index 5 therefore becomes text index 4. The other fields are copied as
		/// they are.
		/// </summary>
		public static List<_x_x_xx_x______xx____xxx> GetFormatRanges(string text, __x__xxxxx___x___xxx_xx_ paragraphType, int quoteLevel, int prefixLength, _x__xxx_x_xxxx___xx_xx_x[] formats, bool parseMarkup, bool ignoreWordBreaks, int caretPosition)
		{
			return GetFormatRanges(text, "", "", paragraphType, quoteLevel, prefixLength, formats, parseMarkup, ignoreWordBreaks, caretPosition).Select(delegate(_x_x_xx_x______xx____xxx range)
			{
				return new _x_x_xx_x______xx____xxx(range.__xxx__xx_x_x_xx_x___x_, range.__x__xx_x__x___xxx_xx__x - 1, range._xxxxxx_x__xx_x__xx_x__, range.__x__xxxx_x__xx__xx, range._x_____x_xx___x__xx_x_x);
			}).ToList();
		}

		/// <summary>
		/// Expects ranges sorted by position. The last entry of the type at or before position
		/// decides, and its opening flag is the answer. With an opening entry at 3 and a closing
		/// one at 8, position 5 gives true, 8 gives false because the closing entry already counts,
		/// and 2 gives false.
		/// </summary>
		internal static bool IsFormatActiveAt(___xxx_xx_xxxxxx__x_xxx type, int position, List<_x_x_xx_x______xx____xxx> ranges)
		{
			bool result = false;
			foreach (_x_x_xx_x______xx____xxx item in ranges)
			{
				if (item.__x__xx_x__x___xxx_xx__x > position)
				{
					break;
				}
				if (item.__xxx__xx_x_x_xx_x___x_ == type)
				{
					result = item._xxxxxx_x__xx_x__xx_x__;
				}
			}
			return result;
		}

		/// <summary>
		/// Collects the code spans and the expression part of each math match. Then, for each
		/// backslash outside those spans that is followed by an escapable character, it replaces
		/// that character with EscapedCharMask. The backslash stays and the length is unchanged, so
		/// indices into the result match the input.
		/// </summary>
		public static string MaskEscapedChars(string text)
		{
			MarkdownUtils.CodeSpanList codeSpans = FindCodeSpans(text);
			foreach (Match match in MathRegex.Matches(text))
			{
				int start = match.Groups[2].Index;
				int end = start + match.Groups[2].Length;
				codeSpans.Add(start, end, 2);
			}
			char[] chars = text.ToCharArray();
			// Starts at 1 because the test looks one character back; after a replacement, i++
			// moves past the masked character.
			for (int i = 1; i < chars.Length; i++)
			{
				if (chars[i - 1] == '\\' && WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(EscapableChars, chars[i]) && !codeSpans.Contains(i - 1))
				{
					chars[i] = EscapedCharMask;
					i++;
				}
			}
			return new string(chars);
		}

		/// <summary>
		/// Drops a backslash only when an escapable character follows it. The escaped character
		/// itself is kept, and a backslash at the end of the text is always kept.
		/// </summary>
		public static string RemoveEscapes(string text)
		{
			StringBuilder stringBuilder = new StringBuilder();
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				if (i >= chars.Length - 1 || chars[i] != '\\' || !WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(EscapableChars, chars[i + 1]))
				{
					stringBuilder.Append(chars[i]);
				}
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Puts a backslash before each escapable character other than space. With skipSafeChars,
		/// characters that are also listed in SafeEscapeChars are left without one.
		/// </summary>
		public static string AddEscapes(string text, bool skipSafeChars)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] != ' ' && WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(EscapableChars, text[i]) && (!skipSafeChars || !WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(SafeEscapeChars, text[i])))
				{
					stringBuilder.Append('\\');
				}
				stringBuilder.Append(text[i]);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Membership test against DelimiterChars.
		/// </summary>
		public static bool IsDelimiterChar(char c)
		{
			return WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(DelimiterChars, c);
		}

		/// <summary>
		/// Finds runs of backticks and pairs each run with the next identical run, recording the
		/// content between them with the run length as MarkerLength. A backtick preceded by a
		/// backslash is skipped, and a run with no partner is passed over. For example, in "a ``b``
		/// c" the run at 2 has length 2 and the next "``" is at 5, giving Start 4, End 5 and
		/// MarkerLength 2.
		/// </summary>
		public static MarkdownUtils.CodeSpanList FindCodeSpans(string text)
		{
			MarkdownUtils.CodeSpanList codeSpans = new MarkdownUtils.CodeSpanList();
			// Two cases yield no spans: a line equal to one special value, or a line longer than
			// three characters that starts with a three-character string and has no backtick from
			// index 3 on.
			if (text == Decode("áèï", "¸\u0090Çpn´íN$èy") || (text.Length > 3 && text.StartsWith(Decode("\u0095\u009Cd", "#0«ö<ç¿\u00AD\u0002")) && text.IndexOf('`', 3) == -1))
			{
				return codeSpans;
			}
			int position = 0;
			while (true)
			{
				int open = text.IndexOf('`', position);
				if (open == -1)
				{
					break;
				}
				// For an escaped backtick, the search resumes one character later.
				if (open > 0 && text[open - 1] == '\\')
				{
					position = open + 1;
					continue;
				}
				position = open;
				int count = 1;
				while (position + count < text.Length && text[position + count] == '`')
				{
					count++;
				}
				string fence = new string('`', count);
				position += count;
				// IndexOf finds the first place where the run occurs, so a longer closing run
				// matches on its first characters.
				int close = text.IndexOf(fence, position);
				if (close != -1)
				{
					codeSpans.Add(open + fence.Length, close, fence.Length);
					position = close + fence.Length;
				}
			}
			return codeSpans;
		}

		/// <summary>
		/// Builds one line from before, a wrapper character, text, another wrapper and after. It
		/// then runs passes in a fixed order: links, code spans, math, escapes, prefix and
		/// paragraph markers, three helper scans, the marker regex, images, attributes, keywords,
		/// URLs and finally the inline formats. Each pass adds opening and closing entries and
		/// usually overwrites what it matched, so later passes cannot match it again. Positions
		/// index into the built line.
		/// </summary>
		public static List<_x_x_xx_x______xx____xxx> GetFormatRanges(string text, string before, string after, __x__xxxxx___x___xxx_xx_ paragraphType, int quoteLevel, int prefixLength, _x__xxx_x_xxxx___xx_xx_x[] formats, bool parseMarkup, bool ignoreWordBreaks, int caretPosition)
		{
			char[] chars = text.ToCharArray();
			bool inHiddenSection = false;
			for (int i = 0; i < chars.Length; i++)
			{
				if (chars[i] == '\uF408')
				{
					inHiddenSection = !inHiddenSection;
					continue;
				}
				if (inHiddenSection && WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(EscapableChars, chars[i]) && chars[i] != ' ')
				{
					chars[i] = HiddenCharMask;
				}
			}
			text = new string(chars);
			// Both wrapper strings come from one-character inputs, so each adds exactly one
			// character. originalLine keeps the unmasked line for slicing link targets, image
			// sources and URLs later.
			string line = before + Decode("q", "wç\u009CU¯ùö»Ï.a]") + text + Decode("º", "#B\u001C\u0019P-õ") + after;
			string originalLine = line;
			// Moves the caret into line coordinates; the public overload's -1 becomes 0.
			caretPosition += (before + Decode("\u0096", "")).Length;
			List<_x_x_xx_x______xx____xxx> list = new List<_x_x_xx_x______xx____xxx>();
			// Code paragraphs get no markup parsing, whatever the caller asked for.
			if (paragraphType == __x__xxxxx___x___xxx_xx_.Code)
			{
				parseMarkup = false;
			}
			List<Tuple<int, int>> replacedLinks = new List<Tuple<int, int>>();
			if (parseMarkup && !IsRawLine(text))
			{
				// Links are handled first, while the line still holds its original characters.
				List<_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_> links = __x___xxxxx_x______x____.__xx_x___xx_x_x_x__xxxxx(line);
				if (links.Any())
				{
					StringBuilder stringBuilder = new StringBuilder();
					int copied = 0;
					foreach (_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_ item in links)
					{
						// The target is sliced from the unmasked line using group 2's start and
						// length.
						string target = originalLine.Substring(item._x___xxxxx_x_______x_x_x[2]._xxx___x___xxx___xxx__, item._x___xxxxx_x_______x_x_x[2].__xxxx_x__x_x_xxx__xx_x);
						// Targets that start with any of three prefixes keep only their first
						// space-separated word.
						if (target.StartsWith(Decode("¬¿¦©ÚÈÁ", "\\I¥y\rÏÌ\u000FÛ\u001Bï"), StringComparison.OrdinalIgnoreCase) || target.StartsWith(Decode("¦¡¨\u0093\u0099Ë×/", "Yµ)\u0096mW\n\u0096áüB"), StringComparison.OrdinalIgnoreCase) || target.StartsWith(Decode("\u0005\t\u001B\u0017G", "~>¨ûß\u0017"), StringComparison.OrdinalIgnoreCase))
						{
							string[] parts = target.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
							if (parts.Length != 0)
							{
								target = parts[0];
							}
						}
						// The opening entry sits two characters before group 1 and carries the
						// target in its last argument; the closing entry sits one character past
						// group 2.
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.___xxxx_xxx_x_xx_x_x__xx, item._x___xxxxx_x_______x_x_x[1]._xxx___x___xxx___xxx__ - 2, true, null, target));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.___xxxx_xxx_x_xx_x_x__xx, item._x___xxxxx_x_______x_x_x[2]._xxx___x___xxx___xxx__ + item._x___xxxxx_x_______x_x_x[2].__xxxx_x__x_x_xxx__xx_x + 1, false, null, null));
						stringBuilder.Append(line.Substring(copied, item._x___xx_x_x_x_xxxxxxxxx - copied));
						stringBuilder.Append(LinkPlaceholder);
						copied = item._x___xx_x_x_x_xxxxxxxxx + item.__x______xx_x_xx_x_xxxx_;
						// The record pairs the link's start with the number of characters the
						// replacement removed. Later positions refer to the shortened line, and
						// the record travels with every range.
						replacedLinks.Add(new Tuple<int, int>(item._x___xx_x_x_x_xxxxxxxxx, item.__x______xx_x_xx_x_xxxx_ - LinkPlaceholder.Length));
					}
					stringBuilder.Append(line.Substring(copied));
					line = stringBuilder.ToString();
					// From here on, originalLine is the shortened line too, so later slices use
					// the same coordinates as line.
					originalLine = line;
				}
				// Code spans are searched only after links are replaced, so backticks inside a
				// link are not seen.
				MarkdownUtils.CodeSpanList codeSpans = FindCodeSpans(line);
				if (codeSpans.Spans.Count > 0)
				{
					StringBuilder stringBuilder2 = new StringBuilder();
					int copied2 = 0;
					foreach (MarkdownUtils.CodeSpan span in codeSpans.Spans)
					{
						// For each span, one kind covers the content, and hidden entries cover the
						// opening run before Start and the closing run after End.
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.______xx___x__x_xxx__xx, span.Start, replacedLinks, true, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.______xx___x__x_xxx__xx, span.End, replacedLinks, false, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, span.Start - span.MarkerLength, replacedLinks, true, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, span.Start, replacedLinks, false, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, span.End, replacedLinks, true, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, span.End + span.MarkerLength, replacedLinks, false, null, null));
						stringBuilder2.Append(line.Substring(copied2, span.Start - copied2));
						// Escapable characters inside the span become EscapedCharMask so no later
						// pass treats them as markup; other characters are copied.
						for (int i = span.Start; i < span.End; i++)
						{
							char c = line[i];
							if (WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(EscapableChars, c))
							{
								stringBuilder2.Append(EscapedCharMask);
							}
							else
							{
								stringBuilder2.Append(line[i]);
							}
						}
						copied2 = span.End;
					}
					stringBuilder2.Append(line.Substring(copied2));
					line = stringBuilder2.ToString();
				}
				// The matches are collected once. The replacement below keeps the length, so their
				// indices stay valid while line changes inside the loop.
				foreach (Match match in MathRegex.Matches(line))
				{
					int start = match.Groups[2].Index;
					int end = start + match.Groups[2].Length;
					_xxx__x__x___xxx_xx_x math = new _xxx__x__x___xxx_xx_x
					{
						Expression = match.Groups[2].Value
					};
					// A caret inside the expression, ends included, selects a different kind and
					// also marks each tab in the expression with its own one-character range.
					// Otherwise only the plain expression kind is added.
					if (caretPosition >= start && caretPosition <= end)
					{
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._______x____x__x__x_xxx_, start, replacedLinks, true, null, math.____x__x___xx__x_x_x___x));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._______x____x__x__x_xxx_, end, replacedLinks, false, null, null));
						for (int j = 0; j < math.Expression.Length; j++)
						{
							if (math.Expression[j] == '\t')
							{
								list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x_xx__x_xx___xx___x_xx_, start + j, replacedLinks, true, null, null));
								list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x_xx__x_xx___xx___x_xx_, start + j + 1, replacedLinks, false, null, null));
							}
						}
					}
					else
					{
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._____xxx___xx_x_x_x____, start, replacedLinks, true, null, math.____x__x___xx__x_x_x___x));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._____xxx___xx_x_x_x____, end, replacedLinks, false, null, null));
					}
					// The delimiters on both sides are hidden, each taken to be
					// MathDelimiter.Length long.
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, start - MathDelimiter.Length, replacedLinks, true, null, null));
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, start, replacedLinks, false, null, null));
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, end, replacedLinks, true, null, null));
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, end + MathDelimiter.Length, replacedLinks, false, null, null));
					// The expression is overwritten with 'x' characters of the same length.
					line = line.Remove(start) + new string('x', end - start) + line.Substring(end);
				}
				// Each backslash outside code spans that escapes an escapable character is hidden
				// as a one-character range. k++ skips the escaped character so it cannot start
				// another escape. MaskEscapedChars then replaces the escaped characters.
				for (int k = 0; k < line.Length - 1; k++)
				{
					if (!codeSpans.Contains(k) && line[k] == '\\' && WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(EscapableChars, line[k + 1]))
					{
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, k, replacedLinks, true, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, k + 1, replacedLinks, false, null, null));
						k++;
					}
				}
				line = MaskEscapedChars(line);
			}
			// Index in line where the content after the quote and alignment prefix starts: one
			// past before and the wrapper, plus prefixLength. With before empty and prefixLength
			// 2, it is 3.
			int contentStart = before.Length + 1 + prefixLength;
			// The quote and alignment prefix itself is hidden as one range.
			if (prefixLength > 0)
			{
				list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, contentStart - prefixLength, replacedLinks, true, null, null));
				list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, contentStart, replacedLinks, false, null, null));
			}
			int headingLevel = (parseMarkup ? GetHeadingLevel(paragraphType) : 0);
			int textStart = prefixLength;
			// Tabs are counted in the unmasked text right after the prefix.
			int tabs = CountLeadingTabs(text.Substring(prefixLength));
			if (parseMarkup)
			{
				if (headingLevel > 0)
				{
					// For a heading, one kind covers from contentStart on, and the level marker
					// plus the one character after it are hidden as two ranges. For level 2 with
					// before empty and prefixLength 0, contentStart is 1, the hidden ranges are 1
					// to 3 and 3 to 4, and textStart becomes 3.
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x__xxx__xxx_xx_x_____x_, contentStart, replacedLinks, true, null, null));
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x__xxx__xxx_xx_x_____x_, contentStart + text.Length, replacedLinks, false, null, null));
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, contentStart, replacedLinks, true, null, null));
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, contentStart + headingLevel, replacedLinks, false, null, null));
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, contentStart + headingLevel, replacedLinks, true, null, null));
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, contentStart + headingLevel + 1, replacedLinks, false, null, null));
					textStart = textStart + headingLevel + 1;
				}
				else if (paragraphType == __x__xxxxx___x___xxx_xx_.BulletOrdered)
				{
					// The number is reparsed and formatted to learn its digit count. For example,
					// "12. x" with no tabs gives length 2, a range from contentStart to
					// contentStart + 4 covering the digits, the dot and the space, and a textStart
					// of 3.
					string number = ParseOrderedNumber(text.Substring(prefixLength + tabs)).ToString();
					int length = number.Length;
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._____xxx_x__x__xx_xxxx, contentStart + tabs, replacedLinks, true, null, null));
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._____xxx_x__x__xx_xxxx, contentStart + tabs + length + 2, replacedLinks, false, null, null));
					textStart = textStart + length + 1 + tabs;
				}
				else if (IsBullet(paragraphType))
				{
					// For the other bullet kinds, the bullet character gets a one-character range,
					// and textStart skips it plus one more character.
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x_xx_______x_xxxxx__, contentStart + tabs, replacedLinks, true, null, null));
					list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x_xx_______x_xxxxx__, contentStart + tabs + 1, replacedLinks, false, null, null));
					textStart = textStart + 2 + tabs;
				}
				else
				{
					if (paragraphType == __x__xxxxx___x___xxx_xx_.HR)
					{
						// A horizontal rule gets its two entries and returns at once, so no
						// formats, links or keywords are searched and the list is returned without
						// sorting.
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.__xxx_xx_xxx_x__xx__xx, contentStart, replacedLinks, true, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.__xxx_xx_xxx_x__xx__xx, contentStart + text.Length, replacedLinks, true, null, null));
						return list;
					}
					// A raw line is hidden as a whole and returned in the same way, without format
					// matching or sorting.
					if (IsRawLine(text))
					{
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, contentStart, replacedLinks, true, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, contentStart + text.Length, replacedLinks, false, null, null));
						return list;
					}
				}
			}
			// Leading tabs after the prefix get their own range.
			if (tabs > 0)
			{
				list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.____x_xx_xx__xxxxx_xxxx_, contentStart, replacedLinks, true, null, null));
				list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.____x_xx_xx__xxxxx_xxxx_, contentStart + tabs, replacedLinks, false, null, null));
			}
			if (WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF401') || WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF402') || WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF400') || WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(line, '\uF403'))
			{
				list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._xx_xxx__x_xxx___xx_xxx, contentStart - prefixLength, replacedLinks, true, null, null));
				list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._xx_xxx__x_xxx___xx_xxx, contentStart + text.Length, replacedLinks, false, null, null));
			}
			// Three helper scans report (position, length) pairs through callbacks, and each pair
			// becomes an opening and closing entry of its own kind.
			WelreLio.__xxxxxxx_xx_x_x_xxx_x__.__x_xxxxxxx_xxxx_xx___x_.___x_x____xx_x__x__xx__._x_xxxx_xxx__x__xxx_x_(line, new WelreLio.__xxxxxxx_xx_x_x_xxx_x__.__x_xxxxxxx_xxxx_xx___x_.TargetCharacterTypeFound((int position, int length) =>
			{
				list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x_x_xx_x________x__x_xx, position, replacedLinks, true, null, null));
				list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x_x_xx_x________x__x_xx, position + length, replacedLinks, false, null, null));
			}));
			WelreLio.__xxxxxxx_xx_x_x_xxx_x__.__x_xxxxxxx_xxxx_xx___x_.___x_x____xx_x__x__xx__._xx___xx___xxxx_x_x_x_x(line, new WelreLio.__xxxxxxx_xx_x_x_xxx_x__.__x_xxxxxxx_xxxx_xx___x_.TargetCharacterTypeFound((int position, int length) =>
			{
				list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.______x_x_xx___x__x_xx, position, replacedLinks, true, null, null));
				list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.______x_x_xx___x__x_xx, position + length, replacedLinks, false, null, null));
			}));
			_x________xxx_xxxx_xxxxx._____xx___x___xx_xxxx__x(line, new WelreLio.__xxxxxxx_xx_x_x_xxx_x__.__x_xxxxxxx_xxxx_xx___x_.TargetCharacterTypeFound((int position, int length) =>
			{
				list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.____xx___xxx_xx__xxxx_xx, position, replacedLinks, true, null, null));
				list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.____xx___xxx_xx__xxxx_xx, position + length, replacedLinks, false, null, null));
			}));
			if (parseMarkup)
			{
				// MarkerRegex matches get whole-match ranges but are not overwritten.
				MatchCollection matchCollection = MarkerRegex.Matches(line);
				List<_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_> images;
				if (matchCollection.Count > 0)
				{
					foreach (Match match in matchCollection)
					{
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.__xxx_____xxx_xxxxx_x_xx, match.Groups[0].Index, replacedLinks, true, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.__xxx_____xxx_xxxxx_x_xx, match.Groups[0].Index + match.Groups[0].Length, replacedLinks, false, null, null));
					}
				}
				// For images, the source text in group 2 is blanked with spaces so later passes
				// ignore it; the ranges are computed from group 1.
				images = __xx_xxxxx___x___x___xxx._xxxxxx_xx_xx__xxxx_(line);
				if (images.Count > 0)
				{
					char[] masked = line.ToArray();
					foreach (_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_ image in images)
					{
						for (int l = image._x___xxxxx_x_______x_x_x[2]._xxx___x___xxx___xxx__; l < image._x___xxxxx_x_______x_x_x[2]._xxx___x___xxx___xxx__ + image._x___xxxxx_x_______x_x_x[2].__xxxx_x__x_x_xxx__xx_x; l++)
						{
							masked[l] = ' ';
						}
						// The source is sliced from originalLine, which is not blanked, and cut
						// down to its first word.
						string source = originalLine.Substring(image._x___xxxxx_x_______x_x_x[2]._xxx___x___xxx___xxx__, image._x___xxxxx_x_______x_x_x[2].__xxxx_x__x_x_xxx__xx_x);
						string[] parts = source.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						if (parts.Length != 0)
						{
							source = parts[0];
						}
						// With group 1 at 10 and 3 characters long, altEnd is 14. The ranges are
						// hidden 9 to 10, the alt kind 10 to 13, hidden 13 to 14, and the next
						// kind from 14 for sourceLength characters, where sourceLength is the
						// whole match length minus the alt length minus 2.
						int altStart = image._x___xxxxx_x_______x_x_x[1]._xxx___x___xxx___xxx__;
						int altEnd = image._x___xxxxx_x_______x_x_x[1]._xxx___x___xxx___xxx__ + image._x___xxxxx_x_______x_x_x[1].__xxxx_x__x_x_xxx__xx_x + 1;
						int sourceLength = image.__x______xx_x_xx_x_xxxx_ - (image._x___xxxxx_x_______x_x_x[1].__xxxx_x__x_x_xxx__xx_x + 2);
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, altStart - 1, replacedLinks, true, source, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, altStart, replacedLinks, false, null, null));
						// The alt-kind opening entry carries the source, and PropagateLinkTargets
						// copies it onto a link entry that opens at the same position.
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._xxx_xx_x_x__x___xxxxx, altStart, replacedLinks, true, source, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._xxx_xx_x_x__x___xxxxx, altEnd - 1, replacedLinks, false, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, altEnd - 1, replacedLinks, true, source, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, altEnd, replacedLinks, false, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x_xxxx_x__x__x__xx_x__, altEnd, replacedLinks, true, source, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x_xxxx_x__x__x__xx_x__, altEnd + sourceLength, replacedLinks, false, null, null));
					}
					line = new string(masked);
				}
				// For attribute blocks, every character but the first and last is blanked with
				// spaces. The whole match is hidden, and a kind range carries group 1's value.
				matchCollection = AttributeRegex.Matches(line);
				if (matchCollection.Count > 0)
				{
					char[] masked2 = line.ToArray();
					foreach (Match match2 in matchCollection)
					{
						for (int m = match2.Groups[0].Index + 1; m < match2.Groups[0].Index + match2.Groups[0].Length - 1; m++)
						{
							masked2[m] = ' ';
						}
						string value = match2.Groups[1].Value;
						int index = match2.Groups[0].Index;
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, index, replacedLinks, true, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, index + match2.Groups[0].Length, replacedLinks, false, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.________x__xxxxxxx___, index, replacedLinks, true, null, value));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.________x__xxxxxxx___, index + match2.Groups[0].Length, replacedLinks, false, null, null));
					}
					line = new string(masked2);
				}
				// Keywords are matched case-insensitively and are not overwritten.
				matchCollection = KeywordRegex.Matches(line);
				if (matchCollection.Count > 0)
				{
					foreach (Match match3 in matchCollection)
					{
						int index = match3.Groups[0].Index;
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.___xxxxx_xx____xxxxx_x_, index, replacedLinks, true, null, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx.___xxxxx_xx____xxxxx_x_, index + match3.Groups[0].Length, replacedLinks, false, null, null));
					}
				}
			}
			// URL detection runs when markup is parsed or the static flag _xxxxxxx__x____xx_x_x is
			// set, and only on lines shorter than MaxAutoLinkLength.
			if ((parseMarkup || _xx__x_xx_xx__x_xx_x_x__._xxxxxxx__x____xx_x_x) && line.Length < MaxAutoLinkLength)
			{
				MatchCollection matchCollection = __x_xx_x__x_xx____x___._x___xx_x_xxxx_xxx_x__xx.Matches(line);
				if (matchCollection.Count > 0)
				{
					char[] masked3 = line.ToArray();
					foreach (Match match4 in matchCollection)
					{
						// The URL skips the match's first character and has its escapes removed;
						// the matched characters become 'x'.
						string url = line.Substring(match4.Index + 1, match4.Length - 1);
						url = RemoveEscapes(url);
						for (int n = match4.Index; n < match4.Index + match4.Length; n++)
						{
							masked3[n] = 'x';
						}
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._xx_x____x__x__xx__x____, match4.Index + 1, replacedLinks, true, url, null));
						list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._xx_x____x__x__xx__x____, match4.Index + match4.Length, replacedLinks, false, null, null));
					}
					line = new string(masked3);
				}
				// Two more URL regexes run only under a second static flag. Their URLs are the
				// text sliced from originalLine with a fixed string put in front.
				if (_xx__x_xx_xx__x_xx_x_x__.__x_x_x___xx____x_xxx__)
				{
					matchCollection = __x_xx_x__x_xx____x___._x___xxx__x__x_xxx_xxx_.Matches(line);
					if (matchCollection.Count > 0)
					{
						char[] masked4 = line.ToArray();
						foreach (Match match5 in matchCollection)
						{
							int index = match5.Groups[1].Index;
							int length = match5.Groups[1].Length;
							string url = Decode("nkxtkI\u0017", "P2¬Ó\u001A|\u001Er") + originalLine.Substring(index, length);
							url = RemoveEscapes(url);
							for (int n = index; n < index + length; n++)
							{
								masked4[n] = 'x';
							}
							list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._xx_x____x__x__xx__x____, index, replacedLinks, true, url, null));
							list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._xx_x____x__x__xx__x____, index + length, replacedLinks, false, null, null));
						}
						line = new string(masked4);
					}
					matchCollection = __x_xx_x__x_xx____x___.__x_xx____x__x_xxx_xx__x.Matches(line);
					if (matchCollection.Count > 0)
					{
						char[] masked5 = line.ToArray();
						foreach (Match match6 in matchCollection)
						{
							// The match is trimmed and the offset of the trimmed text inside it
							// located, so the range excludes surrounding whitespace.
							string trimmed = match6.Value.Trim();
							int offset = match6.Value.IndexOf(trimmed);
							int index = match6.Index + offset;
							int length = trimmed.Length;
							string url = Decode("\táç¨", "") + originalLine.Substring(index, length);
							url = RemoveEscapes(url);
							for (int n = index; n < index + length; n++)
							{
								masked5[n] = 'x';
							}
							list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._xx_x____x__x__xx__x____, index, replacedLinks, true, url, null));
							list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._xx_x____x__x__xx__x____, index + length, replacedLinks, false, null, null));
						}
						line = new string(masked5);
					}
				}
			}
			// Each format is searched repeatedly from searchStart until no pair remains. The next
			// format then starts again at textStart, which lies past any paragraph marker.
			if (formats != null)
			{
				int formatIndex = 0;
				int searchStart = textStart;
				while (formatIndex < formats.Length)
				{
					_x__xxx_x_xxxx___xx_xx_x format = formats[formatIndex];
					string open = format._xxxx___x___xx_x__xx_x;
					string close = format.___x___xxxx__x__x_xxx___;
					// Without markup parsing, only formats whose __x_x_x__xx_x__x_x___ flag is set
					// are tried.
					if (parseMarkup || format.__x_x_x__xx_x__x_x___)
					{
						if (FindMarkerPair(line, open, close, searchStart, format.___x___xxx__xxxx__xx__x_, format._______xx___x___x_x_xx_, ignoreWordBreaks || format.__xx_x_xx_______xx___x_x, out var openIndex, out var closeIndex, out var closed))
						{
							// The kind covers from just after the opening marker to closeIndex,
							// and the opening marker is hidden. For example, a two-character
							// marker at 5 closing at 12 gives the kind 7 to 12, hidden 5 to 7 and,
							// if closed, hidden 12 to 14.
							list.Add(new _x_x_xx_x______xx____xxx(format._xx_x_xxx__xx___xxx_xx__, openIndex + open.Length, replacedLinks, true, null, null));
							list.Add(new _x_x_xx_x______xx____xxx(format._xx_x_xxx__xx___xxx_xx__, closeIndex, replacedLinks, false, null, null));
							list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, openIndex, replacedLinks, true, null, null));
							list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, openIndex + open.Length, replacedLinks, false, null, null));
							// ColorFormat additionally marks its opening marker, and its closing
							// marker if closed, with their own kinds.
							if (format._xx_x_xxx__xx___xxx_xx__ == ___xxx_xx_xxxxxx__x_xxx.__xx__x__xx_x_xx_xx_____)
							{
								list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._xxxxxx____x_xx_xxx_xxxx, openIndex, replacedLinks, true, null, null));
								list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._xxxxxx____x_xx_xxx_xxxx, openIndex + open.Length, replacedLinks, false, null, null));
							}
							if (closed)
							{
								list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, closeIndex, replacedLinks, true, null, null));
								list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__, closeIndex + close.Length, replacedLinks, false, null, null));
								if (format._xx_x_xxx__xx___xxx_xx__ == ___xxx_xx_xxxxxx__x_xxx.__xx__x__xx_x_xx_xx_____)
								{
									list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x_x___x__xx_xx_xx_x_x_, closeIndex, replacedLinks, true, null, null));
									list.Add(new _x_x_xx_x______xx____xxx(___xxx_xx_xxxxxx__x_xxx._x_x___x__xx_xx_xx_x_x_, closeIndex + close.Length, replacedLinks, false, null, null));
								}
							}
							else
							{
								// An unclosed format has no closing marker to overwrite, so close
								// becomes empty.
								close = "";
							}
							// When the markers are equal, the search resumes one character past
							// closeIndex. With different markers, or an unclosed format, it
							// resumes just after the opening marker so inner pairs can still be
							// found.
							if (open == close)
							{
								searchStart = closeIndex + 1;
							}
							else
							{
								searchStart = openIndex + open.Length;
							}
							// Both markers are overwritten with MaskString once per character, so
							// the next search from searchStart cannot find them again.
							StringBuilder stringBuilder3 = new StringBuilder();
							stringBuilder3.Append(line.Substring(0, openIndex));
							for (int i = 0; i < open.Length; i++)
							{
								stringBuilder3.Append(MaskString);
							}
							int innerLength = closeIndex - (openIndex + open.Length);
							stringBuilder3.Append(line.Substring(openIndex + open.Length, innerLength));
							for (int i = 0; i < close.Length; i++)
							{
								stringBuilder3.Append(MaskString);
							}
							stringBuilder3.Append(line.Substring(closeIndex + close.Length));
							line = stringBuilder3.ToString();
						}
						else
						{
							formatIndex++;
							searchStart = textStart;
						}
					}
					else
					{
						formatIndex++;
						searchStart = textStart;
					}
				}
			}
			// The list is sorted with the range type's own ordering, and then image and URL
			// sources are copied onto matching link entries.
			list.Sort();
			PropagateLinkTargets(list);
			return list;
		}

		/// <summary>
		/// When an opening link entry immediately follows an opening image-alt or URL entry at the
		/// same position in the sorted list, the link entry is rebuilt. It takes the previous
		/// entry's fourth constructor value, the source or URL, and keeps its own kind, position,
		/// flag and last value.
		/// </summary>
		private static void PropagateLinkTargets(List<_x_x_xx_x______xx____xxx> ranges)
		{
			for (int i = 1; i < ranges.Count; i++)
			{
				_x_x_xx_x______xx____xxx previous = ranges[i - 1];
				_x_x_xx_x______xx____xxx current = ranges[i];
				if (previous.__x__xx_x__x___xxx_xx__x == current.__x__xx_x__x___xxx_xx__x && previous._xxxxxx_x__xx_x__xx_x__ && current._xxxxxx_x__xx_x__xx_x__ && current.__xxx__xx_x_x_xx_x___x_ == ___xxx_xx_xxxxxx__x_xxx.___xxxx_xxx_x_xx_x_x__xx && (previous.__xxx__xx_x_x_xx_x___x_ == ___xxx_xx_xxxxxx__x_xxx._xxx_xx_x_x__x___xxxxx || previous.__xxx__xx_x_x_xx_x___x_ == ___xxx_xx_xxxxxx__x_xxx._xx_x____x__x__xx__x____))
				{
					ranges[i] = new _x_x_xx_x______xx____xxx(ranges[i].__xxx__xx_x_x_xx_x___x_, ranges[i].__x__xx_x__x___xxx_xx__x, ranges[i]._xxxxxx_x__xx_x__xx_x__, previous.__x__xxxx_x__xx__xx, ranges[i]._x_____x_xx___x__xx_x_x);
				}
			}
		}

		/// <summary>
		/// Reports marker positions only for spans of the given kind whose content is empty or
		/// entirely hidden. hiddenOnly turns true once the position advances while the kind is open
		/// and no hidden range is open. A span that closes with hiddenOnly still false yields (open
		/// minus marker length, length) and (close, length). For example, opening and closing
		/// entries at 5 with a two-character marker give (3, 2) and (5, 2).
		/// </summary>
		internal static List<Tuple<int, int>> GetMarkerPositions(___xxx_xx_xxxxxx__x_xxx type, string text, __x__xxxxx___x___xxx_xx_ paragraphType, int quoteLevel, int prefixLength, _x__xxx_x_xxxx___xx_xx_x[] formats)
		{
			List<Tuple<int, int>> list = new List<Tuple<int, int>>();
			_x__xxx_x_xxxx___xx_xx_x format = formats.FirstOrDefault((_x__xxx_x_xxxx___xx_xx_x candidate) => candidate._xx_x_xxx__xx___xxx_xx__ == type);
			if (format == null)
			{
				return list;
			}
			int length = format._xxxx___x___xx_x__xx_x.Length;
			List<_x_x_xx_x______xx____xxx> ranges = GetFormatRanges(text, paragraphType, quoteLevel, prefixLength, formats, true, false, -1);
			int hiddenDepth = 0;
			int formatDepth = 0;
			bool hiddenOnly = false;
			int position = 0;
			int openPosition = 0;
			int closePosition = 0;
			foreach (_x_x_xx_x______xx____xxx item in ranges)
			{
				// The position change is checked before the current entry is applied, so what
				// counts is the state between the previous position and this one.
				if (item.__x__xx_x__x___xxx_xx__x > position)
				{
					position = item.__x__xx_x__x___xxx_xx__x;
					hiddenOnly |= hiddenDepth == 0 && formatDepth > 0;
				}
				if (item.__xxx__xx_x_x_xx_x___x_ == ___xxx_xx_xxxxxx__x_xxx._x___xx_x____x____x_xx__)
				{
					hiddenDepth += (item._xxxxxx_x__xx_x__xx_x__ ? 1 : (-1));
					continue;
				}
				if (item.__xxx__xx_x_x_xx_x___x_ != type)
				{
					continue;
				}
				// Nested openings only move openPosition to the innermost opening.
				formatDepth += (item._xxxxxx_x__xx_x__xx_x__ ? 1 : (-1));
				if (formatDepth > 0)
				{
					openPosition = position;
					hiddenOnly = false;
					continue;
				}
				closePosition = position;
				if (!hiddenOnly)
				{
					list.Add(new Tuple<int, int>(openPosition - length, length));
					list.Add(new Tuple<int, int>(closePosition, length));
				}
			}
			return list;
		}

		/// <summary>
		/// Default gives the empty string. Each of the three named alignments gives a shared
		/// leading string plus its own value, and any other value throws.
		/// </summary>
		internal static string GetAlignmentStyle(_xxx_xx_xxxx_xxx_xxxx_x alignment)
		{
			if (alignment == _xxx_xx_xxxx_xxx_xxxx_x.Default)
			{
				return "";
			}
			string str = Decode("mE_Z\u0018]/#66e", "Qª»a\u0093\u0084é¼XÄ\"");
			switch (alignment)
			{
				case _xxx_xx_xxxx_xxx_xxxx_x.Left:
					return str + Decode("\u0010æìå", "\u0083Wó\u00ADîö/\u009C?Ña\u008EP");
				case _xxx_xx_xxxx_xxx_xxxx_x.Center:
					return str + Decode("\u0092\u009Dnskg", "ÐÃ\u000CQÉ\u0087ÞCUÎ");
				case _xxx_xx_xxxx_xxx_xxxx_x.Right:
					return str + Decode("CQX.9", "");
				default:
					throw new Exception(Decode("øÖÉ§¡½¿Â\u0083\u0085\u0084\u008Aok}xC]YXP", "jd3¯3EÐ\u000F~#"));
			}
		}

		/// <summary>
		/// Same shape as GetAlignmentStyle, except that each alignment returns its own complete
		/// string.
		/// </summary>
		internal static string GetAlignmentAttribute(_xxx_xx_xxxx_xxx_xxxx_x alignment)
		{
			if (alignment == _xxx_xx_xxxx_xxx_xxxx_x.Default)
			{
				return "";
			}
			switch (alignment)
			{
				case _xxx_xx_xxxx_xxx_xxxx_x.Left:
					return Decode("", "\rjÍ\u001AËËÃ");
				case _xxx_xx_xxxx_xxx_xxxx_x.Center:
					return Decode("ñÂØÖÑÑü¬¡¯\u008D", "7##\u001FK^F0");
				case _xxx_xx_xxxx_xxx_xxxx_x.Right:
					return Decode("", "\u001B\u0002éàWL\\Q\u008E");
				default:
					throw new Exception(Decode("", ""));
			}
		}

		/// <summary>
		/// Exact, case-sensitive equality with one of the three prefixes. Unlike ParseAlignment, it
		/// does not accept text that merely starts with a prefix.
		/// </summary>
		internal static bool IsAlignmentPrefix(string text)
		{
			if (!(text == AlignLeftPrefix) && !(text == AlignCenterPrefix))
			{
				return text == AlignRightPrefix;
			}
			return true;
		}

		/// <summary>
		/// Checks left, then center, then right, case-insensitively at the start of text. rest is
		/// the text after the matched prefix, or text itself when Default is returned.
		/// </summary>
		public static _xxx_xx_xxxx_xxx_xxxx_x ParseAlignment(string text, out string rest)
		{
			if (text.StartsWith(AlignLeftPrefix, StringComparison.OrdinalIgnoreCase))
			{
				rest = text.Substring(AlignLeftPrefix.Length);
				return _xxx_xx_xxxx_xxx_xxxx_x.Left;
			}
			if (text.StartsWith(AlignCenterPrefix, StringComparison.OrdinalIgnoreCase))
			{
				rest = text.Substring(AlignCenterPrefix.Length);
				return _xxx_xx_xxxx_xxx_xxxx_x.Center;
			}
			if (text.StartsWith(AlignRightPrefix, StringComparison.OrdinalIgnoreCase))
			{
				rest = text.Substring(AlignRightPrefix.Length);
				return _xxx_xx_xxxx_xxx_xxxx_x.Right;
			}
			rest = text;
			return _xxx_xx_xxxx_xxx_xxxx_x.Default;
		}

		internal static string GetLinePrefix(string line)
		{
			CountQuoteLevels(line, out var rest);
			string quotePrefix = line.Substring(0, line.Length - rest.Length);
			if (IsCodeLine(rest))
			{
				return quotePrefix + Decode("`gnu", "ÃºJwÌ");
			}
			_xxx_xx_xxxx_xxx_xxxx_x alignment = ParseAlignment(rest, out var content);
			string alignmentPrefix = "";
			switch (alignment)
			{
				case _xxx_xx_xxxx_xxx_xxxx_x.Left:
					alignmentPrefix = AlignLeftPrefix;
					break;
				case _xxx_xx_xxxx_xxx_xxxx_x.Right:
					alignmentPrefix = AlignRightPrefix;
					break;
				case _xxx_xx_xxxx_xxx_xxxx_x.Center:
					alignmentPrefix = AlignCenterPrefix;
					break;
				case _xxx_xx_xxxx_xxx_xxxx_x.Default:
					break;
			}
			___xx_x__xxxx_x_x_x_x_x bulletKind = GetBulletKind(content, out var indent);
			string bulletPrefix = "";
			if (bulletKind != ___xx_x__xxxx_x_x_x_x_x._____xxx____xx_xxx_x___xxx_x)
			{
				StringBuilder stringBuilder = new StringBuilder();
				for (int i = 0; i < indent; i++)
				{
					stringBuilder.Append(Decode("ü", "d8=\u001C\u0019ãm´È"));
				}
				switch (bulletKind)
				{
					case ___xx_x__xxxx_x_x_x_x_x.__x_x_xx_x_x_xxxx___x_x:
						stringBuilder.Append(Decode("3\0", ""));
						break;
					case ___xx_x__xxxx_x_x_x_x_x._x_x__x____x______x_xxx:
					case ___xx_x__xxxx_x_x_x_x_x.__x_x__x_xx________xx_:
						stringBuilder.Append(Decode("éë", ";BÙmÒÏ"));
						break;
					case ___xx_x__xxxx_x_x_x_x_x.__x_x_x_x_xxxx_____xxx_:
					{
						// content still has its leading tabs, and ParseOrderedNumber's
						// int.TryParse skips them as whitespace.
						int number = ParseOrderedNumber(content);
						stringBuilder.Append($"{number}" + Decode("\u0084\u0091", ""));
						break;
					}
				}
				bulletPrefix = stringBuilder.ToString();
			}
			return quotePrefix + alignmentPrefix + bulletPrefix;
		}

		/// <summary>
		/// Table rows have no prefix. Otherwise the result is the rebuilt prefix length plus, when
		/// a heading follows it, the heading level and one more character; a prefix of 2 followed
		/// by a level 3 heading gives 6.
		/// </summary>
		internal static int GetLinePrefixLength(string line)
		{
			if (IsTableRow(line, out var columns))
			{
				return 0;
			}
			string prefix = GetLinePrefix(line);
			int headingLevel = GetHeadingLevel(line.Substring(prefix.Length));
			if (headingLevel > 0)
			{
				return prefix.Length + headingLevel + 1;
			}
			return prefix.Length;
		}

		/// <summary>
		/// Skips the quote and alignment prefix, then any tabs, then the line prefix of what
		/// remains. It returns the total offset and puts the rest in content.
		/// </summary>
		internal static int GetContentStart(string text, out string content)
		{
			GetParagraphType(text, false, out var alignment, out var quoteLevel, out var prefixLength, out var indent, null);
			int tabs = 0;
			while (prefixLength + tabs < text.Length && text[prefixLength + tabs] == '\t')
			{
				tabs++;
			}
			text = text.Substring(prefixLength + tabs);
			int linePrefixLength = GetLinePrefixLength(text);
			content = text.Substring(linePrefixLength);
			return prefixLength + tabs + linePrefixLength;
		}

		/// <summary>
		/// Finds the first usable opening marker from start and then its closing marker, both by
		/// ordinal case-insensitive search. It returns true when closeIndex was set. closed tells
		/// whether a real closing marker was found or the span was cut at a word end. In
		/// untilWordEnd mode the closing marker must be one character long, or the method throws.
		/// </summary>
		public static bool FindMarkerPair(string text, string open, string close, int start, bool skipStandalone, bool untilWordEnd, bool ignoreWordBreaks, out int openIndex, out int closeIndex, out bool closed)
		{
			openIndex = (closeIndex = -1);
			closed = false;
			bool differentMarkers = close != open;
			// Only when skipStandalone is off and untilWordEnd is on must the opening marker
			// follow a character that fails the _____x__x___xx__xx_xx___ test; an opening marker
			// at index 0 is then rejected.
			bool checkPreceding = !skipStandalone & untilWordEnd;
			while (openIndex == -1)
			{
				openIndex = text.IndexOf(open, start, StringComparison.OrdinalIgnoreCase);
				if (openIndex == -1)
				{
					break;
				}
				bool skip = false;
				// A standalone marker, one flanked on both sides as IsStandalone defines, is
				// passed over.
				if (skipStandalone && IsStandalone(text, open, openIndex))
				{
					skip = true;
				}
				// With equal markers and word breaks honoured, an opening marker followed by a
				// character that passes _____x__x___xx__xx_xx___ is passed over.
				if (!differentMarkers && !ignoreWordBreaks && openIndex + open.Length < text.Length && WelreLio.__xxxxxxx_xx_x_x_xxx_x__.____xx_x_xxx_xxxxxxxx_x_._____x__x___xx__xx_xx___(text[openIndex + open.Length]))
				{
					skip = true;
				}
				if (checkPreceding && (openIndex == 0 || WelreLio.__xxxxxxx_xx_x_x_xxx_x__.____xx_x_xxx_xxxxxxxx_x_._____x__x___xx__xx_xx___(text[openIndex - 1])))
				{
					skip = true;
				}
				// A rejected candidate restarts the search just past it.
				if (skip)
				{
					start = openIndex + open.Length;
					openIndex = -1;
				}
			}
			// The opening must leave room for the closing marker before the end of the text.
			if (openIndex != -1 && openIndex < text.Length - close.Length)
			{
				// The closing search starts close.Length characters past the opening index.
				start = openIndex + close.Length;
				if (untilWordEnd)
				{
					if (close.Length != 1)
					{
						throw new Exception(Decode("·c{{rl\u0005@VT&<'v0\u0011\u0018\u0006Yââ®¤¼ÔÂÔÖ\u009F££°²\u008C\u008E¹\u0084±vy}tLH\\", "byà>Eºh\u008D\u0086à"));
					}
					// Word-end mode scans one character at a time. The closing character ends the
					// scan with closed true. A character passing _x___xx_xxx__xx_x__x_ is
					// remembered. A character passing _____x__x___xx__xx_xx___ stops the span at
					// the remembered character if there is one, otherwise at itself, with closed
					// false.
					int lastCandidate = -1;
					for (; start < text.Length; start++)
					{
						char c = text[start];
						if (c == close[0])
						{
							closeIndex = start;
							closed = true;
							break;
						}
						if (WelreLio.__xxxxxxx_xx_x_x_xxx_x__.____xx_x_xxx_xxxxxxxx_x_._x___xx_xxx__xx_x__x_(c))
						{
							lastCandidate = start;
						}
						else if (WelreLio.__xxxxxxx_xx_x_x_xxx_x__.____xx_x_xxx_xxxxxxxx_x_._____x__x___xx__xx_xx___(c))
						{
							closed = false;
							if (lastCandidate != -1)
							{
								closeIndex = lastCandidate;
								lastCandidate = -1;
							}
							else
							{
								closeIndex = start;
							}
							break;
						}
					}
					// Running off the end cuts the span at the last remembered character, or at
					// the end of the text.
					if (closeIndex == -1)
					{
						closed = false;
						if (lastCandidate != -1)
						{
							closeIndex = lastCandidate;
						}
						else
						{
							closeIndex = text.Length;
						}
					}
				}
				else
				{
					// closed is set before searching, but it only matters when a closing index is
					// found.
					closed = true;
					while (closeIndex == -1)
					{
						closeIndex = text.IndexOf(close, start, StringComparison.OrdinalIgnoreCase);
						if (closeIndex == -1)
						{
							break;
						}
						bool skip = false;
						if (skipStandalone && IsStandalone(text, close, closeIndex))
						{
							skip = true;
						}
						// With equal markers, a closing marker preceded by a character passing
						// _____x__x___xx__xx_xx___ is skipped unless word breaks are ignored.
						if (!differentMarkers)
						{
							if (!ignoreWordBreaks && closeIndex > 0 && WelreLio.__xxxxxxx_xx_x_x_xxx_x__.____xx_x_xxx_xxxxxxxx_x_._____x__x___xx__xx_xx___(text[closeIndex - 1]))
							{
								skip = true;
							}
						}
						else
						{
							// With different markers, a candidate is skipped while the text
							// between the current search start and it holds more openings than
							// closings. For example, with "[" and "]" in "[a[b]c]", the "]" at 4
							// follows "a[b", which has one opening and no closing, so it is
							// skipped; the "]" at 6 follows "c" and is accepted.
							string between = text.Substring(start, closeIndex - start);
							int opens = CountOccurrences(open, between);
							int closes = CountOccurrences(close, between);
							if (opens > closes)
							{
								skip = true;
							}
						}
						if (skip)
						{
							start = closeIndex + close.Length;
							closeIndex = -1;
						}
					}
				}
			}
			return closeIndex != -1;
		}

		/// <summary>
		/// True only when the characters on both sides of the marker pass __xxxxx_x_x_xx___xxxx or
		/// equal a single-character marker. A marker at either end of the text is never standalone.
		/// </summary>
		private static bool IsStandalone(string text, string marker, int index)
		{
			bool before = false;
			bool after = false;
			if (index > 0 && (WelreLio.__xxxxxxx_xx_x_x_xxx_x__.____xx_x_xxx_xxxxxxxx_x_.__xxxxx_x_x_xx___xxxx(text[index - 1]) || (text[index - 1] == marker[0] && marker.Length == 1)))
			{
				before = true;
			}
			if (index < text.Length - marker.Length && (WelreLio.__xxxxxxx_xx_x_x_xxx_x__.____xx_x_xxx_xxxxxxxx_x_.__xxxxx_x_x_xx___xxxx(text[index + marker.Length]) || (text[index + marker.Length] == marker[0] && marker.Length == 1)))
			{
				after = true;
			}
			return before & after;
		}

		/// <summary>
		/// Counts overlapping ordinal matches, so "aa" in "aaa" gives 2.
		/// </summary>
		private static int CountOccurrences(string value, string text)
		{
			int count = 0;
			for (int i = 0; i <= text.Length - value.Length; i++)
			{
				if (text.Substring(i, value.Length) == value)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Builds a fresh style and fills it through ApplyStyle, so null or unrecognised text
		/// yields a style with nothing set.
		/// </summary>
		public static __xxx___xx_x_x_xx_xxxx_x ParseStyle(string text)
		{
			__xxx___xx_x_x_xx_xxxx_x style = new __xxx___xx_x_x_xx_xxxx_x();
			ApplyStyle(style, text);
			return style;
		}

		/// <summary>
		/// Two prefixes are recognised. After the two-character one, the rest goes to
		/// SKColor.TryParse. After the one-character one, 6 hex digits go to SKColor.TryParse, and
		/// 8 are read as red, green, blue and alpha pairs, so "FF000080" gives red 255, green 0,
		/// blue 0 and alpha 128. Other forms, and invalid 8-digit input, return SKColor.Empty.
		/// </summary>
		private static SKColor ParseColor(string text)
		{
			SKColor result = SKColor.Empty;
			if (text.StartsWith(Decode("!*", "\u0092 Þp³")))
			{
				SKColor.TryParse(text.Substring(2), out result);
			}
			else if (text.StartsWith(Decode("¼", "\u00ADGÏÚUø&\u001F\u0086ân")))
			{
				if (text.Length == 7)
				{
					SKColor.TryParse(text.Substring(1), out result);
				}
				else if (text.Length == 9)
				{
					try
					{
						byte red = byte.Parse(text.Substring(1, 2), NumberStyles.HexNumber);
						byte green = byte.Parse(text.Substring(3, 2), NumberStyles.HexNumber);
						byte blue = byte.Parse(text.Substring(5, 2), NumberStyles.HexNumber);
						byte alpha = byte.Parse(text.Substring(7, 2), NumberStyles.HexNumber);
						result = new SKColor(red, green, blue, alpha);
					}
					catch
					{
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Finds a seven-character opening string and the first closing string after it, splits the
		/// text between them on ';', and splits each declaration on ':'. A declaration that does
		/// not give exactly two parts, such as a value containing ':', is skipped. Names are
		/// trimmed and lower-cased; four names set style fields, and any other name is ignored.
		/// Null text, or a missing opening or closing string, leaves style unchanged.
		/// </summary>
		public static void ApplyStyle(__xxx___xx_x_x_xx_xxxx_x style, string text)
		{
			if (text == null)
			{
				return;
			}
			int start = text.IndexOf(Decode("kk_AQ\u0006`", "\"ÂñA°¬¾§)"), StringComparison.OrdinalIgnoreCase);
			if (start == -1)
			{
				return;
			}
			int end = text.IndexOf(Decode("\u0092", "\u000C»\u0008àEø^°"), start + 7, StringComparison.OrdinalIgnoreCase);
			if (end == -1)
			{
				return;
			}
			string[] declarations = text.Substring(start + 7, end - (start + 7)).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string declaration in declarations)
			{
				string[] parts = declaration.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length != 2)
				{
					continue;
				}
				string name = parts[0].Trim().ToLower();
				string value = parts[1].Trim();
				switch (name)
				{
					case "background-color":
						style.___xxx__x_x_x_______xxx = ParseColor(value);
						break;
					case "color":
						style.___xx___xx__xx_x__x_ = ParseColor(value);
						break;
					case "font-family":
						style.__xxx__xx____xxx_x_____ = value;
						break;
					case "font-size":
						style.__xx___xx_x_x_x_x__x_ = value;
						break;
				}
			}
		}

		/// <summary>
		/// True only when exactly one link is found and it spans the whole text; target is group
		/// 2's value.
		/// </summary>
		public static bool IsSingleLink(string text, out string target)
		{
			List<_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_> list = __x___xxxxx_x______x____.__xx_x___xx_x_x_x__xxxxx(text);
			if (list.Count == 1 && list[0]._x___xx_x_x_x_xxxxxxxxx == 0 && list[0].__x______xx_x_xx_x_xxxx_ == text.Length)
			{
				target = list[0]._x___xxxxx_x_______x_x_x[2]._xxx___x_x___x_x_xxxxx_x;
				return true;
			}
			target = null;
			return false;
		}

		/// <summary>
		/// True when the link search finds at least one link anywhere in the text.
		/// </summary>
		public static bool ContainsLink(string text)
		{
			if (__x___xxxxx_x______x____.__xx_x___xx_x_x_x__xxxxx(text).Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same test as IsSingleLink for images; altText comes from group 1 and source from group
		/// 2.
		/// </summary>
		public static bool IsSingleImage(string text, out string altText, out string source)
		{
			List<_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_> list = __xx_xxxxx___x___x___xxx._xxxxxx_xx_xx__xxxx_(text);
			if (list.Count == 1 && list[0]._x___xx_x_x_x_xxxxxxxxx == 0 && list[0].__x______xx_x_xx_x_xxxx_ == text.Length)
			{
				altText = list[0]._x___xxxxx_x_______x_x_x[1]._xxx___x_x___x_x_xxxxx_x;
				source = list[0]._x___xxxxx_x_______x_x_x[2]._xxx___x_x___x_x_xxxxx_x;
				return true;
			}
			altText = null;
			source = null;
			return false;
		}

		internal static void FindImages(string text, MarkdownUtils.LinkFound onFound)
		{
			foreach (_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_ item in __xx_xxxxx___x___x___xxx._xxxxxx_xx_xx__xxxx_(text))
			{
				onFound(item);
			}
		}

		/// <summary>
		/// Reports tokens through onFound in pass order, not by position: links, attributes,
		/// markers, keywords, escapes, URLs unless skipUrls is set, then image sources. Escaped
		/// characters are masked first so they cannot form tokens, and the length is unchanged, so
		/// the reported positions fit the caller's text.
		/// </summary>
		internal static void FindTextTokens(string text, bool skipUrls, MarkdownUtils.TextFound onFound)
		{
			text = MaskEscapedChars(text);
			FindLinks(text, onFound, -1);
			FindRegexMatches(text, onFound, AttributeRegex, -1);
			FindRegexMatches(text, onFound, MarkerRegex, -1);
			FindRegexMatches(text, onFound, KeywordRegex, -1);
			FindRegexMatches(text, onFound, EscapeRegex, -1);
			if (!skipUrls)
			{
				// For URLs only group 8's index and length are reported, while the value is the
				// whole match.
				FindRegexMatches(text, onFound, UrlRegex, 8);
			}
			foreach (_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_ item in __xx_xxxxx___x___x___xxx._xxxxxx_xx_xx__xxxx_(text))
			{
				// The image source span starts one character past the end of group 1 and runs for
				// the match length minus group 1's length and 2.
				int start = item._x___xxxxx_x_______x_x_x[1]._xxx___x___xxx___xxx__ + item._x___xxxxx_x_______x_x_x[1].__xxxx_x__x_x_xxx__xx_x + 1;
				onFound(start, item.__x______xx_x_xx_x_xxxx_ - (item._x___xxxxx_x_______x_x_x[1].__xxxx_x__x_x_xxx__xx_x + 2), item.____x_____x__xxxxx___x_x);
			}
		}

		/// <summary>
		/// With a group, the index and length come from that group, but the reported value is
		/// always the whole match.
		/// </summary>
		private static void FindRegexMatches(string text, MarkdownUtils.TextFound onFound, Regex regex, int group = -1)
		{
			foreach (Match match in regex.Matches(text))
			{
				if (group != -1)
				{
					onFound(match.Groups[group].Index, match.Groups[group].Length, match.Value);
				}
				else
				{
					onFound(match.Index, match.Length, match.Value);
				}
			}
		}

		/// <summary>
		/// With a group, that group's index and length are reported; otherwise those of the whole
		/// link. The third value is the same in both cases.
		/// </summary>
		private static void FindLinks(string text, MarkdownUtils.TextFound onFound, int group = -1)
		{
			foreach (_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_ item in __x___xxxxx_x______x____.__xx_x___xx_x_x_x__xxxxx(text))
			{
				if (group != -1)
				{
					onFound(item._x___xxxxx_x_______x_x_x[group]._xxx___x___xxx___xxx__, item._x___xxxxx_x_______x_x_x[group].__xxxx_x__x_x_xxx__xx_x, item.____x_____x__xxxxx___x_x);
				}
				else
				{
					onFound(item._x___xx_x_x_x_xxxxxxxxx, item.__x______xx_x_xx_x_xxxx_, item.____x_____x__xxxxx___x_x);
				}
			}
		}

		internal static bool HasLinks(string text)
		{
			return __x___xxxxx_x______x____.__xx_x___xx_x_x_x__xxxxx(text).Count > 0;
		}

		public static string[] SplitTableCells(string text, bool keepRaw = false)
		{
			string[] cells = __x_xx_x__x_xx____x___.__xx_xx_xxx____xxx__x(TableSeparatorRegex, text, 1, MaxTableColumns);
			char? trailing = null;
			if (_x__xx_______x_x______xx.______x_xx_xx____xxx___(text, out trailing) && !keepRaw)
			{
				for (int i = 0; i < cells.Length; i++)
				{
					if (!WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.Contains(cells[i], '\uF400'))
					{
						cells[i] += trailing.Value.ToString();
					}
				}
			}
			return cells;
		}

		/// <summary>
		/// offsets[i] is the sum of the earlier cell lengths plus one per separator, so cells of
		/// lengths 3 and 5 give 0 and 4. The extra last slot stays 0. The lengths include any
		/// trailing character that SplitTableCells appended.
		/// </summary>
		public static int[] GetTableCellOffsets(string text, bool keepRaw = false)
		{
			string[] cells = SplitTableCells(text, keepRaw);
			int[] offsets = new int[cells.Length + 1];
			int offset = 0;
			for (int i = 0; i < cells.Length; i++)
			{
				offsets[i] = offset;
				offset += cells[i].Length + 1;
			}
			return offsets;
		}

		/// <summary>
		/// A negative or out-of-range index returns false instead of throwing, and the comparison
		/// is ordinal.
		/// </summary>
		public static bool ContainsAt(this string text, string value, int index)
		{
			if (index < 0 || index + value.Length > text.Length)
			{
				return false;
			}
			return value == text.Substring(index, value.Length);
		}

		/// <summary>
		/// Masks the first color-format span, markers included, with MaskString's first character
		/// so attribute text inside it is not matched. It then returns the first AttributeRegex
		/// match with its index and length, or null with -1 and 0.
		/// </summary>
		internal static string FindAttributeText(string text, out int index, out int length)
		{
			_x__xxx_x_xxxx___xx_xx_x format = ColorFormat;
			if (FindMarkerPair(text, format._xxxx___x___xx_x__xx_x, format.___x___xxxx__x__x_xxx___, 0, format.___x___xxx__xxxx__xx__x_, format._______xx___x___x_x_xx_, format.__xx_x_xx_______xx___x_x, out var openIndex, out var closeIndex, out var _))
			{
				// Extending closeIndex by the closing marker's length makes the mask cover both
				// markers.
				closeIndex += format.___x___xxxx__x__x_xxx___.Length;
				string head = text.Substring(0, openIndex);
				string masked = new string(MaskString[0], closeIndex - openIndex);
				string tail = text.Substring(closeIndex);
				text = head + masked + tail;
			}
			Match match = AttributeRegex.Match(text);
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

		public static _x_xxx_xx_____x____xxx_ FindAttributes(string text, out int index, out int length)
		{
			string attributeText = FindAttributeText(text, out index, out length);
			if (attributeText == null)
			{
				return null;
			}
			return _x_xxx_xx_____x____xxx_._xxxx_x_xx_xxxxx_x_x_xx_(attributeText);
		}

		/// <summary>
		/// Searches inside the trailing match and adds the match start, so index refers to text;
		/// length stays that of the inner match.
		/// </summary>
		public static _x_xxx_xx_____x____xxx_ FindTrailingAttributes(string text, out int index, out int length)
		{
			index = -1;
			length = -1;
			Match match = TrailingAttributeRegex.Match(text);
			if (!match.Success)
			{
				return null;
			}
			_x_xxx_xx_____x____xxx_ result = FindAttributes(match.Value, out index, out length);
			index = index + match.Index;
			return result;
		}

		/// <summary>
		/// Passes, for each link, group 2's start and value.
		/// </summary>
		public static void ForEachLinkTarget(string text, Action<int, string> onFound)
		{
			foreach (_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_ link in __x___xxxxx_x______x____.__xx_x___xx_x_x_x__xxxxx(text))
			{
				onFound(link._x___xxxxx_x_______x_x_x[2]._xxx___x___xxx___xxx__, link._x___xxxxx_x_______x_x_x[2]._xxx___x_x___x_x_xxxxx_x);
			}
		}

		/// <summary>
		/// Passes each link's start together with its third reported value.
		/// </summary>
		internal static void ForEachLink(string text, Action<int, string> onFound)
		{
			foreach (_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_ link in __x___xxxxx_x______x____.__xx_x___xx_x_x_x__xxxxx(text))
			{
				onFound(link._x___xx_x_x_x_xxxxxxxxx, link.____x_____x__xxxxx___x_x);
			}
		}

		/// <summary>
		/// Rebuilds each link, checking the target's part before '#'. When that part fails
		/// _x___xx__xxx_x_xx___xx, does not exist as given (relative to the current directory) but
		/// does exist under basePath plus a separator, the new link points to basePath, the
		/// separator and the full target, fragment included. Otherwise the link is rebuilt around
		/// the unchanged target.
		/// </summary>
		public static string ResolveRelativeLinks(string text, string basePath)
		{
			return __x___xxxxx_x______x____.____xx_x___xx__xx_xxxxx(text, delegate(_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_ link)
			{
				string target = link._x___xxxxx_x_______x_x_x[2]._xxx___x_x___x_x_xxxxx_x;
				int hashIndex = target.IndexOf('#');
				string path = ((hashIndex != -1) ? target.Remove(hashIndex) : target);
				if (!__x_xx_x__x_xx____x___._x___xx__xxx_x_xx___xx(path) && !System.IO.File.Exists(path) && System.IO.File.Exists(basePath + Decode("À", "l'pë9\u0098") + path))
				{
					return Decode("Æµ", "") + link._x___xxxxx_x_______x_x_x[1]._xxx___x_x___x_x_xxxxx_x + Decode("æê", "ÝÔÑ7ß/mLl\u0094e§\u009Fñ") + basePath + Decode("Õ", "") + target + Decode("m", "Ò\u0082zt");
				}
				return Decode("ý¸", "") + link._x___xxxxx_x_______x_x_x[1]._xxx___x_x___x_x_xxxxx_x + Decode("\u0013}", "") + target + Decode("|", "û\u009F`YÏ\té\u0018»v§");
			}, -1, 0);
		}

		/// <summary>
		/// Returns text with its whole paragraph prefix and marker removed, using
		/// GetParagraphPrefixLength.
		/// </summary>
		public static string StripParagraphPrefix(string text, out __x__xxxxx___x___xxx_xx_ paragraphType, out string marker)
		{
			return text.Substring(GetParagraphPrefixLength(text, out paragraphType, out marker));
		}

		public static int GetParagraphPrefixLength(string text, out __x__xxxxx___x___xxx_xx_ paragraphType, out string marker)
		{
			_xxx_xx_xxxx_xxx_xxxx_x alignment;
			int quoteLevel;
			int prefixLength;
			int indent;
			paragraphType = GetParagraphType(text, false, out alignment, out quoteLevel, out prefixLength, out indent, null);
			int markerLength = 0;
			if (paragraphType == __x__xxxxx___x___xxx_xx_.BulletDone || paragraphType == __x__xxxxx___x___xxx_xx_.BulletUnordered || paragraphType == __x__xxxxx___x___xxx_xx_.BulletTodo)
			{
				markerLength = 2;
			}
			else if (paragraphType == __x__xxxxx___x___xxx_xx_.BulletOrdered)
			{
				markerLength = text.IndexOf(Decode("\u0081\u0096", "")) + 2 - prefixLength - indent;
			}
			else if (paragraphType >= __x__xxxxx___x___xxx_xx_.H1 && paragraphType <= __x__xxxxx___x___xxx_xx_.H6)
			{
				markerLength = (int)paragraphType - (int)__x__xxxxx___x___xxx_xx_.H1 + 2;
			}
			if (markerLength > 0)
			{
				marker = text.Substring(prefixLength + indent, markerLength);
			}
			else
			{
				marker = "";
			}
			return markerLength + prefixLength + indent;
		}

		/// <summary>
		/// XORs each character with (seed + 7 * i) mod 255, where seed is the sum of the first four
		/// key characters wrapped to a char. The result is as long as text, and applying it again
		/// with the same key restores text. For example, a seed of 400 gives masks of 145, 152 and
		/// 159 for the first three characters.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Start is the first content index after the opening run, End is the index where the
		/// closing run begins, and MarkerLength is the run length; math spans added by
		/// MaskEscapedChars use 2.
		/// </summary>
		public struct CodeSpan
		{
			public readonly int Start;

			public readonly int End;

			public readonly int MarkerLength;

			public CodeSpan(int start, int end, int markerLength)
			{
				Start = start;
				End = end;
				MarkerLength = markerLength;
			}
		}

		/// <summary>
		/// Collects the spans found by FindCodeSpans, and MaskEscapedChars adds math spans to it,
		/// so escape handling can skip positions inside any of them.
		/// </summary>
		public class CodeSpanList
		{
			private List<MarkdownUtils.CodeSpan> spans = new List<MarkdownUtils.CodeSpan>();

			public List<MarkdownUtils.CodeSpan> Spans => spans;

			public void Add(int start, int end, int markerLength)
			{
				spans.Add(new MarkdownUtils.CodeSpan(start, end, markerLength));
			}

			/// <summary>
			/// Both ends are inclusive, so the first character of the closing run counts as inside;
			/// a span from 4 to 5 contains 4 and 5 but not 3 or 6.
			/// </summary>
			public bool Contains(int position)
			{
				return spans.Any((MarkdownUtils.CodeSpan span) => span.Start <= position && !(span.End < position));
			}

			/// <summary>
			/// Writes Start, a separator, End and a trailing string for each span, in insertion
			/// order.
			/// </summary>
			public override string ToString()
			{
				StringBuilder stringBuilder = new StringBuilder();
				foreach (MarkdownUtils.CodeSpan item in spans)
				{
					stringBuilder.Append(item.Start.ToString() + Decode("y", "") + item.End.ToString() + Decode("ßÚ", "ºX\u0007Ù\u0085i°"));
				}
				return stringBuilder.ToString();
			}

			/// <summary>
			/// Same transform as the outer Decode, with the same four-character key read.
			/// </summary>
			private static string Decode(string text, string key)
			{
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] chars = text.ToCharArray();
				for (int i = 0; i < chars.Length; i++)
				{
					chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
				}
				return new string(chars);
			}
		}

		/// <summary>
		/// Callback that FindImages invokes once per image found.
		/// </summary>
		public delegate void LinkFound(_xxx_x_xxxxxx_x____xx_x.__xxxxx__xx__x___xxx_xx_ link);
		/// <summary>
		/// Callback receiving the index, length and text of each token that FindTextTokens reports.
		/// </summary>
		public delegate void TextFound(int index, int length, string value);
	}
}
