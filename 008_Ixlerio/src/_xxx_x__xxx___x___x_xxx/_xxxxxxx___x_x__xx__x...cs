/*
 * Rewrites delimited inline spans in a string into replacement text, and answers position queries
 * over the class's lines: text between two positions, the word under a position, where a position
 * sits relative to a word, and the block of lines around a line. The rewrite pass collects edits
 * whose indices all refer to one string and applies them in a single call, so offsets never shift
 * while they are being gathered. The line queries share one line accessor and the count field,
 * which bounds every line index used here. Positions carry a line part and a column part.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WelreLio;

namespace Ixlerio._xxx_x__xxx___x___x_xxx
{
	public partial class _xx_____xxxxxxx__x_xxx
	{
		/// <summary>
		/// Converts delimited spans into replacement strings in two passes: one over a masked
		/// working copy that yields edits against text, then one over the converted result that
		/// moves the first link found to a computed insertion point.
		/// </summary>
		private string _x______x__xx_x_xx_xx_x_(string text)
		{
			// Text the check accepts is returned unchanged, with no rewriting and no edits.
			if (_x_x_x__xxxx_xx__x_x____._x_x______xxx_xx__xx__x_(text))
			{
				return text;
			}
			// All indices gathered by the first pass refer to this rewritten text, not to the
			// argument as passed in.
			text = _x_x_x__xxxx_xx__x_x____._x____xxx____x_x____xx__(text, _xxxxx_x__x__xx__x__xx__("á\u0086\u0099Ì", "\u0005Ô&Ý\u0087Î%ï\u0017ÍKOe]e"));
			List<Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__> edits = new List<Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__>();
			// Markers are handled in this array order, and each one is exhausted before the next
			// is searched.
			__xx___x_x___xxxx_xx__[] markers = new __xx___x_x___xxxx_xx__[]
			{
				_x_x_x__xxxx_xx__x_x____._x_xxxxx____xxx___xx___x,
				_x_x_x__xxxx_xx__x_x____._xxx___x__xx_xxx__xxx__,
				_x_x_x__xxxx_xx__x_x____._xx___x__xxx___xx_x_x_xx,
				_x_x_x__xxxx_xx__x_x____._xx_xx_xxx__x__x___x__x,
				_x_x_x__xxxx_xx__x_x____.__x_x_xxx_xx_xx_x__xx_x_
			};
			int markerIndex = 0;
			int initialStart = 0;
			int searchStart = initialStart;
			// Delimiters are searched in masked, while edits use those indices on text. For that
			// reason the loop overwrites found characters with filler instead of removing them.
			string masked = text;
			masked = __xx__x____xxx__x__x_x(masked);
			string converted;
			string remaining;
			string firstInsert;
			while (markerIndex < markers.Length)
			{
				__xx___x_x___xxxx_xx__ marker = markers[markerIndex];
				string open = marker._________xxx__xx_xx___x;
				string close = marker.__x_____x_x_xx_x_x_xx;
				int openIndex;
				int closeIndex;
				bool closed;
				if (_x_x_x__xxxx_xx__x_x____.______xxxx___x_xx___x_xx(masked, open, close, searchStart, marker._xxx_xxxxxxxx___xx______, marker._x__x__x_x_xx__xx_x_x_x_, marker.__xx___xxx_xx___x____xx, out openIndex, out closeIndex, out closed))
				{
					// An unclosed span empties close, so its closing edit becomes a zero-length
					// insertion at closeIndex rather than a replacement.
					if (!closed)
					{
						close = "";
					}
					if (ReferenceEquals(marker, _x_x_x__xxxx_xx__x_x____._xx___x__xxx___xx_x_x_xx))
					{
						edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(openIndex, open.Length, _xxxxx_x__x__xx__x__xx__("Ï\u0089<", "")));
						edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(closeIndex, close.Length, _xxxxx_x__x__xx__x__xx__("\u0081ë¸ì", "")));
					}
					else if (ReferenceEquals(marker, _x_x_x__xxxx_xx__x_x____._x_xxxxx____xxx___xx___x))
					{
						edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(openIndex, open.Length, _xxxxx_x__x__xx__x__xx__("Ó\u0085\u0088g2", "\u0086Ï\u000C\u008D")));
						edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(closeIndex, close.Length, _xxxxx_x__x__xx__x__xx__("«±ÖÙÑ\u0084", "s¶É£R\u00195\u00929")));
					}
					else if (ReferenceEquals(marker, _x_x_x__xxxx_xx__x_x____._xxx___x__xx_xxx__xxx__))
					{
						edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(openIndex, open.Length, _xxxxx_x__x__xx__x__xx__("q'.\u0012W", "2ºêuÀ´qL{-`Ï")));
						edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(closeIndex, close.Length, _xxxxx_x__x__xx__x__xx__("\u009B\u0081ÆÉ³ô", "\u0016ä\u0083)\u001B\u001BK¥ú5`W")));
					}
					else if (ReferenceEquals(marker, _x_x_x__xxxx_xx__x_x____._xx_xx_xxx__x__x___x__x))
					{
						edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(openIndex, open.Length, _xxxxx_x__x__xx__x__xx__("¥Õ\u0099", "Ëºè*\u0091ÄfKÛ")));
						edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(closeIndex, close.Length, _xxxxx_x__x__xx__x__xx__("(4W\u0017", "")));
					}
					else if (ReferenceEquals(marker, _x_x_x__xxxx_xx__x_x____.__x_x_xxx_xx_xx_x__xx_x_))
					{
						int innerStart = openIndex + open.Length;
						int linkStart;
						int linkLength;
						// The link is searched only inside the span's inner text, so linkStart is
						// relative to innerStart and has to be offset when the edit is built.
						string link = _x_x_x__xxxx_xx__x_x____.__x___xx___xxx__x_x_xxx(masked.Substring(innerStart, closeIndex - innerStart), out linkStart, out linkLength);
						if (link != null)
						{
							// The match is trimmed by two characters at each end. A 10-character
							// match keeps its middle 6, and a match shorter than 4 would make
							// Substring throw.
							link = _xxxxx_x__x__xx__x__xx__("7", "bé8\u0092£\u009AN") + link.Substring(2, link.Length - 4);
							edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(innerStart + linkStart, linkLength, ""));
							string head = masked.Substring(0, innerStart + linkStart);
							// Blanking the link in masked keeps the next search for this same
							// marker from finding it again.
							string filler = new string(_x_x_x__xxxx_xx__x_x____._xx_x__x_xx__xxxx__x____[0], linkLength);
							string tail = masked.Substring(innerStart + linkStart + linkLength);
							masked = head + filler + tail;
						}
						// When no link was found, link is null here, and C# string concatenation
						// treats null as empty, so only the two surrounding strings are inserted.
						edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(openIndex, open.Length, _xxxxx_x__x__xx__x__xx__("J\u000Eôêü", "") + link + _xxxxx_x__x__xx__x__xx__("P", "m!\u009BD¦á@\rJIâ\u0007à")));
						edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(closeIndex, close.Length, _xxxxx_x__x__xx__x__xx__("ÌØ\u008Dvlz%", "Ø7Y\u0087)Íµx")));
					}
					// With openIndex 4, an open of length 2 and closeIndex 10, a symmetric
					// delimiter resumes the search at 11, while a distinct pair resumes at 6, just
					// inside the opening token.
					if (open == close)
					{
						searchStart = closeIndex + 1;
					}
					else
					{
						searchStart = openIndex + open.Length;
					}
					// Masked is rebuilt with both delimiters overwritten by filler. markerIndex is
					// not advanced, so the same marker is searched again, and the loop moves on
					// only once no further pair is found.
					StringBuilder builder = new StringBuilder();
					builder.Append(masked.Substring(0, openIndex));
					for (int i = 0; i < open.Length; i++)
					{
						builder.Append(_x_x_x__xxxx_xx__x_x____._xx_x__x_xx__xxxx__x____);
					}
					int innerLength = closeIndex - (openIndex + open.Length);
					builder.Append(masked.Substring(openIndex + open.Length, innerLength));
					for (int i = 0; i < close.Length; i++)
					{
						builder.Append(_x_x_x__xxxx_xx__x_x____._xx_x__x_xx__xxxx__x____);
					}
					builder.Append(masked.Substring(closeIndex + close.Length));
					masked = builder.ToString();
				}
				else
				{
					// The next marker starts scanning from the beginning, because earlier markers
					// may have matched anywhere in the string.
					markerIndex++;
					searchStart = initialStart;
				}
			}
			// Every first-pass edit is applied in one call against text. Edits are then cleared
			// and reused for the second pass, whose indices refer to converted.
			converted = Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__.__xx__xxxx_xx_xxx_xx_x_(text, edits);
			remaining = converted;
			edits.Clear();
			firstInsert = null;
			// Each link found is removed by a zero-length replacement and blanked in remaining so
			// the loop ends once none are left. Only the first link, trimmed two characters at
			// each end, is kept for insertion.
			while (true)
			{
				int linkStart;
				int linkLength;
				string link = _x_x_x__xxxx_xx__x_x____.__x___xx___xxx__x_x_xxx(remaining, out linkStart, out linkLength);
				if (link == null)
				{
					break;
				}
				if (firstInsert == null)
				{
					firstInsert = _xxxxx_x__x__xx__x__xx__("\u0013", "ý9á\u001AÏ") + link.Substring(2, link.Length - 4);
				}
				edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(linkStart, linkLength, ""));
				remaining = remaining.Substring(0, linkStart) + new string(_x_x_x__xxxx_xx__x_x____._xx_x__x_xx__xxxx__x____[0], linkLength) + remaining.Substring(linkStart + linkLength);
			}
			if (firstInsert != null)
			{
				__x_____________xxxxxxx_ lineInfo;
				string rest;
				// The insertion point is computed on converted itself, matching the string the
				// second set of edits is applied to.
				int insertAt = _x_x_x__xxxx_xx__x_x____._xx_xxxx_x__x_xx_x_x____(converted, out lineInfo, out rest);
				edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(insertAt, 0, _xxxxx_x__x__xx__x__xx__("", "åÉ-\u0085)ß±\u0001v'") + firstInsert + _xxxxx_x__x__xx__x__xx__("I", "")));
				// A zero-length edit at converted.Length appends text after the end. It is added
				// only when a link was moved.
				edits.Add(new Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__(converted.Length, 0, _xxxxx_x__x__xx__x__xx__("\u000B\u00116<24_", "")));
			}
			return Ixlerio.___x_x_x___x____xx_x__x._x_x_xxx_x_x____xxxxxx__.__xx__xxxx_xx_xxx_xx_x_(converted, edits);
		}

		/// <summary>
		/// Runs the pattern over every match. Capture group 1 is copied as is, and group 2 is
		/// replaced by the same number of 'x' characters, so its length is kept while its content
		/// is hidden from later searches.
		/// </summary>
		private string __xx__x____xxx__x__x_x(string text)
		{
			return _x__xx_____xxx_x___xx_.Replace(text, match =>
			{
				string bullet = match.Groups[2].Value;
				bullet = new string('x', bullet.Length);
				return _xxxxx_x__x__xx__x__xx__("À", "Y#ÝA\u0012\u0004\u00AD]¬") + $"{match.Groups[1]}" + _xxxxx_x__x__xx__x__xx__("\nv", "ª\u008Ee¸æJãÝ\u001ETÔ%G") + bullet + _xxxxx_x__x__xx__x__xx__("ö", "gÈ¢\r®");
			});
		}

		/// <summary>
		/// True for the last line or any index past it. Otherwise true only when the following line
		/// is empty.
		/// </summary>
		private bool __xx___xxx__xx____x__(int lineIndex)
		{
			if (lineIndex >= ____x_x_x_x_xx_x_xx_x__ - 1)
			{
				return true;
			}
			return __x_xxxx_xx_xxx__x_x___(lineIndex + 1).Length == 0;
		}

		private bool ___xxxxx__xx__xx__x___x_(int lineIndex)
		{
			if (lineIndex == 0)
			{
				return true;
			}
			return __x_xxxx_xx_xxx__x_x___(lineIndex - 1).Length == 0;
		}

		/// <summary>
		/// Substring that tolerates overruns. Null gives "", start is clamped to the length, and
		/// end is clamped too, so "abc" with start 5 gives "". A length of exactly -1 means "to the
		/// end".
		/// </summary>
		private static string _x_xx_xx_x_xxxx_xx__xxx(string value, int start, int length = -1)
		{
			if (value == null)
			{
				return "";
			}
			start = Math.Min(start, value.Length);
			int end;
			if (length == -1)
			{
				end = value.Length;
			}
			else
			{
				end = Math.Min(start + length, value.Length);
			}
			return value.Substring(start, end - start);
		}

		/// <summary>
		/// Returns "" if either position is the sentinel value. A same-line range takes the column
		/// difference as its length. A multi-line range joins the tail of the first line, each
		/// whole middle line and the head of the last line, appending a separator after every line
		/// except the last. transform is applied once, to the joined result.
		/// </summary>
		public string __xx___x_xx____xxxxx___x(__xx___xxxx____x_x_xx_x_ start, __xx___xxxx____x_x_xx_x_ end, bool transform = false)
		{
			if (start == __xx___xxxx____x_x_xx_x_._xx_____xx_xxxxxx__xxxx || end == __xx___xxxx____x_x_xx_x_._xx_____xx_xxxxxx__xxxx)
			{
				return "";
			}
			string lineText;
			if (start._xxx_x_x_x_x_xxx____xx == end._xxx_x_x_x_x_xxx____xx)
			{
				lineText = _x_xx_xx_x_xxxx_xx__xxx(__x_xxxx_xx_xxx__x_x___(start._xxx_x_x_x_x_xxx____xx), start._x____xx_xx___x___x__xxx, end._x____xx_xx___x___x__xxx - start._x____xx_xx___x___x__xxx);
				if (transform)
				{
					lineText = __x______x__xx_____xxxxx(lineText);
				}
				return lineText;
			}
			string firstPart = __x_xxxx_xx_xxx__x_x___(start._xxx_x_x_x_x_xxx____xx);
			firstPart = _x_xx_xx_x_xxxx_xx__xxx(firstPart, start._x____xx_xx___x___x__xxx, -1);
			string lastPart = __x_xxxx_xx_xxx__x_x___(end._xxx_x_x_x_x_xxx____xx);
			lastPart = _x_xx_xx_x_xxxx_xx__xxx(lastPart, 0, end._x____xx_xx___x___x__xxx);
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append(firstPart + _xxxxx_x__x__xx__x__xx__("1", "fïª:\u0013O\u0001~×K"));
			string result;
			for (int line = start._xxx_x_x_x_x_xxx____xx + 1; line < end._xxx_x_x_x_x_xxx____xx; line++)
			{
				builder.Append(__x_xxxx_xx_xxx__x_x___(line) + _xxxxx_x__x__xx__x__xx__("\u001E", ";Ò÷\u000EK"));
			}
			builder.Append(lastPart);
			result = builder.ToString();
			if (transform)
			{
				result = __x______x__xx_____xxxxx(result);
			}
			return result;
		}

		/// <summary>
		/// Works on a copy of the line in which ranges reported by the scanner callback, and every
		/// character the predicate flags, are turned into spaces, so they can't be part of a word.
		/// Then it extends left and right from the column while characters pass the word test. For
		/// "ab cd" at column 4 it returns "cd", with wordStart column 3 and an exclusive wordEnd
		/// column 5. Outside a word, both positions equal the input and "" is returned.
		/// </summary>
		public string __x______xxxx_____xx_xx(__xx___xxxx____x_x_xx_x_ position, out __xx___xxxx____x_x_xx_x_ wordStart, out __xx___xxxx____x_x_xx_x_ wordEnd)
		{
			string lineText = __x_xxxx_xx_xxx__x_x___(position._xxx_x_x_x_x_xxx____xx);
			char[] chars = lineText.ToCharArray();
			bool changed = false;
			_xx_x_x_x_xxx___xx_x___x.__x__xx_x____xxxx___x__x._x_x_x___xxx_xx_xxxx_x_.____xx__x__xxxx_x___xx(lineText, delegate(int foundStart, int foundLength)
			{
				changed = true;
				for (int i = foundStart; i < foundStart + foundLength; i++)
				{
					chars[i] = ' ';
				}
			});
			for (int i = 0; i < chars.Length; i++)
			{
				if (_x_x__x__x_x____xxx_x___._x___x_x_x____x___x_xxx(chars[i]))
				{
					chars[i] = ' ';
					changed = true;
				}
			}
			if (changed)
			{
				lineText = new string(chars);
			}
			if (position._x____xx_xx___x___x__xxx >= lineText.Length || !_xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._____xx_x_x_x___xx____x(lineText[position._x____xx_xx___x___x__xxx]))
			{
				wordStart = wordEnd = position;
				return "";
			}
			int first = -1;
			for (int i = position._x____xx_xx___x___x__xxx; i >= 0; i--)
			{
				if (!_xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._____xx_x_x_x___xx____x(lineText[i]))
				{
					break;
				}
				first = i;
			}
			int last = -1;
			for (int i = position._x____xx_xx___x___x__xxx; i < lineText.Length; i++)
			{
				if (!_xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._____xx_x_x_x___xx____x(lineText[i]))
				{
					break;
				}
				last = i;
			}
			wordStart = new __xx___xxxx____x_x_xx_x_(position._xxx_x_x_x_x_xxx____xx, first);
			wordEnd = new __xx___xxxx____x_x_xx_x_(position._xxx_x_x_x_x_xxx____xx, last + 1);
			return lineText.Substring(first, last - first + 1);
		}

		/// <summary>
		/// Looks only at the character before the position, which must pass either of the two
		/// character tests.
		/// </summary>
		public bool __x__x_xx_____x__xx_x___(__xx___xxxx____x_x_xx_x_ position)
		{
			char before;
			char after;
			_xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x__x___xx__xx_x__xxx_x(__x_xxxx_xx_xxx__x_x___(position._xxx_x_x_x_x_xxx____xx), position._x____xx_xx___x___x__xxx, out before, out after);
			return _xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x_xxxx_xxx_xx___x____(before) || _xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x_x___xx_xx_____xxxx__(before);
		}

		/// <summary>
		/// True when the characters on both sides pass the word test, meaning the position is
		/// strictly inside a word.
		/// </summary>
		public bool ____x__x_x_x_xxxxx_x_x_x(__xx___xxxx____x_x_xx_x_ position)
		{
			char before;
			char after;
			_xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x__x___xx__xx_x__xxx_x(__x_xxxx_xx_xxx__x_x___(position._xxx_x_x_x_x_xxx____xx), position._x____xx_xx___x___x__xxx, out before, out after);
			return _xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._____xx_x_x_x___xx____x(before) && _xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._____xx_x_x_x___xx____x(after);
		}

		/// <summary>
		/// True when a word begins at the position: the character before fails the word test and
		/// the one after passes it.
		/// </summary>
		public bool _x_x_xxxx__xx___x_xxxx__(__xx___xxxx____x_x_xx_x_ position)
		{
			char before;
			char after;
			_xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x__x___xx__xx_x__xxx_x(__x_xxxx_xx_xxx__x_x___(position._xxx_x_x_x_x_xxx____xx), position._x____xx_xx___x___x__xxx, out before, out after);
			return !_xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._____xx_x_x_x___xx____x(before) && _xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._____xx_x_x_x___xx____x(after);
		}

		/// <summary>
		/// True when a word ends at the position: the character before passes the word test and the
		/// one after fails it.
		/// </summary>
		public bool _xxxx_xxxx___x_xx__x__x_(__xx___xxxx____x_x_xx_x_ position)
		{
			char before;
			char after;
			_xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x__x___xx__xx_x__xxx_x(__x_xxxx_xx_xxx__x_x___(position._xxx_x_x_x_x_xxx____xx), position._x____xx_xx___x___x__xxx, out before, out after);
			return _xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._____xx_x_x_x___xx____x(before) && !_xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._____xx_x_x_x___xx____x(after);
		}

		/// <summary>
		/// Takes the line range from the block gathered below, so lastLine is firstLine plus the
		/// block's count minus one.
		/// </summary>
		private void _xxxxxxx_xx_x_xx_xx_____(int lineIndex, out int firstLine, out int lastLine)
		{
			List<string> lines = _xx__xx_xx_xxxxxxxxx___(lineIndex, out firstLine);
			lastLine = firstLine + lines.Count - 1;
		}

		/// <summary>
		/// Gathers the lines around lineIndex up to boundary lines in both directions. An index at
		/// or past the count yields an empty list, with firstLine left as lineIndex. With the flag
		/// off, or when the line itself is a boundary, only that line is returned.
		/// </summary>
		public List<string> _xx__xx_xx_xxxxxxxxx___(int lineIndex, out int firstLine)
		{
			List<string> lines = new List<string>();
			LinkedList<string> preceding = new LinkedList<string>();
			firstLine = lineIndex;
			if (lineIndex < ____x_x_x_x_xx_x_xx_x__)
			{
				string line = __x_xxxx_xx_xxx__x_x___(lineIndex);
				if (_x_xxxx__xxx_x_x__x_x_x(line))
				{
					line = ___x__x_x_x__xx_xxx_x__x(line, lineIndex);
				}
				if (!_____xxx_x___x_xxx_xxxx || _x_x_x__xxxx_xx__x_x____._xxxxx_xxxx_x_xx__x__x(line))
				{
					lines.Add(line);
				}
				else
				{
					// Walks back to the nearest boundary, prepending each earlier line with a
					// suffix appended and moving firstLine to it. If every earlier line starts
					// with the prefix, which also holds when there are none, they are dropped and
					// firstLine goes back to lineIndex.
					int index = lineIndex - 1;
					bool allPrefixed = true;
					for (; index >= 0; index--)
					{
						string previous = __x_xxxx_xx_xxx__x_x___(index);
						if (_x_x_x__xxxx_xx__x_x____._xxxxx_xxxx_x_xx__x__x(previous))
						{
							break;
						}
						if (!previous.StartsWith(_xxxxx_x__x__xx__x__xx__("ÌÓÚ\"", ""), StringComparison.OrdinalIgnoreCase))
						{
							allPrefixed = false;
						}
						firstLine = index;
						preceding.AddFirst(previous + _xxxxx_x__x__xx__x__xx__("ñ", "¢ËÔ\u008EcÄ?<rÇµ\u0096"));
					}
					if (allPrefixed)
					{
						firstLine = lineIndex;
					}
					else
					{
						lines.AddRange(preceding);
					}
					lines.Add(line);
					// Following lines are added unchanged up to the next boundary, unless every
					// earlier line had the prefix and this line starts with the second prefix.
					if (!allPrefixed || !line.StartsWith(_xxxxx_x__x__xx__x__xx__("ª±¸¿", "ñ¯Ë\u001D\u009FÔ5LkÚ3\u001F®"), StringComparison.OrdinalIgnoreCase))
					{
						index = lineIndex + 1;
						for (; index < ____x_x_x_x_xx_x_xx_x__; index++)
						{
							string next = __x_xxxx_xx_xxx__x_x___(index);
							if (_x_x_x__xxxx_xx__x_x____._xxxxx_xxxx_x_xx__x__x(next))
							{
								break;
							}
							lines.Add(next);
						}
					}
				}
			}
			return lines;
		}

		/// <summary>
		/// Splits the gathered block around lineIndex using offsets from firstLine. With firstLine
		/// 3, lineIndex 5 and 4 lines, before is built from entries 0 and 1, current is entry 2 and
		/// after is entry 3. Each before line gets a trailing separator and each after line a
		/// leading one, and an empty block leaves all three as "".
		/// </summary>
		public void ____xxxxxx___x__x_x____x(int lineIndex, out string current, out string before, out string after)
		{
			List<string> lines;
			int firstLine;
			lines = _xx__xx_xx_xxxxxxxxx___(lineIndex, out firstLine);
			if (lines.Count == 0)
			{
				current = "";
				before = after = "";
				return;
			}
			System.Text.StringBuilder afterBuilder = new System.Text.StringBuilder();
			System.Text.StringBuilder beforeBuilder = new System.Text.StringBuilder();
			for (int i = firstLine; i < lineIndex; i++)
			{
				beforeBuilder.Append(lines[i - firstLine] + _xxxxx_x__x__xx__x__xx__("\u009E", "\u000B\u0084Åi×\u000C"));
			}
			current = lines[lineIndex - firstLine];
			for (int i = lineIndex + 1; i - firstLine < lines.Count; i++)
			{
				afterBuilder.Append(_xxxxx_x__x__xx__x__xx__("ù", "1Ø\u0005ÊÝ@\u0011") + lines[i - firstLine]);
			}
			before = beforeBuilder.ToString();
			after = afterBuilder.ToString();
		}

		/// <summary>
		/// Picks the marker set by mode. One mode also depends on a static flag to choose between
		/// two sets, and any other mode gives null.
		/// </summary>
		public __xx___x_x___xxxx_xx__[] ___x_x__x__xx_____x
		{
			get
			{
				switch (_x__xx__xxx_____x_xx__xx)
				{
					case _x_x_x__x__x__x__x_xx___._xxx__xxxxx____x__x__x__:
						return _x_x_x__xxxx_xx__x_x____.__xxxx_x___xx_x__x_xxxxx;
					case _x_x_x__x__x__x__x_xx___.__x____x____x__xxx___x:
						if (_____x__x__x_x_xxxxxx_x.__xx______x_x_xxxxx_x__)
						{
							return _x_x_x__xxxx_xx__x_x____._xxx_x__xxx_xxxxxx_xx;
						}
						return _x_x_x__xxxx_xx__x_x____._xx_x__xx_x___x___xxxx;
					default:
						return null;
				}
			}
		}

		public __xx___x_x___xxxx_xx__[] _xx__xxx_x_x__x____
		{
			get
			{
				return _x_x_x__xxxx_xx__x_x____._xxxxx_x___xxx_xxx__xxx;
			}
		}

		private __xx___xxxx____x_x_xx_x_ _x__xx_x__xxx_xx__x___
		{
			get
			{
				return new __xx___xxxx____x_x_xx_x_(0, 0);
			}
		}

		/// <summary>
		/// Gives the position just past the last character of the last line, or (0,0) when there
		/// are no lines.
		/// </summary>
		private __xx___xxxx____x_x_xx_x_ _x___xx___x_xxxx_x_x_x_
		{
			get
			{
				if (____x_x_x_x_xx_x_xx_x__ == 0)
				{
					return new __xx___xxxx____x_x_xx_x_(0, 0);
				}
				return new __xx___xxxx____x_x_xx_x_(____x_x_x_x_xx_x_xx_x__ - 1, __x_xxxx_xx_xxx__x_x___(____x_x_x_x_xx_x_xx_x__ - 1).Length);
			}
		}

		/// <summary>
		/// Ignores its argument and always returns the default value.
		/// </summary>
		private ____x_xxxxxx___x__xxxx _____x_x_x_xx__xx_____x_(__x_____________xxxxxxx_ item)
		{
			return ____x_xxxxxx___x__xxxx.Default;
		}
	}
}
