using System;
using WelreLio._xxxxx_xxxx__x_xx____x;

namespace WelreLio._x__xx_____x____xx_xx_x_._x_x_x____xx___xxx_x_x;

/// <summary>
/// Immutable: every property is get-only and set once in the constructor, so subscribers can share
/// one instance without copying it.
/// </summary>
public class ItemChangedEventArgs : EventArgs
{
    public Guid SourceId { get; }
    public Guid TargetId { get; }
    public _xx_xxxx_xxx____x_x___x_ ChangeKind { get; }
    public int Position { get; }
    public _x_xx_x_xxx_x_xxxxxx_x_x Category { get; }
    public int Count { get; }
    public __x__xx__x_xxxxxx_xx__x._x_xx__x_x___xxx____xxx_ State { get; }

    /// <summary>
    /// Arguments are stored as given, with no null, empty-id or range checks on position or count.
    /// </summary>
    public ItemChangedEventArgs(
        Guid sourceId, 
        Guid targetId, 
        _xx_xxxx_xxx____x_x___x_ changeKind, 
        int position,
        _x_xx_x_xxx_x_xxxxxx_x_x category,
        int count,
        __x__xx__x_xxxxxx_xx__x._x_xx__x_x___xxx____xxx_ state
    )
    {
        SourceId = sourceId;
        TargetId = targetId;
        ChangeKind = changeKind;
        Position = position;
        Category = category;
        Count = count;
        State = state;
    }
}
