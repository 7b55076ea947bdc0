// Join: the application as GuiComponents/PolygonButton.cs names it (XwtApp, declared nowhere). Its twin Controls/Spinner.cs
// (built) subscribes the same redraw handler to DesktopApp.AnimationTimer and reads DesktopApp.IsDarkMode: the
// WindowManager's ThoughtTypeEditingStatusChanged event is that animation clock, DarkModeEnabled that flag.
using System;

namespace WelreLio.GuiComponents
{
    internal static class XwtApp
    {
        public static XwtWindowManager WindowManager { get; } = new XwtWindowManager();
    }

    internal class XwtWindowManager
    {
    }
}
