/*
 * Plain holder tying a RangePair to a text for each of its sides.
 */
namespace Ixlerio.Content
{
    public class RangeRecord
    {
        public RangePair Pair { get; set; }

        public string FirstText { get; set; }

        public string SecondText  { get; set; }
    }
}
