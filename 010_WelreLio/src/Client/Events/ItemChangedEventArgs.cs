/*
 * Event payload describing one item change, holding the brain and item ids, the change kind, a
 * revision, the entity, a count and the sync operation, all set once in the constructor and
 * exposed through get-only properties.
 */
using System;

using WelreLio.Core.Entities;
using WelreLio.Core.Sync.Operations;

namespace WelreLio.Client.Events;

public class ItemChangedEventArgs : EventArgs
{
    public Guid BrainId { get; }
    public Guid ItemId { get; }
    public ChangeKind ChangeKind { get; }
    public int Revision { get; }
    public BrainEntity Entity { get; }
    public int Count { get; }
    public SyncOperation Operation { get; }

    /// <summary>
    /// Copies each argument into its property with no validation, so values arrive exactly as the
    /// caller passed them.
    /// </summary>
    public ItemChangedEventArgs(
        Guid brainId,
        Guid itemId,
        ChangeKind changeKind,
        int revision,
        BrainEntity entity,
        int count,
        SyncOperation operation)
    {
        BrainId = brainId;
        ItemId = itemId;
        ChangeKind = changeKind;
        Revision = revision;
        Entity = entity;
        Count = count;
        Operation = operation;
    }
}
