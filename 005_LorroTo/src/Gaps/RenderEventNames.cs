// Gap: the render-request event that the macOS frame timer (005 FrameTimer.cs, and its copies: RenderEvents.RenderRequested
// in WelreLio.Common, scrambled WelreLio._x_x_x_xx____xx__x_xx___) ticks on between its timer's frames, and that the
// editor's view raises when the mouse moves over it (002 IxlerioEditorView.cs, MouseMoved); declared nowhere.
using System;

namespace WelreLio.Common
{
    public static class RenderEvents
    {
        // a frame is wanted now, not at the timer's next tick
        public static event EventHandler RenderRequested;

        // asks the frame timer for a frame (the editor view's MouseMoved calls it under this name)
        public static void __x____x__x__x__xx__xx() => RenderRequested?.Invoke(null, EventArgs.Empty);
    }
}
