/*
 * Event payload that takes two Guid identifiers, an item, a position, a kind, a count and details
 * once through its constructor and exposes them as get-only properties.
 */
using System;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_;
using WelreLio.___x_xx_xx_xx_xx_x___x__;

namespace WelreLio.___x_xx_xx_xx_xx_x___x__.______xxx___xx___x_____;

public class ItemChangedEventArgs : EventArgs
{
    public Guid SourceId { get; }
    public Guid TargetId { get; }
    public ___xxx__xx_xxxxx__x__x Item { get; }
    public int Position { get; }
    public _x__xx_xxxx___x_x_xx____ Kind { get; }
    public int Count { get; }
    public _xx_xx_______x_x__x_x Details { get; }

    /// <summary>
    /// Copies each argument into its property unchanged and checks nothing, so a null item or
    /// details, an empty Guid, or a negative position or count comes through as passed.
    /// </summary>
    public ItemChangedEventArgs(Guid sourceId, Guid targetId, ___xxx__xx_xxxxx__x__x item, int position, _x__xx_xxxx___x_x_xx____ kind, int count, _xx_xx_______x_x__x_x details)
    {
        SourceId = sourceId;
        TargetId = targetId;
        Item = item;
        Position = position;
        Kind = kind;
        Count = count;
        Details = details;
    }
}
