/*
 * Two orientations; Horizontal is 0 and so is the default.
 */
namespace WelreLio.Core.Enums
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }
}
