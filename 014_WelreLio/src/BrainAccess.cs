using System.Runtime.Serialization;
using System.Xml.Serialization;
using WelreLio.Hyp;
using WelreLio.Sys;

namespace WelreLio
{
    /// <summary>
    /// Represents the access of an accessor to a brain.
    /// </summary>
    [DataContract]
    public class BrainAccess
    {
        /// <summary>
        /// Accessor Id.
        /// </summary>
        [DataMember(Name = "AccessorId", IsRequired = true)]
        public Guid AccessorId { get; set; }

        /// <summary>
        /// Brain Id.
        /// </summary>
        [DataMember(Name = "BrainId", IsRequired = true)]
        public Guid BrainId { get; set; }

        /// <summary>
        /// Access Type.
        /// </summary>
        [DataMember(Name = "AccessType", IsRequired = true)]
        public Brain.AccessType AccessType { get; set; }

        /// <summary>
        /// Creates an empty access.
        /// </summary>
        public BrainAccess()
        {
        }

        /// <summary>
        /// Creates an access.
        /// </summary>
        /// <param name="brainId">Welrelio id.</param>
        /// <param name="accessorId">The accessor id.</param>
        /// <param name="accessType">The access type.</param>
        public BrainAccess(Guid brainId, Guid accessorId, Brain.AccessType accessType)
        {
            // The parameter order is brain then accessor, the reverse of the property order, so
            // positional callers must pass welrelio id first.
            BrainId = brainId;
            AccessorId = accessorId;
            AccessType = accessType;
        }
    }
}
