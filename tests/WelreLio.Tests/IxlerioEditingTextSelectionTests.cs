using System;
using Ixlerio.Editing;
using Ixlerio.TextModel;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioEditingTextSelectionTests
    {
        // A read-only copy of a selection equals its source and refuses to be moved.
        [Fact]
        public void TextSelection_ReadOnlyCopyEqualsItsSourceAndRefusesChanges()
        {
            var selection = new TextSelection();
            selection.Start = new TextPosition(0, 1);
            selection.End = new TextPosition(0, 4);

            var copy = new TextSelection(selection, true);

            Assert.True(copy == selection);
            Assert.Throws<Exception>(() => copy.Start = new TextPosition(2, 0));
            Assert.Equal(new TextPosition(0, 1), copy.Start);
        }
    }
}
