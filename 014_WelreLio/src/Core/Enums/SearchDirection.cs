/*
 * Names search directions, forward, backward and IfAvailable, numbered 1 to 3.
 */
namespace WelreLio.Core.Enums;

public enum SearchDirection
{
	Forward = 1,
	Backward = 2,
	IfAvailable = 3,
}
