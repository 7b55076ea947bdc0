/*
 * Three values from 0 to 2; Value0 is the default.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind04
    {
        Value0 = 0,
        Value1 = 1,
        Value2 = 2,
    }
}
