using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioEditorTests
    {
        // The note generation compares the note before and after with this marked diff.
        [Fact]
        public void MarkedDiff_MarksAReplacedWordAsDeletedThenInserted()
        {
            string marked = Ixlerio.Text.TextDiff.BuildMarkedDiff("the cat sat\nby the door", "the dog sat\nby the door", "[+", "+]", "[-", "-]");
            Assert.Equal("the [-cat-][+dog+] sat\nby the door", marked);
        }
    }
}
