/*
 * Names seven numbered stages, with None at zero as the default.
 */
namespace WelreLio.Core.Enums;

public enum Stage
{
	None = 0,
	Stage1 = 1,
	Stage2 = 2,
	Stage3 = 3,
	Stage4 = 4,
	Stage5 = 5,
	Stage6 = 6,
	Stage7 = 7,
}
