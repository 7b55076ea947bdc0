namespace WelreLio
{
    /// <summary>
    /// The filter that search results pass through before they are shown, registered by the
    /// desktop front end. The search code holds it and calls no member on it, so it declares none.
    /// </summary>
    public interface ISearchResultAccessControlFilter
    {
    }
}
