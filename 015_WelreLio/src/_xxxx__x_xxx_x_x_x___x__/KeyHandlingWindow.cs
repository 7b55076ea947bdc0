/*
 * Joins the shared key-routing list while on screen: it registers once shown and unregisters on
 * dispose, so the most recently shown instance receives keys.
 */
using WelreLio._xxxxx___xx___xxx___x;
using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class KeyHandlingWindow : Window
    {
        public delegate bool KeyPressed(KeyboardKey key);

        /// <summary>
        /// Returning true marks the key as consumed; a null handler leaves every key unhandled.
        /// </summary>
        public KeyPressed KeyPressedHandler;

        public KeyHandlingWindow()
        {
            _x_xx__xx__x_xxx___x_xx_.Platform.__xxx_x_x_xxxx__x__xx__(this);
        }

        protected override void OnShown()
        {
            base.OnShown();
            KeyHandlingWindows.Register(this);
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            KeyHandlingWindows.Unregister(this);
        }
    }
}
