/*
 * Edits and reports on a line-based document held in the partial class. It builds indented
 * outlines of a line's ancestor lines and optional children, splices inserted text into a line,
 * and moves positions by character offsets across line breaks. Insertion runs under a lock: it
 * normalizes line endings, may reroute the edit into table-row handling through recursive nested
 * calls, writes the first resulting line and inserts the rest, then raises line-change events and
 * refreshes each affected block once. The public insert wrappers differ only in change kind and in
 * whether line breaks are kept. Refreshing a block can also arm a shared 500 ms timer whose
 * handler re-raises line events for matching entries and then unsubscribes itself.
 */
namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Timers;
using CSharpMath;
using HtmlAgilityPack;
using Ixlerio.__x__x__xx___x_x_xxx;
using Ixlerio._x_x_xx____xx_xx_xx__;
using IxlerioOld._x_xx_xx__x_x_xxxxx_xx_x;
using WelreLio.Sys;
using Timer = System.Timers.Timer;

public partial class _xxxxx____x_x_x___xx_xx_
{
	public string _xxxxx___x__x_xxxxx_x__x(int lineIndex, int depth, bool includeChildren, bool appendMarker)
	{
		Guid blockId = __xx_x__x_x_x____x_xxx_x(lineIndex);
		List<string> parents = new List<string>(); // Look-back parents.

		int line = lineIndex;
		// The ancestor search stops once indentation reaches this block indent, so a line at the
		// block's own indent is never collected unless it is lineIndex itself.
		int blockIndent = _______x_xx_xx_x_x___x_x[blockId]._x_x____x_xx__x_x__x_;
		int indent = _xx___x__x_xxxx_x_xxx_x(line);

		while (line >= 0)
		{
			string text = __x_xxxxx_x_x__xx___x_x_(line);

			// The starting line is always kept. An ancestor is kept only when the classifier
			// reports a kind other than Normal or HR, so such lines never appear as parents.
			if (line == lineIndex || _xxx_____xx____x____x_x.____xxxxxx_xxx_xx__xx__x(
				    text, _x__xxxxx_x__xx_xxx(line), out _, out _, out _, out _) is
				    not ___x__xx_______xx__xx_.Normal and not ___x__xx_______xx__xx_.HR)
			{
				parents.Add(text);
			}

			line--;
			// Scans upward for the nearest line strictly less indented than the current one; lines
			// of equal or greater indent are skipped. If no such line exists, line ends at -1 and
			// the outer loop stops.
			for (; line >= 0; line--)
			{
				int lineIndent = _xx___x__x_xxxx_x_xxx_x(line);

				if (lineIndent < indent)
				{
					indent = lineIndent;
					break;
				}
			}

			if (indent <= blockIndent)
			{
				break;
			}
		}


		// Build document
		var builder = new StringBuilder();

		// Parents were gathered innermost first, so iterating backwards writes the outermost
		// first. The depth++ below leaves depth at its start value plus the parent count, and that
		// value later indents the children.
		for (int i = parents.Count - 1; i >= 0; i--)
		{
			string content =
				_xxx_____xx____x____x_x._xx__xxx____x_x_x__x__x(parents[i], out ___x__xx_______xx__xx_ kind, out string prefix);
			// BlockHTML, Comment and Math lines keep their own prefix; every other kind gets the
			// same fixed lead.
			string lead = kind != ___x__xx_______xx__xx_.BlockHTML && kind != ___x__xx_______xx__xx_.Comment &&
			              kind != ___x__xx_______xx__xx_.Math
				? _xxxx_xx_x_xxxxx__x_xx_("¯¬", "\u0016ái$\u0001÷")
				: prefix;

			builder.Append(new string('\t', depth++) + lead);

			// Code lines are written as trimmed content between two fixed strings, and so is every
			// parent when the predicate on lineIndex holds.
			if (kind == ___x__xx_______xx__xx_.Code ||
			    _____xx__x___x___xxx_x(lineIndex))
			{
				builder.Append(_xxxx_xx_x_xxxxx__x_xx_("c", ">O£Ñdkâ\u0012ñ·") + content.Trim() + _xxxx_xx_x_xxxxx__x_xx_("\u009B", ""));
			}
			else
			{
				builder.Append(content);
			}

			if (appendMarker)
			{
				builder.Append('\uF402');
			}

			// The separator goes only between parents, never after the last one.
			if (i > 0)
			{
				builder.Append(_xxxx_xx_x_xxxxx__x_xx_("\u0007", "\u000E@¸\u0006wÓ1ìCµ"));
			}
		}

		// Add contextual parents
		if (includeChildren)
		{
			int ownIndent = _xx___x__x_xxxx_x_xxx_x(lineIndex);
			line = lineIndex + 1;

			// lastWasBlank starts true, so blank lines directly after lineIndex are dropped. After
			// that, a blank line is kept only when the previously emitted line was not blank,
			// which collapses each run of blanks to one.
			bool lastWasBlank = true;
			bool isFirstChild = true;
			bool addedChildren = false;

			// Children are the following lines indented deeper than lineIndex. The scan stops at
			// the first line at or above that indent, or at a line whose state equals the checked
			// value.
			for (; line < _xx___xx_xxx__xx_xxxx__x; line++)
			{
				if (__xx_xx_xxxxxxxxx____xxx[line]._xxx_x__xxxxxxx_xxxxx_x_ ==
				    _x__xx_____xx_____xxx__x._x_xx_______x_xx_xxxxx_)
				{
					break;
				}

				indent = _xx___x__x_xxxx_x_xxx_x(line);

				if (indent <= ownIndent)
				{
					break;
				}

				string childText = __x_xxxxx_x_x__xx___x_x_(line);

				bool isBlank = childText.Trim().Length == 0;

				if (!isBlank || !lastWasBlank)
				{
					builder.Append(_xxxx_xx_x_xxxxx__x_xx_("<", "õóë`ä\u0095Y4¦[\u0003dÆ¼"));

					// The opening text before the first child is written once, and only if some
					// child is actually emitted.
					if (isFirstChild)
					{
						isFirstChild = false;
						builder.Append(__xx_x_x_x__x_xx_x_xx_xx);

						if (appendMarker)
						{
							builder.Append('\uF402');
						}

						builder.Append(_xxxx_xx_x_xxxxx__x_xx_("\u0013", "tãÖé\u0002N«%ýÃ\u0081"));
					}

					// Each child is prefixed by one fixed string per level, using the depth
					// reached after writing the parents.
					for (int j = 0; j < depth; j++)
					{
						builder.Append(_xxxx_xx_x_xxxxx__x_xx_("dA", ""));
					}

					builder.Append(childText);

					if (isBlank)
					{
						builder.Append(__xx_x_x_x__x_xx_x_xx_xx);
						lastWasBlank = true;
					}
					else
					{
						lastWasBlank = false;
					}

					if (appendMarker)
					{
						builder.Append('\uF402');
					}

					addedChildren = true;
				}
			}

			// A trailing blank child already had __xx_x_x_x__x_xx_x_xx_xx appended, so the closing
			// text is added only when the last emitted child was not blank.
			if (addedChildren && !lastWasBlank)
			{
				builder.Append(_xxxx_xx_x_xxxxx__x_xx_("ø", "º\u0011·o{\u0090Xq"));
				builder.Append(__xx_x_x_x__x_xx_x_xx_xx);

				if (appendMarker)
				{
					builder.Append('\uF402');
				}
			}
		}

		return builder.ToString();
	}

	/// <summary>
	/// Flags the block containing lineIndex and raises one event per line of that block, marking
	/// which line was edited and which is last. It returns the block's last line so callers can
	/// skip past it. If the classifier check on the edited line's text passes, it also arms the
	/// deferred timer.
	/// </summary>
	private int _xxx____x_x_xxx___xx___(int lineIndex, _x_x_x__x_xx______xxx__x changeKind, RemarkRange source)
	{
		_______x_xx_xx_x_x___x_x[__xx_x__x_x_x____x_xxx_x(lineIndex)]._xxx_xx___xxxx__xx_xx__x = true;

		_xxxx_xxxxxxx_x__xx_xx(lineIndex, out int firstLine, out int lastLine);

		for (int line = firstLine; line <= lastLine; line++)
		{
			__xxxxx___xx_x__x_xxx_xx?.Invoke(
				this,
				new ______xxx____xx___x___x(
					___xx___xx___x___x___xx.__x_x___xx___xx_x__x__x_,
					line,
					1,
					line == lineIndex,
					line == lastLine,
					changeKind,
					source)
			);
		}

		if (_xxx_____xx____x____x_x._x_x_xx___x_xx_xx__xx_x_(__x_xxxxx_x_x__xx___x_x_(lineIndex)))
		{
			_xxx_x____xx__x___x___xx();
		}

		return lastLine;
	}

	/// <summary>
	/// The timer is created and started only on first use and keeps running. The flag stops the
	/// Elapsed handler from being subscribed more than once between ticks.
	/// </summary>
	private void _xxx_x____xx__x___x___xx()
	{
		lock (__x_xxxxxx_x__x__xx__x)
		{
			if (___x_______xx__x_xx_xxxx == null)
			{
				___x_______xx__x_xx_xxxx = new Timer(500);
				___x_______xx__x_xx_xxxx.Start();
			}

			if (!___xxxx___xx_x__xx__x_x_)
			{
				___x_______xx__x_xx_xxxx.Elapsed += _xxx_xxx_________x_xx___;

				___xxxx___xx_x__xx__x_x_ = true;
			}
		}
	}

	/// <summary>
	/// Runs on a timer thread, and the shared lock serializes it with arming. The collection is
	/// copied with ToList so calls made during the pass can't break enumeration. The handler
	/// unsubscribes itself on every tick, so each arming yields at most one pass.
	/// </summary>
	private void _xxx_xxx_________x_xx___(object sender, ElapsedEventArgs e)
	{
		lock (__x_xxxxxx_x__x__xx__x)
		{
			if (___xxxx___xx_x__xx__x_x_)
			{
				foreach (var entry in __xxxx__x__x_x_x_xxx_x__.ToList())
				{
					if (entry._xx___x_xxx__xxxx_x__x__ == __xx____xx___x___x_____.___x_xxx__xxx__x_____x__)
					{
						_xx_____xx____xx__x____(entry._x_x_xx_x_____x___x_x___, _x_x_x__x_xx______xxx__x._x_x____x_x_xx_xxxxxxxx_, null);
					}
				}

				___xxxx___xx_x__xx__x_x_ = false;
			}

			___x_______xx__x_xx_xxxx.Elapsed -= _xxx_xxx_________x_xx___;
		}
	}

	/// <summary>
	/// Raises the single-line event only for indices below the line count.
	/// </summary>
	public void _xx_____xx____xx__x____(int lineIndex, _x_x_x__x_xx______xxx__x changeKind, RemarkRange source)
	{
		if (lineIndex < _xx___xx_xxx__xx_xxxx__x)
		{
			___xxxxxx________xx_x_x_?.Invoke(this,
				new ______xxx____xx___x___x(___xx___xx___x___x___xx._x__x_x_______xx__xx__x, lineIndex, 1,
					false, true, changeKind, source)
			);
		}
	}

	/// <summary>
	/// Raised before the extra lines are inserted. The matching after-insert event comes from the
	/// method below, which also flags the block at firstLine.
	/// </summary>
	private void _x_xx_x____x____xx_(int firstLine, int count, _x_x_x__x_xx______xxx__x changeKind, RemarkRange source)
	{
		_x_x_x_xx__x_xxx_x__xx_x?.Invoke(this,
			new ______xxx____xx___x___x(___xx___xx___x___x___xx.__xxx____x____xx_x_xxx_, firstLine, count,
				true, true, changeKind, source)
		);
	}

	private void __x_x___x_x_xxx_xx_x_x_x(int firstLine, int count, _x_x_x__x_xx______xxx__x changeKind, RemarkRange source)
	{
		_______x_xx_xx_x_x___x_x[__xx_x__x_x_x____x_xxx_x(firstLine)]._xxx_xx___xxxx__xx_xx__x = true;

		_xx_x__xxx_x______x_xx__?.Invoke(this,
			new ______xxx____xx___x___x(___xx___xx___x___x___xx.__xxx____x____xx_x_xxx_, firstLine, count,
				true, true, changeKind, source)
		);
	}

	/// <summary>
	/// Same as the internal overload with a fixed change kind; never nested.
	/// </summary>
	public _____xx___xxxxxxx_x_xx__ _xx_x__xx__x_xxxx____x_x(_____xx___xxxxxxx_x_xx__ position, string text,
		RemarkRange source, out bool changed, out bool tableEdited, bool force = false)
	{
		return _xx_x__xx__x_xxxx____x_x(position, text, _x_x_x__x_xx______xxx__x._x___x___xxx_xx_xx_x,
			source, out changed, out tableEdited, false, force);
	}

	public _____xx___xxxxxxx_x_xx__ __xxxx_xxx__xxxx_xx_x(_____xx___xxxxxxx_x_xx__ position, string text,
		RemarkRange source, out bool changed, out bool tableEdited,
		bool force = false)
	{
		return _xx_x__xx__x_xxxx____x_x(position, text, _x_x_x__x_xx______xxx__x._x_x_x_x_xx__x_xxx_xx__,
			source, out changed, out tableEdited, false, force);
	}

	/// <summary>
	/// Unlike the other wrappers, this one keeps line breaks in the text and forces the edit past
	/// the position check.
	/// </summary>
	public _____xx___xxxxxxx_x_xx__ __x_x__xx_x_xxx_x__x__x(_____xx___xxxxxxx_x_xx__ position, string text,
		RemarkRange source, out bool changed, out bool tableEdited)
	{
		return __x__x_xx_x_x_x____x_x_x(position, text, true, true,
			_x_x_x__x_xx______xxx__x._xx_xxxxxxxxxxx_xxxxx__x, source, out changed,
			out tableEdited);
	}

	/// <summary>
	/// The table handling calls this with isNested true, so a recursive insert skips the table
	/// branch.
	/// </summary>
	internal _____xx___xxxxxxx_x_xx__ _xx_x__xx__x_xxxx____x_x(_____xx___xxxxxxx_x_xx__ position,
		string text, _x_x_x__x_xx______xxx__x changeKind, RemarkRange source,
		out bool changed, out bool tableEdited, bool isNested = false, bool force = false)
	{
		return __x__x_xx_x_x_x____x_x_x(position, text, false, force,
			changeKind, source, out changed, out tableEdited, isNested);
	}

	/// <summary>
	/// Inserts text at position and returns the position just after the inserted text. changed
	/// reports whether anything was written, and tableEdited whether a table-cell edit was taken.
	/// For empty text, or when the position check fails without force, the position is returned
	/// unchanged.
	/// </summary>
	private _____xx___xxxxxxx_x_xx__ __x__x_xx_x_x_x____x_x_x(_____xx___xxxxxxx_x_xx__ position, string text,
		bool keepLineBreaks, bool force, _x_x_x__x_xx______xxx__x changeKind,
		RemarkRange source, out bool changed, out bool tableEdited,
		bool isNested = false)
	{
		lock (_xx_xxxxxxx__x_xx__xx_)
		{
			tableEdited = false;

			if (text.Length == 0 ||
			    (!force &&
			     _x_x___xxx_x_xx_____x(position, true, false)))
			{
				changed = false;

				return position;
			}

			// Normalize
			text = text.Replace("\r\n", "\n").Replace('\r', '\n');

			// Some "blocks" are single-line and shouldn't accept new lines
			bool singleLine = _x________xxx____x_x_(position);

			// In single-line blocks one specific text is ignored and every newline becomes a
			// space, so the edit never adds lines.
			if (singleLine)
			{
				if (text == _xxxx_xx_x_xxxxx__x_xx_("`", ""))
				{
					changed = false;

					return position;
				}

				text = text.Replace('\n', ' ');
			}

			changed = true;

			// Respect line breaks?
			if (!keepLineBreaks)
			{
				// Without keepLineBreaks, the text passes through this transform before splicing.
				text = _xxx_xxxxx_x_x_xx_xxxxxx._xxx___x_xx___x___xxx__(text);
			}

			// Update document
			string oldLine = __x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____);
			// The text is spliced in at the column, and an empty or null line is simply replaced.
			// Example: line "abc", column 1, text "x\ny" gives "ax\nybc", which splits into "ax"
			// and "ybc".
			string newContent = string.IsNullOrEmpty(oldLine)
				? text
				: oldLine.Substring(0, position._xx_xx_xx_xx_xx_x__x_) +
				  text + oldLine.Substring(position._xx_xx_xx_xx_xx_x__x_);

			string[] newLines = newContent.Split('\n');

			// Handle table case where content won't change until there is actual content
			if (changeKind == _x_x_x__x_xx______xxx__x._x___x___xxx_xx_xx_x &&
			    (text == _xxxx_xx_x_xxxxx__x_xx_("¹", "Ô\u0003âø\u0013eÏèºêjFàÔ¢÷±") ||
			     text == _xxx_____xx____x____x_x._xx__x___x___xxx_xx__) &&
			    _x_xxx_xx_x_x__xx_xx__xx && !isNested)
			{
				// Determine left and right sides
				string leftSide, rightSide;

				_____xx___xxxxxxx_x_xx__ cellStart;

				// The table path runs when either the old line or the spliced content is
				// recognized as a table row; columnCount always comes from the old line.
				if (_xxx_____xx____x____x_x.__xx__x_xxx___xx_x_xxx_(oldLine, out int columnCount) ||
				    _xxx_____xx____x____x_x.__xx__x_xxx___xx_x_xxx_(newContent, out _))
				{
					// Determine where tables ends (if it does)
					int tableEnd = oldLine.Length;

					_xxxxxx___xxxxx____xx_x_ lowerEdge =
						_xxx_____xx____x____x_x._xxxxx__x____x__xx__x__(oldLine, out _, out _);

					if (lowerEdge != null)
					{
						// tableEnd becomes the index of the last occurrence of the lower-edge
						// text, which is where the row content ends.
						tableEnd = oldLine.Remove(oldLine.LastIndexOf(lowerEdge.ToString())).Length;
					}

					// Final validation
					if (position._xx_xx_xx_xx_xx_x__x_ == tableEnd)
					{
						// With the cursor at the row end, the insert is aimed just past the lower
						// edge when one exists.
						var target = position;

						if (lowerEdge != null)
						{
							// Remove the table's lower edge to trigger the new row generation
							target = new _____xx___xxxxxxx_x_xx__(
								position.__xx____xx______x__x____,
								position._xx_xx_xx_xx_xx_x__x_ + lowerEdge.ToString().Length);
						}

						// Side case: if it looks like we're about to start the table any way
						string emptyRow = new string('|', columnCount - 1);

						// Usually the text plus an empty row of columnCount-1 pipes is inserted as
						// a nested edit; four columns give "|||". If the line already is that
						// empty row and the check on the line above holds, the empty row is
						// deleted instead and the row start is returned.
						if (oldLine != emptyRow ||
						    !_x__xxxxx_x__xx_xxx(position.__xx____xx______x__x____ - 1))
						{
							return _xx_x__xx__x_xxxx____x_x(target,
								text + emptyRow,
								changeKind, source, out _, out _, true);
						}
						else
						{
							_____xx___xxxxxxx_x_xx__ rowStart = new _____xx___xxxxxxx_x_xx__(position.__xx____xx______x__x____, 0);

							___xxxx__x_xx__xx_x____x(rowStart, emptyRow.Length,
								source, out _);

							return rowStart;
						}
					}

					// At column 0 there is nothing to the left of the cursor, so no cell edit is
					// attempted.
					if (position._xx_xx_xx_xx_xx_x__x_ == 0)
					{
						leftSide = null;
						rightSide = null;

						cellStart = _____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_;
					}
					else
					{
						// Move search range to the valid table area
						string masked = _xxx_____xx____x____x_x._xx_xx____xxxxx__x__x_x(oldLine);

						// Pipes are searched in the masked line: cellBegin is the last pipe before
						// the cursor and cellEnd the first at or after it. Both are then narrowed
						// to the nearest separator constant around the cursor. leftSide runs from
						// cell start to cursor and rightSide from cursor to cell end.
						int cellBegin = masked.LastIndexOf('|',
							position._xx_xx_xx_xx_xx_x__x_ - 1);
						int cellEnd = masked.IndexOf('|', position._xx_xx_xx_xx_xx_x__x_);

						if (cellBegin != -1 && cellEnd != -1 &&
						    cellBegin < position._xx_xx_xx_xx_xx_x__x_)
						{
							// Moves past the pipe so the cell starts at its first character.
							cellBegin++;

							// Check for unexpected column
							int breakBefore = masked.LastIndexOf(
								_xxx_____xx____x____x_x._xx__x___x___xxx_xx__,
								position._xx_xx_xx_xx_xx_x__x_);

							if (breakBefore != -1)
							{
								breakBefore += _xxx_____xx____x____x_x._xx__x___x___xxx_xx__.Length;
							}

							if (breakBefore > cellBegin)
							{
								cellBegin = breakBefore;
							}

							int breakAfter = masked.IndexOf(
								_xxx_____xx____x____x_x._xx__x___x___xxx_xx__,
								position._xx_xx_xx_xx_xx_x__x_);

							if (breakAfter != -1 && breakAfter < cellEnd)
							{
								cellEnd = breakAfter;
							}

							leftSide = oldLine.Substring(
								cellBegin,
								position._xx_xx_xx_xx_xx_x__x_ - cellBegin);

							rightSide = oldLine.Substring(position._xx_xx_xx_xx_xx_x__x_,
								cellEnd - position._xx_xx_xx_xx_xx_x__x_);

							cellStart = new _____xx___xxxxxxx_x_xx__(
								position.__xx____xx______x__x____, cellBegin);
						}
						else
						{
							leftSide = null;
							rightSide = null;

							cellStart = _____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_;
						}
					}
				}
				else
				{
					// Not a table row: the first spliced line is the left side, and a cell start
					// exists only when the text split into several lines.
					leftSide = newLines[0];
					rightSide = newLines.Length > 1 ? newLines[1] : null;

					cellStart = newLines.Length > 1 ? new _____xx___xxxxxxx_x_xx__(position.__xx____xx______x__x____,
						0) : _____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_;
				}

				if (cellStart != _____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_)
				{
					// Only a non-empty derived cell text counts as a table edit.
					string cellText = _xxx_____xx____x____x_x._xx_____x_____xx_x____x(leftSide);

					if (cellText.Length > 0)
					{
						tableEdited = true;

						// Is edit for the same row
						if (leftSide.Length == cellText.Length && rightSide.Length == 0 &&
						    !_xxx_____xx____x____x_x._xx_x__x_xxxxx_xxxx__xxx(cellText))
						{
							// This runs when the left side is as long as the cell text, nothing
							// lies to its right, and the predicate fails. The cell text is then
							// deleted from the cell start, and that start is returned.
							___xxxx__x_xx__xx_x____x(
								cellStart,
								cellText.Length,
								changeKind,
								source,
								out _);

							return cellStart;
						}

						// Return the altered content not the table row content
						return _xx_x__xx__x_xxxx____x_x(position, text + cellText,
							changeKind, source, out _, out _, true);
					}
				}
			}

			// Paired with the call after the block refresh for the same two change kinds, so every
			// step in between is bracketed by both.
			if (changeKind == _x_x_x__x_xx______xxx__x._x___x___xxx_xx_xx_x ||
			    changeKind == _x_x_x__x_xx______xxx__x._x_x_x_x_xx__x_xxx_xx__)
			{
				_xxx___xx_x_x_____xx__(source,
					_xxxx_xx_x_xxxxx__x_xx_("üÒ°¯£¬\u008B\u0083\u0095\u0080²m~tjqGA", "~\u009E½Úlß\u0095có-²\u007FÈ"), false);
			}

			_xxxx____x___xxx__x_xxx_();

			// Only the first resulting line overwrites the existing line; the remaining lines are
			// inserted after it.
			_x_x_x____x_x__x_x___(position.__xx____xx______x__x____, newLines[0]);

			// The record uses the original position, the text length and the change kind.
			____xx_xx_x___x___x_xx__._x_xxxx___xxx_xxxx_____(
				__xx_x_xx_x__xxxx__xx__._xxx__xxx__xxx___xxx__(position,
					text.Length, source), changeKind);

			// Document content changed beyond the current line
			if (newLines.Length > 1)
			{
				// The insert event comes before the new lines and the after-event follows them.
				// Each covers newLines.Length - 1 lines starting at the next line.
				_x_xx_x____x____xx_(position.__xx____xx______x__x____ + 1, newLines.Length - 1,
					changeKind, source);

				for (int k = 1; k < newLines.Length; k++)
				{
					_x____xx_xxxxx_xx__x_x(position.__xx____xx______x__x____ + k, newLines[k]);
				}

				__x_x___x_x_xxx_xx_x_x_x(position.__xx____xx______x__x____ + 1, newLines.Length - 1,
					changeKind, source);
			}

			// Determine where changes ended
			int length = 0;

			// The change length is the sum of the resulting line lengths, read back from the
			// document, plus one per line break. For "ax" and "ybc" that is 2 + 3 + 1 = 6, so the
			// delta over the old "abc" is 3.
			for (int k = 0; k < newLines.Length; k++)
			{
				length += __x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____ + k).Length;
			}

			length += newLines.Length - 1;

			int delta = length - oldLine.Length;

			_xx_x_____xxxxxx_xx__x__?.Invoke(this,
				__xxxx__x_xxx____x.__x_xxx_xx___xx__x__x_x_(position, delta));

			for (int k = _xxx____x_x_xxx___xx___(position.__xx____xx______x__x____,
				     changeKind, source) + 1;
			     k < position.__xx____xx______x__x____ + newLines.Length;
			     k = _xxx____x_x_xxx___xx___(k, changeKind, source), k++)
			{
			}

			__xxxxxx____xx___x__x__(changeKind, source);

			if (changeKind == _x_x_x__x_xx______xxx__x._x___x___xxx_xx_xx_x ||
			    changeKind == _x_x_x__x_xx______xxx__x._x_x_x_x_xx__x_xxx_xx__)
			{
				_x_xxx_x___x_xxxxxx_xx(source, _xxxx_xx_x_xxxxx__x_xx_("", ""));
			}

			// Render new content
			length = 0;

			// Length and delta are measured again after the refresh calls, and these values drive
			// rendering and the returned position.
			for (int k = 0; k < newLines.Length; k++)
			{
				length += __x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____ + k).Length;
			}

			length += newLines.Length - 1;

			delta = length - oldLine.Length;

			_xx_x_xx__x____x___x___x(
				__xxxx__x_xxx____x.__x_xxx_xx___xx__x__x_x_(position, delta));

			// Moving by delta lands after the inserted text. From (0,1) with delta 3 over "ax" and
			// "ybc", the result is (1,1), just after "y".
			return __xx__xx_____xxxx_x__xx_(position, delta, true);
		}
	}

	/// <summary>
	/// Moves position by offset characters, counting each line break as one character. Forward
	/// moves past the last line stop at the end of the last line. Backward moves past the start
	/// return __x_xxx__xx_x__xx___xx__. With resolvePlaceholders, line lengths come from the
	/// resolved text.
	/// </summary>
	public _____xx___xxxxxxx_x_xx__ __xx__xx_____xxxx_x__xx_(_____xx___xxxxxxx_x_xx__ position, int offset,
		bool resolvePlaceholders = true)
	{
		if (offset == 0)
		{
			return position;
		}

		int line = position.__xx____xx______x__x____;
		int column = position._xx_xx_xx_xx_xx_x__x_;
		int remaining = offset;

		if (offset > 0)
		{
			string text;

			do
			{
				text = resolvePlaceholders
					? _x__xx_x___xxxx____x_x__(__x_xxxxx_x_x__xx___x_x_(line), line)
					: __x_xxxxx_x_x__xx___x_x_(line);

				int available = text.Length - column;

				if (available >= remaining)
				{
					return new _____xx___xxxxxxx_x_xx__(line, column + remaining);
				}

				// The +1 consumes the line break. Example: at column 1 of a 2-char line with
				// remaining 3, available is 1, so remaining becomes 1 at column 0 of the next
				// line.
				remaining -= available + 1;
				line++;
				column = 0;
			} while (line < _xx___xx_xxx__xx_xxxx__x);

			return new _____xx___xxxxxxx_x_xx__(line - 1, text.Length);
		}

		remaining = -remaining;

		while (true)
		{
			int available = column;

			if (available >= remaining)
			{
				return new _____xx___xxxxxxx_x_xx__(line, column - remaining);
			}

			// Stepping back over a break lands at the end of the previous line, whose length
			// becomes the new column.
			remaining -= available + 1;
			line--;

			if (line < 0)
			{
				return __x_xxx__xx_x__xx___xx__;
			}

			column = (resolvePlaceholders ? _x__xx_x___xxxx____x_x__(__x_xxxxx_x_x__xx___x_x_(line), line) : __x_xxxxx_x_x__xx___x_x_(line)).Length;
		}
	}

	/// <summary>
	/// When the line text equals _xxxxxx___xx_x___xxxxx__, the text produced for the line's block
	/// and index is returned instead; any other text is returned as is.
	/// </summary>
	public string _x__xx_x___xxxx____x_x__(string text, int lineIndex)
	{
		return text == _xxxxxx___xx_x___xxxxx__
			? _xxx___x_xxx___xx____xx_(__xx_x__x_x_x____x_xxx_x(lineIndex),
				lineIndex)
			: text;
	}
}
