/*
 * Values 0 to 3, with Value0 as the default.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind26
    {
        Value0 = 0,
        Value1 = 1,
        Value2 = 2,
        Value3 = 3,
    }
}
