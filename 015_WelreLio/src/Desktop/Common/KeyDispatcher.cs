/*
 * Keeps the registered windows in the order they were shown and routes each key press. A cancel
 * key first closes the topmost popup or cancels the current operation. Otherwise the key goes to
 * the handler of the most recently registered window.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Desktop.Common
{
    public static class KeyDispatcher
    {
        public static void Register(
            KeyAwareWindow window)
        {
            _openWindows.Add(window);
        }

        public static void Unregister(
            KeyAwareWindow window)
        {
            _openWindows.Remove(window);
        }

        public static bool IsCancelKey(
            Xwt.KeyboardKey key)
        {
            // Escape, or Command plus period, counts as a cancel key.
            return key.ConsoleKey == ConsoleKey.Escape
                   || (key.ConsoleKey == ConsoleKey.OemPeriod
                       && Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Command));
        }

        public static bool Dispatch(
            Xwt.KeyboardKey key)
        {
            if (IsCancelKey(key))
            {
                // Closing a popup uses up the key, but cancelling an operation does not, so the
                // key still reaches the window.
                if (PopupManager.CloseTopmost())
                    return true;

                if (OperationTracker.Current is not null)
                {
                    OperationTracker.Current.Cancel();
                }
            }

            if (_openWindows.Count > 0)
            {
                KeyAwareWindow sw =
                    _openWindows[_openWindows.Count - 1];
                // Returns false when there is no handler; with no windows registered, the method
                // returns false below.
                return sw.KeyPressedHandler != null && sw.KeyPressedHandler(key);
            }

            return false;
        }

        private static List<KeyAwareWindow> _openWindows = new List<KeyAwareWindow>();
    }
}
