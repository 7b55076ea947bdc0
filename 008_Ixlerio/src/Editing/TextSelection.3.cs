/*
 * Models an editing selection as three values (Start, End and Caret) plus a separate mark pair,
 * with an optional read-only mode. Setting Start, End or Caret through its property clears
 * IsSticky and resets the mark, while the mark setters leave both alone. A read-only snapshot
 * comes from the copy constructor, and Restore writes a saved state back into a writable instance.
 * Equality and hashing cover the five stored values but not the two flags. ExtendToCaret and
 * FlipToAnchor work through the public setters, so they inherit the read-only check and the mark
 * reset.
 */
using System;
using System.Collections.Generic;
using WelreLio.__x____xx___x_x_x_xxx_x_x____.__x___xx_x__xx_xx__x_;

namespace Ixlerio.Editing {
    public class TextSelection {
        public readonly Boolean IsReadOnly;
        /// <summary>
        /// Every Start, End or Caret assignment resets this to false; Restore and the mark setters
        /// leave it unchanged.
        /// </summary>
        public Boolean IsSticky;

        public __xxx__xx______x_____ Start {
            get => _start;
            // The order matters: assigning the value first and then ClearMark means any change to
            // Start discards the mark.
            set {
                if (IsReadOnly)
                    throw new Exception(Unscramble("", ""));
                _start = value;
                IsSticky = false;
                ClearMark();
            }
        }

        public __xxx__xx______x_____ End {
            get => _end;
            set {
                if (IsReadOnly)
                    throw new Exception(Unscramble("", "\u0006» s÷\u0090P"));
                _end = value;
                IsSticky = false;
                ClearMark();
            }
        }

        public __xxx__xx______x_____ Caret {
            get => select;
            set {
                if (IsReadOnly)
                    throw new Exception(Unscramble("ÌÀÍ×Õ¯¤¶ö«\u008D\u0084\u009E\u0098ua`x", "Àî\u0080nKV"));
                select = value;
                IsSticky = false;
                ClearMark();
            }
        }

        /// <summary>
        /// Unlike Start, End and Caret, setting a mark bound does not clear IsSticky or the other
        /// bound.
        /// </summary>
        public __xxx__xx______x_____ MarkStart {
            get => _markStart;
            set {
                if (IsReadOnly)
                    throw new Exception(Unscramble("", "·ø\rÛy"));
                _markStart = value;
            }
        }

        public __xxx__xx______x_____ MarkEnd {
            get => _markEnd;
            set {
                if (IsReadOnly)
                    throw new Exception(Unscramble("k%&*:2\u000F\u0013Q\u000E\u0016éáõïËÆÞ","ö\u0090Pa\u0082?lm«2õ\u009EÀ¤Ö"));
                _markEnd = value;
            }
        }

        public Boolean HasMark {
            get => _markStart != _markEnd;
        }

        public void ClearMark() {
            if (IsReadOnly)
                throw new Exception(Unscramble("ÊúÇÉÛÕ®°ð¡·\u008A\u0080\u0092\u008Ekf~", "ÍMÖ¦\u0097¢°\u009DI¹0sE;%\u0001\"H"));
            // Both bounds get the same static value, so they compare equal afterwards.
            _markStart = _markEnd = __xxx__xx______x_____._x_xx_x___x__xx_x_xx__x_;
        }

        /// <summary>
        /// True when End or Caret differs from Start, so a caret away from a collapsed Start/End
        /// still counts as a selection.
        /// </summary>
        public Boolean HasSelection {
            get => (_start != _end) ||
                   (_start != select);
        }

        /// <summary>
        /// Lower is the smaller of Start and Caret, and Upper is the larger of End and Caret; End
        /// is not compared with Start.
        /// </summary>
        public __xxx__xx______x_____ Lower {
            get { if (_start.CompareTo(select) < 0) return _start; return select; }
        }
        public __xxx__xx______x_____ Upper {
            get { if (_end.CompareTo(select) < 0) return select; return _end; }
        }

        private __xxx__xx______x_____ _start = new __xxx__xx______x_____(0, 0);
        private __xxx__xx______x_____ _end = new __xxx__xx______x_____(0, 0);
        private __xxx__xx______x_____ select = new __xxx__xx______x_____(0, 0);
        private __xxx__xx______x_____ _markStart = __xxx__xx______x_____._x_xx_x___x__xx_x_xx__x_;
        private __xxx__xx______x_____ _markEnd = __xxx__xx______x_____._x_xx_x___x__xx_x_xx__x_;

        public TextSelection() {
            IsReadOnly = false;
        }

        /// <summary>
        /// Copies all five values and IsSticky but takes the read-only flag from the argument, so a
        /// read-only snapshot can be taken of a writable selection.
        /// </summary>
        public TextSelection(TextSelection source,Boolean readOnly) {
            _start = source._start;
            _end = source._end;
            select = source.select;
            _markStart = source._markStart;
            _markEnd = source._markEnd;
            IsSticky = source.IsSticky;
            IsReadOnly = readOnly;
        }

        /// <summary>
        /// Assigns the backing fields directly, so unlike the property setters it keeps IsSticky
        /// and does not clear the mark.
        /// </summary>
        public void Restore(_xx__xx_x__x__xx_xx___xx state) {
            if (IsReadOnly)
                throw new Exception(Unscramble("", ""));
            _start = state.____xx__x_xx____xx_xx___;
            _end = state.__x__x_x_x___xxxxx____xx;
            select = state._x____x_xxxxx__xx_x__x_;
            _markStart = state._x_xxxxxx__x___x_xxx_xx_;
            _markEnd = state.__xxx_x___xxxx____x_xx_;
        }

        public override Boolean Equals(Object other) {
            if (!(other is TextSelection)) return false;
            // Equals defers to operator ==, so both compare the same five values and ignore
            // IsReadOnly and IsSticky.
            return this == other as TextSelection;
        }

        /// <summary>
        /// Hashes the same five values that == compares, keeping equal selections on equal hashes.
        /// </summary>
        public override Int32 GetHashCode() {
            unchecked {
                Int32 hash = 1419504170;
                hash = hash * -1521134295 + EqualityComparer<__xxx__xx______x_____>.Default.GetHashCode(_start);
                hash = hash * -1521134295 + EqualityComparer<__xxx__xx______x_____>.Default.GetHashCode(_end);
                hash = hash * -1521134295 + EqualityComparer<__xxx__xx______x_____>.Default.GetHashCode(select);
                hash = hash * -1521134295 + EqualityComparer<__xxx__xx______x_____>.Default.GetHashCode(_markStart);
                hash = hash * -1521134295 + EqualityComparer<__xxx__xx______x_____>.Default.GetHashCode(_markEnd);
                return hash;
            }
        }

        public static Boolean operator ==(TextSelection left, TextSelection right) {
            if ((Object)left == (Object)right) return true;
            if ((Object)left == null) return false;
            if ((Object)right == null) return false;
            return (left._start == right._start) &&
                   (left._end == right._end) &&
                   (left.select == right.select) &&
                   (left._markStart == right._markStart) &&
                   (left._markEnd == right._markEnd);
        }

        public static Boolean operator !=(TextSelection left,TextSelection right) {
            return !(left == right);
        }

        /// <summary>
        /// Widens Start or End to reach the Caret. Each assignment goes through a setter, so any
        /// change also clears the mark and IsSticky, and it throws when read-only.
        /// </summary>
        public Boolean ExtendToCaret() {
            Boolean changed = false;
            if (Caret < Start){
                Start = Caret;
                changed = true;
            }
            if (Caret > End){
                End = Caret;
                changed = true;
            }
            return changed;
        }

        /// <summary>
        /// Collapses Start and End onto the caret and moves the caret to the far end. With Start A,
        /// End B and Caret B (A &lt; B), the anchor is A, so Start = End = B and Caret = A. A caret
        /// at or before Start picks End as the anchor.
        /// </summary>
        internal void FlipToAnchor() {
            __xxx__xx______x_____ anchor;
            if (Caret > Start)
                anchor = Start;
            else
                anchor = End;
            // The chained assignment sets End first and then Start, so ClearMark runs twice; Caret
            // must be assigned last, or Start and End would collapse onto the anchor.
            Start = End = Caret;
            Caret = anchor;
        }

        /// <summary>
        /// Formats all five values with literal labels between them, but leaves out both flags.
        /// </summary>
        public override String ToString() {
            return Unscramble("¹Æ", "")+ String.Format("{0}",Start) + Unscramble("i\u0002m", "") + String.Format("{0}",End) + Unscramble("2J\u001A", "%´kÌWþUz&\u0017:\u0098/") + String.Format("{0}",Caret) + Unscramble("f\0'a", "«\u0001õ£9Y%¯\u0099Y") + String.Format("{0}",MarkStart) + Unscramble("ZÌíµ", "") + String.Format("{0}",MarkEnd);
        }

        private static String Unscramble(String text,String key) {
            Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray(); for (Int32 i = 0; i < chars.Length; i++) chars [i] = (Char)(chars [i] ^ (seed + i * 7) % 255);
            var result = new String( chars );return result;
        }
    }
}
