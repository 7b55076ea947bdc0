// The caret position and caret state that CaretSelection names and no file declares (under any name),
// with only what it uses: a position ordered by line then column, and the five positions a state restores.
using System;

namespace Ixlerio.Editing;

public class CaretPosition : IComparable, IEquatable<CaretPosition>
{
    public readonly int Line;
    public readonly int Column;

    public CaretPosition(int line, int column)
    {
        Line = line;
        Column = column;
    }

    // Past every position: the mark when nothing is marked.
    public static readonly CaretPosition max = new CaretPosition(int.MaxValue, int.MaxValue);

    public override bool Equals(object obj) => Equals(obj as CaretPosition);

    public bool Equals(CaretPosition other) => !ReferenceEquals(other, null) && Line == other.Line && Column == other.Column;

    public override int GetHashCode() => Line * 65536 + Column;

    public int CompareTo(object obj)
    {
        var other = (CaretPosition)obj;
        return Line != other.Line ? Line.CompareTo(other.Line) : Column.CompareTo(other.Column);
    }

    public override string ToString() => $"{Line},{Column}";

    public static bool operator <(CaretPosition left, CaretPosition right) => left.CompareTo(right) < 0;

    public static bool operator >(CaretPosition left, CaretPosition right) => left.CompareTo(right) > 0;

    public static bool operator ==(CaretPosition left, CaretPosition right) => ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));

    public static bool operator !=(CaretPosition left, CaretPosition right) => !(left == right);
}

public class CaretState
{
    public CaretPosition Start;
    public CaretPosition End;
    public CaretPosition Select;
    public CaretPosition MarkStart;
    public CaretPosition MarkEnd;
}
