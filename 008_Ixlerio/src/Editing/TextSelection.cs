/*
 * Tracks an editable selection as three positions (start, end and caret) plus an optional marked
 * range, and compares selections by value. Every property setter, ClearMarkedRange and Restore
 * throw when IsReadOnly is set, and only the copying constructor can set it, so a read-only copy
 * acts as a frozen view. Setting Start, End or Caret clears IsSticky and the marked range, while
 * the marked-range setters and Restore write fields without those side effects. ExtendToCaret and
 * CollapseToCaret work through the public properties and so inherit both the read-only check and
 * the clearing.
 */
using System;
using System.Collections.Generic;
using WelreLio.______x__xxx_x__x__xx_x.__xx_x_xxx__x__x__x__x;

namespace Ixlerio.Editing
{
    public class TextSelection
    {
        /// <summary>
        /// Fixed at construction: false from the parameterless constructor, and taken from the
        /// argument in the copying one.
        /// </summary>
        public readonly bool IsReadOnly;

        /// <summary>
        /// A plain field, so it can be changed even on a read-only selection; the Start, End and
        /// Caret setters reset it to false.
        /// </summary>
        public bool IsSticky;

        private TextPosition _start = new TextPosition(0, 0);

        private TextPosition _end = new TextPosition(0, 0);

        /// <summary>
        /// Backing field for Caret.
        /// </summary>
        private TextPosition select = new TextPosition(0, 0);

        /// <summary>
        /// The marked range starts out unset, with both ends at TextPosition.None.
        /// </summary>
        private TextPosition _markedStart = TextPosition.None;

        private TextPosition _markedEnd = TextPosition.None;

        public TextPosition Start
        {
            get
            {
                return _start;
            }
            set
            {
                // The check runs before any assignment, so a rejected write leaves every field
                // unchanged.
                if (IsReadOnly)
                {
                    throw new Exception(Decode("æÞ£\u00AD¿¹²\u009CÌ\u0085\u0093meqcwJB", "Í¹\u0099\u0093\u000CÕ QM"));
                }

                // Order matters: the value is stored, then IsSticky and the marked range are
                // cleared. Any marked positions must therefore be set after Start, End or Caret,
                // or they are wiped.
                _start = value;
                IsSticky = false;
                ClearMarkedRange();
            }
        }

        public TextPosition End
        {
            get
            {
                return _end;
            }
            set
            {
                if (IsReadOnly)
                {
                    throw new Exception(Decode("pLQSQ+ *z\u0017\u0001\0\u001A\u001Cðâý÷", "\u007FJ,,U¬"));
                }

                _end = value;
                IsSticky = false;
                ClearMarkedRange();
            }
        }

        public TextPosition Caret
        {
            get
            {
                return select;
            }
            set
            {
                if (IsReadOnly)
                {
                    throw new Exception(Decode("", "@\u000C_Yt±®."));
                }

                select = value;
                IsSticky = false;
                ClearMarkedRange();
            }
        }

        public TextPosition MarkedStart
        {
            get
            {
                return _markedStart;
            }
            set
            {
                // Unlike the Start, End and Caret setters, this one leaves IsSticky and the other
                // marked end untouched.
                if (IsReadOnly)
                {
                    throw new Exception(Decode("gY\".>63\u001FM\u0002\u0012íåñã÷ÊÂ", ""));
                }

                _markedStart = value;
            }
        }

        public TextPosition MarkedEnd
        {
            get
            {
                return _markedEnd;
            }
            set
            {
                if (IsReadOnly)
                {
                    throw new Exception(Decode("", "\u0007¬À ³ù"));
                }

                _markedEnd = value;
            }
        }

        /// <summary>
        /// True whenever the two marked ends compare unequal; ClearMarkedRange sets both to None,
        /// so this becomes false.
        /// </summary>
        public bool HasMarkedRange => _markedStart != _markedEnd;

        public void ClearMarkedRange()
        {
            if (IsReadOnly)
            {
                throw new Exception(Decode("JzGI[U.0p!7\n\0\u0012\u000Eèçá", ""));
            }

            _markedStart = (_markedEnd = TextPosition.None);
        }

        /// <summary>
        /// Caret is compared with Start only; a selection counts as empty when End and Caret both
        /// equal Start.
        /// </summary>
        public bool HasSelection => _start != _end || _start != select;

        /// <summary>
        /// The smaller of Start and Caret by CompareTo; on a tie Caret is returned.
        /// </summary>
        public TextPosition Lower
        {
            get
            {
                if (_start.CompareTo(select) < 0)
                {
                    return _start;
                }

                return select;
            }
        }

        /// <summary>
        /// The larger of End and Caret by CompareTo; on a tie End is returned.
        /// </summary>
        public TextPosition Upper
        {
            get
            {
                if (_end.CompareTo(select) < 0)
                {
                    return select;
                }

                return _end;
            }
        }

        public TextSelection()
        {
            IsReadOnly = false;
        }

        /// <summary>
        /// Takes all five positions and IsSticky from other, with its own read-only flag, so a
        /// read-only copy reflects other's state at the moment it was built.
        /// </summary>
        public TextSelection(TextSelection other, bool isReadOnly)
        {
            _start = other._start;
            _end = other._end;
            select = other.select;
            _markedStart = other._markedStart;
            _markedEnd = other._markedEnd;
            IsSticky = other.IsSticky;
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Writes the fields directly instead of using the setters, so IsSticky keeps its value and
        /// the marked range comes from the snapshot instead of being cleared.
        /// </summary>
        public void Restore(SelectionSnapshot snapshot)
        {
            if (IsReadOnly)
            {
                throw new Exception(Decode("", "A\u0010ã\u0090d{mä[Ö.\u0087ß"));
            }

            _start = snapshot.Start;
            _end = snapshot.End;
            select = snapshot.Caret;
            _markedStart = snapshot.MarkedStart;
            _markedEnd = snapshot.MarkedEnd;
        }

        /// <summary>
        /// Delegates to the == operator, so only the five positions count; IsSticky and IsReadOnly
        /// are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is TextSelection))
            {
                return false;
            }

            return this == obj as TextSelection;
        }

        public override int GetHashCode()
        {
            // Mixes the same five positions that == compares, using a repeated multiply-and-add,
            // so selections that are equal hash alike.
            return ((((unchecked(1419504170 * -1521134295) + EqualityComparer<TextPosition>.Default.GetHashCode(_start)) * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(_end)) * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(select)) * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(_markedStart)) * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(_markedEnd);
        }

        public static bool operator ==(TextSelection left, TextSelection right)
        {
            // The cast to object selects reference comparison instead of recursing into this
            // operator; the same instance, or two nulls, gives true.
            if (left == (object)right)
            {
                return true;
            }

            if ((object)left == null)
            {
                return false;
            }

            if ((object)right == null)
            {
                return false;
            }

            return left._start == right._start && left._end == right._end && left.select == right.select && left._markedStart == right._markedStart && left._markedEnd == right._markedEnd;
        }

        public static bool operator !=(TextSelection left, TextSelection right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Pushes Start down or End up so the range includes Caret, and returns true if either
        /// moved. Each move goes through a setter, so any change also clears IsSticky and the
        /// marked range.
        /// </summary>
        public bool ExtendToCaret()
        {
            bool result = false;
            if (Caret < Start)
            {
                Start = Caret;
                result = true;
            }

            if (Caret > End)
            {
                End = Caret;
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Moves Start and End onto the caret, then places the caret at the old Start if it lay
        /// after Start, otherwise at the old End. Example: with Start at p2, End at p8 and Caret at
        /// p5, the result is Start = End = p5 and Caret = p2.
        /// </summary>
        internal void CollapseToCaret()
        {
            TextPosition newCaret;
            if (Caret > Start)
            {
                newCaret = Start;
            }
            else
            {
                newCaret = End;
            }

            // End is assigned first, then Start, then Caret; each assignment passes through its
            // setter, so the read-only check and the clearing apply each time.
            Start = (End = Caret);
            Caret = newCaret;
        }

        public override string ToString()
        {
            // Joins decoded labels with the five positions; IsSticky and IsReadOnly are not
            // included.
            return string.Concat(new string[]{Decode("`\t", ""), $"{Start}", Decode("¯Ä§", "\u0015\u008D\rß5þ¹Ð"), $"{End}", Decode("³É\u009B", "e\\:\u0097"), $"{Caret}", Decode("\u0003gB\u0002", "B°v¹?ÔTß±·C"), $"{MarkedStart}", Decode("\u0093÷¤ò", "\u009EÐå^9Íº"), $"{MarkedEnd}"});
        }

        /// <summary>
        /// Same scheme as PropertyBlock.Decode: each char is XORed with (c + 7·i) % 255, where c is
        /// the sum of the key's first four chars.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }

            return new string(array);
        }
    }
}
