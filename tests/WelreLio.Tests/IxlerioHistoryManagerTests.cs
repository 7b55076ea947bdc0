using Ixlerio.Editor;
using Ixlerio.Rendering;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioHistoryManagerTests
    {
        // The manager finds each run of table rows with its widest row's column count, skips lines kept
        // out of parsing, and redraws a run's lines only when the run it replaces differs.
        [Fact]
        public void Manager_TracksRunsOfTableRowsAndRedrawsOnlyChangedRuns()
        {
            var control = new LightIxlerio(new[] { "text", "| a | b |", "| a | b | c |", "plain", "| x |", "| y |" }, false, new[] { 5 });
            var renderer = new DocumentRenderer();
            var manager = new HistoryManager(renderer, control);

            HistoryItem run = manager.GetItem(2);
            Assert.Equal((1, 2, 3), (run.StartLine, run.EndLine, run.ColumnCount));
            Assert.Null(manager.GetItem(0));
            Assert.Equal(1, manager.GetColumnCount(4));
            Assert.Equal(-1, manager.GetColumnCount(5));

            renderer.RenderContext = new RenderContext();
            manager.AddItem(1, 2, 3);
            Assert.Empty(renderer.InvalidatedLines);
            manager.AddItem(1, 2, 4);
            Assert.Equal(new[] { 1, 2 }, renderer.InvalidatedLines);

            manager.ShiftLines(2, 3);
            Assert.Equal((1, 5), (manager.GetItem(1).StartLine, manager.GetItem(1).EndLine));
            Assert.Equal(4 + 3, manager.GetItem(7).StartLine);
        }
    }
}
