/*
 * Canvas that requests the same width and height.
 */
using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______;

public class SquareCanvas : Canvas {
	public SquareCanvas(double size)
	{
		WidthRequest = HeightRequest = size;
	}
}
