/*
 * Five values from 1 to 5; zero matches no member.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind28
    {
        Value1 = 1,
        Value2 = 2,
        Value3 = 3,
        Value4 = 4,
        Value5 = 5,
    }
}
