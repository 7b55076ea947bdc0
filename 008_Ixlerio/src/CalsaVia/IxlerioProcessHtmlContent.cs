/*
 * Stores measured lengths. MeasuredSpan adds its base length to the total of an optional
 * SegmentList and treats a null list as 0. SegmentList keeps float lengths in the order they were
 * added.
 */
using System.Collections.Generic;

namespace CalsaVia
{
    public class MeasuredSpan
    {
        public float BaseLength = 0;
        public SegmentList Segments = null;
        public readonly bool IsFixed = false;
        public float Offset = 0;

        public float SegmentsLength { get { return Segments == null ? 0 : Segments.TotalLength; } }
        public float TotalLength { get { return BaseLength + SegmentsLength; } }
        public MeasuredSpan(float baseLength, SegmentList segments, bool isFixed) { BaseLength = baseLength; Segments = segments; IsFixed = isFixed; }
    }
    public class SegmentList
    {
        private List<float> _lengths = null;
        public SegmentList() { _lengths = new List<float>(); }
        /// <summary>
        /// Recomputed with a full pass on every read, and an empty list gives 0.
        /// </summary>
        public float TotalLength { get { float total = 0; foreach (float length in _lengths) { total += length; } return total; } }
        public int Count { get { return _lengths.Count; } }

        public void Add(float length) { _lengths.Add(length); }
        internal float GetAt(int index) => _lengths[index];
    }
}
