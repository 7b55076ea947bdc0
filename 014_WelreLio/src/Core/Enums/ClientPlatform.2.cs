/*
 * Names the client platforms as fixed integers: mobile, web and desktop.
 */
namespace WelreLio.Core.Enums;

public enum ClientPlatform
{
    Mobile = 0,
	Web = 1,
	Desktop = 2,
	
}
