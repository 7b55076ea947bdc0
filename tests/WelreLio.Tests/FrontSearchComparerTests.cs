using Lucene.Net.Documents;
using WelreLio.Search;
using Xunit;

namespace WelreLio.Tests
{
    public class FrontSearchComparerTests
    {
        // The access-control entries to index are ordered by one stored field; dates are kept as ticks, so a stored
        // number compares by value (9 before 10), not as text.
        [Fact]
        public void EntriesToIndexAreOrderedByTheNumberOfTheirField()
        {
            var comparer = new EnumSearchResultsByIndexDateModified("modified");
            var earlier = new Document { new StringField("modified", "9", Field.Store.YES) };
            var later = new Document { new StringField("modified", "10", Field.Store.YES) };

            Assert.True(comparer.Compare(earlier, later) < 0);
            Assert.True(comparer.Compare(later, earlier) > 0);
        }
    }
}
