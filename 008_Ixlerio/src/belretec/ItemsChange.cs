/*
 * Bundles two integers, an arbitrary tag, a name and a list of integer-keyed entries into one
 * object whose fields are set once in the constructor.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.belretec
{
    public class ItemsChange
    {
        public readonly int FirstValue;
        public readonly int SecondValue;
        public readonly object Tag;
        public readonly string Name;
        public readonly List<Tuple<int, _x_x_xx____x___xxxx__xx_>> Items;

        public ItemsChange(int firstValue, int secondValue, object tag, string name, List<Tuple<int, _x_x_xx____x___xxxx__xx_>> items)
        {
            FirstValue = firstValue;
            SecondValue = secondValue;
            Tag = tag;
            Name = name;
            // The list reference is stored as given, so the caller can still change its contents
            // afterwards.
            Items = items;
        }
    }

}
