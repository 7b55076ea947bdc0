/*
 * A styled window that adds itself to the ModalWindows stack when shown and removes itself on
 * dispose, so it can receive keys routed by ModalWindows.ProcessModal.
 */
using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public class ModalWindow : Window
	{
		public delegate bool KeyPressed( KeyboardKey key );

		/// <summary>
		/// Returns true when the key was consumed; ModalWindows calls it only for the topmost
		/// registered window.
		/// </summary>
		public KeyPressed KeyPressedHandler;

		public ModalWindow() : base()
		{
			global::WelreLio.Desktop.WindowStyling.Current.Apply( this );
		}

		protected override void OnShown()
		{
			base.OnShown();
			ModalWindows.Register( this );
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
			// List.Remove ignores windows that are not registered, so disposing a window that was
			// never shown leaves the list unchanged.
			ModalWindows.Unregister( this );
		}
	}
}
