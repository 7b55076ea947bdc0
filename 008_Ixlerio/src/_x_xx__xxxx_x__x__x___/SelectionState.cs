/*
 * Tracks a selection as Start, End and Select values plus an optional mark range, with an IsValid
 * flag and an optional read-only mode. Every setter and mutating method throws when IsReadOnly is
 * set. Changing Start, End or Select also clears IsValid and the mark, while the mark setters
 * leave both alone. Equality and hashing use only the five position fields and ignore IsValid and
 * IsReadOnly.
 */
using System.Collections.Generic;
using System.Linq;

using WelreLio.Sys;

namespace Ixlerio._x_xx__xxxx_x__x__x___
    {
    public class SelectionState
        {
        private _x______x_xx____x_x_x_xx start = new _x______x_xx____x_x_x_xx(0, 0);
        private _x______x_xx____x_x_x_xx end = new _x______x_xx____x_x_x_xx(0, 0);
        _x______x_xx____x_x_x_xx select = new _x______x_xx____x_x_x_xx(0, 0);
        /// <summary>
        /// Both mark ends start at the same static value, so HasMark stays false until one of them
        /// changes.
        /// </summary>
        private _x______x_xx____x_x_x_xx markStart = _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x;
        private _x______x_xx____x_x_x_xx markEnd = _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x;
        public readonly bool IsReadOnly;
        /// <summary>
        /// The Start, End and Select setters set this to false; within this class it only becomes
        /// true by copying it from a source state.
        /// </summary>
        public bool IsValid;

        public _x______x_xx____x_x_x_xx Start
            {
            get => start;
            set
                {
                if (IsReadOnly) throw new System.Exception(Unscramble("|P]'%?4&F\u001B\u001D\u0014îèäþñË", ""));
                start = value;
                IsValid = false;
                // Moving any selection end discards a previously set mark.
                ClearMark();
                }
            }
        public _x______x_xx____x_x_x_xx End
            {
            get => end;
            set
                {
                if (IsReadOnly) throw new System.Exception(Unscramble("=\u0013\u001CàäüõÙ\u0087ØÜÓ¯«¥±°\u0088", "ýÑ7h¯\u0093\u001E°Ý9ö}o1"));
                end = value;
                IsValid = false;
                ClearMark();
                }
            }
        public _x______x_xx____x_x_x_xx Select
            {
            get => select;
            set
                {
                if (IsReadOnly) throw new System.Exception(Unscramble("þÖÛ¥§¡º¤Ä\u009D\u009B\u0096mi{\u007FrJ", "½\u008DT\rã\u0085µcL"));
                select = value;
                IsValid = false;
                ClearMark();
                }
            }
        public _x______x_xx____x_x_x_xx MarkStart
            { get => markStart;
                set
                {
                if (IsReadOnly) throw new System.Exception(Unscramble("üÕÊÚÔÊÑÔîë÷ë", "JVà\u0084\tâlU\u008D¤ ï"));
                markStart = value;
                }
            }
        public _x______x_xx____x_x_x_xx MarkEnd
            { get => markEnd;
                set
                {
                if (IsReadOnly) throw new System.Exception(Unscramble("ãÝÞ¢¢º·\u009BÉ\u0086\u009E\u0091jl`rMG", "\u0083\u0098ÏÅEq¨UMXÉ"));
                markEnd = value;
                }
            }
        public bool HasMark { get => this.markStart != this.markEnd; }

        public void ClearMark()
            {
            if (IsReadOnly) throw new System.Exception(Unscramble("", "p\u008803ç"));
            markStart = markEnd = _x______x_xx____x_x_x_xx._xx__x_xx___x_xx_xxx_x_x;
            }
        /// <summary>
        /// True when Start and End differ or when Start and Select differ, so End equal to Start
        /// with Select elsewhere still counts.
        /// </summary>
        public bool HasSelection { get => this.start != this.end || this.start != this.select; }
        public _x______x_xx____x_x_x_xx First
            {
            get
                {
                // Picks the earlier of Start and Select and never looks at End, just as Last never
                // looks at Start.
                return start.CompareTo(select) < 0 ? start : select;
                }
            }

        public _x______x_xx____x_x_x_xx Last
            {
            get
                {
                return (end.CompareTo(this.select) < 0 ? this.select : this.end);
                }
            }

        public SelectionState()
            {
            IsReadOnly = false;
            }
        /// <summary>
        /// Copies all five positions and IsValid, then applies the given read-only flag, giving a
        /// snapshot that can be frozen.
        /// </summary>
        public SelectionState(SelectionState source, bool readOnly)
            {
            this.start = source.start;
            this.end = source.end;
            this.select = source.select;
            this.markStart = source.markStart;
            this.markEnd = source.markEnd;
            this.IsValid = source.IsValid;
            this.IsReadOnly = readOnly;
            }
        /// <summary>
        /// Writes the five fields directly instead of going through the setters, so IsValid is kept
        /// and the mark comes from the source instead of being cleared.
        /// </summary>
        public void CopyFrom(_xx__xxx_xx_x___xx_xxx__ source)
            {
            if (IsReadOnly) throw new System.Exception(Unscramble("", "ç\u008E\u0085Óü"));
            start = source._xx_xx__xxxxxxxxx_x_x__;
            end = source.___x_x_x_x_x_x_x______xx;
            select = source._x____x____xxxx_x____;
            markStart = source._xxxx___x___x__x__xx__x;
            markEnd = source._x_x__xxxx__x__x________;
            }
        public override bool Equals(object obj)
            {
            if (!(obj is SelectionState)) return false;
            return (this == obj as SelectionState);
            }
        public override int GetHashCode()
            {
            // Combines the same five fields that == compares, so equal states hash equally;
            // unchecked lets the multiplications wrap.
            return (unchecked((((((1419504170 * -1521134295 + EqualityComparer<_x______x_xx____x_x_x_xx>.Default.GetHashCode(start)) * -1521134295 + EqualityComparer<_x______x_xx____x_x_x_xx>.Default.GetHashCode(end)) * -1521134295 + EqualityComparer<_x______x_xx____x_x_x_xx>.Default.GetHashCode(select)) * -1521134295 + EqualityComparer<_x______x_xx____x_x_x_xx>.Default.GetHashCode(markStart)) * -1521134295 + EqualityComparer<_x______x_xx____x_x_x_xx>.Default.GetHashCode(markEnd))));
            }

        public static bool operator ==(SelectionState left, SelectionState right)
            {
            // The reference check first handles two nulls and the same instance; a single null
            // then compares unequal.
            if ((object)left == (object)right) return true;
            if ((object)left == null) return false;
            if ((object)right == null) return false;
            return (left.start == right.start) && (left.end == right.end) && (left.select == right.select) && (left.markStart == right.markStart) && (left.markEnd == right.markEnd);
            }
        public static bool operator !=(SelectionState left, SelectionState right)
            {
            return (!(left == right));
            }

        /// <summary>
        /// Widens Start or End to reach Select when Select lies outside them, going through the
        /// setters, so any change also clears IsValid and the mark. If Select is before Start,
        /// Start moves to Select and the result is true; if Select is already inside, nothing
        /// changes and the result is false.
        /// </summary>
        public bool ExtendToSelect()
            {
            bool changed = false;
            if (this.Select < this.Start) { this.Start = this.Select; changed = true; }
            if (this.Select > this.End) { this.End = this.Select; changed = true; }
            return (changed);
            }

        /// <summary>
        /// Collapses Start and End onto Select and moves Select to the far end. When Select is
        /// after Start it becomes the old Start, otherwise the old End, which also covers Select
        /// equal to Start.
        /// </summary>
        internal void SwapToSelect()
            {
            _x______x_xx____x_x_x_xx other;
            // other must be captured here, before Start and End are overwritten below.
            if (Select > Start) other = Start;
            else other = End;

            Start = End = Select;
            Select = other;
            }

        /// <summary>
        /// Joins the five properties with scrambled labels between them.
        /// </summary>
        public override string ToString() => Unscramble("s|", "") + $"{Start}" + Unscramble("\0u\u0014", "") + $"{End}" + Unscramble("\u0002z\n", "qÔ§4¬%ø") + $"{Select}" + Unscramble("´ÖÑ\u0093", "`(¤g«\u001Eõ}\u0013\u00AD\t") + $"{MarkStart}" + Unscramble("U1æ°", "\u000FpªKéÒ\u0018n½\u0082½Ûj") + $"{MarkEnd}";
        static string Unscramble(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255)); return new string(chars); }
        }
    }
