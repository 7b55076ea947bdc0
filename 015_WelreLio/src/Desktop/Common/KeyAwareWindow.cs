/*
 * Window base that applies the current styling when it is built. It registers with KeyDispatcher
 * when shown and unregisters on dispose, so keys reach the most recently shown window.
 */
using Xwt;

namespace WelreLio.Desktop.Common
{
    public class KeyAwareWindow : Window
    {
        public KeyAwareWindow()
        {
            WindowStyling.Current.Apply(this);
        }

        protected override void OnShown()
        {
            base.OnShown();
            KeyDispatcher.Register(this);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            KeyDispatcher.
                Unregister
                (this);
        }

        public delegate bool KeyPressed(Xwt.KeyboardKey
            key);

        /// <summary>
        /// If this handler is null, the window handles no keys and Dispatch returns false.
        /// </summary>
        public KeyPressed KeyPressedHandler;
    }
}
