/*
 * Three values from 1 to 3; zero stays unnamed.
 */
namespace WelreLio.Core.Enums
{
    public enum InternalKind20
    {
        Value1 = 1,
        Value2 = 2,
        Value3 = 3,
    }
}
