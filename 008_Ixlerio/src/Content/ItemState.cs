/*
 * Holds an item's position, optional start and end, length and active flag as plain settable
 * values, with no checks between them.
 */
namespace Ixlerio.Content
{
    public class ItemState
    {
        public int Position
        {
            get;
            set;
        }

        public int? Start
        {
            get;
            set;
        }

        public int? End
        {
            get;
            set;
        }

        public int Length
        {
            get;
            set;
        }

        public bool IsActive
        {
            get;
            set;
        }
    }
}
