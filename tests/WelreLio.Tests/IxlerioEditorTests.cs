using System;
using System.Collections.Generic;
using Ixlerio.TextModel;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioEditorTests
    {
        // A recorded edit's offset is moved by the text shifts made before it (not by those after it),
        // and edits sort by offset, then in the order they were made.
        [Fact]
        public void TextEdit_OffsetFollowsEarlierShiftsAndEditsSortByOffsetThenOrder()
        {
            var shifts = new List<Tuple<int, int>> { Tuple.Create(2, 5), Tuple.Create(20, 3) };

            var moved = new TextEdit(EditKind.Delete, 6, shifts, false, "x");
            var first = new TextEdit(EditKind.Delete, 4, false);
            var second = new TextEdit(EditKind.Delete, 4, false);

            Assert.Equal(11, moved.Offset);
            Assert.True(first.CompareTo(second) < 0);
            Assert.True(moved.CompareTo(first) > 0);
            Assert.False(first.Equals(second));
        }
    }
}
