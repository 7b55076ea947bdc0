/*
 * Bundles what one sync exchange needs: an exchange id, the receiving brain, its sync window and
 * the common sync point ids. The constructor is private, so instances come only from the two
 * factories. The exchange id also serves as the log job id.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.DataExchange.Sync
{
	public class SyncRequest : IDataExchangeLoggable
	{
		public List<Guid> CommonSyncPoints
		{
			get;
		}

		public Guid ExchangeId
		{
			get;
		}

		Guid IDataExchangeLoggable.JobId => ExchangeId;

		public Guid BrainId
		{
			get
			{
				// Read from ReceivingTarget on every call rather than stored.
				return this.ReceivingTarget.Id;
			}
		}

		public WelreLio.Synchronization.DataExchange.BrainInfo ReceivingTarget
		{
			get;
		}

		public WelreLio.Synchronization.DataExchange.SyncWindow ScopingRestriction
		{
			get;
		}

		private SyncRequest(Guid exchangeId, WelreLio.Synchronization.DataExchange.BrainInfo receivingTarget, WelreLio.Synchronization.DataExchange.SyncWindow scopingRestriction, List<Guid> commonSyncPoints)
		{
			this.ExchangeId = exchangeId;
			this.ReceivingTarget = receivingTarget;
			this.ScopingRestriction = scopingRestriction;
			this.CommonSyncPoints = commonSyncPoints;
		}

		public static SyncRequest CreateUnrestricted(WelreLio.Synchronization.DataExchange.BrainInfo receivingTarget)
		{
			// A window from DateTime.MinValue to DateTime.MaxValue excludes no timestamp. The
			// request also gets a fresh sequential Guid and no common sync points.
			var restriction = new WelreLio.Synchronization.DataExchange.SyncWindow
			{
				BrainId = receivingTarget.Id,
				WindowOpenDateTime = DateTime.MinValue,
				WindowCloseDateTime = DateTime.MaxValue
			};
			return new SyncRequest(WelreLio.Utilities.SequentialGuid.NewGuid(), receivingTarget, restriction, new List<Guid>());
		}

		public static SyncRequest FromSyncJob(WelreLio.Synchronization.DataExchange.ISyncJob syncJob, List<Guid> commonSyncPoints)
		{
			// The caller's list is stored as is, so later changes to it show up in
			// CommonSyncPoints.
			return new SyncRequest(syncJob.JobId, syncJob.Brain, syncJob.SyncWindow, commonSyncPoints);
		}
	}
}
