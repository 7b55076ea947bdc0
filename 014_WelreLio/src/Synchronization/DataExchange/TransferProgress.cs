/*
 * Progress snapshot of a transfer: its byte counts and flags can be set only by code in the same
 * assembly, and other code just reads them.
 */
namespace WelreLio.Synchronization.DataExchange
{
   public class TransferProgress
   {
      public long BytesTransferred { get; internal set; }

      public long TotalBytes { get; internal set; }

      public bool IsCompleted { get; internal set; }

      public bool IsCancelled { get; internal set; }
   }
}
