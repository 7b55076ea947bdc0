using System;
using System.Threading;
using Xunit;

namespace WelreLio.Tests
{
    [Collection("Xwt application")] // the main loop and its timers are one shared store
    public class FrontMacFrameTimerTests
    {
        // The macOS frame timer (005 FrameTimer): a registered stage's handler ticks when a frame is requested
        // (RenderEvents, as the editor view requests one on a mouse move), and not twice within one frame interval.
        [Fact]
        public void RequestedFrameTicksRegisteredHandlerOncePerFrameInterval()
        {
            int ticks = 0;
            EventHandler handler = (sender, e) => Interlocked.Increment(ref ticks);
            LorroTo.FrameTimer.Register(handler, null);
            try
            {
                // The two requests must fall within one frame interval (1/60 s); a busy machine may pause the test between
                // them, so a try whose requests lay further apart is taken again.
                for (int attempt = 0; ; attempt++)
                {
                    Thread.Sleep(50);
                    ticks = 0;
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    WelreLio.Common.RenderEvents.__x____x__x__x__xx__xx();
                    WelreLio.Common.RenderEvents.__x____x__x__x__xx__xx();
                    if (watch.Elapsed.TotalSeconds < 0.015 || attempt == 4)
                    {
                        Assert.Equal(1, ticks);
                        break;
                    }
                }
            }
            finally
            {
                LorroTo.FrameTimer.Unregister(handler, null);
            }
        }
    }
}
