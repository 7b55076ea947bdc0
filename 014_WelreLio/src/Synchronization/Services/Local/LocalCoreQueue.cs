/*
 * Sends work items to two WorkerQueue instances, one for high-priority and one for normal items,
 * and both pass items to the single handler given to Start. Start must run before any Enqueue
 * call, because the queues are only created there.
 */
using System;
using WelreLio;
using WelreLio.Synchronization.Interfaces;
using WelreLio.Synchronization.Model;
using WelreLio.Synchronization.Model.Entities;
using WelreLio.Utilities;

namespace WelreLio.Synchronization.Services.Local
{
   public sealed class LocalCoreQueue : ICoreQueue
   {
      private WelreLio.Utilities.WorkerQueue<WelreLio.Synchronization.Model.Entities.QueueItem> _normalQueue;

      private WelreLio.Utilities.WorkerQueue<WelreLio.Synchronization.Model.Entities.QueueItem> _priorityQueue;

      public void Start(System.Action<WelreLio.Synchronization.Model.Entities.QueueItem> handler)
      {
         // Only the normal queue is checked, since Start sets both queues together. A second Start
         // throws instead of replacing the queues.
         if (_normalQueue != null)
         {
            throw new Exception(DecodeString("¥\u008C\u009A\u0095l~1y{B\rRR.,48)\u000B\0\u001C\u001Båíý¶õÅÅÖÕ¥µîøü\u008A\u009EÑ\u0099luktxZ\nT@V59'z", "\u0013ô¼\""));
         }

         _normalQueue = new WelreLio.Utilities.WorkerQueue<WelreLio.Synchronization.Model.Entities.QueueItem>(1, handler);
         _priorityQueue = new WelreLio.Utilities.WorkerQueue<WelreLio.Synchronization.Model.Entities.QueueItem>(1, handler);
      }

      public void Enqueue(WelreLio.Synchronization.Model.Entities.QueueItem item, bool isHighPriority)
      {
         // Before Start both fields are null, so Enqueue throws NullReferenceException.
         if (isHighPriority)
         {
            _priorityQueue.Enqueue(item);
         }
         else
         {
            _normalQueue.Enqueue(item);
         }
      }

      /// <summary>
      /// Same XOR decoding as in DataExchangeConstants, used here only for the message of the
      /// exception in Start.
      /// </summary>
      private static string DecodeString(string encoded, string key)
      {
         char e = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] s = encoded.ToCharArray();
         for (int t = 0; t < s.Length; t++)
         {
            s[t] = (char)(s[t] ^ (e + t * 7) % 255);
         }

         return new string(s);
      }
   }
}
