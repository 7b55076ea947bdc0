/*
 * Three values from 1 to 3; zero has no name here.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind03
    {
        Value1 = 1,
        Value2 = 2,
        Value3 = 3,
    }
}
