using System.Collections.Generic;
using Ixlerio.Editing;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioMarkerCharactersTests
    {
        // A note line carries its line markers as characters U+F400..U+F4FF; the editor finds them
        // (index, length) and trims them from the ends of the line; U+F500.. is another range and stays.
        [Fact]
        public void LineMarkers_AreFoundAndTrimmedFromTheEnds()
        {
            string line = "\uF400\uF4FFitem \uF410 text\uF500\uF401";
            var found = new List<(int, int)>();

            MarkerCharacters.FindMarkers(line, (index, length) => found.Add((index, length)));

            Assert.Equal(new[] { (0, 1), (1, 1), (7, 1), (14, 1) }, found);
            Assert.Equal("item \uF410 text\uF500", MarkerCharacters.TrimMarkers(line));
            Assert.Equal("item  text\uF500", MarkerCharacters.RemoveMarkers(line));
        }
    }
}
