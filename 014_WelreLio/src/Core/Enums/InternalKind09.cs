/*
 * Values run 0 to 14 without gaps, then jump to 100, so a range check that stops at 14 leaves out
 * Value100.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind09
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
        Value9 = 9,
        Value10 = 10,
        Value11 = 11,
        Value12 = 12,
        Value13 = 13,
        Value14 = 14,
        Value100 = 100,
    }
}
