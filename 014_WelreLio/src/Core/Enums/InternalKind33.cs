/*
 * Eight values from 1 to 8; zero, the default, names nothing.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind33
    {
        Value1 = 1,
        Value2 = 2,
        Value3 = 3,
        Value4 = 4,
        Value5 = 5,
        Value6 = 6,
        Value7 = 7,
        Value8 = 8,
    }
}
