/*
 * A window that applies the current styling when built, registers with KeyWindowManager when shown
 * and unregisters on dispose, so keys reach its KeyPressedHandler only while it is live.
 */
using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class KeyAwareWindow : Xwt.Window
    {
        /// <summary>
        /// Returning true reports the key as consumed.
        /// </summary>
        public delegate bool KeyPressed(Xwt.KeyboardKey key);

        public KeyPressed KeyPressedHandler;

        public KeyAwareWindow()
        {
            WelreLio.Desktop.WindowStyling.Current.Apply(this);
        }

        protected override void OnShown()
        {
            base.OnShown();
            KeyWindowManager.Register(this);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            KeyWindowManager.Unregister(this);
        }
    }
}
