/*
 * Tracks an editor selection as three positions (start, end and caret) plus an optional
 * composition range, and can be frozen into a read-only copy. The Start, End and Caret setters
 * each reset PreserveColumn and clear the composition, so code that sets a composition must do so
 * after moving these positions. ExpandToCaret and SwapCaret go through those setters, while
 * Restore and the copy constructor write the fields directly. Equality and hashing use the five
 * positions only.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.Editing
{
	public class TextSelection
	{
		/// <summary>
		/// Set only by the constructors; when true, any attempt to change a position throws before
		/// anything is written.
		/// </summary>
		public readonly bool IsReadOnly;

		/// <summary>
		/// Cleared by every Start, End or Caret assignment; Restore leaves it untouched and the
		/// copy constructor copies it.
		/// </summary>
		public bool PreserveColumn;

		public TextPosition Start
		{
			get
			{
				return this.start;
			}
			set
			{
				bool readOnly = this.IsReadOnly;
				if (readOnly)
				{
					throw new Exception(DecodeString("2\u0002\u000F\u0011\u0013íæè¸éÏÂØÚ¶\u00A0¿¹", "*Ëïz[\u0096"));
				}
				this.start = value;
				this.PreserveColumn = false;
				this.ClearComposition();
			}
		}

		public TextPosition End
		{
			get
			{
				return this.end;
			}
			set
			{
				bool readOnly = this.IsReadOnly;
				if (readOnly)
				{
					throw new Exception(DecodeString("°\u008C\u0091\u0093\u0091ham;T@_[_1%<4", "\"\u000C\t«\u00AD"));
				}
				this.end = value;
				this.PreserveColumn = false;
				this.ClearComposition();
			}
		}

		public TextPosition Caret
		{
			get
			{
				return this.select;
			}
			set
			{
				bool readOnly = this.IsReadOnly;
				if (readOnly)
				{
					throw new Exception(DecodeString("8\u0014\u0019\u001Béãøâ\u0082ßÙØÒ¤¸ºµ\u008F", "fd5j\u0002N¬\u008E;E*ð"));
				}
				this.select = value;
				this.PreserveColumn = false;
				this.ClearComposition();
			}
		}

		/// <summary>
		/// Unlike Start, End and Caret, setting a composition bound does not clear anything else.
		/// </summary>
		public TextPosition CompositionStart
		{
			get
			{
				return this.compositionStart;
			}
			set
			{
				bool readOnly = this.IsReadOnly;
				if (readOnly)
				{
					throw new Exception(DecodeString(":\n\u0017\u0019ëåþà\u0080ÑÇÚÐ¢¾¸·±", ""));
				}
				this.compositionStart = value;
			}
		}

		public TextPosition CompositionEnd
		{
			get
			{
				return this.compositionEnd;
			}
			set
			{
				bool readOnly = this.IsReadOnly;
				if (readOnly)
				{
					throw new Exception(DecodeString("ûÕÖÚª¢¿£Á\u009E\u0086\u0099\u0091dxzuO", "N¸p2ùx®\u00A0\u000B\u0098¡d"));
				}
				this.compositionEnd = value;
			}
		}

		/// <summary>
		/// Both bounds default to TextPosition.Invalid, so a cleared or never-set composition
		/// counts as none.
		/// </summary>
		public bool HasComposition
		{
			get
			{
				return this.compositionStart != this.compositionEnd;
			}
		}

		public void ClearComposition()
		{
			bool readOnly = this.IsReadOnly;
			if (readOnly)
			{
				throw new Exception(DecodeString("", ""));
			}
			this.compositionStart = (this.compositionEnd = TextPosition.Invalid);
		}

		/// <summary>
		/// False only when start, end and caret are all equal.
		/// </summary>
		public bool HasSelection
		{
			get
			{
				return this.start != this.end || this.start != this.select;
			}
		}

		/// <summary>
		/// Earlier of start and caret; end is not consulted.
		/// </summary>
		public TextPosition LowerBound
		{
			get
			{
				int num = this.start.CompareTo(this.select);
				bool flag = num < 0;
				TextPosition result;
				if (flag)
				{
					result = this.start;
				}
				else
				{
					result = this.select;
				}
				return result;
			}
		}

		/// <summary>
		/// Later of end and caret; start is not consulted.
		/// </summary>
		public TextPosition UpperBound
		{
			get
			{
				int num = this.end.CompareTo(this.select);
				bool flag = num < 0;
				TextPosition result;
				if (flag)
				{
					result = this.select;
				}
				else
				{
					result = this.end;
				}
				return result;
			}
		}

		public TextSelection()
		{
			this.IsReadOnly = false;
		}

		/// <summary>
		/// Copies every field including PreserveColumn; passing readOnly as true gives a copy whose
		/// positions can no longer be changed.
		/// </summary>
		public TextSelection(TextSelection other, bool readOnly)
		{
			this.start = other.start;
			this.end = other.end;
			this.select = other.select;
			this.compositionStart = other.compositionStart;
			this.compositionEnd = other.compositionEnd;
			this.PreserveColumn = other.PreserveColumn;
			this.IsReadOnly = readOnly;
		}

		/// <summary>
		/// Writes the fields directly, so unlike the setters it keeps the restored composition and
		/// leaves PreserveColumn untouched.
		/// </summary>
		public void Restore(SelectionState state)
		{
			bool readOnly = this.IsReadOnly;
			if (readOnly)
			{
				throw new Exception(DecodeString("î¦«µ·±\u008A\u0094Ô\u008Dje}ykOBZ", ""));
			}
			this.start = state.Start;
			this.end = state.End;
			this.select = state.Caret;
			this.compositionStart = state.CompositionStart;
			this.compositionEnd = state.CompositionEnd;
		}

		/// <summary>
		/// Compares the five positions only; IsReadOnly and PreserveColumn are ignored, so a fresh
		/// read-only copy equals its source.
		/// </summary>
		public override bool Equals(object obj)
		{
			bool flag = !(obj is TextSelection);
			return !flag && this == (obj as TextSelection);
		}

		public override int GetHashCode()
		{
			int num = 1419504170;
			num = unchecked(num * -1521134295) + EqualityComparer<TextPosition>.Default.GetHashCode(this.start);
			num = num * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(this.end);
			num = num * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(this.select);
			num = num * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(this.compositionStart);
			return num * -1521134295 + EqualityComparer<TextPosition>.Default.GetHashCode(this.compositionEnd);
		}

		/// <summary>
		/// Two nulls are equal through the reference check, and null never equals an instance.
		/// </summary>
		public static bool operator ==(TextSelection left, TextSelection right)
		{
			bool flag = ReferenceEquals(left, right);
			bool result;
			if (flag)
			{
				result = true;
			}
			else
			{
				bool flag2 = ReferenceEquals(left, null);
				if (flag2)
				{
					result = false;
				}
				else
				{
					bool flag3 = ReferenceEquals(right, null);
					if (flag3)
					{
						result = false;
					}
					else
					{
						result = (left.start == right.start && left.end == right.end && left.select == right.select && left.compositionStart == right.compositionStart && left.compositionEnd == right.compositionEnd);
					}
				}
			}
			return result;
		}

		public static bool operator !=(TextSelection left, TextSelection right)
		{
			return !(left == right);
		}

		/// <summary>
		/// Grows the range so it includes the caret and reports whether anything moved; with
		/// positions P1 &lt; P2 &lt; P3, start P2, end P3 and caret P1, start becomes P1 and true
		/// is returned. A move goes through the setters, so it also clears PreserveColumn and the
		/// composition, and throws on a read-only selection.
		/// </summary>
		public bool ExpandToCaret()
		{
			bool result = false;
			bool flag = this.Caret < this.Start;
			if (flag)
			{
				this.Start = this.Caret;
				result = true;
			}
			bool flag2 = this.Caret > this.End;
			if (flag2)
			{
				this.End = this.Caret;
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Collapses start and end onto the caret and moves the caret to the opposite bound: to
		/// start if the caret is after start, else to end. With start P1, end P3 and caret P3,
		/// start and end become P3 and the caret becomes P1. End is assigned before Start.
		/// </summary>
		internal void SwapCaret()
		{
			TextPosition other;
			bool flag = this.Caret > this.Start;
			if (flag)
			{
				other = this.Start;
			}
			else
			{
				other = this.End;
			}
			this.Start = (this.End = this.Caret);
			this.Caret = other;
		}

		public override string ToString()
		{
			return DecodeString("\u0081î", "\u009A@ Ò\u009Eã") + string.Format("{0}", this.Start) + DecodeString("*C\"", "\\\"ú\u0090ð\u001BJ") + string.Format("{0}", this.End) + DecodeString("4H\u0018", "") + string.Format("{0}", this.Caret) + DecodeString("ó\u0097\u0092Ò", "²aeZ4:JöG\u0080") + string.Format("{0}", this.CompositionStart) + DecodeString("\u0011uZ|", "QÆÃU\u009E²ª") + string.Format("{0}", this.CompositionEnd);
		}

		/// <summary>
		/// Same XOR routine as in MarkupAttributes: the first four key characters are summed, then
		/// each character i is XORed with (sum + 7i) % 255.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char num = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (num + i * 7) % 255);
			}
			return new string(array);
		}

		private TextPosition start = new TextPosition(0, 0);

		private TextPosition end = new TextPosition(0, 0);

		private TextPosition select = new TextPosition(0, 0);

		private TextPosition compositionStart = TextPosition.Invalid;

		private TextPosition compositionEnd = TextPosition.Invalid;
	}
}
