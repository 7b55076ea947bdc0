using Ixlerio.Editing;
using Ixlerio.TextModel;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioCalsaViaSelectionTests
    {
        // TextSelection.ExtendToCaret (CalsaVia's Selection.ExpandToSelect, a listed copy) widens start / end so that the
        // caret lies inside, and tells whether anything changed.
        [Fact]
        public void Selection_ExpandToSelectWidensTheRangeOverTheSelectPositionOnce()
        {
            var selection = new TextSelection();
            selection.Start = new TextPosition(1, 2);
            selection.End = new TextPosition(1, 5);
            selection.Caret = new TextPosition(3, 0);

            Assert.True(selection.ExtendToCaret());
            Assert.Equal(new TextPosition(1, 2), selection.Start);
            Assert.Equal(new TextPosition(3, 0), selection.End);
            Assert.Equal(new TextPosition(3, 0), selection.Upper);
            Assert.False(selection.ExtendToCaret());
        }
    }
}
