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
                _____x___x__xxx_xxxx_x = new Position(2, 4),
                _xx___x_xx___x___x__x__x = new Position(2, 5),
                __xxxxx_xx_xx_x__x__x_xx = new Position(2, 9),
                __xx___xxx__xx__xx__xxx_ = new Position(2, 10),
                _x_x_x____x___xx___xx__ = new Position(2, 4),
                _x__x__x_xxx_____x_x_xx = new Position(2, 4),
                _xxx___x__x_x_xxxx__xxx_ = new Position(2, 10),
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
