/*
 * Sets the Plex to Normal mode whenever a Plex exists. This is the only view-mode change here that
 * shows no undo notice. IsChecked treats both Normal and Outline as checked.
 */
using WelreLio._xx_x_____x___x;
using WelreLio._xxxx_x;
using WelreLio._xxxx_xx_______________x_x;
using WelreLio._____xx___x__x__xxxxxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
	[_xx__xxx______x_____x_xx("View.Normal")]
	public class NormalViewCommand : ____xx___x__x__xxxxxxx__
	{
		public override bool CanExecute(___________x_xxxxx_xx_x context)
		{
			return ____xx___x__x__xxxxxxx__.HasPlex;
		}
		public override bool IsChecked(___________x_xxxxx_xx_x context)
		{
			// Both Normal and Outline count as checked, so this item stays ticked while Outline
			// mode is active.
			return ____xx___x__x__xxxxxxx__.HasPlex && (____xx___x__x__xxxxxxx__.Plex.__xx_xxxx_x___xxx_xxx_xx.ViewMode ==
			                                  (WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes.Normal) ||
			                                  (____xx___x__x__xxxxxxx__.Plex.__xx_xxxx_x___xxx_xxx_xx.ViewMode ==
			                                   (WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes.Outline)));
		}
		protected override void OnExecute(___________x_xxxxx_xx_x context)
		{
			// No undo notice is shown here, unlike the other view-mode commands.
			____xx___x__x__xxxxxxx__.Plex._xx_xx_xx____xx__xxx_x_x(WelreLio._xx_x_____x___x.__x_xxx___x____x__xx_xxx.PlexViewModes.Normal);
		}
	}
}
