/*
 * An immutable record of a pin, or a pin removal, for one thought in one brain. The getter-only
 * properties are set once by the constructor, and the DataMember names give the serialized keys.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.Client.Model
{
    public class CustomPin
    {
        [DataMember(Name = "Brainid")] public Guid BrainId { get; }

        [DataMember(Name = "ThoughtId")] public Guid ThoughtId { get; }

        [DataMember(Name = "IsRemoval")] public bool IsRemoval { get; }

        public CustomPin(Guid brainId, Guid thoughtId, bool isRemoval)
        {
            BrainId   = brainId;
            ThoughtId = thoughtId;
            IsRemoval = isRemoval;
        }
    }
}
