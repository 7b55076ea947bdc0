/*
 * Routes keyboard presses to the most recently shown key-aware window, after first giving the
 * cancel key a chance to close a popup or cancel a running operation. KeyPressWindow registers
 * itself with the static WindowKeyPressManager when shown and unregisters when disposed. The
 * registry list therefore acts as a stack, and its top entry receives HandleKeyPress calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class KeyPressEventArgs: EventArgs
    {
        public KeyboardKey Key;
        public KeyboardKeyModifiers Modifiers;
        public bool IsRepeat;

        // result
        public bool Handled;

        public KeyPressEventArgs(KeyboardKey key, KeyboardKeyModifiers modifiers, bool isRepeat)
        {
            Key = key;
            Modifiers = modifiers;
            IsRepeat = isRepeat;
        }
    }

    public static class WindowKeyPressManager
    {
        /// <summary>
        /// Ordered by show time, so the last entry is the one that receives keys.
        /// </summary>
        private static List<KeyPressWindow> windows = new List<KeyPressWindow>();

        public static void Register(KeyPressWindow window)
        {
            windows.Add(window);
        }

        public static void Unregister(KeyPressWindow window)
        {
            windows.Remove(window);
        }

        public static bool IsCancelKey(KeyboardKey key)
        {
            // True for Escape, or for period while Command is held.
            return key.ConsoleKey == ConsoleKey.Escape || (key.ConsoleKey == ConsoleKey.OemPeriod && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command));
        }

        public static bool HandleKeyPress(KeyboardKey key)
        {
            bool bPressedEscape = IsCancelKey(key);
            if (bPressedEscape)
            {
                // A popup closed by the cancel key consumes it. Otherwise a running operation is
                // cancelled, but the key still goes on to the window.
                if (WelreLio.Desktop.PopupManager.CloseTopmost())
                {
                    return true;
                }
                else if (WelreLio.Desktop.OperationTracker.Current != null)
                {
                    WelreLio.Desktop.OperationTracker.Current.Cancel();
                }
            }

            if (windows.Count > 0)
            {
                KeyPressWindow last = windows[windows.Count - 1];
                // Returns false when the top window has no handler, without trying any window
                // beneath it.
                return last.KeyPressedHandler != null && last.KeyPressedHandler(key);
            }
            else
            {
                return false;
            }
        }
    }

    public class KeyPressWindow: Window
    {
        public KeyPressed KeyPressedHandler;
        
        public KeyPressWindow()
        {
            WelreLio.Desktop.WindowStyling.Current.Apply(this);
        }

        protected override void OnShown()
        {
            base.OnShown();
            WindowKeyPressManager.Register(this);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Removal on dispose keeps a closed window from remaining the top of the stack and
            // receiving keys.
            WindowKeyPressManager.Unregister(this);
        }

        public delegate bool KeyPressed(KeyboardKey key);
    }
}
