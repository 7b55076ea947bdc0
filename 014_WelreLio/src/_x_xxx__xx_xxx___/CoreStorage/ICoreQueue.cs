/*
 * Declares a queue in which Post takes a per-item callback and Send submits one item.
 */
using System;

namespace WelreLio._x_xxx__xx_xxx___.CoreStorage
{
    public interface ICoreQueue
    {
        void Post(Action<WelreLio.Core.Model.Records.QueueItem> callback);
        void Send(WelreLio.Core.Model.Records.QueueItem item, bool immediate);
    }
}
