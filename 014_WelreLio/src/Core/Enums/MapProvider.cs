/*
 * Names map providers; Unknown is 1, and no member is zero.
 */
namespace WelreLio.Core.Enums;

public enum MapProvider
{
    Unknown = 1,
    GoogleMaps = 2,
    AppleMaps = 3,
    BingMaps = 4,
    AndroidNative = 5,
    MacOSNative = 6,
    WindowsNative = 7,
}
