/*
 * Names integration kinds numbered 1 to 5, ending with Other.
 */
namespace WelreLio.Core.Enums;

public enum IntegrationType
{
    Calendar = 1,
    Map = 2,
    Weather = 3,
    Link = 4,
    Other = 5,
}
