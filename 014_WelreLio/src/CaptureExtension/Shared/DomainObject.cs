using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace WelreLio.CaptureExtension.Shared
{
    /// <summary>
    /// Represents a domain object that is common to both client and server. Supports a code-first entity framework approach.
    /// </summary>
    [DataContract]
    public abstract class DomainObject : IEquatable<DomainObject>
    {
        /// <summary>
        /// Equals and GetHashCode use only Id. Instances of different derived types that share an
        /// Id therefore compare equal. Instances whose Id is still Guid.Empty all equal each other.
        /// </summary>
        [Key]
        [Column(nameof(Id))]
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        #region equality

        /// <inheritdoc />
        public override bool Equals(object obj) => Equals(obj as DomainObject);

        /// <summary>
        /// Provides type specific equality comparison.
        /// </summary>
        /// <param name="other">Another instance for comparison.</param>
        /// <returns><see langword="true"/> when the given object is equal to this object.</returns>
        public bool Equals(DomainObject? other) =>
            other is not null && Id == other.Id;

        /// <inheritdoc />
        public override int GetHashCode() => Id.GetHashCode();

        #endregion equality
    }
}
