namespace WelreLio.Search;

public partial class SearchResultAccessControlFilter : ISearchResultAccessControlFilter
{
}
