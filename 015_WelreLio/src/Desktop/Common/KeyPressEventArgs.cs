/*
 * Holds one key press with its modifiers and whether it is an auto-repeat; Handled starts false
 * for handlers to set.
 */
using System;
using Xwt;

namespace WelreLio.Desktop.Common
{
    public class KeyPressEventArgs : EventArgs
    {
        public KeyboardKey Key;
        public KeyboardKeyModifiers Modifiers;
        public bool IsRepeat;
        public bool Handled;

        public KeyPressEventArgs(KeyboardKey key, KeyboardKeyModifiers modifiers, bool isRepeat)
        {
            Key = key;
            Modifiers = modifiers;
            IsRepeat = isRepeat;
        }
    }
}
