/*
 * Link kinds; Child is 1, so Parent, Jump and Neighbor follow as 2 to 4.
 */
namespace WelreLio.Core.Enums
{
    public enum LinkKind
    {
        Child = 1,
        Parent,
        Jump,
        Neighbor
    }
}
