using System;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
    public class ItemEventArgs : EventArgs
    {
        public _xxxx_xxxxxx_x__xxxxx_x Item { get; }

        public ItemEventArgs(_xxxx_xxxxxx_x__xxxxx_x item)
        {
            Item = item;
        }
    }
}
