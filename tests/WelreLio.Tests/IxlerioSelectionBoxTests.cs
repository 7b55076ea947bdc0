using CalsaVia;
using Xunit;
using Position = Ixlerio.TextModel.TextPosition;
using BoxState = Ixlerio.__xxxx__xx__x_xxxxxx___.ContainerBoxState;

namespace WelreLio.Tests
{
    public class IxlerioSelectionBoxTests
    {
        // Typing before a selection box moves the box (ContainerBox.ShiftedBy); a range meets the box only when
        // it ends after the box's range start and starts before its range end (ContainerBox.Intersects).
        [Fact]
        public void ContainerBox_ShiftsAfterTypingBeforeItAndIntersectsOnlyOverlappingRanges()
        {
            var state = new BoxState
            {
                OuterStart = new Position(2, 4),
                InnerStart = new Position(2, 5),
                InnerEnd = new Position(2, 9),
                OuterEnd = new Position(2, 10),
                Anchor = new Position(2, 4),
                RangeStart = new Position(2, 4),
                RangeEnd = new Position(2, 10),
            };
            var box = new ContainerBox(state);

            ContainerBox shifted = box.ShiftedBy(new Position(2, 1), "ab");

            Assert.Equal(new Position(2, 6), shifted.OuterStart);
            Assert.Equal(new Position(2, 12), shifted.OuterEnd);
            Assert.Equal(new Position(2, 4), box.OuterStart);
            Assert.False(box.IsRangeStartUnset);
            Assert.True(box.Intersects(new Position(2, 0), new Position(2, 5)));
            Assert.False(box.Intersects(new Position(2, 0), new Position(2, 4)));
            Assert.False(box.Intersects(new Position(2, 10), new Position(3, 0)));
        }
    }
}
