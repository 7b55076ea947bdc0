/*
 * Two image quality levels; Standard is 0, so it is the default of an unset ImageQuality.
 */
namespace WelreLio.Core
{
    public enum ImageQuality
    {
        Standard = 0,
        High = 1,
    }
}
