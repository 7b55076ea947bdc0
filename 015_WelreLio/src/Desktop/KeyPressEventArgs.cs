namespace WelreLio.Desktop {
    /// <summary>
    /// Carries one key press. Handled is not set by the constructor, so it starts false until a
    /// handler sets it.
    /// </summary>
    public class KeyPressEventArgs : System.EventArgs {
        public Xwt.KeyboardKey Key;
        public Xwt.KeyboardKeyModifiers Modifiers;

        public bool IsRepeat;
        public bool Handled;

        public KeyPressEventArgs(
            Xwt.KeyboardKey key, 
            Xwt.KeyboardKeyModifiers modifiers,
            bool isRepeat)
        {
            Key = key;
            Modifiers = modifiers;
            IsRepeat = isRepeat;
        }
    }
}
