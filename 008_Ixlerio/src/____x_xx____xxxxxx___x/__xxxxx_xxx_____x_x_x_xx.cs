/*
 * Edits and reads ranges of a line-based document model. Ranges that a helper test sends down the
 * nested path get a temporary organizer built over the text around them, with marker strings
 * inserted at the range ends. A callback runs on that organizer, and its serialized result is
 * spliced back into the line where the range starts. Other ranges are handled directly on lists of
 * line objects, which are split, rebuilt and then flattened back into strings together with a new
 * range. Replacements go through a shared routine that resolves the start and end line positions
 * and then calls a method on the class's organizer.
 */
using Ixlerio;
using Ixlerio.___xxx__xx_xx_x__xx_xx;
using Ixlerio.__x_x__x__x_____xx_____;
using Ixlerio.__x_xx_x____xx__xxxx___;
using Ixlerio.__x_xx_x____xx__xxxx___.__x_x_x___x__xxx_xx_x_x_;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ixlerio.____x_xx____xxxxxx___x
{
    public partial class __xxxxx_xxx_____x_x_x_xx
    {
        /// <summary>
        /// Passes the encoded literal and its key to the shared decode table and returns the
        /// result; the encoded literals below go through this helper.
        /// </summary>
        private static string ___xxx_______x_x_x_xxx__(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
		/// <summary>
		/// Runs handler on a temporary organizer built from the text around range, then splices
		/// that organizer's serialized output back into the source line. It returns the rebuilt
		/// text and, through resultRange, a range recomputed from it.
		/// </summary>
		private string _x_x_xx_____xxxx__x_x__(__x____x_x__x__x_xxx_x__ range, out __x____x_x__x__x_xxx_x__ resultRange, Func<IIxlerioOrganizer, _x_xxx_x_x__xxxxxxx__xx_> handler, bool widen = false)
		{
			string text = __x_xx_x_x_xxxxx_xx_.__xxx_x___x_xxxx__xxx_xx(range._xx__xx____x_x__x__x___, true, out var start, out var after);
            // Both offsets are rebased on start, where the extracted text begins; for example, a
            // range from column 12 to 20 in text starting at 10 gives offsets 2 and 10.
            int startOffset = range._xx__xx____x_x__x__x___.__x__xxxxx_xxxx_x__x_xx - start;
            int endOffset = range.__xx__xx___x_x_xx__xx_x_.__x__xxxxx_xxxx_x__x_xx - start;
			// The end marker is inserted first, so inserting the start marker at the smaller
			// offset does not shift the end offset. Every occurrence of after is then removed
			// before the text is parsed.
			IIxlerioOrganizer organizer = __xxxxx___xxxx__xx_x_x_x.__x__xxxxx_xx_x_xx____x(text.Insert(endOffset, __________x____x__xx__x._xx___xx_x_xxx__x___xx_).Insert(startOffset, __________x____x__xx__x._xx_xxxxx_x_x_x_xx_x__xx).Replace(after, ""), true, base_node =>
			{
				// Copies a setting from this class's organizer into the temporary one before the
				// handler runs.
				base_node.___xx__x___xxx_____x_xx_ = _x__x_xx__x_x____xx_xx_x.___xx__x___xxx_____x_xx_;
				_x_xxx_x_x__xxxxxxx__xx_ result = handler(base_node);
                // A null text means the handler only reads the nested content, as the line-listing
                // method does, so nothing is replaced.
                if (result._x_xx__x_x_xxxx_ != null)
				{
					// num and length are the first and last line numbers of the nested range.
					int num = base_node._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx;
					int length = base_node._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx;
					if (widen)
					{
						num = (base_node.___xxx__xx_xx_x__xx_xx._x_xx_x__x_xx__xx___(base_node._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx - 1, false) ? num : (base_node._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx - 1));
						length = (base_node.___xxx__xx_xx_x__xx_xx._x_xx_x__x_xx__xx___(base_node._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx + 1, false) ? length : (base_node._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx + 1));
					}
					__xxxx_xx_xxxx_xx_____(base_node, result._x_xx__x_x_xxxx_, result.___xx_xx_xxxxxxx______xx, num, length);
				}
				// This runs on every callback, whether or not text was replaced.
				base_node.___xxx__xx_xx_x__xx_xx._x___x_xxx_x_x_x____x___(base_node._x_x_xx__x_x_x_xxxx____);
			});
            string text2 = organizer.___xxx__xx_xx_x__xx_xx._x_____xxx_xx_xx__xx_x(organizer.___xxx__xx_xx_x__xx_xx._x_x_xx____x_xxx_xx_x__);
			// Each closing parenthesis in the output is swapped for a class constant before
			// splicing.
			text2 = text2.Replace(")", __x_x_x___x__xxx_xx_x_x_.____xx__xx_xx_xxxxxx_x_x);
            // The extracted span is cut out of the full line at start, using the original text
            // length, and the new text is inserted in its place, so line text outside the span is
            // kept.
            string text3 = __x_xx_x_x_xxxxx_xx_._x___xxx__x_xx___x______(range._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx).Remove(start, text.Length);
			text3 = text3.Insert(start, text2);
			// Recomputes the range from the rebuilt line text, keyed by the start line's index,
			// and also yields the text that is returned.
			resultRange = __xxxxx___xxxx__xx_x_x_x.__xxxxxx__xx_xx_xx_x_xxx(text3, range._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx, out var resultText);
            return resultText;
        }
        /// <summary>
        /// Collects the line objects covering range. extendStart and extendEnd add one line before
        /// and after, and detailed is passed to the per-line builder.
        /// </summary>
        internal List<_x______xx__xx__xxxxx> ___x__x__x_x_x___x___x(__x____x_x__x__x_xxx_x__ range, bool extendStart = false, bool extendEnd = false, bool detailed = false)
		{
			List<_x______xx__xx__xxxxx> lines = new List<_x______xx__xx__xxxxx>();
			int to;
			if (__x_xx_x_x_xxxxx_xx_.__x____xxxxx__xxx_____x(range._xx__xx____x_x__x__x___, range.__xx__xx___x_x_xx__xx_x_))
			{
                // In the nested case the handler only captures the inner organizer's lines and
                // returns a null text, so no edit is made and the out range is discarded.
                _x_x_xx_____xxxx__x_x__(range, out var _, (IIxlerioOrganizer base_node) => {
                    lines = base_node._xxx_xx_xx__x__x____x.___x__x__x_x_x___x___x(base_node._x_x_xx__x_x_x_xxxx____, extendStart, extendEnd, detailed);
                    return new _x_xxx_x_x__xxxxxxx__xx_
                    {
                        _x_xx__x_x_xxxx_ = null,
                        ___xx_xx_xxxxxxx______xx = null
                    };
                });
                return lines;
			}
			int num = extendStart ? (range._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx - 1) : range._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx;
            {
                to = (extendEnd ? (range.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx + 1) : range.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx);
                for (int i = num; i <= to; i++)
                {
                    _x______xx__xx__xxxxx item = ____xx_____xxx_xx___x_x(i, 0, range, detailed);
                    lines.Add(item);
                }
                return lines;
            }
        }

		/// <summary>
		/// Flattens line objects into strings. It inserts an empty row each time a boolean line
		/// property flips and drops some empty renderings, keeping each line's index field in step
		/// with the output so the result positions point at the produced rows.
		/// </summary>
		internal List<string> ___xxxx_x_x_x_xxx_xxx_(List<_x______xx__xx__xxxxx> lines, out __x____x_x__x__x_xxx_x__ resultRange)
		{
			List<string> list = new List<string>();
			___x__x_xx__x_____x__x_ value = null;
            ___x__x_xx__x_____x__x_ value2 = null;
            ___x__x_xx__x_____x__x_ value3 = null;
            // flag and flag2 are the helper's test on the first and last line index; flag sets the
            // property value the loop starts from.
            bool flag = __x_xx_x_x_xxxxx_xx_._xxxx___xxx_x_x__x__xx__(lines[0].__xxxxxx__xxx_xxxx__xx_x);
            bool flag2 = __x_xx_x_x_xxxxx_xx_._xxxx___xxx_x_x__x__xx__(lines[lines.Count - 1].__xxxxxx__xxx_xxxx__xx_x);
            // flag3 holds when the last line has any item with a certain flag or its text passes a
            // check; when it holds, no trailing empty row is added.
            bool flag3 = lines[lines.Count - 1].__x__x_x_____x_xx_xx__.Any((_x_xxx___x_xxxxx__xxx item) => {
                return item._xx__x_xxxx__xx__x___x_x;
            }) || __x_x_x___x__xxx_xx_x_x_.__x___x___x___x__xxx_(__x_xx_x_x_xxxxx_xx_._x___xxx__x_xx___x______(lines[lines.Count - 1].__xxxxxx__xxx_xxxx__xx_x));
			bool current = flag;
			// flag4 holds when any line has the property set, which lets empty renderings be
			// dropped on any line.
			bool flag4 = lines.Any((_x______xx__xx__xxxxx line) => {
                return line.___x__xxx_xx__x__xxxx___._x___xx_xx_x_xxxxxxx_xx;
            });
            for (int i = 0; i < lines.Count; i++)
            {
                _x______xx__xx__xxxxx line = lines[i];
                // On a flip, an empty row is output before this line and the indices of this and
                // all later lines go up by one. For example, properties false, false, true at
                // indices 5, 6, 7 with current false give one empty row and move the third line to
                // index 8.
                if (line.___x__xxx_xx__x__xxxx___._x___xx_xx_x_xxxxxxx_xx != current)
                {
                    list.Add("");
                    for (int index = i; index < lines.Count; index++)
                    {
                        lines[index].__xxxxxx__xxx_xxxx__xx_x++;
                    }
                    current = line.___x__xxx_xx__x__xxxx___._x___xx_xx_x_xxxxxxx_xx;
                }
                int? first;
                int? second;
                int? third;
                // Renders the line and reports up to three optional columns, which become
                // positions of the result range.
                string text = _xxx_x__x_x_xx__x__x_xx_(line, out first, out second, out third);
                // key holds for an inner line whose two neighbors share the same property value.
                bool key = i > 0 && i < lines.Count - 1 && lines[i - 1].___x__xxx_xx__x__xxxx___._x___xx_xx_x_xxxxxxx_xx == lines[i + 1].___x__xxx_xx__x__xxxx___._x___xx_xx_x_xxxxxxx_xx;
                // An empty rendering is dropped only when flag4 or key holds; then this and all
                // later indices shift back by one to close the gap.
                if (text != "" || !(flag4 || key))
                {
                    list.Add(text);
                }
                else
                {
                    for (int index = i; index < lines.Count; index++)
                    {
                        lines[index].__xxxxxx__xxx_xxxx__xx_x--;
                    }
                }
                // Later lines overwrite earlier ones, so each position comes from the last line
                // that reported it.
                if (first.HasValue)
                {
                    value = new ___x__x_xx__x_____x__x_(line.__xxxxxx__xxx_xxxx__xx_x, first.Value);
                }
                if (second.HasValue)
                {
                    value2 = new ___x__x_xx__x_____x__x_(line.__xxxxxx__xxx_xxxx__xx_x, second.Value);
                }
                if (third.HasValue)
                {
                    value3 = new ___x__x_xx__x_____x__x_(line.__xxxxxx__xxx_xxxx__xx_x, third.Value);
                }
            }
            // Adds a closing empty row when the last line's test differs from the property value
            // the loop ended on, unless flag3 holds.
            if (!flag3 && flag2 != current)
            {
                list.Add("");
            }
            // Any position no line reported falls back to the last line at its final item column,
            // which is the item count minus one.
            ___x__x_xx__x_____x__x_ value4 = new ___x__x_xx__x_____x__x_(lines.Last().__xxxxxx__xxx_xxxx__xx_x, lines.Last().__x__x_x_____x_xx_xx__.Count - 1);
			__xx__xx__x__xxxx__x____ positions = new __xx__xx__x__xxxx__x____
			{
				_xxx_x__x_x__x_xxxx_xx_ = ((value != null) ? value : value4),
				_x_xx__x_x_____x_x__x_xx = ((value2 != null) ? value2 : value4),
				_xxxxxx______xxxx__xx__ = ((value3 != null) ? value3 : value4)
			};
			resultRange = new __x____x_x__x__x_xxx_x__(positions);
			return list;
		}

		/// <summary>
		/// Shorthand that targets this class's own organizer.
		/// </summary>
		private void __xxxx_xx_xxxx_xx_____(string text, __x____x_x__x__x_xxx_x__ range, int? from = null, int? to = null, bool flag = false)
		{
			__xxxx_xx_xxxx_xx_____(_x__x_xx__x_x____xx_xx_x, text, range, from, to, flag);
		}
		/// <summary>
		/// Replaces lines from..to in organizer with text; a null from or to falls back to the
		/// organizer's own range start or end line.
		/// </summary>
		internal void __xxxx_xx_xxxx_xx_____(IIxlerioOrganizer organizer, string text, __x____x_x__x__x_xxx_x__ range, int? from = null, int? to = null, bool flag = false)
		{
			int num = from ?? organizer._x_x_xx__x_x_x_xxxx____._xx__xx____x_x__x__x___._____xxxx__x___x___x_xxx;
			int num2 = to ?? organizer._x_x_xx__x_x_x_xxxx____.__xx__xx___x_x_xx__xx_x_._____xxxx__x___x___x_xxx;
			// The start position is resolved from the first line and the end position from the
			// last line, through two different lookups.
			___x__x_xx__x_____x__x_ startPosition = organizer.___xxx__xx_xx_x__xx_xx.__x___x__xxxx__x_x_x_x_(num);
			___x__x_xx__x_____x__x_ value = organizer.___xxx__xx_xx_x__xx_xx._x__xxx_xxxxxx_x_x_x_x(num2);
			organizer.____x_xx____x_x__xx_x__(text, startPosition, value, out bool _, flag);
            // A null range leaves the organizer's range as the replacement left it.
            if (range != null)
			{
				organizer._x_xxxx_xx_x_x_xx_x__x(range, false);
			}
			// This call always goes to this class's organizer, even when another organizer was
			// edited, as happens on the nested path.
			_x__x_xx__x_x____xx_xx_x._xx___xx_xxxxx__xxxx_x_(___x_xx____xx___xxx____x._x__x______xx__xxx__);
		}

		/// <summary>
		/// Splits the content of range at its start according to keyword and returns the rejoined
		/// text, with resultRange recomputed by the flattening method.
		/// </summary>
		internal string _xxx___x_xxx_xx_xx_xxx_x(string keyword, __x____x_x__x__x_xxx_x__ range, out __x____x_x__x__x_xxx_x__ resultRange)
		{
			if (__x_xx_x_x_xxxxx_xx_.__x____xxxxx__xxx_____x(range._xx__xx____x_x__x__x___, range.__xx__xx___x_x_xx__xx_x_))
			{
				// In the nested case the same method runs on the inner organizer with a fixed
				// decoded keyword, and its text and range become the replacement.
				return _x_x_xx_____xxxx__x_x__(range, out resultRange, (IIxlerioOrganizer base_node) => {
                    string text = base_node._xxx_xx_xx__x__x____x._xxx___x_xxx_xx_xx_xxx_x(___xxx_______x_x_x_xxx__("(", "JºNÎ_uéØaÛí8ì£"), base_node._x_x_xx__x_x_x_xxxx____, out var innerRange);
                    return new _x_xxx_x_x__xxxxxxx__xx_
                    {
                        _x_xx__x_x_xxxx_ = text,
                        ___xx_xx_xxxxxxx______xx = innerRange
                    };
                });
			}
            List<_x______xx__xx__xxxxx> lines = ___x__x__x_x_x___x___x(range);
            // startLine and startIndex locate the range start; the end outputs are not used below.
            ____xxxx_xxx___xxxxx_xxx(lines, out var startLine, out var endLine, out var startIndex, out var endIndex);
			// For either of the two keyword constants, no new line is made; instead a marker item
			// with the matching flag set is inserted at the start position.
			if (keyword == __x_x_x___x__xxx_xx_x_x_._x_x__xx_x__x_x_x_xxx_x || keyword == __x_x_x___x__xxx_xx_x_x_.____xx__xx_xx_xxxxxx_x_x)
			{
				_x_xxx___x_xxxxx__xxx marker = new _x_xxx___x_xxxxx__xxx(default(char?), false)
				{
					___xxxxxxxx__xxxx__xx_xx = keyword == __x_x_x___x__xxx_xx_x_x_._x_x__xx_x__x_x_x_xxx_x,
					_x_xx__x_x_x_xx_x__xxxx = keyword == __x_x_x___x__xxx_xx_x_x_.____xx__xx_xx_xxxxxx_x_x
				};
				startLine._x__xx_x_xx_x_xxx__(startIndex, new List<_x_xxx___x_xxxxx__xxx> { marker });
            }
			else if (startLine.___x__xxx_xx__x__xxxx___.__xx_xxxxx_x___xx_xx_x__ || startLine.___x__xxx_xx__x__xxxx___._xxxxxx_xx_xxx____xxxxx || startLine.___x__xxx_xx__x__xxxx___._x_xx_xxx__xxxxxx___x_x)
			{
				// A line whose flag is not set has its tail split into a new line with copied
				// properties. Otherwise the line keeps its items and gets a property copy with
				// four fields reset.
				if (!startLine._________x_xx_x_x_______)
				{
					_x______xx__xx__xxxxx newLine = new _x______xx__xx__xxxxx(new _xxx___xxxx_xx___x__x___(startLine.___x__xxx_xx__x__xxxx___), startLine.__xxxxxx__xxx_xxxx__xx_x + 1);
					// Items from startIndex to the end move to the new line and are removed from
					// startLine; the new line takes the index one above startLine and is appended
					// to the list.
					newLine._x__xx_x_xx_x_xxx__(0, startLine.__x__x_x_____x_xx_xx__.GetRange(startIndex, startLine.__x__x_x_____x_xx_xx__.Count - startIndex));
					startLine._xxxx__x___x_xx__x_(startIndex, startLine.__x__x_x_____x_xx_xx__.Count - startIndex);
					lines.Add(newLine);
				}
				else
				{
					startLine.___x__xxx_xx__x__xxxx___ = new _xxx___xxxx_xx___x__x___(startLine.___x__xxx_xx__x__xxxx___)
					{
						__xx_xxxxx_x___xx_xx_x__ = false,
						_x_xx_xx___x___x_xx_____ = __xxx__xxx_xxxxxxxxx__xx.___xx____xxx__xxx_,
						__x_x_______x_x_x_x_x__ = 0,
						_x_x_x_xxx_xx__xxxxxxx_x = 0
					};
				}
			}
			else
			{
				_xxx___xxxx_xx___x__x___ properties;
				// When every moved item has a certain flag, the new line gets only three fields of
				// the old properties; otherwise it gets a full copy.
				if (!startLine.__x__x_x_____x_xx_xx__.GetRange(startIndex, startLine.__x__x_x_____x_xx_xx__.Count - startIndex).Any((_x_xxx___x_xxxxx__xxx item) => {
					return !item._xx_x__xxx__xx_x_____x_x;
				}))
				{
					properties = new _xxx___xxxx_xx___x__x___
					{
						__x____x____x_x_xxx___ = startLine.___x__xxx_xx__x__xxxx___.__x____x____x_x_xxx___,
						__x_______x___x_xxxx_xxx = startLine.___x__xxx_xx__x__xxxx___.__x_______x___x_xxxx_xxx,
						_x___xx_xx_x_xxxxxxx_xx = startLine.___x__xxx_xx__x__xxxx___._x___xx_xx_x_xxxxxxx_xx
					};
				}
				else
				{
					properties = new _xxx___xxxx_xx___x__x___(startLine.___x__xxx_xx__x__xxxx___);
				}
				_x______xx__xx__xxxxx newLine = new _x______xx__xx__xxxxx(properties, startLine.__xxxxxx__xxx_xxxx__xx_x + 1);
				newLine._x__xx_x_xx_x_xxx__(0, startLine.__x__x_x_____x_xx_xx__.GetRange(startIndex, startLine.__x__x_x_____x_xx_xx__.Count - startIndex));
				startLine._xxxx__x___x_xx__x_(startIndex, startLine.__x__x_x_____x_xx_xx__.Count - startIndex);
				// clear is set only when the scan reaches a first item without the first flag and
				// that item also lacks the second flag. An earlier leading item lacking the second
				// flag ends the scan with clear left false.
				bool clear = false;
				foreach (_x_xxx___x_xxxxx__xxx item in newLine.__x__x_x_____x_xx_xx__)
				{
					if (!item._xx_x__xxx__xx_x_____x_x)
					{
						clear = !item._x_x_x_x_x_x_x__xx____x;
						break;
					}
					if (!item._x_x_x_x_x_x_x__xx____x)
					{
						break;
					}
				}
				if (clear)
				{
					// Only the leading run of items with the first flag has a field set to null.
					foreach (_x_xxx___x_xxxxx__xxx item in newLine.__x__x_x_____x_xx_xx__)
					{
						if (!item._xx_x__xxx__xx_x_____x_x)
						{
							break;
						}
						item.______x_x__xx_x__x__xxxx = null;
					}
				}
				lines.Add(newLine);
			}
			// The flattened rows are joined with a decoded separator.
			return string.Join(___xxx_______x_x_x_xxx__("X", "ads\u0019ÕX~sx*å\u0018z5¦"), ___xxxx_x_x_x_xxx_xxx_(lines, out resultRange));
		}

		/// <summary>
		/// For each flagged item whose path, cut before any '#', is not found as given, tries it
		/// under directory and stores the directory-prefixed value when that file exists.
		/// </summary>
		internal void __x_xx_xxxx__x__x_x__x(List<_x______xx__xx__xxxxx> lines, string directory)
		{
			foreach (_x______xx__xx__xxxxx item in lines)
			{
				foreach (_x_xxx___x_xxxxx__xxx item2 in item.__x__x_x_____x_xx_xx__)
				{
					if (!item2._xx_xxx__xx_____x____x_)
					{
						continue;
					}
					// Reading Value throws when the nullable field is empty, so every flagged item
					// is expected to carry one.
					string text = item2.____x__x__xx_xxx_xxxx__.Value._x__x____xx_x_xx_xx__x_;
					// Text from the first '#' onward is ignored for the file checks; for example,
					// "a.txt#x" is checked as "a.txt".
					int num = text.IndexOf('#');
					string text2 = ((num == -1) ? text : text.Remove(num));
					if (!__xxxxx___xxxx__xx_x_x_x._x___xx_xx_xxxx__xxx__x_(text2) && !File.Exists(text2))
					{
						string text3 = directory + ___xxx_______x_x_x_xxx__("ä", "¨,E±®\u0003¬Ïx¥") + text2;
						if (File.Exists(text3))
						{
                            // The value is a struct, so a new one is built and assigned back. The
                            // stored path keeps the '#' suffix and is joined using a separately
                            // decoded string.
                            __x_xxx____xx_x_x_x_xx value = default;
							value._x__x____xx_x_xx_xx__x_ = directory + ___xxx_______x_x_x_xxx__("%", "%×\u001Cðt£hpú¹zDäAé") + text;
							value.______x_x__xxxxx_xxx___ = item2.____x__x__xx_xxx_xxxx__.Value.______x_x__xxxxx_xxx___;
							item2.____x__x__xx_xxx_xxxx__ = value;
						}
					}
				}
			}
		}
    }
}
