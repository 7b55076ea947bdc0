using System;

namespace WelreLio._x_xxx__xx_xxx___._xx___xx_xxx___xxx_x___x
{
    /// <summary>
    /// Post passes in a callback, while Send enqueues a ready item. The immediate flag on Send
    /// controls whether the item skips normal queuing.
    /// </summary>
    public interface ICoreQueue
    {
        void Post(Action<WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx____x__xx_x_x__xxx> callback);
        void Send(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx____x__xx_x_x__xxx item, bool immediate);
    }
}
