/*
 * Declares one filtering method over a result list, taking an owner id, a by-ref cache, a count
 * limit and a cancellation source.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using WelreLio.____xx__x__x__x__x;

namespace WelreLio._xxxx_x_xx__xxx_xx__xx_x
{
    public interface ISearchResultAccessControlFilter
    {
        List<_xxx___x__xx_______x> _____xx_x__xxx_x_x_x(Guid ownerId, List<_xxx___x__xx_______x> results, ref Dictionary<Guid, int> accessCache, int maxCount, CancellationTokenSource cancellation, bool? option = default);
    }
}
