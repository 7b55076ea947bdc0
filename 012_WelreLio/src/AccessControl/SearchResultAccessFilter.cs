/*
 * Declares a class implementing ISearchResultAccessControlFilter, with no members of its own.
 */
using System.Collections.Concurrent;


namespace WelreLio.AccessControl
{
    public class SearchResultAccessFilter : ISearchResultAccessControlFilter
    {
    }
}
