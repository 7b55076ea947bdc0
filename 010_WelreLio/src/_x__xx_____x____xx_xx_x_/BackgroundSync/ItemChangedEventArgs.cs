using System;
using WelreLio._xxxxx_xxxx__x_xx____x;

namespace WelreLio._x__xx_____x____xx_xx_x_.BackgroundSync;

/// <summary>
/// Immutable: every property is get-only and set once in the constructor, so subscribers can share
/// one instance without copying it.
/// </summary>
public class ItemChangedEventArgs : EventArgs
{
    public Guid SourceId { get; }
    public Guid TargetId { get; }
    public WelreLio.Client.Events.ItemChangeKind ChangeKind { get; }
    public int Position { get; }
    public WelreLio.Core.Enums.ItemKind Category { get; }
    public int Count { get; }
    public WelreLio.Client.Model.ItemState State { get; }

    /// <summary>
    /// Arguments are stored as given, with no null, empty-id or range checks on position or count.
    /// </summary>
    public ItemChangedEventArgs(
        Guid sourceId, 
        Guid targetId, 
        WelreLio.Client.Events.ItemChangeKind changeKind, 
        int position,
        WelreLio.Core.Enums.ItemKind category,
        int count,
        WelreLio.Client.Model.ItemState state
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
