/*
 * Immutable record of a sync point's id, creation time and optional close time, each set once by
 * the constructor.
 */
using System;

namespace WelreLio.DataExchange.Sync
{
	internal sealed class SyncPointInfo
	{
		public Guid Id
		{
			get;
		}

		public DateTime CreatedDateTime
		{
			get;
		}

		public DateTime? ClosedDateTime
		{
			get;
		}

		public SyncPointInfo(Guid id, DateTime createdDateTime, DateTime? closedDateTime)
		{
			this.Id = id;
			this.CreatedDateTime = createdDateTime;
			this.ClosedDateTime = closedDateTime;
		}
	}
}
