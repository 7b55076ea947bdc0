/*
 * Keeps a list of line ranges in the editor where consecutive lines parse as Markdown table rows,
 * each with the largest column count found in its rows. The constructor subscribes to the editor's
 * change events and builds the list from every line. Each event then updates it: a full rebuild, a
 * single-line recheck, or shifting and removing ranges when lines are inserted or deleted. AddItem
 * removes any ranges that overlap a new one, so at most one range covers a line, which the
 * SingleOrDefault lookups rely on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Editor;

namespace Ixlerio.Rendering {
  public class HistoryManager : IDisposable {
    private readonly DocumentRenderer documentRenderer;
    private LightIxlerio richEditControl = null;

    private List<HistoryItem> histories = new List<HistoryItem>();

    private bool rebuildPending = false;

    public HistoryManager(DocumentRenderer renderer, LightIxlerio editControl) {
      documentRenderer = renderer;
      richEditControl = editControl;

      richEditControl.BeforeTextChanged += RichEditControl_BeforeTextChanged;
      richEditControl.CharacterInserted += RichEditControl_CharacterInserted;
      richEditControl.LinesInserted += RichEditControl_LinesInserted;
      richEditControl.LinesDeleted += RichEditControl_LinesDeleted;

      richEditControl.TextChanged += RichEditControl_TextChanged;
      RebuildAll();
    }

    /// <summary>
    /// Detaches every handler the constructor attached; until it is called the editor keeps calling
    /// into this instance.
    /// </summary>
    public void Dispose() {
      richEditControl.BeforeTextChanged -= RichEditControl_BeforeTextChanged;
      richEditControl.CharacterInserted -= RichEditControl_CharacterInserted;
      richEditControl.LinesInserted -= RichEditControl_LinesInserted;
      richEditControl.LinesDeleted -= RichEditControl_LinesDeleted;
      richEditControl.TextChanged -= RichEditControl_TextChanged;
    }

    /// <summary>
    /// Rebuilds before the change and sets the flag, so the next TextChanged does one more full
    /// rebuild instead of a single-line update.
    /// </summary>
    private void RichEditControl_BeforeTextChanged(object sender, EventArgs e) {
      documentRenderer?.RecalculateLayout();
      RebuildAll();
      documentRenderer?.TriggerRedrawZone(0f, 0, 0f);
      rebuildPending = true;
    }

    private void RichEditControl_TextChanged(object sender, LinesChangedEventArgs e) {
      if (rebuildPending) {
        rebuildPending = false;
        RebuildAll();
        documentRenderer?.TriggerRedrawZone(0f, 0, 0f);
        return;
      }

      UpdateLine(e.LineIndex, true);
      documentRenderer?.InvalidateLine(e.LineIndex);
    }

    internal void RichEditControl_CharacterInserted(object sender, LinesChangedEventArgs e) {
      UpdateLine(e.LineIndex, true);
      documentRenderer?.InvalidateLine(e.LineIndex);
    }

    internal void RichEditControl_LinesInserted(object sender, LinesChangedEventArgs e) {
      ShiftLines(e.LineIndex, e.LineCount);
    }

    /// <summary>
    /// Ranges touching the deleted lines are dropped, later ranges move up by LineCount, and the
    /// line now at LineIndex is rechecked so blocks on either side of the gap can rejoin.
    /// </summary>
    internal void RichEditControl_LinesDeleted(object sender, LinesChangedEventArgs e) {
      RemoveRange(e.LineIndex, e.LineIndex + e.LineCount - 1);
      ShiftLines(e.LineIndex, -e.LineCount);
      UpdateLine(e.LineIndex, true);
    }

    private void RebuildAll() {
      Clear();

      ScanLines(0, richEditControl.LineCount - 1);
    }

    /// <summary>
    /// UpdateLine returns the line after the block it added, so the scan skips rows already grouped
    /// instead of rebuilding the same block for each of its rows.
    /// </summary>
    private void ScanLines(int firstLine, int lastLine) {
      int lineIndex = firstLine;
      while (lineIndex <= lastLine) {
        int columnCount;

        if (TryGetRowColumns(richEditControl, lineIndex, out columnCount)) {
          lineIndex = UpdateLine(lineIndex, false) + 1;
        } else {
          lineIndex++;
        }
      }
    }

    /// <summary>
    /// Plain-text mode, excluded lines and indexes outside the document never count as rows, which
    /// lets callers probe lineIndex - 1 and + 1 without bounds checks.
    /// </summary>
    private static bool TryGetRowColumns(LightIxlerio editControl, int lineIndex, out int columnCount) {
      if (editControl.IsPlainText || lineIndex < 0 || lineIndex >= editControl.LineCount || editControl.IsLineExcluded(lineIndex)) {
        columnCount = 1;

        return false;
      }
      return MarkdownTableParser.TryParseRow(editControl.GetLineText(editControl.GetLine(lineIndex)), out columnCount);
    }

    private int UpdateLine(int lineIndex, bool updateNeighbours) {
      int blockStart;
      int blockEnd;
      int maxColumns;
      int columnCount;

      if (!TryGetRowColumns(richEditControl, lineIndex, out columnCount)) {
        RemoveAt(lineIndex);

        if (updateNeighbours) {
          if (TryGetRowColumns(richEditControl, lineIndex - 1, out columnCount)) {
            UpdateLine(lineIndex - 1, false);
          }

          if (TryGetRowColumns(richEditControl, lineIndex + 1, out columnCount)) {
            UpdateLine(lineIndex + 1, false);
          }
        }

        return lineIndex;
      }

      GetBlockBounds(richEditControl, lineIndex, out blockStart, out blockEnd, out maxColumns);

      AddItem(blockStart, blockEnd, maxColumns);

      return blockEnd + 1;
    }

    /// <summary>
    /// Walks up from the line above until a non-row line, then down while lines are rows. With rows
    /// at 3, 4, 5 and lineIndex 4 this gives 3..5. If lineIndex is not a row, both bounds are
    /// lineIndex and maxColumns stays 0.
    /// </summary>
    public static void GetBlockBounds(LightIxlerio editControl, int lineIndex, out int blockStart, out int blockEnd, out int maxColumns) {
      int current = lineIndex - 1;

      for (; current >= 0; current--) {
        int columnCount;

        if (!TryGetRowColumns(editControl, current, out columnCount)) {
          break;
        }
      }

      current++;

      blockStart = current;
      blockEnd = current;
      maxColumns = 0;

      while (true) {
        int columnCount;

        if (!TryGetRowColumns(editControl, current, out columnCount)) {
          break;
        }

        maxColumns = Math.Max(columnCount, maxColumns);
        blockEnd = current;

        current++;
      }
    }

    public HistoryItem RemoveAt(int lineIndex) {
      HistoryItem found = histories.SingleOrDefault(item => item.StartLine <= lineIndex && !(item.EndLine < lineIndex));

      if (found != null) {
        histories.Remove(found);
      }

      return found;
    }

    /// <summary>
    /// Matches any item that overlaps the range: it contains firstLine or lastLine, or its start or
    /// end lies inside the range. For example, item 2..4 with range 4..6 is removed.
    /// </summary>
    public List<HistoryItem> RemoveRange(int firstLine, int lastLine) {
      List<HistoryItem> removed = histories.Where(item => {
        if (item.StartLine > firstLine || item.EndLine < firstLine) {
          if (item.StartLine > lastLine || item.EndLine < lastLine) {
            if (firstLine > item.StartLine || lastLine < item.StartLine) {
              return firstLine <= item.EndLine && !(lastLine < item.EndLine);
            }
          }
        }

        return true;
      }).ToList();

      foreach (HistoryItem item in removed) {
        histories.Remove(item);
      }

      return removed;
    }

    public void Clear() {
      histories.Clear();
    }

    /// <summary>
    /// Overlapping ranges are removed first, so one that grew or merged replaces the old pieces.
    /// Lines are only invalidated when the renderer has a RenderContext.
    /// </summary>
    public void AddItem(int startLine, int endLine, int columnCount) {
      List<HistoryItem> replaced = RemoveRange(startLine, endLine);

      HistoryItem newItem = new HistoryItem(startLine, endLine, columnCount, richEditControl, documentRenderer?.RenderContext);

      histories.Add(newItem);

      if (replaced.Count != 1 || replaced[0] != newItem) {
        if (documentRenderer != null && documentRenderer.RenderContext != null) {
          for (int lineIndex = startLine; lineIndex <= endLine; lineIndex++) {
            documentRenderer.InvalidateLine(lineIndex);
          }
        }
      }
    }

    /// <summary>
    /// Returns -1 when no range covers the line.
    /// </summary>
    internal int GetColumnCount(int lineIndex) {
      HistoryItem found = histories.SingleOrDefault(item => item.StartLine <= lineIndex && !(item.EndLine < lineIndex));

      if (found != null) {
        return found.ColumnCount;
      }

      return -1;
    }

    /// <summary>
    /// Only bounds at or after fromLine move, so a range spanning the point grows or shrinks. For
    /// example, 2..5 with two lines inserted at 4 becomes 2..7.
    /// </summary>
    internal void ShiftLines(int fromLine, int delta) {
      foreach (HistoryItem item in histories) {
        if (item.StartLine >= fromLine) {
          item.StartLine = item.StartLine + delta;
        }

        if (item.EndLine >= fromLine) {
          item.EndLine = item.EndLine + delta;
        }
      }
    }

    public HistoryItem GetItem(int lineIndex) {
      return histories.SingleOrDefault(item => item.StartLine <= lineIndex && !(item.EndLine < lineIndex));
    }
  }
}
