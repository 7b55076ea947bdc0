/*
 * Holds a caret range (Start, End), a Select position and an optional mark range, and a read-only
 * flag fixed at construction guards every change. The Start, End and Select setters clear the mark
 * and reset Adjusted. The copy constructor and Restore write the fields directly, so they keep
 * both. ExpandToSelect and SwapSelect go through those setters, so they also clear the mark.
 * Equality and hashing use only the five positions, not Adjusted or IsReadOnly.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio.Editing;

public class CaretSelection
{
    /// <summary>
    /// Set only by the constructors; when true, every setter, Restore and ClearMark throw instead
    /// of changing state.
    /// </summary>
    public readonly bool IsReadOnly;

    /// <summary>
    /// The Start, End and Select setters reset this to false, the copy constructor copies it, and
    /// Restore leaves it as is.
    /// </summary>
    public bool Adjusted;

    private CaretPosition start = new CaretPosition(0, 0);

    private CaretPosition end = new CaretPosition(0, 0);

    private CaretPosition select = new CaretPosition(0, 0);

    /// <summary>
    /// When both mark fields are CaretPosition.max there is no mark, because HasMark tests them for
    /// inequality.
    /// </summary>
    private CaretPosition markStart = CaretPosition.max;

    private CaretPosition markEnd = CaretPosition.max;

    public CaretPosition Start
    {
        get
        {
            return start;
        }
        set
        {
            if (IsReadOnly)
            {
                throw new Exception(Decode("í£¬°´\u008C\u0085\u0089×\u0088obxzV@_Y", "\u0090¶\u0092åÂÙ[w"));
            }

            start = value;
            Adjusted = false;
            ClearMark();
        }
    }

    public CaretPosition End
    {
        get
        {
            return end;
        }
        set
        {
            if (IsReadOnly)
            {
                throw new Exception(Decode("", "\u008D\r°Ès\u0010¬Ìä$<±"));
            }

            end = value;
            Adjusted = false;
            ClearMark();
        }
    }

    public CaretPosition Select
    {
        get
        {
            return select;
        }
        set
        {
            if (IsReadOnly)
            {
                throw new Exception(Decode("", "\u0011õ\r¹¶\u0083"));
            }

            select = value;
            Adjusted = false;
            ClearMark();
        }
    }

    public CaretPosition MarkStart
    {
        get
        {
            return markStart;
        }
        set
        {
            if (IsReadOnly)
            {
                throw new Exception(Decode("$\u0018åïý÷ÌÞ\u008EÃÕ¬¦°¬¶\u0089\u0083", "ï%':ZÍh\u007F\u001Bü"));
            }

            markStart = value;
        }
    }

    public CaretPosition MarkEnd
    {
        get
        {
            return markEnd;
        }
        set
        {
            if (IsReadOnly)
            {
                throw new Exception(Decode("%\u001BäèüôÍÑ\u008FÀÔ«§³\u00AD\u0089\u0088\u0080", ""));
            }

            markEnd = value;
        }
    }

    public bool HasMark
    {
        get
        {
            return markStart != markEnd;
        }
    }

    public bool HasSelection
    {
        get
        {
            // A selection exists when End differs from Start, or, when they are equal, when Select
            // differs from Start.
            if (!(start != end))
            {
                return start != select;
            }

            return true;
        }
    }

    /// <summary>
    /// The lower bound is the earlier of start and select; end is not consulted, just as
    /// SelectionMax ignores start.
    /// </summary>
    public CaretPosition SelectionMin
    {
        get
        {
            if (start.CompareTo(select) < 0)
            {
                return start;
            }

            return select;
        }
    }

    public CaretPosition SelectionMax
    {
        get
        {
            if (end.CompareTo(select) < 0)
            {
                return select;
            }

            return end;
        }
    }

    public CaretSelection()
    {
        IsReadOnly = false;
    }

    /// <summary>
    /// Copies the raw fields without using the setters, so a read-only copy can be built from any
    /// instance and keeps its mark and Adjusted value.
    /// </summary>
    public CaretSelection(CaretSelection other, bool isReadOnly)
    {
        this.start = other.start;
        this.end = other.end;
        this.select = other.select;
        this.markStart = other.markStart;
        this.markEnd = other.markEnd;
        this.Adjusted = other.Adjusted;
        this.IsReadOnly = isReadOnly;
    }

    public void Restore(CaretState state)
    {
        if (IsReadOnly)
        {
            throw new Exception(Decode("", "½Q×ëý"));
        }

        // Writing the fields directly keeps the restored mark, which the setters would clear;
        // Adjusted is left unchanged.
        this.start = state.Start;
        this.end = state.End;
        this.select = state.Select;
        this.markStart = state.MarkStart;
        this.markEnd = state.MarkEnd;
    }

    public void ClearMark()
    {
        if (IsReadOnly)
        {
            throw new Exception(Decode("æÞ£\u00AD¿¹²\u009CÌ\u0085\u0093meqcwJB", "O\u0090ìç°µ~Ò¸q"));
        }

        markStart = markEnd = CaretPosition.max;
    }

    /// <summary>
    /// Moves Start or End so the range covers Select, and returns true if either bound moved. For
    /// example, with Select before Start, Start becomes Select and End stays put. It uses the
    /// setters, so it throws when read-only and clears the mark on any change.
    /// </summary>
    public bool ExpandToSelect()
    {
        bool result = false;
        if (Select < Start)
        {
            Start = Select;
            result = true;
        }

        if (Select > End)
        {
            End = Select;
            result = true;
        }

        return result;
    }

    internal void SwapSelect()
    {
        CaretPosition caretPosition;
        // Captures the far end before the assignment below overwrites Start and End: Start if
        // Select lies after Start, otherwise End.
        if (Select > Start)
        {
            caretPosition = Start;
        }
        else
        {
            caretPosition = End;
        }

        // Collapses the range onto Select and moves Select to the captured end, which flips the
        // side the selection extends from.
        Start = End = Select;
        Select = caretPosition;
    }

    public override bool Equals(object obj)
    {
        if (!(obj is CaretSelection))
        {
            return false;
        }

        return this == obj as CaretSelection;
    }

    public override int GetHashCode()
    {
        // Combines the same five fields that == compares, so equal selections give equal hashes.
        return ((((unchecked(1419504170 * -1521134295) + EqualityComparer<CaretPosition>.Default.GetHashCode(start)) * -1521134295 + EqualityComparer<CaretPosition>.Default.GetHashCode(end)) * -1521134295 + EqualityComparer<CaretPosition>.Default.GetHashCode(select)) * -1521134295 + EqualityComparer<CaretPosition>.Default.GetHashCode(markStart)) * -1521134295 + EqualityComparer<CaretPosition>.Default.GetHashCode(markEnd);
    }

    public override string ToString()
    {
        return string.Concat(Decode("\u0004u", "$_ñÒ}«¢`Ñg"), $"{Start}", Decode("\u008Cá\u0080", ""), $"{End}", Decode("\u0014hx", "/$\u0083]µXE"), $"{Select}", Decode("Q5\u000C¼", "¦ÌÈ5¾\u0099P°Ï³ñ|mFx"), $"{MarkStart}", Decode("Ç£\u0090Æ", "o5\n9-,÷\u0093:"), $"{MarkEnd}");
    }

    private static string Decode(string data, string key)
    {
        // Adds the first four key characters into a seed, then XORs each data character with (seed
        // + 7 * index) modulo 255.
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = data.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }

        return new string(array);
    }

    public static bool operator ==(CaretSelection left, CaretSelection right)
    {
        // Checking references first also makes two null operands equal; a single null operand is
        // unequal.
        if (ReferenceEquals(left, right))
        {
            return true;
        }

        if (left is null)
        {
            return false;
        }

        if (right is null)
        {
            return false;
        }

        return left.start == right.start && left.end == right.end && left.select == right.select && left.markStart == right.markStart && left.markEnd == right.markEnd;
    }

    public static bool operator !=(CaretSelection left, CaretSelection right)
    {
        return !(left == right);
    }
}
