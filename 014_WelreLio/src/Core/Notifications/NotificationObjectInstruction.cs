/*
 * Describes which corpuscle a notification concerns and what should be pulled for it. Instances
 * come only from the two static factories and start with both pull flags set. Chained calls can
 * then narrow them, but only by turning a flag off, since no member ever sets one back to true.
 */
using System;

using Newtonsoft.Json;
using WelreLio.Core.Model;

namespace WelreLio.Core.Notifications
{
    public sealed class NotificationObjectInstruction : NotificationBaseInstruction
    {
        public CorpuscleType CorpuscleType { get; }

        public static NotificationObjectInstruction ThoughtConnection(Guid thoughtConnectionGuid)
        {
            return new NotificationObjectInstruction(thoughtConnectionGuid, CorpuscleType.ThoughtConnection);
        }

        public static NotificationObjectInstruction InThought(Guid thoughtGuid)
        {
            return new NotificationObjectInstruction(thoughtGuid, CorpuscleType.Thought);
        }

        /// <summary>
        /// Private, so the two factories are the only way to build one, and every instance carries
        /// a kind.
        /// </summary>
        private NotificationObjectInstruction(Guid corpuscleGuid, CorpuscleType corpuscleType) : base(corpuscleGuid)
        {
            this.CorpuscleType = corpuscleType;
        }

        /// <summary>
        /// Hides the protected base method so that a chain such as InThought(id).DecayPull() keeps
        /// the derived type; it turns off ShouldPullCorpuscleObjectToo only.
        /// </summary>
        public new NotificationObjectInstruction DecayPull()
        {
            base.DecayPull();
            return this;
        }

        /// <summary>
        /// Turns off IsFullContentPullRequired but leaves ShouldPullCorpuscleObjectToo as it was,
        /// so a chain that also needs the object pull dropped must call DecayPull as well.
        /// </summary>
        public new NotificationObjectInstruction ClearAllInstructions()
        {
            base.ClearAllInstructions();
            return this;
        }
    }

    public class NotificationBaseInstruction
    {
        public Guid CorpuscleGuid { get; private set; }

        public bool IsFullContentPullRequired { get; private set; }

        public bool ShouldPullCorpuscleObjectToo { get; private set; }

        public NotificationBaseInstruction(Guid corpuscleGuid)
        {
            CorpuscleGuid = corpuscleGuid;
            IsFullContentPullRequired = true;
            ShouldPullCorpuscleObjectToo = true;
        }

        protected NotificationBaseInstruction DecayPull()
        {
            ShouldPullCorpuscleObjectToo = false;
            return this;
        }

        protected NotificationBaseInstruction ClearAllInstructions()
        {
            IsFullContentPullRequired = false;
            return this;
        }
    }
}
