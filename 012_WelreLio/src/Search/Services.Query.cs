/*
 * Adds an empty partial SearchResultAccessControlFilter declaration and TimedEntry, which pairs an
 * ItemKey with a DateTime.
 */
using System;
using WelreLio.Data;

namespace WelreLio.Search;

public partial class SearchResultAccessControlFilter : ISearchResultAccessControlFilter
{
}

public class TimedEntry
{
    public ItemKey Key { get; set; }
    public DateTime Timestamp { get; set; }
}
