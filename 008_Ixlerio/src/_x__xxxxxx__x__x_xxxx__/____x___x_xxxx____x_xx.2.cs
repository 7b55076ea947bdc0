/*
 * Turns document lines into text with inline formatting tokens, and cuts out or extracts the
 * stretch between marker characters. __xx_xxxx_xx__xxx__ writes one line: first a prefix from the
 * line's paragraph settings, then each character, with open and close tokens written only where a
 * formatting value changes from one character to the next. It also reports where up to three kinds
 * of marker fell in the output. ____x_xx_xx_x___x_x_xx__ finds the first and last marker
 * positions. __xxx__x____x_x_____xxxx returns new lines with the content between the first and
 * third markers removed, while _xxx_x__xx_x__x___xx___ returns new lines holding only that
 * stretch. Both count markers across lines in list order, so input order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SkiaSharp;
using WelreLio._core.Constants;
using WelreLio._core.helper;
using WelreLio._x.font;

using Ixlerio._x_xx_xxxxx_x_x_x____xxx;

namespace Ixlerio._x__xxxxxx__x__x_xxxx__
{
	public partial class ____x___x_xxxx____x_xx
	{
	    /// <summary>
	    /// Every token below goes through this helper, so the text written is whatever
	    /// EncodedStringTable.Decode returns for each literal and key pair, not the literal as
	    /// written.
	    /// </summary>
	    private static string _x__x___x__xx__xxx___x_x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
		/// <summary>
		/// Builds the text of one line in a single StringBuilder pass and returns it. The three out
		/// values are builder lengths, so each is an offset into the returned string, and each
		/// stays null when no marker of that kind is on the line.
		/// </summary>
		private string __xx_xxxx_xx__xxx__(______x__xx______x__x___ line, out int? firstMarkerIndex, out int? secondMarkerIndex, out int? thirdMarkerIndex)
		{
			// Reset up front so a line without markers reports null for all three offsets.
			thirdMarkerIndex = secondMarkerIndex = firstMarkerIndex = null;
			StringBuilder builder = new StringBuilder();

			_ = line._xxxxx_x___x_x_xx__x_xx.__x_xx_x____xxxx_____x_;

			// Appends the same decoded token once per unit of this count, so a count of 3 gives
			// three copies.
			if (line._xxxxx_x___x_x_xx__x_xx._____x_xx__x___x__x____ != 0)
			{
				for (int i = 0; i < line._xxxxx_x___x_x_xx__x_xx._____x_xx__x___x__x____; i++)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("\u009F\u0088", "\u0092\u0091¼Àr!"));
				}
			}

			// Both the Default value and one other listed value write nothing; any other value is
			// turned into text by ___x__x_x_xx_x__xx__x.
			if (line._xxxxx_x___x_x_xx__x_xx._____x_x_xxxx__xxx__x_ != _xxxxxx__xx__x_x_x_xxx_.Default && line._xxxxx_x___x_x_xx__x_xx._____x_x_xxxx__xxx__x_ != _x___x__xxxxx_xx__x_____.___x_xx_xxx__xxx_____x__)
			{
				builder.Append(_x_x_xx_xx__xxx__xx_xxxx.___x__x_x_xx_x__xx__x(line._xxxxx_x___x_x_xx__x_xx._____x_x_xxxx__xxx__x_));
			}

			// One tab per unit of this count.
			if (line._xxxxx_x___x_x_xx__x_xx._x__xx_xx_x_xxxx__x_x_ != 0)
			{
				builder.Append(new string('\t', line._xxxxx_x___x_x_xx__x_xx._x__xx_xx_x_xxxx__x_x_));
			}

			// The level's numeric value sets how many '#' characters come before a space, so level
			// 2 gives "## ". Zero and the one excluded level write no prefix.
			if ((int)line._xxxxx_x___x_x_xx__x_xx.__x__x_xxx__x_x__x_x__ != 0 && line._xxxxx_x___x_x_xx__x_xx.__x__x_xxx__x_x__x_x__ != _x_x____xxxx____xx_x_xxx._x_xxxxxxx_xxxxx___xx_xx)
			{
				builder.Append(new string('#', (int)line._xxxxx_x___x_x_xx__x_xx.__x__x_xxx__x_x__x_x__));
				builder.Append(' ');
			}

			if (line._xxxxx_x___x_x_xx__x_xx._xxxxx__x_xx_xx__xxxx_)
			{
				builder.Append(_x__x___x__xx__xxx___x_x("îë", "ãEÂØÈdø"));
			}

			// Only the two listed kinds write a token; any other kind writes nothing even when the
			// flag is on.
			if (line._xxxxx_x___x_x_xx__x_xx._____x_xxxxxxxxxxxx__x_)
			{
				switch (line._xxxxx_x___x_x_xx__x_xx._x_x__x_x_x_xxx___x_x__x)
				{
					case _x__x_xxxx__xxx_xxx____.______x_xxxxx__xxxx_xxx_:
						builder.Append(_x__x___x__xx__xxx___x_x("mg", ""));
						break;
					case _x__x_xxxx__xxx_xxx____._xxx_xxxxx_x___xx_x_x_:
						builder.Append(_x__x___x__xx__xxx___x_x("\u001C\u001E", "o9Î¿"));
						break;
				}
			}

			// Writes the stored value followed by a decoded suffix.
			if (line._xxxxx_x___x_x_xx__x_xx._xxx_x__x____xxx_xx_x_)
			{
				builder.Append($"{line._xxxxx_x___x_x_xx__x_xx._x__xx_xxxxx_xx_x_x_x_}" + _x__x___x__xx__xxx___x_x("ÏÈ", ".¾b\u0092+GX\\Yþ_Ø=Ó"));
			}

			// The previous-state values start as "no formatting", so the first character opens
			// whatever it carries and closes nothing.
			string previousLink = "";
			SKColor previousTextColor = SKColor.Empty, previousHighlightColor = SKColor.Empty;
			string previousFont = null, previousSpan = null;
			_xxxx___xxxx_x__xxx__xx_ previous = new _xxxx___xxxx_x__xxx__xx_(null, false);

			// Runs one step past the last character. That extra step uses a blank character with
			// every value off, so each run still open at the end of the line gets its closing
			// token.
			for (int i = 0; i < line._xx_x____xxx_x__x_x_xxx_.Count + 1; i++)
			{
				_xxxx___xxxx_x__xxx__xx_ current = i == line._xx_x____xxx_x__x_x_xxx_.Count ? new _xxxx___xxxx_x__xxx__xx_(null, false) : line._xx_x____xxx_x__x_x_xxx_[i];
				char?          character     = current._x_xx_x___xxx_x___xxxx_;

				// True only for a non-null character equal to 32, the space; a null character
				// never counts.
				bool isSpace = ((character == null            ? (int?)null : (int?)character.GetValueOrDefault()) == 32) & ((character == null ? (int?)null : (int?)character.GetValueOrDefault()) != null);

				// There is no lookahead on the last real character or on the extra closing step,
				// which turns off the space rule below for those two steps.
				_xxxx___xxxx_x__xxx__xx_ next = (i < line._xx_x____xxx_x__x_x_xxx_.Count - 1) ? line._xx_x____xxx_x__x_x_xxx_[i + 1] : null;

				// Closing tokens come first, in the reverse order of the opening tokens further
				// down, so runs nest. The run closed here first is the one opened last, just
				// before the character.
				if (!current._x__xxxx___xx_xxx______x && previous._x__xxxx___xx_xxx______x)
				{
					builder.Append(previous.___x__xxxx__xxx__xxxx__x);
				}

				if (!current._xxx_x_xxxxx__xxx_x_xxxx && previous._xxx_x_xxxxx__xxx_x_xxxx)
				{
					builder.Append(__x____xx_xx_x_xx__x__x_);
				}

				// A link, span, highlight, text color or font run ends when the value differs from
				// the previous one, and the previous value goes into the closing token. An empty
				// link, a null span or font, or an Empty color means nothing was open.
				if (current.___xxx__xx_x___xxx__xx_ != previousLink && !string.IsNullOrEmpty(previousLink))
				{
					builder.Append(_x__x___x__xx__xxx___x_x("1[", "ÈiçR\u009A\u000C,MÑ") + previous.___xxx__xx_x___xxx__xx_ + _x__x___x__xx__xxx___x_x("\u0012", "ÄcÓ?Gy"));
				}

				if (current.__xxxx_xxxxx_xx__x____xx != previousSpan && previousSpan != null)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("", "") + previousSpan + _x__x___x__xx__xxx___x_x("çåé§Û", ""));
				}

				if (current.__x__x_xxxx_____x_x_xxx != previousHighlightColor && previousHighlightColor != SKColor.Empty)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("ÖÛ\u0089vp|r#\u0007NRY*/=9(\n\u000F_\u001Aïëáç¦", ",\u008EÎc,18Æ7l¹3»O|\u0001ä¨") + WelreLio._x_x___xxx_xxx___x_xxx_x.__x_____x___x_x_x______._____x_x___xxxxx_x_x_xx_(previousHighlightColor) + _x__x___x__xx__xxx___x_x("yKS\rM", ">?A\u009CÏ\u0091õ¢N¼ÄÛÒ(c2"));
				}

				if (current._x__xxxx_x___xxxx__x___ != previousTextColor && previousTextColor != SKColor.Empty)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("øá££§\u0089\u0089ÎØaf|xl\u001F", "µ¹\u0003P\u001A") + WelreLio._x_x___xxx_xxx___x_xxx_x.__x_____x___x_x_x______._____x_x___xxxxx_x_x_xx_(previousTextColor) + _x__x___x__xx__xxx___x_x("¬¼¦Þ\u0090", ""));
				}

				if (current._xxx____x_xx____xxxxxx_ != previousFont && previousFont != null)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("ÐÙ\u008Bt~bp!\u0001L^VKk+56\u000B\u0005\tM", "=¡»P\r¹V") + previousFont + _x__x___x__xx__xxx___x_x("¯½¡ß\u0093", "ª²^Ñ\u0017\u009FpÊ"));
				}

				// These two runs close only at a real character, a marker or the extra closing
				// step, so a space or a character with a null value does not end them.
				if (!isSpace)
				{
					if (character.HasValue || current.__x_xxxxx_xxxx_xx_x_x_xx || i == line._xx_x____xxx_x__x_x_xxx_.Count)
					{
						if (!current.___xx_xx__xx___x_x_xxx_ && previous.___xx_xx__xx___x_x_xxx_)
						{
							builder.Append(___xx_xx_xxx__x__xx_x_x_);
						}
					}
				}

				if (!isSpace)
				{
					if (character.HasValue || current.__x_xxxxx_xxxx_xx_x_x_xx || i == line._xx_x____xxx_x__x_x_xxx_.Count)
					{
						if (!current._____xxx__x___xx_x__xx__ && previous._____xxx__x___xx_x__xx__)
						{
							builder.Append(_xxx___x___xxxxx___xxxx_);
						}
					}
				}

				// When a run would end on a single space and the next character continues the same
				// value, the space takes the previous value instead, so no close and reopen is
				// written around it. For example, with the flag on for "a", off for " " and on for
				// "b", the space is switched on and the run covers "a b". This writes to the
				// character object in the line's own list.
				if (!current._xxx_x_____xxx_x_x_xxxx && previous._xxx_x_____xxx_x_x_xxxx)
				{
					if (isSpace && next != null && previous._xxx_x_____xxx_x_x_xxxx == next._xxx_x_____xxx_x_x_xxxx)
					{
						current._xxx_x_____xxx_x_x_xxxx = previous._xxx_x_____xxx_x_x_xxxx;
					}
					else if (current._xxx_x_____xxx_x_x_xxxx)
					{
						builder.Append(_x_____xx__xx___xxx__xx);
					}
					else
					{
						builder.Append(__xx_x_x__x_x___xxxx_x);
					}
				}

				if (!current._xx____x__x__x__xxxx_x_x && previous._xx____x__x__x__xxxx_x_x)
				{
					if (isSpace && next != null && previous._xx____x__x__x__xxxx_x_x == next._xx____x__x__x__xxxx_x_x)
					{
						current._xx____x__x__x__xxxx_x_x = previous._xx____x__x__x__xxxx_x_x;
					}
					else if (current._xx____x__x__x__xxxx_x_x)
					{
						builder.Append(__xxx__x______x__xx_x_x);
					}
					else
					{
						builder.Append(___xx__xx_x_x_xx__xxxx_x);
					}
				}

				// Which of the two closing tokens is written depends only on the static setting
				// ___x__x__x__xxxxxx_x_x__, not on the character.
				if (!current._xx___xxxx_xx___x___x__x && previous._xx___xxxx_xx___x___x__x)
				{
					if (isSpace && next != null && previous._xx___xxxx_xx___x___x__x == next._xx___xxxx_xx___x___x__x) 
					{
						current._xx___xxxx_xx___x___x__x = previous._xx___xxxx_xx___x___x__x;
					}
					else if (_xxxxx_xxxx__x_x__x__x_.___x__x__x__xxxxxx_x_x__)
					{
						builder.Append(__xxx__xxx__x_xx_xxxxx_x);
					}
					else
					{
						builder.Append(___xx______x_xx_x_xx_xx_);
					}
				}

				// This run writes the same token to open it and to close it.
				if (!current.__x_x__xx_xxx__x___x_xxx && previous.__x_x__xx_xxx__x___x_xxx)
				{
					if (isSpace && next != null && previous.__x_x__xx_xxx__x___x_xxx == next.__x_x__xx_xxx__x___x_xxx)
					{
						current.__x_x__xx_xxx__x___x_xxx = previous.__x_x__xx_xxx__x___x_xxx;
					}
					else
					{
						builder.Append(__xx__x_x_x__x_xxxx_xxx_);
					}
				}

				// Opening uses the same space rule. A space that would start a run is turned off
				// when the next character does not continue it, so a flagged space between two
				// unflagged characters writes nothing and loses its flag.
				if (current.__x_x__xx_xxx__x___x_xxx && !previous.__x_x__xx_xxx__x___x_xxx)
				{
					if (isSpace && next != null && previous.__x_x__xx_xxx__x___x_xxx == next.__x_x__xx_xxx__x___x_xxx)
					{
						current.__x_x__xx_xxx__x___x_xxx = previous.__x_x__xx_xxx__x___x_xxx;
					}
					else
					{
						builder.Append(__xx__x_x_x__x_xxxx_xxx_);
					}
				}

				if (current._xx___xxxx_xx___x___x__x && !previous._xx___xxxx_xx___x___x__x)
				{
					if (isSpace && next != null && previous._xx___xxxx_xx___x___x__x == next._xx___xxxx_xx___x___x__x)
					{
						current._xx___xxxx_xx___x___x__x = previous._xx___xxxx_xx___x___x__x;
					}
					else if (_xxxxx_xxxx__x_x__x__x_.___x__x__x__xxxxxx_x_x__)
					{
						builder.Append(__xxx__xxx__x_xx_xxxxx_x);
					}
					else
					{
						builder.Append(___xx______x_xx_x_xx_xx_);
					}
				}

				if (current._xx____x__x__x__xxxx_x_x && !previous._xx____x__x__x__xxxx_x_x)
				{
					if (isSpace && next != null && previous._xx____x__x__x__xxxx_x_x == next._xx____x__x__x__xxxx_x_x)
					{
						current._xx____x__x__x__xxxx_x_x = previous._xx____x__x__x__xxxx_x_x;
					}
					else if (current._xx____x__x__x__xxxx_x_x)
					{
						builder.Append(__xxx__x______x__xx_x_x);
					}
					else
					{
						builder.Append(___xx__xx_x_x_xx__xxxx_x);
					}
				}

				if (current._xxx_x_____xxx_x_x_xxxx && !previous._xxx_x_____xxx_x_x_xxxx)
				{
					if (isSpace && next != null && previous._xxx_x_____xxx_x_x_xxxx == next._xxx_x_____xxx_x_x_xxxx)
					{
						current._xxx_x_____xxx_x_x_xxxx = previous._xxx_x_____xxx_x_x_xxxx;
					}
					else if (current._xxx_x_____xxx_x_x_xxxx)
					{
						builder.Append(_x_____xx__xx___xxx__xx);
					}
					else
					{
						builder.Append(__xx_x_x__x_x___xxxx_x);
					}
				}

				// These two open only on a real character or a marker, matching how they close at
				// 121. They open after the four space-ruled runs, so they sit inside them.
				if (!isSpace)
				{
					if (character.HasValue || current.__x_xxxxx_xxxx_xx_x_x_xx)
					{
						if (current._____xxx__x___xx_x__xx__ && !previous._____xxx__x___xx_x__xx__)
						{
							builder.Append(_xxx___x___xxxxx___xxxx_);
						}
					}
				}

				if (!isSpace)
				{
					if (character.HasValue || current.__x_xxxxx_xxxx_xx_x_x_xx)
					{
						if (current.___xx_xx__xx___x_x_xxx_ && !previous.___xx_xx__xx___x_x_xxx_)
						{
							builder.Append(___xx_xx_xxx__x__xx_x_x_);
						}
					}
				}

				// Font, colors, span and link open in the reverse of their closing order. These
				// opening tokens are written without the value itself.
				if (current._xxx____x_xx____xxxxxx_ != previousFont && current._xxx____x_xx____xxxxxx_ != null)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("Fø", "-ü\u0092¿ë\u0011"));
				}

				if (current._x__xxxx_x___xxxx__x___ != previousTextColor && current._x__xxxx_x___xxxx__x___ != SKColor.Empty)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("\u0084¾", ""));
				}

				if (current.__x__x_xxxx_____x_x_xxx != previousHighlightColor && current.__x__x_xxxx_____x_x_xxx != SKColor.Empty)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("\u0018R", ""));
				}

				if (current.__xxxx_xxxxx_xx__x____xx != previousSpan && current.__xxxx_xxxxx_xx__x____xx != null)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("(b", ""));
				}

				if (current.___xxx__xx_x___xxx__xx_ != previousLink && !string.IsNullOrEmpty(current.___xxx__xx_x___xxx__xx_))
				{
					builder.Append('[');
				}

				if (current._xxx_x_xxxxx__xxx_x_xxxx && !previous._xxx_x_xxxxx__xxx_x_xxxx)
				{
					builder.Append(__x____xx_xx_x_xx__x__x_);
				}

				if (current._x__xxxx___xx_xxx______x && !previous._x__xxxx___xx_xxx______x)
				{
					builder.Append(current.___x__xxxx__xxx__xxxx__x);
				}

				// A value whose first field starts with the constant is parsed by
				// _x_x_x__x___x__x__x_x__ and written only if the parsed Expression is non-empty.
				// Any other value writes both of its fields between decoded tokens.
				if (current.____x__xx__x_x_x_x_xx___)
				{
					if (current.__xxxxxxxx__xxx_xx_x_x.Value.___x__x_x_______xx_xx_x_.StartsWith(_xx__x_x_xxxxx___x__xx__._____x____x__xx_xxxx_x))
					{
						_x_x___xxxx__x______x_x expression = _x_x___xxxx__x______x_x._x_x_x__x___x__x__x_x__(current.__xxxxxxxx__xxx_xx_x_x.Value.___x__x_x_______xx_xx_x_);

						if (expression.Expression.Length > 0)
						{
							builder.Append(_x__x___x__xx__xxx___x_x("\u0017\u001E", "rwÚnjÚ\u0092Zl") + expression.Expression + _x__x___x__xx__xxx___x_x("ëò", ""));
						}
					}
					else
					{
						builder.Append(_x__x___x__xx__xxx___x_x("¼ÿ", "\u0012KOðuvd") + current.__xxxxxxxx__xxx_xx_x_x.Value._xxxx_x____xxx_x__x_xxx + _x__x___x__xx__xxx___x_x("E7", "") + current.__xxxxxxxx__xxx_xx_x_x.Value.___x__x_x_______xx_xx_x_ + _x__x___x__xx__xxx___x_x("ú", "g\u0083\u00A0Huöµ"));
					}
				}

				if (current._xx__xxx______xx___x_)
				{
					builder.Append(current._xxxx_xx__xx__x_x_xx__xx);
				}

				if (current.____x___xxxx_xx_x_______)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("\u0013TOz", "èp\u000EÇ\u0093ÑöRK¤"));
				}

				if (current.____xxxx____xxxx_x__xx_)
				{
					builder.Append(_x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_);
				}

				if (current.______xx_xxx_x__x_)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("", "±\u0001Ç0OíêdêÓ"));
				}

				if (current._x__xx_x_____x__xxxxx__x)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("", "~{ÒËÚ¯-\u0091"));
				}

				if (current.____x____x___xx_x_xxx___)
				{
					builder.Append(_x__x___x__xx__xxx___x_x("[\")", ""));
				}

				// A backslash goes before the character unless the flag checked at 91 and 310 is
				// also set on it.
				if (current.__x_xx_xxx_x___x__xxx && !current._xxx_x_xxxxx__xxx_x_xxxx)
				{
					builder.Append('\\');
				}

				if (current._x_xx_x___xxx_x___xxxx_.HasValue)
				{
					builder.Append(current._x_xx_x___xxx_x___xxxx_);
				}

				// The offset is taken after everything written for this character, so it points
				// just past the marker's own output. A second marker of the same kind on the line
				// overwrites the first offset.
				if (current.__x_xxxxx_xxxx_xx_x_x_xx)
				{
					switch (current._xxxx_xxxxx_x__xxxx)
					{
						case ___xx__xxxx_xx__x____xxx._xx_x_x__x_____xxxxx__x_:
							firstMarkerIndex = builder.Length;
							break;

						case ___xx__xxxx_xx__x____xxx._x_xxxxxx_____xxxxx___:
							secondMarkerIndex = builder.Length;
							break;

						case ___xx__xxxx_xx__x____xxx.__xxxx__xxx_x_x____xx___:
							thirdMarkerIndex = builder.Length;
							break;
					}
				}

				// previous keeps the character object, including any value changed by the space
				// rule, so the next step compares against the adjusted value.
				previousLink           = current.___xxx__xx_x___xxx__xx_;
				previousSpan           = current.__xxxx_xxxxx_xx__x____xx;
				previousFont           = current._xxx____x_xx____xxxxxx_;
				previousHighlightColor = current.__x__x_xxxx_____x_x_xxx;
				previousTextColor      = current._x__xxxx_x___xxxx__x___;
				previous = current;
			}

			return builder.ToString();
		}

		/// <summary>
		/// Expects at least one line with the marked flag. The indices are positions in the
		/// character lists of the two lines found, and FindIndex gives -1 when a found line has no
		/// marker character.
		/// </summary>
		private void ____x_xx_xx_x___x_x_xx__(List<______x__xx______x__x___> lines, out ______x__xx______x__x___ firstMarkedLine, out ______x__xx______x__x___ lastMarkedLine, out int firstMarkerIndex, out int lastMarkerIndex)
		{
			firstMarkedLine      = lines.FirstOrDefault(line => line._x____x_x_xx_xx______);
			firstMarkerIndex     = firstMarkedLine._xx_x____xxx_x__x_x_xxx_.FindIndex(character => character.__x_xxxxx_xxxx_xx_x_x_xx);

			lastMarkedLine       = lines.LastOrDefault(line => line._x____x_x_xx_xx______);
			lastMarkerIndex      = lastMarkedLine._xx_x____xxx_x__x_x_xxx_.FindLastIndex(character => character.__x_xxxxx_xxxx_xx_x_x_xx);
		}

		/// <summary>
		/// Returns new line objects that keep what comes before the first marker character and
		/// after the third, dropping the content in between. Marker counting carries across lines
		/// in list order.
		/// </summary>
		private List<______x__xx______x__x___> __xxx__x____x_x_____xxxx(List<______x__xx______x__x___> lines)
		{
			List<______x__xx______x__x___> result = new List<______x__xx______x__x___>();
			// markerCount counts marker characters seen so far across all lines. markerLine is the
			// copy holding the first marker, where later markers and kept characters are gathered.
			int markerCount = 0;
			______x__xx______x__x___ markerLine = null;

			foreach (______x__xx______x__x___ line in lines)
			{
				if (!line._x____x_x_xx_xx______)
				{
					// An unmarked line is kept whole only before the first marker or after the
					// third; unmarked lines in between are dropped.
					if (markerCount == 0 || markerCount == 3)
					{
						______x__xx______x__x___ copy = new ______x__xx______x__x___(new ____x_x_x_x____x___xx_xx(line._xxxxx_x___x_x_xx__x_xx), line._____x_x_xxxx___xx_x_x);
						result.Add(copy);
						copy.___xx__x_____xx_x_xxx___(0, line._xx_x____xxx_x__x_x_xxx_);
					}
				}
				else
				{
					______x__xx______x__x___ copy = new ______x__xx______x__x___(new ____x_x_x_x____x___xx_xx(line._xxxxx_x___x_x_xx__x_xx), line._____x_x_xxxx___xx_x_x);

					foreach (_xxxx___xxxx_x__xxx__xx_ character in line._xx_x____xxx_x__x_x_xxx_)
					{
						if (character.__x_xxxxx_xxxx_xx_x_x_xx)
						{
							markerCount++;

							// firstMarker is the first marker already placed in markerLine, or
							// null before any marker has been seen.
							_xxxx___xxxx_x__xxx__xx_ firstMarker = markerLine?._xx_x____xxx_x__x_x_xxx_.FirstOrDefault(c => c.__x_xxxxx_xxxx_xx_x_x_xx);

							// The first marker starts the merge line. Each later marker is passed
							// firstMarker through _x__xxxxxxxx__x_xxxxx_x_ and then joins that
							// same line.
							if (markerCount == 1)
							{
								markerLine = copy;
								copy._xx_x__xxxxxx_x__x__x_x_(character);
							}
							else
							{
								character._x__xxxxxxxx__x_xxxxx_x_(firstMarker);
								markerLine._xx_x__xxxxxx_x__x__x_x_(character);
							}
						}
						else if (markerCount == 0 || markerCount == 3)
						{
							if (markerCount == 0)
							{
								copy._xx_x__xxxxxx_x__x__x_x_(character);
							}
							else if (!character.____x____x___xx_x_xxx___)
							{
								markerLine._xx_x__xxxxxx_x__x__x_x_(character);
							}
						}
					}

					// A copy whose characters all went elsewhere or were dropped, such as a marked
					// line lying fully inside the cut, is not added.
					if (copy._xx_x____xxx_x__x_x_xxx_.Count > 0)
					{
						// The level comes from the first input line. The override applies only to
						// the first copy added, and only when that copy starts with a marker and
						// has the _xx___x_x_x_xxx_xxxxxx flag.
						_x_x____xxxx____xx_x_xxx level = lines[0]._xxxxx_x___x_x_xx__x_xx.__x__x_xxx__x_x__x_x__;

						bool hasLevel = (int)level != 0 && level != _x_x____xxxx____xx_x_xxx._x_xxxxxxx_xxxxx___xx_xx;
						bool startsWithMarker = copy._xx_x____xxx_x__x_x_xxx_.First().__x_xxxxx_xxxx_xx_x_x_xx;

						if (hasLevel & startsWithMarker && copy._xx___x_x_x_xxx_xxxxxx && result.Count == 0)
						{
							copy._xxxxx_x___x_x_xx__x_xx.__x__x_xxx__x_x__x_x__ = _x_x____xxxx____xx_x_xxx.____xxxxxx_x_xx_xxxx_x_;
						}

						result.Add(copy);
					}
				}
			}

			// When an odd number of input lines contain a ____x____x___xx_x_xxx___ character, a
			// line holding one blank character with that flag is added, numbered one past the last
			// result line. For example, three such lines give 3 % 2 = 1, so the line is added.
			if ((lines.Where(line => line._xx_x____xxx_x__x_x_xxx_.Any(character => character.____x____x___xx_x_xxx___))).Count() % 2 != 0)
			{
				______x__xx______x__x___      closingLine  = new ______x__xx______x__x___(new ____x_x_x_x____x___xx_xx(), result.Last()._____x_x_xxxx___xx_x_x + 1);
				_xxxx___xxxx_x__xxx__xx_ closingCharacter = new _xxxx___xxxx_x__xxx__xx_(null, false)
				{
					____x____x___xx_x_xxx___ = true
				};

				closingLine._xx_x__xxxxxx_x__x__x_x_(closingCharacter);
				result.Add(closingLine);

				// The check takes a value built from the number one past the last input line. When
				// it passes, an empty line numbered one past the added line follows.
				if (_x_x_xx_xx__xxx__xx_xxxx._x___x_______x______x__x(_x___x__xxxxx_xx__x_____.__x_xx_xx_xxxxxxxxxxx(lines.Last()._____x_x_xxxx___xx_x_x + 1)))
				{
					______x__xx______x__x___ emptyLine = new ______x__xx______x__x___(new ____x_x_x_x____x___xx_xx(), result.Last()._____x_x_xxxx___xx_x_x + 1);

					result.Add(emptyLine);
				}
			}

			return result;
		}

		/// <summary>
		/// Returns new line objects holding only the stretch from the first marker character to the
		/// third. Lines before the first marked line are skipped, and both loops stop at the third
		/// marker. The markers themselves are kept only when the second parameter is true.
		/// </summary>
		internal List<______x__xx______x__x___> _xxx_x__xx_x__x___xx___(List<______x__xx______x__x___> ___x_xxx_xxxxxxx_x_x_x, bool _x__xxx______x_xxx_xxxxx = false)
		{
			List<______x__xx______x__x___> result = new List<______x__xx______x__x___>();
			int markerCount = 0;

			foreach (______x__xx______x__x___ line in ___x_xxx_xxxxxxx_x_x_x)
			{
				// Once a marker has been seen, every later line is copied, marked or not, until
				// the third marker.
				if (line._x____x_x_xx_xx______ || markerCount != 0)
				{
					______x__xx______x__x___ copy = new ______x__xx______x__x___(new ____x_x_x_x____x___xx_xx(line._xxxxx_x___x_x_xx__x_xx), line._____x_x_xxxx___xx_x_x);

					result.Add(copy);

					// An unmarked line inside the stretch is handed whole to
					// ___xx__x_____xx_x_xxx___ at position 0.
					if (!line._x____x_x_xx_xx______)
					{
						if (markerCount > 0)
						{
							copy.___xx__x_____xx_x_xxx___(0, line._xx_x____xxx_x__x_x_xxx_);
						}
						else
						{
							throw new Exception();
						}
					}
					else
					{
						foreach (_xxxx___xxxx_x__xxx__xx_ character in line._xx_x____xxx_x__x_x_xxx_)
						{
							// Characters before the first marker are skipped, and those after it,
							// including those between the second and third markers, are kept.
							// Characters after the third marker are never reached.
							if (character.__x_xxxxx_xxxx_xx_x_x_xx)
							{
								markerCount++;

								if (_x__xxx______x_xxx_xxxxx)
								{
									copy._xx_x__xxxxxx_x__x__x_x_(character);
								}

								if (markerCount == 3)
								{
									break;
								}
							}
							else if (markerCount > 0)
							{
								copy._xx_x__xxxxxx_x__x__x_x_(character);
							}
						}
					}

					// Leaves the outer loop too, so no later line is copied.
					if (markerCount == 3)
					{
						break;
					}
				}
			}

			return result;
		}
	}
}
