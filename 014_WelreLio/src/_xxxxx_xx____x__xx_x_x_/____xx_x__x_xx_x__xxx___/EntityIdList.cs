/*
 * Wraps a caller-supplied list of entity ids, stored by reference rather than copied.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._xxxxx_xx____x__xx_x_x_.____xx_x__x_xx_x__xxx___
{
    public sealed class EntityIdList
    {
        public List<Guid> EntityIds { get; }

        public EntityIdList(List<Guid> entityIds)
        {
            this.EntityIds = entityIds;
        }
    }

}
