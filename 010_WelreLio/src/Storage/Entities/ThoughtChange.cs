/*
 * Records one change to a thought in a brain, with IsRemoval marking removals. DataMember sets the
 * serialized names, and BrainId is written as Brainid, which differs in case.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.Storage.Entities
{
    public class ThoughtChange
    {
        [DataMember(Name = "Brainid")]
        public Guid BrainId { get; set; }

        [DataMember(Name = "ThoughtId")]
        public Guid ThoughtId { get; set; }
        [DataMember(Name = "IsRemoval")]
        public bool IsRemoval { get; set; }

        public ThoughtChange(Guid brainId, Guid thoughtId, bool isRemoval)
        {
            BrainId = brainId;
            ThoughtId = thoughtId;
            IsRemoval = isRemoval;
        }
    }
}
