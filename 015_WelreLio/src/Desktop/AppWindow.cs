namespace WelreLio.Desktop
{
	///<summary>Represents a window, with a title bar, borders, etc.</summary>
	public class AppWindow : Xwt.Window
	{
		public delegate bool KeyPressed (Xwt.KeyboardKey key);

		public AppWindow.KeyPressed KeyHandler;

		//Constructor
		public AppWindow()
		{
			WindowStyling.Current.Apply(this);
		}

		/// <inheritdoc />
		protected override void OnShown()
		{
			base.OnShown();
			WindowKeyRouter.Register(this);
		}

		/// <inheritdoc />
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			WindowKeyRouter.Unregister(this);
		}
	}
}
