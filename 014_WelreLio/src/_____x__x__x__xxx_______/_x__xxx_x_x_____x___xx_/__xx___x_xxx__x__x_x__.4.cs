/*
 * Adds lookups over entity entries that are grouped by entity CLR type and reached through an
 * indexer keyed by Type. Each lookup indexes that group, then filters it by entity Id or by
 * EntityState. Entities are cast to the shared base type that exposes Id, or to the requested T.
 */
namespace WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

    public sealed partial class __xx___x_xxx__x__x_x__ : IDisposable
    {
        internal sealed partial class _x_xxx_xxxxxxxxx__xx_x_
        {
            /// <summary>
            /// Returns the entity of type T whose Id matches, or default(T) when none does.
            /// SingleOrDefault throws InvalidOperationException if two entries in the group share
            /// the Id.
            /// </summary>
            public T _x___xx__xx_xx_x_xxx_<T>(Guid id)
                where T : ___x__x_x_xxx___xx___x_x
            {
                T @default = default;
                var entry = _x_xx__x___xx_xx_x_xx___[typeof(T)]
                    .SingleOrDefault(candidate => ((T)candidate.Entity).Id == id);
                if (entry != null)
                {
                    @default = (T)entry.Entity;
                }

                return @default;
            }

            /// <summary>
            /// Runtime-type counterpart of the generic lookup that returns the EntityEntry itself,
            /// so callers can read its State. It returns null when no entry matches.
            /// </summary>
            public EntityEntry _x___xx__xx_xx_x_xxx_(Type entityType, Guid id)
            {
                return _x_xx__x___xx_xx_x_xx___[entityType]
                    .SingleOrDefault(candidate => ((___x__x_x_xxx___xx___x_x)candidate.Entity).Id == id);
            }

            /// <summary>
            /// Lazy iterator, so the filter runs only when enumerated. With no states passed it
            /// yields nothing; passing Added and Modified yields entities in either state.
            /// </summary>
            public IEnumerable<T> __x__x_x__x_____x__x_<T>(params EntityState[] states)
                where T : ___x__x_x_xxx___xx___x_x
            {
                List<EntityEntry> entries = _x_xx__x___xx_xx_x_xx___[typeof(T)];
                foreach (EntityEntry entry in
                    entries.Where(candidate => states.Contains(candidate.State)))
                {
                    yield return (T)entry.Entity;
                }
            }

            /// <summary>
            /// True only when a matching entry is in the Deleted state, so an entity tracked as
            /// Modified with the same Id gives false.
            /// </summary>
            public bool _______xxxx_x_xxx___xx__<T>(Guid id)
                where T : ___x__x_x_xxx___xx___x_x
            {
                return _x_xx__x___xx_xx_x_xx___[typeof(T)].Any(candidate => candidate.State == EntityState.Deleted && ((T)candidate.Entity).Id == id);
            }
        }
    }
}
