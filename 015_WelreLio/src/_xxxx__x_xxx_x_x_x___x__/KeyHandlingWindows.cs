/*
 * Routes keys to the most recently shown registered window, after cancel keys are first offered to
 * tool windows and the current selection. Windows stay in registration order, so the last entry is
 * the top one.
 */
using System;
using System.Collections.Generic;
using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public static class KeyHandlingWindows
    {
        public static void Register(KeyHandlingWindow window)
        {
            windows.Add(window);
        }

        public static void Unregister(KeyHandlingWindow window)
        {
            windows.Remove(window);
        }

        private static List<KeyHandlingWindow> windows = new List<KeyHandlingWindow>();

        public static bool IsCancelKey(KeyboardKey key)
        {
            // && binds tighter than ||, so this is Escape, or period with Command held; the
            // modifier comes from live keyboard state, not from key.
            return
                key.ConsoleKey == ConsoleKey.Escape ||
                key.ConsoleKey == ConsoleKey.OemPeriod &&
                Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command);
        }

        public static bool HandleKey(KeyboardKey key)
        {
            if (IsCancelKey(key))
            {
                if (ToolWindow._xxx_x___x_xxx_x__x____x())
                    return true;

                // Without a selection nothing is called, and the cancel key still falls through to
                // the top window below.
                DesktopMainWindow.CurrentSelection?
                    ._______xxxx__xx__xxx_();
            }

            if (windows.Count > 0)
            {
                var top = windows[windows.Count - 1];

                return top.KeyPressedHandler != null &&
                       top.KeyPressedHandler(key);
            }

            return false;
        }
    }
}
