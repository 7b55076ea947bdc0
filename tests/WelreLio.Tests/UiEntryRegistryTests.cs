using System;
using Xunit;

namespace WelreLio.Tests
{
    public class UiEntryRegistryTests
    {
        // The registry of running entries (the app's Commands list) keeps each entry under the id it hands out:
        // the combined text shows every entry still registered, and an entry removed by its id drops out of it.
        [Fact]
        public void EntryRegistry_RemovedEntryLeavesTheCombinedText()
        {
            var registry = new WelreLio._xxx__xx_x_xx__xx___x_x.EntryRegistry();
            Assert.False(registry.__xx_xx___x___xx__x_xxxx());

            Guid first = registry.__xx_x___x__x__xx_____xx("Syncing brain");
            Guid second = registry.__xx_x___x__x__xx_____xx("Indexing notes");
            Assert.NotEqual(first, second);
            Assert.True(registry.__xx_xx___x___xx__x_xxxx());
            string text = registry.__xxx__x__xxxx_x__x_x();
            Assert.Contains("Syncing brain", text);
            Assert.Contains("Indexing notes", text);

            registry._x___xx_xxx__x_xxxxx_(first);
            Assert.False(registry.__x_xxx_xxxxx_xx__x_xxx("Syncing brain"));
            Assert.True(registry.__x_xxx_xxxxx_xx__x_xxx("Indexing notes"));
            Assert.DoesNotContain("Syncing brain", registry.__xxx__x__xxxx_x__x_x());

            registry._x___xx_xxx__x_xxxxx_(second);
            Assert.False(registry.__xx_xx___x___xx__x_xxxx());
        }
    }
}
