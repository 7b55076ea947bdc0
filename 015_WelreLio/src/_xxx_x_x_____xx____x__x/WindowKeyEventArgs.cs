/*
 * Carries one key event's key, modifiers and repeat flag. Handled starts false and is the only
 * field the constructor leaves unset.
 */
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class WindowKeyEventArgs : System.EventArgs
    {
        public KeyboardKey Key;
        public KeyboardKeyModifiers Modifiers;
        public bool IsRepeat, Handled;

        public WindowKeyEventArgs(KeyboardKey key, KeyboardKeyModifiers modifiers, bool isRepeat)
        {
            Key = key;
            Modifiers = modifiers;
            IsRepeat = isRepeat;
        }
    }
}
