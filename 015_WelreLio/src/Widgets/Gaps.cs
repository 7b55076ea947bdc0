// Gap: UiTimer, the UI loop's timer as 25 files call it (Widgets/DateEntry.cs, DatePicker.cs, Controls/DateEntry.cs, the
// reports and preferences panels ... and 005's LegacyAttachmentWebView): each call runs the handler on the UI loop after the
// given milliseconds, and again each time while it returns true; declared nowhere. The callers name that one call eleven
// ways; each is the UI loop's TimeoutInvoke. Seven more files (Reports/ReportView.cs, Palettes/ShortcutPalette.cs,
// Widgets/DateEntry.2.cs, Testing/MemoryTestWindow.cs ...) name the same timer UiDispatcher (TimeoutInvoke, AddTimeout;
// RunAfter is left to be written when a caller of it is built), declared nowhere either: the same class.
global using UiDispatcher = WelreLio.UiTimer;

using System;

namespace WelreLio
{
    public static class UiTimer
    {
        public static IDisposable TimeoutInvoke(int milliseconds, Func<bool> handler) => Xwt.Application.TimeoutInvoke(milliseconds, handler);

        public static IDisposable Schedule(int milliseconds, Func<bool> handler) => TimeoutInvoke(milliseconds, handler);

        public static IDisposable Repeat(int milliseconds, Func<bool> handler) => TimeoutInvoke(milliseconds, handler);

        public static IDisposable RunLater(int milliseconds, Func<bool> handler) => TimeoutInvoke(milliseconds, handler);

        public static IDisposable Run(int milliseconds, Func<bool> handler) => TimeoutInvoke(milliseconds, handler);

        public static IDisposable Timeout(int milliseconds, Func<bool> handler) => TimeoutInvoke(milliseconds, handler);

        public static IDisposable Start(int milliseconds, Func<bool> handler) => TimeoutInvoke(milliseconds, handler);

        public static IDisposable Execute(int milliseconds, Func<bool> handler) => TimeoutInvoke(milliseconds, handler);

        public static IDisposable After(int milliseconds, Func<bool> handler) => TimeoutInvoke(milliseconds, handler);
    }
}

// Join: the image getter as IdeaButton and CustomizedButton call it (ImageLibrary.GetImage(name, adaptToTheme)) is the one
// that stands as DistribHelpers.GetImage (the toolbar's ImageStore.GetImage hands on to it too).
namespace WelreLio.Widgets
{
    internal static class ImageLibrary
    {
        public static Xwt.Drawing.Image GetImage(string name, bool adaptToTheme) => WelreLio._xx_x_xx___xxxx_xxxxxx_x.DistribHelpers.GetImage(name, adaptToTheme);
    }
}
