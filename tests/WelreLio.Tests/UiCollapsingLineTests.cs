using WelreLio.Gui;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // they share the Xwt stand-in's one application loop
    public class UiCollapsingLineTests
    {
        // The collapse buttons step the line one panel at a time: from both shown toward the start collapses the
        // first panel, and a step toward the end from there shows both again; swapping exchanges the panels.
        [Fact]
        public void CollapseSteps_GoThroughBothShown_AndSwapExchangesPanels()
        {
            var line = new CollapsingLine();
            var first = new Xwt.Label("first");
            var second = new Xwt.Label("second");
            line.FirstWidget = first;
            line.SecondWidget = second;
            Assert.Equal(CollapsingLine.CollapsedPanel.None, line.Collapsed);

            line.StepTowardStart();
            Assert.Equal(CollapsingLine.CollapsedPanel.First, line.Collapsed);
            line.StepTowardStart();
            Assert.Equal(CollapsingLine.CollapsedPanel.First, line.Collapsed);
            line.StepTowardEnd();
            Assert.Equal(CollapsingLine.CollapsedPanel.None, line.Collapsed);
            line.StepTowardEnd();
            Assert.Equal(CollapsingLine.CollapsedPanel.Second, line.Collapsed);

            bool swapped = false;
            line.Swapped += (s, e) => swapped = true;
            line.Swap();
            Assert.True(swapped);
            Assert.True(line.IsSwapped);
            Assert.Same(second, line.FirstWidget);
            Assert.Same(first, line.SecondWidget);
        }

        // A proportional position past the far edge stops at exactly 1, the value at which a drag collapses the end panel.
        [Fact]
        public void ProportionalPosition_StopsAtOneAtTheFarEdge()
        {
            var canvas = new Xwt.Canvas();
            var line = new CollapsingLine { Orientation = CollapsingLine.SplitOrientation.Horizontal, IsDraggable = true };
            canvas.AddChild(line, new Xwt.Rectangle(0, 0, 401, 100));

            line.Position = 2;

            Assert.Equal(1, line.Position);
        }
    }
}
