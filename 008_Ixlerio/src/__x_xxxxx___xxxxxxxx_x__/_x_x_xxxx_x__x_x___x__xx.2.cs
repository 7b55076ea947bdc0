/*
 * Converts line objects into a delimited text form and splits a list of lines around marker
 * characters. The text builder first writes the line-level prefixes. It then compares each
 * character with the previous one, closes attributes that ended, opens attributes that began, and
 * records the output offsets of three marker kinds. A finder locates the first and last flagged
 * lines and the marker characters in them. Of the two list methods, one keeps what lies outside
 * the span from the first to the third marker and joins the tail to the line where the span began,
 * while the other keeps only what lies inside that span.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    public partial class _x_x_xxxx_x__x_x___x__xx
	{
		/// <summary>
		/// Builds the text for one line and returns, through the three out values, the output
		/// offsets where each marker kind appeared. Each offset stays null if its kind never
		/// occurs, and a kind that repeats keeps its last offset.
		/// </summary>
		private string _xx_xx_x_x___x_xx__xx__(____x___x___xx_x_x______ line, out int? firstMarkPos, out int? secondMarkPos, out int? thirdMarkPos)
		{
			firstMarkPos = null;
			secondMarkPos = null;
			thirdMarkPos = null;
			StringBuilder s = new StringBuilder();
			// Line-level prefixes are written first, in a fixed order, before any character is
			// visited; this one repeats once per unit of the count, so a count of 2 appends it
			// twice.
			if (line.______x_xx_xx_x__xxx____.___x_xxx__xxx_xxxx__xx > 0)
			{
				for (int j = 0; j < line.______x_xx_xx_x__xxx____.___x_xxx__xxx_xxxx__xx; j++)
				{
					s.Append(__x_xxx___xxx___x_____xx("bC", "\u0085çX\u0096µnòÌf"));
				}
			}
			// Nothing is written for the default value or for one other value; any other value is
			// mapped to its prefix text by a static lookup.
			if (line.______x_xx_xx_x__xxx____.___x_xxxx___x_xxx___xx__ != _xx_x_xxx___xx____xxxxxx.Default && line.______x_xx_xx_x__xxx____.___x_xxxx___x_xxx___xx__ != _xxx____xxx______x__x_x.____x_xxxx_x_xxxx_xxx)
			{
				s.Append(_x_xxxx_x_x__x__xx___.__x__xx__x_xx___x_____xx(line.______x_xx_xx_x__xxx____.___x_xxxx___x_xxx___xx__));
			}
			if (line.______x_xx_xx_x__xxx____._x_x__xxxxx___xxx_x__ != 0)
			{
				s.Append(new string('\t', line.______x_xx_xx_x__xxx____._x_x__xxxxx___xxx_x__));
			}
			// A count of 3 writes "### " with a trailing space; zero and the one compared constant
			// write nothing.
			if (line.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx != 0 && line.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx != ___x_xxxxx_xxx__xxxxx_xx._x_x_x__x_xxxx_x_xx_xx)
			{
				s.Append(new string('#', (int)line.______x_xx_xx_x__xxx____._x_xxx___xxxxxxx_x__xxx));
				s.Append(' ');
			}
			if (line.______x_xx_xx_x__xxx____.___xxx____x__x___xx_)
			{
				s.Append(__x_xxx___xxx___x_____xx("%6", "ß½#N+\u008Bì·\u0006"));
			}
			if (line.______x_xx_xx_x__xxx____.___xxx_x______x___x__x_)
			{
				// Only the two listed kinds write a prefix; any other kind writes nothing even
				// when the flag above is set.
				switch (line.______x_xx_xx_x__xxx____._x_xxxxxx_xx_x_xxxxxx_x)
				{
				case ___xx___x_x__x_x_x___x__.___x_xxxxx_x__xx___x_x__:
					s.Append(__x_xxx___xxx___x_____xx("ii", "õkgy\u0005¶È!"));
					break;
				case ___xx___x_x__x_x_x___x__.__xx__x_xx__x_____xx___x:
					s.Append(__x_xxx___xxx___x_____xx("úþ", "X²íÞ"));
					break;
				}
			}
			if (line.______x_xx_xx_x__xxx____._xx_xx_xx_xxxx__x_xx___x)
			{
				s.Append(string.Format("{0}", line.______x_xx_xx_x__xxx____.__x_x_xxx___x___xxxxxx_x) + __x_xxx___xxx___x_____xx("\u0083\u0094", "EE³o"));
			}
			// These hold the previously visited character's state; their empty starting values
			// mean nothing is closed on the first character.
			string prevLink = "";
			SKColor prevBackColor = SKColor.Empty;
			SKColor prevColor = SKColor.Empty;
			string prevFont = null;
			string prevTag = null;
			char? c = null;
			__xxxxxxxx_xx_xxx_x_x_x_ prev = new __xxxxxxxx_xx_xxx_x_x_x_(c, false);
			// One extra pass past the end uses a blank character with no value, so every attribute
			// still open on the last real character is closed before returning.
			for (int i = 0; i < line.__x___xx_x_x_x___xxxxxx_.Count + 1; i++)
			{
				__xxxxxxxx_xx_xxx_x_x_x_ cur;
				if (i == line.__x___xx_x_x_x___xxxxxx_.Count)
				{
					c = null;
					cur = new __xxxxxxxx_xx_xxx_x_x_x_(c, false);
				}
				else
				{
					cur = line.__x___xx_x_x_x___xxxxxx_[i];
				}
				c = cur._x_x_xxx___x_xx_x_x__x;
				int? num;
				if (!c.HasValue)
				{
					num = null;
				}
				else
				{
					num = new int?((int)c.GetValueOrDefault());
				}
				int? num3 = num;
				int num4 = 32;
				// True only for a character whose value is 32, a space; a null value gives false.
				bool flag = num3.GetValueOrDefault() == num4 && num3.HasValue;
				__xxxxxxxx_xx_xxx_x_x_x_ next;
				// next is null for the last real character and for the extra pass, so a space in
				// those positions never bridges a run.
				if (i < line.__x___xx_x_x_x___xxxxxx_.Count - 1)
				{
					next = line.__x___xx_x_x_x___xxxxxx_[i + 1];
				}
				else
				{
					next = null;
				}
				// Closing delimiters are written in the exact reverse of the order in which
				// opening ones are written further down, so runs that start together stay properly
				// nested.
				if (!cur._xx___xxxx____x_xxxxxxx && prev._xx___xxxx____x_xxxxxxx)
				{
					s.Append(prev._xx_x__x__x_x__x_xx__xx_);
				}
				if (!cur.____xxxxxx__xxxxxxxxx_xx && prev.____xxxxxx__xxxxxxxxx_xx)
				{
					s.Append(__x__x_xx_xxx___xx__xx);
				}
				// A link closes with the previous character's link text, so the target follows the
				// linked text opened by '['.
				if (cur._xxx__xx_x_xxx_xx__xx_x_ != prevLink && !string.IsNullOrEmpty(prevLink))
				{
					s.Append(__x_xxx___xxx___x_____xx("Æ\u008A", "\u0008î`D\u0085Ò") + prev._xxx__xx_x_xxx_xx__xx_x_ + __x_xxx___xxx___x_____xx("\u00AD", "¿\t}>\u000F\u0014JõéQ"));
				}
				if (cur._xx__x_x_x___x____x != prevTag && prevTag != null)
				{
					s.Append(__x_xxx___xxx___x_____xx("", "É=\u0002Í\u0091ÐªMÖ ") + prevTag + __x_xxx___xxx___x_____xx(";\t\u001DS\u000F", "M\u0011DvO"));
				}
				// A change from one color to another closes the old one here and opens the new one
				// further down in the same pass.
				if (cur._xx_xx__xxxxxxx__xx__ != prevColor && prevColor != SKColor.Empty)
				{
					s.Append(__x_xxx___xxx___x_____xx("7<hVP\\R\u0003g.29\n\u000F\u001D\u0019\u0008êï¿úÏËÁÇ\u0086", "ó-Ü\u000FRÜ×C\u0097") + WelreLio.___xx_xxxxx__xx_xxxx_xx_._x_xx_x_x_xxxxxxx_xx___._xx_x__x__xxx__x__x_xxxx(prevColor) + __x_xxx___xxx___x_____xx("îúà\u009CÒ", "@ÆsR³8ù"));
				}
				if (cur.__x__x_x__x_xxx___x__xx_ != prevBackColor && prevBackColor != SKColor.Empty)
				{
					s.Append(__x_xxx___xxx___x_____xx("OTðþèôú\u009B\u008F×Ô®¦¢í", "\u0001H\\ÏU5Ø\u0015b") + WelreLio.___xx_xxxxx__xx_xxxx_xx_._x_xx_x_x_xxxxxxx_xx___._xx_x__x__xxx__x__x_xxxx(prevBackColor) + __x_xxx___xxx___x_____xx("ëùí£ß", "I'B\u0017\u009B°üØÒ"));
				}
				if (cur.___x_x_x___xx_xxx___x___ != prevFont && prevFont != null)
				{
					s.Append(__x_xxx___xxx___x_____xx("!\nZDNR qq<\u000E\u0006\u001B[\u001BåæûõÙ\u009D", "\u0016Î)\rÆgJì\u009AäÇ\u0007£û") + prevFont + __x_xxx___xxx___x_____xx("I[Cý½", ""));
				}
				// These two closes wait for a non-space character, a marker or the end, so a space
				// directly after the run stays inside it.
				if (!flag && (cur._x_x_xxx___x_xx_x_x__x.HasValue || cur._x_xx___xxxx___x_x__x_x || i == line.__x___xx_x_x_x___xxxxxx_.Count) && !cur.___x______xx_xx_x_x_xxx && prev.___x______xx_xx_x_x_xxx)
				{
					s.Append(____x_xxxx_x_xx_xx_x___x);
				}
				if (!flag && (cur._x_x_xxx___x_xx_x_x__x.HasValue || cur._x_xx___xxxx___x_x__x_x || i == line.__x___xx_x_x_x___xxxxxx_.Count) && !cur.___xx_xx___x______x__xx_ && prev.___xx_xx___x______x__xx_)
				{
					s.Append(_xx__xxxx_____xx__xx_x__);
				}
				if (!cur._xxxx_xx__xx_x_______x && prev._xxxx_xx__xx_x_______x)
				{
					// Space bridging: with characters a, space, b where a and b carry the
					// attribute and the space does not, the space is given the attribute, so no
					// close and reopen is written around it. This changes the character object
					// held by the line itself.
					if (flag && next != null && prev._xxxx_xx__xx_x_______x == next._xxxx_xx__xx_x_______x)
					{
						cur._xxxx_xx__xx_x_______x = prev._xxxx_xx__xx_x_______x;
					}
					else if (cur._xxxx_xx__xx_x_______x)
					{
						s.Append(__x__xx_x_x___x___xx_xx);
					}
					else
					{
						s.Append(_x__x_xx_x_x_x_x__xx_);
					}
				}
				if (!cur.__xx_xx_x__xxxxxxxx_x_ && prev.__xx_xx_x__xxxxxxxx_x_)
				{
					if (flag && next != null && prev.__xx_xx_x__xxxxxxxx_x_ == next.__xx_xx_x__xxxxxxxx_x_)
					{
						cur.__xx_xx_x__xxxxxxxx_x_ = prev.__xx_xx_x__xxxxxxxx_x_;
					}
					else if (cur.__xx_xx_x__xxxxxxxx_x_)
					{
						s.Append(_x_x_xxx___xx_x_x__x__xx);
					}
					else
					{
						s.Append(___x__x___x__x_____xx___);
					}
				}
				// A static setting picks which of two delimiters is written, and the matching
				// opening code below makes the same choice.
				if (!cur.___xxx_x_x_____xx_x___x && prev.___xxx_x_x_____xx_x___x)
				{
					if (flag && next != null && prev.___xxx_x_x_____xx_x___x == next.___xxx_x_x_____xx_x___x)
					{
						cur.___xxx_x_x_____xx_x___x = prev.___xxx_x_x_____xx_x___x;
					}
					else if (_xxxx_x_xxx_x__x_x_x__xx._xx_xx_x_x___xx_x_______)
					{
						s.Append(_x____xxx__xxxx_xx__x_x);
					}
					else
					{
						s.Append(___xx__x___x_x_xxx_xx__x);
					}
				}
				// This attribute closes and opens with the same delimiter.
				if (!cur.__x_x__xxxxx_x____xx____ && prev.__x_x__xxxxx_x____xx____)
				{
					if (flag && next != null && prev.__x_x__xxxxx_x____xx____ == next.__x_x__xxxxx_x____xx____)
					{
						cur.__x_x__xxxxx_x____xx____ = prev.__x_x__xxxxx_x____xx____;
					}
					else
					{
						s.Append(_x___xxxxxx__xx_x__x_);
					}
				}
				// Opening checks start here, running in reverse order of the closing checks above.
				if (cur.__x_x__xxxxx_x____xx____ && !prev.__x_x__xxxxx_x____xx____)
				{
					if (flag && next != null && prev.__x_x__xxxxx_x____xx____ == next.__x_x__xxxxx_x____xx____)
					{
						cur.__x_x__xxxxx_x____xx____ = prev.__x_x__xxxxx_x____xx____;
					}
					else
					{
						s.Append(_x___xxxxxx__xx_x__x_);
					}
				}
				if (cur.___xxx_x_x_____xx_x___x && !prev.___xxx_x_x_____xx_x___x)
				{
					if (flag && next != null && prev.___xxx_x_x_____xx_x___x == next.___xxx_x_x_____xx_x___x)
					{
						cur.___xxx_x_x_____xx_x___x = prev.___xxx_x_x_____xx_x___x;
					}
					else if (_xxxx_x_xxx_x__x_x_x__xx._xx_xx_x_x___xx_x_______)
					{
						s.Append(_x____xxx__xxxx_xx__x_x);
					}
					else
					{
						s.Append(___xx__x___x_x_xxx_xx__x);
					}
				}
				if (cur.__xx_xx_x__xxxxxxxx_x_ && !prev.__xx_xx_x__xxxxxxxx_x_)
				{
					if (flag && next != null && prev.__xx_xx_x__xxxxxxxx_x_ == next.__xx_xx_x__xxxxxxxx_x_)
					{
						cur.__xx_xx_x__xxxxxxxx_x_ = prev.__xx_xx_x__xxxxxxxx_x_;
					}
					else if (cur.__xx_xx_x__xxxxxxxx_x_)
					{
						s.Append(_x_x_xxx___xx_x_x__x__xx);
					}
					else
					{
						s.Append(___x__x___x__x_____xx___);
					}
				}
				if (cur._xxxx_xx__xx_x_______x && !prev._xxxx_xx__xx_x_______x)
				{
					if (flag && next != null && prev._xxxx_xx__xx_x_______x == next._xxxx_xx__xx_x_______x)
					{
						cur._xxxx_xx__xx_x_______x = prev._xxxx_xx__xx_x_______x;
					}
					else if (cur._xxxx_xx__xx_x_______x)
					{
						s.Append(__x__xx_x_x___x___xx_xx);
					}
					else
					{
						s.Append(_x__x_xx_x_x_x_x__xx_);
					}
				}
				if (!flag)
				{
					// Like their matching closes, these opens are deferred past spaces to the next
					// non-space character or marker.
					if ((cur._x_x_xxx___x_xx_x_x__x.HasValue || cur._x_xx___xxxx___x_x__x_x) && cur.___xx_xx___x______x__xx_ && !prev.___xx_xx___x______x__xx_)
					{
						s.Append(_xx__xxxx_____xx__xx_x__);
					}
				}
				if (!flag)
				{
					if ((cur._x_x_xxx___x_xx_x_x__x.HasValue || cur._x_xx___xxxx___x_x__x_x) && cur.___x______xx_xx_x_x_xxx && !prev.___x______xx_xx_x_x_xxx)
					{
						s.Append(____x_xxxx_x_xx_xx_x___x);
					}
				}
				if (cur.___x_x_x___xx_xxx___x___ != prevFont && cur.___x_x_x___xx_xxx___x___ != null)
				{
					s.Append(__x_xxx___xxx___x_____xx("Ê\u008C", ""));
				}
				if (cur.__x__x_x__x_xxx___x__xx_ != prevBackColor && cur.__x__x_x__x_xxx___x__xx_ != SKColor.Empty)
				{
					s.Append(__x_xxx___xxx___x_____xx("\u009EÐ", "ðjüL\u009EHAYæ\u0011xÝkÇ\u0018"));
				}
				if (cur._xx_xx__xxxxxxx__xx__ != prevColor && cur._xx_xx__xxxxxxx__xx__ != SKColor.Empty)
				{
					s.Append(__x_xxx___xxx___x_____xx("\u0019Q", "HÝ½?"));
				}
				if (cur._xx__x_x_x___x____x != prevTag && cur._xx__x_x_x___x____x != null)
				{
					s.Append(__x_xxx___xxx___x_____xx("Ü\u0096", ""));
				}
				// Only '[' is written when a link begins; the target is written when the link
				// ends.
				if (cur._xxx__xx_x_xxx_xx__xx_x_ != prevLink && !string.IsNullOrEmpty(cur._xxx__xx_x_xxx_xx__xx_x_))
				{
					s.Append('[');
				}
				if (cur.____xxxxxx__xxxxxxxxx_xx && !prev.____xxxxxx__xxxxxxxxx_xx)
				{
					s.Append(__x__x_xx_xxx___xx__xx);
				}
				if (cur._xx___xxxx____x_xxxxxxx && !prev._xx___xxxx____x_xxxxxxx)
				{
					s.Append(cur._xx_x__x__x_x__x_xx__xx_);
				}
				if (cur.__xx__xx_x_____x_xxx__x)
				{
					// If the item's text starts with the prefix, it is parsed as a formula, and an
					// empty expression writes nothing; otherwise two of the item's fields are
					// written between delimiters.
					if (cur.__x_x_xx___xx__x___x__.Value._xxxxx_x_x_xx_xxxxxx_xx.StartsWith(_xxx__xx_x_x_x_x_x_xxxx_._xxxx_xx_x_____xx__xx_))
					{
						_xx____xxxxxx_x____x formula = _xx____xxxxxx_x____x._xxxx_____xx_xx_x_____x_(cur.__x_x_xx___xx__x___x__.Value._xxxxx_x_x_xx_xxxxxx_xx);
						if (formula.Expression.Length > 0)
						{
							s.Append(__x_xxx___xxx___x_____xx("¾\u0085", "") + formula.Expression + __x_xxx___xxx___x_____xx("úÁ", ""));
						}
					}
					else
					{
						s.Append(__x_xxx___xxx___x_____xx("c\u0012", "") + cur.__x_x_xx___xx__x___x__.Value._x__xxx____xxxxxx__xx + __x_xxx___xxx___x_____xx("\u008Cð", "") + cur.__x_x_xx___xx__x___x__.Value._xxxxx_x_x_xx_xxxxxx_xx + __x_xxx___xxx___x_____xx("ñ", ""));
					}
				}
				if (cur._xx__x__x_xxxx__x_____x_)
				{
					s.Append(cur.__x_x_x__x______x___xxxx);
				}
				if (cur._xx_x_xx_xxx__xxxxxxx__x)
				{
					s.Append(__x_xxx___xxx___x_____xx("@áø¯", "f»^û\u0002\u0095¯ô"));
				}
				if (cur._xxxx_xxxx___x__x_______)
				{
					s.Append(_x_xxxx_x_x__x__xx___.______x_x_xxxx__x_x_x__);
				}
				if (cur._xxx_xx_x_xxx_x_xxxx_x_x)
				{
					s.Append(__x_xxx___xxx___x_____xx("\u0096ïä", "y\u0018ãFy\u009Eï»Ú\u00A0öì{"));
				}
				if (cur._x__x_x_xxx____xx___xxxx)
				{
					s.Append(__x_xxx___xxx___x_____xx("", "ªë¶¶\u0094ï9"));
				}
				if (cur._xxxxx__x__xx_xxxx_)
				{
					s.Append(__x_xxx___xxx___x_____xx("\t\u0010\u0017", "\u00133NÔëÒ¾¢Z\u0091¨"));
				}
				// A backslash goes before the character unless the character is inside the
				// ____xxxxxx__xxxxxxxxx_xx run.
				if (cur._x__xxxxxxxx_x__x__ && !cur.____xxxxxx__xxxxxxxxx_xx)
				{
					s.Append('\\');
				}
				if (cur._x_x_xxx___x_xx_x_x__x.HasValue)
				{
					s.Append(cur._x_x_xxx___x_xx_x_x__x);
				}
				if (cur._x_xx___xxxx___x_x__x_x)
				{
					// The offset is read after everything written for this character so far, so it
					// points at where the following output begins.
					switch (cur.__________x_____x___)
					{
					case _xx_____x__x_x__xx__x_.__xxx_x___x___x__x_x__:
						firstMarkPos = s.Length;
						break;
					case _xx_____x__x_x__xx__x_._x___xx____xx_xx_x______:
						secondMarkPos = s.Length;
						break;
					case _xx_____x__x_x__xx__x_._xxxxxxxx_xx__xxxx_____:
						thirdMarkPos = s.Length;
						break;
					}
				}
				// Updated only after writing, so the next pass compares against this character.
				prevLink = cur._xxx__xx_x_xxx_xx__xx_x_;
				prevTag = cur._xx__x_x_x___x____x;
				prevFont = cur.___x_x_x___xx_xxx___x___;
				prevColor = cur._xx_xx__xxxxxxx__xx__;
				prevBackColor = cur.__x__x_x__x_xxx___x__xx_;
				prev = cur;
			}
			return s.ToString();
		}

		/// <summary>
		/// At least one line must carry the _____xxxx_xx__xxxx_____ flag, because both found lines
		/// are dereferenced; an index is -1 when its line holds no marker character.
		/// </summary>
		private void _xxx__x_x___x_xxx__xx_x(List<____x___x___xx_x_x______> lines, out ____x___x___xx_x_x______ firstLine, out ____x___x___xx_x_x______ lastLine, out int firstIndex, out int lastIndex)
		{
			firstLine = lines.FirstOrDefault((____x___x___xx_x_x______ l) => l._____xxxx_xx__xxxx_____);
			firstIndex = firstLine.__x___xx_x_x_x___xxxxxx_.FindIndex((__xxxxxxxx_xx_xxx_x_x_x_ ch) => ch._x_xx___xxxx___x_x__x_x);
			lastLine = lines.LastOrDefault((____x___x___xx_x_x______ l) => l._____xxxx_xx__xxxx_____);
			lastIndex = lastLine.__x___xx_x_x_x___xxxxxx_.FindLastIndex((__xxxxxxxx_xx_xxx_x_x_x_ ch) => ch._x_xx___xxxx___x_x__x_x);
		}

		/// <summary>
		/// num counts marker characters across all lines: 0 before the first and 3 after the third.
		/// Content is kept only at 0 or 3, so everything between the first and third markers is
		/// dropped.
		/// </summary>
		private List<____x___x___xx_x_x______> __x_xxx__x_xx_xxxx____xx(List<____x___x___xx_x_x______> lines)
		{
			List<____x___x___xx_x_x______> list = new List<____x___x___xx_x_x______>();
			int num = 0;
			____x___x___xx_x_x______ markLine = null;
			foreach (____x___x___xx_x_x______ line in lines)
			{
				if (!line._____xxxx_xx__xxxx_____)
				{
					if (num == 0 || num == 3)
					{
						// Unflagged lines are copied whole, but only when they fall outside the
						// marker span.
						____x___x___xx_x_x______ copy = new ____x___x___xx_x_x______(new __xx_x_x_xx_x_x__xx___xx(line.______x_xx_xx_x__xxx____), line._xx___x_xxxx___x_xxx__x);
						list.Add(copy);
						copy.___xxxx_xx__xx_xxxx__xx(0, line.__x___xx_x_x_x___xxxxxx_);
					}
				}
				else
				{
					____x___x___xx_x_x______ current = new ____x___x___xx_x_x______(new __xx_x_x_xx_x_x__xx___xx(line.______x_xx_xx_x__xxx____), line._xx___x_xxxx___x_xxx__x);
					foreach (__xxxxxxxx_xx_xxx_x_x_x_ ch in line.__x___xx_x_x_x___xxxxxx_)
					{
						if (ch._x_xx___xxxx___x_x__x_x)
						{
							num++;
							// This lookup runs before markLine is set on the first marker, so it
							// is null then and is used only from the second marker on.
							__xxxxxxxx_xx_xxx_x_x_x_ firstMark = ((markLine != null) ? markLine.__x___xx_x_x_x___xxxxxx_.FirstOrDefault((__xxxxxxxx_xx_xxx_x_x_x_ other) => other._x_xx___xxxx___x_x__x_x) : null);
							if (num == 1)
							{
								markLine = current;
								current._xx_xxx_xxx_x_xx__xx__x_(ch);
							}
							else
							{
								// Later markers receive the first marker and are appended to the
								// line that holds it, joining the two ends of the span.
								ch.__xx_xxxx_xx__x_x_xx_x_(firstMark);
								markLine._xx_xxx_xxx_x_xx__xx__x_(ch);
							}
						}
						else if (num == 0 || num == 3)
						{
							if (num == 0)
							{
								current._xx_xxx_xxx_x_xx__xx__x_(ch);
							}
							else if (!ch._xxxxx__x__xx_xxxx_)
							{
								markLine._xx_xxx_xxx_x_xx__xx__x_(ch);
							}
						}
					}
					// A line whose characters all went to markLine or were dropped is not added.
					if (current.__x___xx_x_x_x___xxxxxx_.Count > 0)
					{
						list.Add(current);
					}
				}
			}
			// This counts input lines, not characters, that hold a _xxxxx__x__xx_xxxx_ character.
			// With 3 such lines the count is odd, so a closing line holding one such character is
			// appended, numbered one past the last kept line. The list must not be empty, because
			// list.Last is read.
			if (lines.Where((____x___x___xx_x_x______ l) => l.__x___xx_x_x_x___xxxxxx_.Any((__xxxxxxxx_xx_xxx_x_x_x_ ch) => ch._xxxxx__x__xx_xxxx_)).Count() % 2 != 0)
			{
				____x___x___xx_x_x______ closingLine = new ____x___x___xx_x_x______(new __xx_x_x_xx_x_x__xx___xx(), list.Last()._xx___x_xxxx___x_xxx__x + 1);
				__xxxxxxxx_xx_xxx_x_x_x_ closingChar = new __xxxxxxxx_xx_xxx_x_x_x_(null, false);
				closingChar._xxxxx__x__xx_xxxx_ = true;
				closingLine._xx_xxx_xxx_x_xx__xx__x_(closingChar);
				list.Add(closingLine);
				// A further empty line is added only when the static check on the number after the
				// last input line passes.
				if (_x_xxxx_x_x__x__xx___.__x_xxx__x__x__xx___x_x_(_xx___xx_x_x_xxxx_xx__x_.__x___x_x___xx_x_x_x_xxx(lines.Last()._xx___x_xxxx___x_xxx__x + 1)))
				{
					____x___x___xx_x_x______ emptyLine = new ____x___x___xx_x_x______(new __xx_x_x_xx_x_x__xx___xx(), list.Last()._xx___x_xxxx___x_xxx__x + 1);
					list.Add(emptyLine);
				}
			}
			return list;
		}

		/// <summary>
		/// num counts marker characters; content is copied from the first marker up to the third,
		/// where both loops stop. With includeMarkers the marker characters themselves are kept as
		/// well.
		/// </summary>
		internal List<____x___x___xx_x_x______> _x_x____xx_x___xxxx____x(List<____x___x___xx_x_x______> lines, bool includeMarkers = false)
		{
			List<____x___x___xx_x_x______> list = new List<____x___x___xx_x_x______>();
			int num = 0;
			foreach (____x___x___xx_x_x______ line in lines)
			{
				// Flagged lines are copied even before the first marker, so such a copy can end up
				// empty; unflagged lines are copied whole only once the span has begun.
				if (line._____xxxx_xx__xxxx_____ || num != 0)
				{
					____x___x___xx_x_x______ copy = new ____x___x___xx_x_x______(new __xx_x_x_xx_x_x__xx___xx(line.______x_xx_xx_x__xxx____), line._xx___x_xxxx___x_xxx__x);
					list.Add(copy);
					if (!line._____xxxx_xx__xxxx_____)
					{
						copy.___xxxx_xx__xx_xxxx__xx(0, line.__x___xx_x_x_x___xxxxxx_);
						continue;
					}
					foreach (__xxxxxxxx_xx_xxx_x_x_x_ item in line.__x___xx_x_x_x___xxxxxx_)
					{
						if (item._x_xx___xxxx___x_x__x_x)
						{
							num++;
							if (includeMarkers)
							{
								copy._xx_xxx_xxx_x_xx__xx__x_(item);
							}
							if (num == 3)
							{
								break;
							}
							continue;
						}
						// Characters before the first marker are skipped.
						if (num > 0)
						{
							copy._xx_xxx_xxx_x_xx__xx__x_(item);
						}
					}
					// Stops the outer loop, so no line after the third marker is copied.
					if (num == 3)
					{
						break;
					}
				}
			}
			return list;
		}
	}
}
