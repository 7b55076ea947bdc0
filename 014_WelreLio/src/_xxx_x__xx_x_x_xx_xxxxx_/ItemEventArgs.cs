/*
 * Event data carrying one client item, which is set in the constructor and read through the
 * getter-only Item property.
 */
using System;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
    public class ItemEventArgs : EventArgs
    {
        public WelreLio.Client.Model.ClientItem Item { get; }

        public ItemEventArgs(WelreLio.Client.Model.ClientItem item)
        {
            Item = item;
        }
    }
}
