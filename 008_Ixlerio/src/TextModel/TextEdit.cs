/*
 * Immutable edit record holding a kind, an offset, a flag and up to two strings, with a sort order
 * of offset, then kind, then creation order. Each construction takes the next value of a static
 * counter shared by all edits. Equality therefore means the same construction rather than equal
 * fields, and CompareTo falls back to that creation order on ties. The shift-list constructor
 * moves the offset past earlier size changes before storing it.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.TextModel
{
    public struct TextEdit : IComparable
    {
        public readonly EditKind Kind;
        public readonly int Offset;
        public readonly bool Flag;
        public readonly string Text;
        public readonly string ExtraText;
        /// <summary>
        /// Empty takes a sequence number like any other edit, so it is equal only to itself and its
        /// copies.
        /// </summary>
        public static readonly TextEdit Empty = new TextEdit(EditKind.None, 0, false, null, null);
        private readonly int _sequence;

        public TextEdit(EditKind kind, int offset, List<System.Tuple<int, int>> shifts, bool flag, string text = null, string extraText = null) : this(kind, ApplyShifts(offset, shifts), flag, text, extraText)
        {
        }

        public TextEdit(EditKind kind, int offset, bool flag, string text = null, string extraText = null)
        {
            Kind = kind;
            Offset = offset;
            Flag = flag;
            Text = text;
            ExtraText = extraText;

            ++_counter;
            _sequence = _counter;
        }

        private static int _counter;

        /// <summary>
        /// obj is cast directly, so passing anything other than a TextEdit throws
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            var offsetDiff = Offset - ((TextEdit)obj).Offset;
            if (offsetDiff != 0) return offsetDiff;

            var kindDiff = (int)Kind - (int)((TextEdit)obj).Kind;
            if (kindDiff != 0) return kindDiff;

            return _sequence - ((TextEdit)obj)._sequence;
        }

        /// <summary>
        /// Each shift is compared with the running offset, not the original. For example, offset 10
        /// with shifts (3,+2) and (11,+5) goes to 12 and then to 17, because 11 &lt; 12.
        /// </summary>
        private static int ApplyShifts(int offset, List<System.Tuple<int, int>> shifts)
        {
            foreach (var shift in shifts)
            {
                if (shift.Item1 < offset)
                {
                    offset += shift.Item2;
                }
            }

            return offset;
        }

        /// <summary>
        /// Only the sequence is compared. A default(TextEdit) has sequence 0, so it equals only
        /// other default values.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is TextEdit)) return false;
            return ((TextEdit)obj)._sequence == _sequence;
        }
    }
}
