/*
 * Seven values numbered 0 to 6; Value0 is the default.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind21
    {
        Value0 = 0,
        Value1 = 1,
        Value2 = 2,
        Value3 = 3,
        Value4 = 4,
        Value5 = 5,
        Value6 = 6,
    }
}
