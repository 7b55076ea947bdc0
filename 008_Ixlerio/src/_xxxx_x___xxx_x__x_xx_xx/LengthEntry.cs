/*
 * Models a length made of a base value plus an optional list of extension lengths. LengthEntry
 * recomputes its totals from its fields on every read, with LengthList supplying the extension
 * sum.
 */
using System.Collections.Generic;

namespace Ixlerio._xxxx_x___xxx_x__x_xx_xx
{
    public class LengthEntry
    {
        public float BaseLength;
        /// <summary>
        /// Null means no extensions, and ExtensionLength then reports 0.
        /// </summary>
        public LengthList Extensions;
        public readonly bool IsFixed;
        /// <summary>
        /// Not set by the constructor, so it stays 0 until assigned.
        /// </summary>
        public float Offset;

        public float ExtensionLength
        {
            get
            {
                if (Extensions != null)
                {
                    return Extensions.Sum;
                }
                return 0;
            }
        }
        /// <summary>
        /// A base of 10 with extensions 2 and 3 gives 15.
        /// </summary>
        public float TotalLength
        {
            get
            {
                return BaseLength + ExtensionLength;
            }
        }

        public LengthEntry(float baseLength, LengthList extensions, bool isFixed)
        {
            BaseLength = baseLength;
            Extensions = extensions;
            IsFixed = isFixed;
        }
    }

    public class LengthList
    {
        List<float> lengths;
        public LengthList()
        {
            lengths = new List<float>();
        }

        /// <summary>
        /// Summed afresh on every read; an empty list gives 0.
        /// </summary>
        public float Sum
        {
            get
            {
                float t = 0;
                foreach (var item in lengths)
                {
                    t += item;
                }
                return t;
            }
        }

        public int Count
        {
            get { return lengths.Count; }
        }

        public void Add(float length)
        {
            lengths.Add(length);
        }

        /// <summary>
        /// Follows List indexing, so an index outside 0..Count-1 throws.
        /// </summary>
        internal float Get(int index)
        {
            return lengths[index];
        }
    }
}
