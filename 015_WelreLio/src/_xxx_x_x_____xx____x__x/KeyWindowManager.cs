/*
 * Keeps a static list of shown key-aware windows and routes each key through it. A cancel key is
 * offered first to the topmost popup and then to the current operation, and any key not consumed
 * there goes to the most recently registered window. Registration order therefore decides which
 * window receives keys.
 */
using System.Collections.Generic;
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public static class KeyWindowManager
    {
        private static List<KeyAwareWindow> windows = new List<KeyAwareWindow>();

        public static void Register(KeyAwareWindow window)
        {
            windows.Add(window);
        }

        public static void Unregister(KeyAwareWindow window)
        {
            windows.Remove(window);
        }

        public static bool IsCancelKey(KeyboardKey key)
        {
            // && binds tighter than ||, so Escape alone counts as cancel, while the period key
            // counts only with Command held.
            return key.ConsoleKey == System.ConsoleKey.Escape || key.ConsoleKey == System.ConsoleKey.OemPeriod && Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Command);
        }

        public static bool HandleKey(KeyboardKey key)
        {
            if (IsCancelKey(key))
            {
                // Closing a popup consumes the key. Otherwise a running operation is cancelled,
                // but the key still falls through to the window.
                if (WelreLio.Desktop.PopupManager.CloseTopmost())
                {
                    return true;
                }
                else if (WelreLio.Desktop.OperationTracker.Current is not null)
                {
                    WelreLio.Desktop.OperationTracker.Current.Cancel();
                }
            }
            if (windows.Count > 0)
            {
                // The last registered window is treated as frontmost. A null handler counts as not
                // handled.
                var w = windows[windows.Count - 1];
                return w.KeyPressedHandler != null && w.KeyPressedHandler(key);
            }
            return false;
        }
    }
}
