namespace WelreLio.Desktop
{
	public class
		KeyboardWindow
		:
			Xwt.
				Window
	{

		public KeyboardWindow()
		{
			WindowStyler.
				Instance.Apply(this);
		}

		protected override void OnShown()
		{
			base.OnShown();
			KeyboardHandlers.
				Register(this);
		}

		protected override void
			Dispose(
				bool disposing)
		{
			base.Dispose(disposing);
			KeyboardHandlers.
				Unregister(this);
		}

		/// <summary>
		/// Called to handle a key press. Return true to stop the handler
		/// chain.
		/// </summary>
		public delegate bool KeyPressed(Xwt.KeyboardKey key);

		public KeyPressed
			OnKeyPressed;
	}
}
