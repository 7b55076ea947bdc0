/*
 * Nine values from 0 to 8; each suffix equals the member's number.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind36
    {
        Value0 = 0,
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
