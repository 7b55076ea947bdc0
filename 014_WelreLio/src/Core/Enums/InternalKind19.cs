/*
 * Declared as 4, 2, 1, but Enum.GetValues returns them sorted 1, 2, 4.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind19
    {
        Value4 = 4,
        Value2 = 2,
        Value1 = 1,
    }
}
