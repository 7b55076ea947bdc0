using WelreLio.___x____x_x__x_x_x__xxx_;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")]
    public class UiRoundedPopupTests
    {
        // A rounded popup (the base of SliderPopup and this folder's other popups) opened on a widget has its content
        // sit on its background canvas; 50 ms after it opens, on the UI loop, its
        // content is made visible and its hook for that runs, once.
        [Fact]
        public void RoundedPopup_ShowsItsContentOnTheUiLoopAfterItOpens()
        {
            Xwt.Application.Initialize();
            var popup = new HookedPopup(new Xwt.Button("open"));
            try
            {
                var background = Assert.IsType<DrawCallbackCanvas>(((Xwt.Window)popup).Content);
                Assert.Same(popup.Shown, background.Content);
                Assert.False(popup.Shown.Visible);

                // The loop runs until 200 ms after the hook first ran (time for a second run to show), or 10 s at most.
                popup.HookRan = () => Xwt.Application.TimeoutInvoke(200, () => { Xwt.Application.Exit(); return false; });
                Xwt.Application.TimeoutInvoke(10000, () => { Xwt.Application.Exit(); return false; });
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

            public System.Action HookRan;

            protected override void OnContentMadeVisible()
            {
                if (HookRuns++ == 0)
                    HookRan?.Invoke();
            }
        }
    }
}
