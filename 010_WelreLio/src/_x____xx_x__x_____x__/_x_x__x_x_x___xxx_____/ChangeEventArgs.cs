/*
 * Holds the details of one change as event data: the constructor copies its seven arguments into
 * get-only properties, so handlers read only the values fixed when the event was raised.
 */
namespace WelreLio._x____xx_x__x_____x__._x_x__x_x_x___xxx_____
{
    using System;

    public class ChangeEventArgs : EventArgs
    {
        public Guid BrainId { get; }
        public Guid ItemId { get; }
        public ___xxxxx____x_xxx_x_x__x Kind { get; }
        public int Index { get; }
        public _xx_xx_x___xxx_x_xx__._xx_xxx____x_x______xx_x Item { get; }
        public int Version { get; }
        public _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x__x__x_x_x_xx_x__x__x Detail { get; }

        public ChangeEventArgs(
            Guid brainId,
            Guid itemId,
            ___xxxxx____x_xxx_x_x__x kind,
            int index,
            _xx_xx_x___xxx_x_xx__._xx_xxx____x_x______xx_x item, 
            int version, 
            _xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._x__x__x_x_x_xx_x__x__x detail
            )
        {
            // Each argument is stored as given, with no checks, so a null item or detail and any
            // index or version pass through unchanged.
            BrainId = brainId;
            ItemId = itemId;
            Kind = kind;
            Index = index;
            Item = item;
            Version = version;
            Detail = detail;
        }
    }
}
