/*
 * Settable record of a mode, optional start and end values, a level and a local-received flag.
 */
namespace Ixlerio._x_x_xxxx______xx___x__x
{
    public class WatchInfo
    {
        public int Mode { get; set; }
        public int? Start { get; set; }
        public int? End { get; set; }
        public int Level { get; set; }
        public bool LocalReceived { get; set; }
    }
}
