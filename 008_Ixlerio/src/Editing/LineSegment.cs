/*
 * Holds the width data for one segment of a laid-out line: a base width plus an optional list of
 * spacing amounts whose sum is added to give the total width. IsLast is fixed when the segment is
 * constructed, while the other fields stay public and writable.
 */
namespace Ixlerio.Editing {
    public class LineSegment {
        public float BaseWidth;
        public SpacingList Spacing;
        public readonly bool IsLast;
        public float Offset;
        /// <summary>
        /// Returns zero when no spacing list is attached, so TotalWidth then equals BaseWidth.
        /// </summary>
        public float SpacingWidth {
            get {
                if (Spacing != null) {
                    return Spacing.Total;
                }
                return 0f;
            }
        }
        public float TotalWidth {
            get {
                return BaseWidth + SpacingWidth;
            }
        }
        public LineSegment(float baseWidth, SpacingList spacing, bool isLast) {
            BaseWidth = baseWidth;
            Spacing = spacing;
            IsLast = isLast;
        }
    }
    public class SpacingList {
        private System.Collections.Generic.List<float> _values;
        public SpacingList() {
            _values = new System.Collections.Generic.List<float>();
        }
        /// <summary>
        /// Recomputed on every read by summing all stored values; an empty list gives 0.
        /// </summary>
        public float Total {
            get {
                float total = 0f;
                foreach (float value in _values) {
                    total += value;
                }
                return total;
            }
        }
        public int Count {
            get {
                return _values.Count;
            }
        }
        public void Add(float value) {
            _values.Add(value);
        }
        internal float GetAt(int index) {
            return _values[index];
        }
    }
}
