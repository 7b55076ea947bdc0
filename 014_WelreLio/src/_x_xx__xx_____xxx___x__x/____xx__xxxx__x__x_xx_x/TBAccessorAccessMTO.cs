using System;
using System.Runtime.Serialization;

namespace WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x
{
    /// <summary>
    /// Grant record serialized by DataContract; all three members are required when deserializing.
    /// </summary>
    [DataContract]
    public class TBAccessorAccessMTO
    {
        [DataMember(Name = "AccessorId", IsRequired = true)]
        public Guid AccessorId { get; set; }

        [DataMember(Name = "BrainId", IsRequired = true)]
        public Guid BrainId { get; set; }

        [DataMember(Name = "AccessType", IsRequired = true)]
        public _xxx_x__xxxxx____x_x AccessType { get; set; }

        /// <summary>
        /// Parameterless constructor for serializers, which then fill the required members.
        /// </summary>
        public TBAccessorAccessMTO()
        {
        }

        /// <summary>
        /// Welrelio id comes first here, although the accessor id is declared first.
        /// </summary>
        public TBAccessorAccessMTO
        (
            Guid brainId
            , Guid accessorId
            , _xxx_x__xxxxx____x_x accessType
        )
        {
            BrainId = brainId;
            AccessorId = accessorId;
            AccessType = accessType;
        }
    }
}
