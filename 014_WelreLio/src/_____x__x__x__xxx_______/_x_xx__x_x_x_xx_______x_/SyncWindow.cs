using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#pragma warning disable CA1002  // List is OK for DataContract
#pragma warning disable CA1819  // Arrays are OK for DataContract

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    [DataContract]
    public class SyncWindow
    {
        [DataMember(Name = "BrainId")]
        public Guid BrainId { get; set; }

        [DataMember(Name = "CommonSyncPointId")]
        public Guid? CommonSyncPointId { get; set; }

        [DataMember(Name = "WindowCloseDateTime")]
        public DateTime WindowCloseDateTime { get; set; }

        [DataMember(Name = "WindowOpenDateTime")]
        public DateTime WindowOpenDateTime { get; set; }

        [DataMember(Name = "NewSyncPointDateTime")]
        public DateTime NewSyncPointDateTime { get; set; }

        [DataMember(Name = "AdditionalCommonSyncPointIds")]
#pragma warning disable CA1002 // Do not expose generic lists
        public List<Guid> AdditionalCommonSyncPointIds { get; set; } = new List<Guid>();
#pragma warning restore CA1002 // Do not expose generic lists

        public IEnumerable<Guid> __x__xxxxx___x__x__x_x__
        {
            get
            {
                if (CommonSyncPointId.HasValue)
                {
                    yield return CommonSyncPointId.Value;
                }

                foreach (Guid syncPointId in AdditionalCommonSyncPointIds)
                {
                    yield return syncPointId;
                }
            }
        }
    }
}
