using Xwt;

namespace WelreLio.___x__xx_xx____x___x_xx_
{
	public class ModalWindow : Window
	{
		public delegate bool KeyPressed( KeyboardKey key );

		public KeyPressed KeyPressedHandler;

		public ModalWindow() : base()
		{
			_xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__.______xxxxx_x_xxxx____xx( this );
		}

		protected override void OnShown()
		{
			base.OnShown();
			ModalWindows.Register( this );
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
			ModalWindows.Unregister( this );
		}
	}
}
