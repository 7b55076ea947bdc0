/*
 * Describes one change to a thought within a brain: which brain, which thought, and whether the
 * change was a removal. Each property carries a DataMember name, and for BrainId that name is
 * spelled "Brainid".
 */
namespace WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x
{
    using System;
    using System.Runtime.Serialization;
    using JetBrains.Annotations;
    using WelreLio._xx__x_x_x_x__x___x__xxx;

    public class ThoughtChange
    {
        [NotNull]
        [DataMember(Name = "Brainid")]
        public Guid BrainId { get; [UsedImplicitly] set; }

        [NotNull]
        [DataMember(Name = "ThoughtId")]
        public Guid ThoughtId { get; [UsedImplicitly] set; }

        [DataMember(Name = "IsRemoval")]
        public bool IsRemoval { get; [UsedImplicitly] set; }

        /// <summary>
        /// The constructor sets all three values at once; afterwards they change only through the
        /// property setters.
        /// </summary>
        public ThoughtChange([NotNull] Guid brainId, [NotNull] Guid thoughtId, bool isRemoval)
        {
            BrainId = brainId;
            ThoughtId = thoughtId;
            IsRemoval = isRemoval;
        }
    }
}
