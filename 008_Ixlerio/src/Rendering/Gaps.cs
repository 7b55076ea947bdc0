// Types that RenderElement and HistoryManager name and no file declares.
using System;
using System.Collections.Generic;
namespace Ixlerio.Rendering
{
    /// <summary>The context a RenderElement draws in.</summary>
    public class RenderContext
    {
    }

    /// <summary>The style a RenderElement draws with.</summary>
    public class RenderStyle
    {
    }

    /// <summary>
    /// The renderer of a document (stand-in for the editor's renderer): it keeps the lines it is asked
    /// to redraw; it draws nothing.
    /// </summary>
    public class DocumentRenderer
    {
        public RenderContext RenderContext { get; set; }

        public List<int> InvalidatedLines { get; } = new List<int>();

        public void RecalculateLayout()
        {
        }

        public void TriggerRedrawZone(float top, int line, float bottom)
        {
        }

        public void InvalidateLine(int lineIndex)
        {
            InvalidatedLines.Add(lineIndex);
        }
    }

    /// <summary>
    /// A run of table rows in an edit control (HistoryManager keeps one per run): its first and last
    /// line and its widest row's column count. Two runs are equal when those three are.
    /// </summary>
    public class HistoryItem
    {
        public int StartLine { get; set; }
        public int EndLine { get; set; }
        public int ColumnCount { get; }

        public HistoryItem(int startLine, int endLine, int columnCount, Ixlerio.Editor.LightIxlerio editControl, RenderContext renderContext)
        {
            StartLine = startLine;
            EndLine = endLine;
            ColumnCount = columnCount;
        }

        public static bool operator ==(HistoryItem a, HistoryItem b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            return a.StartLine == b.StartLine && a.EndLine == b.EndLine && a.ColumnCount == b.ColumnCount;
        }

        public static bool operator !=(HistoryItem a, HistoryItem b) => !(a == b);

        public override bool Equals(object obj) => obj is HistoryItem other && this == other;

        public override int GetHashCode() => HashCode.Combine(StartLine, EndLine, ColumnCount);
    }
}

namespace Ixlerio
{
    /// <summary>Reads Markdown table rows for HistoryManager; the rule stands in Markdown.MarkdownHelper.</summary>
    public static class MarkdownTableParser
    {
        public static bool TryParseRow(string line, out int columnCount) => Ixlerio.Markdown.MarkdownHelper.IsTableRow(line, out columnCount);
    }
}

namespace Ixlerio.Editor
{
    /// <summary>Lines inserted, deleted or changed in an edit control, from LineIndex on.</summary>
    public class LinesChangedEventArgs : EventArgs
    {
        public int LineIndex { get; }
        public int LineCount { get; }

    }

    /// <summary>
    /// The light edit control (stand-in for the editor control): its lines, whether it shows plain
    /// text, which lines are kept out of table parsing (code blocks ...), and its change events.
    /// </summary>
    public class LightIxlerio
    {
        private readonly List<string> lines;
        private readonly HashSet<int> excludedLines;

        public LightIxlerio(IEnumerable<string> lines, bool isPlainText = false, IEnumerable<int> excludedLines = null)
        {
            this.lines = new List<string>(lines);
            IsPlainText = isPlainText;
            this.excludedLines = new HashSet<int>(excludedLines ?? Array.Empty<int>());
        }

        public event EventHandler BeforeTextChanged;
        public event EventHandler<LinesChangedEventArgs> CharacterInserted;
        public event EventHandler<LinesChangedEventArgs> LinesInserted;
        public event EventHandler<LinesChangedEventArgs> LinesDeleted;
        public event EventHandler<LinesChangedEventArgs> TextChanged;

        public bool IsPlainText { get; }
        public int LineCount => lines.Count;

        public bool IsLineExcluded(int lineIndex) => excludedLines.Contains(lineIndex);

        public int GetLine(int lineIndex) => lineIndex;

        public string GetLineText(int line) => lines[line];
    }
}
