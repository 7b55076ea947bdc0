/*
 * Names ten zoom levels whose numbers match their level, 1 to 10.
 */
namespace WelreLio.Core.Enums;

public enum ZoomLevel
{
	Level1 = 1,
	Level2 = 2,
	Level3 = 3,
	Level4 = 4,
	Level5 = 5,
	Level6 = 6,
	Level7 = 7,
	Level8 = 8,
	Level9 = 9,
	Level10 = 10,
}
