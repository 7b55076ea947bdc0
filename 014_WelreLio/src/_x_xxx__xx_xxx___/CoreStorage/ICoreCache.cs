/*
 * Declares a Guid-keyed cache with three separate stores: general entries, link entries and lists
 * of related ids. Each Store or Set call pairs with the Get call of the matching type.
 */
using System;
using System.Collections.Generic;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx;

namespace WelreLio._x_xxx__xx_xxx___.CoreStorage
{
    public interface ICoreCache
    {
        void StoreItem(WelreLio.Core.Model.Records.CacheEntry item);
        WelreLio.Core.Model.Records.CacheEntry GetItem(Guid id);

        void StoreRecord(WelreLio.Core.Model.Records.LinkCacheEntry record);
        WelreLio.Core.Model.Records.LinkCacheEntry GetRecord(Guid id);
        void SetRelatedIds(Guid id, List<Guid> relatedIds);
        List<Guid> GetRelatedIds(Guid id);
    }
}
