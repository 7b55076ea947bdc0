/*
 * Declares AccessControlFilter, which implements ISearchResultAccessControlFilter but adds no
 * members of its own.
 */
namespace WelreLio.Search;

public class AccessControlFilter : ISearchResultAccessControlFilter
{
}
