/*
 * Looks up entities in per-type collections of tracked entries by Id and EntityState, without
 * querying the database. The generic methods cast each matching entry's Entity to T.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using WelreLio.Data.Model;

namespace WelreLio.Data.Storage
{
	public sealed partial class UnitOfWork : IDisposable
	{
		internal sealed partial class PendingEntries
		{
			public T QueryPendingAddById<T>(Guid id) where T : Entity
			{
				T record = null;
				// SingleOrDefault throws if two added entries share the Id, and the method returns
				// null when none match.
				var existingEntityEntry = _x_x__xxxx_xxxx__x_x[typeof(T)].SingleOrDefault(x => x.State == EntityState.Added && ((T) x.Entity).Id == id);
				if (existingEntityEntry != null)
				{
					record = (T) existingEntityEntry.Entity;
				}

				return record;
			}

			public T QueryPendingById<T>(Guid id) where T : Entity
			{
				T record = null;
				// This matches any state, so an entry marked Deleted with this Id is returned as
				// well.
				var existingEntityEntry = _x_x__xxxx_xxxx__x_x[typeof(T)].SingleOrDefault(x => ((T) x.Entity).Id == id);
				if (existingEntityEntry != null)
				{
					record = (T) existingEntityEntry.Entity;
				}

				return record;
			}

			public EntityEntry QueryPendingById(Type type, Guid id)
			{
				return _x_x__xxxx_xxxx__x_x[type].SingleOrDefault(x => ((Entity) x.Entity).Id == id);
			}

			/// <summary>
			/// This is an iterator, so the filter runs only when the result is enumerated and
			/// reflects the entry states at that time.
			/// </summary>
			public IEnumerable<T> SegmentedByPendingStates<T>(params EntityState[] entityStates) where T : Entity
			{
				var entityEntries = _x_x__xxxx_xxxx__x_x[typeof(T)];
				foreach (var entityInfo in entityEntries.Where(x => entityStates.Contains(x.State)))
				{
					yield return (T) entityInfo.Entity;
				}
			}

			/// <summary>
			/// Returns true only if an entry with this Id is marked Deleted.
			/// </summary>
			public bool QueryPendingDeleteById<T>(Guid guid) where T : Entity
			{
				return _x_x__xxxx_xxxx__x_x[typeof(T)].Any(x => x.State == EntityState.Deleted && ((T) x.Entity).Id == guid);
			}
		}
	}
}
