/*
 * Declares a filter contract taking an owner id, results, a by-ref id-to-int cache, a limit, a
 * cancellation source and an optional flag, plus constant 14.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace WelreLio.__x_xx_x__xx_x___xx____x
{
    public interface ISearchResultAccessControlFilter
    {
        List<WelreLio.Search.SearchResult> FilterResults(Guid ownerId, List<WelreLio.Search.SearchResult> results, ref Dictionary<Guid, int> accessCache, int limit, CancellationTokenSource cancellationSource, bool? option = null);
    }

    public static class SearchVersion
    {
        public const int Major = 14;
    }
}
