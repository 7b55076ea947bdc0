using Ixlerio.TextModel;
using Xunit;
using EditAction = Ixlerio.___xxx________xx_xxx___.TextEditAction;
using SelectionState = Ixlerio.___xxx________xx_xxx___.SavedSelectionState;
using SelectionStateBuilder = Ixlerio.___xxx________xx_xxx___.SavedSelectionStateBuilder;

namespace WelreLio.Tests
{
    public class IxlerioEditActionShiftTests
    {
        // Lines inserted above a recorded insert move the insert's position and every saved selection position
        // at or after the insertion line down by the number of lines; positions before it stay.
        [Fact]
        public void ShiftFrom_MovesPositionsAtOrAfterTheLine()
        {
            var state = new SelectionState(new SelectionStateBuilder
            {
                __x__xxxx_x_x_xxxx_x = new TextPosition(4, 1),
                _x__xxxx_x_x__xxxx__x_x_ = new TextPosition(1, 0),
                _xxx__x__xx___x_x__x__xx = new TextPosition(3, 0)
            });
            var action = EditAction._x_xx__xxx______x___x_xx(new TextPosition(5, 2), "abc", state);

            Assert.True(action.___x______x__x__xxx__x_(new TextPosition(3, 0), 2));

            Assert.Equal(new TextPosition(7, 2), action.Position);
            Assert.Equal(new TextPosition(6, 1), action.__x_x__x__xx__xxx_x_____.__x__xxxx_x_x_xxxx_x);
            Assert.Equal(new TextPosition(1, 0), action.__x_x__x__xx__xxx_x_____._x__xxxx_x_x__xxxx__x_x_);
            Assert.Equal(new TextPosition(5, 0), action.__x_x__x__xx__xxx_x_____._xxx__x__xx___x_x__x__xx);
        }
    }
}
