using WelreLio.___x____x_x__x_x_x__xxx_;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")]
    public class UiRoundedPopupTests
    {
        // A rounded popup (the base of SliderPopup and this folder's other popups) opened on a widget is a borderless window
        // outside the task bar whose content sits on its background canvas; 50 ms after it opens, on the UI loop, its
        // content is made visible and its hook for that runs, once.
        [Fact]
        public void RoundedPopup_ShowsItsContentOnTheUiLoopAfterItOpens()
        {
            Xwt.Application.Initialize();
            var popup = new HookedPopup(new Xwt.Button("open"));
            try
            {
                Assert.False(popup.Decorated);
                Assert.False(popup.ShowInTaskbar);
                var background = Assert.IsType<_x_xx_x____x_x__xx_xx__x>(((Xwt.Window)popup).Content);
                Assert.Same(popup.Shown, background.Content);
                Assert.False(popup.Shown.Visible);

                Xwt.Application.TimeoutInvoke(300, () => { Xwt.Application.Exit(); return false; });
                Xwt.Application.Run();

                Assert.True(popup.Shown.Visible);
                Assert.Equal(1, popup.HookRuns);
            }
            finally
            {
                popup.Dispose();
            }
        }

        class HookedPopup : RoundedPopupWindow
        {
            public HookedPopup(Xwt.Widget owner) : base(owner)
            {
                Content = new Xwt.Label("content") { Visible = false };
            }

            public Xwt.Widget Shown => Content;

            public int HookRuns { get; private set; }

            protected override void OnContentMadeVisible() => HookRuns++;
        }
    }
}
