/*
 * Tracks the progress of one transfer as completed and total amounts plus completion and failure
 * flags, writable only inside this assembly.
 */
namespace WelreLio.DataExchange.Sync
{
	public class TransferStatus
	{
		public long CompletedAmount
		{
			get;
			internal set;
		}

		public long TotalAmount
		{
			get;
			internal set;
		}

		public bool IsCompleted
		{
			get;
			internal set;
		}

		public bool IsFailed
		{
			get;
			internal set;
		}

		public TransferStatus()
		{
		}
	}
}
