/*
 * Carries the access type that one accessor has on one brain as a data contract, with all three
 * members marked required for deserialization.
 */
using _x_xxxxxxx__x_x_x___xxx_ = WelreLio.Core.Model.AccessType;
namespace WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_
{
    [System.Runtime.Serialization.DataContract]
    public class TBAccessorAccessMTO
    {
        [System.Runtime.Serialization.DataMember(Name = "AccessorId", IsRequired = true)]
        public System.Guid AccessorId { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "BrainId", IsRequired = true)]
        public System.Guid BrainId { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "AccessType", IsRequired = true)]
        public _x_xxxxxxx__x_x_x___xxx_ AccessType { get; set; }

        /// <summary>
        /// Leaves both Guids at Guid.Empty and AccessType at its default value until the properties
        /// are assigned.
        /// </summary>
        public TBAccessorAccessMTO()
        {
        }

        /// <summary>
        /// Note the parameter order: the brain Id comes before the accessor Id, which is the
        /// reverse of the property declaration order.
        /// </summary>
        public TBAccessorAccessMTO(System.Guid brainId, System.Guid accessorId, _x_xxxxxxx__x_x_x___xxx_ accessType)
        {
            BrainId = brainId;
            AccessorId = accessorId;
            AccessType = accessType;
        }
    }
}
