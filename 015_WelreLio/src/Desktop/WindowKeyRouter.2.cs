/*
 * Keeps windows in registration order and routes keys. A cancel key first closes an active popup,
 * which consumes it, or cancels the current interaction and then passes on. The key then goes to
 * the last registered window's handler.
 */
using System.Collections.Generic;
using Xwt;

namespace WelreLio.Desktop
{
    public static class WindowKeyRouter
    {
        private static List<AppWindow> _windows = new List<AppWindow>();

        public static void Register(AppWindow window)
        {
            _windows.Add(window);
        }

        public static void Unregister(AppWindow window)
        {
            _windows.Remove(window);
        }

        public static bool IsCancelKey(KeyboardKey key)
        {
            // Escape alone counts as cancel, or period while the Command modifier is held.
            return key.ConsoleKey == System.ConsoleKey.Escape ||
                   key.ConsoleKey == System.ConsoleKey.OemPeriod && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command);
        }

        public static bool HandleKey(KeyboardKey key)
        {
            if (IsCancelKey(key))
            {
                if (Popups.CloseActive())
                {
                    return true;
                }
                if (InteractionState.Current != null)
                {
                    InteractionState.Current.Cancel();
                }
            }
            if (_windows.Count > 0)
            {
                var topWindow = _windows[_windows.Count - 1];
                // False when no handler is set, so the key counts as unhandled.
                return topWindow.KeyPressedHandler != null && topWindow.KeyPressedHandler(key);
            }
            return false;
        }
    }
}
