/*
 * A window that applies a theme when built, joins WindowKeyRouter when shown and leaves it on
 * dispose.
 */
using Xwt;

namespace WelreLio.Desktop
{
    public class AppWindow : Window
    {
        public delegate bool KeyPressed(Xwt.KeyboardKey key);

        /// <summary>
        /// WindowKeyRouter calls this only on the last registered window; returning true marks the
        /// key as consumed.
        /// </summary>
        public KeyPressed KeyPressedHandler;

        public AppWindow()
        {
            Styling.WindowTheme.Apply(this);
        }

        protected override void OnShown()
        {
            base.OnShown();

            WindowKeyRouter.Register(this);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            WindowKeyRouter.Unregister(this);
        }
    }
}
