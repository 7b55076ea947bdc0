/*
 * Tracks a range as oldest and newest bounds, a select position and a marked span, all
 * LawMedStruct values that start at (0,0) with both marks Invalid. Setting Oldest, Newest or
 * Select clears IsSettled and wipes the marks, while setting either mark leaves everything else
 * alone. A copy made with readOnly true throws on every setter, on ResetMarks and on Load.
 * Equality and hashing cover the five positions but not IsSettled or IsReadOnly.
 */
using System;
using System.Collections.Generic;
using CSharpMath.SkiaSharp;
using SkiaSharp;
using WelreLio.Tools;

namespace Ixlerio
{
	/// <summary>
	/// Range with oldest and newest bounds, a select position and an optional marked span
	/// </summary>
	public class LawInWheel
	{
		public readonly bool IsReadOnly;
		/// <summary>
		/// Cleared by every Oldest, Newest or Select assignment and carried over by the copy
		/// constructor.
		/// </summary>
		public bool IsSettled;

		public LawMedStruct Oldest
		{
			get
			{
				return _offsetOldest;
			}
			set
			{
				if (IsReadOnly)
				{
					throw new Exception(DecodeText("÷ÉÒÞ®¦£¯ý\u0092\u0082\u009D\u0095`|fys", "Pøvå\u001CØÂ"));
				}
				_offsetOldest = value;
				IsSettled = false;
				// Moving a bound makes any marked span stale, so both marks become Invalid.
				// ResetMarks runs the read-only check again.
				ResetMarks();
			}
		}

		public LawMedStruct Newest
		{
			get
			{
				return _offsetNewest;
			}
			set
			{
				if (IsReadOnly)
				{
					throw new Exception(DecodeText("", "qúFâ#\u0015Ñ\u001B"));
				}
				_offsetNewest = value;
				IsSettled = false;
				ResetMarks();
			}
		}

		public LawMedStruct Select
		{
			get
			{
				return select;
			}
			set
			{
				if (IsReadOnly)
				{
					throw new Exception(DecodeText("êÚ§©»µ\u008E\u0090Ð\u0081\u0097iauoKF^", ""));
				}
				select = value;
				IsSettled = false;
				ResetMarks();
			}
		}

		public LawMedStruct MarkOldest
		{
			get
			{
				return _markOldest;
			}
			set
			{
				if (IsReadOnly)
				{
					throw new Exception(DecodeText("l -75\u000F\u0004\u0016V\u000BíäþøÔÎÁÛ", ""));
				}
				// Marks are set independently and, unlike the bounds, do not clear IsSettled.
				_markOldest = value;
			}
		}

		public LawMedStruct MarkNewest
		{
			get
			{
				return _markNewest;
			}
			set
			{
				if (IsReadOnly)
				{
					throw new Exception(DecodeText("MCLPT,%)w(\u000C\u0003\u001F\u001Bõáàø", "\u0098¢1²1÷AIð"));
				}
				_markNewest = value;
			}
		}

		public bool HasMark
		{
			get
			{
				// Two equal marks mean no span is marked, and that includes both being Invalid
				// after ResetMarks.
				return _markOldest != _markNewest;
			}
		}

		public void ResetMarks()
		{
			if (IsReadOnly)
			{
				throw new Exception(DecodeText("`\\!#!;0\u001AJ\u0007\u0011\u0010êìàòÍÇ", "Cå)ßÊne\u0086\u0095oC\u0006-"));
			}
			_markOldest = _markNewest = LawMedStruct.Invalid;
		}

		public bool HasSelection
		{
			get
			{
				// True when the bounds differ or when the select sits away from Oldest, even if
				// Oldest equals Newest.
				return _offsetOldest != _offsetNewest || _offsetOldest != select;
			}
		}

		public LawMedStruct Lowest
		{
			get
			{
				// Yields the smaller of Oldest and Select, while Highest yields the larger of
				// Newest and Select. For example, with Oldest a, Newest b and Select c where a < b
				// < c, Lowest is a and Highest is c.
				if (_offsetOldest.CompareTo(select) < 0)
				{
					return _offsetOldest;
				}
				return select;
			}
		}

		public LawMedStruct Highest
		{
			get
			{
				if (_offsetNewest.CompareTo(select) < 0)
				{
					return select;
				}
				return _offsetNewest;
			}
		}

		private LawMedStruct _offsetOldest = new LawMedStruct(0, 0);
		private LawMedStruct _offsetNewest = new LawMedStruct(0, 0);
		private LawMedStruct select = new LawMedStruct(0, 0);
		private LawMedStruct _markOldest = LawMedStruct.Invalid;
		private LawMedStruct _markNewest = LawMedStruct.Invalid;

		public LawInWheel()
		{
			IsReadOnly = false;
		}

		/// <summary>
		/// Copies every position and IsSettled field by field, so the copy can be frozen with
		/// readOnly while the source stays writable.
		/// </summary>
		public LawInWheel(LawInWheel other, bool readOnly)
		{
			_offsetOldest = other._offsetOldest;
			_offsetNewest = other._offsetNewest;
			select = other.select;
			_markOldest = other._markOldest;
			_markNewest = other._markNewest;
			IsSettled = other.IsSettled;
			IsReadOnly = readOnly;
		}

		public void Load(LawSnapshot snapshot)
		{
			if (IsReadOnly)
			{
				throw new Exception(DecodeText("ÝóüÀÄÜÕ¹ç¸¼³\u008F\u008B\u0085\u0091oi", "Q |¡"));
			}
			// Writes the backing fields directly, so unlike the setters it leaves IsSettled as it
			// was and keeps the snapshot's marks.
			_offsetOldest = snapshot.Oldest;
			_offsetNewest = snapshot.Newest;
			select = snapshot.Select;
			_markOldest = snapshot.MarkOldest;
			_markNewest = snapshot.MarkNewest;
		}

		public override bool Equals(object obj)
		{
			if (!(obj is LawInWheel))
			{
				return false;
			}
			return this == obj as LawInWheel;
		}

		public override int GetHashCode()
		{
			// Mixes the same five fields that == compares, so equal instances get equal hashes.
			int hashCode = 1419504170;
			hashCode = hashCode * -1521134295 + EqualityComparer<LawMedStruct>.Default.GetHashCode(_offsetOldest);
			hashCode = hashCode * -1521134295 + EqualityComparer<LawMedStruct>.Default.GetHashCode(_offsetNewest);
			hashCode = hashCode * -1521134295 + EqualityComparer<LawMedStruct>.Default.GetHashCode(select);
			hashCode = hashCode * -1521134295 + EqualityComparer<LawMedStruct>.Default.GetHashCode(_markOldest);
			hashCode = hashCode * -1521134295 + EqualityComparer<LawMedStruct>.Default.GetHashCode(_markNewest);
			return hashCode;
		}

		public static bool operator ==(LawInWheel left, LawInWheel right)
		{
			// The reference test covers the same instance and two nulls. After it, a single null
			// gives false.
			if ((object)left == (object)right)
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
			return left._offsetOldest == right._offsetOldest &&
				   left._offsetNewest == right._offsetNewest &&
				   left.select == right.select &&
				   left._markOldest == right._markOldest &&
				   left._markNewest == right._markNewest;
		}

		public static bool operator !=(LawInWheel left, LawInWheel right)
		{
			return !(left == right);
		}

		public bool ExtendToSelect()
		{
			bool changed = false;
			// Goes through the property setters, so each widened bound also clears IsSettled and
			// the marks, and a read-only instance throws.
			if (Select < Oldest)
			{
				Oldest = Select;
				changed = true;
			}
			if (Select > Newest)
			{
				Newest = Select;
				changed = true;
			}
			return changed;
		}

		internal void CollapseAndSwapSelect()
		{
			LawMedStruct other;
			// Select moves to Oldest when it lies past Oldest, and to Newest otherwise. For
			// example, Oldest a, Newest c and Select b with a < b end with both bounds at b and
			// Select at a.
			if (Select > Oldest)
			{
				other = Oldest;
			}
			else
			{
				other = Newest;
			}
			// The chained assignment sets Newest and then Oldest from Select. The far end was
			// saved in other before being overwritten.
			Oldest = Newest = Select;
			Select = other;
		}

		public override string ToString()
		{
			return DecodeText("\u0086ë", "ßo\u0019bkHmÄ") + $"{Oldest}" +
				   DecodeText("\u000Fd\u0007", "\u0014içÉ¢h&8z<¿½Ö") + $"{Newest}" +
				   DecodeText("\u0089ã\u008D", "") + $"{Select}" +
				   DecodeText("»ïÚ\u008A", "VE°OÝ\u0082by") + $"{MarkOldest}" +
				   DecodeText("U1æ°", "#³8fÙ½") + $"{MarkNewest}";
		}

		private static string DecodeText(string text, string key)
		{
			// Sums the first four key characters into one char. Each text character is then XORed
			// with that sum plus 7 times its index, modulo 255.
			char sPwd = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; ++i)
			{
				chars[i] = (char)(chars[i] ^ (sPwd + (i * 7)) % 255);
			}
			return new string(chars);
		}
	}
}
