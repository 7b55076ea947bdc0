/*
 * Provides line and word queries over a line-addressed text read through _x___xxx__x_xx___x______
 * and bounded by _x_x_xx_x_x__x__x_xx_x, plus a per-line rewrite pass and a marker-driven
 * character indexer. Range and word extraction clamp columns to each line's length. Block lookup
 * walks up and down from a line until it reaches a line that passes _x__xx_x___x_x_xxx__, and
 * ___x_xx____x_x__x__x__x_ splits that block around the line. __xxx__x___xxx__x_x_xxxx converts a
 * line, strips five entity kinds, converts it back, and writes to the context only when the text
 * changed. Positions pack into a long key as line times ___xx______xxx____x____ plus column.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using static Ixlerio.__x____x____x___________.__x___xx____x_xx_xx._x__xxx_x_x___xxxx___x.____xx_x_xx______xx__;
using static Ixlerio.__x____x____x___________.__x___xx____x_xx_xx._x__xxx_x_x___xxxx___x._____xxx___xx_xx_x__xxxx;
using WelreLio._xxxxx___x_xxxx__x_____x__._x_x_x___xx_x_xx___;
using Ixlerio.____xxx_x____x_____xxx.___x______xx___x__x_.____xx_x__xxx_;
using Ixlerio.____xxx_x____x_____xxx.___x______xx___x__x_;
using Ixlerio.____xxx_x____x_____xxx.___x______xx___x__x_.___xxxxx_x_xxxxxx__;
using Ixlerio.____x__x______x_x_x_xx____;
using Ixlerio.__xxxx_x_xxxxxxx_x_x_xx_._x_____xx___x_xx_x;
using Ixlerio.__x____x____x___________.__x___xx____x_xx_xx;
using Ixlerio.___x__x_____x_xx_xx___;
using Ixlerio.__x__x__xx_xxx_xxx______;
using Ixlerio.__xxxx_x_xxxxxxx_x_x_xx_;
using _x_xx__xxx_x__xxx___x__x = WelreLio._____x___xxxx_xxx_xx_xx._x_xx__xxx_x__xxx___x__x;
using _xxxx_x_x___xx_xxx_x_x_x = WelreLio._____x___xxxx_xxx_xx_xx._xxxx_x_x___xx_xxx_x_x_x;
using System.Text.Encodings.Web;

namespace Ixlerio.____x_xx____xxxxxx___x
{
	public partial class __________x____x__xx__x
	{
		private string __x__xxx_x____x__x__xx_(string text)
		{
			// Text outside matches is left as is. In each match, group 1 is kept, and group 2 is
			// replaced by the same number of 'x' characters, so the masked part keeps its length.
			// The pieces are joined with strings returned by _x________xx___x_xxxxx_x.
			return __________xxxx_x_x____x_.Replace(text, (match) =>
			{
				var masked = match.Groups[2].Value;
				masked = new string('x', masked.Length);
				return _x________xx___x_xxxxx_x("~", "") + $"{match.Groups[1]}" + _x________xx___x_xxxxx_x("\u009Bå", "") + masked + _x________xx___x_xxxxx_x("0", "");
			});
		}

		private bool __xx__xxx__xx_x___x___x(int line)
		{
			// Any index at or past the last valid line counts as having nothing below it, so the
			// next line is never read out of range.
			if (line >= _x_x_xx_x_x__x__x_xx_x - 1) return true;
			return _x___xxx__x_xx___x______(line + 1).Length == 0;
		}

		private bool _xxx__xx_x_x_xxx___xxx(int line)
		{
			if (line == 0) return true;
			return _x___xxx__x_xx___x______(line - 1).Length == 0;
		}

		private static string __x_xx_x__x_____xxxx(string text, int start, int length = -1)
		{
			if (text == null)
				return "";
			// A start past the end is clamped, so it yields an empty string. For example, "abc"
			// with start 5 gives start 3, end 3 and "". start, and any length other than -1, are
			// expected to be non-negative.
			start = Math.Min(start, text.Length);
			int end;
			if (length == -1)
				end = text.Length;
			else
				end = Math.Min(start + length, text.Length);
			return text.Substring(start, end - start);
		}

		public string _xxxxx_xxxxx_xx___xx_xx_(___x__x_xx__x_____x__x_ startPosition, ___x__x_xx__x_____x__x_ endPosition, bool convert=false)
		{
			// If either end is the sentinel position ____x_xx__x___x_x__x_x, there is no range,
			// and the result is empty.
			if (startPosition == ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x || endPosition == ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x) return "";

			string data;
			if (startPosition._____xxxx__x___x___x_xxx == endPosition._____xxxx__x___x___x_xxx)
			{
				// On a single line the length is the column difference, and the clamped substring
				// keeps it within the line.
				data = __x_xx_x__x_____xxxx(_x___xxx__x_xx___x______(startPosition._____xxxx__x___x___x_xxx), startPosition.__x__xxxxx_xxxx_x__x_xx, endPosition.__x__xxxxx_xxxx_x__x_xx - startPosition.__x__xxxxx_xxxx_x__x_xx);
				if (convert) data = ___xxx_xx__x_xx_xx_x(data);
				return data;
			}

			var first = _x___xxx__x_xx___x______(startPosition._____xxxx__x___x___x_xxx);
			first = __x_xx_x__x_____xxxx(first, startPosition.__x__xxxxx_xxxx_x__x_xx);

			var last = _x___xxx__x_xx___x______(endPosition._____xxxx__x___x___x_xxx);
			last = __x_xx_x__x_____xxxx(last, 0, endPosition.__x__xxxxx_xxxx_x__x_xx);

			var sb = new StringBuilder();
			sb.Append(first + _x________xx___x_xxxxx_x("p", "d\u0089Î½îsç>\u008E"));

			for (int line = startPosition._____xxxx__x___x___x_xxx + 1; line < endPosition._____xxxx__x___x___x_xxx; line++)
			{
				sb.Append(_x___xxx__x_xx___x______(line) + _x________xx___x_xxxxx_x("½", "¾¹«\u0093w"));
			}

			sb.Append(last);

			data = sb.ToString();
			// The optional conversion is applied once to the joined text, not to each line
			// separately.
			if (convert) data = ___xxx_xx__x_xx_xx_x(data);
			return data;
		}



		public string __x__xx___x_x__xxxx____(___x__x_xx__x_____x__x_ position, out ___x__x_xx__x_____x__x_ wordStart, out ___x__x_xx__x_____x__x_ wordEnd)
		{
			string data = _x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx);
			// Characters reported by the callback and characters that pass
			// _x_x_xxxx____x_xx___x___ become spaces. This keeps the length, so column indexes
			// still match the original line while those characters now end a word.
			var chars = data.ToCharArray();
			var changed = false;
			_xxxx_x_x___xx_xxx_x_x_x._xx_x_x_xxxxxxx_x__xxxx_._____x___x_xxx__xxxxxxxx(data, new _xxxx_x_x___xx_xxx_x_x_x.TargetCharacterTypeFound((start, length) =>
			{
				changed = true;
				for (int i = start; i < start + length; i++)
				{
					chars[i] = ' ';
				}
			}));
			for (int i = 0; i < chars.Length; i++)
			{
				if (__xx__x_xx_xx___x______x._x_x_xxxx____x_xx___x___(chars[i]))
				{
					chars[i] = ' ';
					changed = true;
				}
			}
			if (changed) data = new string(chars);
			// A column past the end, or one on a character that fails the word test, returns an
			// empty word, with both out positions equal to the input.
			if (position.__x__xxxxx_xxxx_x__x_xx >= data.Length || !_x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(data[position.__x__xxxxx_xxxx_x__x_xx]))
			{
				wordStart = wordEnd = position;
				return "";
			}
			int start = -1;
			// The scan goes left and right from the column while characters pass the test. start
			// is inclusive and end is the last matching index, so wordEnd is end + 1. For example,
			// "ab cd" at column 4 gives start 3, wordEnd 5 and "cd".
			for (int i = position.__x__xxxxx_xxxx_x__x_xx; i >= 0; i--)
			{
				if (!_x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(data[i]))
					break;
				start = i;
			}

			int end = -1;
			for (int i = position.__x__xxxxx_xxxx_x__x_xx; i < data.Length; i++)
			{
				if (!_x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(data[i]))
					break;
				end = i;
			}

			wordStart = new ___x__x_xx__x_____x__x_(position._____xxxx__x___x___x_xxx, start);
			wordEnd = new ___x__x_xx__x_____x__x_(position._____xxxx__x___x___x_xxx, end + 1);

			return data.Substring(start, end - start + 1);
		}




		public bool _x_x_x_x__x_x___x_xx_x_x(___x__x_xx__x_____x__x_ position)
		{
			char before, after;
			// Only the character before the column decides the result: it must pass either of two
			// tests. after is fetched but not used here.
			_x_xx__xxx_x__xxx___x__x.____x__x_x____x__x_xxx_(_x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx), position.__x__xxxxx_xxxx_x__x_xx, out before, out after);
			return _x_xx__xxx_x__xxx___x__x.___xx___x_xxx__xx_x(before) || _x_xx__xxx_x__xxx___x__x.___x____xx_x__xxxxxxx_x_(before);
		}

		public bool __x_xx__xx__x_xx_xxx___(___x__x_xx__x_____x__x_ position)
		{
			char before, after;
			// True when the characters on both sides of the column pass the word test, which means
			// the column lies inside a run.
			_x_xx__xxx_x__xxx___x__x.____x__x_x____x__x_xxx_(_x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx), position.__x__xxxxx_xxxx_x__x_xx, out before, out after);
			return _x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(before) && _x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(after);
		}

		public bool _x__x__x__x_x_xxx___x__(___x__x_xx__x_____x__x_ position)
		{
			char before, after;
			// True when the character before fails the test and the one after passes, which means
			// the column is where a run begins.
			_x_xx__xxx_x__xxx___x__x.____x__x_x____x__x_xxx_(_x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx), position.__x__xxxxx_xxxx_x__x_xx, out before, out after);
			return !_x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(before) && _x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(after);
		}

		public bool _xxxx_x_xx_x___x__x_xx__(___x__x_xx__x_____x__x_ position)
		{
			char before, after;
			// True when the character before passes and the one after fails, which means the
			// column is where a run ends.
			_x_xx__xxx_x__xxx___x__x.____x__x_x____x__x_xxx_(_x___xxx__x_xx___x______(position._____xxxx__x___x___x_xxx), position.__x__xxxxx_xxxx_x__x_xx, out before, out after);
			return _x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(before) && !_x_xx__xxx_x__xxx___x__x._x__xxxx_xxx__x___xxxx(after);
		}


		private void ___xx_x_xx_xx_xx___x__x_(int line, out int firstLine, out int lastLine)
		{
			var block = _xxx__x__x___xx_xxxxx_xx(line, out firstLine);
			// The block is contiguous, so its last line follows from its first line and its size.
			// An empty block, for a line past the bound, gives lastLine = line - 1.
			lastLine = firstLine + block.Count - 1;
		}

		public List<string> _xxx__x__x___xx_xxxxx_xx(int line, out int firstLine)
		{
			var result = new List<string>();

			var preceding = new LinkedList<string>();
			firstLine = line;


			// A line past the bound returns an empty list, with firstLine equal to line.
			if (line < _x_x_xx_x_x__x__x_xx_x)
			{
				var data = _x___xxx__x_xx___x______(line);
				if (___x_xxxx_x__xx__xx_x___(data))
				{
					data = ______xxx_x__x__xx_x_xxx(data, line);
				}
				// Only the requested line is returned when the flag is off or the line itself
				// passes the boundary test. Otherwise the surrounding lines are gathered.
				if (!_xx_x__xxx___x_x__x__x_x || __x_x_x___x__xxx_xx_x_x_._x__xx_x___x_x_xxx__(data))
					result.Add(data);
				else
				{
					var di = line - 1;
					var allChild = true;
					for (; di >= 0; di--)
					{
						var datadd = _x___xxx__x_xx___x______(di);
						if (__x_x_x___x__xxx_xx_x_x_._x__xx_x___x_x_xxx__(datadd)) break;
						if (!datadd.StartsWith(_x________xx___x_xxxxx_x("4;\u0002\t", ""), StringComparison.OrdinalIgnoreCase))
							allChild = false;

						firstLine = di;
						preceding.AddFirst(datadd + _x________xx___x_xxxxx_x("T", "¬à®8¸4\n©oM5Ú"));
					}

					// If every preceding line starts with the first prefix (compared
					// case-insensitively), or there are none, those lines are dropped, and the
					// block begins at the requested line.
					if (allChild) firstLine = line;

					if (!allChild) result.AddRange(preceding);

					result.Add(data);
				    
					// The walk downward to the next boundary line is skipped only when all
					// preceding lines had the prefix and the line itself starts with the second
					// prefix. Lines below are added without separators.
					if (!allChild||! data.StartsWith(_x________xx___x_xxxxx_x("(/6=", ""), StringComparison.OrdinalIgnoreCase))
					{
						di = line + 1;
						for (; di < _x_x_xx_x_x__x__x_xx_x; di++)
						{
							var datadd = _x___xxx__x_xx___x______(di);
							if (__x_x_x___x__xxx_xx_x_x_._x__xx_x___x_x_xxx__(datadd))
							{
								break;
							}
							result.Add(datadd);
						}
					}
				}
			}
			return result;
		}

		public void ___x_xx____x_x__x__x__x_(int line, out string current, out string above, out string below)
		{
			List<string> child;
			int di;
			child = _xxx__x__x___xx_xxxxx_xx(line, out di);

			if (child.Count == 0)
			{
				current = "";
				above = below = "";
				return;
			}


			var xTop = new StringBuilder();
			var xBot = new StringBuilder();

			for (int each = di; each < line; each++)
				xTop.Append(child[each - di] + _x________xx___x_xxxxx_x("¨", ""));


			current = child[line - di];
			// Each line below the current one is preceded by a separator string, while each line
			// above is followed by one.
			for (int each = line + 1; each - di < child.Count; each++)
				xBot.Append(_x________xx___x_xxxxx_x("\u0083", "ò`9\u0017\u001E=Õ") + child[each - di]);

			above = xTop.ToString();
			below = xBot.ToString();
		}

		public __x_xxx____x__xx_xxxxx__[] _x______xxx___x___x_xxxx
		{
			get
			{
				// Only two modes have an array: the second picks between two arrays by a static
				// flag, and any other mode returns null.
				switch (__x_xx__x_x_____xxx)
				{
					case ___x__x_____x_xx_xx___._xx_xx___x_xx___xxxxx_x: return __x_x_x___x__xxx_xx_x_x_._x___x_x_x_x_xxx_x_____x;
					case ___x__x_____x_xx_xx___._x_x_x__xxxxxxx_xxxxx__: return _______xxx___xxxx_x_x_._x___xxxxxxx____x__xx__ ? __x_x_x___x__xxx_xx_x_x_.___xx_x_____x_x____xxx : __x_x_x___x__xxx_xx_x_x_.___xx_____x_xxxx__xxx_x_;
				}
				return null;
			}
		}
		public __x_xxx____x__xx_xxxxx__[] __xx___xx___x_xx_x_x_xx_
		{
			get { return __x_x_x___x__xxx_xx_x_x_.__xx____xx__x___xxxx___; }
		}

		private ___x__x_xx__x_____x__x_ __x___x__x____x__x__xx_x => new ___x__x_xx__x_____x__x_(0, 0);

		/// <summary>
		/// The end position is the last line at its full length, or (0,0) when the bound is 0.
		/// </summary>
		private ___x__x_xx__x_____x__x_ __xx__x_xx__xxxxx__x_x__ => _x_x_xx_x_x__x__x_xx_x == 0 ? new ___x__x_xx__x_____x__x_(0, 0) : new ___x__x_xx__x_____x__x_(_x_x_xx_x_x__x__x_xx_x - 1, _x___xxx__x_xx___x______(_x_x_xx_x_x__x__x_xx_x - 1).Length);


		/// <summary>
		/// Ignores the type and always returns the default value; it is passed as a callback to the
		/// analyzer calls.
		/// </summary>
		private __x___x__x__x_____xx_xx_ _xx_xxx__x__x_x_xx____x(_x__x__xxx_xx___ type) => __x___x__x__x_____xx_xx_.Default;

		public void __xxx__x___xxx__x_x_xxxx(int line, __x____x_x__x__x_xxx_x__ context)
		{
			// When the guard flag is set, the line is left untouched and the context is not
			// called.
			if (__xx_xxxx____x_xxxxxxxx) return;
			var data = _x___xxx__x_xx___x______(line);

			var dataOriginal = data;

			var isAddress = _xxxx___xxx_x_x__x__xx__(line) || __x_x_x___x__xxx_xx_x_x_._xxxxx_x___xx__x__xxxx(data);
			int segmentation = 0;
			int decimalTag = 0;


			// Lines flagged by _xxxx___xxx_x_x__x__xx__ or detected by _xxxxx_x___xx__x__xxxx skip
			// analysis and are treated as Code. Otherwise the analyzer returns the type together
			// with the segmentation and decimal values used by every later step.
			_x__x__xxx_xx___ segmentationType = isAddress ? _x__x__xxx_xx___.Code : __x_x_x___x__xxx_xx_x_x_._x_xxx_______x_x_x__xxx(data, _x_xxx_x_xx_x__x(line), out __x___x__x__x_____xx_xx_ lhs, out segmentation, out decimalTag, out int mixed,
			_xx_xxx__x__x_x_xx____x);

			data = __x_x_x___x__xxx_xx_x_x_._x_xx_x__xxxxx__xxxx__xx(data, "", "", segmentationType, segmentation, decimalTag, _x______xxx___x___x_xxxx, __xx___xx___x_xx_x_x_xx_);

			// The five entity kinds are stripped in this order on the converted text. Each strip
			// step works on the output of the one before, so changing the order can change which
			// spans are found.
			__xx___x_x_x____x_x__xxx(__x___xxx__x__x______x_x._______xxxxx__xxx_____xx, ref data, segmentation, decimalTag, segmentationType);


			__xx___x_x_x____x_x__xxx(__x___xxx__x__x______x_x._x_x_x__x_xx______x_x_x_, ref data, segmentation, decimalTag, segmentationType);
			__xx___x_x_x____x_x__xxx(__x___xxx__x__x______x_x._x_x_____x____xxx____x, ref data, segmentation, decimalTag, segmentationType);
			__xx___x_x_x____x_x__xxx(__x___xxx__x__x______x_x.____xx_xxx____x_xx__x___, ref data, segmentation, decimalTag, segmentationType);
			__xx___x_x_x____x_x__xxx(__x___xxx__x__x______x_x.__x_xxx_x____x___xx_x, ref data, segmentation, decimalTag, segmentationType);

			// This conversion repeats the first one with the two arrays swapped, which maps the
			// text back through the reverse table pair.
			data = __x_x_x___x__xxx_xx_x_x_._x_xx_x__xxxxx__xxxx__xx(data, "","", segmentationType, segmentation, decimalTag, __xx___xx___x_xx_x_x_xx_, _x______xxx___x___x_xxxx);

			// Nothing is written unless the text differs. The context calls run in a fixed order:
			// the opening call, the call at column 0 with the original length, the call at column
			// 0 with the new text, and the closing call.
			if (dataOriginal != data)
			{
				var from = new ___x__x_xx__x_____x__x_(line, 0);
				_xx_xx__xxx___xx_xx__xx(context, _x________xx___x_xxxxx_x(" \u001CíèøðÎÆÎÄÖÛ§£\u00A0\u009D\u008D\u009B\u009D\u0096\u008Ardz|vHWD", "\u000ETf©Áµ¬Ý"), false);



				bool isContainer;
				_xxx_x_x_____xxxxxx__xx(from, dataOriginal.Length, context, out isContainer);

				bool atStart;
				_x_xxxx___x_x_x__xxxx___(from, data, context, out isContainer, out atStart, false);

				__x_xxx___x_x_xxx__x__(context, _x________xx___x_xxxxx_x("UkxsUOc][3#0:\u000C\u001D6\u0018\u000CèíçîÈÆÈâÜ£¸", "+¿y¢p¼"));
			}
		}

		private List<Tuple<int, int>> __xx___x_x_x____x_x__xxx(__x___xxx__x__x______x_x kind, ref string text, int segmentation, int decimalTag, _x__x__xxx_xx___ type)
		{
			// The helper returns (start, length) spans. The rebuild keeps only the text between
			// spans, so the spans must be ascending and non-overlapping. For example, "abcdef"
			// with (1,2) becomes "adef". The returned spans keep offsets into the text before
			// removal.
			var sublist = __x_x_x___x__xxx_xx_x_x_.__xx_xxxx____xx__xx__(kind, text, type, segmentation, decimalTag, __xx___xx___x_xx_x_x_xx_);

			if (sublist.Count > 0)
			{
				var sb2 = new StringBuilder();
				int prev = 0;
				foreach (var entity in sublist)
				{
					var adjoinment2nextEntity = text.Substring(prev, entity.Item1 - prev);

					prev = entity.Item1 + entity.Item2;

					sb2.Append(adjoinment2nextEntity);
				}
				var rest2 = text.Substring(prev);
				sb2.Append(rest2);

				text = sb2.ToString();
			}

			return sublist;
		}




		/// <summary>
		/// Packs a position into one number as line × ___xx______xxx____x____ + column.
		/// __x___x_x_x___xx____xxx_ reverses this.
		/// </summary>
		public long ________x__xxxxxx__x__xx(___x__x_xx__x_____x__x_ position) => position._____xxxx__x___x___x_xxx * ___xx______xxx____x____ + position.__x__xxxxx_xxxx_x__x_xx;
		public int ___x___xxxxx_xxxxx_x___x(___x__x_xx__x_____x__x_ position) => __x_x_xx__xxx__xxxxx___(_xxxx___x___x___x____x, 0, position);
		public ___x__x_xx__x_____x__x_ __x___x_x_x___xx____xxx_(long key)
		{
			// Integer division and remainder recover the line and column.
			int src0 = (int)(key / ___xx______xxx____x____);
			int src1 = (int)(key % ___xx______xxx____x____);
			// A remainder above _xx_x___xx__xx_x__x_xx is read as a negative offset from the start
			// of the next line. 1000000 is subtracted, the line is increased, and
			// ___x_x____xx_____xxxx__x resolves the offset from column 0 of that line.
			if (src1 > _xx_x___xx__xx_x__x_xx)
			{
				src1 -= 1000000;
				src0++;
			}
			return ___x_x____xx_____xxxx__x(new ___x__x_xx__x_____x__x_(src0, 0), src1, true);
		}

		public List<__________x____x__xx__x.IndexedChar> __xx_xx___x____xxxxxx__x(string text, bool isCode, bool insertBreaks)
		{
			var type = isCode ? _x__x__xxx_xx___.Code : __x_x_x___x__xxx_xx_x_x_._x_xxx_______x_x_x__xxx(text, false, out __x___x__x__x_____xx_xx_ lhs, out int segmentation, out int decimalTag, out int mixed, _xx_xxx__x__x_x_xx____x);

			// Code text gets no markers, so the indexer returns every character.
			List<_xx_x_x_xxx__x___xxxx> markers = isCode ? new List<_xx_x_x_xxx__x___xxxx>() : ___x_x_x_xx_x_x_____x___(text, isCode, false);

			return __xx_xx___x____xxxxxx__x(text, type, markers, insertBreaks);
		}

		private List<__________x____x__xx__x.IndexedChar> __xx_xx___x____xxxxxx__x(string text, _x__x__xxx_xx___ type, List<_xx_x_x_xxx__x___xxxx> markers, bool insertBreaks)
		{
			var result = new List<__________x____x__xx__x.IndexedChar>();

			// Only markers whose kind is in _______x__xx_x_xx____xx take part.
			markers = markers.Where(marker => _______x__xx_x_xx____xx.Contains(marker._xxx_xx_xx_x__x_xx__x_x_)).ToList();

			var markers2 = new List<_xx_x_x_xxx__x___xxxx>();
			// Each closing marker of the first kind gets an open/close pair of the second kind
			// around its single character.
			foreach (var each in markers)
				if (each._xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x___xx___x_x__x_x_x_x_ && !each._x____x_x____xxxx__xx__x)
				{
					markers2.Add(new _xx_x_x_xxx__x___xxxx(__x___xxx__x__x______x_x._xx___x____x__xx_x_x___, each.___xx_xxxxx_xx_x_xx_x__x, true));
					markers2.Add(new _xx_x_x_xxx__x___xxxx(__x___xxx__x__x______x_x._xx___x____x__xx_x_x___, each.___xx_xxxxx_xx_x_xx_x__x + 1, false));
				}
			// An opening marker at text.Length + 1 flushes the trailing text, including a '\0'
			// entry at index text.Length.
			markers2.Add(new _xx_x_x_xxx__x___xxxx(__x___xxx__x__x______x_x._xx___x____x__xx_x_x___, text.Length + 1, true));
			markers.AddRange(markers2);

			// Sorting uses the marker type's own comparison. The depth count below depends on that
			// order.
			markers.Sort();

			int lastType = 0;
			int indent = 0;

			for (int i = 0; i < markers.Count; i++)
			{
				var thisType = markers[i];
				// Opening markers add 1 to the depth and closing markers subtract 1. Characters
				// are emitted only when the depth rises from 0, covering the gap from the previous
				// marker position. For example, in length 5 with an open at 1 and a close at 3,
				// the result is index 0, then 3, 4 and '\0' at 5.
				var next = lastType + (thisType._x____x_x____xxxx__xx__x ? 1 : -1);
				if (next > 0 && lastType == 0)
				{
					for (int j = indent; j < thisType.___xx_xxxxx_xx_x_xx_x__x; j++)
					{
						if (j == text.Length)
							result.Add(new __________x____x__xx__x.IndexedChar('\0', j));
						else
							result.Add(new __________x____x__xx__x.IndexedChar(text[j], j));
					}
					// When insertBreaks is set, an opening marker of the third kind adds a '\n'
					// entry at its own position.
					if (insertBreaks && thisType._xxx_xx_xx_x__x_xx__x_x_ == __x___xxx__x__x______x_x._x_xxx__x_xx_xxx_____xx && thisType._x____x_x____xxxx__xx__x)
						result.Add(new __________x____x__xx__x.IndexedChar('\n', thisType.___xx_xxxxx_xx_x_xx_x__x));
				}


				// The start of the next gap is set at every marker, whether it opens or closes, so
				// a closing marker's position is where the next emitted text begins.
				indent = thisType.___xx_xxxxx_xx_x_xx_x__x;
				lastType = next;
			}
			return result;
		}

	}
}
