/*
 * Window that applies the current styling when built and registers with WindowKeyDispatcher once
 * shown. While it is the newest registered window, its KeyPressedHandler receives keys. Disposing
 * it unregisters it.
 */
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Common{
	public class SimpleWindow : Xwt.Window{

        public KeyPressed KeyPressedHandler;


        public delegate bool KeyPressed(KeyboardKey key);

		public SimpleWindow() {
			WelreLio.Desktop.WindowStyling.Current.Apply(this);
		}

		protected override void OnShown() {
			base.OnShown();
			WindowKeyDispatcher.Register(this);
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			WindowKeyDispatcher.Unregister(this);
		}
    }
}
