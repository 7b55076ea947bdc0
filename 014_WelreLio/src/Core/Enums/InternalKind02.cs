/*
 * Five values numbered 1 to 5; zero, the default, is unnamed.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind02
    {
        Value1 = 1,
        Value2 = 2,
        Value3 = 3,
        Value4 = 4,
        Value5 = 5,
    }
}
