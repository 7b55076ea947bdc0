/*
 * Carries one key event: the key, its modifiers and whether it was pressed, plus a Handled flag
 * for receivers.
 */
namespace WelreLio.Desktop {
    using System;
    using Xwt;

    public class KeyInfoEventArgs : EventArgs {
        public KeyboardKey Key;
        public KeyboardKeyModifiers Modifiers;
        public bool IsPressed;
        /// <summary>
        /// Not set by the constructor, so it starts false.
        /// </summary>
        public bool Handled;

        public KeyInfoEventArgs(KeyboardKey key,
            KeyboardKeyModifiers modifiers, bool isPressed) {
            Key = key;
            Modifiers = modifiers;
            IsPressed = isPressed;
        }
    }
}
