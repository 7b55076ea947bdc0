/*
 * Declares a class that implements ISearchResultAccessControlFilter without adding members of its
 * own.
 */
namespace WelreLio.Crawling;

public class SearchResultAccessFilter : ISearchResultAccessControlFilter
    {
    }
