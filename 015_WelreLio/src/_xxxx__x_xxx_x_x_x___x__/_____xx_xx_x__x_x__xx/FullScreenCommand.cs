/*
 * Full-screen toggle that exists only on macOS. CanExecute, menu display and the other bool
 * property all return IsMac. IsChecked compares the current main window's Xwt WindowState with
 * FullScreen, and OnExecute hands that window to the platform's ToggleFullScreen.
 */
using WelreLio._xx_x_____x___x;
using WelreLio._xxxx_x;
using WelreLio._xxxx_xx_______________x_x;
using WelreLio._____xx___x__x__xxxxxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
	[_xx__xxx______x_____x_xx("View.FullScreen")]
	public class FullScreenCommand : ____xx___x__x__xxxxxxx__
	{
		public override bool CanExecute(___________x_xxxxx_xx_x context)
		{
			return WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac;
		}
		public override bool _____x_x_____x_x____xx__ => WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac;
		public override bool ShowInMenu => WelreLio._____x__x__x__xxx_______.____x__xxxxxxx__xxxx_.IsMac;
		/// <summary>
		/// This reads DesktopMainWindow.Current without a null check, so the window must exist
		/// whenever the menu state is queried.
		/// </summary>
		public override bool IsChecked(___________x_xxxxx_xx_x context) => DesktopMainWindow.Current.WindowState == WindowState.FullScreen;
		protected override void OnExecute(___________x_xxxxx_xx_x context)
		{
			_x_xx__xx__x_xxx___x_xx_.Platform.ToggleFullScreen(DesktopMainWindow.Current);
		}
	}
}
