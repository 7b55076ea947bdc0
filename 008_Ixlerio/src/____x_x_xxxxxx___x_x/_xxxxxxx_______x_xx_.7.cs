/*
 * Maps between positions in a line's stored text and positions as displayed, and rewrites a line
 * with five token types removed. A source position is a (line, column) pair. It can be packed into
 * a long, flattened into an absolute offset, or mapped to a display column by building a list of
 * visible characters that carry their source offsets and skip marker-bounded regions. On rendered
 * lines that split into segments and regex-separated parts, a display position also holds a
 * segment index and a 1-based part number, which the two mapping methods walk in the same order.
 * The token-removal edit replaces the whole line through the undo group, and only when the text
 * has changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixlerio.______xxxxxx__x_xx_x_x_____x;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
	public partial class _xxxxxxx_______x_xx_
	{
		/// <summary>
		/// Removes five kinds of token from one line and records the replacement in undoGroup.
		/// Nothing is recorded when no token is found.
		/// </summary>
		public void __xxxxxx_x__x__x_xx_xx_(int lineIndex, ContainerBox undoGroup)
		{
			// Does nothing while this flag is set.
			if (_x_xx_x_x_x_xx__xxxx)
			{
				return;
			}
			string text = _x_x_xxxxx___x_____x__x(lineIndex);
			string originalText = text;
			// A line counts as code if it is flagged as code or its text passes the test. Code
			// lines skip block detection and use the Code block type.
			var isCode = _____x_x_x__xxx___xxxxx(lineIndex) || _x____xx____x_xxx_xx_x.______x__xxxxx_____xx__x(text);
			int contentStart = 0;
			int contentEnd = 0;
			__xx__x_x_xxxx__x__x_xx_ blockType = ((!isCode) ? _x____xx____x_xxx_xx_x._xxx_x__xx__xxx_xx_xx_(text, ___xxxxxx_x_x_xxxxx__(lineIndex), out _, out contentStart, out contentEnd, out _, ___x_x___x_x_xx_xx__x_x_) : __xx__x_x_xxxx__x__x_xx_.Code);
			// The content range comes from the original text and is reused unchanged for each
			// stripping pass below.
			text = _x____xx____x_xxx_xx_x.___x_xx_xx____xxx_xx_x_(text, "", "", blockType, contentStart, contentEnd, _xx______xx_x____xxx_x__, _xx___x__x_x_x_x__xx___x);
			// Each call cuts every span of one token type out of text in place. Their return
			// values are ignored.
			_xxx__x___x__x_xx__xxxx_(_x___x_x_xx______x_xxxx._x___x_x_x___________xx, ref text, contentStart, contentEnd, blockType);
			_xxx__x___x__x_xx__xxxx_(_x___x_x_xx______x_xxxx._x_x_xxx__x____x___xxxx_, ref text, contentStart, contentEnd, blockType);
			_xxx__x___x__x_xx__xxxx_(_x___x_x_xx______x_xxxx.__xxxxxxx__xxx___x__x_xx, ref text, contentStart, contentEnd, blockType);
			_xxx__x___x__x_xx__xxxx_(_x___x_x_xx______x_xxxx._x__xxx_________x_xxxxx_, ref text, contentStart, contentEnd, blockType);
			_xxx__x___x__x_xx__xxxx_(_x___x_x_xx______x_xxxx._xx__x_x__x__xxxx_x_xxxx, ref text, contentStart, contentEnd, blockType);
			// Repeats the call made before stripping, with its last two arguments in the opposite
			// order.
			text = _x____xx____x_xxx_xx_x.___x_xx_xx____xxx_xx_x_(text, "", "", blockType, contentStart, contentEnd, _xx___x__x_x_x_x__xx___x, _xx______xx_x____xxx_x__);
			// Plain string equality: if stripping removed nothing, no undo step is created.
			if (originalText == text)
			{
				return;
			}
			___xx_____xxx___xxx lineStart = new ___xx_____xxx___xxx(lineIndex, 0);
			// This call and the one at 42 bracket the delete and insert on the same undo group.
			_xx_xx__xx_xx_xx_xx___x_(undoGroup, ___x__x_xxxxx_x_x_xx("", "\u009573ÞncpÞÝ·\u007Fûç"), bDoChange: false);
			bool changed;
			// Deletes the whole original line from column 0, then inserts the stripped text at the
			// same point.
			_xxx_xx_xxxx___x___xx___(lineStart, originalText.Length, undoGroup, out changed);
			bool bAtomic;
			_x_________xx_x__xxxx__x(lineStart, text, undoGroup, out changed, out bAtomic, bMaintainTokens: false);
			____x_x_xx_____x_x___(undoGroup, ___x__x_xxxxx_x_x_xx("ï¡¦½¯\u0085µ\u008B\u0091\u0089joswTaAGQ\">%11\u00019\u0015\u001Cñ", "\u000C§û\u000E\u0087"));
		}

		/// <summary>
		/// Finds the (start, length) spans of tokenType and rebuilds text without them. The spans
		/// must be ascending and non-overlapping, or Substring gets a negative length. Example:
		/// "a**b**c" with spans (1,2),(4,2) becomes "a"+"b"+"c" = "abc". The returned spans are
		/// offsets into the text before removal.
		/// </summary>
		private List<Tuple<int, int>> _xxx__x___x__x_xx__xxxx_(_x___x_x_xx______x_xxxx tokenType, ref string text, int contentStart, int contentEnd, __xx__x_x_xxxx__x__x_xx_ blockType)
		{
			List<Tuple<int, int>> list = _x____xx____x_xxx_xx_x._x_x_x___xxx_x_x_xxxx(tokenType, text, blockType, contentStart, contentEnd, _xx___x__x_x_x_x__xx___x);
			if (list.Count > 0)
			{
				StringBuilder stringBuilder = new StringBuilder();
				int num = 0;
				foreach (Tuple<int, int> item in list)
				{
					string value = text.Substring(num, item.Item1 - num);
					// num moves past each removed span, so the next kept slice starts after it.
					num = item.Item1 + item.Item2;
					stringBuilder.Append(value);
				}
				stringBuilder.Append(text.Substring(num));
				text = stringBuilder.ToString();
			}
			return list;
		}

		public long __x__x__x_x_xx_xx_x_xxx_(___xx_____xxx___xxx position)
		{
			return position.__xxx__xxxx_xx_xxxxx_x * __xx_xx__x_xx_xx______x_ + position.__xx___xxxxxx___xx__xxx;
		}

		/// <summary>
		/// Absolute offset from the start of the first line, counting one character per line break.
		/// </summary>
		public int ____xx_x____x_x_x_____(___xx_____xxx___xxx position)
		{
			return _xxx___x__x_x_xxx_xx___x(_xx_x_____x__xxxx__xxx__, 0, position);
		}

		public ___xx_____xxx___xxx _x_xx_x__x_x_xxxxxxx_x__(long encoded)
		{
			// Integer division and remainder split the packed value back into line and column.
			int num = (int)(encoded / __xx_xx__x_xx_xx______x_);
			int num2 = (int)(encoded % __xx_xx__x_xx_xx______x_);
			if (num2 > _xx___xx__xx__x__x__xxx_)
			{
				num2 -= 1000000;
				num++;
			}
			// The column is applied as an offset from the line's start rather than stored
			// directly.
			return _xx_xxx___xx__xxxx_x_x__(new ___xx_____xxx___xxx(num, 0), num2, true);
		}

		/// <summary>
		/// Returns the visible characters of text with their source offsets. Code text gets no
		/// markers, so every character is kept.
		/// </summary>
		public List<_xxxxxxx_______x_xx_._x_x__x_xxx_x____x_xxxx_> _x_xx__xxxx__x_xxxxxx__x(string text, bool isCode, bool addLineBreaks)
		{
			__xx__x_x_xxxx__x__x_xx_ blockType = (isCode ? __xx__x_x_xxxx__x__x_xx_.Code : _x____xx____x_xxx_xx_x._xxx_x__xx__xxx_xx_xx_(text, false, out _, out _, out _, out _, ___x_x___x_x_xx_xx__x_x_));
			List<_xxxx___xx_xx_xx____x> list = (!isCode ? _____x_x_xx__xxxxx__(text, isCode, false) : new List<_xxxx___xx_xx_xx____x>());
			return _x_xx__xxxx__x_xxxxxx__x(text, blockType, list, addLineBreaks);
		}

		/// <summary>
		/// Walks sorted markers with a depth counter. Opening markers add one and closing markers
		/// subtract one. Characters are emitted only when depth rises from 0, covering the span
		/// from the last marker up to the current one.
		/// </summary>
		private List<_xxxxxxx_______x_xx_._x_x__x_xxx_x____x_xxxx_> _x_xx__xxxx__x_xxxxxx__x(string text, __xx__x_x_xxxx__x__x_xx_ blockType, List<_xxxx___xx_xx_xx____x> markers, bool addLineBreaks)
		{
			List<_xxxxxxx_______x_xx_._x_x__x_xxx_x____x_xxxx_> list = new List<_xxxxxxx_______x_xx_._x_x__x_xxx_x____x_xxxx_>();
			// Only marker types in the set take part. Others neither hide text nor change depth.
			markers = markers.Where((_xxxx___xx_xx_xx____x marker) => __xxx___xx_xx_xx_x_x_xx.Contains(marker._x_xxx_x_x_x_xxx_x_x_x_x)).ToList();
			List<_xxxx___xx_xx_xx____x> list2 = new List<_xxxx___xx_xx_xx____x>();
			foreach (_xxxx___xx_xx_xx____x item in markers)
			{
				// Each closing marker of this type gets an extra one-character region from its
				// offset to the next.
				if (item._x_xxx_x_x_x_xxx_x_x_x_x == _x___x_x_xx______x_xxxx.__x_x_x_xx__x_x__x_____x && !item._x____xx____xx__x__x_x__)
				{
					list2.Add(new _xxxx___xx_xx_xx____x(_x___x_x_xx______x_xxxx.______x_x____x_____xx_xx, item._x__x_xx_x___x___xxx_x_, true, null, null));
					list2.Add(new _xxxx___xx_xx_xx____x(_x___x_x_xx______x_xxxx.______x_x____x_____xx_xx, item._x__x_xx_x___x___xxx_x_ + 1, doAdd: false, null, null));
				}
			}
			// A final opening marker past the end flushes the trailing text. Example: length 6
			// with a region from 2 to 4 yields offsets 0,1,4,5 plus '\0' at 6.
			list2.Add(new _xxxx___xx_xx_xx____x(_x___x_x_xx______x_xxxx.______x_x____x_____xx_xx, text.Length + 1, true, null, null));
			markers.AddRange(list2);
			markers.Sort();
			int depth = 0;
			int lastOffset = 0;
			for (int i = 0; i < markers.Count; i++)
			{
				_xxxx___xx_xx_xx____x marker = markers[i];
				int newDepth = depth + (marker._x____xx____xx__x__x_x__ ? 1 : (-1));
				if (newDepth > 0 && depth == 0)
				{
					for (int j = lastOffset; j < marker._x__x_xx_x___x___xxx_x_; j++)
					{
						if (j == text.Length)
						{
							// The end of the text is represented by '\0' at offset text.Length, so
							// a caret can sit after the last character.
							list.Add(new _xxxxxxx_______x_xx_._x_x__x_xxx_x____x_xxxx_('\0', j));
						}
						else
						{
							list.Add(new _xxxxxxx_______x_xx_._x_x__x_xxx_x____x_xxxx_(text[j], j));
						}
					}
					// With addLineBreaks, an opening marker of this type also emits '\n' at its
					// offset. The display mappings use this to detect line starts.
					if (addLineBreaks && marker._x_xxx_x_x_x_xxx_x_x_x_x == _x___x_x_xx______x_xxxx.__xx___x_x_x__xxx__xxxx_ && marker._x____xx____xx__x__x_x__)
					{
						list.Add(new _xxxxxxx_______x_xx_._x_x__x_xxx_x____x_xxxx_('\n', marker._x__x_xx_x___x___xxx_x_));
					}
				}
				// Updated for every marker, nested ones included, so emission resumes where the
				// outermost region closed.
				lastOffset = marker._x__x_xx_x___x___xxx_x_;
				depth = newDepth;
			}
			return list;
		}

		/// <summary>
		/// Converts a display position to a source position. Returns the sentinel position when the
		/// line, segment or part is out of range or the column is negative.
		/// </summary>
		public ___xx_____xxx___xxx _x_x_xx_x_xxx__x_x_xxx__(_x______xx_x_x_______x displayPosition)
		{
			if (displayPosition == null || displayPosition._x_xx_x____xx___xxxx_x_ >= _x_x_x__x__xx_x_xxx_x___)
			{
				return ___xx_____xxx___xxx.____x_xx___x__xx_x___x;
			}
			int num = displayPosition._x_xx_x____xx___xxxx_x_;
			int num2 = displayPosition._x__xxxx___xx_xxx_x_xxx_;
			if (num2 < 0)
			{
				return ___xx_____xxx___xxx.____x_xx___x__xx_x___x;
			}
			// Unrendered display columns equal source columns.
			if (!displayPosition._x__xxxx___xxxxx_xx__x)
			{
				return new ___xx_____xxx___xxx(num, num2);
			}
			int num3 = 0;
			string input = _x_x_xxxxx___x_____x__x(num);
			// num3 accumulates the source offset of the selected segment and part, so later
			// offsets within input can be shifted back to the full line.
			if (displayPosition._xxxxxxx__x___xxx__x__xx.HasValue && displayPosition.__xxxxxxx_x___x_____x.HasValue)
			{
				int[] array = _x____xx____x_xxx_xx_x._x_x_x_x___xxx____x_xxx(input, bAddIfEmpty: false);
				if (array.Length <= displayPosition._xxxxxxx__x___xxx__x__xx.Value)
				{
					return ___xx_____xxx___xxx.____x_xx___x__xx_x___x;
				}
				num3 += array[displayPosition._xxxxxxx__x___xxx__x__xx.Value];
				string text = _x____xx____x_xxx_xx_x.__x_xx_xx___x_x_________(input, bAddIfEmpty: false)[displayPosition._xxxxxxx__x___xxx__x__xx.Value];
				// Part 1 is the text before the first regex match. Part n starts after match n-2's
				// group 1 plus the separator length.
				if (displayPosition.__xxxxxxx_x___x_____x.Value > 1)
				{
					MatchCollection matchCollection = _x____xx____x_xxx_xx_x._x___xxx_xx____x__xx_xx.Matches(text);
					if (matchCollection.Count <= displayPosition.__xxxxxxx_x___x_____x.Value - 2)
					{
						return ___xx_____xxx___xxx.____x_xx___x__xx_x___x;
					}
					int num4 = matchCollection[displayPosition.__xxxxxxx_x___x_____x.Value - 2].Groups[1].Index + _x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__.Length;
					num3 += num4;
					input = text.Substring(num4);
				}
				else
				{
					input = text;
				}
			}
			List<_xxxxxxx_______x_xx_._x_x__x_xxx_x____x_xxxx_> list = _x_xx__xxxx__x_xxxxxx__x(input, _____x_x_x__xxx___xxxxx(num), true);
			// A column past the visible characters is valid only on lines that pass the segment
			// test, and maps to the second-to-last start offset of input.
			if (num2 >= list.Count)
			{
				if (!___xxxxxx_x_x_xxxxx__(num))
				{
					return ___xx_____xxx___xxx.____x_xx___x__xx_x___x;
				}
				int[] array2 = _x____xx____x_xxx_xx_x._x_x_x_x___xxx____x_xxx(input, bAddIfEmpty: false);
				return new ___xx_____xxx___xxx(num, array2[^2]);
			}
			// After a visible character that is not '\n', the caret sits just past that
			// character's source offset.
			if (num2 > 0 && list[num2 - 1].____x_x__xxx__xxxxxxxxx_ != '\n')
			{
				return new ___xx_____xxx___xxx(num, list[num2 - 1].___x_x_x___xx___xx_x_xx_ + 1 + num3);
			}
			return new ___xx_____xxx___xxx(num, list[num2].___x_x_x___xx___xx_x_xx_ + num3);
		}

		/// <summary>
		/// Converts a source position to a display position, or returns null for the sentinel. It
		/// is the inverse of the method above and walks segments and parts the same way.
		/// </summary>
		public _x______xx_x_x_______x _x_xxxxxx___x_x__xxxx__(___xx_____xxx___xxx position, bool rendered)
		{
			if (position == ___xx_____xxx___xxx.____x_xx___x__xx_x___x)
			{
				return null;
			}
			int line = position.__xxx__xxxx_xx_xxxxx_x;
			int column = position.__xx___xxxxxx___xx__xxx;
			_x______xx_x_x_______x displayPosition = new _x______xx_x_x_______x
			{
				_x__xxxx___xxxxx_xx__x = rendered,
				_x_xx_x____xx___xxxx_x_ = line
			};
			if (!rendered)
			{
				displayPosition._x__xxxx___xx_xxx_x_xxx_ = column;
				return displayPosition;
			}
			string input = _x_x_xxxxx___x_____x__x(line);
			if (___xxxxxx_x_x_xxxxx__(line))
			{
				int[] array = _x____xx____x_xxx_xx_x._x_x_x_x___xxx____x_xxx(input, bAddIfEmpty: false);
				string[] array2 = _x____xx____x_xxx_xx_x.__x_xx_xx___x_x_________(input, bAddIfEmpty: false);
				// Picks the segment containing column, then makes column relative to that segment.
				displayPosition._xxxxxxx__x___xxx__x__xx = _x____xx____x_xxx_xx_x.___xx_xx___xx___x_xx_xx_(array, column);
				column -= array[displayPosition._xxxxxxx__x___xxx__x__xx.Value];
				string input2 = array2[displayPosition._xxxxxxx__x___xxx__x__xx.Value];
				string[] array3 = ___xx_xx__xxx____xx_x_x._xx__x__xx_xxx_xx__xxxxx(_x____xx____x_xxx_xx_x._x___xxx_xx____x__xx_xx, input2, 1, -1);
				for (int i = 0; i < array3.Length; i++)
				{
					string text = array3[i];
					// Parts are tried in order. Each skipped part removes its length plus the
					// separator length from column. The first part that still fits becomes the
					// 1-based part number.
					if (column <= text.Length)
					{
						displayPosition.__xxxxxxx_x___x_____x = i + 1;
						input = array3[i];
						break;
					}
					column -= text.Length + _x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__.Length;
				}
			}
			List<_xxxxxxx_______x_xx_._x_x__x_xxx_x____x_xxxx_> list = _x_xx__xxxx__x_xxxxxx__x(input, _____x_x_x__xxx___xxxxx(line), true);
			for (int j = 0; j < list.Count; j++)
			{
				// The display column is the index of the first visible character at or after
				// column. If there is none, it is the list length.
				if (list[j].___x_x_x___xx___xx_x_xx_ >= column)
				{
					displayPosition._x__xxxx___xx_xxx_x_xxx_ = j;
					return displayPosition;
				}
			}
			displayPosition._x__xxxx___xx_xxx_x_xxx_ = list.Count;
			return displayPosition;
		}

		/// <summary>
		/// Resolves an absolute offset into a (line, column) position, counted from the start
		/// position held in the field.
		/// </summary>
		public ___xx_____xxx___xxx _xx_x____x_xx_x_xxxxxx_(int offset)
		{
			return _xx_xxx___xx__xxxx_x_x__(_x__x_x_x_xxxxxx_xxx_xxx, offset, true);
		}

		/// <summary>
		/// Adds each earlier line's length plus one for its break. Example: lines ["ab","cde"],
		/// position (1,2) gives 3+2 = 5.
		/// </summary>
		private int _xxx___x__x_x_xxx_xx___x(List<string> lines, int firstLine, ___xx_____xxx___xxx position)
		{
			int num = position.__xxx__xxxx_xx_xxxxx_x - firstLine;
			int num2 = position.__xx___xxxxxx___xx__xxx;
			for (int i = 0; i < num; i++)
			{
				num2 += lines[i].Length + 1;
			}
			return num2;
		}

		/// <summary>
		/// Passes two fresh empty sets to the worker on every call, so no state carries over
		/// between calls.
		/// </summary>
		public ___xx_____xxx___xxx _xx___x__xxxxxx_x(___xx_____xxx___xxx position, __x_x_____xxx_xx_xxx__x_ direction, bool wordMode, bool keepColumn = false, bool skipHidden = false, bool allowWrap = false)
		{
			return ____x___xx_______x_x_x_(position, direction, wordMode, keepColumn, skipHidden, allowWrap, new HashSet<___xx_____xxx___xxx>(), new HashSet<___xx_____xxx___xxx>());
		}
	}
}
