/*
 * Marks one entity Id for eviction, with Delete telling removal apart from update.
 */
using System;
namespace WelreLio._x_xxx__xx_xxx___;

public struct EntityEviction
{
    public Guid Id { get; }
    public bool Delete { get; }

    public EntityEviction(Guid id, bool delete = false)
    {
        Id = id;
        Delete = delete;
    }

    /// <summary>
    /// Creates an EntityEviction from an Orion eviction entry.
    /// </summary>
    public static EntityEviction FromDto(Vulcan.Model.Orion.EvictorDto.EntityEvictionDto dto)
        => new(dto.Id, dto.Delete);

    /// <summary>
    /// Equality and hash use Id alone, so a HashSet holds one entry per Id whatever its Delete
    /// value.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is EntityEviction other && Id == other.Id;
    }

    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }
}
