/*
 * Event data naming the entity being activated by its id and its entity type.
 */
using System;
using WelreLio.Core.Model;

namespace WelreLio.Client
{
	public class ActivatingEventArgs : EventArgs
	{
		public readonly Guid Id;
		public readonly EntityType EntityType;

		public ActivatingEventArgs(Guid id, EntityType entityType)
		{
			this.Id = id;
			this.EntityType = entityType;
		}
	}
}
