/*
 * Values 1 to 3 only; an unset field holds unnamed zero.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind05
    {
        Value1 = 1,
        Value2 = 2,
        Value3 = 3,
    }
}
