/*
 * Tracks an editing selection as Start and End positions plus SelectPosition, alongside a separate
 * highlight range. Writing any of the three selection positions clears IsPreserved and the
 * highlight, so a highlight lasts only until the next selection change. An instance made by the
 * copy constructor with frozen true throws on every setter, on ClearHighlight, on CopyFrom and on
 * any method that goes through those setters. Equality and hashing use the five positions only.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using WelreLio._x___x_x__xx___xxx;
using WelreLio._x______x_x___xxxx_;
using WelreLio.__xxx___xx_x_x____xx_;

namespace Ixlerio.Editing
{
	public class SelectionState
	{
		public readonly bool IsFrozen;
		/// <summary>
		/// Every write through Start, End or SelectPosition resets this to false.
		/// </summary>
		public bool IsPreserved;
		public _xxx_xx__x__xx__xxxx Start
        {
			get {
				return _start;
            }
			set {
				if (IsFrozen) throw new Exception(Decode("k%&*:2\u000F\u0013Q\u000E\u0016éáõïËÆÞ", ",Ó\u0097¡öeö\u0099Ã\"Pº="));
				_start = value;
				IsPreserved = false;
				ClearHighlight();
			}
		}
		public _xxx_xx__x__xx__xxxx End
		{
			get {
				return _end;
			}
			set {
				if (IsFrozen) throw new Exception(Decode("7\t\u0012\u001Eîæãï½ÒÂÝÕ¡³§º²", "7äÄ\u0084"));
				_end = value;
				IsPreserved = false;
				ClearHighlight();
			}
		}
		private _xxx_xx__x__xx__xxxx _start = new _xxx_xx__x__xx__xxxx(0, 0);
		private _xxx_xx__x__xx__xxxx _end = new _xxx_xx__x__xx__xxxx(0, 0);
		public _xxx_xx__x__xx__xxxx SelectPosition
		{ get {
				return select;
			}
			set {
				if (IsFrozen) throw new Exception(Decode("²\u0082\u008F\u0091\u0093jgk9VNAY]7#>6", ""));
				select = value;
				IsPreserved = false;
				ClearHighlight();
			}
		}
		private _xxx_xx__x__xx__xxxx select = new _xxx_xx__x__xx__xxxx(0, 0);
		public _xxx_xx__x__xx__xxxx HighlightStart
		{
			get {
				return _highlightStart;
			}
			set {
				// Unlike the selection setters, the highlight setters only check IsFrozen and
				// leave IsPreserved and the selection alone.
				if (IsFrozen) throw new Exception(Decode("", "f9\u00A0\u0091"));
				_highlightStart = value;
			}
		}
		/// <summary>
		/// Both highlight ends start at the same static value, so HasHighlight is false until they
		/// differ.
		/// </summary>
		private _xxx_xx__x__xx__xxxx _highlightStart = _xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___;
		public _xxx_xx__x__xx__xxxx HighlightEnd
		{
			get {
				return _highlightEnd;
			}
			set {
				if (IsFrozen) throw new Exception(Decode("i'(480\t\u0015S\u000Cèçã÷éÍÄÜ", "¯²\u008DK\u0017ÉÍ5Öy"));
				_highlightEnd = value;
			}
		}
		private _xxx_xx__x__xx__xxxx _highlightEnd = _xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___;
		public bool HasHighlight
		{
			get {
				return _highlightStart != _highlightEnd;
			}
		}
		public void ClearHighlight()
		{
			if (IsFrozen) throw new Exception(Decode("", "Í\u0092ä$0Ä\u0088"));
			_highlightStart = _highlightEnd = _xxx_xx__x__xx__xxxx.___xx____x_x__xx_x__x___;
		}
		/// <summary>
		/// True when Start and End differ, and also when they are equal but SelectPosition sits
		/// away from Start.
		/// </summary>
		public bool HasSelection
		{
			get {
				return _start != _end || _start != select;
			}
		}
		/// <summary>
		/// Returns the lower of _start and select by CompareTo. _end is not consulted here, just as
		/// UpperBound does not consult _start.
		/// </summary>
		public _xxx_xx__x__xx__xxxx LowerBound
        {
			get {
				if (_start.CompareTo(select) < 0)
                {
					return _start;
                }
				return select;
			}
		}
		public _xxx_xx__x__xx__xxxx UpperBound
		{
			get {
				if (_end.CompareTo(select) < 0)
				{
					return select;
				}
				return _end;
			}
		}
		public SelectionState()
        {
			IsFrozen = false;
		}
		/// <summary>
		/// Copies the fields directly rather than through the setters, so even a frozen copy keeps
		/// the source's highlight and IsPreserved.
		/// </summary>
		public SelectionState(SelectionState source, bool frozen)
        {
			_start = source._start;
			_end = source._end;
			select = source.select;
			_highlightStart = source._highlightStart;
			_highlightEnd = source._highlightEnd;
			IsPreserved = source.IsPreserved;
			IsFrozen = frozen;
		}

		/// <summary>
		/// Assigns the fields directly, bypassing the setters, so IsPreserved keeps its value and
		/// the highlight comes from state instead of being cleared.
		/// </summary>
		public void CopyFrom(_xx_x_x___x____xxx_x_x_ state)
        {
			if (IsFrozen) throw new Exception(Decode("", "_;\u0014§È£l\u0081"));
			_start = state.____x_____xxx_xxx__x___x;
			_end = state.____x_x__x_xx__xxxx_x__x;
			select = state._x____xx_xx_x_x_xxx___xx;
			_highlightStart = state._xx__xx_xx___x___x;
			_highlightEnd = state._xx___x__x_xx__x_xxx_x_;
		}

		/// <summary>
		/// Defers to == below, which compares the five positions and ignores IsFrozen and
		/// IsPreserved.
		/// </summary>
		public override bool Equals(object other)
		{
			if(!(other is SelectionState))
            {
				return false;
            }
			return this == (other as SelectionState);
		}
		public override int GetHashCode()
		{
			// The unchecked keyword covers only the constant product, whose overflow would
			// otherwise be a compile-time error. The rest of the arithmetic follows the project's
			// overflow setting. It combines the same five fields that == compares, so equal states
			// hash alike.
			return ((((unchecked(1419504170 * -1521134295) + EqualityComparer<_xxx_xx__x__xx__xxxx>.Default.GetHashCode(_start)) * -1521134295 + EqualityComparer<_xxx_xx__x__xx__xxxx>.Default.GetHashCode(_end)) * -1521134295 + EqualityComparer<_xxx_xx__x__xx__xxxx>.Default.GetHashCode(select)) * -1521134295 + EqualityComparer<_xxx_xx__x__xx__xxxx>.Default.GetHashCode(_highlightStart)) * -1521134295 + EqualityComparer<_xxx_xx__x__xx__xxxx>.Default.GetHashCode(_highlightEnd);
		}


		/// <summary>
		/// The reference check runs first, so two nulls are equal. A single null is unequal to
		/// anything.
		/// </summary>
		public static bool operator ==(SelectionState left, SelectionState right)
		{
			if (object.ReferenceEquals(left, right))
            {
				return true;
            }
			if (object.ReferenceEquals(left, null))
			{
				return false;
			}
			if (object.ReferenceEquals(right, null))
			{
				return false;
			}
			return left._start == right._start
				&& left._end == right._end
				&& left.select == right.select
				&& left._highlightStart == right._highlightStart
				&& left._highlightEnd == right._highlightEnd;
		}
		public static bool operator !=(SelectionState left, SelectionState right)
		{
			return !(left == right);
		}

		/// <summary>
		/// Widens Start or End to reach SelectPosition and reports whether either one moved. Each
		/// move goes through a setter, which clears the highlight and IsPreserved and throws when
		/// the state is frozen.
		/// </summary>
		public bool ExtendToSelect() {
			bool changed = false;
			if (SelectPosition<Start)
			{
				Start = SelectPosition;
				changed = true;
			}
			if (SelectPosition> End)
			{
				End = SelectPosition;
				changed = true;
			}
			return changed;
		}

		/// <summary>
		/// Moves the anchor to the opposite end. Example: with Start a, End b and SelectPosition b,
		/// where b is after a, the anchor is a. Start and End both become b and SelectPosition
		/// becomes a, so LowerBound and UpperBound still span a to b.
		/// </summary>
		internal void SwapAnchor() { 
			_xxx_xx__x__xx__xxxx anchor = default(_xxx_xx__x__xx__xxxx);
			if (SelectPosition> Start)
            {
				anchor = Start;
            } else
            {
				anchor = End;
            }
			// The chained assignment sets End first and then Start, each through its setter.
			Start = End = SelectPosition;
			SelectPosition = anchor;
		}
		public override string ToString() {
			// Lists Start, End, SelectPosition and both highlight ends, each preceded by its own
			// label.
			return Decode("Ê·", "\u0002çØÃ\u0085") + Start + Decode("È½Ì", "\u008B×\rxL¹\u008BøU") + End + Decode("{1S", "") + SelectPosition + Decode("E!\0@", "@P/¥%~³:") + HighlightStart + Decode("+_|\u001A", "^N\nT©[tL") + HighlightEnd;
		}

		/// <summary>
		/// Uses the same scheme as MarkupAttributes.Decode: the key is the sum of keyText's first
		/// four chars, and char i is XORed with (key + i * 7) % 255.
		/// </summary>
		private static string Decode(string text, string keyText)
		{
			char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
			char[] value = text.ToCharArray();
			for (int i = 0; i < value.Length; i++)
			{
				value[i] = (char)(value[i] ^ (key + i * 7) % 255);
			}
			return new string(value);
		}
	}
}
