using CalsaVia;
using Ixlerio.TextModel;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioCalsaViaSelectionTests
    {
        // Selection.ExpandToSelect widens start / end so that the select position lies inside, and tells
        // whether anything changed.
        [Fact]
        public void Selection_ExpandToSelectWidensTheRangeOverTheSelectPositionOnce()
        {
            var selection = new Selection();
            selection.Start = new TextPosition(1, 2);
            selection.End = new TextPosition(1, 5);
            selection.Select = new TextPosition(3, 0);

            Assert.True(selection.ExpandToSelect());
            Assert.Equal(new TextPosition(1, 2), selection.Start);
            Assert.Equal(new TextPosition(3, 0), selection.End);
            Assert.Equal(new TextPosition(3, 0), selection.Last);
            Assert.False(selection.ExpandToSelect());
        }
    }
}
