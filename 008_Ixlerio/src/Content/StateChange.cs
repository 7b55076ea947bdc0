/*
 * Holds a previous and current ItemState plus a long stamp, without checking how they relate.
 */
namespace Ixlerio.Content
{
    public class StateChange
    {
        public ItemState Previous
        {
            get;
            set;
        }

        public ItemState Current
        {
            get;
            set;
        }

        public long Stamp
        {
            get;
            set;
        }
    }
}
