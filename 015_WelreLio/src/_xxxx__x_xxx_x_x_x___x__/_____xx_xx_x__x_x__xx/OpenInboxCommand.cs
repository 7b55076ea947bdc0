/*
 * Opens the inbox note window for the signed-in, non-guest user. It brings the tool window to the
 * front and creates a NoteWindow owned by the main window's frame member. It then places the
 * window at the top-right of the screen area returned for that frame, just below the title-bar
 * offset, shows it, and passes the user id on.
 */
using WelreLio._xxxx_x;
using WelreLio._xxxx_x_xx_x__xx__xx__x_____;
using WelreLio._xxxx_.__xxx__x_x____xxx__;
using WelreLio._xxxx_xx_______________x_x;
using WelreLio._____xx___x__x__xxxxxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
	[_xx__xxx______x_____x_xx("View.OpenInbox")]
	public class OpenInboxCommand : ____xx___x__x__xxxxxxx__
	{
		/// <summary>
		/// A null Current or null id makes the `== true` test fail, so CanExecute returns false.
		/// The second test also excludes the guest id.
		/// </summary>
		public override bool CanExecute(___________x_xxxxx_xx_x context)
			=> DesktopMainWindow.Current?.CurrentUserId.HasValue == true
			   && DesktopMainWindow.Current?.CurrentUserId != WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx.GuestUserId;
		protected override void OnExecute(___________x_xxxxx_xx_x context)
		{
			ToolWindow.BringToFront();
			var frame = DesktopMainWindow.Current._xxx_____xxxx__xx_xx__;
			var inbox = new NoteWindow(frame, DesktopMainWindow.Current.CurrentUserId.Value);
			var screen = _x_xx__xx__x_xxx___x_xx_.Platform._x__xx_xx_x______x_xx_x_(frame);
			// The x position is the right edge minus the window width. For example, Right 1920 and
			// Width 400 give x = 1520, and y is the screen top plus the TitleBar value.
			var location = new Point(screen.Right - inbox.Width, screen.Top + TitleBar.__x_x_x_xxx_xx____xx___);
			inbox.Location = location;
			inbox.Show();
			_x_xx__xx__x_xxx___x_xx_.__xx___xxxx__xxx__x_._xxx_xxxx_xx_x__xx______(DesktopMainWindow.Current.CurrentUserId.Value);
		}
	}
}
