/*
 * Presentation toggle that flips IsFullScreen on the current main window. Each query returns false
 * when no window exists.
 */
using WelreLio._xx_x_____x___x;
using WelreLio._xxxx_x;
using WelreLio._xxxx_xx_______________x_x;
using WelreLio._____xx___x__x__xxxxxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
	[_xx__xxx______x_____x_xx("View.PresenationMode")]
	public class PresentationModeCommand : ____xx___x__x__xxxxxxx__
	{
		public override bool CanExecute(___________x_xxxxx_xx_x context)
			=> DesktopMainWindow.Current != null;
		public override bool IsVisible(___________x_xxxxx_xx_x context)
			=> DesktopMainWindow.Current != null;
		public override bool IsChecked(___________x_xxxxx_xx_x context)
			=> DesktopMainWindow.Current != null && DesktopMainWindow.Current.IsFullScreen;
		protected override void OnExecute(___________x_xxxxx_xx_x context)
		{
			// OnExecute has no null check of its own, so it relies on CanExecute having returned
			// true first.
			DesktopMainWindow.Current.IsFullScreen = !DesktopMainWindow
				.Current.IsFullScreen;
		}
	}
}
