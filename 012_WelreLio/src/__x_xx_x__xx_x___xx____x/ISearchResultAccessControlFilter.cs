using System;
using System.Collections.Generic;
using System.Threading;

namespace WelreLio.__x_xx_x__xx_x___xx____x
{
    public interface ISearchResultAccessControlFilter
    {
        List<WelreLio.garvabex._xx___x_x_x_x___x___xxxx> FilterResults(Guid ownerId, List<WelreLio.garvabex._xx___x_x_x_x___x___xxxx> results, ref Dictionary<Guid, int> accessCache, int limit, CancellationTokenSource cancellationSource, bool? option = null);
    }

    public static class SearchVersion
    {
        public const int Major = 14;
    }
}
