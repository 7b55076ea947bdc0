namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

using _xxxxxx__x_xx_xx_xxx_x_x_x._xx__xxxx_xxxx_____x_xx__x_;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;


/// <summary>
/// Entities are equal when their Ids match, whatever their other values or derived type.
/// </summary>
[DataContract]
public abstract class EntityBase : IEquatable<EntityBase>
{
    [Key]
    [Column("Id")]
    [DataMember(Name = "Id", IsRequired = true)]
    public Guid Id { get; set; }

    public override bool Equals(object? obj)
    {
        return Equals(obj as EntityBase);
    }

    public bool Equals(EntityBase? other)
    {
        if (other == null)
        {
            return false;
        }
        return Id == other.Id;
    }

    /// <summary>
    /// Changing Id while the entity sits in a hash set or dictionary makes it unfindable there.
    /// </summary>
    public override int GetHashCode()
    {
        return Id.GetHashCode();
    }
}
