using System;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx;

namespace WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_._x__xx_x____x_x__x___x_
{
    public sealed class _x_x_xx_x_xxx_x_xx___xx : WelreLio.Synchronization.Interfaces.ICoreQueue
    {
        private WelreLio.Utilities.WorkerQueue<WelreLio.Synchronization.Model.Entities.QueueItem> _queue;
        private WelreLio.Utilities.WorkerQueue<WelreLio.Synchronization.Model.Entities.QueueItem> _priorityQueue;

        public void Start(Action<WelreLio.Synchronization.Model.Entities.QueueItem> processor)
        {
            if (_queue != null)
            {
#pragma warning disable CA1303  // Do not pass literals as localized parameters
                throw new Exception(DecodeString("\u001291\u0008\u0002\0[ãíô·øÌÀÖÞ®¿¡º²\u0085\u008F\u0097\u008B!`nxyHN@\u0019mg'!|\u0002\u0006\u0003\u001D\u001Eâô´þÚÀÃÃÍä", "\tß H\u0014Ë\u0019z$·ÄKäë>\u0090"));
#pragma warning restore CA1303  // Do not pass literals as localized parameters
            }

            _queue = new WelreLio.Utilities.WorkerQueue<WelreLio.Synchronization.Model.Entities.QueueItem>(1, processor);
            _priorityQueue = new WelreLio.Utilities.WorkerQueue<WelreLio.Synchronization.Model.Entities.QueueItem>(1, processor);
        }

        public void Enqueue(WelreLio.Synchronization.Model.Entities.QueueItem workItem, bool isPriority)
        {
            if (isPriority)
            {
                _priorityQueue.Enqueue(workItem);
            }
            else
            {
                _queue.Enqueue(workItem);
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            char x = key[0];
            char y = key[1];
            char z = key[2];
            char w = key[3];
            char k = (char)(x + y + z + w);

            char[] val = encoded.ToCharArray();

            for (int i = 0; i < val.Length; i++)
            {
                val[i] = (char)(val[i] ^ ((k + (i * 7)) % 255));
            }

            return (new string(val));
        }
    }
}
