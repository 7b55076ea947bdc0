/*
 * Keeps a text-editor selection as three positions (start, end and a select point) plus an
 * extended pair, selStart and selExtend. Every public setter first throws on a read-only instance.
 * It then clears IsValidated and resets the extended pair, so any change to the main positions
 * discards an extended selection. The copy constructor and Restore assign fields directly, so they
 * skip those side effects. Equality and hashing use the same five positions and ignore IsReadOnly
 * and IsValidated.
 */
using System;
using System.Collections.Generic;

namespace CalsaVia {
    public class FloatPoint {
        public float X;
        public float Y;
        public Boolean Enabled = true;
    }

    /// <summary>
    /// Used to signify text editor selections.
    /// Stores two pieces of data about the selection:
    /// 1) Select start / end.
    /// 2) The select position, which start / end can be widened to include.
    /// </summary>
    public class Selection {
        #region Properties
        //Whether this selection is read-only; modifying it then throws.
        public readonly Boolean IsReadOnly;

        /// <summary>
        /// Reset to false by the Start, End and Select setters; the copy constructor copies it and
        /// Restore leaves it unchanged.
        /// </summary>
        public Boolean IsValidated;

        //Start and end positions of our selection.
        public TextPosition Start {
            get { return start; }
            set {
                // The check comes before any assignment, so a read-only instance is never partly
                // changed.
                if (IsReadOnly) {
                    throw new Exception(DecodeString("_qzFF^[Ge::5\r\t\u001B\u001F\u0012ê", "_h\u009B©\u000Bµ³ÔÊ"));
                }
                start = value;
                IsValidated = false;
                // Changing Start discards any extended selection; ClearExtended repeats the
                // read-only check.
                ClearExtended();
            }
        }
        public TextPosition End {
            get { return end; }
            set {
                if (IsReadOnly) {
                    throw new Exception(DecodeString("1\u000F\u0010\u001C\u0010èáí»ÔÀßÛß±¥¼´", "fJ\u000C¦.òÅ¾"));
                }
                end = value;
                IsValidated = false;
                ClearExtended();
            }
        }

        //As above, but for the select position.
        public TextPosition Select {
            get { return select; }
            set {
                if (IsReadOnly) {
                    throw new Exception(DecodeString("£\u009Daca{pZ\nGQP*, 2\r\u0007", "\u0008¥Eþñ"));
                }
                select = value;
                IsValidated = false;
                ClearExtended();
            }
        }

        //Obfuscation
        private static string DecodeString(string text, string key) {
            char xor = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] result = text.ToCharArray();
            for (int i = 0; i < result.Length; i++) {
                result[i] = (char)(result[i] ^ ((xor + i * 7) % 255));
            }
            return new string(result);
        }

        #region Extra stuff for this selection
        private TextPosition selStart = TextPosition.None;
        public TextPosition SelStart {
            get { return selStart; }
            set {
                if (IsReadOnly) {
                    throw new Exception(DecodeString("DxEO]W,>n#5\u000C\u0006\u0010\u000C\u0016éã", "ý«\u00AD¾¤Fí\u0019Òn\u0082ü"));
                }
                // Unlike the main position setters, this one leaves IsValidated and the other
                // extended field as they are.
                selStart = value;
            }
        }

        private TextPosition selExtend = TextPosition.None;
        public TextPosition SelExtend {
            get { return selExtend; }
            set {
                if (IsReadOnly) {
                    throw new Exception(DecodeString("\u001D3<\0\u0004\u001C\u0015ù§øüóÏËÅÑÐ¨", "ó&,\t"));
                }
                selExtend = value;
            }
        }

        public Boolean HasExtendedSelection {
            get {
                // After ClearExtended both fields are None, so this is false.
                return selStart != selExtend;
            }
        }

        public void ClearExtended() {
            if (IsReadOnly) {
                throw new Exception(DecodeString("åÛ¤¨¼´\u008D\u0091Ï\u0080\u0094j`rnHGA", "6TTØýÞÌ½"));
            }
            selStart = selExtend = TextPosition.None;
        }
        #endregion

        /// <summary>
        /// Returns true if our selection and select are different.
        /// </summary>
        public Boolean HasSelection {
            get {
                // True when the range is non-empty or the select point lies elsewhere than Start.
                return start != end || start != select;
            }
        }

        public TextPosition First {
            get {
                // On a tie Select is returned; the result is the earlier of Start and Select.
                if (start.CompareTo(select) < 0) {
                    return start;
                }
                return select;
            }
        }

        public TextPosition Last {
            get {
                // On a tie End is returned; the result is the later of End and Select.
                if (end.CompareTo(select) < 0) {
                    return select;
                }
                return end;
            }
        }
        #endregion

        #region Member variables
        /// <summary>
        /// A new selection starts with all three positions at (0, 0) and the extended pair at None,
        /// so HasSelection is false.
        /// </summary>
        private TextPosition start = new TextPosition(0, 0);
        private TextPosition end = new TextPosition(0, 0);
        private TextPosition select = new TextPosition(0, 0);
        #endregion

        public Selection() {
            IsReadOnly = false;
        }

        /// <summary>
        /// Copies private fields rather than calling setters, so a read-only copy can be built
        /// without throwing and without clearing the extended pair.
        /// </summary>
        public Selection(Selection other, Boolean readOnly) {
            start = other.start;
            end = other.end;
            select = other.select;
            selStart = other.selStart;
            selExtend = other.selExtend;
            IsValidated = other.IsValidated;
            IsReadOnly = readOnly;
        }

        public void Restore(SelectionState state) {
            if (IsReadOnly) {
                throw new Exception("Can't modify read-only Selection object.");
            }
            // Direct field writes keep the restored extended pair; the setters would have cleared
            // it.
            start = state.Start;
            end = state.End;
            select = state.Select;
            selStart = state.SelStart;
            selExtend = state.SelExtend;
        }

        public override Boolean Equals(Object other) {
            if (!(other is Selection)) {
                return false;
            }
            // Delegates to the == operator, so Equals and == always agree.
            return this == other as Selection;
        }

        public override Int32 GetHashCode() {
            // Hashes the same five positions that == compares, so equal selections hash alike.
            return unchecked(((((1419504170 * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(start)) * -1521134295 +
                EqualityComparer<TextPosition>.Default.GetHashCode(end)) * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(select)) * -1521134295 +
                EqualityComparer<TextPosition>.Default.GetHashCode(selStart)) * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(selExtend));
        }

        public static Boolean operator ==(Selection left, Selection right) {
            // The casts to Object compare references and avoid calling this operator again; two
            // nulls count as equal.
            if ((Object)left == (Object)right) {
                return true;
            }
            if ((Object)left == null) {
                return false;
            }
            if ((Object)right == null) {
                return false;
            }
            return left.start == right.start &&
                    left.end == right.end &&
                    left.select == right.select &&
                    left.selStart == right.selStart &&
                    left.selExtend == right.selExtend;
        }

        public static Boolean operator !=(Selection left, Selection right) {
            return !(left == right);
        }

        /// <summary>
        /// Widens the start / end of our selection to include the select position.
        /// </summary>
        /// <returns>Whether our selection has changed or not.</returns>
        public Boolean ExpandToSelect() {
            Boolean changed = false;
            // Goes through the setters, so each widening resets IsValidated and the extended pair.
            // A read-only instance throws only when a widening is actually needed.
            if (Select < Start) {
                Start = Select;
                changed = true;
            }
            if (Select > End) {
                End = Select;
                changed = true;
            }
            return changed;
        }

        internal void Swap() {
            TextPosition other;
            // If Start=A, End=B and Select=C with C after A, the result is Start=End=C and
            // Select=A. Otherwise Select takes the old End.
            if (Select > Start) {
                other = Start;
            }
            else {
                other = End;
            }
            // End is assigned first, then Start, each through its setter, and only then does
            // Select take the saved position.
            Start = End = Select;
            Select = other;
        }

        public override String ToString() {
            // Lists all five positions in order, each after its own label string.
            return DecodeString("\u0093Ü", "") + Start + DecodeString("ý¶Ñ", "Çï\u009D\u0088ÝË") + End +
                DecodeString(";q\u0013", "Zv]ì^I") + Select + DecodeString("¼îÙ\u008B", "\\\u0099=iÙ·") + SelStart +
                DecodeString("\u0082äÕ\u008D", "") + SelExtend;
        }
    }
}
