/*
 * Classifies single lines of a markdown-style text and turns their inline markup into MarkupTag
 * open/close pairs. ParseLineType peels quote levels and one alignment marker off the front of a
 * line, then tests for a heading, code, a rule and a bullet, in that order. The core tokenizer
 * pads the line with one separator character on each side and masks each region it recognises, so
 * later passes cannot match inside it. Those regions are inline blocks, code spans, links, images,
 * tags, quoted links and matched markup; the tokens are sorted at the end. The conversion and
 * range methods re-run that tokenizer and rebuild text from the token positions, while every
 * pattern and marker string is built once in the static constructor.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x {
	/// <summary>
	/// The class is static because it declares MatchesAt as an extension method on string, and C#
	/// only allows extension methods in non-nested static classes.
	/// </summary>
	public static class MarkdownLineParser {

		/// <summary>
		/// A backtick-delimited stretch of a line, stored as plain indexes into the string that was
		/// scanned. FindCodeSpans and the escape masker also use it for link targets.
		/// </summary>
		public struct LineCodeSpan {
			/// <summary>
			/// Index of the first character after the opening marker run.
			/// </summary>
			public readonly int Start;
			/// <summary>
			/// Index where the closing marker run begins, so the content is Start up to but not
			/// including End; for "a``b``c" this is 4 while Start is 3.
			/// </summary>
			public readonly int End;
			/// <summary>
			/// Number of marker characters on each side, so the opening run starts at Start -
			/// MarkerLength and the closing run ends at End + MarkerLength.
			/// </summary>
			public readonly int MarkerLength;

			public LineCodeSpan(int start, int end, int markerLength) {
				Start = start;
				End = end;
				MarkerLength = markerLength;
			}
		}

		/// <summary>
		/// Called once for each image match found by the image-reporting method near the end of the
		/// class.
		/// </summary>
		public delegate void LinkFound(LineMarkupReplacerBase.LineMarkupMatch match);

		/// <summary>
		/// Ordered collection of spans in the order they were added, with FindCodeSpans adding them
		/// left to right; lookups scan the whole list.
		/// </summary>
		public class LineCodeSpanList {
			/// <summary>
			/// Exposes the live list rather than a copy, so anything a caller adds or removes here
			/// changes later Contains results.
			/// </summary>
			public List<LineCodeSpan> Ranges { get { return _ranges; } }

			public void Add(int start, int end, int markerLength) {
				_ranges.Add(new LineCodeSpan(start, end, markerLength));
			}

			/// <summary>
			/// Both ends count as inside: a span with Start 3 and End 7 contains positions 3
			/// through 7, so the first character of the closing run is treated as inside. An empty
			/// list contains nothing.
			/// </summary>
			public bool Contains(int position) {
				return _ranges.Any(range => range.Start <= position && !(range.End < position));
			}

			/// <summary>
			/// Emits, for each span in list order, its start, a separator, its end and a second
			/// separator, with nothing for an empty list.
			/// </summary>
			public override string ToString() {
				StringBuilder builder = new StringBuilder();
				foreach(LineCodeSpan range in _ranges) {
					builder.Append(range.Start.ToString() + DecodeString("_", "") + range.End.ToString() + DecodeString("0\u0003", "\u001AÀ\u009E¢qÒô"));
				}
				return builder.ToString();
			}

			/// <summary>
			/// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the
			/// first four key characters taken as a char. The % binds tighter than ^, so the mask
			/// stays below 255 and only the low eight bits of each character change. The result has
			/// the same length as the input, and running it twice with the same key gives the input
			/// back.
			/// </summary>
			private static string DecodeString(string encoded, string key) {
				char seed = (char)(key[0] + key[1] + key[2] + key[3]);
				char[] characters = encoded.ToCharArray();
				for(int i = 0; i < characters.Length; i++) {
					characters[i] = (char)(characters[i] ^ (seed + i * 7) % 255);
				}
				return new string(characters);
			}

			/// <summary>
			/// Created with the object, so Add and Contains work straight after construction
			/// without any setup call.
			/// </summary>
			private List<LineCodeSpan> _ranges = new List<LineCodeSpan>();
		}

		/// <summary>
		/// Receives a start index, a length and the text of the whole match, which is passed even
		/// when the start and length describe only one group.
		/// </summary>
		public delegate void TextFound(int start, int length, string value);

		public static readonly string __xx_x____xxxxxxx_xxx_xx;
		private static readonly string InlineCodeReplacement;
		private static readonly string TagPattern;
		private static readonly string AnchoredTagPattern;
		private static readonly string EmbedPattern;
		private static readonly string EmphasisPattern;
		private static readonly string KeywordPattern;
		private static readonly string ReplacePattern;
		private static readonly string TableRowPattern;
		/// <summary>
		/// Upper bound on the column count IsTableRow reports and on the number of cells SplitCells
		/// produces; set to 50 in the static constructor.
		/// </summary>
		public static readonly int MaxTableColumns;
		private static readonly string LinkPattern;
		public static readonly string ____xxxxxx_x_____x_____x;
		public static readonly string _x_x_x_x__x__x__x_xx____;
		public static readonly string __x__x_x___xxxx__x___x_;
		internal const char IndentChar = '\t';
		public static readonly string ________x__x___x_xxxx_x_;
		public static readonly string _x_xxxxxxxx_x___xxxxx;
		private static readonly string EscapableCharacters;
		private static readonly string UnescapedCharacters;
		private static readonly string SpecialCharacters;
		/// <summary>
		/// Character written over escaped characters and over escapable characters inside code
		/// spans, so later regex passes see neither; it is set to '@' in the static constructor.
		/// </summary>
		internal static readonly char ______x_x_______xxxxxx_;
		internal static readonly char _x_xxxxxxx_xxxxxxx__x_x;
		public static readonly Regex __xxxx_x_xxx__xxxxxxx;
		public static readonly Regex __xxxxx_xxxxxxx__xxxxxxx;
		public static readonly Regex _____xxxxxxx_x____xxx_x_;
		private static readonly Regex EmphasisRegex;
		private static readonly Regex KeywordRegex;
		public static readonly Regex _xx________xx_x_xx___x;
		public static readonly Regex TableSeparatorRegex;
		public static readonly Regex __x______x__xxx___xx_x_x;
		/// <summary>
		/// Quoted and extended auto-link matching is skipped for working strings of this length or
		/// more; the static constructor sets 500.
		/// </summary>
		private static readonly int MaxQuotedLength;
		public static readonly string ________x____xxxx_xxxxx_;
		public static readonly string _xx_xxxxxxxxxxxx___x_xx;
		public static readonly string _x_xx_x_x__x__x__x__x_x;
		public static readonly string _x___xx__xx_xx_x__xxx_;
		public static readonly string _x__x_x_xx___x____x_xxx_;
		public static readonly MarkupDefinition _xxxxx_______xx_______xx;
		public static readonly MarkupDefinition _xx_xx_xx____xxxx_x__xx;
		public static readonly MarkupDefinition _xx__x_x__xx__xx_x__x_x_;
		public static readonly MarkupDefinition _x_x__x_xxxxx____x__xxx;
		public static readonly MarkupDefinition __xxxxxx_x____xxx_x_;
		public static readonly MarkupDefinition __xx_x_x_xxx__xxxx__;
		public static readonly MarkupDefinition ____x_xx__xx__x_x__x_x;
		public static readonly MarkupDefinition ___x_xx_xxx__xx_____xx__;
		public static readonly MarkupDefinition _x_x____xxx_______x__xx_;
		public static readonly MarkupDefinition _xx_x_xxx____x_x____x;
		public static readonly MarkupDefinition __x_x__xxxx___xx_xx___x;
		public static readonly MarkupDefinition _xx_x_xx_____xxxx__xxxx_;
		public static readonly MarkupDefinition _xxx_x____xxx_x_xxx___x;
		public static readonly MarkupDefinition ___x_xx______x___xxx_xxx;
		public static readonly MarkupDefinition _xxx_xxx___x____xx___x__;
		public static readonly MarkupDefinition ___x__x_xx_x___x___xxx_;
		public static readonly MarkupDefinition[] _x_x___xx__xxxx_____x_xx;
		public static readonly MarkupDefinition[] ___xxx_x_x______xxx___xx;
		public static readonly MarkupDefinition[] ___xxxx_x_xxx_x____x_x_x;
		public static readonly MarkupDefinition[] ___x__xx_____xxx_x_x_xx_;
		public static readonly string _x_x_xx___xx__xxxx______;

		/// <summary>
		/// Flat list of alternating LineType and prefix string; BuildPrefixMaps reads it in steps
		/// of two, so every style must stay directly before its prefix.
		/// </summary>
		private static object[] LineStylePrefixes;

		/// <summary>
		/// Both maps stay null until BuildPrefixMaps fills them from LineStylePrefixes.
		/// Dictionary.Add throws on a repeated key, so every style and every prefix string in the
		/// table must be distinct; Normal maps to the empty string.
		/// </summary>
		private static Dictionary<LineType, string> PrefixByStyle = null;
		private static Dictionary<string, LineType> StyleByPrefix = null;

		/// <summary>
		/// Assignment order matters here. AnchoredTagPattern builds on TagPattern, the regexes need
		/// their patterns, and the definition at _xx_x_xxx____x_x____x needs the two strings
		/// assigned just before it. The arrays need every definition in place or they would hold
		/// nulls, and BuildPrefixMaps needs LineStylePrefixes.
		/// </summary>
		static MarkdownLineParser() {
			__xx_x____xxxxxxx_xxx_xx = DecodeString("=", " 7ïËë");
			InlineCodeReplacement = DecodeString("\u0013", "Ï52\u0014tü");
			TagPattern = DecodeString("", "\nð\u009DíëõõTåi");
			// Extends TagPattern with an extra suffix; the resulting regex is the one IsTableRow
			// uses to cut off a trailing tag and the one the label lookup at the end tries first.
			AnchoredTagPattern = TagPattern + DecodeString("\u0014", "òÞdù?\u001A+4");
			EmbedPattern = DecodeString("", "\u001CýfÖc\u0085Èw");
			EmphasisPattern = DecodeString("D[$ýÔó¿µ\u008C\u0091\u009F\u0083àî²ýæÎÇÑÑ|/#8&\u0003\u0003M\u0010\u0016oew SEF\nW¬¤¬§\u0081\u0081", "\u0014-ÔVZm\u000E");
			KeywordPattern = DecodeString("w0+@X2ZC½", "Ã5¹\u0098pÜÀüY");
			ReplacePattern = DecodeString("6\u001A\u0010\u0012f\u001Dagig87.%©\u00AD¦îòÏ×\u0098", "-íÜ&:wkÐÄ");
			TableRowPattern = DecodeString("é÷ó÷\u0081¸ÂÚÆ;TSJA\r\u0001\u001Ae<n", "¥ÍtÙ");
			// Caps table columns; IsTableRow and SplitCells both read it.
			MaxTableColumns = 50;
			LinkPattern = DecodeString("|d^H,+W\u00AD³©Æýôó\u009F\u0097ì\u0097ö\u0085ÄÏÀßÃ,4/E\u0004{\n\u001C\u0015\u001Fn\r|v", "ÙØ¯ñ@îFÑ");
			____xxxxxx_x_____x_____x = DecodeString("dc", "BÁËpqíyÌÀ");
			_x_x_x_x__x__x__x_xx____ = DecodeString("?hc&", "»\"8ìÃÃ\u0018uÔIýÙ");
			__x__x_x___xxxx__x___x_ = DecodeString("481\u0019", "3²¡Ç·");
			// A single tab, the same character as IndentChar and the one CountLeadingTabs counts.
			________x__x___x_xxxx_x_ = "\t";
			_x_xxxxxxxx_x___xxxxx = DecodeString("\u0017leb{pIF_T", "Û¢ÆôÓ¤");
			EscapableCharacters = DecodeString("", "ËÝb\n\u000E");
			UnescapedCharacters = DecodeString("", "×=\u0005åú\u0097÷û");
			SpecialCharacters = DecodeString("¨\u009B)UJEAX", "");
			______x_x_______xxxxxx_ = '@';
			_x_xxxxxxx_xxxxxxx__x_x = 'x';
			// Every regex is built once with RegexOptions.Compiled and shared by every call; only
			// the keyword regex also ignores case.
			__xxxx_x_xxx__xxxxxxx = new Regex(TagPattern, RegexOptions.Compiled);
			__xxxxx_xxxxxxx__xxxxxxx = new Regex(AnchoredTagPattern, RegexOptions.Compiled);
			_____xxxxxxx_x____xxx_x_ = new Regex(EmbedPattern, RegexOptions.Compiled);
			EmphasisRegex = new Regex(EmphasisPattern, RegexOptions.Compiled);
			KeywordRegex = new Regex(KeywordPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
			_xx________xx_x_xx___x = new Regex(ReplacePattern, RegexOptions.Compiled);
			TableSeparatorRegex = new Regex(TableRowPattern, RegexOptions.Compiled);
			__x______x__xxx___xx_x_x = new Regex(LinkPattern, RegexOptions.Compiled);
			// Working strings at or above this length skip the quoted-link passes in the
			// tokenizer.
			MaxQuotedLength = 500;
			________x____xxxx_xxxxx_ = DecodeString("\n\u001A\u0013e", "");
			_xx_xxxxxxxxxxxx___x_xx = DecodeString("-3\u001F\u000C", "");
			_x_xx_x_x__x__x__x__x_x = DecodeString("`yaB", "\tº3V]i\u008Es=");
			_x___xx__xx_xx_x__xxx_ = DecodeString("¨â", "");
			_x__x_x_xx___x____x_xxx_ = DecodeString("b\u001C", "");
			// The definitions pass either one marker string or separate open and close strings
			// before the MarkupType, followed by three flags. The ones whose first argument is
			// true are the three that make up the third array.
			_xxxxx_______xx_______xx = new MarkupDefinition(false, DecodeString("XS", "÷£¹\u001D\u0082êd"), MarkupType._x_x__x_xx_x_x_x_xx_xxxx, false, false, false);
			_xx_xx_xx____xxxx_x__xx = new MarkupDefinition(false, DecodeString("ÝÖ", "Ï\u0014o/âÛ)wyï\u0003"), MarkupType._x_x__x_xx_x_x_x_xx_xxxx, false, false, false);
			_xx__x_x__xx__xx_x__x_x_ = new MarkupDefinition(false, DecodeString("\u008A\u0091", ""), MarkupType._x_x__x_xx_x_x_x_xx_xxxx, false, false, false);
			_x_x__x_xxxxx____x__xxx = new MarkupDefinition(false, DecodeString("£", "ØJM\u0019ÇF#H"), MarkupType.__xx_xxx_______xxx____x_, false, false, false);
			// Uses a single private-use character as its marker instead of a decoded string, as do
			// the four definitions built with true as their first argument.
			__xxxxxx_x____xxx_x_ = new MarkupDefinition(false, "\uF50A", MarkupType.__xx_xxx_______xxx____x_, false, false, false);
			__xx_x_x_xxx__xxxx__ = new MarkupDefinition(false, DecodeString("X\u0007", "¿\u009B\u0008\u0012@|7íIT*TÃà]"), DecodeString("s8", "É.\u0001\u0015\u000B×ÆW"), MarkupType.__x_xxx___xx_x________, false, false, false);
			____x_xx__xx__x_x__x_x = new MarkupDefinition(false, DecodeString("}", ")ºoÏ\u001B©pÛ"), MarkupType.__x_x_x_x____x__x_xxxx__, false, true, false);
			___x_xx_xxx__xx_____xx__ = new MarkupDefinition(false, DecodeString("4", "ªäOkCÐq¶"), MarkupType._xxxx___x_x___x_x_xx_, false, true, false);
			_x_x____xxx_______x__xx_ = new MarkupDefinition(false, DecodeString("\"ÿ", ""), DecodeString("@\u001B", "À\u0091¥E<y>kéÂ"), MarkupType._x__x_____________xx_x, false, false, false);
			// Reuses the two public strings assigned just above as its open and close markers, so
			// those fields and this definition must change together.
			_xx_x_xxx____x_x____x = new MarkupDefinition(false, _x___xx__xx_xx_x__xxx_, _x__x_x_xx___x____x_xxx_, MarkupType.__x___xx_______x____x_x_, false, false, false);
			__x_x__xxxx___xx_xx___x = new MarkupDefinition(true, "\uF400", MarkupType.________xx_xx__x_____x, false, false, true);
			_xx_x_xx_____xxxx__xxxx_ = new MarkupDefinition(true, "\uF404", MarkupType.__xxxx_x__xx__x_xx_x___, false, false, true);
			_xxx_x____xxx_x_xxx___x = new MarkupDefinition(true, "\uF406", MarkupType._x_x_x_____xxx_x_x_x, false, false, true);
			___x_xx______x___xxx_xxx = new MarkupDefinition(true, "\uF407", MarkupType._x_xxx_xx_x_x__x_x___x_, false, false, true);
			_xxx_xxx___x____xx___x__ = new MarkupDefinition(false, DecodeString("\u0087", ""), MarkupType.__xx_xxx_______xxx____x_, true, false, false);
			___x__x_xx_x___x___xxx_ = new MarkupDefinition(false, DecodeString("Ñ", "]j¡%\u0096äV!êUf®1"), MarkupType._x__x_____________xx_x, true, false, false);
			// Order within each array is significant: it decides which markup claims shared
			// characters, because a matched marker is overwritten before the next definition is
			// searched.
			_x_x___xx__xxxx_____x_xx = new MarkupDefinition[] {
				_xxxxx_______xx_______xx, _xx_xx_xx____xxxx_x__xx, _x_x__x_xxxxx____x__xxx, __xxxxxx_x____xxx_x_, __xx_x_x_xxx__xxxx__, ____x_xx__xx__x_x__x_x, ___x_xx_xxx__xx_____xx__, _x_x____xxx_______x__xx_, _xx_x_xxx____x_x____x, __x_x__xxxx___xx_xx___x, _xx_x_xx_____xxxx__xxxx_, _xxx_x____xxx_x_xxx___x, ___x_xx______x___xxx_xxx, _xxx_xxx___x____xx___x__
			};
			___xxx_x_x______xxx___xx = new MarkupDefinition[] {
				_xxxxx_______xx_______xx, _xx_xx_xx____xxxx_x__xx, _x_x__x_xxxxx____x__xxx, __xxxxxx_x____xxx_x_, __xx_x_x_xxx__xxxx__, ____x_xx__xx__x_x__x_x, ___x_xx_xxx__xx_____xx__, _x_x____xxx_______x__xx_, _xx_x_xxx____x_x____x, __x_x__xxxx___xx_xx___x, _xx_x_xx_____xxxx__xxxx_, _xxx_x____xxx_x_xxx___x, ___x_xx______x___xxx_xxx, ___x__x_xx_x___x___xxx_
			};
			___xxxx_x_xxx_x____x_x_x = new MarkupDefinition[] {
				__x_x__xxxx___xx_xx___x, _xx_x_xx_____xxxx__xxxx_, _xxx_x____xxx_x_xxx___x
			};
			// Same as the first array except for the first entry, so the two sets tokenize
			// identically apart from that one markup type.
			___x__xx_____xxx_x_x_xx_ = new MarkupDefinition[] {
				_xx__x_x__xx__xx_x__x_x_, _xx_xx_xx____xxxx_x__xx, _x_x__x_xxxxx____x__xxx, __xxxxxx_x____xxx_x_, __xx_x_x_xxx__xxxx__, ____x_xx__xx__x_x__x_x, ___x_xx_xxx__xx_____xx__, _x_x____xxx_______x__xx_, _xx_x_xxx____x_x____x, __x_x__xxxx___xx_xx___x, _xx_x_xx_____xxxx__xxxx_, _xxx_x____xxx_x_xxx___x, ___x_xx______x___xxx_xxx, _xxx_xxx___x____xx___x__
			};
			_x_x_xx___xx__xxxx______ = DecodeString("\";0\t\u0016\u001F\u0004mzchqNG\\", "aç[jB÷Þ;¦R¸i\u0088G¡");
			// Normal has an empty prefix and HR has no entry at all, so GetLinePrefix(LineType.HR)
			// would throw KeyNotFoundException.
			LineStylePrefixes = new object[] {
				LineType.Normal, "",
				LineType.H1, DecodeString("gk", "×Wà4?û\u008AtêkZF"),
				LineType.H2, DecodeString("opz", "ñn©BT\u0098\\W"),
				LineType.H3, DecodeString("ST]¥", "Kq²\u00012\u0004"),
				LineType.H4, DecodeString("íöÿÀÊ", ""),
				LineType.H5, DecodeString("ÐÙ!*37", ""),
				LineType.H6, DecodeString("", "Oê\u0098?"),
				LineType.BulletDone, DecodeString("$6", "SÒ*¾uýåÏ\u00A0w{8\u0089ÂÈ"),
				LineType.BulletTodo, DecodeString("úþ", "\u008E#¥\u0080ìi"),
				LineType.BulletUnordered, DecodeString("ÏÌ", "¾JÞý+|\u0085PKL«à\u0096®"),
				LineType.BulletOrdered, DecodeString("", "É\u0086/*cï¦"),
				LineType.Code, DecodeString("ÒÙ!(", "'Õ¤Q\u0005!ºy\u0017"),
			};
			// Runs last because it reads LineStylePrefixes, which is assigned on the line above.
			BuildPrefixMaps();
		}

		/// <summary>
		/// The inverse of ParseAlignment: each explicit alignment maps to the marker string that
		/// ParseAlignment strips, Default maps to the empty string, and any other value throws.
		/// </summary>
		public static string GetAlignmentPrefix(_xx_xxxx__x___x_xx_x_x_x alignment)
		{
			switch(alignment) {
				case _xx_xxxx__x___x_xx_x_x_x.Default:
					return "";
				case _xx_xxxx__x___x_xx_x_x_x.Left:
					return ________x____xxxx_xxxxx_;
				case _xx_xxxx__x___x_xx_x_x_x.Center:
					return _xx_xxxxxxxxxxxx___x_xx;
				case _xx_xxxx__x___x_xx_x_x_x.Right:
					return _x_xx_x_x__x__x__x__x_x;
				default:
					throw new Exception(DecodeString("", "\u0086ñË}Jù&e"));
			}
		}

		/// <summary>
		/// Each pass trims leading white space only for the test, then cuts the text just past the
		/// first occurrence of a two-character string. Any spaces before a marker are therefore
		/// dropped along with it. Callers take text.Length - rest.Length as the width of all quote
		/// markers together; with no leading marker the count is 0 and rest equals text.
		/// </summary>
		public static int CountQuoteLevels(string text, out string rest) {
			int count = 0;

			while(text.TrimStart().StartsWith(DecodeString("41", "\u009Eh\u0086|yçÕA"), StringComparison.OrdinalIgnoreCase)) {
				count++;
				int index = text.IndexOf(DecodeString("\u000E\u0017", ""), StringComparison.OrdinalIgnoreCase) + 2;
				text = text.Substring(index);
			}

			rest = text;
			return count;
		}

		/// <summary>
		/// Works in layers. Quote levels and then at most one alignment marker are removed, and
		/// prefixLength sums both widths; heading and bullet markers are not included in it. The
		/// rest is then tested for a heading, for code (unless ignoreCode), for a rule and for a
		/// bullet, in that order, so a line that is both a heading and a rule is reported as a
		/// heading.
		/// </summary>
		public static LineType ParseLineType(
			string text,
			bool ignoreCode,
			out _xx_xxxx__x___x_xx_x_x_x alignment,
			out int prefixCount,
			out int prefixLength,
			out int indent,
			Func<LineType, _xx_xxxx__x___x_xx_x_x_x> defaultAlignment)
		{
			string rest;
			prefixCount = CountQuoteLevels(text, out rest);
			// Width of the quote markers alone; the alignment marker's width is added two lines
			// below.
			prefixLength = text.Length - rest.Length;
			text = rest;
			alignment = ParseAlignment(text, out rest);
			prefixLength = prefixLength + (text.Length - rest.Length);
			// Runs on the text after quote and alignment markers, so a quoted or aligned heading
			// is still found.
			int headerLevel = GetHeadingLevel(rest);
			LineType style = LineType.Normal;

			indent = 0;
			// Relies on H1 to H6 being consecutive enum values: a level of 3 gives H1 + 2, which
			// is H3.
			if(headerLevel > 0)
				style = (LineType)((int)LineType.H1 + headerLevel - 1);
			else if(!ignoreCode && IsCodeLine(rest))
				style = LineType.Code;
			else if(IsHorizontalRule(rest))
				style = LineType.HR;
			else {
				// indent is only set through GetBulletType here; headings, code and rules leave it
				// at the 0 assigned above. The non-bullet kind falls through every case and leaves
				// the style Normal.
				switch(GetBulletType(rest, out indent)) {
					case BulletKind.__x_x__xx____xxx__xx:
						style = LineType.BulletUnordered;
						break;
					case BulletKind.__xxxx_xx___xx_x_xx___x:
						style = LineType.BulletDone;
						break;
					case BulletKind._xx_xxxx_xx__x_x_x_xxxx:
						style = LineType.BulletTodo;
						break;
					case BulletKind.______xx_xx_xx__x_xxx_xx:
						style = LineType.BulletOrdered;
						break;
				}
			}

			// The callback is consulted only when the line carries no explicit alignment marker
			// and receives the style just computed; a null callback leaves Default in place.
			if(alignment == _xx_xxxx__x___x_xx_x_x_x.Default && defaultAlignment != null)
				alignment = defaultAlignment(style);

			return style;
		}

		public static bool IsHeading(string text) {
			return GetHeadingLevel(text) > 0;
		}

		/// <summary>
		/// Short-circuits: with paragraph detection turned off the result is true for any text.
		/// Otherwise it is true for a blank line, a heading, any bullet kind or a rule. Unlike
		/// ParseLineType it tests the raw text, without stripping quote or alignment markers first.
		/// </summary>
		public static bool __xxxx___x______xxxxxx(string text) {
			return
				!MarkdownParserSettings.ParagraphDetection ||
				text.Trim().Length == 0 ||
				IsHeading(text) ||
				GetBulletType(text, out _) != BulletKind.______x_x_x_x_x__xxx_xxx ||
				IsHorizontalRule(text);
		}

		/// <summary>
		/// One exact text is accepted at once. Otherwise spaces are skipped, '_', '-' and '=' are
		/// counted, marker characters are passed over uncounted, and any other character ends the
		/// test with false. Exactly one of the three kinds may occur, at least three times: "- - -"
		/// is a rule, "--==" and "__" are not, and an empty string gives false.
		/// </summary>
		public static bool IsHorizontalRule(string text) {
			if(__x__x_x_x_x_x_x_xx___xx(text)) return true;

			int countUnderscores = 0;
			int countHyphens = 0;
			int countEquals = 0;

			foreach(char character in text) {
				switch(character) {
					case ' ':
						continue;
					case '_':
						countUnderscores++;
						continue;
					case '-':
						countHyphens++;
						continue;
					case '=':
						countEquals++;
						continue;
					default:
						// The break leaves only the switch, so a marker character is skipped and
						// the loop goes on to the next character.
						if(!MarkdownMarkerCharacters.IsMarker(character))
							return false;
						break;
				}
			}

			// Counts how many of the three kinds appeared; mixing kinds disqualifies the line even
			// when one kind reaches three.
			int typesAllowed = 0;
			if(countHyphens > 0) typesAllowed++;
			if(countUnderscores > 0) typesAllowed++;
			if(countEquals > 0) typesAllowed++;

			if(typesAllowed != 1)
				return false;

			if(countUnderscores >= 3 || countHyphens >= 3 || countEquals >= 3)
				return true;

			return false;
		}

		public static bool __x__x_x_x_x_x_x_xx___xx(string text) {
			return text == _x_x_xx___xx__xxxx______ + "\uF401";
		}

		public static bool ____x_x___xxxxx_x_x__x_(string text) {
			return text == _x_xxxxxxxx_x___xxxxx;
		}

		/// <summary>
		/// Null-safe, case-insensitive prefix test. The tokenizer uses it to skip the link-finder
		/// pass and to hide the whole line as one hidden span.
		/// </summary>
		public static bool _x_xxx_xx_xx__x__x_xxxx(string text) {
			return text != null && text.StartsWith(DecodeString("\u000C\u0013\u001A", "ê×¢\u0007Ié85"), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Relies on H1 to H6 being consecutive: H3 gives 3, and any non-heading style gives 0.
		/// </summary>
		public static int GetHeadingLevel(LineType style) {
			return style >= LineType.H1 && style <= LineType.H6 ? (int)style - (int)LineType.H1 + 1 : 0;
		}

		internal static bool IsTableRow(string text, out int columns) {
			ParseAlignment(text, out text);

			int markerIndex = text.IndexOf('\uF406');
			if(markerIndex != -1) {
				text = text.Remove(markerIndex);
			}

			Match tagMatch = __xxxxx_xxxxxxx__xxxxxxx.Match(text);
			if(tagMatch.Success) {
				text = text.Remove(tagMatch.Index);
			}

			text = MarkdownMarkerCharacters.TrimMarkers(text);

			columns = 0;
			MatchCollection separators = TableSeparatorRegex.Matches(text);
			if(separators.Count == 0) return false;
			// Positions come from capture group 1 of each separator match rather than from the
			// whole match.
			int first = separators.Cast<Match>().First().Groups[1].Index;
			int last = separators.Cast<Match>().Last().Groups[1].Index;
			// first == last rejects a line with a single separator, even when that separator is
			// the line's only character.
			if(first != 0 || last != text.Length - 1 || first == last) return false;
			columns = separators.Count - 1;
			columns = Math.Min(columns, MaxTableColumns);
			columns = columns + 2;
			return true;
		}

		/// <summary>
		/// Tests the numeric range 10 to 13 of LineType rather than named members, so it depends on
		/// the enum keeping its bullet styles at exactly those values.
		/// </summary>
		public static bool IsBullet(LineType style) {
			return (int)style >= 10 && (int)style <= 13;
		}

		/// <summary>
		/// Tests the prefixes for levels 1 to 6 in that order, ignoring case, and the first match
		/// wins; this order matters if one prefix begins with another. Text with none of them gives
		/// 0.
		/// </summary>
		public static int GetHeadingLevel(string text) {
			if(text.StartsWith(DecodeString("cg", "%\u001E>¾Éé|·JP.{`ê)dU\u000E"), StringComparison.OrdinalIgnoreCase))
				return 1;
			if(text.StartsWith(DecodeString("ðùÁ", "Ôª3!ï\u0083õ2\u0093ï"), StringComparison.OrdinalIgnoreCase))
				return 2;
			if(text.StartsWith(DecodeString("opyA", "ØýÃ±\u000E·ÕÙ[qV\u001F"), StringComparison.OrdinalIgnoreCase))
				return 3;
			if(text.StartsWith(DecodeString("", "¾ÔÕ0\u0092\u0014ì&ó"), StringComparison.OrdinalIgnoreCase))
				return 4;
			if(text.StartsWith(DecodeString("Î×Ø )1", "ú/\u009F$§\nÕ\u009B®Ô`y"), StringComparison.OrdinalIgnoreCase))
				return 5;
			if(text.StartsWith(DecodeString("", "Dù\u0006ÝÕ\u0098ÈA"), StringComparison.OrdinalIgnoreCase))
				return 6;

			return 0;
		}

		/// <summary>
		/// Parses everything before the first '.', so "12. item" gives 12. It throws when there is
		/// no dot or when the part before it is not an int. int.TryParse with its default style
		/// accepts leading white space, which is why callers can pass text that still starts with
		/// tabs.
		/// </summary>
		public static int ParseOrderedNumber(string text) {
			int dotIndex = text.IndexOf('.');
			if(dotIndex == -1) throw new Exception(DecodeString("f@B\u001D%%r6\u0012\u0003\u000B\u0007\u0019çªýñìÒ\u008DØÒ¬¬þ", "¯å®ãõÓ¡§"));
			string number = text.Remove(dotIndex);
			int value;
			if(int.TryParse(number, out value)) return value;
			throw new Exception(DecodeString("E}l@DFR\u001D+96<\u0012\u0002\nU\u0010êùå¸ñÓÀÖÞ°é", "\u008D0Qüå¸\u008F") + number);
		}

		/// <summary>
		/// The null check means only the first call fills the maps; the static constructor makes
		/// that call.
		/// </summary>
		private static void BuildPrefixMaps() {
			if(PrefixByStyle == null) {
				PrefixByStyle = new Dictionary<LineType, string>();
				StyleByPrefix = new Dictionary<string, LineType>();
				for(int i = 0; i < LineStylePrefixes.Length; i += 2) {
					PrefixByStyle.Add((LineType)LineStylePrefixes[i], (string)LineStylePrefixes[i + 1]);
					StyleByPrefix.Add((string)LineStylePrefixes[i + 1], (LineType)LineStylePrefixes[i]);
				}
			}
		}

		/// <summary>
		/// Throws KeyNotFoundException for a style missing from LineStylePrefixes, HR being the
		/// case the table shows.
		/// </summary>
		public static string GetLinePrefix(LineType style) {
			return PrefixByStyle[style];
		}

		public static BulletKind GetBulletType(string text, out int indent) {
			indent = CountLeadingTabs(text);
			string rest = text.Substring(indent);

			if(rest.StartsWith(GetLinePrefix(LineType.BulletUnordered), StringComparison.InvariantCultureIgnoreCase))
				return BulletKind.__x_x__xx____xxx__xx;
			if(rest.StartsWith(GetLinePrefix(LineType.BulletTodo), StringComparison.InvariantCultureIgnoreCase))
				return BulletKind._xx_xxxx_xx__x_x_x_xxxx;
			if(rest.StartsWith(GetLinePrefix(LineType.BulletDone), StringComparison.InvariantCultureIgnoreCase))
				return BulletKind.__xxxx_xx___xx_x_xx___x;
			if(IsOrderedBullet(text))
				return BulletKind.______xx_xx_xx__x_xxx_xx;

			return BulletKind.______x_x_x_x_x__xxx_xxx;
		}

		public static bool IsOrderedBullet(string text) {
			return IsOrderedBullet(
				text,
				out _,
				out _,
				out _,
				out _);
		}

		/// <summary>
		/// After stripping quote levels, one alignment marker and leading tabs, the text must be
		/// one or more digits, exactly one dot and then a space. numberStart collects the width of
		/// everything removed, so it ends up as the digits' index in the original, and prefix is
		/// everything before them. For "\t\t3. x", tabs is 2, number 3, numberStart 2 and prefix
		/// "\t\t". "3.x", "3 x", "3." and "1234567. x" all return false.
		/// </summary>
		public static bool IsOrderedBullet(string text, out int tabs, out int number, out int numberStart, out string prefix) {
			number = -1;
			numberStart = 0;
			prefix = null;
			string original = text;

			int digitsStart = -1;
			int dotIndex = -1;

			string withoutPrefix;
			// Quote and alignment widths are added to numberStart before the text is shortened, so
			// the final index still points into the original string.
			if(CountQuoteLevels(text, out withoutPrefix) > 0) {
				numberStart = numberStart + (text.Length - withoutPrefix.Length);
				text = withoutPrefix;
			}

			string withoutAlignment;
			if(ParseAlignment(text, out withoutAlignment) != _xx_xxxx__x___x_xx_x_x_x.Default) {
				numberStart = numberStart + (text.Length - withoutAlignment.Length);
				text = withoutAlignment;
			}

			tabs = CountLeadingTabs(text);
			numberStart = numberStart + tabs;
			text = text.Substring(tabs);

			bool hasDigits = false;
			bool hasDot = false;

			// Any character other than a digit, '.' or ' ' fails at once. Since the first
			// character must be a digit, digitsStart always ends up 0 relative to the stripped
			// text.
			for(int i = 0; i < text.Length; i++) {
				if(text[i] == ' ') {
					if(hasDot) {
						string digits = text.Substring(digitsStart, dotIndex - digitsStart);
						// Six digits at most (999999), so int.Parse cannot overflow; seven or more
						// digits reject the line.
						if(digits.Length < 7) {
							number = int.Parse(digits);
							numberStart = numberStart + digitsStart;
							prefix = original.Remove(numberStart);
							return true;
						} else return false;
					} else return false;
				} else if(text[i] == '.') {
					if(hasDigits) {
						if(hasDot) return false;
						dotIndex = i;
						hasDot = true;
						continue;
					} else return false;
				} else if(text[i] >= '0' && text[i] <= '9') {
					// Digits after the dot fail the match, so "1.2 x" is not an ordered bullet.
					if(hasDot) return false;
					if(!hasDigits) digitsStart = i;
					hasDigits = true;
					continue;
				} else
					return false;
			}

			// Reached when the text ends before a space follows the dot, as in "3.".
			return false;
		}

		/// <summary>
		/// Counts only consecutive tabs at the very start: an empty string gives 0 and an all-tab
		/// string gives its length.
		/// </summary>
		public static int CountLeadingTabs(string text) {
			int count = 0;
			while(count < text.Length) {
				if(text[count] != '\t') break;
				count = count + 1;
			}
			return count;
		}

		/// <summary>
		/// Picks base offsets for the bullet and the text from the layout metrics. Ordered bullets
		/// and the three other bullet kinds use different base fields, and depth adds one per-level
		/// step to the text indent only. Code and every other style start at zero, but all styles
		/// still receive the tab indentation added at the end.
		/// </summary>
		public static void GetIndents(LineType style, int depth, int tabs, bool topLevel, out float bulletIndent, out float textIndent, out float extraIndent) {
			if(style == LineType.Code) {
				bulletIndent = textIndent = 0;
				extraIndent = 0;
			} else if(style == LineType.BulletOrdered) {
				bulletIndent = Ixlerio._xx__xxxx_xxxxx_xxx_____.MarkdownLayoutMetrics._xx__xx_x__xxxxxx_;
				textIndent = Ixlerio._xx__xxxx_xxxxx_xxx_____.MarkdownLayoutMetrics.___x_x___x__xx________x_ + depth * Ixlerio._xx__xxxx_xxxxx_xxx_____.MarkdownLayoutMetrics.___x__x_xxx_xxxx__x___x;
				extraIndent = 0;
			} else if(style == LineType.BulletUnordered || style == LineType.BulletTodo || style == LineType.BulletDone) {
				bulletIndent = Ixlerio._xx__xxxx_xxxxx_xxx_____.MarkdownLayoutMetrics._x___xx_xxxxx_xx___x___x;
				textIndent = Ixlerio._xx__xxxx_xxxxx_xxx_____.MarkdownLayoutMetrics._________x_xxxx_xxx_xx + depth * Ixlerio._xx__xxxx_xxxxx_xxx_____.MarkdownLayoutMetrics.___x__x_xxx_xxxx__x___x;
				extraIndent = 0;
			} else {
				bulletIndent = textIndent = extraIndent = 0;
			}

			// At top level the bullet is pulled back to zero and the text moves left by the same
			// amount, so the gap between them is kept. With bullet 20 and text 40 the result is
			// bullet 0 and text 20, before tabs are added.
			if(topLevel && bulletIndent > 0) {
				textIndent = textIndent - bulletIndent;
				bulletIndent = 0;
			}

			// Apply tab indentation
			bulletIndent = bulletIndent + tabs * Ixlerio._xx__xxxx_xxxxx_xxx_____.MarkdownLayoutMetrics.IndentWidth;
			textIndent = textIndent + tabs * Ixlerio._xx__xxxx_xxxxx_xxx_____.MarkdownLayoutMetrics.IndentWidth;
			extraIndent = extraIndent + tabs * Ixlerio._xx__xxxx_xxxxx_xxx_____.MarkdownLayoutMetrics.IndentWidth;
		}

		/// <summary>
		/// Leading tabs are ignored, so an indented line that starts with the four-character code
		/// marker is still code.
		/// </summary>
		public static bool IsCodeLine(string text) {
			int tabs = CountLeadingTabs(text);
			return text.Substring(tabs).StartsWith(DecodeString("ùÀÇÎ", ""), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// One marker character per level plus one more, so level 2 gives 3 and a non-heading gives
		/// 0.
		/// </summary>
		public static int GetHeadingPrefixLength(string text) {
			int level = GetHeadingLevel(text);
			return level > 0 ? level + 1 : 0;
		}

		/// <summary>
		/// Swaps opening markers between two markup sets. The line is tokenized with sourceMarkups,
		/// and for each token whose type has a definition in both arrays with different Open
		/// strings, the source marker at that spot is replaced by the target's Open string.
		/// Positions from the eight-argument tokenizer already index this text directly.
		/// </summary>
		public static string __x____x_xxxxxx_xxxxx___(string text, string prefix, string suffix, LineType style, int level, int keyLength, MarkupDefinition[] sourceMarkups, MarkupDefinition[] targetMarkups)
		{
			var tokens = ____________xxxx___xx___(text, style, level, keyLength, sourceMarkups, true, false, -1);
			StringBuilder builder = new StringBuilder();
			int copied = 0;
			foreach(var token in tokens) {
				var source = FindMarkup(token.Type, sourceMarkups);
				var target = FindMarkup(token.Type, targetMarkups);
				// Types with identical Open strings in both sets, or missing from either, are left
				// untouched.
				if(source != null && target != null && source.Open != target.Open) {
					int start;
					// An opening token sits just after its marker and a closing token at the start
					// of its marker, hence the different start computations; both use
					// source.Open's length.
					if(token.IsOpen) start = token.Position - source.Open.Length;
					else start = token.Position;
					// Tokens starting inside text that was already copied are skipped, so
					// overlapping markers are never rewritten twice.
					if(start >= copied) {
						bool matches = true;
						int end = start + source.Open.Length;
						// When the expected marker runs past the end or is not actually at start,
						// the text up to start is copied, no target marker is written, and copying
						// resumes from end. In the mismatch case end equals start, so the original
						// characters are kept.
						if(end > text.Length) {
							end = text.Length;
							matches = false;
						} else if(text.Substring(start, end - start) != source.Open) {
							end = start;
							matches = false;
						}
						string between = text.Substring(copied, start - copied);
						builder.Append(between);
						if(matches) builder.Append(target.Open);
						copied = end;
					}
				}
			}
			// Whatever follows the last rewritten marker is appended unchanged, so text without
			// matching tokens comes back as an equal string.
			string rest = text.Substring(copied);
			builder.Append(rest);
			return builder.ToString();
		}

		/// <summary>
		/// Returns the first definition of the given type, or null when the array has none.
		/// </summary>
		private static MarkupDefinition FindMarkup(MarkupType type, MarkupDefinition[] markups)
		{
			return markups
				.FirstOrDefault(markup => markup.Type == type);
		}

		/// <summary>
		/// Splits on '\n', runs the replacement on every line that is not a table row, and joins
		/// the lines again with a one-character separator between them but not after the last. The
		/// line count is kept.
		/// </summary>
		public static string _x____xxx_x__x_xxxx__x(string text)
		{
			StringBuilder builder = new StringBuilder();
			string[] lines = text.Split(new char[] { '\n' });
			int index = 0;
			foreach(var line in lines) {
				int columns;
				if(!IsTableRow(line, out columns))
					builder.Append(_xxxxxx_x__xx__xxx__x_x_(line));
				else
					builder.Append(line);
				if(index < lines.Length - 1)
					builder.Append(DecodeString("\u0013", ""));
				index++;
			}
			return builder.ToString();
		}

		/// <summary>
		/// Null text returns null. Without a replacement a one-character default is used, and only
		/// capture group 1 of each match of the replace regex is substituted.
		/// </summary>
		public static string _xxxxxx_x__xx__xxx__x_x_(string text, string replacement = null)
		{
			if(text == null)
				return null;
			if(replacement == null)
				replacement = DecodeString("B", "");
			return MarkdownRegexHelper.ReplaceGroup(_xx________xx_x_xx___x, text, replacement, 1);
		}

		/// <summary>
		/// Like the marker swap above but limited to one type. When either array lacks a definition
		/// for the type the text comes back unchanged. Every token of that type, opening or
		/// closing, is replaced by target.Open, using source.Open's length for the span removed.
		/// </summary>
		public static string _x__xxxx__x______x_xx_x(
			MarkupType type,
			string text,
			string prefix,
			string suffix,
			LineType style,
			int level,
			int keyLength,
			MarkupDefinition[] sourceMarkups,
			MarkupDefinition[] targetMarkups)
		{
			MarkupDefinition source = sourceMarkups
				.FirstOrDefault(markup => markup.Type == type);

			if(source == null)
				return text;

			MarkupDefinition target = targetMarkups
				.FirstOrDefault(markup => markup.Type == type);

			if(target == null)
				return text;

			// Filtered to the one type, so tokens of other types never affect the copy positions.
			var tokens = ____________xxxx___xx___(text, style, level, keyLength, sourceMarkups, true, false, -1).Where(token => token.Type == type).ToList();

			StringBuilder builder = new StringBuilder();
			int copied = 0;
			foreach(var token in tokens) {
				int start;
				if(token.IsOpen)
					start = token.Position - source.Open.Length;
				else
					start = token.Position;

				int end = start + source.Open.Length;
				string between = text.Substring(copied, start - copied);
				builder.Append(between + target.Open);
				copied = end;
			}

			string rest = text.Substring(copied);
			builder.Append(rest);
			return builder.ToString();
		}

		/// <summary>
		/// Runs the core tokenizer with an empty prefix and suffix, then subtracts 1 from every
		/// position to undo the leading separator character. The returned positions therefore index
		/// the caller's text directly. Type, open state, Link and Value are copied unchanged.
		/// </summary>
		public static List<MarkupTag> ____________xxxx___xx___(string text, LineType style, int level, int keyLength, MarkupDefinition[] markups, bool markdown, bool ignoreSpacing, int cursor)
		{
			var found = ____________xxxx___xx___(text, "", "", style, level, keyLength, markups, markdown, ignoreSpacing, cursor);
			List<MarkupTag> result = new List<MarkupTag>();
			foreach(MarkupTag token in found) {
				result.Add(new MarkupTag(
					token.Type,
					token.Position - 1,
					token.IsOpen,
					token.Link,
					token.Value));
			}
			return result;
		}

		/// <summary>
		/// Walks tokens in list order, so it expects them sorted by position, and stops at the
		/// first one beyond position. The result is the open state of the last token of the type at
		/// or before position. With an open at 3 and a close at 8, position 5 gives true, while 8
		/// and 2 give false.
		/// </summary>
		internal static bool _x___x_x_____x_____x___(MarkupType type, int position, List<MarkupTag> tokens)
		{
			bool isOpen = false;
			foreach(var token in tokens) {
				if(token.Position > position)
					break;
				if(token.Type == type)
					isOpen = token.IsOpen;
			}
			return isOpen;
		}

		/// <summary>
		/// Masks escapes without changing the string's length. Code spans and link targets are
		/// collected first, the link targets with a marker length of 2. Then each backslash outside
		/// them that is followed by an escapable character has that character overwritten with the
		/// mask character, so later regex passes ignore it while indexes stay valid.
		/// </summary>
		public static string ___xxxxxx_____x__xx____x(string text) {
			MarkdownLineParser.LineCodeSpanList ranges = FindCodeSpans(text);

			foreach(Match match in __x______x__xxx___xx_x_x.Matches(text)) {
				int start = match.Groups[2].Index;
				int end = start + match.Groups[2].Length;
				ranges.Add(start, end, 2);
			}

			char[] characters = text.ToCharArray();
			for(int i = 1; i < characters.Length; i++) {
				// The range test is on the backslash's index (i - 1), and Contains counts both
				// span ends as inside.
				if(characters[i - 1] == '\\' && EscapableCharacters.Contains(characters[i]) && !ranges.Contains(i - 1)) {
					characters[i] = ______x_x_______xxxxxx_;
					// Skips the character just masked so it cannot act as the backslash of another
					// escape.
					i++;
				}
			}

			return new string(characters);
		}

		/// <summary>
		/// Removes each backslash that is followed by an escapable character and keeps the
		/// character itself. A backslash in the last position is always kept.
		/// </summary>
		public static string Unescape(string text)
		{
			StringBuilder builder = new StringBuilder();
			char[] characters = text.ToCharArray();
			for(int i = 0; i < characters.Length; i++) {
				// Both characters of a pair are examined independently, so in a run of backslashes
				// each one is judged only by the character after it.
				if(i >= characters.Length - 1 || characters[i] != '\\' || !EscapableCharacters.Contains(characters[i + 1]))
					builder.Append(characters[i]);
			}
			return builder.ToString();
		}

		/// <summary>
		/// Puts a backslash before every escapable character except space. With keepSome,
		/// characters listed in UnescapedCharacters are also left bare.
		/// </summary>
		public static string Escape(string text, bool keepSome)
		{
			StringBuilder builder = new StringBuilder();
			for(int i = 0; i < text.Length; i++) {
				if(text[i] != ' ' && EscapableCharacters.Contains(text[i]))
					if(!keepSome || !UnescapedCharacters.Contains(text[i]))
						builder.Append('\\');
				builder.Append(text[i]);
			}

			return builder.ToString();
		}

		public static bool _xxxx_x__x__x_xx__xx_x__(char character)
		{
			return SpecialCharacters.Contains(character);
		}

		/// <summary>
		/// Scans for backtick runs and pairs each one with the next run of exactly the same length,
		/// adding a span for the content between them. For "a``b``c" the opening run is at 1 with
		/// count 2 and the closing run is found at 4, giving Start 3, End 4 and MarkerLength 2. An
		/// opening run with no match is skipped and the scan continues after it.
		/// </summary>
		public static MarkdownLineParser.LineCodeSpanList FindCodeSpans(
			string text)
		{
			MarkdownLineParser.LineCodeSpanList ranges = new MarkdownLineParser.LineCodeSpanList();
			// Two fixed texts end the search at once with no spans: one exact three-character
			// line, and any longer line starting with another three-character string that has no
			// backtick after index 3.
			if(text == DecodeString("els", "") || text.Length > 3 && text.StartsWith(DecodeString("ipw", "")) && text.IndexOf('`', 3) == -1) {
				return ranges;
			}

			int searchFrom = 0;
			while(true) {
				int firstBackQuote = text.IndexOf('`', searchFrom);
				if(firstBackQuote == -1)
					break;

				// \` is valid
				if(firstBackQuote > 0 && text[firstBackQuote - 1] == '\\') {
					// Only the first backtick of a run is tested for a preceding backslash.
					searchFrom = firstBackQuote + 1;
					continue;
				}

				searchFrom = firstBackQuote;

				// Count how many starting backticks there are and find an end that matches exactly
				int count = 1;
				for(; searchFrom + count < text.Length; count++) {
					if(text[searchFrom + count] != '`')
						break;
				}

				string searchFor = new string('`', count);
				searchFrom = searchFrom + count;

				// IndexOf searches for the string, so a longer run also matches at its first
				// backticks: a two-backtick opener pairs with the start of a later four-backtick
				// run.
				int secondBackQuote = text.IndexOf(searchFor, searchFrom);
				if(secondBackQuote != -1) {
					// When no closing run exists searchFrom is already past the opening run, so
					// the next pass starts from there and the loop still ends.
					ranges.Add(firstBackQuote + searchFor.Length, secondBackQuote, searchFor.Length);

					searchFrom = secondBackQuote + searchFor.Length;
				}
			}

			return ranges;
		}

		/// <summary>
		/// Builds the working string as prefix, one separator character, text, one separator and
		/// suffix; every token position below is an index into it. Each pass records tokens and
		/// then overwrites what it matched with filler of the same length, so later passes cannot
		/// match inside it. The result is sorted before it is returned.
		/// </summary>
		public static List<MarkupTag> ____________xxxx___xx___(string text, string prefix, string suffix, LineType style, int level, int keyLength, MarkupDefinition[] markups, bool markdown, bool ignoreSpacing, int cursor) {
			char[] characters = text.ToCharArray();

			bool insideQuote = false;
			for(int i = 0; i < characters.Length; i++) {
				if(characters[i] == '\uF408') {
					insideQuote = !insideQuote;
				} else if(insideQuote && EscapableCharacters.Contains(characters[i]) && characters[i] != ' ') {
					characters[i] = _x_xxxxxxx_xxxxxxx__x_x;
				}
			}
			text = new string(characters);

			string working = prefix + DecodeString("Ó", "") + text + DecodeString("¥", "\r\\á:Æ\u000F\"\u009BÉ}") + suffix;
			// original keeps an unmasked copy, so later passes can read the real characters of a
			// region that working has already overwritten.
			string original = working;

			// Shifts the caller's cursor into working coordinates; the default of -1 lands just
			// before the first character of text.
			cursor = cursor + (prefix + DecodeString("1", ";¡\u001F\u0015¢!ÃC")).Length;

			List<MarkupTag> tokens = new List<MarkupTag>();
			// Code lines never get markdown parsing; only the private-use definitions in the array
			// still apply to them.
			if(style == LineType.Code)
				markdown = false;
			// One entry per replaced link-finder match: where it started and how many characters
			// shorter the replacement made it. Every later token receives this list.
			List<Tuple<int, int>> removedSections = new List<Tuple<int, int>>();
			if(markdown && !_x_xxx_xx_xx__x__x_xxxx(text)) {
				// Each match is shortened to InlineCodeReplacement in working. Group 2's text,
				// taken from original, becomes the opening token's Value, and when it begins with
				// one of three prefixes only its first word is kept. The opening token sits two
				// characters before group 1 and the closing one just after group 2.
				var codeSpans = MarkdownLinkFinder.FindMatches(working);
				if(codeSpans.Any()) {
					StringBuilder builder = new StringBuilder();
					int copied = 0;
					foreach(var span in codeSpans) {
						string language = original.Substring(span._xx_xxx_x_xxxxxxx_x___xx[2].___x__x__xx_x_x__x__x_x_, span._xx_xxx_x_xxxxxxx_x___xx[2]._xx_____xx_x_____x__xx_);

						if(language.StartsWith(DecodeString("ÍØÇÊûçà", "\u0011t·h'RVÈ"), StringComparison.OrdinalIgnoreCase) || language.StartsWith(DecodeString("", "ugj\"¶ØÈ9á¼³"), StringComparison.OrdinalIgnoreCase) || language.StartsWith(DecodeString("\u0090\u009Awk+", ""), StringComparison.OrdinalIgnoreCase)) {
							string[] words = language.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
							if(words.Length != 0)
								language = words[0];
						}

						tokens.Add(new MarkupTag(MarkupType._x_xx_x_x_x________xx__x, span._xx_xxx_x_xxxxxxx_x___xx[1].___x__x__xx_x_x__x__x_x_ - 2, true, null, language));
						tokens.Add(new MarkupTag(MarkupType._x_xx_x_x_x________xx__x, span._xx_xxx_x_xxxxxxx_x___xx[2].___x__x__xx_x_x__x__x_x_ + span._xx_xxx_x_xxxxxxx_x___xx[2]._xx_____xx_x_____x__xx_ + 1, false, null, null));

						// Group positions come from original, which stays unchanged during this
						// loop, so each match is still located correctly after earlier ones were
						// replaced.
						builder.Append(working.Substring(copied, span.____xxxxx__x____xx__x_x - copied));
						builder.Append(InlineCodeReplacement);
						copied = span.____xxxxx__x____xx__x_x + span._x_xx__xxxx___x_xxx_x_x_;

						removedSections.Add(new Tuple<int, int>(span.____xxxxx__x____xx__x_x, span._x_xx__xxxx___x_xxx_x_x_ - InlineCodeReplacement.Length));
					}
					builder.Append(working.Substring(copied));
					working = builder.ToString();
					// original is updated to the shortened string, so the later image and
					// auto-link passes read from the same coordinates as working.
					original = working;
				}

				// For each backtick span, a content token pair covers Start to End and hidden
				// pairs cover the opening and closing runs. Escapable characters inside the
				// content are replaced by the mask character while the length is kept.
				MarkdownLineParser.LineCodeSpanList codeRanges = FindCodeSpans(working);
				if(codeRanges.Ranges.Count > 0) {
					StringBuilder builder = new StringBuilder();
					int copied = 0;
					foreach(MarkdownLineParser.LineCodeSpan range in codeRanges.Ranges) {
						tokens.Add(new MarkupTag(MarkupType._x__xxx___xxx_x____x_x_x, range.Start, removedSections, true, null, null));
						tokens.Add(new MarkupTag(MarkupType._x__xxx___xxx_x____x_x_x, range.End, removedSections, false, null, null));
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, range.Start - range.MarkerLength, removedSections, true, null, null));
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, range.Start, removedSections, false, null, null));
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, range.End, removedSections, true, null, null));
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, range.End + range.MarkerLength, removedSections, false, null, null));

						builder.Append(working.Substring(copied, range.Start - copied));

						for(int i = range.Start; i < range.End; i++) {
							char character = working[i];
							if(EscapableCharacters.Contains(character))
								builder.Append(______x_x_______xxxxxx_);
							else
								builder.Append(working[i]);
						}

						copied = range.End;
					}
					builder.Append(working.Substring(copied));
					working = builder.ToString();
				}

				// Each link target, in group 2, gets one of two token types. The type depends on
				// whether the cursor lies inside it, end inclusive, and in the cursor case a
				// one-character token pair is added for each tab in the target. Hidden pairs then
				// cover a stretch before start and after end whose width is the length of
				// ____xxxxxx_x_____x_____x.
				foreach(Match linkMatch in __x______x__xxx___xx_x_x.Matches(working)) {
					int start = linkMatch.Groups[2].Index;
					int end = start + linkMatch.Groups[2].Length;

					_x__xxx__xx_xx_____xxx_ link = new _x__xxx__xx_xx_____xxx_()
					{Expression = linkMatch.Groups[2].Value};

					// A cursor of -1 from the caller becomes a non-negative value only when the
					// prefix is non-empty, and it matches a link only when it falls inside the
					// target.
					if(cursor >= start && cursor <= end) {
						tokens.Add(new MarkupTag(MarkupType._x_x__xxx_xxx_____x_, start, removedSections, true, null, link.__xx_xx____x_xx_xxx____x));
						tokens.Add(new MarkupTag(MarkupType._x_x__xxx_xxx_____x_, end, removedSections, false, null, null));

						for(int i = 0; i < link.Expression.Length; i++) {
							if(link.Expression[i] == '\t') {
								tokens.Add(new MarkupTag(MarkupType._x_xxxx_xx__x_x__xx, start + i, removedSections, true, null, null));
								tokens.Add(new MarkupTag(MarkupType._x_xxxx_xx__x_x__xx, start + i + 1, removedSections, false, null, null));
							}
						}
					} else {
						tokens.Add(new MarkupTag(MarkupType.______x_____x____xx_x__, start, removedSections, true, null, link.__xx_xx____x_xx_xxx____x));
						tokens.Add(new MarkupTag(MarkupType.______x_____x____xx_x__, end, removedSections, false, null, null));
					}

					tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, start - ____xxxxxx_x_____x_____x.Length, removedSections, true, null, null));
					tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, start, removedSections, false, null, null));
					tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, end, removedSections, true, null, null));
					tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, end + ____xxxxxx_x_____x_____x.Length, removedSections, false, null, null));

					// Keep the string length but avoid further pattern matching
					working = working.Remove(start) + new string('x', end - start) + working.Substring(end);
				}

				// Backslashes hide the next character if it's a special character
				for(int i = 0; i < working.Length - 1; i++) {
					// codeRanges was found before the link targets were overwritten, so escapes
					// inside code spans stay visible while those in link targets are already
					// filler.
					if(!codeRanges.Contains(i) && working[i] == '\\' && EscapableCharacters.Contains(working[i + 1])) {
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, i, removedSections, true, null, null));
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, i + 1, removedSections, false, null, null));
						i++;
					}
				}

				// Masks the escaped characters themselves, so the markup search below cannot treat
				// them as markers.
				working = ___xxxxxx_____x__xx____x(working);
			}

			// Index in working just after the first keyLength characters of text, skipping the
			// prefix and the leading separator. Those keyLength characters are hidden as one span.
			int keyStart = prefix.Length + 1 + keyLength;

			if(keyLength > 0) {
				tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, keyStart - keyLength, removedSections, true, null, null));
				tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, keyStart, removedSections, false, null, null));
			}

			// Headings only count when markdown parsing is on; a heading gets a whole-line token
			// pair, a hidden span over its level markers and a hidden span over the next
			// character.
			int headerLevel = markdown ? GetHeadingLevel(style) : 0;
			// The inline markup search starts keyLength characters into working and moves further
			// in for heading and bullet markers below.
			int searchStart = keyLength;
			int tabs = CountLeadingTabs(text.Substring(keyLength));
			if(markdown) {
				if(headerLevel > 0) {
					tokens.Add(new MarkupTag(MarkupType._x_xxx___x__xx___xx__x__, keyStart, removedSections, true, null, null));
					tokens.Add(new MarkupTag(MarkupType._x_xxx___x__xx___xx__x__, keyStart + text.Length, removedSections, false, null, null));

					tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, keyStart, removedSections, true, null, null));
					tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, keyStart + headerLevel, removedSections, false, null, null));
					tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, keyStart + headerLevel, removedSections, true, null, null));
					tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, keyStart + headerLevel + 1, removedSections, false, null, null));

					searchStart += headerLevel + 1;
				}
				else if(style == LineType.BulletOrdered) {
					// The marker token covers the digits plus two more characters. For "12. x"
					// with no key or tabs, numberLength is 2 and the token runs from keyStart to
					// keyStart + 4. searchStart moves past the digits, one more character and the
					// tabs.
					int numberLength = ParseOrderedNumber(text.Substring(keyLength + tabs)).ToString().Length;
					tokens.Add(new MarkupTag(MarkupType.____xxxx_xx_x_x__xx_xxx_, keyStart + tabs, removedSections, true, null, null));
					tokens.Add(new MarkupTag(MarkupType.____xxxx_xx_x_x__xx_xxx_, keyStart + tabs + numberLength + 2, removedSections, false, null, null));

					searchStart += numberLength + 1 + tabs;
				}
				else if(IsBullet(style)) {
					// The other bullet styles mark a single character after the tabs, and the
					// markup search then skips two characters plus the tabs.
					tokens.Add(new MarkupTag(MarkupType._x__xxx_x__xx__x_xx_xx_, keyStart + tabs, removedSections, true, null, null));
					tokens.Add(new MarkupTag(MarkupType._x__xxx_x__xx__x_xx_xx_, keyStart + tabs + 1, removedSections, false, null, null));

					searchStart += 2 + tabs;
				}
				else {
					// Rule lines return here, so they receive no tab, emoji, symbol, marker or
					// inline markup tokens.
					if(style == LineType.HR) {
						tokens.Add(new MarkupTag(MarkupType.____x__x__xx____x_xxx___, keyStart, removedSections, true, null, null));
						tokens.Add(new MarkupTag(MarkupType.____x__x__xx____x_xxx___, keyStart + text.Length, removedSections, true, null, null));
						return tokens;
					}
					// Lines with this prefix are hidden as a whole and returned at once without
					// further parsing.
					if(_x_xxx_xx_xx__x__x_xxxx(text)) {
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, keyStart, removedSections, true, null, null));
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, keyStart + text.Length, removedSections, false, null, null));
						return tokens;
					}
				}
			}

			// Leading tabs after the key get their own token pair, even when markdown parsing is
			// off.
			if(tabs > 0) {
				tokens.Add(new MarkupTag(MarkupType._x____x_x_x___x_x____x, keyStart, removedSections, true, null, null));
				tokens.Add(new MarkupTag(MarkupType._x____x_x_x___x_x____x, keyStart + tabs, removedSections, false, null, null));
			}

			// The presence of any of these four private-use characters anywhere in working marks
			// the whole line, from the key through the end of text.
			if(working.Contains('\uF401') || working.Contains('\uF402') || working.Contains('\uF400') || working.Contains('\uF403')) {
				tokens.Add(new MarkupTag(MarkupType._x_xx_xxxxx__x_x_xx____, keyStart - keyLength, removedSections, true, null, null));
				tokens.Add(new MarkupTag(MarkupType._x_xx_xxxxx__x_x_xx____, keyStart + text.Length, removedSections, false, null, null));
			}

			// Emoji, symbol and marker finders run on working after the masking above, so
			// characters already overwritten are not reported again; each hit becomes an open and
			// close token pair.
			WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx._xx_xxx___xx_x_x__x_____.FindEmoji(working,
				new WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx.TargetCharacterTypeFound((int foundAt, int foundLength) => {
					tokens.Add(new MarkupTag(MarkupType._____x_xx_x__x__xx_xx_xx, foundAt, removedSections, true, null, null));
					tokens.Add(new MarkupTag(MarkupType._____x_xx_x__x__xx_xx_xx, foundAt + foundLength, removedSections, false, null, null));
				}));

			WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx._xx_xxx___xx_x_x__x_____.FindSymbols(working,
				new WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx.TargetCharacterTypeFound((int foundAt, int foundLength) => {
					tokens.Add(new MarkupTag(MarkupType.__x_xxx_xx_x_____x___xx, foundAt, removedSections, true, null, null));
					tokens.Add(new MarkupTag(MarkupType.__x_xxx_xx_x_____x___xx, foundAt + foundLength, removedSections, false, null, null));
				}));

			MarkdownMarkerCharacters.FindMarkers(working,
				new WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx.TargetCharacterTypeFound((int foundAt, int foundLength) => {
					tokens.Add(new MarkupTag(MarkupType._x_xxxx_x__x__xx__x_x_x, foundAt, removedSections, true, null, null));
					tokens.Add(new MarkupTag(MarkupType._x_xxxx_x__x__xx__x_x_x, foundAt + foundLength, removedSections, false, null, null));
				}));

			if(markdown) {
				// Embeds, images, tags and keywords only apply to markdown parsing; each pass
				// below runs on the output of the one before.
				MatchCollection matches = _____xxxxxxx_x____xxx_x_.Matches(working);
				if(matches.Count > 0) {
					foreach(Match embed in matches) {
						tokens.Add(new MarkupTag(MarkupType.____x__x_xxx__x_xx__x_x_, embed.Groups[0].Index, removedSections, true, null, null));
						tokens.Add(new MarkupTag(MarkupType.____x__x_xxx__x_xx__x_x_, embed.Groups[0].Index + embed.Groups[0].Length, removedSections, false, null, null));
					}
				}

				var images = ImageMarkupFinder.FindMatches(working);
				if(images.Count > 0) {
					// Only the location part, group 2, is blanked with spaces. The title stays in
					// working, so the markup passes below can still find formatting inside it.
					char[] masked = working.ToArray();
					foreach(var image in images) {
						for(int i = image._xx_xxx_x_xxxxxxx_x___xx[2].___x__x__xx_x_x__x__x_x_; i < image._xx_xxx_x_xxxxxxx_x___xx[2].___x__x__xx_x_x__x__x_x_ + image._xx_xxx_x_xxxxxxx_x___xx[2]._xx_____xx_x_____x__xx_; i++) {
							masked[i] = ' ';
						}

						// The location is read from original because working may already have
						// filler in it, and only its first space-separated word is kept.
						string location = original.Substring(image._xx_xxx_x_xxxxxxx_x___xx[2].___x__x__xx_x_x__x__x_x_, image._xx_xxx_x_xxxxxxx_x___xx[2]._xx_____xx_x_____x__xx_);
						string[] parts = location.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						if(parts.Length != 0)
							location = parts[0];

						int titleStart = image._xx_xxx_x_xxxxxxx_x___xx[1].___x__x__xx_x_x__x__x_x_;
						int titleEnd = image._xx_xxx_x_xxxxxxx_x___xx[1].___x__x__xx_x_x__x__x_x_ + image._xx_xxx_x_xxxxxxx_x___xx[1]._xx_____xx_x_____x__xx_ + 1;
						// The location length is the whole match minus the title and two
						// characters, which leaves the span that follows the title's closing
						// character.
						int locationLength = image._x_xx__xxxx___x_xxx_x_x_ - (image._xx_xxx_x_xxxxxxx_x___xx[1]._xx_____xx_x_____x__xx_ + 2);

						// A hidden character before the title, the title span, a hidden character
						// after it and then the location span; the three opening tokens carry the
						// location as their Link.
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, titleStart - 1, removedSections, true, location, null));
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, titleStart, removedSections, false, null, null));
						tokens.Add(new MarkupTag(MarkupType.___x_x__x_xxx____xxx_, titleStart, removedSections, true, location, null));
						tokens.Add(new MarkupTag(MarkupType.___x_x__x_xxx____xxx_, titleEnd - 1, removedSections, false, null, null));
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, titleEnd - 1, removedSections, true, location, null));
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, titleEnd, removedSections, false, null, null));
						tokens.Add(new MarkupTag(MarkupType._xxxx__xxxxxxxx____x_x, titleEnd, removedSections, true, location, null));
						tokens.Add(new MarkupTag(MarkupType._xxxx__xxxxxxxx____x_x, titleEnd + locationLength, removedSections, false, null, null));
					}
					working = new string(masked);
				}

				// Tags keep their first and last characters in working but have their interior
				// blanked. The whole tag is hidden, and a tag token carries capture group 1 as its
				// Value.
				matches = __xxxx_x_xxx__xxxxxxx.Matches(working);
				if(matches.Count > 0) {
					char[] masked = working.ToArray();
					foreach(Match tag in matches) {
						for(int i = tag.Groups[0].Index + 1; i < tag.Groups[0].Index + tag.Groups[0].Length - 1; i++) {
							masked[i] = ' ';
						}

						string value = tag.Groups[1].Value;
						int index = tag.Groups[0].Index;
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, index, removedSections, true, null, null));
						tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, index + tag.Groups[0].Length, removedSections, false, null, null));
						tokens.Add(new MarkupTag(MarkupType.__x_xxx__xxx_xx___xx_xx_, index, removedSections, true, null, value));
						tokens.Add(new MarkupTag(MarkupType.__x_xxx__xxx_xx___xx_xx_, index + tag.Groups[0].Length, removedSections, false, null, null));
					}
					working = new string(masked);
				}

				// Keyword matches are not masked, so later markup searches can still match inside
				// them.
				matches = KeywordRegex.Matches(working);
				if(matches.Count > 0) {
					foreach(Match keyword in matches) {
						int index = keyword.Groups[0].Index;
						tokens.Add(new MarkupTag(MarkupType._x___x___x___xxxx_x__xx, index, removedSections, true, null, null));
						tokens.Add(new MarkupTag(MarkupType._x___x___x___xxxx_x__xx, index + keyword.Groups[0].Length, removedSections, false, null, null));
					}
				}
			}

			// The auto-link passes run when markdown is on, or even on plain text when the
			// AutoLinksAlways setting is on.
			if(markdown || MarkdownParserSettings.AutoLinksAlways) {
				if(working.Length < MaxQuotedLength) {
					MatchCollection quotes = MarkdownRegexHelper._xx_x___xx________xx____.Matches(working);
					if(quotes.Count > 0) {
						char[] masked = working.ToArray();
						foreach(Match quote in quotes) {
							// The Link is the match without its first character, unescaped.
							// Masking the whole match with 'x' keeps later link patterns from
							// matching it again.
							string quoted = working.Substring(quote.Index + 1, quote.Length - 1);
							quoted = Unescape(quoted);

							for(int i = quote.Index; i < quote.Index + quote.Length; i++)
								masked[i] = 'x';

							tokens.Add(new MarkupTag(MarkupType.__xx_x_xxx___x____x____, quote.Index + 1, removedSections, true, quoted, null));
							tokens.Add(new MarkupTag(MarkupType.__xx_x_xxx___x____x____, quote.Index + quote.Length, removedSections, false, null, null));
						}
						working = new string(masked);
					}

					// Two more patterns run only under the ExtendedAutoLinks setting. Each turns
					// its match into a Link by prepending a fixed string to the text read from
					// original, then masks the matched characters.
					if(MarkdownParserSettings.ExtendedAutoLinks) {
						quotes = MarkdownRegexHelper._xx_x_xxxx_xx_x___x_x.Matches(working);
						if(quotes.Count > 0) {
							char[] masked = working.ToArray();
							foreach(Match quote in quotes) {
								int start = quote.Groups[1].Index;
								int length = quote.Groups[1].Length;

								string target = DecodeString("\u0019\u001Aëåäø¤", "g\\\u0098\u0018Y ") + original.Substring(start, length);
								target = Unescape(target);

								for(int i = start; i < start + length; i++)
									masked[i] = 'x';

								tokens.Add(new MarkupTag(MarkupType.__xx_x_xxx___x____x____, start, removedSections, true, target, null));
								tokens.Add(new MarkupTag(MarkupType.__xx_x_xxx___x____x____, start + length, removedSections, false, null, null));
							}
							working = new string(masked);
						}

						quotes = MarkdownRegexHelper.______x_xxx_xxx_xxxxxx_.Matches(working);
						if(quotes.Count > 0) {
							char[] masked = working.ToArray();
							foreach(Match quote in quotes) {
								// Surrounding white space is excluded from the token by locating
								// the trimmed value inside the match.
								string trimmed = quote.Value.Trim();
								int offset = quote.Value.IndexOf(trimmed);
								int start = quote.Index + offset;
								int length = trimmed.Length;
								string target = DecodeString("\u0088ag(", "") + original.Substring(start, length);
								target = Unescape(target);

								for(int i = start; i < start + length; i++)
									masked[i] = 'x';

								tokens.Add(new MarkupTag(MarkupType.__xx_x_xxx___x____x____, start, removedSections, true, target, null));
								tokens.Add(new MarkupTag(MarkupType.__xx_x_xxx___x____x____, start + length, removedSections, false, null, null));
							}
							working = new string(masked);
						}
					}
				}
			}

			// Each definition is searched repeatedly from position until it fails, and only then
			// does the loop move to the next one, resetting position to searchStart. Definitions
			// not flagged as plain text are skipped when markdown is off.
			if(markups != null) {
				int markupIndex = 0;
				int position = searchStart;
				while(markupIndex < markups.Length) {
					MarkupDefinition markup = markups[markupIndex];
					string open = markup.Open;
					string close = markup.Close;
					if(markdown || markup.PlainText) {
						int openAt;
						int closeAt;
						bool closed;
						// Flags passed through decide word-edge checks, closing at a single
						// character, and whether whitespace next to symmetric markers is allowed.
						// The ignoreSpacing argument can turn that last check off for every
						// definition.
						if(_x__x_x_xxx_x_xxx__x_x_(working, open, close, position, markup.WordEdges, markup.CloseAtSpace, ignoreSpacing || markup.IgnoreSpacing, out openAt, out closeAt, out closed)) {
							// The markup type opens just after its opening marker and closes where
							// the closing marker begins; the markers themselves get hidden pairs.
							tokens.Add(new MarkupTag(markup.Type, openAt + open.Length, removedSections, true, null, null));
							tokens.Add(new MarkupTag(markup.Type, closeAt, removedSections, false, null, null));
							tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, openAt, removedSections, true, null, null));
							tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, openAt + open.Length, removedSections, false, null, null));
							// This one markup type also gets extra token pairs over its opening
							// and closing markers.
							if(markup.Type == MarkupType.__x___xx_______x____x_x_) {
								tokens.Add(new MarkupTag(MarkupType._____x_xxx___x__x_xxxxx_, openAt, removedSections, true, null, null));
								tokens.Add(new MarkupTag(MarkupType._____x_xxx___x__x_xxxxx_, openAt + open.Length, removedSections, false, null, null));
							}

							if(closed) {
								tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, closeAt, removedSections, true, null, null));
								tokens.Add(new MarkupTag(MarkupType.__x_x__xx_xxxx____x_x___, closeAt + close.Length, removedSections, false, null, null));
								if(markup.Type == MarkupType.__x___xx_______x____x_x_) {
									tokens.Add(new MarkupTag(MarkupType.___xx_x_____________xx__, closeAt, removedSections, true, null, null));
									tokens.Add(new MarkupTag(MarkupType.___xx_x_____________xx__, closeAt + close.Length, removedSections, false, null, null));
								}
							} else {
								// An unclosed span, one that ended at white space, punctuation or
								// the end of the text, has no closing marker to hide or overwrite.
								close = "";
							}

							// Symmetric markers resume the search one past the close. Asymmetric
							// ones resume just after the opening marker, so a nested pair of the
							// same type inside can still be found.
							if(open == close)
								position = closeAt + 1;
							else
								position = openAt + open.Length;

							// The matched markers are overwritten with the filler string, keeping
							// the length, so the same markers cannot match again and every earlier
							// position stays valid.
							StringBuilder builder = new StringBuilder();
							builder.Append(working.Substring(0, openAt));
							for(int i = 0; i < open.Length; i++)
								builder.Append(__xx_x____xxxxxxx_xxx_xx);

							int between = closeAt - (openAt + open.Length);
							builder.Append(working.Substring(openAt + open.Length, between));

							for(int i = 0; i < close.Length; i++)
								builder.Append(__xx_x____xxxxxxx_xxx_xx);

							builder.Append(working.Substring(closeAt + close.Length));
							working = builder.ToString();
						} else {
							markupIndex++;
							position = searchStart;
						}
					} else {
						markupIndex++;
						position = searchStart;
					}
				}
			}

			// Orders tokens by MarkupTag's own comparison; ResolveLinkCollisions depends on this
			// order to find adjacent tokens at the same position.
			tokens.Sort();

			ResolveLinkCollisions(tokens);

			return tokens;
		}

		/// <summary>
		/// After sorting, when an opening token of type _x_xx_x_x_x________xx__x directly follows
		/// an opening image-title or quoted-link token at the same position, it takes that token's
		/// Link. The token is rebuilt because the list holds new instances rather than edited ones.
		/// </summary>
		private static void ResolveLinkCollisions(List<MarkupTag> tokens)
		{
			for(int i = 1; i < tokens.Count; i++) {
				var previous = tokens[i - 1];
				var current = tokens[i];
				if(previous.Position == current.Position && previous.IsOpen && current.IsOpen && current.Type == MarkupType._x_xx_x_x_x________xx__x) {
					if(previous.Type == MarkupType.___x_x__x_xxx____xxx_ || previous.Type == MarkupType.__xx_x_xxx___x____x____) {
						tokens[i] = new MarkupTag(tokens[i].Type, tokens[i].Position, tokens[i].IsOpen, previous.Link, tokens[i].Value);
					}
				}
			}
		}

		/// <summary>
		/// Returns pairs of marker start and marker length for spans of one markup type, two
		/// entries per span, opening marker first. A span is reported only if no new token position
		/// reached while it was open had every hidden span closed. In practice that means its
		/// content is empty or entirely hidden.
		/// </summary>
		internal static List<Tuple<int, int>> FindTagRanges(MarkupType type, string text, LineType style, int level, int keyLength, MarkupDefinition[] markups)
		{
			List<Tuple<int, int>> result = new List<Tuple<int, int>>();
			var markup = markups
				.FirstOrDefault(candidate => candidate.Type == type);

			if(markup == null)
				return result;

			var markerLength = markup.Open.Length;

			List<MarkupTag> tokens = ____________xxxx___xx___(text, style, level, keyLength, markups, true, false, -1);
			int hiddenDepth = 0;
			int typeDepth = 0;
			bool suppressed = false;

			int lastPosition = 0;
			int openPosition = 0;
			int closePosition = 0;
			foreach(var token in tokens) {
				// The test runs once per distinct position, before the tokens at that position are
				// applied, so it sees the depths left by the previous position.
				if(token.Position > lastPosition) {
					lastPosition = token.Position;
					suppressed |= hiddenDepth == 0 && typeDepth > 0;
				}

				if(token.Type == MarkupType.__x_x__xx_xxxx____x_x___) {
					hiddenDepth += token.IsOpen ? 1 : -1;
				} else if(token.Type == type) {
					typeDepth += token.IsOpen ? 1 : -1;
					// A nested opening resets openPosition and clears suppressed, so with nesting
					// the reported opening marker is the innermost one.
					if(typeDepth > 0) {
						openPosition = lastPosition;
						suppressed = false;
					}
					else {
						closePosition = lastPosition;

						if(!suppressed) {
							result.Add(new Tuple<int, int>(openPosition - markerLength, markerLength));
							result.Add(new Tuple<int, int>(closePosition, markerLength));
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Default gives an empty string; each explicit alignment gives a shared leading string
		/// plus an alignment-specific part, and any other value throws.
		/// </summary>
		internal static string GetAlignmentStyle(_xx_xxxx__x___x_xx_x_x_x alignment) {
			if(alignment == _xx_xxxx__x___x_xx_x_x_x.Default)
				return "";

			string start = DecodeString("", "®¯ªZ\u0019U\u0004");
			switch(alignment) {
				case _xx_xxxx__x___x_xx_x_x_x.Left:
					return start + DecodeString("*(2/", "");

				case _xx_xxxx__x___x_xx_x_x_x.Center:
					return start + DecodeString("\\## >\u0010", "«ÉÝëxL");

				case _xx_xxxx__x___x_xx_x_x_x.Right:
					return start + DecodeString("", "Þ5'.è|V'1\u0013å");

				default:
					throw new Exception(DecodeString("\u0085½¬\u0080\u0084\u0086\u0092Ýoy`nHNFU\\0\"=7", "DÖ\u000F¢»£ÆË\u0080áê6\u009EA\u000CÖ"));
			}
		}

		/// <summary>
		/// Same mapping shape as GetAlignmentStyle, but each alignment returns one complete string
		/// with no shared leading part.
		/// </summary>
		internal static string GetAlignmentAttribute(_xx_xxxx__x___x_xx_x_x_x alignment) {
			if(alignment == _xx_xxxx__x___x_xx_x_x_x.Default)
				return "";

			switch(alignment) {
				case _xx_xxxx__x___x_xx_x_x_x.Left:
					return DecodeString("ßØ²\u00A0§»ñ\u0091\u0083\u0096\u0090t=o`hL", "\t}p»/\u000C\u0085DÕ");

				case _xx_xxxx__x___x_xx_x_x_x.Center:
					return DecodeString("ÌÉÝÑÔªñ³¬\u0094\u0088", "");

				case _xx_xxxx__x___x_xx_x_x_x.Right:
					return DecodeString("", "÷DþÍ:\u0091");

				default:
					throw new Exception(DecodeString("yYH$ :>A\u0002\u001A\u0005\tííûúÁÓÇÚÒ", "S¶ËZ\u0082¿\u00A0"));
			}
		}

		/// <summary>
		/// True when the marker equals any of the three explicit alignment markers; the empty
		/// Default marker never matches.
		/// </summary>
		internal static bool _x__xx_x___xx__x_xxxx_xx(string marker) {
			return marker == ________x____xxxx_xxxxx_ || marker == _xx_xxxxxxxxxxxx___x_xx || marker == _x_xx_x_x__x__x__x__x_x;
		}

		/// <summary>
		/// Tests the Left, Center and Right markers in that order, ignoring case, and strips only
		/// the first one found. With none, rest is the whole text and Default is returned.
		/// </summary>
		public static _xx_xxxx__x___x_xx_x_x_x ParseAlignment(string text, out string rest) {
			if(text.StartsWith(________x____xxxx_xxxxx_, StringComparison.OrdinalIgnoreCase)) {
				rest = text.Substring(________x____xxxx_xxxxx_.Length);
				return _xx_xxxx__x___x_xx_x_x_x.Left;
			}

			if(text.StartsWith(_xx_xxxxxxxxxxxx___x_xx, StringComparison.OrdinalIgnoreCase)) {
				rest = text.Substring(_xx_xxxxxxxxxxxx___x_xx.Length);
				return _xx_xxxx__x___x_xx_x_x_x.Center;
			}

			if(text.StartsWith(_x_xx_x_x__x__x__x__x_x, StringComparison.OrdinalIgnoreCase)) {
				rest = text.Substring(_x_xx_x_x__x__x__x__x_x.Length);
				return _xx_xxxx__x___x_xx_x_x_x.Right;
			}

			rest = text;
			return _xx_xxxx__x___x_xx_x_x_x.Default;
		}

		/// <summary>
		/// Rebuilds the leading markup of a line in a fixed form. The quote markers are copied
		/// exactly, code lines get a fixed four-character marker, the alignment marker is
		/// re-emitted, and bullets are rewritten with one character per indent level plus a fixed
		/// bullet marker. Headings are not included.
		/// </summary>
		internal static string GetLinePrefix(string text)
		{
			// out string rest declares its variable inline; leading is then everything the quote
			// markers took up, spaces included.
			CountQuoteLevels(text, out string rest);

			string leading = text.Substring(0, text.Length - rest.Length);

			if(IsCodeLine(rest))
				return leading + DecodeString("FMT[", "&a$º8É\u009Ad\tyÄ¨¡");

			string content;
			_xx_xxxx__x___x_xx_x_x_x alignment = ParseAlignment(rest, out content);

			string alignmentMarker = "";
			switch(alignment) {
				case _xx_xxxx__x___x_xx_x_x_x.Left:
					alignmentMarker = ________x____xxxx_xxxxx_;
					break;

				case _xx_xxxx__x___x_xx_x_x_x.Right:
					alignmentMarker = _x_xx_x_x__x__x__x__x_x;
					break;

				case _xx_xxxx__x___x_xx_x_x_x.Center:
					alignmentMarker = _xx_xxxxxxxxxxxx___x_xx;
					break;

				case _xx_xxxx__x___x_xx_x_x_x.Default:
					break;
			}

			int indent;
			// GetBulletType runs on the text after alignment, so indent counts the tabs that
			// follow the alignment marker.
			BulletKind bullet = GetBulletType(content, out indent);
			string bulletMarker = "";
			if(bullet != BulletKind.______x_x_x_x_x__xxx_xxx) {
				StringBuilder builder = new StringBuilder();
				for(int i = 0; i < indent; i++)
					builder.Append(DecodeString("¸", ""));
				switch(bullet) {
					case BulletKind.__x_x__xx____xxx__xx:
						builder.Append(DecodeString("2?", "\u0082Doábä\u001A"));
						break;
					case BulletKind._xx_xxxx_xx__x_x_x_xxxx:
					case BulletKind.__xxxx_xx___xx_x_xx___x:
						builder.Append(DecodeString("ÌÈ", "P½Øúä\u00A0-º\u0083@\u0007{"));
						break;
					case BulletKind.______xx_xx_xx__x_xxx_xx:
						// content can still start with tabs, but ParseOrderedNumber's int.TryParse
						// skips leading white space. The number is re-emitted without leading
						// zeros, so "007." becomes 7 followed by the fixed suffix.
						int number = ParseOrderedNumber(content);
						builder.Append($"{number}" + DecodeString("áö", "ÖGfK\u001Dø_\u0001ÔGDÔ"));
						break;
				}
				bulletMarker = builder.ToString();
			}

			return leading + alignmentMarker + bulletMarker;
		}

		/// <summary>
		/// Table rows always give 0. Otherwise the result is the rebuilt prefix's length, plus the
		/// heading marker width of level plus one when a heading follows the prefix.
		/// </summary>
		internal static int GetPrefixLength(string text)
		{
			if(IsTableRow(text, out _))
				return 0;

			string prefix = GetLinePrefix(text);
			// The length of the rebuilt prefix is used as an index into the original text, so this
			// works only where both prefixes have the same width.
			int headerLevel = GetHeadingLevel(text.Substring(prefix.Length));
			if(headerLevel > 0) return prefix.Length + headerLevel + 1;
			return prefix.Length;
		}

		/// <summary>
		/// Adds up the quote and alignment width from ParseLineType, then the tabs right after it,
		/// then GetPrefixLength of the remainder. Quote width 2, one tab and a marker of 2 give 5,
		/// with content being everything after those 5 characters.
		/// </summary>
		internal static int __x_______x__x__x_x_x__x(string text, out string content)
		{
			ParseLineType(text, false, out _, out _, out int prefixLength, out _, null);

			int tabs = 0;
			for(; prefixLength + tabs < text.Length && text[prefixLength + tabs] == '\t'; tabs++) {
			}

			text = text.Substring(prefixLength + tabs);
			int markerLength = GetPrefixLength(text);
			content = text.Substring(markerLength);

			return prefixLength + tabs + markerLength;
		}

		/// <summary>
		/// Finds one markup span starting at searchStart. openAt is where the opening marker begins
		/// and closeAt where the span ends, which is where the closing marker begins when closed is
		/// true. It returns true when a close or end point was found.
		/// </summary>
		public static bool _x__x_x_xxx_x_xxx__x_x_(string text, string open, string close, int searchStart, bool checkEdges, bool bracketClose, bool ignoreSpacing, out int openAt, out int closeAt, out bool closed)
		{
			openAt = closeAt = -1;
			closed = false;
			bool asymmetric = close != open;
			// With bracketClose set and checkEdges clear, an opening marker must follow a
			// non-white-space character and cannot be at index 0.
			bool needsLeadingBreak = !checkEdges & bracketClose;

			// Keeps searching, ignoring case, until an opening marker passes every test or none is
			// left.
			while(openAt == -1) {
				openAt = text.IndexOf(open, searchStart, StringComparison.OrdinalIgnoreCase);
				if(openAt == -1) break;
				bool reject = false;

				// HasValidEdges is true when the marker is surrounded by word characters, so a
				// match inside a word is rejected.
				if(checkEdges && HasValidEdges(text, open, openAt)) {
					reject = true;
				}

				// For symmetric markers, white space straight after the opening marker rejects it
				// unless spacing is ignored.
				if(!asymmetric
				   && !ignoreSpacing
				   && openAt < text.Length - 1
				   && WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWhitespace(text[openAt + open.Length]))
					reject = true;

				if(needsLeadingBreak) {
					if(openAt == 0 ||
					   WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWhitespace(text[openAt - 1])) {
						reject = true;
					}
				}

				if(reject) {
					searchStart = openAt + open.Length;
					openAt = -1;
				}
			}
			// There must be room for a closing marker after the opening one. The search resumes at
			// openAt plus close's length, which for a symmetric marker is simply past the opening
			// marker.
			if((openAt != -1) && (openAt < text.Length - close.Length)) {
				searchStart = openAt + close.Length;

				if(bracketClose) {
					// The single-character scan below compares only close[0], so a longer closing
					// string throws here.
					if(close.Length != 1)
						throw new Exception(DecodeString("VC[[RLe 64\u0006\u001C\u0007V\u0010ñøæ¹ÂÂ\u008E\u0084\u009C´¢´¶ÿ\u0083\u0083\u0090\u0092mmXkPVY]T,(<", "LWÐ¦\u001AfÞt-."));
					// Remembers the latest punctuation seen since the opening. White space then
					// ends the span at that punctuation rather than at the white space, so in "ab,
					// cd" the span stops before the comma. A letter after the punctuation does not
					// clear it, so "a.b c" also ends before the dot.
					int fallback = -1;
					for(; searchStart < text.Length; searchStart++) {
						char character = text[searchStart];
						if(character == close[0]) {
							closeAt = searchStart;
							closed = true;
							break;
						}
						if(WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsPunctuation(character)) {
							fallback = searchStart;
						}
						else if(WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWhitespace(character)) {
							closed = false;

							if(fallback != -1) {
								closeAt = fallback;
								fallback = -1;
								break;
							}

							closeAt = searchStart;
							break;
						}
					}

					// Reaching the end without a closing character or white space ends the span at
					// the remembered punctuation, or else at the end of the text; either way
					// closed is false.
					if(closeAt == -1) {
						closed = false;
						if(fallback != -1) closeAt = fallback;
						else closeAt = text.Length;
					}
				}
				else {
					// closed is set before the search, so it stays true even when no close is
					// found; the return value is what tells callers the search failed.
					closed = true;
					while(closeAt == -1) {
						closeAt = text.IndexOf(close, searchStart, StringComparison.OrdinalIgnoreCase);

						if(closeAt == -1) {
							break;
						}

						bool reject = false;

						if(checkEdges && HasValidEdges(text, close, closeAt))
							reject = true;

						// Symmetric markers reject a close preceded by white space. Asymmetric
						// ones reject a close while more opening markers than closing ones lie
						// between the search start and it. With [ and ] in "[a[b]c]", the first ]
						// is skipped because "a[b" has one opening and no close, and the final ]
						// is taken.
						if(!asymmetric) {
							if(!ignoreSpacing
							   && closeAt > 0
							   && WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWhitespace(text[closeAt - 1]))
								reject = true;
						}
						else {
							// The inner text starts at the current searchStart, which moves past
							// each rejected close, so only the stretch since the last rejected
							// close is counted.
							string inner = text.Substring(searchStart, closeAt - searchStart);
							int openCount = CountOccurrences(open, inner);
							int closeCount = CountOccurrences(close, inner);
							if(openCount > closeCount) {
								reject = true;
							}
						}

						if(reject) {
							searchStart = closeAt + close.Length;
							closeAt = -1;
						}
					}
				}
			}
			return !(closeAt == -1);
		}

		/// <summary>
		/// True when the characters just before and just after the tag are both word characters or,
		/// for a one-character tag, the tag character itself. Being at either end of the text makes
		/// that side false, so a tag at the start or end never counts as enclosed.
		/// </summary>
		private static bool HasValidEdges(string text, string tag, int position)
		{
			bool before = false;
			bool after = false;
			if(position > 0) {
				if(WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWordChar(text[position - 1])
				   || (text[position - 1] == tag[0] && tag.Length == 1))
					before = true;
			}

			if(position < text.Length - tag.Length) {
				if(WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses.IsWordChar(text[position + tag.Length])
				   || (text[position + tag.Length] == tag[0] && tag.Length == 1))
					after = true;
			}

			return before
				& after;
		}

		/// <summary>
		/// Counts overlapping occurrences: "aa" occurs twice in "aaa".
		/// </summary>
		private static int CountOccurrences(string tag, string text)
		{
			int count = 0;
			for(int i = 0; i <= (text.Length - tag.Length); i++) {
				if(text.Substring(i, tag.Length) == tag) {
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Builds a fresh style and fills only the properties named in the text; anything unnamed
		/// keeps HtmlTextStyle's defaults.
		/// </summary>
		public static HtmlTextStyle ParseStyle(string text)
		{
			HtmlTextStyle style = new HtmlTextStyle();
			ApplyStyle(style, text);
			return style;
		}

		/// <summary>
		/// Returns SKColor.Empty for any text that matches none of the shapes below. For the
		/// 9-character form the four hex pairs are read explicitly as red, green, blue and alpha,
		/// in that order.
		/// </summary>
		private static SKColor ParseColor(string text) {
			SKColor color = SKColor.Empty;
			if(text.StartsWith(DecodeString("\u001F`", ""))) {
				SKColor.TryParse(text.Substring(2), out color);
			} else if(text.StartsWith(DecodeString("$", ""))) {
				if(text.Length == 7) {
					SKColor.TryParse(text.Substring(1), out color);
				} else if(text.Length == 9) {
					try {
						// A bad hex pair throws inside the try and is caught, leaving the result
						// at SKColor.Empty.
						byte red = byte.Parse(text.Substring(1, 2), NumberStyles.HexNumber);
						byte green = byte.Parse(text.Substring(3, 2), NumberStyles.HexNumber);
						byte blue = byte.Parse(text.Substring(5, 2), NumberStyles.HexNumber);
						byte alpha = byte.Parse(text.Substring(7, 2), NumberStyles.HexNumber);
						color = new SKColor(red, green, blue, alpha);
					}
					catch {
					}
				}
			}

			return color;
		}

		/// <summary>
		/// Finds a seven-character marker, ignoring case, and the first terminator after it. The
		/// text between them is split into declarations on ';' and each declaration into name and
		/// value on ':'. Only four names are applied, so unknown names change nothing and the
		/// method can layer settings onto an existing style. Null text does nothing.
		/// </summary>
		public static void ApplyStyle(HtmlTextStyle style, string text) {
			if(text != null) {
				int start = text.IndexOf(DecodeString("N02><]E", "\u000E#\rþ9õ`ø\u0086õ"), StringComparison.OrdinalIgnoreCase);
				if(start != -1) {
					int end = text.IndexOf(DecodeString("9", "³ï\u0083ó"), start + 7, StringComparison.OrdinalIgnoreCase);
					if(end != -1) {
						string[] declarations = text.Substring(start + 7, end - (start + 7)).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
						foreach(string declaration in declarations) {
							string[] parts = declaration.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
							// Declarations with no ':' or with more than one, such as a value that
							// itself contains ':', are skipped whole.
							if(parts.Length == 2) {
								string name = parts[0].Trim().ToLower();
								string value = parts[1].Trim();
								switch(name) {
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
									default:
										break;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// True only when the link finder returns exactly one match and it covers the whole text
		/// from index 0 to the end; target is then group 2's value.
		/// </summary>
		public static bool __xxxxxx____xx__xx_xxxx_(string text, out string target)
		{
			var matches = MarkdownLinkFinder.FindMatches(text);
			if(matches.Count == 1 && matches[0].____xxxxx__x____xx__x_x == 0 && matches[0]._x_xx__xxxx___x_xxx_x_x_ == text.Length) {
				target = matches[0]._xx_xxx_x_xxxxxxx_x___xx[2].__xxxx___xx_x_x_x_xx__xx;
				return true;
			}
			target = null;
			return false;
		}

		public static bool ContainsLink(string text)
		{
			if(MarkdownLinkFinder.FindMatches(text).Count > 0)
				return true;
			return false;
		}

		/// <summary>
		/// Same whole-text rule as the link check above, with the image's group 1 as title and
		/// group 2 as location.
		/// </summary>
		public static bool __x____xxxx_x_x__x__x__(string text, out string title, out string location)
		{
			var matches = ImageMarkupFinder.FindMatches(text);
			if(matches.Count == 1 && matches[0].____xxxxx__x____xx__x_x == 0 && matches[0]._x_xx__xxxx___x_xxx_x_x_ == text.Length) {
				title = matches[0]._xx_xxx_x_xxxxxxx_x___xx[1].__xxxx___xx_x_x_x_xx__xx;
				location = matches[0]._xx_xxx_x_xxxxxxx_x___xx[2].__xxxx___xx_x_x_x_xx__xx;
				return true;
			}
			title = null;
			location = null;
			return false;
		}

		internal static void _xxxx_xx_xx_xx___x__x_x_(string text, LinkFound found)
		{
			foreach(var match in ImageMarkupFinder.FindMatches(text))
				found(match);
		}

		/// <summary>
		/// Escapes are masked first, keeping the length, so reported positions still fit the
		/// caller's text. Then link matches, tag, embed, keyword and replace matches, emphasis
		/// (group 8 only, unless skipped) and image locations are each reported. Overlapping
		/// reports are not merged.
		/// </summary>
		internal static void _x_xx__xx___x_xx__x_xx__(string text, bool skipEmphasis, TextFound found)
		{
			text = ___xxxxxx_____x__xx____x(text);

			ReportParsedMatches(text, found);

			ReportRegexMatches(text, found, __xxxx_x_xxx__xxxxxxx);
			ReportRegexMatches(text, found, _____xxxxxxx_x____xxx_x_);
			ReportRegexMatches(text, found, KeywordRegex);
			ReportRegexMatches(text, found, _xx________xx_x_xx___x);
			if(!skipEmphasis) {
				ReportRegexMatches(text, found, EmphasisRegex, 8);
			}

			foreach(var match in ImageMarkupFinder.FindMatches(text)) {
				// The location starts one character after the title group ends, and its length is
				// the match length minus the title length and two more.
				int start = match._xx_xxx_x_xxxxxxx_x___xx[1].___x__x__xx_x_x__x__x_x_ + match._xx_xxx_x_xxxxxxx_x___xx[1]._xx_____xx_x_____x__xx_ + 1;
				found(start, match._x_xx__xxxx___x_xxx_x_x_ - (match._xx_xxx_x_xxxxxxx_x___xx[1]._xx_____xx_x_____x__xx_ + 2), match._____xx__xx___xxx__x_x_);
			}
		}

		/// <summary>
		/// Run a regex over a string and call back for each match
		/// </summary>
		private static void ReportRegexMatches(string text, TextFound found, Regex regex, int group = -1)
		{
			foreach(Match match in regex.Matches(text)) {
				// For a group the start and length are the group's, but the value passed is still
				// the whole match's text.
				if(group != -1) {
					found.Invoke(match.Groups[group].Index, match.Groups[group].Length, match.Value);
				} else {
					found.Invoke(match.Index, match.Length, match.Value);
				}
			}
		}

		/// <summary>
		/// Run the parser over a string and call back for each match
		/// </summary>
		private static void ReportParsedMatches(string text, TextFound found, int group = -1)
		{
			// The only call in this class uses the default group, so whole-match start, length and
			// text are what callers receive.
			foreach(var match in MarkdownLinkFinder.FindMatches(text)) {
				if(group != -1) {
					found.Invoke(match._xx_xxx_x_xxxxxxx_x___xx[group].___x__x__xx_x_x__x__x_x_, match._xx_xxx_x_xxxxxxx_x___xx[group]._xx_____xx_x_____x__xx_, match._____xx__xx___xxx__x_x_);
				} else {
					found.Invoke(match.____xxxxx__x____xx__x_x, match._x_xx__xxxx___x_xxx_x_x_, match._____xx__xx___xxx__x_x_);
				}
			}
		}

		internal static bool ____xxxxx_xxx____xx_x_xx(string text)
		{
			return MarkdownLinkFinder.FindMatches(text).Count > 0;
		}

		public static string[] SplitCells(string text, bool keepBullets = false)
		{
			// Splits on capture group 1 of the separator regex, with the cell count limited by
			// MaxTableColumns.
			string[] lines = MarkdownRegexHelper.Split(TableSeparatorRegex, text, 1, MaxTableColumns);
			if(_xx_xx_x_x__x__xx_xx_xx.TryGetBlockMarker(text, out char? bullet) && !keepBullets) {
				for(int i = 0; i < lines.Length; i++) {
					if(!lines[i].Contains('\uF400'))
						lines[i] += bullet.Value.ToString();
				}
			}

			return lines;
		}

		public static int[] GetCellOffsets(string text, bool keepBullets = false)
		{
			string[] lines = SplitCells(text, keepBullets);
			// One extra slot that is never written, so the last entry stays 0; FindSegmentIndex
			// depends on that.
			int[] starts = new int[lines.Length + 1];
			int position = 0;
			for(int i = 0; i < lines.Length; i++) {
				starts[i] = position;
				position = position + lines[i].Length + 1; // Plus 1 for the line break
			}
			return starts;
		}

		/// <summary>
		/// Returns the cell whose range holds position. For starts [0, 3, 5, 0], position 4 gives
		/// 1. Position 6 matches nothing because the final bound is 0, so it falls back to the last
		/// cell, 2. With a single cell, starts [0, 0], position 0 gives -1 and any other position
		/// gives 0.
		/// </summary>
		public static int FindSegmentIndex(int[] starts, int position)
		{
			int line = -1;
			int last = starts.Length - 1;
			for(int i = 0; i < last; i++) {
				if((position >= starts[i]) && (position < starts[i + 1])) {
					line = i;
					break;
				}
			}

			if(line == -1) {
				if(position == 0)
					line = -1;
				else line = last - 1;
			}
			return line;
		}

		/// <summary>
		/// Out-of-range indexes return false rather than throw, and the comparison is ordinal:
		/// "abc".MatchesAt("bc", 1) is true, while index 2 is false because 2 + 2 exceeds 3.
		/// </summary>
		public static bool MatchesAt(this string text, string value, int index)
		{
			// Fail fast if out of boundaries or wrong char at start index.
			if(index < 0 || index + value.Length > text.Length)
				return false;
			return value == text.Substring(index, value.Length);
		}

		internal static string ____x__xx__xxxx_xx_xx(string text, out int index, out int length)
		{
			// The first span of this definition, markers included, is overwritten with the
			// filler's first character, keeping the length. A tag inside it is therefore not
			// found, and the index reported for a later tag still points into the caller's text.
			MarkupDefinition markup = _xx_x_xxx____x_x____x;
			if(_x__x_x_xxx_x_xxx__x_x_(text, markup.Open, markup.Close, 0, markup.WordEdges, markup.CloseAtSpace, markup.IgnoreSpacing, out int openAt, out int closeAt, out _)) {
				closeAt += markup.Close.Length;

				string before = text.Substring(0, openAt);
				string filler = new string(__xx_x____xxxxxxx_xxx_xx[0], closeAt - openAt);
				string after = text.Substring(closeAt);
				text = before + filler + after;
			}

			// Only the first tag match is returned; with none, index is -1, length 0 and the
			// result null.
			Match match = __xxxx_x_xxx__xxxxxxx.Match(text);
			if(!match.Success) {
				index = -1;
				length = 0;
				return null;
			}

			index = match.Index;
			length = match.Length;

			return match.Value;
		}

		/// <summary>
		/// Null when no tag is found; otherwise whatever MarkdownBlockLabel.Parse makes of the tag
		/// text.
		/// </summary>
		public static MarkdownBlockLabel ____x__xxx_x___xx___xx__(string text, out int index, out int length)
		{
			string tag = ____x__xx__xxxx_xx_xx(text, out index, out length);
			if(tag == null)
				return null;
			return MarkdownBlockLabel.Parse(tag);
		}

		/// <summary>
		/// Finds the anchored tag first and then looks inside that match only, adding the match's
		/// offset so index refers to the full text. When the anchored match fails, index and length
		/// are both -1.
		/// </summary>
		public static MarkdownBlockLabel _x__x__x__xxxxx___xx_x_x(string text, out int index, out int length)
		{
			index = -1;
			length = -1;
			Match match = __xxxxx_xxxxxxx__xxxxxxx.Match(text);
			if(!match.Success)
				return null;
			MarkdownBlockLabel result = ____x__xxx_x___xx___xx__(match.Value, out index, out length);
			index = index + match.Index;
			return result;
		}

		/// <summary>
		/// Reports each link's group 2 start and value in the order the link finder returns them.
		/// </summary>
		public static void ForEachLinkTarget(string text, Action<int, string> found)
		{
			foreach(var match in MarkdownLinkFinder.FindMatches(text)) {
				found(match._xx_xxx_x_xxxxxxx_x___xx[2].___x__x__xx_x_x__x__x_x_, match._xx_xxx_x_xxxxxxx_x___xx[2].__xxxx___xx_x_x_x_xx__xx);
			}
		}

		internal static void _xxx____x__x_x__xxx_x___(string text, Action<int, string> found)
		{
			foreach(var match in MarkdownLinkFinder.FindMatches(text)) {
				found(match.____xxxxx__x____xx__x_x, match._____xx__xx___xxx__x_x_);
			}
		}

		/// <summary>
		/// Rewrites every link whose target, with any '#' fragment removed, is not a URL and is not
		/// found as a file on its own, but is found when joined onto folder with a one-character
		/// separator. Those links get the folder prepended to the full target, fragment included.
		/// Every other link is rebuilt with its target unchanged. File.Exists resolves relative
		/// paths against the process's current directory.
		/// </summary>
		public static string _x_x_x____xx__xxx_xx_xxx(string text, string folder)
		{
			return MarkdownLinkFinder.Replace(text, match =>
			{
				string result;

				string target = match._xx_xxx_x_xxxxxxx_x___xx[2].__xxxx___xx_x_x_x_xx__xx;
				int hashIndex = target.IndexOf('#');
				string path = hashIndex == -1 ? target : target.Remove(hashIndex);
				if(
					!MarkdownRegexHelper.IsUrl(path)
					&& !File.Exists(path)
					&& File.Exists(folder + DecodeString("Ó", "\u0094+fÖ\u0011") + path)
				)
					result = DecodeString("ü¿", "ÏIèÛä{") + match._xx_xxx_x_xxxxxxx_x___xx[1].__xxxx___xx_x_x_x_xx__xx + DecodeString("P<", "\n\u001EÐ\u0014å´ö,â!\"÷V\u008A") + folder + DecodeString("ô", "¡c÷ÞØ\u0096¹~") + target + DecodeString("\u008C", "B\u0007\u0014H¼¥Ó¬§\u0001ðZé");
				else
					result = DecodeString("\u0016e", "aTZ'ú<LsXõ") + match._xx_xxx_x_xxxxxxx_x___xx[1].__xxxx___xx_x_x_x_xx__xx + DecodeString("6Z", "U«91©ÙýXÝS¿\u0093\u0091ä") + target + DecodeString("n", "Öx(Ï:Ö9");

				return result;
			}, -1, 0);
		}

		/// <summary>
		/// The text after quote, alignment, indent and bullet or heading marker, as measured by the
		/// method below.
		/// </summary>
		public static string _xxxx__xxxx_xx_xxxxx___x(string text, out LineType style, out string marker)
		{
			return text.Substring(_x__x_xxxx_x_xx_x_xxx__x(text, out style, out marker));
		}

		public static int _x__x_xxxx_x_xx_x_xxx__x(string text, out LineType style, out string marker)
		{
			_xx_xxxx__x___x_xx_x_x_x alignment;
			int prefixCount;
			int prefixLength;
			int indent;
			style = ParseLineType(text, false, out alignment, out prefixCount, out prefixLength, out indent, null);

			int markerLength = 0;
			if(style == LineType.BulletDone || style == LineType.BulletUnordered || style == LineType.BulletTodo) {
				markerLength = 2;
			} else if(style == LineType.BulletOrdered) {
				// For ordered bullets the width runs up to two characters past a two-character
				// terminator, measured from after the prefix and indent. With no prefix, one tab
				// of indent and the terminator at index 3, the width is 4 and the marker starts at
				// index 1.
				markerLength = text.IndexOf(DecodeString("Z[", "I=)ÄªG")) + 2 - prefixLength - indent;
			} else if(style >= LineType.H1 && style <= LineType.H6) {
				markerLength = (int)style - (int)LineType.H1 + 2;
			}

			if(markerLength > 0)
				marker = text.Substring(prefixLength + indent, markerLength);
			else
				marker = "";

			return markerLength + prefixLength + indent;
		}

		/// <summary>
		/// Same transform as the nested copy in LineCodeSpanList. Fields set in the static
		/// constructor are decoded once, but calls inside methods decode their string again on
		/// every call.
		/// </summary>
		private static string DecodeString(string encoded, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] characters = encoded.ToCharArray();
			for(int i = 0; i < characters.Length; i++) {
				characters[i] = (char)(characters[i] ^ (seed + i * 7) % 255);
			}
			return new string(characters);
		}
	}
}
