using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using Xunit;
using RectOps = Ixlerio._x___x_x____x___x____x__.RectOperations;

namespace WelreLio.Tests
{
    // Jobs of the notes-editor engine pieces (008).
    public class IxlerioRectanglesAndMatchReplacerTests
    {
        private static float Area(IEnumerable<SKRect> rects) => rects.Sum(r => r.Width * r.Height);

        // The rectangle subtraction the macOS canvas view runs when its viewport moves (002, Subtract(previousRect,
        // rect)): every piece it returns is invalidated, so the pieces must cover exactly the old area outside the new.
        [Fact]
        public void Subtract_ReturnsTheFramesAroundAHoleAndNothingInsideIt()
        {
            var rect = new SKRect(0, 0, 100, 100);
            var hole = new SKRect(25, 25, 75, 75);

            List<SKRect> pieces = RectOps.Subtract(rect, hole);

            Assert.Equal(4, pieces.Count);
            Assert.Equal(100 * 100 - 50 * 50, Area(pieces));
            Assert.All(pieces, p => Assert.Equal(0f, Area(new[] { SKRect.Intersect(p, hole) })));
            Assert.All(pieces, p => Assert.True(rect.Contains(p), $"{p} leaves the rectangle"));
        }

        // A viewport moved onto itself uncovers nothing.
        [Fact]
        public void Subtract_OfARectangleFromItselfLeavesNothing()
        {
            var rect = new SKRect(10, 20, 110, 70);

            Assert.Empty(RectOps.Subtract(rect, rect));
        }

        // A viewport that slid down by 30 uncovers only the strip above the new one.
        [Fact]
        public void Subtract_OfAnOverlappingRectangleLeavesTheUncoveredStrip()
        {
            var previous = new SKRect(0, 0, 100, 100);
            var next = new SKRect(0, 30, 100, 130);

            List<SKRect> pieces = RectOps.Subtract(previous, next);

            Assert.Equal(new[] { new SKRect(0, 0, 100, 30) }, pieces);
        }

        // The rectangle animation of the editor's views (the ease-in the move and ghost animations pass): a quadratic
        // curve that reaches the end rectangle once the progress is complete.
        [Fact]
        public void RectangleAnimation_EasesInQuadraticallyAndEndsOnTheTarget()
        {
            var start = new SKRect(0, 0, 100, 100);
            var end = new SKRect(100, 200, 300, 500);
            var easeIn = RectOps.RectAnimationEasing._x_x_x________x_xxx;

            SKRect half = RectOps.Interpolate(start, end, 0.5f, easeIn);
            Assert.Equal(new SKRect(25, 50, 150, 200), half);
            Assert.Equal(end, RectOps.Interpolate(start, end, 1f, easeIn));
        }

        // The replacement the markup parsers share (008 TextModel/MatchReplacer, under LinkPatternRegex, Parser and the
        // token replacers): each match is swapped for the evaluator's text, up to the count asked for.
        [Fact]
        public void MatchReplacer_ReplacesMatchesInOrderUpToTheCount()
        {
            const string input = "a [x] b [y] c [z]";
            var matches = new List<Ixlerio.TextModel.MatchReplacer.MatchResult>();
            foreach (var value in new[] { "[x]", "[y]", "[z]" })
            {
                matches.Add(new Ixlerio.TextModel.MatchReplacer.MatchResult(new[] { new Ixlerio.TextModel.MatchReplacer.MatchGroup(input.IndexOf(value), value) }));
            }

            string all = Ixlerio.TextModel.MatchReplacer.Replace(input, matches, m => m.Value.ToUpperInvariant().Trim('[', ']'));
            string two = Ixlerio.TextModel.MatchReplacer.Replace(input, matches, m => "#", 2);

            Assert.Equal("a X b Y c Z", all);
            Assert.Equal("a # b # c [z]", two);
        }
    }
}
