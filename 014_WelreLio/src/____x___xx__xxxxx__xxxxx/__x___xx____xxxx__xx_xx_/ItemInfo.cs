/*
 * Describes an item by its source, source size, id and kind, and carries an item id in event
 * arguments; the item's readiness is read from its source rather than stored.
 */
using System;

namespace WelreLio.____x___xx__xxxxx__xxxxx.__x___xx____xxxx__xx_xx_
{
    public struct ItemInfo
    {
        /// <summary>
        /// Default struct value with every property left at its type's default.
        /// </summary>
        public static readonly ItemInfo Empty = new ItemInfo();

        public WelreLio._xxxxx_xx____x__xx_x_x_._x___xx_xx___xx_x___xxx_ Source {get;set;}

        public CoreFx.System.Drawing.SizeF SourceSize { get; set; }

        public Guid Id { get; set; }

        public ___x___x___xx___xx_x_x_ Kind {get;set;}

        /// <summary>
        /// Evaluated on each read, so it follows the source's current state instead of a value
        /// captured when the item was built.
        /// </summary>
        public bool IsSourceReady { get {return Source.__xxx__x__x__x__x_xx; } }
    }

    public class ItemEventArgs : EventArgs
    {
        public Guid ItemId { get; set; }
    }
}
