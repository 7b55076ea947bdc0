/*
 * Renders a line together with the chain of shallower lines above it as an indented text block,
 * and inserts text into the line buffer while raising change notifications. RenderRange climbs
 * upward from a start line, keeping lines of strictly falling level. It emits them outermost first
 * with one more tab each, and can then append the start line's deeper child lines. Every insert
 * entry point ends in InsertCore, which holds syncRoot while it splices the text into the lines,
 * may continue a list or table prefix, and reports each changed segment through ChangeLineRange.
 * It returns the caret moved by the net length change via OffsetPosition, and ChangeLineRange may
 * start a shared 500 ms timer whose handler re-notifies waiting edits and then detaches itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Text;

namespace DocumentRendering.Formatting
{
	public partial class Hyphenator
	{
		public string RenderRange(int startLine, int indent, bool includeChildren, bool appendMarkers)
		{
			Guid nodeId = GetNodeId(startLine);
			List<string> collectedLines = new List<string>();
			int lineIndex = startLine;
			int baseLevel = nodeRecords[nodeId].Level;
			// Climbing starts from the start line's GetSubtreeEnd value and stops only at a line
			// whose value is lower, so each kept line is shallower than the one before it.
			int currentLevel = GetSubtreeEnd(lineIndex);

			while (lineIndex >= 0)
			{
				string lineText = GetLineText(lineIndex);

				// The start line is always kept; other lines only when they are neither plain text nor a horizontal rule.
				bool include = lineIndex == startLine;
				if (!include)
				{
					LineBreakKind kind = AddressHelper.ParseLine(lineText, IsInsideBlock(lineIndex), out _, out _, out _, out _, null);
					include = kind != LineBreakKind.Normal && kind != LineBreakKind.HR;
				}
				if (include)
				{
					collectedLines.Add(lineText);
				}

				lineIndex--;

				for (; lineIndex >= 0; lineIndex--)
				{
					int level = GetSubtreeEnd(lineIndex);

					if (level < currentLevel)
					{
						currentLevel = level;
						break;
					}
				}

				// Once the level reaches the node's base level the walk stops, and the line just
				// found at that level is not collected.
				if (currentLevel <= baseLevel)
				{
					break;
				}
			}

			StringBuilder builder = new StringBuilder();
			// The list lines are added in reverse order.
			for (int i = collectedLines.Count - 1; i >= 0; i--)
			{
				string content = AddressHelper.SplitPrefix(collectedLines[i], out LineBreakKind kind, out string linePrefix);
				string prefix;
				if (kind == LineBreakKind.ListItem ||
					kind == LineBreakKind.NumberedListItem ||
					kind == LineBreakKind.ChecklistItem)
				{
					prefix = linePrefix;
				}
				else
				{
					prefix = DecodeString("íî", "°g\u008D\"D");
				}
				// The post-increment gives each deeper line one more tab, and it leaves indent one
				// past the last emitted line, which sets the child indentation further down.
				builder.Append(new string('\t', indent++) + prefix);

				// When the start line is itself a code line, every emitted line takes the code
				// wrapping, not just lines that parse as code.
				if (kind == LineBreakKind.Code || IsCodeLine(startLine))
				{
					builder.Append(DecodeString("Ã", "J§¹÷\\\u008EKÑ\u0005]6\u0099}") + content.Trim() + DecodeString("S", "\u0089¦\u0013ïøuò"));
				}
				else
				{
					builder.Append(content);
				}

				if (appendMarkers)
				{
					builder.Append('\uF402');
				}

				// The separator goes only between emitted lines, never after the last one.
				if (i > 0)
				{
					builder.Append(DecodeString("²", ""));
				}
			}

			// Children are the following lines with a higher GetSubtreeEnd value than the start
			// line; the scan stops at the first table line or the first line that is not deeper.
			if (includeChildren)
			{
				int startLevel = GetSubtreeEnd(startLine);
				lineIndex = startLine + 1;
				bool lastWasBlank = true;
				bool isFirstRow = true;
				bool anyRowAdded = false;

				for (; lineIndex < Count; lineIndex++)
				{
					if (lineInfos[lineIndex].Kind == LineKind.Table)
					{
						break;
					}

					currentLevel = GetSubtreeEnd(lineIndex);

					if (currentLevel <= startLevel)
					{
						break;
					}

					string childText = GetLineText(lineIndex);
					bool isBlank = childText.Trim().Length == 0;

					// Runs of blank lines collapse to one, and because lastWasBlank starts true,
					// leading blank lines are dropped entirely.
					if (!isBlank || !lastWasBlank)
					{
						builder.Append(DecodeString("B", "æïD-³Éà\u0005Às"));

						// Only the first emitted child is preceded by the extra break and the
						// opening text.
						if (isFirstRow)
						{
							isFirstRow = false;
							builder.Append(LineBreak2);
							if (appendMarkers)
							{
								builder.Append('\uF402');
							}
							builder.Append(DecodeString("á", ""));
						}

						for (int tab = 0; tab < indent; tab++)
						{
							builder.Append(DecodeString("ÓÔ", "CÚZuý\u009Bj"));
						}

						builder.Append(childText);
						if (isBlank)
						{
							builder.Append(LineBreak2);
							lastWasBlank = true;
						}
						else
						{
							lastWasBlank = false;
						}
						if (appendMarkers)
						{
							builder.Append('\uF402');
						}

						anyRowAdded = true;
					}
				}

				// The closing text is added only if at least one child row was written and the
				// last one was not blank.
				if (anyRowAdded && !lastWasBlank)
				{
					builder.Append(DecodeString("î", "9=õx¯°E\u0096\u0093\u008Cg1Æ"));
					builder.Append(LineBreak2);
					if (appendMarkers)
					{
						builder.Append('\uF402');
					}
				}
			}

			return builder.ToString();
		}

		/// <summary>
		/// Marks the line's node dirty and raises Changed2 once per line in the line's segment,
		/// flagging the original line and the segment's last line. It returns that last line so
		/// callers can resume just after the segment.
		/// </summary>
		private int ChangeLineRange(int lineIndex, DiffSettings settings, CellReference reference)
		{
			nodeRecords[GetNodeId(lineIndex)].IsDirty = true;

			GetSegmentBounds(lineIndex, out int firstLine, out int lastLine);

			for (int line = firstLine; line <= lastLine; line++)
			{
				Changed2?.Invoke(this, new DiffSegmentEventArgs(DiffModel.Changed, line, 1, line == lineIndex, line == lastLine, settings, reference));
			}

			if (AddressHelper.NeedsIdleCheck(GetLineText(lineIndex)))
			{
				EnsureTimerStarted();
			}

			return lastLine;
		}

		/// <summary>
		/// Register a handler to continue active pastes that aren't completed
		/// due to inactivity.
		/// </summary>
		private void EnsureTimerStarted()
		{
			// Just one timer for all active buffers to save on compute.

			lock (timerLock)
			{
				// The timer is created once and is never stopped here; later calls only re-attach
				// the handler.
				if (idleTimer == null)
				{
					idleTimer = new System.Timers.Timer(500);
					idleTimer.Start();
				}
				// The flag keeps the handler from being attached twice when several edits arrive
				// before a tick.
				if (!isTimerSubscribed)
				{
					idleTimer.Elapsed += OnIdleTimerElapsed;
					isTimerSubscribed = true;
				}
			}
		}

		private void OnIdleTimerElapsed(object? sender, ElapsedEventArgs e)
		{
			lock (timerLock)
			{
				if (isTimerSubscribed)
				{
					// A copy is iterated so that pendingEdits may change during the notifications
					// without breaking enumeration.
					foreach (PendingEdit edit in pendingEdits.ToList())
					{
						if (edit.State == EditState.Waiting)
						{
							NotifyLineModified(edit.LineIndex, DiffSettings.Idle, null);
						}
					}
					isTimerSubscribed = false;
				}
				// The handler detaches after a single tick; the next line that needs an idle check
				// re-subscribes it through EnsureTimerStarted.
				idleTimer.Elapsed -= OnIdleTimerElapsed;
			}
		}

		public void NotifyLineModified(int lineIndex, DiffSettings settings, CellReference reference)
		{
			// Lines at or past Count are ignored silently.
			if (lineIndex >= Count)
			{
				return;
			}
			LineModified?.Invoke(this, new DiffSegmentEventArgs(DiffModel.Modified, lineIndex, 1, false, true, settings, reference));
		}

		private void NotifyLinesInserted(int firstLine, int lineCount, DiffSettings settings, CellReference reference)
		{
			LinesInserted?.Invoke(this, new DiffSegmentEventArgs(DiffModel.Structure, firstLine, lineCount, true, true, settings, reference));
		}

		private void NotifyLinesRemoved(int firstLine, int lineCount, DiffSettings settings, CellReference reference)
		{
			nodeRecords[GetNodeId(firstLine)].IsDirty = true;
			LinesRemoved?.Invoke(this, new DiffSegmentEventArgs(DiffModel.Structure, firstLine, lineCount, true, true, settings, reference));
		}

		public TextPosition Insert(TextPosition position, string text, CellReference reference, out bool inserted, out bool completed, bool nested = false)
		{
			return Insert(
				position, text,
				DiffSettings.Input,
				reference, out inserted, out completed,
				false, nested
			);
		}

		/// <summary>
		/// Identical to Insert except that the edit is tagged as a paste, which skips the
		/// Input-only prefix continuation in InsertCore.
		/// </summary>
		public TextPosition Paste(TextPosition position, string text, CellReference reference, out bool inserted, out bool completed, bool nested = false)
		{
			return Insert(
				position, text,
				DiffSettings.Paste,
				reference, out inserted, out completed,
				false, nested
			);
		}

		/// <summary>
		/// Raw insertion skips sanitizing, and passes true for force, so the lock check is
		/// bypassed.
		/// </summary>
		public TextPosition InsertRaw(TextPosition position, string text, CellReference reference, out bool inserted, out bool completed) {
			return InsertCore(
				position, text, true, true,
				DiffSettings.Raw,
				reference, out inserted, out completed
			);
		}

		internal TextPosition Insert(TextPosition position, string text, DiffSettings settings, CellReference reference, out bool inserted, out bool completed,
			bool force = false, bool nested = false)
		{
			return InsertCore(
				position, text, false, nested,
				settings, reference, out inserted, out completed,
				force
			);
		}

		private TextPosition InsertCore(TextPosition position, string text, bool raw, bool force, DiffSettings settings, CellReference reference, out bool inserted, out bool completed,
			bool nested = false)
		{
			lock (syncRoot)
			{
				// completed stays false unless the auto-prefix branch below handles the input.
				completed = false;
				// Empty text or a locked position leaves the buffer untouched and returns the
				// original position with inserted false.
				if (text.Length == 0 ||
					(!force && IsPositionLocked(position, true, false)))
				{
					inserted = false;
					return position;
				}

				// CRLF is converted before a lone CR, so "\r\n" becomes one break instead of two.
				text = text.Replace("\r\n", "\n").Replace('\r', '\n');

				// Single-line positions reject one specific text outright and flatten any other
				// newlines to spaces.
				if (IsSingleLinePosition(position))
				{
					if (text == DecodeString("9", "Çæ\u0096í±@\u000B@·"))
					{
						inserted = false;
						return position;
					}
					text = text.Replace('\n', ' ');
				}
				inserted = true;

				/* Clean up string */
				if (!raw)
				{
					text = CharClassifier.Sanitize(text);
				}

				/* Parse source and add content */
				string currentLine = GetLineText(position.Line);
				string combined;
				if (string.IsNullOrEmpty(currentLine))
				{
					combined = text;
				}
				else
				{
					// The text is spliced at the caret column, so Column must not exceed the
					// current line's length.
					combined = currentLine.Substring(0, position.Column) + text + currentLine.Substring(position.Column);
				}
				// Empty entries are kept, so a trailing newline produces an empty final line.
				string[] newLines = combined.Split(new char[] { '\n' }, StringSplitOptions.None);

				if (settings == DiffSettings.Input)
				{
					// Prefix continuation applies only to typed input of a single break or the
					// separator, with JoinPrefixes on and outside a nested call.
					if ((text == DecodeString("\u0018", "") || text == AddressHelper.Separator) && JoinPrefixes && !nested)
					{
						string before;
						string after;
						TextPosition cellStart;

						if (AddressHelper.IsTableRow(currentLine, out int columnCount) || AddressHelper.IsTableRow(combined, out _))
						{
							int cellEnd = currentLine.Length;
							AddressParts trailer = AddressHelper.GetTrailingPart(currentLine, out _, out _);
							if (trailer != null)
							{
								cellEnd = currentLine.Remove(currentLine.LastIndexOf(trailer.ToString())).Length;
							}

							// With the caret at the end of the row's cells, a new empty row of
							// columnCount - 1 pipes is added, for example "||" for three columns.
							// If the line already is such an empty row and the line above is
							// inside a block, that row is removed instead.
							if (position.Column == cellEnd)
							{
								TextPosition target = position;
								if (trailer != null)
								{
									target = new TextPosition(position.Line, position.Column + trailer.ToString().Length);
								}
								string emptyRow = new string('|', columnCount - 1);
								if (currentLine != emptyRow || !IsInsideBlock(position.Line - 1))
								{
									// The recursive call passes nested as false, but its text no
									// longer equals a bare break or separator, so this branch is
									// not entered again.
									return Insert(target, text + emptyRow, settings, reference, out _, out _, true, false);
								}
								TextPosition rowStart = new TextPosition(position.Line, 0);
								RemoveText(rowStart, emptyRow.Length, reference, out _);
								return rowStart;
							}

							if (position.Column == 0)
							{
								before = null;
								after = null;
								cellStart = TextPosition.Invalid;
							}
							else
							{
								// Masking literals keeps escaped pipes from counting as cell
								// borders. For "|ab|cd|" at column 2, left is 0 and right is 3,
								// giving before "a", after "b" and a cell start at column 1,
								// further narrowed by any separator inside the cell.
								string masked = AddressHelper.MaskLiterals(currentLine);
								int left = masked.LastIndexOf('|', position.Column - 1);
								int right = masked.IndexOf('|', position.Column);
								if (left != -1 && right != -1 && left < position.Column)
								{
									left++;
									int separatorEnd = masked.LastIndexOf(AddressHelper.Separator, position.Column);
									if (separatorEnd != -1)
									{
										separatorEnd += AddressHelper.Separator.Length;
									}
									if (separatorEnd > left)
									{
										left = separatorEnd;
									}
									int separatorStart = masked.IndexOf(AddressHelper.Separator, position.Column);
									if (separatorStart != -1 && separatorStart < right)
									{
										right = separatorStart;
									}
									before = currentLine.Substring(left, position.Column - left);
									after = currentLine.Substring(position.Column, right - position.Column);
									cellStart = new TextPosition(position.Line, left);
								}
								else
								{
									before = null;
									after = null;
									cellStart = TextPosition.Invalid;
								}
							}
						}
						else
						{
							// Outside tables, before is the text up to the caret and after is the
							// rest, and a cell start exists only when the text produced a second
							// line.
							before = newLines[0];
							after = newLines.Length > 1 ? newLines[1] : null;
							cellStart = newLines.Length > 1 ? new TextPosition(position.Line, 0) : TextPosition.Invalid;
						}

						if (cellStart != TextPosition.Invalid)
						{
							string prefix = AddressHelper.GetAutoPrefix(before);
							if (prefix.Length > 0)
							{
								completed = true;
								// A line holding nothing but a non-terminal prefix ends the list,
								// because the prefix is removed instead of being repeated on a new
								// line.
								if (before.Length == prefix.Length && after.Length == 0 && !AddressHelper.IsTerminal(prefix))
								{
									RemoveText(cellStart, prefix.Length, settings, reference, out _);
									return cellStart;
								}
								return Insert(position, text + prefix, settings, reference, out _, out _, true, false);
							}
						}
					}
				}

				if (settings == DiffSettings.Input || settings == DiffSettings.Paste)
				{
					// BeginUpdate is paired with the Update call further down, and both run only
					// for Input and Paste.
					BeginUpdate(reference, DecodeString("9\u0019\ràþçÎÄÐÛÿÓ°®\u00A0·\u0081\u008B", "ªÉQªjÊÔ"), false);
				}
				ResetCaches();
				ReplaceLine(position.Line, newLines[0]);
				innerCache.Record(TextEdit.Insertion(position, text.Length, reference), settings);
				if (newLines.Length > 1)
				{
					NotifyLinesInserted(position.Line + 1, newLines.Length - 1, settings, reference);
					for (int i = 1; i < newLines.Length; i++)
					{
						InsertLine(position.Line + i, newLines[i]);
					}
					NotifyLinesRemoved(position.Line + 1, newLines.Length - 1, settings, reference);
				}

				// The offset is the net character change, counting each line break as one. For
				// "abcd" with "X\nY" inserted at column 2, the new lines "abX" and "Ycd" give
				// 3+3+1-4 = 3.
				int totalLength = 0;
				for (int i = 0; i < newLines.Length; i++)
				{
					totalLength += GetLineText(position.Line + i).Length;
				}
				totalLength += newLines.Length - 1;
				int offset = totalLength - currentLine.Length;
				__xx_x_x___x__xxx_xx__xx?.Invoke(this, DiffLineMarker.Create(position, offset));

				// ChangeLineRange returns each segment's last line, and the loop resumes one line
				// later, so every segment touched by the new lines is reported once.
				for (int line = ChangeLineRange(position.Line, settings, reference) + 1; line < position.Line + newLines.Length; line = ChangeLineRange(line, settings, reference), line++) ;
				FlushChanges(settings, reference);

				if (settings == DiffSettings.Input || settings == DiffSettings.Paste)
				{
					Update(reference, DecodeString("¯\u0083\u0087\u009Eq~E}gRdZO';>62", ""));
				}

				// The offset is computed again after the flush and Update, so the marker and the
				// returned caret use the line text as it stands then.
				totalLength = 0;
				for (int i = 0; i < newLines.Length; i++)
				{
					totalLength += GetLineText(position.Line + i).Length;
				}
				totalLength += newLines.Length - 1;
				offset = totalLength - currentLine.Length;
				SetMarker(DiffLineMarker.Create(position, offset));

				return OffsetPosition(position, offset, true);
			}
		}

		public TextPosition OffsetPosition(TextPosition position, int offset, bool resolvePlaceholders = true)
		{
			if (offset == 0)
			{
				return position;
			}

			int line = position.Line;
			int column = position.Column;
			int remaining = offset;

			// A line break counts as one character; moving past the last line clamps to the end of
			// the last line.
			if (offset > 0)
			{
				string lineText;
				do
				{
					lineText = resolvePlaceholders ? ResolveLineText(GetLineText(line), line) : GetLineText(line);
					int available = lineText.Length - column;

					if (available >= remaining)
					{
						return new TextPosition(line, column + remaining);
					}

					remaining -= (available + 1);
					line++;
					column = 0;
				} while (line < Count);

				return new TextPosition(line - 1, lineText.Length);
			}

			remaining = -remaining;
			while (true)
			{
				int available = column;

				if (available >= remaining)
				{
					return new TextPosition(line, column - remaining);
				}

				remaining -= (available + 1);
				line--;

				if (line < 0)
				{
					return EmptySpan;
				}

				// Line lengths come from the resolved text when resolvePlaceholders is set, so
				// placeholder lines count at their displayed length.
				column = (resolvePlaceholders ? ResolveLineText(GetLineText(line), line) : GetLineText(line)).Length;
			}
		}

		public string ResolveLineText(string lineText, int lineIndex)
		{
			// A line equal to EmptyLineMarker is replaced by its node's placeholder text, and all
			// other lines are returned unchanged.
			if (lineText == EmptyLineMarker)
			{
				return GetPlaceholderText(GetNodeId(lineIndex), lineIndex);
			}

			return lineText;
		}
	}
}
