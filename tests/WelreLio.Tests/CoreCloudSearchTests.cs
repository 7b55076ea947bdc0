using System;
using WelreLio.cloud;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreCloudSearchTests
    {
        // An extra entry of the cloud index is searched by its own text alone and keeps the name set for it; a
        // task-by-sentence entry ignores a name set for search.
        [Fact]
        public void ExtraEntry_IsSearchedByItsText_AndOnlyItKeepsASearchName()
        {
            SearchableEntity extra = SearchableEntity.NewExtra("budget 2024");
            extra.Summary = "a summary";
            extra.NameForSearch = "budget";

            SearchableEntity task = SearchableEntity.NewTaskBySentence(Guid.NewGuid(), Guid.NewGuid());
            task.NameForSearch = "ignored";

            Assert.Equal("budget 2024", extra.StrToSearchInAi);
            Assert.Equal("budget", extra.NameForSearch);
            Assert.Null(task.NameForSearch);
        }
    }
}
