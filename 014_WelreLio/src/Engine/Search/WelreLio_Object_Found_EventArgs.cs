/*
 * Result holder for an object search: the item, a found flag, its bounds and an index.
 */
using System;

namespace WelreLio.Engine.Search
{
    public class WelreLio_Object_Found_EventArgs<T>
    {
        public T Item { get; set; }
        public bool Found { get; set; }
        public CoreFx.System.Drawing.Rectangle Bounds { get; set; }
        public int Index { get; set; }
    }
}
