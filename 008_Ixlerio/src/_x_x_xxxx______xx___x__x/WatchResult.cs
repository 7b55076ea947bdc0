/*
 * Holds a current and a previous WatchInfo plus a long timestamp.
 */
namespace Ixlerio._x_x_xxxx______xx___x__x
{
    public class WatchResult
    {
        public WatchInfo Current { get; set; }
        public WatchInfo Previous { get; set; }
        public long Timestamp { get; set; }
    }
}
