/*
 * Pairs a thought-history model with a timestamp in one plain settable record.
 */
using System;
using WelreLio.ThoughtHistory;

namespace WelreLio.Search
{
    public class ThoughtHistoryEntry
    {
        public ThoughtHistoryLogicModel History { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
