/*
 * Two values, 1 and 2; zero is not a member.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind11
    {
        Value1 = 1,
        Value2 = 2,
    }
}
