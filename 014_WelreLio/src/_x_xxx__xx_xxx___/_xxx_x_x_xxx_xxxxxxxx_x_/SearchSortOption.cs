/*
 * Sets the order of search results; Relevance is zero, the default.
 */
namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum SearchSortOption
    {
        Relevance = 0,
        Alphabetical = 1,
        RecentlyModified = 2
    }
}
