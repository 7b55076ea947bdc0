using Ixlerio;
using Ixlerio.Desktop;
using Ixlerio.Views;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioWrapperPageTests
    {
        private class HostView : IIxlerioWrapperView
        {
            public string ModeWhenPrepared;
            public string PlatformWhenInitialized;

            public void PrepareView()
            {
                ModeWhenPrepared = KzPageState.CurrentMode;
            }

            public void Initialize()
            {
                PlatformWhenInitialized = PlatformMode.Current;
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

            page.OnSizeChanged(300, 200);
            page.ContentList.ScrollToIndex(7);
            page.OnSizeChanged(300, 250);
            Assert.True(page.ContentList.AutoScroll);
            Assert.Equal(0, page.ContentList.ScrollIndex);

            page.SetMargins(1, 2, 3, 4);
            Assert.Equal((1, 2, 3, 4), page.ContentList.Margins);
        }
    
        // The desktop main page sets the desktop layout and platform mode before the host view
        // initializes; each resize pads the toolbar 5, 15, 4, 5, makes it compact and selects its
        // first item again.
        [Fact]
        public void DesktopMainPage_InitializesTheViewInDesktopModeAndResetsTheToolbarOnResize()
        {
            var host = new HostView();
            var page = new PrismDesktopMain(host);
            Assert.Equal(PlatformMode.Desktop, host.PlatformWhenInitialized);
            Assert.Equal(Ixlerio.Layout.LayoutKind.Desktop, page.LayoutSettings.Kind);

            page.OnResize(800, 600);
            page.Toolbar.SelectIndex(4);
            page.Toolbar.IsCompact = false;
            page.OnResize(900, 600);

            Assert.Equal((5, 15, 4, 5), page.Toolbar.Padding);
            Assert.True(page.Toolbar.IsCompact);
            Assert.Equal(0, page.Toolbar.SelectedIndex);
        }
    }
}
