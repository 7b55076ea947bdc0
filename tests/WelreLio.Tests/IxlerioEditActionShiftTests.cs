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
                Caret = new TextPosition(4, 1),
                SelectionStart = new TextPosition(1, 0),
                SelectionEnd = new TextPosition(3, 0)
            });
            var action = EditAction.CreateInsert(new TextPosition(5, 2), "abc", state);

            Assert.True(action.ShiftFrom(new TextPosition(3, 0), 2));

            Assert.Equal(new TextPosition(7, 2), action.Position);
            Assert.Equal(new TextPosition(6, 1), action.State.Caret);
            Assert.Equal(new TextPosition(1, 0), action.State.SelectionStart);
            Assert.Equal(new TextPosition(5, 0), action.State.SelectionEnd);
        }
    }
}
