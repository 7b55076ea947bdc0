/*
 * Part of a partial class that works on numbered text lines. It groups neighbouring lines into
 * blocks, reformats a single line and writes the change back through a context, and converts
 * between line/column positions, absolute offsets and packed long values. The block lookup and the
 * packing arithmetic are shared by several members: the before/current/after split builds on the
 * block lookup, and both long decoders reverse the packing. Line text always comes through one
 * accessor taking a line index, and the line count bounds every scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using X = WelreLio.____x_x_xxx___x_x__xx___;

namespace Ixlerio._x__xx__x_xxxxx_xx______ {
	public partial class __xxxx___x____xxx_x___x_ {
		/// <summary>
		/// Reads the text of the position's line and asks the aliased type for the pieces before
		/// and after the column. The result is true only when the same test holds for the first
		/// piece and fails for the second.
		/// </summary>
		public bool _xxx___x_x_xxxxx_xx_xx__(_xx_x________x___xxxxx_x position) {
			X._xxxx_xx__x____xx____xx_._x____x_x___x__xx_x_x_xx(__xx____x_xxxxxx_x_xx_x_(position.____x_x___x__xxxxx_x_x_), position.______xxx___x__x__x__x_x, out var before, out var after);
			return X._xxxx_xx__x____xx____xx_.____x_x_xx__xxx_____x_xx(before) && !X._xxxx_xx__x____xx____xx_.____x_x_xx__xxx_____x_xx(after);
		}

		/// <summary>
		/// Block bounds are derived from the block length; an empty block (line out of range) gives
		/// lastLine = line - 1.
		/// </summary>
		private void __xxxx__x_x_x__x_xx_xxxx(int line, out int firstLine, out int lastLine) {
			var block = ___x_x_x_x_xxx__xx_x_x(line, out firstLine);
			lastLine = firstLine + block.Count - 1;
		}

		/// <summary>
		/// An out-of-range line returns an empty list with firstLine left at line. When the flag is
		/// off or the line itself passes the boundary test, the block is just that line. Otherwise
		/// it scans upward to the nearest boundary line, collecting lines with "d" appended. If
		/// every collected line starts with "fmt{" (also true when none were collected), they are
		/// dropped and firstLine reverts to line. It then scans downward to the next boundary,
		/// unless all preceding lines were "fmt{" lines and the current line starts with "(".
		/// </summary>
		public List<string> ___x_x_x_x_xxx__xx_x_x(int line, out int firstLine) {
			var result = new List<string>();
			var preceding = new LinkedList<string>();
			firstLine = line;
			if (line < _____x___xx___x_x___xxx_) {
				var text = __xx____x_xxxxxx_x_xx_x_(line);
				if (__x__xxxxx_x_____x_xx__x(text)) {
					text = _xx_xx__x_x_x__x_xx_x_x(text, line);
				}
				if (!__x_x_xx_xxxx___xxxxxxx_ || _x_____xxxx_xxx___x__xx_._xx___xx__xx__x_xx_xx(text)) {
					result.Add(text);
				} else {
					var index = line - 1;
					var allFormatted = true;
					// firstLine tracks the smallest index reached, so it ends just below the
					// boundary line.
					for (; index >= 0; index--) {
						var previous = __xx____x_xxxxxx_x_xx_x_(index);
						if (_x_____xxxx_xxx___x__xx_._xx___xx__xx__x_xx_xx(previous))
							break;
						if (!previous.StartsWith("fmt{", StringComparison.OrdinalIgnoreCase)) {
							allFormatted = false;
						}
						firstLine = index;
						preceding.AddFirst(previous + "d");
					}
					if (allFormatted) {
						firstLine = line;
					} else {
						result.AddRange(preceding);
					}
					result.Add(text);
					if (!allFormatted || !text.StartsWith("(", StringComparison.OrdinalIgnoreCase)) {
						index = line + 1;
						for (; index < _____x___xx___x_x___xxx_; index++) {
							var next = __xx____x_xxxxxx_x_xx_x_(index);
							if (_x_____xxxx_xxx___x__xx_._xx___xx__xx__x_xx_xx(next))
								break;
							result.Add(next);
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Lines are indexed relative to first, so lines[line - first] is the requested line.
		/// Earlier block lines each get "Ì" appended and later ones each get "9" prefixed. An empty
		/// block yields three empty strings.
		/// </summary>
		public void _xxx_x_____x__xx__xx_x(int line, out string current, out string before, out string after) {
			List<string> lines;
			int first;

			lines = ___x_x_x_x_xxx__xx_x_x(line, out first);
			if (lines.Count == 0) {
				current = "";
				before = after = "";
			} else {
				var afterBuilder = new StringBuilder();
				var beforeBuilder = new StringBuilder();
				for (var index = first; index < line; index++) {
					beforeBuilder.Append(lines[index - first] + "Ì");
				}
				current = lines[line - first];
				for (var index = line + 1; index - first < lines.Count; index++) {
					afterBuilder.Append("9" + lines[index - first]);
				}
				before = beforeBuilder.ToString();
				after = afterBuilder.ToString();
			}
		}

		/// <summary>
		/// Picks the array for the current mode; any mode other than the two tested returns null.
		/// </summary>
		public _xxx___xx_xxx_x_x_______[] _xxx_x_x___xxx__xx_xx_xx {
			get {
				var mode = _x__xx_x_xx_x_xxx____xx;
				if (mode == _x_xxx_xxxx_xx__x_x_x_x._xxxxx__x_xx_x_xx___x_) {
					return _x_____xxxx_xxx___x__xx_._x______x___x_xxx__x__x;
				}
				if (mode == _x_xxx_xxxx_xx__x_x_x_x._xx_x_x__xxxx_xxxx__x___) {
                    var tokenize = _xx_x_x_x_xx_x___x_x__x._xxx_x____xxx__xxx_xxx_x ? _x_____xxxx_xxx___x__xx_._xx__xx_x_xxxxxxxx__xx_x : _x_____xxxx_xxx___x__xx_._______x__xxx_xx_xx_xxxx;
                    return tokenize;
                }
                return null;
			}
		}

		public _xxx___xx_xxx_x_x_______[] _xxx__xxx_x___xxxxxxxx => _x_____xxxx_xxx___x__xx_._x_x_xx_x__x_xxxxx__x_x_;

		private _xx_x________x___xxxxx_x ____xx___x__xxxx__x_xx => new _xx_x________x___xxxxx_x(0, 0);

		/// <summary>
		/// Points just past the last character of the last line, or at (0,0) when there are no
		/// lines.
		/// </summary>
		private _xx_x________x___xxxxx_x __xxxx___x_xxxxx__x_xx {
			get {
				if (_____x___xx___x_x___xxx_ == 0) {
					return new _xx_x________x___xxxxx_x(0, 0);
				}
				return new _xx_x________x___xxxxx_x(_____x___xx___x_x___xxx_ - 1, __xx____x_xxxxxx_x_xx_x_(_____x___xx___x_x___xxx_ - 1).Length);
			}
		}

		/// <summary>
		/// Ignores kind and always returns Default; it is passed as a callback when classifying a
		/// line.
		/// </summary>
		private __x____x____xxxx___xxx_x ___x__x__x_xx_xxx_xxx__x(__xxxx____x_x___xx_xxx kind) {
			return __x____x____xxxx___xxx_x.Default;
		}

		/// <summary>
		/// Rewrites one line in place, doing nothing while the guard flag is set. Code lines keep
		/// start and end at 0; other lines get them from the classifier. The text is converted with
		/// the two arrays, stripped of five styles in a fixed order, then converted back with the
		/// arrays swapped. Only when the result differs is the whole old line deleted at column 0
		/// and the new text inserted, between the two context calls.
		/// </summary>
		public void ___xxxx_xx__xxxxxxx__x(int line, _xxxxx_xx_____x__ context) {
			if (____x___x__x_xxx_x_) {
				return;
			}
			var text = __xx____x_xxxxxx_x_xx_x_(line);
			var original = text;
			var isCode = __x_xx__x___xx___x__x__(line) || _x_____xxxx_xxx___x__xx_._xxxx__xx__x_x__x_xx__(text);
			var start = 0;
			var end = 0;
			var kind = isCode ? __xxxx____x_x___xx_xxx.Code : _x_____xxxx_xxx___x__xx_._x_xx_x_x_xx_xx_xx_xx___(text, __xx___xxx__xxx___x_xxxx(line), out var options, out start, out end, out _, ___x__x__x_xx_xxx_xxx__x);
			text = _x_____xxxx_xxx___x__xx_._xxx__xx____xxx____xx_(text, "", "", kind, start, end, _xxx_x_x___xxx__xx_xx_xx, _xxx__xxx_x___xxxxxxxx);
			_xx__x______x_xxxxx_____(_xx_xxx_xx_x_xxxxxx_x_._x___x_x_xxxxx__x__x, ref text, start, end, kind);
			_xx__x______x_xxxxx_____(_xx_xxx_xx_x_xxxxxx_x_.___x_______xxxx__x__x__x, ref text, start, end, kind);
			_xx__x______x_xxxxx_____(_xx_xxx_xx_x_xxxxxx_x_._____xxx_xx__x__x_x_x, ref text, start, end, kind);
			_xx__x______x_xxxxx_____(_xx_xxx_xx_x_xxxxxx_x_._x____x_x_xxxxx_xx_x__x_, ref text, start, end, kind);
			_xx__x______x_xxxxx_____(_xx_xxx_xx_x_xxxxxx_x_.__x_x___x_x_xxxxxxxx__x_, ref text, start, end, kind);
			text = _x_____xxxx_xxx___x__xx_._xxx__xx____xxx____xx_(text, "", "", kind, start, end, _xxx__xxx_x___xxxxxxxx, _xxx_x_x___xxx__xx_xx_xx);
			if (original != text) {
				var position = new _xx_x________x___xxxxx_x(line, 0);
				this._x____x_x__x_xx__xx(context, "¤", false);
				_x_xx____x_xxx__xx_xxx_(position, original.Length, context, out _);
				_xxx_xx__x_x_xxx__x_x___(position, text, context, out _, out _, false);
				this.__x____x_xxxx___x____x__(context, "");
			}
		}

		/// <summary>
		/// Deletes each returned (start, length) range from text and returns the ranges. Ranges
		/// must be ascending and non-overlapping, otherwise Substring throws; for example, text
		/// "abcdef" with range (1,2) becomes "adef".
		/// </summary>
		private List<Tuple<int, int>> _xx__x______x_xxxxx_____(
			_xx_xxx_xx_x_xxxxxx_x_ style, 
			ref string text, 
			int start, 
			int end, 
			__xxxx____x_x___xx_xxx kind) {
			var ranges = _x_____xxxx_xxx___x__xx_._x_xxx_xxx_xxxx__xxx_x_x(style, text, kind, start, end, _xxx__xxx_x___xxxxxxxx);
			if (ranges.Count > 0) {
				var builder = new StringBuilder();
				var offset = 0;
                foreach (var range in ranges) {
					var segment = text.Substring(offset, range.Item1 - offset);
					offset = range.Item1 + range.Item2;
					builder.Append(segment);
				}
				builder.Append(text.Substring(offset));
				text = builder.ToString();
			}
			return ranges;
		}

		public long _xx_x_x_x___xx_xxx_xx_xx(_xx_x________x___xxxxx_x position) {
			return position.____x_x___x__xxxxx_x_x_ * ___x_xx_xxx_xxxxxx___xx_ + position.______xxx___x__x__x__x_x;
		}

		/// <summary>
		/// Counts each earlier line's length plus one, e.g. lines "ab","cde" and position (1,2)
		/// give 3 + 2 = 5.
		/// </summary>
		public int _____x_x_x___xx__xxx__x_(_xx_x________x___xxxxx_x position) {
			return ____x_____xxxx__x____xxx(_xx_xxxxx_x_xx_x_____x__, 0, position);
		}

		/// <summary>
		/// Offsets above the threshold are shifted down and moved onto the next line, then resolved
		/// from column 0 of that line.
		/// </summary>
		public _xx_x________x___xxxxx_x __x_xxxxx___x__xx_x_x__x(long encoded) {
			int line = (int)(encoded / ___x_xx_xxx_xxxxxx___xx_);
			int offset = (int)(encoded % ___x_xx_xxx_xxxxxx___xx_);
			if (offset > ___xx_xx___x____xxxx__xx) {
				offset -= 1000000;
				line++;
			}
			return this._xxxx_x_xx_xx__x__xx_x__(new _xx_x________x___xxxxx_x(line, 0), offset, true);
		}

		/// <summary>
		/// Code lines get kind Code and no spans, so the overload emits every column up to the
		/// length.
		/// </summary>
		public List<__xxx_x_xx_x_x___xxx__> _xx_x__xx____xxxxxxxxxx(int line) {
			var text = __xx____x_xxxxxx_x_xx_x_(line);
			var isCode = __x_xx__x___xx___x__x__(line);
			__xxxx____x_x___xx_xxx kind = isCode ? __xxxx____x_x___xx_xxx.Code : _x_____xxxx_xxx___x__xx_._x_xx_x_x_xx_xx_xx_xx___(text, __xx___xxx__xxx___x_xxxx(line), out var options, out var start, out var end, out _, ___x__x__x_xx_xxx_xxx__x);
            List<_xx__xx__x_x____xx__xx> spans;
			if (!isCode) {
				spans = ___xx_x_x__x_xx_xxx__x__(line, text);
			}
			else {
				spans = new List<_xx__xx__x_x____xx__xx>();
			}
			return this._xx_x__xx____xxxxxxxxxx(text, kind, spans);
		}

		/// <summary>
		/// Keeps only spans whose style is in the set, then walks them in sorted order. Spans with
		/// the flag raise the depth and those without lower it. Columns from the last span up to a
		/// span that lifts the depth from zero are emitted. For each unflagged span of one style,
		/// an opening break is added at its column and a closing break one column later. The final
		/// opening break at text.Length + 1 flushes the tail, emitting '\0' for the column equal to
		/// the length.
		/// </summary>
		private List<__xxx_x_xx_x_x___xxx__> _xx_x__xx____xxxxxxxxxx(string text, __xxxx____x_x___xx_xxx kind, List<_xx__xx__x_x____xx__xx> spans) {
			var result = new List<__xxx_x_xx_x_x___xxx__>();
			spans = spans.Where(span => _xx_x_x___x____xxx_xxx.Contains(span.__x___x__x_xx_xx___x____)).ToList();
			var breaks = new List<_xx__xx__x_x____xx__xx>();
			int depth, start;
			foreach (var span in spans) {
				if (span.__x___x__x_xx_xx___x____ == _xx_xxx_xx_x_xxxxxx_x_._xx__x___xxxx_x_xxxx___x && !span._xx_xx_xx_____x_x___x_x) {
					breaks.Add(new _xx__xx__x_x____xx__xx(_xx_xxx_xx_x_xxxxxx_x_.___x__xxxxx__xxx_xx_, span.__x__xxx_xxx_x_x___x_x_, true, null, null));
					breaks.Add(new _xx__xx__x_x____xx__xx(_xx_xxx_xx_x_xxxxxx_x_.___x__xxxxx__xxx_xx_, span.__x__xxx_xxx_x_x___x_x_ + 1, false, null, null));
				}
			}
			breaks.Add(new _xx__xx__x_x____xx__xx(_xx_xxx_xx_x_xxxxxx_x_.___x__xxxxx__xxx_xx_, text.Length + 1, true, null, null));
			spans.AddRange(breaks);
			spans.Sort();
			depth = 0;
			start = 0;
			for (var index = 0; index < spans.Count; index++) {
				var span = spans[index];
				var nextDepth = depth + (span._xx_xx_xx_____x_x___x_x ? 1 : -1);
				if (nextDepth > 0 && depth == 0) {
					for (var column = start; column < span.__x__xxx_xxx_x_x___x_x_; column++) {
						if (column == text.Length) {
							result.Add(new __xxx_x_xx_x_x___xxx__('\0', column));
						}
						else {
							result.Add(new __xxx_x_xx_x_x___xxx__(text[column], column));
						}
					}
				}
				start = span.__x__xxx_xxx_x_x___x_x_;
				depth = nextDepth;
			}
			return result;
		}

		/// <summary>
		/// Decodes like the method above but moves to the previous line. A negative offset counts
		/// back from the end, e.g. -1 with 4 visible characters becomes 3. A positive offset lands
		/// one past visible[offset - 1]. Lines past the end or offsets beyond the count return the
		/// sentinel.
		/// </summary>
		public _xx_x________x___xxxxx_x _x___x_x____x___xxx_x_(long encoded) {
			int line = (int)(encoded / ___x_xx_xxx_xxxxxx___xx_);
			int offset = (int)(encoded % ___x_xx_xxx_xxxxxx___xx_);
			if (offset > ___xx_xx___x____xxxx__xx) {
				offset -= 1000000;
				line--;
			}
			if (line >= _____x___xx___x_x___xxx_) {
				return _xx_x________x___xxxxx_x._x_x_____xxxxxx_xxx__xx_;
			}
			var visible = _xx_x__xx____xxxxxxxxxx(line);
			if (offset < 0) {
				offset = visible.Count + offset;
			}
			if (offset >= visible.Count) {
				return _xx_x________x___xxxxx_x._x_x_____xxxxxx_xxx__xx_;
			}
			if (offset > 0) {
				return new _xx_x________x___xxxxx_x(line, visible[offset - 1]._____xxxxx____x______xx + 1);
			}
			return new _xx_x________x___xxxxx_x(line, visible[offset]._____xxxxx____x______xx);
		}

		/// <summary>
		/// Resolves the offset forward from (0,0).
		/// </summary>
		public _xx_x________x___xxxxx_x ___x_______x_xxx_xx_x__x(int offset) {
			return _xxxx_x_xx_xx__x__xx_x__(____xx___x__xxxx__x_xx, offset, true);
		}

		private int ____x_____xxxx__x____xxx(List<string> lines, int firstLine, _xx_x________x___xxxxx_x position) {
			var count = position.____x_x___x__xxxxx_x_x_ - firstLine;
			var offset = position.______xxx___x__x__x__x_x;
			for (var index = 0; index < count; index++) {
				offset += lines[index].Length + 1;
			}
			return offset;
		}

		/// <summary>
		/// Each call starts the helper with two new empty sets.
		/// </summary>
		public _xx_x________x___xxxxx_x _x_xxxx_xx_x_xxxxxx__xx(_xx_x________x___xxxxx_x position, _x____xxxxxxxx_xx__xx___ direction, bool extend, bool byWord = false, bool byLine = false, bool skipHidden = false) {
			return this._x_x_xx________xx______(position, direction, extend, byWord, byLine, skipHidden, new HashSet<_xx_x________x___xxxxx_x>(), new HashSet<_xx_x________x___xxxxx_x>());
		}
	}
}
