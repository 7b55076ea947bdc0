/*
 * Builds numbered text for a run of qualifying lines, converts between line indexes and 1-based
 * ordinals of those lines, measures character distance between two positions, and deletes ranges
 * of text. Deletion runs under a lock: it snapshots boundary lines from the block list, captures
 * and records the removed text, rewrites or joins lines, then rebuilds the boundaries and raises a
 * per-line event wherever a line's inside state changed. One change event is raised directly;
 * another is queued while a flag on ___x_xxx_x_x____x_xx is set, or raised at once, and
 * ____x_xx_______xxx_x__xx drains that queue.
 */
using System;
using System.Collections.Generic;
namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
	
	public partial class _x_x___xxx_xx_xxx_xx____
	{
		
		/// <summary>
		/// Returns the static _xx__x_x________xxxx_x_x value when the range from
		/// _xx_____x__xxxx___x___x starts and ends on one line; otherwise emits each qualifying
		/// line from fromLine through the range's last line, indented relative to a reference line
		/// and tagged with that line's running number.
		/// </summary>
		public string __xxx_xx__x_x____x_x____(Guid id, int fromLine)
		{
			var builder = new System.Text.StringBuilder();
			_x__xxx_xxx_xx____xx___ first, last;
			_xx_____x__xxxx___x___x(id, false, out first, out last);
			if(first._xxx_x__x_xx_xx_x_x_x_ == last._xxx_x__x_xx_xx_x_x_x_)
			{
				return _xx__x_x________xxxx_x_x;
			}
			// A fromLine before the range start is raised to it, so the scan never reads above the
			// range.
			if(fromLine < first._xxx_x__x_xx_xx_x_x_x_)
			{
				fromLine = first._xxx_x__x_xx_xx_x_x_x_;
			}
			// minIndent is the indent of the first qualifying line with the lowest level, not the
			// smallest indent, so lines indented less than it get no indent units.
			int minLevel = int.MaxValue;
			int minIndent = int.MaxValue;
			int number;
			for(int line = fromLine; line <= last._xxx_x__x_xx_xx_x_x_x_; line++)
			{
				var info = _x_x_xx_x_xx_xx___xx_xxx[line];
				if(info._xxx_xx___x___x__x_____x == _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx._xx______x_x__xxxxx_xx)
				{
					if(info._______x_x__x__x_xxx___ < minLevel)
					{
						minLevel = info._______x_x__x__x_xxx___;
						minIndent = _x_xxxx_x_x__x__xx___._x_x_x__xxx_x_x_xx_(__x___x_x___xx_x_x_x_xxx(line));
					}
				}
			}
			// Counting runs from index 0 rather than fromLine so each line keeps its ordinal in
			// the whole document; qualifying lines at 1, 4 and 6 with fromLine 4 produce labels
			// ending in 2 and 3.
			number = 1;
			for(int index = 0; index <= last._xxx_x__x_xx_xx_x_x_x_; index++)
			{
				if(_x_x_xx_x_xx_xx___xx_xxx[index]._xxx_xx___x___x__x_____x == _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx._xx______x_x__xxxxx_xx)
				{
					if(index >= fromLine)
					{
						if(builder.Length > 0)
						{
							builder.Append(_x_xxxx_x_x__x__xx___.______x_x_xxxx__x_x_x__);
						}
						string lineText = __x___x_x___xx_x_x_x_xxx(index);
						int indent = _x_xxxx_x_x__x__xx___._x_x_x__xxx_x_x_xx_(lineText);
						string text;
						string[] parts;
						__x_xxxx_xx__x format;
						string suffix;
						text = _x_xxxx_x_x__x__xx___._x__x_x___x__x__x_____x(lineText, out format, out suffix);
						// With RemoveEmptyEntries, a line whose text is empty yields no parts and
						// adds nothing after its separator.
						parts = text.Split(new string[]{_xx_xx____x_xx_x_x_x____("\u0094ÍÄ\u0083", "úCïz«Kôk")}, StringSplitOptions.RemoveEmptyEntries);
						for(int partIndex = 0; partIndex < parts.Length; partIndex++)
						{
							text = parts[partIndex];
							if(partIndex > 0)
							{
								builder.Append(_x_xxxx_x_x__x__xx___.______x_x_xxxx__x_x_x__);
							}
							string label;
							// One indent unit per level above minIndent: indent 3 with minIndent 1
							// appends the unit twice.
							for(int level = minIndent; level < indent; level++)
							{
								builder.Append(_xx_xx____x_xx_x_x_x____("\u0096\u008F", "8\u0080N¡\u0087ÛXhVN¸b\u00ADÛ"));
							}
							// Only lines at the reference indent go through __x_x_x_xx__x_xx__xxx
							// and get wrapped; deeper lines are used as returned.
							if(indent == minIndent)
							{
								text = __x_x_x_xx__x_xx__xxx._xxx____xxx_xxx_xxxxx_x_(text);
								text = _xx_xx____x_xx_x_x_x____("ØÓ", "ÖpM^\u000F×¯") + text.Trim() + "\u0004";
							}
							// Each pass replaces every occurrence of the first match's full text
							// with its group 1 value, and matching reruns on the result until
							// nothing matches.
							while(true)
							{
								var matches = _______x___xxx__x_x_x_x.__x_xx__xx_x____xx__x_x(text);
								if(matches.Count == 0)
								{
									break;
								}
								text = text.Replace(matches[0].____x____x__x_xxxxx_x__, matches[0]._x__xxxxx_xxxx_xxx_____x[1].___xx_x__x_xxx___x___x);
							}
							label = _xx_xx____x_xx_x_x_x____("MIR^(&({", "ßS\u009BV\u0091C2 +YÀ") + number.ToString();
							builder.Append(_xx_xx____x_xx_x_x_x____("ê", "\u000F\u001Cb$TK¿Õ") + text + _xx_xx____x_xx_x_x_x____("n\u0012b", "\u001Cg3|>uT") + label + "\b" + "\uF401");
						}
					}
					number++;
				}
			}
			return builder.ToString();
		}
		
		/// <summary>
		/// Returns the index of the itemNumber-th qualifying line, counting from 1; qualifying
		/// lines at 2, 5 and 9 give 5 for itemNumber 2. Zero, negative or too large values return
		/// -1.
		/// </summary>
		internal int ______x_xx__x_xxxxxxxxx_(int itemNumber)
		{
			int count = 1;
			for(int i = 0; i < _x_x_xx_x_xx_xx___xx_xxx.Count; i++)
			{
				if(_x_x_xx_x_xx_xx___xx_xxx[i]._xxx_xx___x___x__x_____x == _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx._xx______x_x__xxxxx_xx)
				{
					if(count == itemNumber)
					{
						return i;
					}
					count++;
				}
			}
			return -1;
		}
		
		/// <summary>
		/// Inverse of the method above: the 1-based ordinal of lineIndex among qualifying lines, so
		/// index 5 in that example gives 2; -1 when lineIndex itself does not qualify.
		/// </summary>
		internal int _xx_x_xx_____x_xx_x_x(int lineIndex)
		{
			int count = 0;
			for(int i = 0; i <= lineIndex; i++)
			{
				if(_x_x_xx_x_xx_xx___xx_xxx[i]._xxx_xx___x___x__x_____x == _x_x___xxx_xx_xxx_xx____._xxx__x__x__xx__x__xxxx._xx______x_x__xxxxx_xx)
				{
					count++;
					if(i == lineIndex)
					{
						return count;
					}
				}
			}
			return -1;
		}
		
		/// <summary>
		/// String == compares by value, so any equal string matches, not only the same instance.
		/// </summary>
		private static bool _xxx__x_____xx__x_xx_x(string text)
		{
			if(text == _xx__x_x________xxxx_x_x)
			{
				return true;
			}
			return false;
		}
		
		public bool __x_x__x__xx_x_x___xx(int line)
		{
			return _xxx__x_____xx__x_xx_x(__x___x_x___xx_x_x_x_xxx(line));
		}
		
		/// <summary>
		/// Same-line positions give the column difference, negative when end precedes start, and
		/// return before the swap. Across lines each line break counts as one character: column 2
		/// of a 5-character line, one 4-character middle line, and column 3 on the end line give
		/// (5-2+1)+(4+1)+3 = 12.
		/// </summary>
		public int __x___xxxxx_x_x____xxx__(_x__xxx_xxx_xx____xx___ start, _x__xxx_xxx_xx____xx___ end)
		{
			if(start._xxx_x__x_xx_xx_x_x_x_ == end._xxx_x__x_xx_xx_x_x_x_)
			{
				return end.__xxxx__xx___x___xx____ - start.__xxxx__xx___x___xx____;
			}
			if(start > end)
			{
				var temp = start;
				start = end;
				end = temp;
			}
			int length = 0;
			length += __x___x_x___xx_x_x_x_xxx(start._xxx_x__x_xx_xx_x_x_x_).Length - start.__xxxx__xx___x___xx____ + 1;
			for(int i = start._xxx_x__x_xx_xx_x_x_x_ + 1; i < end._xxx_x__x_xx_xx_x_x_x_; i++)
			{
				length += __x___x_x___xx_x_x_x_xxx(i).Length + 1;
			}
			length += end.__xxxx__xx___x___xx____;
			return length;
		}
		
		/// <summary>
		/// Both public overloads use the same fixed mode, which makes the core bracket the edit
		/// with the two context calls.
		/// </summary>
		public _x__xxx_xxx_xx____xx___ __x_x_xxx__x___xxx__xxxx(_x__xxx_xxx_xx____xx___ from, _x__xxx_xxx_xx____xx___ to, _x_x___x_x____x_xxxxx_x context, out bool changed, bool force = false)
		{
			return _x_xx____x_xx__xx_xxxx_(from, to, _x____xxxxxxxxxxx__x_x_x._x_____x_x_x_____x_xxx, context, out changed, force);
		}
		
		public _x__xxx_xxx_xx____xx___ __x_x_xxx__x___xxx__xxxx(_x__xxx_xxx_xx____xx___ position, int count, _x_x___x_x____x_xxxxx_x context, out bool changed)
		{
			return __x_x_xxx__x___xxx__xxxx(position, count, _x____xxxxxxxxxxx__x_x_x._x_____x_x_x_____x_xxx, context, out changed);
		}
		
		internal _x__xxx_xxx_xx____xx___ __x_x_xxx__x___xxx__xxxx(_x__xxx_xxx_xx____xx___ position, int count, _x____xxxxxxxxxxx__x_x_x mode, _x_x___x_x____x_xxxxx_x context, out bool changed)
		{
			// The endpoint count characters away may lie before position, so the pair is ordered
			// before deleting; force cannot be passed on this path.
			var other = __x_xx__x__xxx_xx_x_x_xx(position, count, true);
			if(other < position)
			{
				return _x_xx____x_xx__xx_xxxx_(other, position, mode, context, out changed);
			}
			return _x_xx____x_xx__xx_xxxx_(position, other, mode, context, out changed);
		}
		
		/// <summary>
		/// Returns from, where the removed range began, whether or not anything changed.
		/// </summary>
		private _x__xxx_xxx_xx____xx___ _x_xx____x_xx__xx_xxxx_(_x__xxx_xxx_xx____xx___ from, _x__xxx_xxx_xx____xx___ to, _x____xxxxxxxxxxx__x_x_x mode, _x_x___x_x____x_xxxxx_x context, out bool changed, bool force = false)
		{
			lock(__xxxxxx_xx__x__x__xxx_x)
			{
				// With any mode other than ___xx__x__x__x_x__x_x__x, a range for which
				// _xx_xx_xx____x_x__xx_xx returns true is left alone unless force is set.
				if(mode != _x____xxxxxxxxxxx__x_x_x.___xx__x__x__x_x__x_x__x && _xx_xx_xx____x_x__xx_xx(from, to, true, false) && !force)
				{
					changed = false;
					return from;
				}
				if(from == to)
				{
					changed = false;
					return from;
				}
				if(mode == _x____xxxxxxxxxxx__x_x_x._x_____x_x_x_____x_xxx)
				{
					___x________x_x__xx_x_x(context, _xx_xx____x_xx_x_x_x____("EmcsiAySW'\"", ":>\u0001\u0087{"), false);
				}
				// The boundary snapshot has to be taken before the text changes, because
				// _xxxxx_xxx______xxxxx__ compares it with the state afterwards.
				_xxxxx_xx______xxxx_xx_();
				// Text is read out before removal so the record handed to ___x_xxx_x_x____x_xx
				// holds what was deleted.
				string removed = __x_x_x__xxxx_x___xx_x_(from, to, false);
				___x_xxx_x_x____x_xx._xxxx__x_x_xxxx_xx_x(_____x_xx__x___xx_xxxx__.__xx____xxx____xxx_(from, removed, context), mode);
				if(from._xxx_x__x_xx_xx_x_x_x_ == to._xxx_x__x_xx_xx_x_x_x_)
				{
					string lineText = __x___x_x___xx_x_x_x_xxx(from._xxx_x__x_xx_xx_x_x_x_);
					lineText = lineText.Substring(0, from.__xxxx__xx___x___xx____) + lineText.Substring(to.__xxxx__xx___x___xx____);
					_x_xx___x_x___x__xx_x_xx(from._xxx_x__x_xx_xx_x_x_x_, lineText);
					___x_xx_xxxx__x_____x(from._xxx_x__x_xx_xx_x_x_x_, mode, context);
				}
				else
				{
					string head = __x___x_x___xx_x_x_x_xxx(from._xxx_x__x_xx_xx_x_x_x_);
					head = head.Substring(0, from.__xxxx__xx___x___xx____);
					string tail = __x___x_x___xx_x_x_x_xxx(to._xxx_x__x_xx_xx_x_x_x_);
					tail = tail.Substring(to.__xxxx__xx___x___xx____);
					_x_xx___x_x___x__xx_x_xx(from._xxx_x__x_xx_xx_x_x_x_, head + tail);
					int lineCount = to._xxx_x__x_xx_xx_x_x_x_ - from._xxx_x__x_xx_xx_x_x_x_;
					if(lineCount > 0)
					{
						______x__xx___x___xx_x_(from._xxx_x__x_xx_xx_x_x_x_ + 1, lineCount, mode, context);
					}
					___x_xx_xxxx__x_____x(from._xxx_x__x_xx_xx_x_x_x_, mode, context);
				}
				_xxxxx_xxx______xxxxx__(mode, context);
				if(mode == _x____xxxxxxxxxxx__x_x_x._x_____x_x_x_____x_xxx)
				{
					_xx____x__x_x__x_xxxx(context, "Enter code");
				}
				if(_x__x___xx__x_xx_x_xxx__ != null)
				{
					// This event is raised directly; the next notification goes through
					// ____xxxx__xx___x_xxxx_xx and can be delayed.
					_x__x___xx__x_xx_x_xxx__(this, _xxx_x_x_xx__xxxxxxxx_x.__xx___x_x__xxxx_x_____(from, to));
				}
				____xxxx__xx___x_xxxx_xx(_xxx_x_x_xx__xxxxxxxx_x.__xx___x_x__xxxx_x_____(from, to));
				changed = true;
				return from;
			}
		}
		
		private void ____xxxx__xx___x_xxxx_xx(_xxx_x_x_xx__xxxxxxxx_x args)
		{
			// While the flag is set, args are queued in order instead of raised.
			if(___x_xxx_x_x____x_xx._x____x_x_x__xx_xxxxxx)
			{
				_xx_x______xxx__x__x____.Enqueue(args);
			}
			else
			{
				if(_x_x____x__x___x______xx != null)
				{
					_x_x____x__x___x______xx(this, args);
				}
			}
		}
		
		/// <summary>
		/// Raises queued args oldest first; with no handler attached they are dequeued and dropped.
		/// </summary>
		internal void ____x_xx_______xxx_x__xx()
		{
			while(_xx_x______xxx__x__x____.Count > 0)
			{
				var args = _xx_x______xxx__x__x____.Dequeue();
				if(_x_x____x__x___x______xx != null)
				{
					_x_x____x__x___x______xx(this, args);
				}
			}
		}
		
		private void _xxxxx_xx______xxxx_xx_()
		{
			__xxxxx_xx__xxx___x_xx_(__x____xxxx___xxx___x___);
		}
		
		/// <summary>
		/// Collects boundary lines of the matching blocks: one variant marks the line after the
		/// block's value, the other the value itself. The walk in _xxxxx_xxx______xxxxx__ consumes
		/// entries in list order, so they need to be ascending for each to be seen.
		/// </summary>
		private void __xxxxx_xx__xxx___x_xx_(List<int> boundaries)
		{
			boundaries.Clear();
			foreach(var block in __xxx_____xx__x___xxx_x_)
			{
				if(block._xxxx_________x_xx_xxx__ == _x_x___xxx_xx_xxx_xx____._xx_x____xx_x_x_x_x_x_xx._____xxxxx___xx___xxx_x)
				{
					if(block.__x___xx___x_xx_x__x_x__ == _x_x___xxx_xx_xxx_xx____._x_x_xxxxxx__x____xxx_x_.__xx__x__xxxxx__x_xx_xxx)
					{
						boundaries.Add(block.__x___xxxx__x_x__x_xx_x + 1);
					}
					else if(block.__x___xx___x_xx_x__x_x__ == _x_x___xxx_xx_xxx_xx____._x_x_xxxxxx__x____xxx_x_._xxx__x_x_x_xxx__xxx_x_)
					{
						boundaries.Add(block.__x___xxxx__x_x__x_xx_x);
					}
				}
			}
		}
		
		private void _xxxxx_xxx______xxxxx__(_x____xxxxxxxxxxx__x_x_x mode, _x_x___x_x____x_xxxxx_x context)
		{
			var current = new List<int>();
			__xxxxx_xx__xxx___x_xx_(current);
			bool wasInside = false;
			bool isInside = false;
			int oldIndex = 0;
			int newIndex = 0;
			var firstLine = -1;
			var lastLine = -1;
			for(int line = 0; line < __xx__x__x_xxx_xxx_x___x; line++)
			{
				if(oldIndex < __x____xxxx___xxx___x___.Count && __x____xxxx___xxx___x___[oldIndex] == line)
				{
					wasInside = !wasInside;
					oldIndex++;
				}
				if(newIndex < current.Count && current[newIndex] == line)
				{
					isInside = !isInside;
					newIndex++;
				}
				if(wasInside != isInside)
				{
					if(_x_xx__xx___x__x_x__x__ != null)
					{
						_x_xx__xx___x__x_x__x__(this, new _xxxx_x_x___xxx__xxx___x(_x_x___x___xxx_x_x_xxxxx._x_xxx_xx___xxx_x___xxx_, line, 1, false, false, mode, context));
					}
					if(firstLine == -1)
					{
						firstLine = line;
					}
					lastLine = line;
				}
			}
			if(firstLine != -1)
			{
				for(int i = firstLine; i < lastLine; i += _xx__xx______x__x__xxx(i))
				{
				}
			}
		}
	}
}
