/*
 * Implements ISearchResultAccessControlFilter with a class body that declares no members of its
 * own.
 */
namespace WelreLio.Search
{
    public class DefaultSearchResultAccessControlFilter : ISearchResultAccessControlFilter
    {
    }
}
