/*
 * Counts begin and end events per target, and a target is active while its count is above zero.
 */
using System.Collections.Generic;

namespace Ixlerio.__xxx_x__xx_xx_x_xxxxxxx
{
    public class Timeline
    {
        private Dictionary<TimelineTarget, int> _activeCounts = new Dictionary<TimelineTarget, int>();

        public Timeline()
        {

        }

        public void Apply(TimelineEvent timelineEvent)
        {
            if (!_activeCounts.ContainsKey(timelineEvent.Target))
            {
                _activeCounts[timelineEvent.Target] = 0;
            }
            // Ends subtract even from zero, so two ends and then one begin leave −1, and the
            // target stays inactive until two more begins arrive.
            _activeCounts[timelineEvent.Target] += timelineEvent.IsBegin ? 1 : -1;
        }

        public bool IsActive(TimelineTarget target)
        {
            return _activeCounts.ContainsKey(target) && _activeCounts[target] > 0;
        }

        public void Reset()
        {
            _activeCounts.Clear();
        }
    }
}
