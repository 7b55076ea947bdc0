/*
 * Holds entity ids; the constructor stores the caller's list itself, so later changes by the
 * caller show through Ids.
 */
namespace WelreLio.DataExchange.Sync
{
    using System;
    using System.Collections.Generic;

    public sealed class EntityIdList
    {
        public List<Guid> Ids { get; }

        public EntityIdList(List<Guid> ids)
        {
            this.Ids = ids;
        }
    }
}
