namespace WelreLio.Search
{
    /// <summary>
    /// Declares no members of its own, so it adds nothing beyond what the interface requires.
    /// </summary>
    public partial class SearchResultAccessControlFilter : ISearchResultAccessControlFilter
    {
    }
}
