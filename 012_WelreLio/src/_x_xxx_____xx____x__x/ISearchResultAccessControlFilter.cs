/*
 * Declares a contract for narrowing a list of search results for one owner, given a result limit,
 * a cancellation source and access levels passed by reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using WelreLio._xx__xx___xxxx_x___x____;
namespace WelreLio._x_xxx_____xx____x__x
{
    public interface ISearchResultAccessControlFilter
    {
        public List<_xx___x_xxxx___xxx___x_x> FilterResults(Guid ownerId, List<_xx___x_xxxx___xxx___x_x> results, ref Dictionary<Guid, int> accessLevels, int limit, CancellationTokenSource cancellationTokenSource, bool? option = null);
    }
}
