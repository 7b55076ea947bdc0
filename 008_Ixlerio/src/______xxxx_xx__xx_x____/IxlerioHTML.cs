/*
 * LineMetrics pairs a base width with an optional WidthList of extra widths, and its total width
 * is the sum of the two. WidthList is an append-only list of floats whose Total is recomputed on
 * every read.
 */
namespace Ixlerio.______xxxx_xx__xx_x____
{
    public class LineMetrics
    {
        public float Width;
        public WidthList Widths;
        public readonly bool IsFixed;
        public float Offset;
        /// <summary>
        /// A null Widths counts as 0, so a width of 10 with no list gives a TotalWidth of 10.
        /// </summary>
        public float ExtraWidth => Widths?.Total ?? 0;
        public float TotalWidth => Width + ExtraWidth;

        public LineMetrics(float width, WidthList widths,
            bool isFixed)
        {
            Width = width;
            Widths = widths;
            IsFixed = isFixed;
        }
    }

    public class WidthList
    {
        private System.Collections.Generic.List<float> _widths;

        public WidthList()
        {
            _widths = new System.Collections.Generic.List<float>();
        }
        /// <summary>
        /// Total sums the whole list on every access, so reading it costs time proportional to
        /// Count. An empty list gives 0.
        /// </summary>
        public float Total
        {
            get
            {
                float sum = 0;
                foreach (float width in _widths)
                {
                    sum += width;
                }
                return sum;
            }
        }

        public int Count => _widths.Count;

        public void Add(float width)
        {
            _widths.Add(width);
        }

        internal float Get(int index)
        {
            return _widths[index];
        }
    }
}
