/*
 * An empty canvas that only requests the same width and height.
 */
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_
{
	public class Spacer : Canvas
	{
		public Spacer(double size)
		{
			base.WidthRequest = (base.HeightRequest = size);
		}
	}
}
