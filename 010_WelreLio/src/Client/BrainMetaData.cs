/*
 * Carries a brain's metadata for data-contract serialization: only BrainId and the BrainAccess map
 * from Guid to int are serialized, while InferredBrainKey and UserId stay in memory and change
 * only through their setter methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using WelreLio.Core.Serialization;

namespace WelreLio.Client
{
    [DataContract]
    public sealed class BrainMetaData
    {
        public static readonly string FILE_NAME = "Brain.meta";

        [DataMember(Name = "BrainId")]
        public Guid BrainId { get; set; }

        [IgnoreDataMember]
        public int InferredBrainKey { get; private set; }

        public void SetInferredBrainKey(int brainKey)
        {
            InferredBrainKey = brainKey;
        }

        [IgnoreDataMember]
        public Guid UserId { get; private set; }

        public void SetUserId(Guid userId)
        {
            UserId = userId;
        }

        [DataMember(Name = "BrainAccess")]
        public Dictionary<Guid, int> BrainAccess { get; set; } = new Dictionary<Guid, int>();
    }
}
