/*
 * Enables the command from the selection's column bounds and from a list of positions around the
 * current position, then runs one of two calls on the argument's _xxx__x_x_xxxxx_x_____xx. The
 * bounds come from _x_x____x_xxx___xx_x__x as four out values, and the table comes from
 * ______x_x_xx__xx__x_x.
 */
using System.Collections.Generic;
using Ixlerio;
using Ixlerio._x_x_xxxx______xx___x__x;
using Ixlerio.______x__xx_xxxxx_xx_x;
using WelreLio;

namespace WelreLio._xxx_x_x_____xx____x__x.___x_xxxx_xx__x_xx__xx;

[_xx_x____xxxxxx__x_xxx__("NotesTable.MoveCellRight")]
public class _x__x_xx_xxxx__x____xxx_ : __x_xx___xx_xxxx_xx__x__
{
    public override bool ___xx_x_x___x___x__xxx_x(_xx___xx_xxxx____x_x _x__x__x_x_xxxx_x___xxxx)
    {
        if (!base.___xx_x_x___x___x__xxx_x(_x__x__x_x_xxxx_x___xxxx))
        {
            return false;
        }
        ____xx__x___x_x_xxx_x___ table = _____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.______x_x_xx__xx__x_x(_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx);
        _____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x._x_x____x_xxx___xx_x__x(_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx, _____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx, out var _, out var _, out var endColumn, out var _);
        // A column lies to the right only while endColumn is below ____xx__xxxx_______x_ - 2 and
        // is not -1. With that member at 6, endColumn 3 passes and endColumn 4 fails.
        bool hasColumnToRight = table != null && endColumn < table.____xx__xxxx_______x_ - 2 && endColumn != -1;
        List<int> positions = _x_xx____x_xxx__x__x__xx(_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx);
        // Fewer than three positions leaves no third-from-last entry to read, so the command is
        // off.
        if (positions.Count < 3)
        {
            return false;
        }
        // With positions [0, 4, 9, 15, 20], the third-from-last entry is 9, so limit is 8.
        int limit = positions[positions.Count - 3] - 1;
        // The | operator binds tighter than &&, so this reads as (inherited flag or column to the
        // right) and (the selection's _x_x_xx__xxx_x___x_xx__x is at most limit).
        return ___x_x_x__x_xx_x__xx | hasColumnToRight && !(_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx._x_x_xx__xxx_x___x_xx__x > limit);
    }

    public override string _xxx____xxxxx__x__xxx_x => base._xxx____xxxxx__x__xxx_x + DecodeString("", "úF\u0083\u0099");

    public override void _xx___xxx_xxx_xx_x__x_xx(__x____xx__xxxx___xxx_x_ _x__xx__xxxxx_____xx___x, bool _x__x_x___x___x_xxx_xx__)
    {
        ____xx__x___x_x_xxx_x___ table = _____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.______x_x_xx__xx__x_x(_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx.____x____xxxxx_xxx__xxxx);
        _____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x._x_x____x_xxx___xx_x__x(_____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx, _____x__xx_xx__xxxxx.__x_x___x_xxxxx___xx__x.___x__xx__x_xx_xxxx_xxx._x__xx_xxxxxx__x_x_x_xxx, out var startColumn, out var _, out var endColumn, out var endRow);
        // A single-column selection whose endRow equals the table's ________xx_x_x_x_xx_xx_ minus
        // 1 takes the first call. With that member at 4, endRow must be 3.
        if (startColumn == endColumn && endRow == table.________xx_x_x_x_xx_xx_ - 1)
        {
            _x__xx__xxxxx_____xx___x._xx_x_x_x__x_xxx__x__._____xx_x___xxxxxxx_x(_x__xx__xxxxx_____xx___x._xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx);
        }
        else
        {
            _x__xx__xxxxx_____xx___x._xx_x_x_x__x_xxx__x__.___x_x__x_x_x____xx___xx(_x__xx__xxxxx_____xx___x._xx_x_x_x__x_xxx__x__.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx);
        }
    }

    private static string DecodeString(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }
        return new string(array);
    }
}
