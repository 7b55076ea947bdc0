/*
 * Keeps a list of search results with a dictionary that maps each result id to its index in that
 * list, plus a static, writable MaxResults that starts at 100.
 */
using System;
using System.Collections.Generic;
namespace WelreLio.Search;

public class SearchResultSet
{
    public static int MaxResults = 100;

    public List<SearchResult> Results { get; set; }

    public Dictionary<Guid, int> ResultIndexById { get; set; }
}
