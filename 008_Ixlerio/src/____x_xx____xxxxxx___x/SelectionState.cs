/*
 * Tracks a text selection as three positions (Start, End and Cursor) plus a separate highlight
 * range, with read-only mode fixed at construction. Each property setter and ClearHighlight throw
 * when IsReadOnly is set, and the copy constructor can produce a frozen snapshot of a live state.
 * Moving Start, End or Cursor through their setters marks IsUpToDate false and clears the
 * highlight. Setting the highlight bounds does neither, so a highlight has to be set after any
 * position change or it is lost. Equality and hashing look at the five positions only.
 */
namespace Ixlerio.____x_xx____xxxxxx___x {
	using System;

	public class SelectionState {
		public readonly bool IsReadOnly;

		public SelectionState() {
			IsReadOnly = false;
		}
		/// <summary>
		/// Set false by the Start, End and Cursor setters but not by the highlight setters or
		/// CopyFrom; the copy constructor carries it over.
		/// </summary>
		public bool IsUpToDate;

		public ___x__x_xx__x_____x__x_ Start {
			set {
				if (IsReadOnly) throw new Exception(Decode("\u000F\u0001\n\u0016\u0016îë÷µêÊÅÝÙË¯¢º", "YÃkÔ,ì8\u008F®ì:*"));
				start = value;
				IsUpToDate = false;
				// ClearHighlight does its own read-only check, which has already passed above, so
				// this call cannot be the one that throws.
				ClearHighlight();
			}
			get {
				return start;
			}
		}
		private ___x__x_xx__x_____x__x_ start = new ___x__x_xx__x_____x__x_(0, 0);

		public ___x__x_xx__x_____x__x_ End {
			set {
				if (IsReadOnly) throw new Exception(Decode("JzGI[U.0p!7\n\0\u0012\u000Eèçá", "tÌ+«\u009A\u001B\u0097¤"));
				end = value;
				IsUpToDate = false;
				ClearHighlight();
			}
			get {
				return end;
			}
		}
		private ___x__x_xx__x_____x__x_ end = new ___x__x_xx__x_____x__x_(0, 0);

		public ___x__x_xx__x_____x__x_ Cursor {
			set {
				if (IsReadOnly) throw new Exception(Decode("n&+571\n\u0014T\rëæüöêÌÃÝ", "\\¼\u009F\u0083E¢Î9/FI"));
				select = value;
				IsUpToDate = false;
				ClearHighlight();
			}
			get {
				return select;
			}
		}
		private ___x__x_xx__x_____x__x_ select = new ___x__x_xx__x_____x__x_(0, 0);

		public ___x__x_xx__x_____x__x_ HighlightStart {
			set {
				if (IsReadOnly) throw new Exception(Decode("c]^\"\":7\u001BI\u0006\u001E\u0011éíçóÎÆ", ".\u001Eóð\nñsE="));
				highlightStart = value;
			}
			get {
				return highlightStart;
			}
		}
		/// <summary>
		/// Both highlight bounds begin at the same static value, so HasHighlight starts false.
		/// </summary>
		private ___x__x_xx__x_____x__x_ highlightStart = ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x;

		public ___x__x_xx__x_____x__x_ HighlightEnd {
			set {
				if (IsReadOnly) throw new Exception(Decode("ÿÑÚ¦¦¾»§Å\u009A\u009A\u0095nhd~qK", "y\u000B¦\u0082\r"));
				highlightEnd = value;
			}
			get {
				return highlightEnd;
			}
		}
		private ___x__x_xx__x_____x__x_ highlightEnd = ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x;

		public bool HasHighlight {
			get {
				return highlightStart != highlightEnd;
			}
		}



		public void ClearHighlight() {
			if (IsReadOnly) throw new Exception(Decode("0\u000C\u0011\u0013\u0011ëàêº×ÁÀÚÜ°¢½·", "¼ë·\u0002\u009Fæn"));

			highlightStart = highlightEnd = ___x__x_xx__x_____x__x_.____x_xx__x___x_x__x_x;
		}

		public bool HasSelection {
			get {
				// True when any of the three positions differs, so Start equal to End with Cursor
				// elsewhere still counts as a selection.
				return start != end || start != select;
			}
		}

		public ___x__x_xx__x_____x__x_ First {
			get {
				// Picks the smaller of Start and Cursor without looking at End; on a tie Cursor is
				// returned.
				if (start.CompareTo(select) < 0) {
					return start;
				} else {
					return select;
				}
			}
		}

		public ___x__x_xx__x_____x__x_ Last {
			get {
				// Picks the larger of End and Cursor without looking at Start; on a tie End is
				// returned.
				if (end.CompareTo(select) < 0) {
					return select;
				} else {
					return end;
				}
			}
		}

		/// <summary>
		/// XORs character i with (seed + 7i) mod 255, where seed is the first four key characters
		/// summed and wrapped to 16 bits; for seed 300 and i = 2 the mask is 314 mod 255 = 59.
		/// Applying it twice with the same key gives back the input.
		/// </summary>
		private static string Decode(string encoded, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}

		/// <summary>
		/// Copies all five positions and IsUpToDate, and the copy's read-only mode comes from the
		/// argument, not from the source.
		/// </summary>
		public SelectionState(SelectionState source, bool readOnly) {
			start = source.start;
			end = source.end;
			select = source.select;
			highlightStart = source.highlightStart;
			highlightEnd = source.highlightEnd;
			IsUpToDate = source.IsUpToDate;
			IsReadOnly = readOnly;
		}



		/// <summary>
		/// Assigns the fields directly and bypasses the property setters, so IsUpToDate is left as
		/// it was.
		/// </summary>
		public void CopyFrom(__x____x_x__x__x_xxx_x__ other) {
			if (IsReadOnly) throw new Exception(Decode("\n:\u0007\t\u001B\u0015îð°á÷ÊÀÒÎ¨§¡", "H´ ;ÇC°×"));

			start = other.__xxxx__xx____xxxxx_x___;
			end = other.__x_x_x__xx___xxx_x___x_;
			select = other.__x___x_x_x_x__x_xxxx_xx;
			highlightStart = other._x_xxx__x_xx_x___xxx___;
			highlightEnd = other.__x__x_x___x__x_xxx_;

		}

		public override bool Equals(object obj) {
			if (!(obj is SelectionState)) return false;
			// Delegates to the == operator, which ignores IsUpToDate and IsReadOnly.
			if (this == (obj as SelectionState)) return true;
			return false;
		}

		public override int GetHashCode() {
			// Combines the same five positions that == compares, so equal states hash alike.
			return ((((unchecked(1419504170 * -1521134295) + System.Collections.Generic.EqualityComparer<___x__x_xx__x_____x__x_>.Default.GetHashCode(start)) * -1521134295 + System.Collections.Generic.EqualityComparer<___x__x_xx__x_____x__x_>.Default.GetHashCode(end)) * -1521134295 + System.Collections.Generic.EqualityComparer<___x__x_xx__x_____x__x_>.Default.GetHashCode(select)) * -1521134295 + System.Collections.Generic.EqualityComparer<___x__x_xx__x_____x__x_>.Default.GetHashCode(highlightStart)) * -1521134295 + System.Collections.Generic.EqualityComparer<___x__x_xx__x_____x__x_>.Default.GetHashCode(highlightEnd);
		}

		public static bool operator ==(SelectionState left, SelectionState right) {
			// The reference check covers two nulls or the same instance; the casts to object keep
			// these checks from recursing into this operator.
			if ((object)left == (object)right) return true;
			if ((object)left == null) return false;
			if ((object)right == null) return false;
			if (left.start != right.start) return false;
			if (left.end != right.end) return false;
			if (left.select != right.select) return false;
			if (left.highlightStart != right.highlightStart) return false;
			if (left.highlightEnd != right.highlightEnd) return false;
			return true;
		}

		public static bool operator !=(SelectionState left, SelectionState right) {
			return !(left == right);
		}

		/// <summary>
		/// Grows Start or End outward to reach Cursor and reports whether either moved. For
		/// example, Start 5, End 9 and Cursor 3 set Start to 3 and return true. It works through
		/// the setters, so it throws when read-only and any change clears the highlight.
		/// </summary>
		public bool ExtendToCursor() {
			bool changed = false;
			if (Cursor < Start) {
				Start = Cursor;
				changed = true;
			}
			if (Cursor > End) {
				End = Cursor;
				changed = true;
			}
			return changed;
		}

		/// <summary>
		/// Puts Start and End on Cursor and moves Cursor to the old far end: Start 2, End 8 and
		/// Cursor 8 become Start 8, End 8 and Cursor 2.
		/// </summary>
		internal void CollapseToCursor() {
			var other = default(___x__x_xx__x_____x__x_);
			if (Cursor > Start) {
				other = Start;
			} else {
				other = End;
			}
			// These setters clear the highlight and IsUpToDate, so the collapsed state keeps no
			// highlight.
			Start = End = Cursor;
			Cursor = other;
		}

		public override string ToString() {
			// Lists all five positions, each preceded by a label.
			return Decode("\u0010Y", "\r²w%Fî\u0093\u00A0\u0002g»ª¡)×¢") + Start + Decode("è\u009Dì", "") + End + Decode("C9K", "") + Cursor + Decode("})\u0018H", "") + HighlightStart + Decode("Î¸\u0099>", "eí¨ò,:") + HighlightEnd;
		}
	}
}
