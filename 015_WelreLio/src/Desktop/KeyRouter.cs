/*
 * Routes key presses to the most recently shown window that is still open. KeyRoutedWindow
 * registers itself when shown and unregisters on dispose, so the list stays in show order.
 * HandleKey treats a close key first: it closes the topmost popup if there is one. Otherwise it
 * cancels the current operation and still passes the key to the top window's handler.
 */
namespace WelreLio.Desktop {
    using System.Collections.Generic;
    using Xwt;

    public static class KeyRouter {
        /// <summary>
        /// Kept in registration order; the last entry counts as the topmost window.
        /// </summary>
        static List<KeyRoutedWindow> openWindows = new List<KeyRoutedWindow>();

        public static void Register(KeyRoutedWindow window) {
            openWindows.Add(window);
        }
        public static void Unregister(KeyRoutedWindow window) {
            openWindows.Remove(window);
        }

        public static bool IsCloseKey(KeyboardKey key) {
            return
            //Escape, or Command + Period.
                key.ConsoleKey == System.ConsoleKey.Escape ||
                key.ConsoleKey == System.ConsoleKey.OemPeriod && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Command);
        }
        public static bool HandleKey(KeyboardKey key) {
            if(IsCloseKey(key)) {
                // A closed popup consumes the key, so no operation is cancelled and no window sees
                // it.
                if(PopupManager.CloseTopmost()) return true;

                if(OperationTracker.Current != null) {
                    OperationTracker.Current.Cancel();
                }
            }
            // Returns false when no window is registered or the top window has no handler.
            // Otherwise it returns the handler's result.
            return openWindows.Count > 0 &&
                openWindows[openWindows.Count - 1].KeyPressedHandler != null &&
                openWindows[openWindows.Count - 1].KeyPressedHandler.Invoke(key);
        }
    }

    public class KeyRoutedWindow : Window {
        public KeyRoutedWindow() {
            WindowStyling.Current.Apply(this);
        }
        protected override void OnShown() {
            base.OnShown();
            // Registering on show rather than in the constructor keeps windows that are never
            // shown out of routing.
            KeyRouter.Register(this);
        }
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            KeyRouter.Unregister(this);
        }
        public delegate bool KeyPressed(KeyboardKey key);
        public KeyPressed KeyPressedHandler;
    }
}
