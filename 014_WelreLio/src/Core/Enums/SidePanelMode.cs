/*
 * Chooses side panel content; Hidden is zero, so an unset value is Hidden.
 */
namespace WelreLio.Core.Enums;

public enum SidePanelMode
{
	Hidden = 0,
	Favorites = 1,
	History = 2,
	Tape = 3,
}
