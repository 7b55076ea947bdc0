/*
 * Looks up change-tracker entries that the nested class keeps grouped by CLR type, matching
 * entities by their Id and EntityState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;

namespace WelreLio.___xx_x_x_x_x__xx____x__.EntityFramework
{
	public sealed partial class _x_xx_x_xx_xx_xx__xx_x : IDisposable
	{
		internal sealed partial class ___xxxxxx__x__x__xxx_
		{
			public T FindAdded<T>(Guid id) where T : _x__x__xxxxxx_x__x_x
			{
				T result = default(T);
				// SingleOrDefault yields null when no Added entry matches and throws when two or
				// more do.
				EntityEntry entityEntry = _______xxxx_x__xxx__x___[typeof(T)].SingleOrDefault((EntityEntry entry) => entry.State == EntityState.Added && ((T)entry.Entity).Id == id);
				if (entityEntry != null)
				{
					result = (T)entityEntry.Entity;
				}
				return result;
			}

			public T Find<T>(Guid id) where T : _x__x__xxxxxx_x__x_x
			{
				T result = default(T);
				// Unlike FindAdded, matches entries in any state, Deleted included.
				EntityEntry entityEntry = _______xxxx_x__xxx__x___[typeof(T)].SingleOrDefault((EntityEntry entry) => ((T)entry.Entity).Id == id);
				if (entityEntry != null)
				{
					result = (T)entityEntry.Entity;
				}
				return result;
			}

			public EntityEntry Find(Type type, Guid id)
			{
				// Returns the entry rather than the entity, casting to the shared base type to
				// read Id.
				return (from entry in _______xxxx_x__xxx__x___[type]
					where ((_x__x__xxxxxx_x__x_x)entry.Entity).Id == id
					select entry).SingleOrDefault();
			}

			public IEnumerable<T> GetByState<T>(params EntityState[] states) where T : _x__x__xxxxxx_x__x_x
			{
				// Iterates lazily, so filtering runs only as the caller enumerates; an empty
				// states array yields nothing.
				foreach (EntityEntry item in _______xxxx_x__xxx__x___[typeof(T)].Where((EntityEntry entry) => states.Contains(entry.State)))
				{
					yield return (T)item.Entity;
				}
			}

			public bool IsDeleted<T>(Guid id) where T : _x__x__xxxxxx_x__x_x
			{
				// Any stops at the first Deleted match, so duplicate entries do not throw here as
				// they would in Find.
				return _______xxxx_x__xxx__x___[typeof(T)].Any((EntityEntry entry) => entry.State == EntityState.Deleted && ((T)entry.Entity).Id == id);
			}
		}
	}
}
