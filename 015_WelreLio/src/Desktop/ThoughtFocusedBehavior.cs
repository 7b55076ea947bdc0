/*
 * Holds only when a context and host exist and the host's brain has an active thought.
 */
using static WelreLio.Common.Localizer;

namespace WelreLio.Desktop
{
    [BehaviorName("ThoughtFocused")]
    public class ThoughtFocusedBehavior : BehaviorBase
    {
        public override bool IsAvailable => true;
        public override bool Evaluate(BehaviorContext context)
        {
            return
                context != null &&
                context.Host != null &&
                context.Host.Brain.Focus.ActiveThought != null;
        }
    }
}
