/*
 * Zooms by 1.1. When the first flag is true, it passes the factor to a Plex method. Otherwise,
 * when the second flag is true, it multiplies a property of another member instead.
 */
using WelreLio._xx_x_____x___x;
using WelreLio._xxxx_x;
using WelreLio._xxxx_xx_______________x_x;
using WelreLio._____xx___x__x__xxxxxxx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
	[_xx__xxx______x_____x_xx("View.PlexZoomIn")]
	public class PlexZoomInCommand : ____xx___x__x__xxxxxxx__
	{
		/// <summary>
		/// Zoom-out divides by this same constant. Three zoom-ins take 1.0 to about 1.331.
		/// </summary>
		public const float ZoomFactor = 1.1f;
		public override bool CanExecute(___________x_xxxxx_xx_x context)
		{
			return ____xx___x__x__xxxxxxx__.___xxxxxx____xx_x___xx_ || ____xx___x__x__xxxxxxx__.__x_xx_xx_x_xx_xxx___xx;
		}
		protected override void OnExecute(___________x_xxxxx_xx_x context)
		{
			if (____xx___x__x__xxxxxxx__.___xxxxxx____xx_x___xx_)
			{
				____xx___x__x__xxxxxxx__.Plex.__x_xx___xxxx__x_xx_____(ZoomFactor);
				// The return ensures only one target zooms, even when both flags are true.
				return;
			}
			if (____xx___x__x__xxxxxxx__.__x_xx_xx_x_xx_xxx___xx)
				____xx___x__x__xxxxxxx__._xx_xx_x___x__x_x__xx._xx___x__x_xx_x__x_x___x *= ZoomFactor;
		}
	}
}
