/*
 * Base class for entities identified by a Guid Id, which is both a required data-contract member
 * and the key column; equality and hashing use only that Id.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace WelreLio.CaptureExtension.Models
{
    [DataContract]
    public abstract class EntityRecord : IEquatable<EntityRecord>
    {
        [DataMember(Name = "Id", IsRequired = true)]
        [Key, Column("Id")]
        public Guid Id { get; set; }

        public override bool Equals(object? obj) 
            => Equals(obj as EntityRecord);
        public bool Equals(EntityRecord? other)
        {
            if (other is null) return false;
            // Other properties are ignored, so instances of different derived types with the same
            // Id compare equal.
            return (Id == other.Id);
        }

        public override int GetHashCode() => Id.GetHashCode();
    }
}
