/*
 * Four directions with implicit values, Up at 0 through Right at 3.
 */
namespace WelreLio.Core.Enums
{
    public enum LayoutDirection
    {
        Up,
        Down,
        Left,
        Right
    }
}
