/*
 * Gives entities a shared Guid key, mapped to the Id column and serialized as the required member
 * Id. Equality and hashing depend only on that key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;


namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;


[DataContract]
public abstract class EntityBase : IEquatable<EntityBase>
{

    [Key]
    [Column("Id")]
    [DataMember(Name = "Id", IsRequired = true)]
    public Guid Id { get; set; }

    /// <inheritdoc/>
    public override bool Equals(object? obj)
    {
        return Equals(obj as EntityBase);
    }

    /// <inheritdoc/>
    public bool Equals(EntityBase? other)
    {
        if (other == null) {
            return false;
        }

        // Instances of different subclasses that share an Id compare equal, and so do two entities
        // whose Id is still Guid.Empty.
        return Id == other.Id;
    }

    /// <inheritdoc/>
    public override int GetHashCode() { return Id.GetHashCode(); }
}
