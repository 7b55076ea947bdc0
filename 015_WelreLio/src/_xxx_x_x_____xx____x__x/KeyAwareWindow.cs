using Xwt;

namespace WelreLio._xxx_x_x_____xx____x__x
{
    public class KeyAwareWindow : Xwt.Window
    {
        public delegate bool KeyPressed(Xwt.KeyboardKey key);

        public KeyPressed KeyPressedHandler;

        public KeyAwareWindow()
        {
            __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_._xxxxxx_xxxx_x_x__x_xx_x(this);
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
