/*
 * Sort direction, with Ascending at 0 as the default.
 */
namespace WelreLio.Core.Enums
{
    public enum SortDirection
    {
        Ascending,
        Descending
    }
}
