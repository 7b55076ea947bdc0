/*
 * Gives derived entities identity by Id alone. Two instances are equal when the other is of this
 * base type and its Guid Id matches, and the hash code is taken from the same Id so hashed
 * collections agree with that equality.
 */
namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
    [System.Runtime.Serialization.DataContract]
    public abstract class AGenericMediumBrainEntity : System.IEquatable<AGenericMediumBrainEntity>
    {
        [System.ComponentModel.DataAnnotations.Schema.Column("Id")]
        [System.ComponentModel.DataAnnotations.Key]
        [System.Runtime.Serialization.DataMember(Name = "Id", IsRequired = true)]
        public System.Guid Id { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as AGenericMediumBrainEntity);
        }

        /// <summary>
        /// Returns false for null. Otherwise only Id is compared, so two objects of different
        /// derived types that share an Id count as equal.
        /// </summary>
        public bool Equals(AGenericMediumBrainEntity other)
        {
            if (other == null)
            {
                return false;
            }

            return Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
