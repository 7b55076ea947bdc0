// Gap: names that only the macOS start (005 AppDelegate.2.cs) uses and that no file declares, written from its calls:
// the UI timer it starts and stops as the application becomes active or inactive, with the setting the start hands on
// to it; and the editor's record of whether the application is active.
using System;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public static class ThreadExtensions
    {
        static IDisposable timer;

        // the start's setting for the timer, handed on once the application runs
        public static bool _x_________x_xx__x_x_x { get; set; }

        // the application is active: the timer ticks on the UI loop, one frame apart
        public static void _____xx_xxx__xx__xxxx_xx()
        {
            if (timer == null)
                timer = Xwt.Application.TimeoutInvoke(16, () => timer != null);
        }

        // the application is inactive: the timer stops
        public static void _xx_xx_x___x_xx___xxxxxx()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}

namespace Ixlerio._x_x___xxxxx__xxx_xxx__
{
    public static class ApplicationLifeSpan
    {
        // whether the application is the active one (the start reports each change)
        public static bool IsActive { get; private set; } = true;

        public static void _x_xxx_xx____xxxxx__xxxx() => IsActive = false;

        public static void ___x_____x___x_xxxx____x() => IsActive = true;
    }
}
