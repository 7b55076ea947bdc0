/*
 * Values 0 to 2, with the default being Value0.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind37
    {
        Value0 = 0,
        Value1 = 1,
        Value2 = 2,
    }
}
