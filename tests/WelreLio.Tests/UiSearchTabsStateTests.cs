using System;
using System.Collections.Generic;
using WelreLio.SearchTabs;
using Xunit;

namespace WelreLio.Tests
{
    public class UiSearchTabsStateTests
    {
        // A window's saved state becomes a search tabs state: each brain tab is copied into a search tab (an unset
        // attachments splitter position becomes 250), and the plain tab list is no longer to be read.
        [Fact]
        public void WindowStateBecomesSearchTabsAndPlainTabsAreRefused()
        {
            var brainId = Guid.NewGuid();
            var source = new BrainTabsState
            {
                SelectedTabIndex = 1,
                IsMaximized = true,
                Tabs = new List<BrainTabState>
                {
                    new BrainTabState { BrainId = brainId, TabTitle = "first", AttachmentsListSplitterPosition = 0 },
                    new BrainTabState { IsInboxTab = true, AttachmentsListSplitterPosition = 120 },
                },
            };

            var state = new SearchTabsState(source);

            Assert.Equal(1, state.SelectedTabIndex);
            Assert.True(state.IsMaximized);
            Assert.Equal(2, state.SearchTabs.Count);
            Assert.Equal(brainId, state.SearchTabs[0].BrainId);
            Assert.Equal("first", state.SearchTabs[0].TabTitle);
            Assert.Equal(250, state.SearchTabs[0].AttachmentsListSplitterPosition);
            Assert.True(state.SearchTabs[1].IsInboxTab);
            Assert.Equal(120, state.SearchTabs[1].AttachmentsListSplitterPosition);
            Assert.Throws<InvalidOperationException>(() => state.Tabs);
        }
    }
}
