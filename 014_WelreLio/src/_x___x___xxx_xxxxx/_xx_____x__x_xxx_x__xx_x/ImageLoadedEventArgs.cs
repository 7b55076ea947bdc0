/*
 * Carries the Id of the finished request to ImageLoaded handlers.
 */
namespace WelreLio._x___x___xxx_xxxxx._xx_____x__x_xxx_x__xx_x
{
	using System;

	public class ImageLoadedEventArgs : EventArgs
	{
		public Guid Id { get; set; }
	}
}
