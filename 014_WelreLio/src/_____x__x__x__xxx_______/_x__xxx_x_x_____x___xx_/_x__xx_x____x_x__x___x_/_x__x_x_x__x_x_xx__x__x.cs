using System;
using System.Collections.Generic;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx;

namespace WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_._x__xx_x____x_x__x___x_
{
    public sealed class _x__x_x_x__x_x_xx__x__x : WelreLio.Synchronization.Interfaces.ICoreCache
    {
        public void AddObjectRecord(WelreLio.Synchronization.Model.Entities.ObjectRecord item)
        {
            _itemsById.Set(item.Id, item);
        }

        public WelreLio.Synchronization.Model.Entities.ObjectRecord GetObjectRecord(Guid id)
        {
            return _itemsById.Get(id);
        }

        public void AddChangeRecord(WelreLio.Synchronization.Model.Entities.ChangeRecord detail)
        {
            _detailsById.Set(detail.Id, detail);
        }

        public WelreLio.Synchronization.Model.Entities.ChangeRecord GetChangeRecord(Guid id)
        {
            return _detailsById.Get(id);
        }

        public void SetRelatedIds(Guid id, List<Guid> ids)
        {
            _idListsById.Set(id, ids);
        }

        public List<Guid> GetRelatedIds(Guid id)
        {
            return _idListsById.GetValueOrDefault(id);
        }

        private readonly WelreLio.Utilities.LruCache<Guid, WelreLio.Synchronization.Model.Entities.ObjectRecord> _itemsById = new WelreLio.Utilities.LruCache<Guid, WelreLio.Synchronization.Model.Entities.ObjectRecord>();
        private readonly WelreLio.Utilities.LruCache<Guid, List<Guid>> _idListsById = new WelreLio.Utilities.LruCache<Guid, List<Guid>>();
        private readonly WelreLio.Utilities.LruCache<Guid, WelreLio.Synchronization.Model.Entities.ChangeRecord> _detailsById = new WelreLio.Utilities.LruCache<Guid, WelreLio.Synchronization.Model.Entities.ChangeRecord>();
    }
}
