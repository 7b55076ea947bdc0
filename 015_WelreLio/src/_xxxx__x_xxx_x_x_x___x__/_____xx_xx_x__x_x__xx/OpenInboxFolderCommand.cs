/*
 * Opens the current user's inbox folder in the system handler. It runs only for a signed-in,
 * non-guest user, and it creates the folder first if it is missing.
 */
using System.IO;
using WelreLio._xx_x_____x___x;
using WelreLio._xxxx_x;
using WelreLio._xxxx_xx_______________x_x;
using WelreLio._____xx___x__x__xxxxxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
	[_xx__xxx______x_____x_xx("View.OpenInboxFolder")]
	public class OpenInboxFolderCommand : ____xx___x__x__xxxxxxx__
	{
		/// <summary>
		/// CanExecute returns false when there is no window, no user id, or the guest id.
		/// </summary>
		public override bool CanExecute(___________x_xxxxx_xx_x context)
			=> DesktopMainWindow.Current?.CurrentUserId.HasValue == true
			   && DesktopMainWindow.Current?.CurrentUserId != WelreLio._xx_x_____x___x._xxx__x_x__xx_x_x_xxxx__.___x____xxxx_x_xxx____xx.GuestUserId;
		protected override void OnExecute(___________x_xxxxx_xx_x context)
		{
			var folderPath =
				_x_xx__xx__x_xxx___x_xx_.__xx___xxxx__xxx__x_.__x_x_x_x_x____x_xxx_xx_(
						DesktopMainWindow.Current.CurrentUserId.Value)
					.InboxFolderPath;
			// The folder is created first so that OpenPath always receives a directory that
			// exists.
			if (!Directory.Exists(folderPath))
				Directory.CreateDirectory(folderPath);
			_xx_x_x______x____xx__.OpenPath(folderPath);
		}
	}
}
