/*
 * Stores a grid cell either as page, row and column or as a Guid key, with the position fixed at
 * 1,1,1, plus an IsSet flag that separates built addresses from the default Empty. The neighbour
 * properties shift one coordinate, and SameAs compares every field, IsSet included.
 */
namespace WelreLio.Client.Grid;

public struct CellAddress
{
    public static CellAddress Empty
        =>
        default(CellAddress);

    /// <summary>
    /// Copies every field and forces IsSet to true, so even Empty becomes a set address at 0,0,0.
    /// </summary>
    public CellAddress AsSet()
        =>
        new CellAddress { Page = Page, Row = Row, Column = Column, Key = Key, IsSet = true };

    public int Page { get; private set; }
    public int Row { get; private set; }
    public int Column { get; private set; }

    public System.Guid Key { get; private set; }

    public bool IsSet { get; private set; }

    public CellAddress(int page, int row, int column)
    {
        // Clearing the whole struct first leaves Key at its default and lets the property setters
        // run on a fully assigned struct.
        this = default(CellAddress);
        Page = page;
        Row = row;
        Column = column;
        IsSet = true;
    }

    public CellAddress(System.Guid key)
    {
        this = default(CellAddress);
        Key = key;
        Page = 1;
        Row = 1;
        Column = 1;
        IsSet = true;
    }

    public bool SameAs(CellAddress other)
    {
        return
            IsSet == other.IsSet &&
            Row == other.Row &&
            Column == other.Column &&
            Page == other.Page &&
            Key == other.Key;
    }


    /// <summary>
    /// There is no bounds check, so column 1 yields column 0, and a key address loses its Key.
    /// </summary>
    public CellAddress PreviousColumn
        => new CellAddress(Page, Row, Column - 1);

    public CellAddress NextColumn
        => new CellAddress(Page, Row, Column + 1);

    public CellAddress PreviousRow
        => new CellAddress(Page, Row - 1, Column);

    public CellAddress NextRow
        => new CellAddress(Page, Row + 1, Column);

    public override string ToString()
    {
        return
            IsSet.ToString() + Reveal("60\t\u000B", " \u009aN\rH\u0080ÅtÕì¸±¤") +
            Page.ToString() + Reveal("Ö\"", "µ\u009eæ¿!púªW\u008a") +
            Row.ToString() + Reveal("\u0096á", "ïï|^N\u0084Ä~") +
            Column.ToString() + Reveal("\u0097\u0091å", "@kÎ=\u0017FM\u0015RÏ\u00916K") +
            Key.ToString();
    }

    /// <summary>
    /// Each character is XORed with (seed + i*7) % 255, where seed is the sum of the key's first
    /// four characters, so key needs at least four.
    /// </summary>
    private static string Reveal(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i = i + 1)
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        return new string(chars);
    }
}
