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

		public Guid BrainId
		{
			get
			{
				return this.ReceivingTarget._x_x_x_x____x_____x___x_;
			}
		}

		public ____xxxxx_xxxx_____xxx ReceivingTarget
		{
			get;
		}

		public ScopingRestriction ScopingRestriction
		{
			get;
		}

		private SyncRequest(Guid exchangeId, ____xxxxx_xxxx_____xxx receivingTarget, ScopingRestriction scopingRestriction, List<Guid> commonSyncPoints)
		{
			this.ExchangeId = exchangeId;
			this.ReceivingTarget = receivingTarget;
			this.ScopingRestriction = scopingRestriction;
			this.CommonSyncPoints = commonSyncPoints;
		}

		public static SyncRequest CreateUnrestricted(____xxxxx_xxxx_____xxx receivingTarget)
		{
			ScopingRestriction restriction = new ScopingRestriction
			{
				BrainId = receivingTarget._x_x_x_x____x_____x___x_,
				WindowOpenDateTime = DateTime.MinValue,
				WindowCloseDateTime = DateTime.MaxValue
			};
			return new SyncRequest(WelreLio._xxx__xxx__xx__x__x_xxxx._xx_xx_xx_xxxx_x___xx__._x_xxxx_____x_xx__xx_x__(), receivingTarget, restriction, new List<Guid>());
		}

		public static SyncRequest FromSyncJob(ISyncJob syncJob, List<Guid> commonSyncPoints)
		{
			return new SyncRequest(syncJob._xxxxxxx__xxx_x_x__xx_xx, syncJob.__xx_x___xxx_xxxxxx_xx__, syncJob.____xx_xx__x_x_x___xxxxx, commonSyncPoints);
		}
	}
}
