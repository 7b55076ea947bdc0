/*
 * Describes one change to a thought in a brain, with IsRemoval telling a removal apart from other
 * changes; the constructor fixes all three values.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.Client.Database
{
    public class ThoughtChange
    {
        [DataMember(Name = "Brainid")]
        public Guid BrainId { get; }

        [DataMember(Name = "ThoughtId")]
        public Guid ThoughtId { get; }

        [DataMember(Name = "IsRemoval")]
        public bool IsRemoval { get; }

        public ThoughtChange(Guid brainId, Guid thoughtId, bool isRemoval)
        {
            this.BrainId = brainId;
            this.ThoughtId = thoughtId;
            this.IsRemoval = isRemoval;
        }
    }
}
