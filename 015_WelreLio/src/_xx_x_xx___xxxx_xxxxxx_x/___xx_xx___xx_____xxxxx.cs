/*
 * Builds a fixed-size, borderless 300 by 170 window that stacks a widget built from the message
 * above a centered 30 by 30 widget.
 */
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
	public class ___xx_xx___xx_____xxxxx : _x_x__x____x_x_xx_xx_x_
	{
		public ___xx_xx___xx_____xxxxx(string message)
		{
			base.Width = 300;
			base.Height = 170;
			base.Padding = 30;
			base.Decorated = false;
			base.Resizable = false;

			Xwt.VBox mainvbox = new Xwt.VBox();
			base.Content = mainvbox;

			mainvbox.PackStart(new _xxxx_x___xx_xxxxx___xxx(message) {
				HorizontalPlacement = Xwt.WidgetPlacement.Center
			});
			mainvbox.PackStart(new ____x____xx____xx____x__() {
				HorizontalPlacement = Xwt.WidgetPlacement.Center,
				MarginTop = 20,
				WidthRequest = 30,
				HeightRequest = 30
			});
		}

		public void Close()
		{
			// Turns decoration back on, undoing the constructor's borderless setting, before the
			// base close runs.
			base.Decorated = true;
			base.Close();
		}
	}
}
