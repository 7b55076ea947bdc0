/*
 * Span given by Start and End locations plus a Version number. Ordering of the two ends is not
 * enforced.
 */
namespace Ixlerio.Content
{
    public class TextRange
    {
        public TextLocation Start
        {
            get;
            set;
        }

        public TextLocation End
        {
            get;
            set;
        }

        public long Version
        {
            get;
            set;
        }
    }
}
