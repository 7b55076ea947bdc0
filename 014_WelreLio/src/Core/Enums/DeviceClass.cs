/*
 * Separates mobile from desktop devices, with Mobile as the zero default.
 */
namespace WelreLio.Core.Enums;

public enum DeviceClass
{
    Mobile = 0,
    Desktop = 1,
}
