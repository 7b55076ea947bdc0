/*
 * Groups items in a list with a Guid-to-int index map; nothing here enforces MaxItems.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    public class ItemBatch
    {
        public static int MaxItems = 100;

        public List<___x___xxxx_______xx_x> Items { get; set; }

        public Dictionary<Guid, int> ItemIndexes { get; set; }
    }
}
