/*
 * Routes key presses to the most recently shown keyboard window. Cancel keys first get a chance to
 * close a popup or cancel the current operation. Windows join the list when shown and leave it
 * when disposed.
 */
namespace WelreLio.Desktop {
    using System.Collections.Generic;
    using Xwt;

    public static class KeyboardRouter {
        /// <summary>
        /// Kept in registration order; the last entry is treated as the topmost window.
        /// </summary>
        static List<KeyboardWindow> windows = new();

        public static void Register(KeyboardWindow window) {
            windows.Add(window);
        }

        public static void Unregister(KeyboardWindow window) {
            windows.Remove(window);
        }

        public static bool IsCancelKey(KeyboardKey key) {
            // Escape, or the period key while the Command modifier is currently held.
            return key.ConsoleKey == System.ConsoleKey.Escape || (key.ConsoleKey == System.ConsoleKey.OemPeriod &&
                                                                  Keyboard.CurrentModifiers.HasFlag(
                                                                      ModifierKeys.Command));
        }

        public static bool DispatchKey(KeyboardKey key) {
            if (IsCancelKey(key)) {
                // Closing a popup consumes the key. Otherwise a cancel key still cancels the
                // current operation and then falls through to the top window.
                if (PopupManager.CloseTopmost()) {
                    return true;
                }

                if (OperationTracker.Current is not null) {
                    OperationTracker.Current.Cancel();
                }
            }

            if (windows.Count > 0) {
                var topWindow = windows[windows.Count - 1];
                return topWindow.KeyHandler != null && topWindow.KeyHandler(key);
            }

            return false;
        }
    }

    public class KeyboardWindow : Xwt.Window {
        public delegate bool KeyPressed(KeyboardKey key);

        public KeyPressed KeyHandler;
        public KeyboardWindow() {
            WindowStyling.Current.Apply(this);
        }

        protected override void OnShown() {
            base.OnShown();
            KeyboardRouter.Register(this);
        }

        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            KeyboardRouter.Unregister(this);
        }
    }
}
