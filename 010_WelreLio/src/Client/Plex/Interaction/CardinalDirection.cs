/*
 * Four compass directions for interaction code, with Unknown as the zero default.
 */
using WelreLio.Sys;
using WelreLio.Core;
using WelreLio.Core.Model;
using SkiaSharp;
using WelreLio.Client.Plex.Layouts;
using WelreLio.SkiaCommon;

namespace WelreLio.Client.Plex.Interaction
{
	public enum CardinalDirection
	{
		Unknown = 0,
		North,
		South,
		East,
		West
	}
}
