/*
 * Sets a layout's direction, horizontal at zero or vertical.
 */
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace WelreLio.Core.Enums;

public enum LayoutOrientation
{
	Horizontal = 0,
	Vertical = 1,
}
