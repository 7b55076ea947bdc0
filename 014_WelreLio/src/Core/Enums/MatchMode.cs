/*
 * Text match modes 0 to 2, with Exact as the default.
 */
namespace WelreLio.Core.Enums
{
    public enum MatchMode
    {
        Exact = 0,
        StartsWith = 1,
        Contains = 2
    }
}
