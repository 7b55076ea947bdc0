using Ixlerio.Members;
using SkiaSharp;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioOutlineTrackerTests
    {
        // A name outline marks column 1; moving the pointer picks the nearest entry boundary (from 0 on),
        // clears the initial state once the pointer is more than 5 away, and only a drop beyond the
        // marked column and the one after it counts as away from the position.
        [Fact]
        public void Tracker_PicksTheNearestIndexAndKnowsWhenThePointerLeftThePosition()
        {
            var nameLine = new RNameLine(0, 0, 0, 20, new float[] { 0, 10, 20, 30 }, new float[] { 10, 10, 10, 10 });
            var view = new RView { Layout = new RFoodLayout(new float[] { 0 }, new float[] { 20 }, new[] { nameLine }), OriginX = 100, OriginY = 50 };
            var tracker = new OutlineTracker(view);
            var outline = new RName(new RBoard(), SKRect.Empty, SKRect.Empty, new Ixlerio.TextModel.TextPosition(0, 1), new RFood.NameRef(0), true, false);

            tracker.Show(outline, 111, 55);
            tracker.MoveTo(113, 55);
            Assert.True(tracker.IsInitial);
            Assert.Equal(1, tracker.GetPointerIndex());
            Assert.False(tracker.IsAwayFromPosition());

            tracker.MoveTo(129, 55);
            Assert.False(tracker.IsInitial);
            Assert.Equal(3, tracker.GetPointerIndex());
            Assert.True(tracker.IsAwayFromPosition());
            Assert.Equal(new SKRect(127, 50, 133, 70), tracker.GetCaretRect());
        }

        // A pointer at the name's left edge picks the boundary before the first entry.
        [Fact]
        public void Tracker_PicksTheBoundaryBeforeTheFirstEntry()
        {
            var nameLine = new RNameLine(0, 0, 0, 20, new float[] { 0, 10, 20, 30 }, new float[] { 10, 10, 10, 10 });
            var view = new RView { Layout = new RFoodLayout(new float[] { 0 }, new float[] { 20 }, new[] { nameLine }), OriginX = 100, OriginY = 50 };
            var tracker = new OutlineTracker(view);
            tracker.Show(new RName(new RBoard(), SKRect.Empty, SKRect.Empty, new Ixlerio.TextModel.TextPosition(0, 2), new RFood.NameRef(0), true, false), 101, 55);

            Assert.Equal(0, tracker.GetPointerIndex());
        }
    }
}
