using Ixlerio;
using Ixlerio.Views;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioWrapperPageTests
    {
        private class HostView : IIxlerioWrapperView
        {
            public string ModeWhenPrepared;

            public void PrepareView()
            {
                ModeWhenPrepared = KzPageState.CurrentMode;
            }
        }

        // The per-session list page records its mode before the host view is prepared; its margins
        // wait for the content list, which every layout pass scrolls back to the first item.
        [Fact]
        public void PerSessionListPage_PreparesTheViewInItsModeAndAppliesMarginsOnceTheListIsThere()
        {
            var host = new HostView();
            var page = new KzPerSesListPage(host);
            Assert.Equal(KzPageState.PerSessionListMode, host.ModeWhenPrepared);
            Assert.Null(page.ContentList);

            page.OnSizeChanged(300, 200);
            page.ContentList.ScrollToIndex(7);
            page.OnSizeChanged(300, 250);
            Assert.True(page.ContentList.AutoScroll);
            Assert.Equal(0, page.ContentList.ScrollIndex);

            page.SetMargins(1, 2, 3, 4);
            Assert.Equal((1, 2, 3, 4), page.ContentList.Margins);
        }
    }
}
