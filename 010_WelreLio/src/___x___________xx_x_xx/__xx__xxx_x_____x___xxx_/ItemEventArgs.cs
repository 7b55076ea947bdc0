/*
 * Packages one item event as an EventArgs whose values are all fixed by the constructor: source
 * and target ids, a kind, an integer value, the item itself, its position and further details.
 */
using System;
using WelreLio._xx__x_x__xx_x___x_xx_;
using static WelreLio._xx__x_x__xxx___xxxxx__xxx__.__x_______xx_xxx_xxx;
using WelreLio._x_x____x___x_x_xx__xx.x___xxx_x_x___x;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx_x_x_x_xxxxxx_x_x_x;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;

namespace WelreLio.___x___________xx_x_xx.__xx__xxx_x_____x___xxx_ {
    public class ItemEventArgs : EventArgs {
        public Guid SourceId { get; }
        public Guid TargetId { get; }
        public _____x____xxx_xx_____xxx Kind { get; }
        public int Value { get; }
        public __xx_x_x_x_xxxxxx_x_x_x Item { get; }
        public int Position { get; }
        public _xxxxxxxxx_x_xxx_x_xxxx_ Details { get; }

        /// <summary>
        /// Every property is get-only, so this constructor is the only place they are set. No
        /// argument is checked, so values are stored exactly as given.
        /// </summary>
        public ItemEventArgs(Guid sourceId, Guid targetId, _____x____xxx_xx_____xxx kind, int value, __xx_x_x_x_xxxxxx_x_x_x item, int position, _xxxxxxxxx_x_xxx_x_xxxx_ details) {
            SourceId = sourceId;
            TargetId = targetId;
            Kind = kind;
            Value = value;
            Item = item;
            Position = position;
            Details = details;
        }
    }
}
