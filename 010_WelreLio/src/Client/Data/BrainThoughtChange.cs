/*
 * Immutable message saying that a thought was added to a brain or, when IsRemoval is true, removed
 * from it; the constructor sets all three get-only properties, and the DataMember names give their
 * serialized keys.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace WelreLio.Client.Data
{
    public class BrainThoughtChange
    {
        [DataMember(Name = "Brainid")]
        public Guid BrainId { get; }
        [DataMember(Name = "ThoughtId")]
        public Guid ThoughtId { get; }
        [DataMember(Name = "IsRemoval")]
        public bool IsRemoval { get; }

        public BrainThoughtChange(Guid brainId, Guid thoughtId, bool isRemoval)
        {
            BrainId = brainId;
            ThoughtId = thoughtId;
            IsRemoval = isRemoval;
        }
    }

}
