/*
 * Adds the press start position, so a release handler can compare it with the point where the
 * pointer was released.
 */
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
	public class PointerReleaseEventArgs : PointerPressEventArgs
	{
		public double StartX;

		public double StartY;

		public PointerReleaseEventArgs(double x, double y, double startX, double startY, int button)
			: base(x, y, button)
		{
			X = x;
			Y = y;
			StartX = startX;
			StartY = startY;
		}
	}
}
