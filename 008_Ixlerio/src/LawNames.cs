// The position and snapshot that LawInWheel names and no file declares (under any name), with only what it
// uses: a position ordered by line then column, and the five positions a snapshot loads.
using System;

namespace Ixlerio
{
	public struct LawMedStruct : IComparable, IEquatable<LawMedStruct>
	{
		public readonly int Line;
		public readonly int Column;

		public LawMedStruct(int line, int column)
		{
			Line = line;
			Column = column;
		}

		// No position.
		public static readonly LawMedStruct Invalid = new LawMedStruct(-1, 0);

		public override bool Equals(object obj) => obj is LawMedStruct other && Equals(other);

		public bool Equals(LawMedStruct other) => Line == other.Line && Column == other.Column;

		public override int GetHashCode() => Line * 65536 + Column;

		public int CompareTo(object obj)
		{
			var other = (LawMedStruct)obj;
			return Line != other.Line ? Line.CompareTo(other.Line) : Column.CompareTo(other.Column);
		}

		public override string ToString() => $"{Line},{Column}";

		public static bool operator <(LawMedStruct left, LawMedStruct right) => left.CompareTo(right) < 0;

		public static bool operator >(LawMedStruct left, LawMedStruct right) => left.CompareTo(right) > 0;

		public static bool operator ==(LawMedStruct left, LawMedStruct right) => left.Equals(right);

		public static bool operator !=(LawMedStruct left, LawMedStruct right) => !left.Equals(right);
	}

	public class LawSnapshot
	{
		public LawMedStruct Oldest;
		public LawMedStruct Newest;
		public LawMedStruct Select;
		public LawMedStruct MarkOldest;
		public LawMedStruct MarkNewest;
	}
}
