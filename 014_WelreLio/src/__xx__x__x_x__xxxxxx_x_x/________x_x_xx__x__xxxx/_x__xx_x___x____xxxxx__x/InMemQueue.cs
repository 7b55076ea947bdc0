using System;

namespace WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx._x__xx_x___x____xxxxx__x
{
    public sealed class InMemQueue : WelreLio.Synchronization.Interfaces.ICoreQueue
    {
        private WelreLio.Utilities.WorkerQueue<WelreLio.Synchronization.Model.Entities.QueueItem> _normalQueue;

        private WelreLio.Utilities.WorkerQueue<WelreLio.Synchronization.Model.Entities.QueueItem> _priorityQueue;

        public void Start(Action<WelreLio.Synchronization.Model.Entities.QueueItem> handler)
        {
            if (_normalQueue != null)
            {
                throw new Exception(DecodeString("eLZU-=p6:\u0001L\u0015\u0013ííëùêÊÇÝØ¤¢¼õ´\u0082\u0084\u0095\u0094eu.8<J^\u0011YS4(5?\u001BI\u0015\u000F\u0017öøà»", ""));
            }

            _normalQueue = new WelreLio.Utilities.WorkerQueue<WelreLio.Synchronization.Model.Entities.QueueItem>(1, handler);
            _priorityQueue = new WelreLio.Utilities.WorkerQueue<WelreLio.Synchronization.Model.Entities.QueueItem>(1, handler);
        }

        public void Enqueue(WelreLio.Synchronization.Model.Entities.QueueItem item, bool highPriority)
        {
            if (highPriority)
            {
                _priorityQueue.Enqueue(item);
                return;
            }

            _normalQueue.Enqueue(item);
        }

        private static string DecodeString(string value, string key)
        {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = value.ToCharArray();
            for (int t = 0; t < s.Length; t++)
            {
                s[t] = (char)(s[t] ^ ((e + t * 7) % 255));
            }

            return new string(s);
        }
    }
}
