/*
 * Holds up to ten optional colors and a sparse map from column index to integer, filled by Load,
 * written back by Save and pushed onto a target by Apply. Load fills each color through ParseColor
 * from strings returned by element._x_x_x____x_______x_x_x_, and rebuilds the column map from one
 * comma-separated string. Save and Apply work on that same state in the other direction: they emit
 * only colors that have a value, and a column list only when the map is not empty. Every attribute
 * name and literal goes through a private Decode routine that XORs each character with a
 * key-derived value. Triplet is a small immutable struct of three integers with value equality and
 * its own copy of that routine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x;

/// <summary>
/// Column values and colors are independent: a table can carry colors without columns, or columns
/// without colors, and IsEmpty checks both.
/// </summary>
public class TableColors
{
    /// <summary>
    /// Returns -1 for a column with no entry. Because SetColumnValue never stores a negative
    /// number, -1 always means "absent" here, never a stored value.
    /// </summary>
    public int GetColumnValue(int column)
    {
        if (_columnValues.ContainsKey(column))
        {
            return _columnValues[column];
        }

        return -1;
    }

    /// <summary>
    /// Sparse map from column index to value. Gaps are allowed. Only non-negative values are ever
    /// stored, so readers can treat -1 as missing.
    /// </summary>
    private Dictionary<int, int> _columnValues = new Dictionary<int, int>();

    /// <summary>
    /// Each color is nullable, and null means "not set". Save and ApplyTableColorAttribute skip
    /// null colors entirely, so a null color never produces output.
    /// </summary>
    public SKColor? Color1;
    public SKColor? Color2;
    public SKColor? Color3;
    public SKColor? Color4;
    public SKColor? Color5;
    public SKColor? Color6;
    public SKColor? Color7;
    public SKColor? Color8;
    public SKColor? Color9;
    public SKColor? Color10;

    /// <summary>
    /// True only when all ten colors are null and the column map holds no entries. A color that is
    /// set but fully transparent still counts as content.
    /// </summary>
    public bool IsEmpty
    {
        get
        {
            return !Color1.HasValue && !Color2.HasValue &&
                   !Color3.HasValue && !Color4.HasValue &&
                   !Color5.HasValue && !Color6.HasValue &&
                   !Color7.HasValue && !Color8.HasValue &&
                   !Color9.HasValue && !Color10.HasValue &&
                   !(_columnValues.Count > 0);
        }
    }

    /// <summary>
    /// A negative value acts as a delete: it removes any existing entry for the column and stores
    /// nothing. For example, SetColumnValue(2, -1) after SetColumnValue(2, 7) leaves column 2
    /// absent. Any value of 0 or more overwrites the entry.
    /// </summary>
    public void SetColumnValue(int column, int value)
    {
        if (value < 0)
        {
            if (_columnValues.ContainsKey(column))
            {
                _columnValues.Remove(column);
            }

            return;
        }

        _columnValues[column] = value;
    }

    /// <summary>
    /// Overwrites every color, including with null when ParseColor finds nothing usable. The colors
    /// from a previous Load therefore do not survive.
    /// </summary>
    public void Load(________x_____x_x__xxxxx element)
    {
        Color1 = ParseColor(element,
            Decode("ååãýøÔÂÁÕ¦ä³¸²\u008A\u009E", "ÓVÌ\u008C\u009A|/_$ª"));
        Color2 = ParseColor(element,
            Decode("`hs|yWCFT%e,91\u000B\u0019", "Qø5\u0082àÒj6ã²×@\u0097Ñõ"));
        Color3 =
            ParseColor(element, Decode("", "©\u0095ãw\u0018À»Eìt"));
        Color4 =
            ParseColor(element, Decode("", ""));
        Color5 = ParseColor(element,
            Decode("aggoW\u0007CWHk/58\t\u000E\u0002\u0018\u000Bëè¾ùÎÄÀÄ", ">qìj_ï"));
        Color6 = ParseColor(element,
            Decode("Û\u00AD¹¡\u00ADÍ\u0095\u0081\u0082Ñbd`|GUA@R'g273\t\u001F",
                "QDz\u00ADî\u000C"));
        Color7 = ParseColor(element,
            Decode("Y/?'/O\u001B\u001F\0Séåýÿ\u008CËÀÚÒ¶", "\u0089â\u0013¿{`ÃV"));
        Color8 = ParseColor(element,
            Decode("\u0089\u009F\u008Fvx>yNDZ[Si)3:\u000B\0\u001C\u001A\tíî¼ûðÊÂÆ", ""));
        Color9 = ParseColor(element,
            Decode("\u009Bl~`n\u000CK@ZH)%\u007F?\u000F\u0015\u000B\u0012\u000Eìÿÿü²ÅÂØÔ°",
                "f0C$Ô[k"));
        Color10 = ParseColor(element,
            Decode("ââàêÔ\u008AÍÚÐ¶§¿õ³\u008F\u0083\u0091Ö`e}wm",
                "\u008C¦ÜtÐÑf1E©qÍH"));

        string columns = element._x_x_x____x_______x_x_x_(
            Decode("iEI^\\", "\u0006%Ë&ó\u0099£G"),
            Decode("", "2\"©Á\u0012Àêd"));
        // The map is cleared before parsing, so columns from an earlier Load cannot linger, and a
        // null column string leaves the map empty.
        _columnValues.Clear();
        if (
            columns != null)
        {
            var
                parts
                    = columns.Split(
                        ',');
            // Position in the split list becomes the column index. Int32.Parse throws
            // FormatException on a non-numeric piece, and the loop stops there. For example,
            // "3,-1,5" yields {0:3, 2:5}, because SetColumnValue drops the -1 and leaves a gap at
            // column 1.
            for (var
                 i
                     = 0;
                 i
                 < parts.Length;
                 i
                     ++)
            {
                SetColumnValue(i,
                    Int32.Parse(
                        parts[i]));
            }
        }
    }

    /// <summary>
    /// Returns null when the attribute is missing, when the prefixed text fails to parse, or when
    /// the text matches neither the prefix nor the special literal. A caller cannot tell these
    /// cases apart.
    /// </summary>
    private SKColor? ParseColor(________x_____x_x__xxxxx element,
        string
            attributeName)
    {
        string
            value
                = element._x_x_x____x_______x_x_x_(
                    Decode("EY]*(", ""),
                    attributeName);
        if (value != null)
        {
            // The prefix check ignores case. Only the first character is stripped before
            // SKColor.TryParse, so the prefix must be exactly one character long for the remainder
            // to parse.
            if (
                value.StartsWith(Decode("9", ""),

                    StringComparison.OrdinalIgnoreCase))
            {
                if (SKColor.TryParse(
                        value.Substring(
                            1),

                        out SKColor
                            color))
                {
                    return color;
                }
            }

            else if (
                value == Decode("\u008AtlzhRHBRP1",
                    "1T½»Å±\u00810D°ú"))
            {
                return
                    SKColors
                        .Transparent;
            }
        }

        return default;
    }

    public void Apply(
        Ixlerio.IIxlerioOrganizer organizer,
        _xx_x_x___x____xxx_x_x_ target,
        int index)
    {
        // All attributes go to a single cell built from index and 0, so the same cell serves as
        // both the start and end arguments of every call below.
        _xxx_xx__x__xx__xxxx
            cell
                = new
                    _xxx_xx__x__xx__xxxx(
                        index,
                        0);

        // The ten calls run in color order. Each one is a no-op when its color is null.
        ApplyTableColorAttribute(
            organizer
                ._xx_xx_x_x___xx__x_,
            target,
            cell,
            Color1,
            Decode("Z,84?-\t\u0018\u001A\u001F¯êÿûñ×",
                "½ì«å0Ë"));
        ApplyTableColorAttribute(
            organizer
                ._xx_xx_x_x___xx__x_,
            target,
            cell,
            Color2,
            Decode("X +$1/\u000B\u001E\u001C\u001D\u00ADäáùóÑ",
                "Öýýg+\u008Bê"));
        ApplyTableColorAttribute(
            organizer
                ._xx_xx_x_x___xx__x_,
            target,
            cell,
            Color3,
            Decode("",
                "MÂ\u0088\u0011%ûC"));
        ApplyTableColorAttribute(
            organizer
                ._xx_xx_x_x___xx__x_,
            target,
            cell,
            Color4,
            Decode("àúôÄ\u0085ÌÙÑ«¹",
                "æÖçæþ\u0082ÃýÁ\u008E"));
        ApplyTableColorAttribute(
            organizer
                ._xx_xx_x_x___xx__x_,
            target,
            cell,
            Color5,
            Decode("",
                "a®\u00983"));
        ApplyTableColorAttribute(
            organizer
                ._xx_xx_x_x___xx__x_,
            target,
            cell,
            Color6,
            Decode("",
                "=xNá+õ3î{\u0089¹¬~¬Ú"));
        ApplyTableColorAttribute(
            organizer
                ._xx_xx_x_x___xx__x_,
            target,
            cell,
            Color7,
            Decode("ÂÂÀÊ´ê¼º«Î\u0086\u0098\u0096e*mzpLX",
                "\u00847²6\u009D\r"));
        ApplyTableColorAttribute(
            organizer
                ._xx_xx_x_x___xx__x_,
            target,
            cell,
            Color8,
            Decode("",
                "Ç\u0085¤ô\u0017J"));
        ApplyTableColorAttribute(
            organizer
                ._xx_xx_x_x___xx__x_,
            target,
            cell,
            Color9,
            Decode("ùÏßÇÏïª¿»«\u0088\u0082Þ\u009Cm{uplJY]^l+ :2\u0016",
                "c&Z»Gx¶¡"));
        ApplyTableColorAttribute(
            organizer
                ._xx_xx_x_x___xx__x_,
            target,
            cell,
            Color10,
            Decode("US3;;{>\u000B\u0007\u0007\u0014îªâüòÆ\u0087Ò×Ó©¿",
                "nBå\u009C~\u00ADu"));

        // The column list is emitted only when at least one column value exists. It runs from
        // column 0 up to the highest key, so gaps are filled in.
        if (
            _columnValues.Count > 0)
        {
            var
                maxColumn
                    = _columnValues.Keys.Max();
            var
                builder
                    = new
                        System.Text.StringBuilder();
            for (var
                 column
                     = 0;
                 column
                 <= maxColumn;
                 column
                     ++)
            {
                if (
                    column
                    > 0)
                {
                    builder.Append(Decode("ó",
                        ""));
                }

                // Missing columns come back as -1 from GetColumnValue. The map {0:3, 2:5}
                // therefore becomes "3", separator, "-1", separator, "5".
                var
                    value
                        = GetColumnValue(
                            column);
                builder.Append(
                    $"{value}");
            }

            organizer
                ._xx_xx_x_x___xx__x_
                ._xxx_____xx_x_xxx_x__x(
                    cell,
                    cell,
                    Decode("ÅÙÝª¨",
                        ""),
                    Decode("ëàúèÉÅ\u009FÎ©£º½¯",
                        "f\u00981X°"),
                    builder.ToString(),
                    target,
                    false);
        }

        // This call runs after all attributes, whether or not any color or column was applied.
        organizer
            ._____x_xxxx_x_xxxx__x_x_();
    }

    /// <summary>
    /// The same routine decodes every name and literal. Applying it twice with the same key returns
    /// the original text, because XOR with a fixed per-position value undoes itself.
    /// </summary>
    private static string Decode(string
            text, string
            key)
    {
        // The seed is the sum of the first four key characters, cast to char, so the sum wraps at
        // 65536. Characters after the fourth have no effect.
        var
            seed
                = (char)(key[
                         0]
                         + key[
                             1]
                         + key[
                             2]
                         + key[
                             3]);
        var
            chars
                = text.ToCharArray();
        for (var
             i
                 = 0;
             i
             < chars.Length;
             i
                 ++)
        {
            // The % operator binds tighter than ^, so each character is XORed with (seed + i*7) %
            // 255. For example, with seed 100 the character at index 3 is XORed with 121, and with
            // seed 0 the character at index 40 is XORed with 280 % 255 = 25.
            chars[
                i]
                = (char)(chars[
                           i]
                         ^ (seed
                            + i
                            * 7)
                  % 255);
        }

        return
            new
                string(
                    chars);
    }

    /// <summary>
    /// Each color is written only if it has a value, using its ToString text. The writes run in the
    /// order shown, not in strict numeric order.
    /// </summary>
    public void Save(________x_____x_x__xxxxx writer,
        bool includeColumns)
    {
        if (
            Color1
                .HasValue)
        {
            writer
                ._xx_xx_xxx__xx_xxxx___(
                    Decode("kGOX^",
                        "¤\u0010Å¤\u00A0ð¿"),
                    Decode("",
                        "?ÉÀJÔ\u001BF\u0007£"),
                    Color1
                        .ToString());
        }

        if (
            Color2
                .HasValue)
        {
            writer
                ._xx_xx_xxx__xx_xxxx___(
                    Decode("RLVW'",
                        ""),
                    Decode("26=\u000E\u000B\u0001\u0015ôæë»þËÇÝË",
                        ""),
                    Color2
                        .ToString());
        }

        if (
            Color3
                .HasValue)
        {
            writer
                ._xx_xx_xxx__xx_xxxx___(
                    Decode("XRX--",
                        "¸¹;~\u0006\u0098F6³"),
                    Decode(".:)I\t\u0013\u001AëàüúéÍÎ\u009CÛÐª¢¦",
                        ""),
                    Color3
                        .ToString());
        }

        if (
            Color4
                .HasValue)
        {
            writer
                ._xx_xx_xxx__xx_xxxx___(
                    Decode("",
                        "MÀ\u0004PoGbò±\u0005Ò"),
                    Decode("",
                        "õZô\u0095\u001D"),
                    Color4
                        .ToString());
        }

        if (
            Color6
                .HasValue)
        {
            writer
                ._xx_xx_xxx__xx_xxxx___(
                    Decode("",
                        ""),
                    Decode("H\\N0>|*0\u0011@\u0012\u0014ðì÷åñÐÂ×\u0097¢§£¹¯",
                        "\u008A£D»/q¼\u009Fè"),
                    Color6
                        .ToString());
        }

        if (
            Color5
                .HasValue)
        {
            writer
                ._xx_xx_xxx__xx_xxxx___(
                    Decode("",
                        "\u0097;n\u009F¿\u000B³\r"),
                    Decode("",
                        ""),
                    Color5
                        .ToString());
        }

        if (
            Color7
                .HasValue)
        {
            writer
                ._xx_xx_xxx__xx_xxxx___(
                    Decode("º´¾\u008F\u008F",
                        "LFwÄòîU"),
                    Decode("BB@J4j<:+N\u0006\u0018\u0016\u001A«îû÷ÍÛ",
                        "^u´\u009B>\u0081Vï"),
                    Color7
                        .ToString());
        }

        if (
            Color9
                .HasValue)
        {
            writer
                ._xx_xx_xxx__xx_xxxx___(
                    Decode("#?\u0007\0\u0016",
                        ""),
                    Decode("",
                        "%»ûïVoyÙ~"),
                    Color9
                        .ToString());
        }

        if (
            Color8
                .HasValue)
        {
            writer
                ._xx_xx_xxx__xx_xxxx___(
                    Decode("a}AFT",
                        "Ýy\n³\u008D<ã\\\u001D"),
                    Decode("~vT^@\u0016!&<\"3\u000BA\u0011\u001BâãèäòÑÅÖ\u0094£¨¢º®",
                        ""),
                    Color8
                        .ToString());
        }

        if (
            Color10
                .HasValue)
        {
            writer
                ._xx_xx_xxx__xx_xxxx___(
                    Decode("ÆØ¢««",
                        ""),
                    Decode("",
                        "Ì¥!%\u0085¼"),
                    Color10
                        .ToString());
        }

        // The non-short-circuit & still needs both conditions: a non-empty map and includeColumns
        // set to true.
        if (
            _columnValues
                .Count
            > 0
            & includeColumns)
        {
            var
                builder
                    = new
                        System.Text.StringBuilder();
            // The loop walks every index from 0 to the largest key, so the output has one slot per
            // index, including gaps.
            for (var
                 column
                     = 0;
                 column
                 <= _columnValues.Keys
                     .Max();
                 column++)
            {
                // The first key in the dictionary's enumeration is compared to the current index.
                // Indexes below that key get the decoded filler text instead of a number.
                if (_columnValues.Keys
                        .ElementAt(
                            0)
                    > column)
                {
                    builder.Append(Decode("e~z",
                        ""));
                }

                else
                {
                    // TryGetValue leaves value at 0 for a column that is not in the map, and the
                    // next step turns that 0 into -1.
                    _columnValues.TryGetValue(
                        column,
                        out
                        int
                            value);

                    value
                        = (value
                           == 0
                            ? -1
                            : value);

                    // No separator follows the last index, which is the largest key, so the list
                    // has no trailing separator.
                    if (
                        column
                        != _columnValues.Keys.Max())
                    {
                        builder.Append($"{value}{Decode("¸", "Â_1A\u0012õ452|")}");
                    }

                    else
                    {
                        builder.Append(
                            $"{value}");
                    }
                }
            }

            var
                columns
                    = builder.ToString();

            writer
                ._xx_xx_xxx__xx_xxxx___(
                    Decode("}qur@",
                        ""),
                    Decode("",
                        "Vä½êä\u0089\u009Bê\"ú"),
                    columns);
        }
    }

    /// <summary>
    /// Does nothing for a null color. A color with alpha 0 is written using a decoded literal value
    /// rather than its hex text, which matches the special literal that ParseColor maps back to
    /// SKColors.Transparent.
    /// </summary>
    private void ApplyTableColorAttribute(
        _x_____xx_x__x_x__x_ attributes,
        _xx_x_x___x____xxx_x_x_ target,
        _xxx_xx__x__xx__xxxx cell, SKColor? color,
        string
            attributeName)
    {
        if (
            color
                .HasValue)
        {
            if (
                color
                    .Value.Alpha
                == 0)
            {
                attributes
                    ._xxx_____xx_x_xxx_x__x(
                        cell,
                        cell,
                        Decode("",
                            "iz\u00ADÞ¥Â0¶\u0012"),
                        attributeName,
                        Decode("",
                            ""),
                        target,
                        false);
                return;
            }

            // A non-transparent color is written as its ToString text. The ?? "" fallback supplies
            // a string if that text were null.
            attributes
                ._xxx_____xx_x_xxx_x__x(
                    cell,
                    cell,
                    Decode("",
                        "u½\u0098\u0010]\u00A0_s"),
                    attributeName,
                    color
                        .ToString() ?? "",
                    target,
                    false);
        }
    }
}

/// <summary>
/// Immutable outside its constructor, because every setter is private.
/// </summary>
public struct Triplet
{
    public int First { get; private set; }
    public int Second { get; private set; }
    public int Third { get; private set; }

    public Triplet(int first,
        int second,
        int
            third)
    {
        First
            = first;
        Second
            = second;
        Third
            =
            third;
    }

    /// <summary>
    /// Both operators delegate to Equals. The struct does not override Equals, so ValueType's
    /// default field-by-field comparison decides: two triplets are equal only when First, Second
    /// and Third all match.
    /// </summary>
    public static bool operator ==(Triplet left,
        Triplet
            right)
    {
        return left.Equals(
            right);
    }

    public static bool operator !=(Triplet left,
        Triplet
            right)
    {
        return !left.Equals(
            right);
    }

    /// <summary>
    /// Only First and Second appear in the text, placed between decoded literals. Two triplets that
    /// differ only in Third produce the same string.
    /// </summary>
    public override string ToString()
    {
        return Decode("#",
                   "Öá±\u00A0|")
               + $"{First}"
               + Decode("OJ",
                   "¿ÌÌ\nÞTj\u0007®\u0094Ðq\u0088é")
               + $"{Second}"
               + Decode("ø",
                   "÷îá\tço\u009Aì");
    }

    /// <summary>
    /// A copy of the XOR routine in TableColors, with the same seed rule and per-character formula.
    /// </summary>
    private static string
        Decode(string
            text, string
            key)
    {
        var
            seed
                = (char)(key[
                         0]
                         + key[
                             1]
                         + key[
                             2]
                         + key[
                             3]);
        var
            chars
                = text.ToCharArray();
        for (var
             i
                 = 0;
             i
             < chars.Length;
             i
                 ++)
        {
            chars[
                i]
                = (char)(chars[
                           i]
                         ^ (seed
                            + i
                            * 7)
                  % 255);
        }

        return
            new
                string(
                    chars);
    }
}
