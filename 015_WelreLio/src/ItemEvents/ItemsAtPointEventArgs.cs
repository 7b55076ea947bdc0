/*
 * Event data carrying a location, the items found there and an option flag; Handled is a public
 * field that handlers can set, and it starts false.
 */
using System;
using System.Collections.Generic;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using Xwt;

namespace WelreLio.ItemEvents
{
    public class ItemsAtPointEventArgs : EventArgs
    {
        public Point Location;
        /// <summary>
        /// Keeps the caller's list as passed; it may be null.
        /// </summary>
        public List<_xx_x__xxx_xx_xx_xxx__> Items;

        public bool Handled;
        public bool Option;

        public ItemsAtPointEventArgs(Point location, List<_xx_x__xxx_xx_xx_xxx__> items, bool option)
        {
            Location = location;
            Items = items;
            Option = option;
            Handled = false;
        }
    }
}
