/*
 * Event data holding a pressed key, its modifiers and a repeat flag; Handled starts false so a
 * receiver can mark the key consumed.
 */
using System;
using Xwt;

namespace WelreLio.Desktop
{
    public class KeyboardKeyEventArgs : EventArgs
    {
        public KeyboardKey Key;
        public KeyboardKeyModifiers Modifiers;
        public bool IsRepeat;
        public bool Handled;

        public KeyboardKeyEventArgs(KeyboardKey key, KeyboardKeyModifiers modifiers, bool isRepeat)
        {
            Key = key;
            Modifiers = modifiers;
            IsRepeat = isRepeat;
        }
    }
}
