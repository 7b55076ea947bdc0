/*
 * Reads and edits a line-based text store kept in this partial class. It builds an indented text
 * of a line with its ancestor lines and, optionally, its deeper child lines. It inserts text at a
 * position, with completion of table rows and cells, and converts character offsets into
 * row/column positions. Insertion runs under a lock: it rewrites the first affected line, inserts
 * any further lines between two events, raises a size-change event, then walks the affected lines
 * through __x_xx__x_x_x__x___x___x, which raises a per-line event and may arm a shared 500 ms
 * timer. The timer handler and its arming method share a lock and a subscription flag, so
 * __xx___x_xx_x___xxxx keeps at most one handler attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Timers;

namespace Ixlerio._x_x_xx__x__x_xxxxx___ {
	public partial class _xx__xx__x_xx__x___x_xx_ {

		/// <summary>
		/// Walks upward from lineIndex through successively shallower lines and collects the start
		/// line plus every ancestor whose block kind is neither Normal nor HR. It emits them from
		/// outermost to innermost, each one tab deeper. When includeChildren is set, it then
		/// appends the following lines that sit deeper than the start line.
		/// </summary>
		public string __xx_x_x__x_x_xxxxxxx_xx(int lineIndex, int indent, bool includeChildren, bool addMarker) {
			Guid lineId = __xxx__xxxxx_x__x_xxxxx(lineIndex);
			List<string> lines = new List<string>();
			int index = lineIndex;
			// rootLevel comes from the line's record, while level and parentLevel come from
			// ___x_xx_____x___x_xxxx_x; the walk stops once the computed level reaches rootLevel.
			int rootLevel = _xx__xxxx_x_x___x_x__xx_[lineId]._x_______x_xxx__xxx_xx_x;
			int level = ___x_xx_____x___x_xxxx_x(index);
			while (index >= 0)
			{
				string lineText = __x__x_____x_x_xx___xxx(index);
				bool include = index == lineIndex;
				if (!include)
				{
					// The start line is always kept whatever its kind; only ancestors are filtered
					// by block kind.
					ParagraphBlockType kind = ____xxx_xx_____x_x_x_x__._xxx__x_x__x__xxxx__x__(lineText, _x__xxx___x___xx____x_x_(index), out _, out _, out _, out _, null);
					include = kind != ParagraphBlockType.Normal && kind != ParagraphBlockType.HR;
				}
				if (include)
				{
					lines.Add(lineText);
				}
				index--;
				// Scans backwards for the nearest line with a strictly smaller level. Same-level
				// and deeper lines are skipped, and if none is found, index ends at -1 and the
				// outer loop stops. Example: start at level 3 with rootLevel 1; the first
				// shallower line at level 2 is examined next; a later level-1 line only sets level
				// and ends the walk, so it is never added.
				for (; index >= 0; index--)
				{
					int parentLevel = ___x_xx_____x___x_xxxx_x(index);
					if (parentLevel < level)
					{
						level = parentLevel;
						break;
					}
					
				}
				if (level <= rootLevel)
				{
					break;
				}
			}
			StringBuilder builder = new StringBuilder();
			// lines were collected innermost first, so they are read in reverse to put the
			// outermost ancestor first.
			for (int i = lines.Count - 1; i >= 0; i--)
			{
				string content = ____xxx_xx_____x_x_x_x__._x____xxx__xxxxxxx__x__(lines[i], out ParagraphBlockType kind, out string prefix );
				// Kinds whose numeric value is 11 to 13 keep their own parsed prefix; every other
				// kind gets the fixed marker string.
				string marker = 11 <= (int)kind && (int)kind <= 13 ? prefix : __x_x_xxx_xxxx_xx__x__x_("&3", "ë.J§Ã\u0098\u0019ÂÅ$yLÔSÆE");
				// indent grows by one for each emitted entry, so after this loop it equals the
				// starting indent plus lines.Count, which the child section reuses.
				builder.Append(new string('\t', indent++) + marker);
				if (kind == ParagraphBlockType.Code || __xx_x__x___x_x___xx_x(lineIndex))
				{
					builder.Append(__x_x_xxx_xxxx_xx__x__x_("¥", "") + content.Trim() + __x_x_xxx_xxxx_xx__x__x_("Ý", "crL\u009B\u0007`ø®Â"));
				}
				else
				{
					builder.Append(content);
				}
				if (addMarker)
				{
					// The private-use character U+F402 is appended after each emitted entry
					// whenever addMarker is set.
					builder.Append('\uf402');
				}
				// The separator goes only between entries, not after the innermost one.
				if (i > 0)
				{
					builder.Append(__x_x_xxx_xxxx_xx__x__x_("Ä", "\u0006\u001CÌßÆ\u00AD9"));
				}
			}
			if (includeChildren)
			{
				int ownLevel = ___x_xx_____x___x_xxxx_x(lineIndex);
				index = lineIndex + 1;
				// lastWasEmpty starts true, so blank lines directly after the start line are
				// dropped, and any later run of blank lines collapses to one.
				bool lastWasEmpty = true;
				bool isFirst = true;
				bool anyAdded = false;
				for (; index < _xxx__x_x__xxx__x_xx_x; index++)
				{
					// Child collection stops at the first line whose field holds this value, even
					// if that line is still deeper than the start line.
					if (___xx_x_xx__xxxxxx_x_x_x[index].__x___xxxxxxx_x_x__x_xxx == _xx__xx__x_xx__x___x_xx_.__x_____xx_xx_x_xx__x_x_.__xxxx_xxx_xx___xxx__x)
					{
						break;
					}
					level = ___x_xx_____x___x_xxxx_x(index);
					if (level <= ownLevel)
					{
						break;
					}
					string childText = __x__x_____x_x_xx___xxx(index);
					bool isEmpty = childText.Trim().Length == 0;
					if (!isEmpty || !lastWasEmpty)
					{
						builder.Append(__x_x_xxx_xxxx_xx__x__x_("r", ""));
						// Only the first appended child is preceded by _xxx__xxx___x_xx__xxx_xx
						// and, when requested, the marker.
						if (isFirst)
						{
							isFirst = false;
							builder.Append(_xxx__xxx___x_xx__xxx_xx);
							if (addMarker)
							{
								builder.Append('\uf402');
							}
							builder.Append(__x_x_xxx_xxxx_xx__x__x_("\u0081", ""));
						}
						for (int tab = 0; tab < indent; tab++)
						{
							builder.Append(__x_x_xxx_xxxx_xx__x__x_("µ²", "\u0082eâÀæz"));
						}
						builder.Append(childText);
						if (isEmpty)
						{
							builder.Append(_xxx__xxx___x_xx__xxx_xx);
							lastWasEmpty = true;
						}
						else
						{
							lastWasEmpty = false;
						}
						if (addMarker)
						{
							builder.Append('\uf402');
						}
						anyAdded = true;
					}
					
				}
				// A closing string plus _xxx__xxx___x_xx__xxx_xx is added only when children were
				// written and the last one was not blank, since a blank child already ended with
				// _xxx__xxx___x_xx__xxx_xx.
				if (anyAdded && !lastWasEmpty)
				{
					builder.Append(__x_x_xxx_xxxx_xx__x__x_("\u0086", "¾Sæ\u00933«\u001A'"));
					builder.Append(_xxx__xxx___x_xx__xxx_xx);
					if (addMarker)
					{
						builder.Append('\uf402');
					}
				}
				
			}
			return builder.ToString();
		}

		/// <summary>
		/// Flags the line's record, then raises one event per line in the range that
		/// _x__xxxx_x__x__xxxx___x reports for lineIndex. Each event marks whether that index is
		/// lineIndex and whether it is the range's last line. Returns the last index so callers can
		/// skip past the whole range.
		/// </summary>
		private int __x_xx__x_x_x__x___x___x(int lineIndex, __x_xxxx_____xx_xx__xxxx mode, __xxx_xxxxx_xxxx__xx_x_ context)
		{
			_xx__xxxx_x_x___x_x__xx_[__xxx__xxxxx_x__x_xxxxx(lineIndex)]._xx_x_x_xx____xxx_xx___ = true;
			_x__xxxx_x__x__xxxx___x(lineIndex, out int first, out int last);
			for (int index = first; index <= last; index++)
			{
				_x_x___x_x__xxxxx___x___?.Invoke((object)this, new _x_x____xx_xxx_xx_x__xxx(_xx_xx_xxx__xxx_x__xx__.__xx__x____xx_x____x_x_x, index, 1, index == lineIndex, index == last, mode, context));
			}
			// When the line text passes this check, the shared timer is armed so that matching
			// items are replayed later.
			if (____xxx_xx_____x_x_x_x__.___xxx___xx_x__xx____x_x(__x__x_____x_x_xx___xxx(lineIndex)))
			{
				__xx___x_xx_x___xxxx();
			}
			return last;
		}

		/// <summary>
		/// Lazily creates and starts the 500 ms timer on first use. The flag makes sure the Elapsed
		/// handler is attached at most once until the handler clears it.
		/// </summary>
		private void __xx___x_xx_x___xxxx()
		{
			lock (_xxxx__xxxx__x___xxx_x_x)
			{
				if (____x_xx__xx_xxxx___x___ == null)
				{
					____x_xx__xx_xxxx___x___ = new System.Timers.Timer(500);
					____x_xx__xx_xxxx___x___.Start();
				}
				if (!______x_x__x___xx_____)
				{
					____x_xx__xx_xxxx___x___.Elapsed += new ElapsedEventHandler(_x_x_x__x__x_xxxx__xxx_);
					______x_x__x___xx_____ = true;
				}
			}
		}

		/// <summary>
		/// Runs on a timer tick under the same lock. If armed, it calls _x_____xx_x_xxxxxx_xxx for
		/// each item whose kind matches, then clears the flag.
		/// </summary>
		private void _x_x_x__x__x_xxxx__xxx_(object sender, ElapsedEventArgs e)
		{
			lock (_xxxx__xxxx__x___xxx_x_x)
			{
				if (______x_x__x___xx_____)
				{
					foreach (_xxxx__xxxxxx___x___x_x item in __xxxx_____x_x_x__x__xxx )
					{
						if (item._xxx_xx__xxx__xxxx_x_x_x == _xx__xx__x_xx__x___x_xx_._xxx__x__x___x_xx_x_xx._xxx___x_x__x_____x_____)
						{
							_x_____xx_x_xxxxxx_xxx(item._xxxxx____xx_x_x__x_x___, __x_xxxx_____xx_xx__xxxx._xx__xx_xxx_xx___xxx_xx, null);
						}
					}
					______x_x__x___xx_____ = false;
				}
				// The handler detaches itself on every tick; the timer keeps running, so another
				// call to __xx___x_xx_x___xxxx is needed to get another pass.
				____x_xx__xx_xxxx___x___.Elapsed -= new ElapsedEventHandler(_x_x_x__x__x_xxxx__xxx_);
			}
		}

		/// <summary>
		/// Indices at or past the line count raise nothing.
		/// </summary>
		public void _x_____xx_x_xxxxxx_xxx(int lineIndex, __x_xxxx_____xx_xx__xxxx mode, __xxx_xxxxx_xxxx__xx_x_ context)
		{
			if (lineIndex < _xxx__x_x__xxx__x_xx_x)
			{
				_x_x__xxx_xx__xx_x_x____?.Invoke(this, new _x_x____xx_xxx_xx_x__xxx(_xx_xx_xxx__xxx_x__xx__.____xxxxx__xxxx____x_x__, lineIndex, 1, false, true, mode, context));
			}
		}

		private void _xxxxx_xxx____x_x__x_(int lineIndex, int count, __x_xxxx_____xx_xx__xxxx mode, __xxx_xxxxx_xxxx__xx_x_ context)
		{
			_xxx_xx_x_x__xx_xxxxxx_x?.Invoke(this, new _x_x____xx_xxx_xx_x__xxx(_xx_xx_xxx__xxx_x__xx__.__xxxxxx_x_____x_xx__xx, lineIndex, count, true, true, mode, context));
		}

		/// <summary>
		/// Raised after the new lines exist; unlike _xxxxx_xxx____x_x__x_, it also flags the record
		/// of the first inserted line.
		/// </summary>
		private void __x___xxxx__x___xx_x__x_(int lineIndex, int count, __x_xxxx_____xx_xx__xxxx mode, __xxx_xxxxx_xxxx__xx_x_ context)
		{
			_xx__xxxx_x_x___x_x__xx_[__xxx__xxxxx_x__x_xxxxx(lineIndex)]._xx_x_x_xx____xxx_xx___ = true;
			_x__xx_____xx_x___xx_?.Invoke(this, new _x_x____xx_xxx_xx_x__xxx(_xx_xx_xxx__xxx_x__xx__.__xxxxxx_x_____x_xx__xx, lineIndex, count, true, true, mode, context));
		}

		/// <summary>
		/// Inserts with the fixed mode, transforms the text, and starts with rowCompleted false, so
		/// table and cell completion may run.
		/// </summary>
		public _xx___x_xx_x_x__xxxxxxx _x__x___xxxx_x_x___xx_(_xx___x_xx_x_x__xxxxxxx position, string text, __xxx_xxxxx_xxxx__xx_x_ context, out bool changed, out bool autoCompleted, bool ignoreReadOnly = false)
		{
			return _x__x___xxxx_x_x___xx_(position, text, __x_xxxx_____xx_xx__xxxx.__x_x__xxxxx__xx__xxx__, context, out changed, out autoCompleted, false, ignoreReadOnly);
		}

		/// <summary>
		/// Inserts the text as given (keepText true), ignores read-only checks, and uses a
		/// different mode, which never triggers the completion branch.
		/// </summary>
		public _xx___x_xx_x_x__xxxxxxx _xx_xxxxx__xx___x_xx__x_(_xx___x_xx_x_x__xxxxxxx position, string text, __xxx_xxxxx_xxxx__xx_x_ context, out bool changed, out bool autoCompleted)
		{
			return _xx_xxxx_x______xxxxx_(position, text, true, true, __x_xxxx_____xx_xx__xxxx.____x___xx__xxx____xxx_, context, out changed, out autoCompleted);
		}

		internal _xx___x_xx_x_x__xxxxxxx _x__x___xxxx_x_x___xx_(_xx___x_xx_x_x__xxxxxxx position, string text, __x_xxxx_____xx_xx__xxxx mode, __xxx_xxxxx_xxxx__xx_x_ context, out bool changed, out bool autoCompleted, bool rowCompleted = false, bool ignoreReadOnly = false)
		{
			return _xx_xxxx_x______xxxxx_(position, text, false, ignoreReadOnly, mode, context, out changed, out autoCompleted, rowCompleted);
		}

		/// <summary>
		/// Shared insertion core. It returns the position just after the inserted text, or the
		/// unchanged position when nothing was inserted. Completion branches recurse with
		/// rowCompleted true, which stops a second round of completion.
		/// </summary>
		private _xx___x_xx_x_x__xxxxxxx _xx_xxxx_x______xxxxx_(_xx___x_xx_x_x__xxxxxxx position, string text, bool keepText, bool ignoreReadOnly, __x_xxxx_____xx_xx__xxxx mode, __xxx_xxxxx_xxxx__xx_x_ context, out bool changed, out bool autoCompleted, bool rowCompleted = false)
		{
			lock (___x__x_x__x__xx___x_x__)
			{
				autoCompleted = false;
				// Empty text, or a read-only position when not ignored, leaves changed false and
				// returns the input position.
				if (text.Length == 0 || (!ignoreReadOnly && _____xx_x_xx____xxxx_xx_(position, true, false)))
				{
					changed = false;
					return position;
				}
				// CRLF and lone CR are both turned into LF before splitting, so every line break
				// counts as one character.
				text = text.Replace("\r\n", "\n").Replace('\r', '\n');
				// At positions meeting this check, one specific text is rejected and line breaks
				// become spaces, so the insert stays on one line.
				if (__x___xx__xx__x_xx__x_x(position))
				{
					if (text == __x_x_xxx_xxxx_xx__x__x_("V", "«cº\u0092ÂÒD¯À\u0012"))
					{
						changed = false;
						return position;
					}
					text = text.Replace('\n', ' ');
				}
				changed = true;
				if (!keepText)
				{
					text = _xx__xx_x__x____xxx__x_.__xx____x_______x_xxx_x(text);
				}
				string lineText = __x__x_____x_x_xx___xxx(position.__x_x_xxx_x_xxxxx__x_xx);
				// Splices text into the line at the column; example: line "abcd", column 2, text
				// "X\nY" gives "abX\nYcd".
				string mergedText = string.IsNullOrEmpty(lineText) ? text : ((lineText.Substring(0, position.__x__x___xxx_x_____xxx_) + text) + lineText.Substring(position.__x__x___xxx_x_____xxx_));
				string[] newLines = mergedText.Split(new char[] { '\n' }, StringSplitOptions.None);
				if (mode == __x_xxxx_____xx_xx__xxxx.__x_x__xxxxx__xx__xxx__)
				{
					// Completion is tried only for one of two texts (the second is the shared
					// line-break constant), when the feature flag is on and this is not already a
					// recursive completion.
					if ((text == __x_x_xxx_xxxx_xx__x__x_("\u0090", "]\u00AD¥éís³r") || text == ____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_) && _xxxxx__xxx_x____xx_xx_x && !rowCompleted)
					{
						string cellText, cellRest;
						_xx___x_xx_x_x__xxxxxxx cellStart;
						int columnCount;
						int mergedColumnCount;
						if (____xxx_xx_____x_x_x_x__._xxxx____xx___xx_x_xxxx_(lineText, out columnCount) || ____xxx_xx_____x_x_x_x__._xxxx____xx___xx_x_xxxx_(mergedText, out mergedColumnCount))
						{
							int rowEnd = lineText.Length;
							// rowEnd is the column before any trailing element the row parser
							// reports, so a caret just before that element counts as the end of
							// the row.
							_x__xx__xx__x___x______ trailing = ____xxx_xx_____x_x_x_x__.__xx___x_xx_xx____xxxxx(lineText, out mergedColumnCount, out int trailingCount);
							if (trailing != null)
							{
								rowEnd = lineText.Remove(lineText.LastIndexOf(trailing.ToString())).Length;
							}
							if (position.__x__x___xxx_x_____xxx_ == rowEnd)
							{
								_xx___x_xx_x_x__xxxxxxx rowEndPosition = position;
								if (trailing != null)
								{
									rowEndPosition = new _xx___x_xx_x_x__xxxxxxx(position.__x_x_xxx_x_xxxxx__x_xx, position.__x__x___xxx_x_____xxx_ + trailing.ToString().Length);
								}
								// An empty row has columnCount - 1 pipes; example: 3 columns gives
								// "||".
								string emptyRow = new string('|', columnCount - 1);
								// Typing at the end of a filled row, or of an empty row with no
								// table line above, appends a new empty row. Typing at the end of
								// an empty row inside a table instead deletes that row and returns
								// its start.
								if (lineText != emptyRow || !_x__xxx___x___xx____x_x_(position.__x_x_xxx_x_xxxxx__x_xx - 1))
								{
									return _x__x___xxxx_x_x___xx_(rowEndPosition, text + emptyRow, mode, context, out _, out _, true, false);
								}
								_xx___x_xx_x_x__xxxxxxx rowStart = new _xx___x_xx_x_x__xxxxxxx(position.__x_x_xxx_x_xxxxx__x_xx, 0);
								_xxx_xx___xxx_xx_xx_xxx(rowStart, emptyRow.Length, context, out _);
								return rowStart;
							}
							if (position.__x__x___xxx_x_____xxx_ == 0)
							{
								cellText = null;
								cellRest = null;
								cellStart = _xx___x_xx_x_x__xxxxxxx.None;
							}
							else
							{
								string plainRow = ____xxx_xx_____x_x_x_x__._xx_____xx_xx_xxx_x__(lineText);
								// The cell is bounded by the nearest '|' on each side of the caret
								// and narrowed further by any line-break constant inside it.
								// Indices found in plainRow are applied to lineText.
								int cellBegin = plainRow.LastIndexOf('|', position.__x__x___xxx_x_____xxx_ - 1);
								int cellEnd = plainRow.IndexOf('|', position.__x__x___xxx_x_____xxx_);
								if (cellBegin != -1 && cellEnd != -1 && cellBegin < position.__x__x___xxx_x_____xxx_)
								{
									cellBegin++;
									int breakBefore = plainRow.LastIndexOf(____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_, position.__x__x___xxx_x_____xxx_);
									if (breakBefore != -1)
									{
										breakBefore += ____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_.Length;
									}
									if (breakBefore > cellBegin)
									{
										cellBegin = breakBefore;
									}
									int breakAfter = plainRow.IndexOf(____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_, position.__x__x___xxx_x_____xxx_);
									if (breakAfter != -1 && breakAfter < cellEnd)
									{
										cellEnd = breakAfter;
									}
									cellText = lineText.Substring(cellBegin, position.__x__x___xxx_x_____xxx_ - cellBegin);
									cellRest = lineText.Substring(position.__x__x___xxx_x_____xxx_, cellEnd - position.__x__x___xxx_x_____xxx_);
									cellStart = new _xx___x_xx_x_x__xxxxxxx(position.__x_x_xxx_x_xxxxx__x_xx, cellBegin);
								}
								else
								{
									cellText = null;
									cellRest = null;
									cellStart = _xx___x_xx_x_x__xxxxxxx.None;
								}
							}
						}
						else
						{
							// Outside a table row, the first merged line is the cell text and a
							// cell start exists only if the insert produced more than one line.
							cellText = newLines[0];
							cellRest = newLines.Length > 1 ? newLines[1] : null;
							cellStart = newLines.Length > 1 ? new _xx___x_xx_x_x__xxxxxxx(position.__x_x_xxx_x_xxxxx__x_xx, 0) : _xx___x_xx_x_x__xxxxxxx.None;
						}
						if (cellStart != _xx___x_xx_x_x__xxxxxxx.None)
						{
							string completion = ____xxx_xx_____x_x_x_x__._xx__x_xx____xxxxx_xxx(cellText);
							if (completion.Length > 0)
							{
								autoCompleted = true;
								// When the typed cell is exactly the completion with nothing after
								// it and the completion fails this check, the completion text is
								// removed instead of being repeated.
								if (cellText.Length == completion.Length && cellRest.Length == 0 && !____xxx_xx_____x_x_x_x__._x_x_xxxx__xxx_x_xxx__(completion))
								{
									_xxx_xx___xxx_xx_xx_xxx(cellStart, completion.Length, mode, context, out _);
									return cellStart;
								}
								return _x__x___xxxx_x_x___xx_(position, text + completion, mode, context, out _, out _, true, false);
							}
						}
						
					}
					
				}
				if (mode == __x_xxxx_____xx_xx__xxxx.__x_x__xxxxx__xx__xxx__)
				{
					// In this mode the edit is bracketed by this call and the matching call after
					// the per-line events.
					__x_xxx_xxxxxxxx_x____xx(context, __x_x_xxx_xxxx_xx__x__x_("\u001b7\u0013\u0002\u001c\u0001(æòåÑñÒÈÆÕ£¥", ""), false);
				}
				__xxxx__x_x___xx____x();
				_xxxx_x_x_xxx__xx______x(position.__x_x_xxx_x_xxxxx__x_xx, newLines[0]);
				___xxx_xxxxxx_x___x__._____xxxx__x____xx(_xx__x___xx_xx_xxx______.__x__xxx__xxx____x_xx_x_(position, text.Length, context), mode);
				if (newLines.Length > 1)
				{
					_xxxxx_xxx____x_x__x_(position.__x_x_xxx_x_xxxxx__x_xx + 1, newLines.Length - 1, mode, context);
					for (int i = 1; i < newLines.Length; i++)
					{
						_x_x_____x____xx_x_xx_x(position.__x_x_xxx_x_xxxxx__x_xx + i, newLines[i]);
					}
					__x___xxxx__x___xx_x__x_(position.__x_x_xxx_x_xxxxx__x_xx + 1, newLines.Length - 1, mode, context);
				}
				// Each affected line contributes its length plus one per line break. For "abcd"
				// becoming "abX","Ycd" that is 3+3+1=7, so delta 3.
				int totalLength = 0;
				for (int i = 0; i < newLines.Length; i++)
				{
					totalLength += __x__x_____x_x_xx___xxx(position.__x_x_xxx_x_xxxxx__x_xx + i).Length;
				}
				totalLength += newLines.Length - 1;
				int delta = totalLength - lineText.Length;
				_x_x_xx_xx__x__x_____?.Invoke((object)this, _xx_xxxxxx_xxxxxxx_x__x_._x__x__x__xx___xx_xxxxxx(position, delta));
				// Each call returns the last line of a range, and the increment moves past it, so
				// every line range touched by the insert gets its events once.
				for (int index = __x_xx__x_x_x__x___x___x(position.__x_x_xxx_x_xxxxx__x_xx, mode, context) + 1; index < position.__x_x_xxx_x_xxxxx__x_xx + newLines.Length; index = __x_xx__x_x_x__x___x___x(index, mode, context), index++)
				{
				}
				_____x_xxxxxxx___x___xx_(mode, context);
				if (mode == __x_xxxx_____xx_xx__xxxx.__x_x__xxxxx__xx__xxx__)
				{
					____x_____xxxx__x__xx_x_(context, __x_x_xxx_xxxx_xx__x__x_("", "Ìu/£dl\u0010Q\u0005"));
				}
				// Line lengths are reread because the calls above may have changed the lines, and
				// the returned position uses this second delta.
				totalLength = 0;
				for (int i = 0; i < newLines.Length; i++)
				{
					totalLength += __x__x_____x_x_xx___xxx(position.__x_x_xxx_x_xxxxx__x_xx + i).Length;
				}
				totalLength += newLines.Length - 1;
				delta = totalLength - lineText.Length;
				_x_xxx___x__xx_x____x_x_(_xx_xxxxxx_xxxxxxx_x__x_._x__x__x__xx___xx_xxxxxx(position, delta));
				return _xx____x_x____x_xx_xxx_x(position, delta);
			}
		}

		/// <summary>
		/// Moves a position by a signed character count, with each line break counting as one.
		/// Example: lines "abc","de", from (0,1) with +4: 2 columns remain, 4-3=1 carries to (1,1).
		/// Moving forward past the last line clamps to its end; moving back past the first line
		/// returns _x_x_xxx__x_xxx_x__x_xx_.
		/// </summary>
		public _xx___x_xx_x_x__xxxxxxx _xx____x_x____x_xx_xxx_x(_xx___x_xx_x_x__xxxxxxx position, int offset, bool expandPlaceholders = true)
		{
			if (offset == 0)
			{
				return position;
			}
			int row = position.__x_x_xxx_x_xxxxx__x_xx;
			int column = position.__x__x___xxx_x_____xxx_;
			int remaining = offset;
			if (offset > 0)
			{
				string lineText;
				do
				{
					// With expandPlaceholders, line lengths come from ___x_x_x_x_xxx__x_x_xx, so a
					// line equal to the placeholder field is measured by its replacement text.
					lineText = (expandPlaceholders ? ___x_x_x_x_xxx__x_x_xx(__x__x_____x_x_xx___xxx(row), row) : __x__x_____x_x_xx___xxx(row));
					int available = lineText.Length - column;
					if (available >= remaining)
					{
						return new _xx___x_xx_x_x__xxxxxxx(row, column + remaining);
					}
					remaining -= available + 1;
					row++;
					column = 0;
				}
				while (row < _xxx__x_x__xxx__x_xx_x);
				return new _xx___x_xx_x_x__xxxxxxx(row - 1, lineText.Length);
			}
			// Backward moves work on the magnitude; example: from (1,1) with -3, 3-2=1 carries to
			// row 0 of length 3, giving (0,2).
			remaining = -remaining;
			while (true)
			{
				int available = column;
				if (available >= remaining)
				{
					return new _xx___x_xx_x_x__xxxxxxx(row, column - remaining);
				}
				remaining -= available + 1;
				row--;
				if (row < 0)
				{
					break;
				}
				column = (expandPlaceholders ? ___x_x_x_x_xxx__x_x_xx(__x__x_____x_x_xx___xxx(row), row) : __x__x_____x_x_xx___xxx(row)).Length;
			}
			return _x_x_xxx__x_xxx_x__x_xx_;
		}

		/// <summary>
		/// Returns the line unchanged unless it equals the placeholder field, in which case the
		/// text comes from _xx_xx_xx__x_x_x_xxxxxx using the line's id and index.
		/// </summary>
		public string ___x_x_x_x_xxx__x_x_xx(string lineText, int lineIndex)
		{
			if (lineText == _xxxx_x_xxxx_xx__x_x__xx)
			{
				return _xx_xx_xx__x_x_x_xxxxxx(__xxx__xxxxx_x__x_xxxxx(lineIndex), lineIndex);
			}
			return lineText;
		}

	}
}
