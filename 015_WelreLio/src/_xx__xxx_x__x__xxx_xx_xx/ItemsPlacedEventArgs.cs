/*
 * Bundles a point, a list of items and an alternate flag for event handlers, plus a writable
 * Handled flag.
 */
using System;
using System.Collections.Generic;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class ItemsPlacedEventArgs : EventArgs
    {
        public Point Location;
        public List<__xx_x___x_x__xx__x__> Items;
        public bool Handled;
        public bool Alternate;

        public ItemsPlacedEventArgs(Point location, List<__xx_x___x_x__xx__x__> items, bool alternate)
        {
            Location = location;
            // The list is stored by reference, not copied.
            Items = items;
            Alternate = alternate;
            // Starts false for each new instance; handlers may set it.
            Handled = false;
        }
    }
}
