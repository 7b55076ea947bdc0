using Ixlerio;
using Ixlerio.Desktop;
using Ixlerio.KControls;
using Ixlerio.Screens;
using Ixlerio.Themes;
using Ixlerio.Wrappers;
using ExplorerSettings = Ixlerio.WindowsOS.WrapperSettings;
using FileExplorerWrapper = Ixlerio.WindowsOS.FileExplorerWrapper;
using Ixlerio.Views;
using Ixlerio.Sheets;
using ViewportStyle = Ixlerio.___xx___xx___xxx_____x_x.________xxxx____x___x_.__xx__xxx____xxx___xx_;
using Xunit;

namespace WelreLio.Tests
{
    public class IxlerioWrapperPageTests
    {
        private class HostView : IIxlerioWrapperView
        {
            public string ModeWhenPrepared;
            public string PlatformWhenInitialized;

            public string WrapperStyleWhenPrepared;

            public void PrepareView()
            {
                ModeWhenPrepared = KzPageState.CurrentMode;
                WrapperStyleWhenPrepared = WrapperSettings.ActiveStyle;
            }

            public string ExplorerModeWhenInitialized;
            public string ScreenModeWhenRefreshed;

            public void Initialize()
            {
                PlatformWhenInitialized = PlatformMode.Current;
                ExplorerModeWhenInitialized = ExplorerSettings.ActiveMode;
            }

            public string ThemeModeWhenInvalidated;
            public string ReactionWhenRedrawn;

            public void RequestRedraw()
            {
                ReactionWhenRedrawn = ReactionMode.Current;
            }

            public void RequestRefresh()
            {
                ScreenModeWhenRefreshed = ScreenSettings.CurrentMode;
            }

            public void InvalidateLayout()
            {
                ThemeModeWhenInvalidated = ThemeSettings.CurrentMode;
            }

            public string ViewportStyleWhenSetUp;

            public void __xxxxxxx_x_x____xx_xx_()
            {
                ViewportStyleWhenSetUp = ViewportStyle.__x_x_xxx_xx____x__x;
            }

            public string InputModeWhenMouseEnabled;

            public void EnableMouseInput()
            {
                InputModeWhenMouseEnabled = Ixlerio.Terminal.InputModes.Settings.CurrentMode;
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
    
        // The file explorer wrapper initializes its view in explorer mode; its margins wait for its
        // content, which every resize shows and scrolls back to the first item.
        [Fact]
        public void FileExplorerWrapper_InitializesInExplorerModeAndAppliesMarginsOnceItsContentIsThere()
        {
            var host = new HostView();
            var wrapper = new FileExplorerWrapper(host);
            Assert.Equal(ExplorerSettings.ExplorerMode, host.ExplorerModeWhenInitialized);
            Assert.Null(wrapper.Content);

            wrapper.OnResize(300, 200);
            wrapper.Content.ScrollTo(5);
            wrapper.OnResize(300, 240);
            Assert.True(wrapper.Content.Visible);
            Assert.Equal(0, wrapper.Content.ScrollIndex);

            wrapper.SetMargins(2, 3, 4, 5);
            Assert.Equal((2, 3, 4, 5), wrapper.Content.Margins);
        }

        // The main screen refreshes its view in main mode with the default style; each resize sets
        // margins 5, 15, 4, 5, makes the layout size itself and arranges it from the first item.
        [Fact]
        public void MainScreen_RefreshesInMainModeAndRearrangesOnResize()
        {
            var host = new HostView();
            var screen = new MainScreen(host);
            Assert.Equal(ScreenSettings.MainMode, host.ScreenModeWhenRefreshed);
            Assert.Equal(Ixlerio.Styling.StyleKind.Default, screen.Style.Kind);

            screen.OnResize(640, 480);

            Assert.Equal((5, 15, 4, 5), screen.Layout.Margins);
            Assert.True(screen.Layout.AutoSize);
            Assert.Equal(0, screen.Layout.ArrangedFrom);
        }
    
        // Making the standard theme resets the shared display mode before the view lays out again;
        // each layout pass pads the toolbar 5, 15, 4, 5, makes it compact and selects its first item.
        [Fact]
        public void StandardTheme_ResetsTheDisplayModeAndTheToolbarOnEachLayout()
        {
            ThemeSettings.CurrentMode = "dark";
            var host = new HostView();
            var theme = new StandardTheme(host);
            Assert.Equal(ThemeSettings.DefaultMode, host.ThemeModeWhenInvalidated);

            theme.UpdateLayout(800, 600);
            theme.Toolbar.SelectIndex(2);
            theme.UpdateLayout(800, 640);

            Assert.Equal((5, 15, 4, 5), theme.Toolbar.Padding);
            Assert.True(theme.Toolbar.IsCompact);
            Assert.Equal(0, theme.Toolbar.SelectedIndex);
        }

        // The margin wrapper layout prepares its view in the default style; each resize stretches its
        // content view and puts it back at offset 0, and later margins reach the content view.
        [Fact]
        public void MarginWrapperLayout_PreparesInTheDefaultStyleAndResetsTheOffsetOnResize()
        {
            var host = new HostView();
            var layout = new MarginWrapperLayout(host);
            Assert.Equal(WrapperSettings.DefaultStyle, host.WrapperStyleWhenPrepared);

            layout.Resize(400, 300);
            layout.ContentView.SetOffset(9);
            layout.Resize(400, 320);
            Assert.True(layout.ContentView.IsStretched);
            Assert.Equal(0, layout.ContentView.Offset);

            layout.SetMargins(5, 15, 0, 0);
            Assert.Equal((5, 15, 0, 0), layout.ContentView.Margins);
        }
    
        // The viewport control sets its view up in the viewport style; each size change flags its renderer for an
        // update and scrolls it back to 0, and its bounds (5, 15, 0, 0 at first) reach the renderer once it is there.
        [Fact]
        public void ViewportControl_SetsUpInTheViewportStyleAndResetsTheScrollOnSizeChange()
        {
            var host = new HostView();
            var control = new ViewportControl(host);
            Assert.Equal(ViewportStyle._xxx____x_x_xx____xx___x, host.ViewportStyleWhenSetUp);

            control.OnSizeChanged(400, 300);
            control._xxx___xxxxxx_xxx__x__xx.__x___xxxx_x__________(9);
            control.OnSizeChanged(400, 320);
            Assert.True(control._xxx___xxxxxx_xxx__x__xx.___x__xxx_x___xxx_xx);
            Assert.Equal(0, control._xxx___xxxxxx_xxx__x__xx.ScrollOffset);

            control.SetBounds(5, 15, 0, 0);
            Assert.Equal((5, 15, 0, 0), control._xxx___xxxxxx_xxx__x__xx.Bounds);
            Assert.False(control.IsLayoutValid);
        }

        // The terminal text editor hands its input (shown as typed) to the text it edits and takes mouse input in
        // editor mode; each resize sets its buffer's margins 5, 15, 4, 5, wraps words and scrolls back to the top.
        [Fact]
        public void TerminalTextEditor_TakesMouseInputInEditorModeAndResetsTheBufferOnResize()
        {
            var host = new HostView();
            var view = new Ixlerio.UI.TerminalView.TextEditorView(host);
            Assert.Equal(Ixlerio.Terminal.InputModes.Settings.EditorMode, host.InputModeWhenMouseEnabled);
            Assert.Same(view.TextEditing, view.InputHandler.Target);
            Assert.True(view.InputHandler.DisplayInput);

            view.OnResize(400, 300);
            view.Buffer.ScrollTo(9);
            view.OnResize(400, 320);
            Assert.Equal((5, 15, 4, 5), view.Buffer.Margins);
            Assert.True(view.Buffer.WordWrap);
            Assert.Equal(0, view.Buffer.ScrollPosition);
        }

        private class ObservedButton : IxlerioWrapperReactiveButton
        {
            public ObservedButton(IIxlerioWrapperView view) : base(view) { }
            public Ixlerio.ViewStructure.ControlAttributes Attributes => _ctrlAttributes;
            public ReactiveControl Control => _myControl;
        }

        // A reactive button switches the shared reaction mode before its view redraws; setting its
        // colours rounds its background 5, 15, 4, 5, makes it follow its parent and picks palette colour 0.
        [Fact]
        public void ReactiveButton_RedrawsInReactModeAndStylesItsControlWhenColoursAreSet()
        {
            var host = new HostView();
            var button = new ObservedButton(host);
            Assert.Equal(ReactionMode.React, host.ReactionWhenRedrawn);
            Assert.Equal(Ixlerio.ViewStructure.GtCtrlType.Body, button.Attributes.Type);

            button.SetColorsAreGood(1, 2);

            Assert.Equal((5, 15, 4, 5), button.Control.BgRounding);
            Assert.True(button.Control.Active_invisible_follow_parent);
            Assert.Equal(0, button.Control.PaletteIndex);
        }
    }
}
