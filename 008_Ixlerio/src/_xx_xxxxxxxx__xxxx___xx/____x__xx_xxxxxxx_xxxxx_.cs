/*
 * Converts one document line into a line object holding per-character glyph records plus
 * zero-width marker records wherever the position matches one of three positions carried by the
 * cursor object. It first classifies the line (literal or not, bullet kind, indent, alignment).
 * Literal lines get one glyph per character. Other lines run through the organizer's layout, and
 * each resulting token is turned into glyphs that copy the token's style properties. Markers are
 * always inserted before the glyph at the same position. The only instance state used is the
 * organizer passed to the constructor, through which the document is reached.
 */
using System.Linq;
using Ixlerio._xxxx______x_xxxx_x_xxx;
using _x_xxxxxxxxxx_x__x__x_x__;
namespace Ixlerio._xx_xxxxxxxx__xxxx___xx
{
	public partial class ____x__xx_xxxxxxx_xxxxx_
	{
	    /// <summary>
	    /// Pairs an encoded literal with its key and decodes it through the shared table; the
	    /// comparison texts and the exception message below go through here.
	    /// </summary>
	    private static string __x___xx__xxx_x_xx_x__x_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
		private readonly IIxlerioOrganizer __x_____xxx__xxx________;
		/// <summary>
		/// Read through the organizer on every access, so it always reflects the organizer's
		/// current document rather than one captured at construction.
		/// </summary>
		private ___x_xx_xxx_x_x_x___x_x_ __x_x_xx___x_xx_xxx_xxx_ => __x_____xxx__xxx________._xx__xxx_____x_x__xxx__x;
		/// <summary>
		/// These values are read from static members once, when the instance is created; later
		/// changes to those members are not seen by this instance.
		/// </summary>
		private readonly string _____xxxxxx_x_xx___xxx_ = ____xxxx_x_x___x__x__.___xxx_xxxx___xx__xx___.__xx____xxx_x_xx_xxxx__;
		private readonly string ___xxx_x__x___x__xxxx = ____xxxx_x_x___x__x__.___x___x_x___xxxxxx_x.__xx____xxx_x_xx_xxxx__;
		private readonly string __xxxx___x________x_x_x_ = ____xxxx_x_x___x__x__.__xx_xxxxx_x_x__x_xx____.__xx____xxx_x_xx_xxxx__;
		private readonly string _x_xx__x___xxxxx_xxx__xx = ____xxxx_x_x___x__x__.__xx____xxxx_______x_x_x.__xx____xxx_x_xx_xxxx__;
		private readonly string _____xx_x_____xxx_xxx_x_ = ____xxxx_x_x___x__x__.__xx____xxxx_______x_x_x._xx__x__x_xxxx_xxx___xx;
		private readonly string __xx_xxxx_____x_xxx_x_xx = ____xxxx_x_x___x__x__.__x___xx___x___x_x___xx.__xx____xxx_x_xx_xxxx__;
		private readonly string ____x__xxxx_x_x_____xxx = ____xxxx_x_x___x__x__.__x___xx___x___x_x___xx._xx__x__x_xxxx_xxx___xx;
		private readonly string ___x_xxxx_x__x_x_xxx__x_ = ____xxxx_x_x___x__x__._____xxx_xx_x_xx___x_xx_.__xx____xxx_x_xx_xxxx__;
		private readonly string _x_x___xx__xx_xx______x_ = ____xxxx_x_x___x__x__.____xxx_xx__________xxx.__xx____xxx_x_xx_xxxx__;
		private readonly string __xxxx__x__x__xxx_x__xxx = ____xxxx_x_x___x__x__._xxxx_x__xx__xx_______xx;
		internal ____x__xx_xxxxxxx_xxxxx_(IIxlerioOrganizer organizer)
		{
			// No null check is made here, so a null organizer only fails when the document
			// property above is first read.
			__x_____xxx__xxx________ = organizer;
		}
		/// <summary>
		/// Literal lines return right after the literal flag is set, so their indent, marker width
		/// and alignment keep their default values.
		/// </summary>
		private ______xxxxxx_xxx_____x__ __x_x__x_x_xxx_x_x____x(string lineText, int lineIndex)
		{
			______xxxxxx_xxx_____x__ info = new ______xxxxxx_xxx_____x__();
			bool isLiteral = __x_x_xx___x_xx_xxx_xxx_.__x_x__xxxx__x_x_x_xxxxx(lineIndex);
			if (isLiteral)
			{
				info._x_xx___xxx__x_xxxxx_x__ = true;
				return info;
			}
			_x___x_xxxx__xxx_xx_ bulletKind;
			_x_xx_xxx_x___xx____xxx_ alignment;
			int indent;
			int contentStart;
			int markerWidth;
			// isLiteral is always false at this point because literal lines returned above; the
			// parser reports where the content begins after any marker.
			bulletKind = ____xxxx_x_x___x__x__._xx_______xx_xx__x___x__(lineText, isLiteral, out alignment, out indent, out contentStart, out markerWidth);
			info._x___xxx_x____xx_xx____ = indent;
			info._xxxxx___x_xxxx_x__x__xx = markerWidth;
			info._____x_xxx_x__xxxx_xx = alignment;
			string content = lineText.Substring(contentStart);
			// The document's per-line check is tested first, so a line it reports records no
			// bullet data even if the text begins with a marker.
			if (__x_x_xx___x_xx_xxx_xxx_._______xxxx___xx_x_x_x(lineIndex))
			{
				info.____x__x_xx_x__x_____xx_ = true;
			}
			else if (bulletKind == _x___x_xxxx__xxx_xx_.BulletOrdered)
			{
				info.__xxx_xxxx_x_x_x__xxxx_ = ____xxxx_x_x___x__x__._xx__x_x__________x___x(content);
			}
			else if (bulletKind == _x___x_xxxx__xxx_xx_.BulletTodo)
			{
				info._xxx_x__x_x_xx_x_xx____x = __x_xx__x_x________x__._xx_____x__x____xxxxx__x;
			}
			else if (bulletKind == _x___x_xxxx__xxx_xx_.BulletDone)
			{
				info._xxx_x__x_x_xx_x_xx____x = __x_xx__x_x________x__._x__x_x_x__x_xx__x_xx_x_;
			}
			else if (bulletKind == _x___x_xxxx__xxx_xx_.BulletUnordered)
			{
				info.__xxxxx_xx___xxxxxxx_x = true;
			}
			else
			{
				// Any kind not matched above falls here, and the helper's result on the content is
				// cast to the enum.
				info._xxxxxx_x_x_x__xx_xxxxx_ = (_x_x_xxx__x_x_xx___x__x_)____xxxx_x_x___x__x__._xxx_xx_x___xx_xx___xxx(content);
			}
			return info;
		}
		private void _x__x__xx_____xxx__x____(_xx_xxxxx__xx___xx_x target, Ixlerio._xxxx______x_xxxx_x_xxx._x_xxxx_x_x_x_xx_x_ token, _xxxx___x_______xx__ kind, bool flagValue)
		{
			// The kind is set even when there is no token, so cursor markers created without a
			// token carry only their kind.
			target._xxx__xx_x__xx__x_xxxx_ = kind;
			if (token == null)
			{
				return;
			}
			target.____x_____x____x_x_xxxxx = token._x__x_x___xxxx_x_xxx__;
			target.____x_xx__x__x__xxxxx = token._xxxx_x________xx_x___;
			target.___x____x______xxxx____x = token._x_x__x_xxx___xxxx_x__x;
			target._x_xx_xx_x_xx_xxxxx_x = token._x_x_x_x__xxx_x_x____;
			target.______xxx_xx__x____xxxx_ = token._x_____x_xx__xxxxx____x;
			target._x____xx_x_xx_______xx_x = token.__________x_x___xxxxx___;
			target.____x_x_x___xx_xxx_ = token.____xxx_x_x_x_xx_x__x_x;
			target._x___x_____xxx____x_xx = token.____xx___x___x_x_x_x_x;
			target.__xxxxxx_x_____x_xxxxx = flagValue;
			target.____xx___x_x__x_x__x__x_ = token.____x_xxxx_xx__x__xx_xx;
			target._____x_xx___x_x___x_xx_ = token._xx__xxx__xx___x_x_x_xx_;
			target._x_xxxx___x_x_xxx__xxx__ = token._x_xxx_x_xx_xx_xx_x_xx__;
			target._xx___xxx__x___x_x___x_x = token._x_x_xx__xx_xxxx_xxxx_x_;
			// The derived flags below can be true only when the kind has numeric value 0; for any
			// other kind they are forced to false.
			target._xxx_x_xxxx_x_xx_xxx___ = (int)kind == 0 && token.__xx_x_x_x____xxxxxx__;
			target._xx_x___xx__x_x__xxx_ = (int)kind == 0 && token.__xxxx___x_x___xx_xxx_ == ____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x;
			target.__x_xxx_xxxxxx__xxx__xx_ = (int)kind == 0 && ____xxxx_x_x___x__x__._x___x_x_xx_x______xxx__(token.__xxxx___x_x___xx_xxx_);
			target._____xx_xx_xxx_xxxx__x = (int)kind == 0 && token._xx_x_x____x_xxx__;
			// Excluding tokens that have the property tested just above keeps these two flags from
			// both being true.
			target._x_xxxxx___xx___x___x__x = (int)kind == 0 && token._x_xx___x___xx__x__xxxx && !token._xx_x_x____x_xxx__;
			if ((int)kind == 0)
			{
				// The three cases are checked in order, so a token matching the first never gets
				// the second or third value.
				if (token._xx____xx_x_xx__xx____x)
				{
					target._xx_xxx_x___xx__x__x___x = token.__xxxx___x_x___xx_xxx_;
				}
				else if (token.____x__xx__x____x______x)
				{
					target._____x____x________x_xxx = new __x__x_x_____x__
					{
						__x_x_x_xx_xxxxxxxxx___x = token._xxxx_x_x____x_xxxxxxxx_,
						__x___x_xxx_xxx_x_xxxx = ""
					};
				}
				else if (token.__x_x_x_____xx___x_x___)
				{
					// Takes the text between the first '[' and the first ']'; for "[abc]" that is
					// start 1 and length 4 - 1 = 3, giving "abc".
					target._____x____x________x_xxx = new __x__x_x_____x__
					{
						__x_x_x_xx_xxxxxxxxx___x = token._xxxx_x_x____x_xxxxxxxx_,
						__x___x_xxx_xxx_x_xxxx = token.__xxxx___x_x___xx_xxx_.Substring(token.__xxxx___x_x___xx_xxx_.IndexOf('[') + 1, token.__xxxx___x_x___xx_xxx_.IndexOf(']') - (token.__xxxx___x_x___xx_xxx_.IndexOf('[') + 1))
					};
				}
			}
			if (token._x___x__xx_____xx_x___x_ && !token.__xx__x___xxx__x_xx___x)
			{
				target._x_xxxxxx_xxxxxxx____xx = token.___xx_xxx_xx_xx_xx_xx_x_;
			}
		}
		private ___x_xxx_x_x__x____x_xxx _xxxx__x_xxxx__xxx_x_x_x(int lineIndex, int layoutWidth, __x__x_xxxx____xxx____ cursor, bool showCaret)
		{
			string text = __x_x_xx___x_xx_xxx_xxx_._x_x_x_x__x__x__x_xxx___(lineIndex);
			// Line info is built from the text before the caret character is inserted, so the
			// caret cannot change how the marker is parsed.
			___x_xxx_x_x__x____x_xxx line = new ___x_xxx_x_x__x____x_xxx(__x_x__x_x_xxx_x_x____x(text, lineIndex), lineIndex);
			if (showCaret)
			{
				// Inserting the character at the cursor column shifts every later character one
				// place to the right in the text used below.
				text = text.Insert(cursor.__x_xxxxx_xxxxx___xx_xx.________xxx_x__x___xx__x, '\uF409'.ToString());
			}
			// Literal lines skip layout: every character becomes a plain glyph, and marker checks
			// run before each index and once at text.Length so a position at the end of the line
			// still gets its marker.
			if (line.__xx___xx__xx_x___xx__xx._x_xx___xxx__x_xxxxx_x__)
			{
				System.Collections.Generic.List<_xx_xxxxx__xx___xx_x> glyphs = new System.Collections.Generic.List<_xx_xxxxx__xx___xx_x>();
				for (int i = 0; i < text.Length; i++)
				{
					char c = text[i];
					__xx_x__x_x_xx_x__x_xxx(glyphs, new __x_____xx____x_x____x_(lineIndex, i), cursor);
					_xx_xxxxx__xx___xx_x glyph = new _xx_xxxxx__xx___xx_x(
						c,
						false
					)
					{
						__xxxxxx_x_____x_xxxxx = false
					};
					glyphs.Add(glyph);
				}
				__xx_x__x_x_xx_x__x_xxx(glyphs, new __x_____xx____x_x____x_(lineIndex, text.Length), cursor);
				line.__x_xx_xx_xxxx_xxx_x___x(glyphs);
			}
			else
			{
				// The organizer lays the text out as rows of tokens for the given width; the
				// glyphs of all rows are appended to the same line in order.
				Ixlerio._xxxx______x_xxxx_x_xxx._x__________x_xxxxx_x__x<__x__xxx_xxxx_x_x_xxxxxx> rows = __x_____xxx__xxx________.__x____xx_xxx___xxxxx__(text, "", "", int.MaxValue, lineIndex, 0, 0, _x_xx_xxx_x___xx____xxx_.Left, true, layoutWidth);
				foreach (__x__xxx_xxxx_x_x_xxxxxx row in rows)
				{
					System.Collections.Generic.List<Ixlerio._xxxx______x_xxxx_x_xxx._x_xxxx_x_x_x_xx_x_> tokens = row._x___x__________x__x_x().ToList();
					foreach (Ixlerio._xxxx______x_xxxx_x_xxx._x_xxxx_x_x_x_xx_x_ token in tokens)
					{
						System.Collections.Generic.List<_xx_xxxxx__xx___xx_x> tokenGlyphs = ___xx_x_xx_xxxxxxxx_xxxx(token, cursor, lineIndex, line.__xx___xx__xx_x___xx__xx);
						line.__x_xx_xx_xxxx_xxx_x___x(tokenGlyphs);
					}
					// Only the last row gets trailing markers, placed at the end position of its
					// last token, so a cursor after the last character still appears.
					if (ReferenceEquals(row, rows[rows._____xx__x_x_xxxxx____xx - 1]))
					{
						System.Collections.Generic.List<_xx_xxxxx__xx___xx_x> trailing = new System.Collections.Generic.List<_xx_xxxxx__xx___xx_x>();
						Ixlerio._xxxx______x_xxxx_x_xxx._x_xxxx_x_x_x_xx_x_ lastToken = tokens.Last();
						__xx_x__x_x_xx_x__x_xxx(trailing, lastToken.___xxx__x_x______x_xxxxx, cursor, lastToken);
						if (trailing.Count > 0)
						{
							line.__x_xx_xx_xxxx_xxx_x___x(trailing);
						}
					}
				}
			}
			// Throws if more than three glyphs on the line have this property set; the message
			// includes the line's own value.
			if (line._x_____x_x__xx_x__xxx_xx.Where((g) => g._xx_xx_x______x_x_x___xx).Count() > 3)
			{
				throw new System.Exception(__x___xx__xxx_x_xx_x__x_("@|{spT_[W'g::|\u0002\u000E\u0015X\u0012éÿñ»ÖÁÑÙ\u009Eöì°¯\u0093\u009B\u0080\u0084Ýjny\u007FB\\\\\u0016I+k3y\u0013\u000E\0\u0012\u0010æª÷÷íËÌÀÏ§\u00ADð£»\u009D\u0098Ó\u0096kgu7\u007FQ\u000C_U&!,71D\u0007\u001B\u0017å§ààñÁÏÃ\u0082\u009F", "\u0019ë\u008Em") + line._xxxxx__xxxxxx___x_xx_x + __x___xx__xxx_x_xx_x__x_("2", ""));
			}
			return line;
		}
		/// <summary>
		/// firstVisible is the index from which characters get glyphs; positions before it receive
		/// only cursor markers, and -1 means every character is visible.
		/// </summary>
		private System.Collections.Generic.List<_xx_xxxxx__xx___xx_x> ___xx_x_xx_xxxxxxxx_xxxx(Ixlerio._xxxx______x_xxxx_x_xxx._x_xxxx_x_x_x_xx_x_ token, __x__x_xxxx____xxx____ cursor, int lineIndex, ______xxxxxx_xxx_____x__ lineInfo)
		{
			string text = token.__xxxx___x_x___xx_xxx_;
			int start = token._x____x_xxxx_____x_x_x_.________xxx_x__x___xx__x;
			System.Collections.Generic.List<_xx_xxxxx__xx___xx_x> result = new System.Collections.Generic.List<_xx_xxxxx__xx___xx_x>();
			int firstVisible = -1;
			if (token._xxxx_____x__xx_xx___xxx)
			{
				if (token.____x_xxxxxx_xxx_xxxx_xx?.__xxxx___x_x___xx_xxx_ != __x___xx__xxx_x_xx_x__x_("\u00A0", ""))
				{
					// When the linked token's text differs from the value above and this token's
					// text is one of these three values, the whole token is hidden.
					if (text == __x___xx__xxx_x_xx_x__x_("õ", "ãêi§A ×Ð& ¬¾\u0087äù") || text == __x___xx__xxx_x_xx_x__x_("/", "\u00936¸\u007F§æ") || text == __x___xx__xxx_x_xx_x__x_("£", "åç7\u0083ª"))
					{
						firstVisible = token.__xxxx___x_x___xx_xxx_.Length;
					}
				}
			}
			if (token._xx___xx_xxx_xxxx____xx_ || token.____xx_xxxxxxx______x_xx || token._x_xxxxxxx_x_x_x__x_x_x_)
			{
				// Tokens with any of the three flags are hidden entirely unless their own flag is
				// set or the helper accepts their text.
				if (!token._xx_xx_____xx_xx_x_xxx_ && !____xxxx_x_x___x__x__._x___x_x_xx_x______xxx__(token.__xxxx___x_x___xx_xxx_))
				{
					firstVisible = token.__xxxx___x_x___xx_xxx_.Length;
				}
			}
			if (_x____xxx_xx_xx_xx__x_x_(token, lineInfo))
			{
				// Hides only the first character, the leading space accepted by the helper below.
				firstVisible = 1;
			}
			if (firstVisible == -1 && lineInfo._xx__x__xxx___x__xxx_xx)
			{
				____xxxx_x_x___x__x__.__x_xx____x_x_____x_x___(__x_x_xx___x_xx_xxx_xxx_._xx__xx________x______(token._x____x_xxxx_____x_x_x_.___x__x_x_xx____x_x_x_x_), out int level, out int number, out int offset, out string marker);
				// Counts the hidden prefix as the digits of the number plus 2 plus the offset,
				// minus the token's start column; for number 12, offset 0 and start 0 that is 2 +
				// 2 + 0 - 0 = 4, while start 5 gives -1 and hides nothing.
				int hidden = number.ToString().Length + 2 + offset - token._x____x_xxxx_____x_x_x_.________xxx_x__x___xx__x;
				if (hidden > 0)
				{
					firstVisible = hidden;
				}
			}
			bool isMarker = token.__xxxx___x_x___xx_xxx_ == ____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x;
			if (!string.IsNullOrEmpty(token.__xxxx___x_x___xx_xxx_))
			{
				// Special tokens still produce markers at every character position, but only one
				// placeholder glyph with a null character, so the token fills a single glyph
				// whatever its length.
				if ((token.__x_x_x_____xx___x_x___ || token._xx____xx_x_xx__xx____x || token.__xx_x_x_x____xxxxxx__) | isMarker || token._x_xx___x___xx__x__xxxx || token._xx_x_x____x_xxx__ || ____xxxx_x_x___x__x__._x___x_x_xx_x______xxx__(token.__xxxx___x_x___xx_xxx_))
				{
					for (int i = 0; i < token.__xxxx___x_x___xx_xxx_.Length; i++)
					{
						__xx_x__x_x_xx_x__x_xxx(result, new __x_____xx____x_x____x_(lineIndex, start + i), cursor, token);
					}
					_xx_xxxxx__xx___xx_x placeholder = new _xx_xxxxx__xx___xx_x(null, false);
					_x__x__xx_____xxx__x____(placeholder, token, _xxxx___x_______xx__._x_xxxxx_xx__x___x_xx___, false);
					result.Add(placeholder);
					return result;
				}
			}
			for (int i = 0; i < text.Length; i++)
			{
				Ixlerio._xxxx______x_xxxx_x_xxx._x_xxxx_x_x_x_xx_x_ source = token;
				// Markers for these tokens take their style from the linked token when it exists.
				if (token._xx___xx_xxx_xxxx____xx_ && token.____x_xxxxxx_xxx_xxxx_xx != null)
				{
					source = token.____x_xxxxxx_xxx_xxxx_xx;
				}
				__xx_x__x_x_xx_x__x_xxx(result, new __x_____xx____x_x____x_(lineIndex, start + i), cursor, source);
				// Skips the hidden prefix and the character with code 62473, which is 0xF409, the
				// value inserted at the caret column.
				if (i >= firstVisible && text[i] != 62473)
				{
					// A glyph is marked selected when the organizer's value differs from the
					// cursor passed in.
					bool selected = __x_____xxx__xxx________._xx____xxxxx__xx__x_x != cursor;
					_xx_xxxxx__xx___xx_x glyph = new _xx_xxxxx__xx___xx_x(
						text[i],
						selected
					);
					bool flag = false;
					// The flag is computed only for lines the document does not report, whose
					// indexed value the helper rejects, and whose token lacks its own flag.
					if (!__x_x_xx___x_xx_xxx_xxx_._______xxxx___xx_x_x_x(lineIndex) && !____xxxx_x_x___x__x__._x___xxx_x_xxx_xxx_x_x_(__x_x_xx___x_xx_xxx_xxx_._xx__xx________x______(lineIndex)) && !token._x_xxxxx_x_xxxxx_x_x____)
					{
						// The glyph's value set by its constructor is read here, before the copy
						// below overwrites that same property with the result.
						flag = glyph.__xxxxxx_x_____x_xxxxx || (i == 0 && token.____x_xxxxxx_xxx_xxxx_xx != null && token.____x_xxxxxx_xxx_xxxx_xx.__xxxx___x_x___xx_xxx_ == __x___xx__xxx_x_xx_x__x_("k", "\\¬ãJ»Ê\u0081®@") && token.____x_xxxxxx_xxx_xxxx_xx._xx___xx_xxx_xxxx____xx_);
					}
					_x__x__xx_____xxx__x____(glyph, token, _xxxx___x_______xx__._x_xxxxx_xx__x___x_xx___, flag);
					result.Add(glyph);
				}
			}
			return result;
		}
		/// <summary>
		/// Each of the three cursor positions is compared separately, so two or three markers can
		/// be added at one position, always in this fixed order.
		/// </summary>
		private bool __xx_x__x_x_xx_x__x_xxx(System.Collections.Generic.List<_xx_xxxxx__xx___xx_x> glyphs, __x_____xx____x_x____x_ position, __x__x_xxxx____xxx____ cursor, Ixlerio._xxxx______x_xxxx_x_xxx._x_xxxx_x_x_x_xx_x_ token = null)
		{
			bool added = false;
			// A match adds a glyph with a null character that carries only the marker kind and,
			// when given, the token's style.
			if (position == cursor._x_xxxxx_x____xx__x__x_x)
			{
				_xx_xxxxx__xx___xx_x marker = new _xx_xxxxx__xx___xx_x(null, false);
				_x__x__xx_____xxx__x____(marker, token, _xxxx___x_______xx__.__xx__xx___xx___x_xx__, false);
				glyphs.Add(marker);
				added = true;
			}
			if (position == cursor._x_x_xxx_x___xxx_x_xx_x_)
			{
				_xx_xxxxx__xx___xx_x marker = new _xx_xxxxx__xx___xx_x(null, false);
				_x__x__xx_____xxx__x____(marker, token, _xxxx___x_______xx__._x_x___xxxxxxxxxx_xx___, false);
				glyphs.Add(marker);
				added = true;
			}
			if (position == cursor.____xxxxxx____x__x__xx_)
			{
				_xx_xxxxx__xx___xx_x marker = new _xx_xxxxx__xx___xx_x(null, false);
				_x__x__xx_____xxx__x____(marker, token, _xxxx___x_______xx__._xx_x__x_xx__xx___xxxx_x, false);
				glyphs.Add(marker);
				added = true;
			}
			return added;
		}
		private bool _x____xxx_xx_xx_xx__x_x_(Ixlerio._xxxx______x_xxxx_x_xxx._x_xxxx_x_x_x_xx_x_ token, ______xxxxxx_xxx_____x__ lineInfo)
		{
			if (!string.IsNullOrEmpty(token.__xxxx___x_x___xx_xxx_) && token.__xxxx___x_x___xx_xxx_[0] == ' ')
			{
				if (lineInfo._x__x____xx_xxx__xxxxx || lineInfo.__xxxxx_xx___xxxxxxx_x)
				{
					// True only for a token starting with a space on a line with either flag,
					// whose linked token is flagged and has one of these three texts; the caller
					// then hides just that space.
					return token.____x_xxxxxx_xxx_xxxx_xx != null && token.____x_xxxxxx_xxx_xxxx_xx._xxxx_____x__xx_xx___xxx && (token.____x_xxxxxx_xxx_xxxx_xx.__xxxx___x_x___xx_xxx_ == __x___xx__xxx_x_xx_x__x_("å", "") || token.____x_xxxxxx_xxx_xxxx_xx.__xxxx___x_x___xx_xxx_ == __x___xx__xxx_x_xx_x__x_("¤", "") || token.____x_xxxxxx_xxx_xxxx_xx.__xxxx___x_x___xx_xxx_ == __x___xx__xxx_x_xx_x__x_("O", "ÝD5\rÜC\u0094µ"));
				}
			}
			return false;
		}
	}
}
