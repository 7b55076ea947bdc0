/*
 * Settable holder pairing a WatchResult with a file path and a container string.
 */
namespace Ixlerio._x_x_xxxx______xx___x__x
{
    public class WatchEntry
    {
        public WatchResult Result { get; set; }
        public string FilePath { get; set; }
        public string Container { get; set; }
    }
}
