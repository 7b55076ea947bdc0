/*
 * Holds up to ten optional table colors plus a sparse map of per-column integers, and moves them
 * between three places: Load reads them from a _xxxxx_________x__xxxx_x through its
 * _xx_x_______x__x_xx__x_x lookup, Save writes them back through _xx__x_xx___x_x__x_xxx_, and
 * ApplyToTable pushes them onto one row of a table owned by an IIxlerioOrganizer. Column values
 * travel as one delimited string in each direction. Unset columns are read back as -1, and every
 * attribute name and fixed value is rebuilt at run time by DecodeString.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio.______x__xx_xxxxx_xx_x;
using SkiaSharp;

namespace Ixlerio._x_x_xxxx______xx___x__x
{
    public class TableStyle
    {
        /// <summary>
        /// Each color is null when unset; Save and ApplyTableColorAttribute skip null colors
        /// entirely, so null means "write nothing" rather than "write a default".
        /// </summary>
        public SKColor? TableColor1;
        public SKColor? TableColor2;
        public SKColor? TableColor3;
        public SKColor? TableColor4;
        public SKColor? TableColor5;
        public SKColor? TableColor6;
        public SKColor? TableColor7;
        public SKColor? TableColor8;
        public SKColor? TableColor9;
        public SKColor? TableColor10;
        
        /// <summary>
        /// Gives -1 for any column that has no entry, so callers can treat negative as "unset"
        /// without checking the key first.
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
        /// True only when all ten colors are null and no column value is stored.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return !TableColor1.HasValue && 
                       !TableColor2.HasValue && 
                       !TableColor3.HasValue && 
                       !TableColor4.HasValue && 
                       !TableColor5.HasValue && 
                       !TableColor6.HasValue && 
                       !TableColor7.HasValue && 
                       !TableColor8.HasValue && 
                       !TableColor9.HasValue && 
                       !TableColor10.HasValue && 
                       !(_columnValues.Count > 0);
            }
        }
        
        /// <summary>
        /// A negative value deletes the column's entry instead of storing it, which keeps every
        /// stored value at zero or above; removing a missing key is a no-op.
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
        /// Each color is re-read, so a missing attribute resets that color to null rather than
        /// keeping its old value.
        /// </summary>
        public void Load(_xxxxx_________x__xxxx_x source)
        {
            TableColor1 = ReadColor(source, DecodeString("O_E[\"></\u000F\u000CB\u0015\u0012èäà", "ïÈJ&\u0017 Â"));
            TableColor2 = ReadColor(source, DecodeString("", "\u008Féò]bÈ\u008Aè;¤ÌÛZÈ"));
            TableColor3 = ReadColor(source, DecodeString("", ""));
            TableColor4 = ReadColor(source, DecodeString("\u0015ééë¸ÿÌÆÞÊ", "±$ÏÓ6"));
            TableColor5 = ReadColor(source, DecodeString("", "éã®ÊáÉ@"));
            TableColor6 = ReadColor(source, DecodeString("", "lÀ \u0080Vîø\u0011AÌËÒ"));
            TableColor7 = ReadColor(source, DecodeString("&.<&(N\u0018\u001E\u000FRêäúþ\u008FÊßÛÑ·", "kzù`\u000CI"));
            TableColor8 = ReadColor(source, DecodeString("\u0089\u009F\u008Fvx>yNDZ[Si)3:\u000B\0\u001C\u001A\tíî¼ûðÊÂÆ", "áTÚÞ\u001D¿nD"));
            TableColor9 = ReadColor(source, DecodeString("\u001Cèúüâ°ÇÄÞÌ\u00AD©ã³³\u0091\u008F\u0096\u008Aor`q1@E]WM", "V¼Ñ\u0095²¹hCH\u0012"));
            TableColor10 = ReadColor(source, DecodeString("", "ô\u0017Ê\u008BóTÞ÷-x%óã¦Ü\u0095³h"));
            string text = source._xx_x_______x__x_xx__x_x(DecodeString("SOWP&", "2hð\u009B\u0008ó\"Â¢"), DecodeString("\u0090\u0095n|}y3REWN);", "FXô`¿§\u0086®"));
            // Clearing first keeps a previous load's columns from mixing with this one, and leaves
            // the map empty when the attribute is absent.
            _columnValues.Clear();
            if (text != null)
            {
                // The position in the split list becomes the column index; int.Parse throws on a
                // non-integer piece, and negative pieces are dropped by SetColumnValue, leaving
                // gaps.
                string[] parts = text.Split(',');
                for (int i = 0; i < parts.Length; i++)
                {
                    SetColumnValue(i, int.Parse(parts[i]));
                }
            }
        }

        /// <summary>
        /// Returns null unless the text either starts with a specific one-character prefix followed
        /// by something SKColor.TryParse accepts, or equals one specific decoded value, which maps
        /// to fully transparent.
        /// </summary>
        private SKColor? ReadColor(_xxxxx_________x__xxxx_x source, string attributeName)
        {
            string text = source._xx_x_______x__x_xx__x_x(DecodeString("", "O\u009F{k`ý"), attributeName);
            if (text != null)
            {
                if (text.StartsWith(DecodeString("\u0084", "¥\u0087)Q\u0006P"), System.StringComparison.OrdinalIgnoreCase))
                {
                    // Substring(1) drops the prefix before parsing; a prefix with an unparsable
                    // remainder falls through to null.
                    if (SKColor.TryParse(text.Substring(1), out SKColor color))
                    {
                        return color;
                    }
                }
                else if (text == DecodeString("\u0007\u0008àæüæüÖÎÜÍ", "ªNï\u008Aá¿\u0087"))
                {
                    return SKColors.Transparent;
                }
            }
            return null;
        }

        public void ApplyToTable(IIxlerioOrganizer organizer, _xx___x__x___x_xxx_xx_ target, int row)
        {
            // Every attribute is written to column 0 of the given row, and the same position is
            // passed as both start and end.
            ___xxx__xx_x____x_xxx_xx position = new ___xxx__xx_x____x_xxx_xx(row, 0);
            ApplyTableColorAttribute(organizer.___xxx__x_x___xx_xx__x, target, position, TableColor1, DecodeString("\u000B\u001B\tçîâøëËÈ\u009EÙ®¤\u00A0¤", "0\u00A0ÈÓK¦µÙ¼ÀX"));
            ApplyTableColorAttribute(organizer.___xxx__x_x___xx_xx__x, target, position, TableColor2, DecodeString("fjqrGUA@R'g273\t\u001F", "ÞcáßU>o"));
            ApplyTableColorAttribute(organizer.___xxx__x_x___xx_xx__x, target, position, TableColor3, DecodeString("", ""));
            ApplyTableColorAttribute(organizer.___xxx__x_x___xx_xx__x, target, position, TableColor4, DecodeString("", "\u0002ÆS(øB\u0016ë`\n"));
            ApplyTableColorAttribute(organizer.___xxx__x_x___xx_xx__x, target, position, TableColor5, DecodeString("¬¸ª¬\u0092À\u0086\u0094t'sy|MJFT7'4z=\n\0\u001C\u0008", "¡\u0008ë5ío^´\u0014"));
            ApplyTableColorAttribute(organizer.___xxx__x_x___xx_xx__x, target, position, TableColor6, DecodeString("", "o®¡\u0096\u0018@¾Ï[¹à"));
            ApplyTableColorAttribute(organizer.___xxx__x_x___xx_xx__x, target, position, TableColor7, DecodeString("", "Yõh±I\u0090\\\u008BZ×Z"));
            ApplyTableColorAttribute(organizer.___xxx__x_x___xx_xx__x, target, position, TableColor8, DecodeString("", "T}\u0092{ãqë\nº"));
            ApplyTableColorAttribute(organizer.___xxx__x_x___xx_xx__x, target, position, TableColor9, DecodeString("xL^@Nl+ :(\t\u0005_\u001FïõëòîÌßßÜ\u0092¥¢¸´\u0090", ""));
            ApplyTableColorAttribute(organizer.___xxx__x_x___xx_xx__x, target, position, TableColor10, DecodeString("Û\u00AD¹¡\u00ADÍ\u0084\u0081\u0099\u0089ie?uIIK\u0018_,&>*", "Aó\u001Fi1\u009D@"));
            if (_columnValues.Count > 0)
            {
                // Columns run from 0 to the largest key, and GetColumnValue fills gaps with -1;
                // for example {0:5, 2:7} becomes 5, -1 and 7 joined by the decoded separator.
                int maxColumn = _columnValues.Keys.Max();
                StringBuilder text = new StringBuilder();
                for (int column = 0; column <= maxColumn; column++)
                {
                    if (column > 0)
                    {
                        text.Append(DecodeString("Ë", "\u0008\u000BO\u0085Î"));
                    }
                    int value = GetColumnValue(column);
                    text.Append($"{value}");
                }
                organizer.___xxx__x_x___xx_xx__x._xx__xx_xxxx_x_xxxxxxx(position, position, DecodeString("", "è;²'Íàæ&"), DecodeString("n{wWD^\u001AI,('2\u0012", "æí(\u0010kõö±"), text.ToString(), target, false);
            }
            // Called even when nothing was written to the table.
            organizer.___x_xxxx___xx_____xxx__();
        }
        
        /// <summary>
        /// Colors are written only when set, in the order 1, 2, 3, 4, 6, 5, 7, 9, 8, 10.
        /// </summary>
        public void Save(_xxxxx_________x__xxxx_x target, bool includeColumnValues)
        {
            if (TableColor1.HasValue)
            {
                target._xx__x_xx___x_x__x_xxx_(DecodeString("", "'\u0088íÎp/\u000EÈ¤óh5"), DecodeString("", "\u009D½\u0016£-"), TableColor1.ToString());
            }
            if (TableColor2.HasValue)
            {
                target._xx__x_xx___x_x__x_xxx_(DecodeString("6(2;;", "ê\u0018êTÇGiç¬\n"), DecodeString("\u0018àëäñïËÞÜÝí¤¡¹³\u0091", "ô²\u007FSu"), TableColor2.ToString());
            }
            if (TableColor3.HasValue)
            {
                target._xx__x_xx___x_x__x_xxx_(DecodeString("", "ÅÕ\u008DÅ1º"), DecodeString("\t\u0003\u0002PæêñòÇÕÁÀÒ§ç²·³\u0089\u009F", "òN¿g\u001Cê5\u0084u(|"), TableColor3.ToString());
            }
            if (TableColor4.HasValue)
            {
                target._xx__x_xx___x_x__x_xxx_(DecodeString("îÀÊÃÓ", "JõÊ\u008FÀ\u00163îH°?e"), DecodeString("", ""), TableColor4.ToString());
            }
            if (TableColor6.HasValue)
            {
                target._xx__x_xx___x_x__x_xxx_(DecodeString("", ""), DecodeString("aggoW\u0007CWHk+;)\u0007\u000E\u0002\u0018\u000Bëè¾ùÎÄÀÄ", ""), TableColor6.ToString());
            }
            if (TableColor5.HasValue)
            {
                target._xx__x_xx___x_x__x_xxx_(DecodeString("\u007Fs{LB", "Eð9\u009B}+\u000Br¶¡y"), DecodeString("çáýåé\u0089ÙÝÎí¥¯¶·\u0084\u0098\u009E\u008Dnc#vsOEC", "}°Ñ\u0081fÔ¤-Ñk¬\u001CH"), TableColor5.ToString());
            }
            if (TableColor7.HasValue)
            {
                target._xx__x_xx___x_x__x_xxx_(DecodeString("A]!&4", "Z\u0016ÍöäÂ\u000B?"), DecodeString("PT68&t\u0012\u0008\u0019X\u0010êäôµüÉÁÛÉ", "\u001A}\u0094\n"), TableColor7.ToString());
            }
            if (TableColor9.HasValue)
            {
                target._xx__x_xx___x_x__x_xxx_(DecodeString("\u001F\u0013\u001Bìâ", "Oê\u008B¥"), DecodeString("\u001Bíùáí\u008DÄÁÙÉ®¤ü¾°\u0094\u0088\u0093\u0089l\u007F\u007F|2EBXT0", "}f`9i\u0091D7"), TableColor9.ToString());
            }
            if (TableColor8.HasValue)
            {
                target._xx__x_xx___x_x__x_xxx_(DecodeString("hBH]]", "±\u008FýÜs¥"), DecodeString("", "\u000Cø\u0004_Õ"), TableColor8.ToString());
            }
            if (TableColor10.HasValue)
            {
                target._xx__x_xx___x_x__x_xxx_(DecodeString("\u001F\u0013\u001Bìâ", "Ê·\u00A0H±\u000C¡V0q"), DecodeString("lxjlR\0WT.<=9s\t\u0005\u001D\u001F¬ëàúòÖ", "ë¤$U5`µ"), TableColor10.ToString());
            }
            // Column values are written only when some exist and the caller asks for them; the
            // non-short-circuit & evaluates both sides, and neither has side effects.
            if (_columnValues.Count > 0 & includeColumnValues)
            {
                StringBuilder text = new StringBuilder();
                for (int column = 0; column <= _columnValues.Keys.Max(); column++)
                {
                    // ElementAt(0) is the first key in the dictionary's enumeration order, which
                    // need not be the smallest key; every column below it gets a fixed placeholder
                    // string with no separator after it.
                    if (_columnValues.Keys.ElementAt(0) > column)
                    {
                        text.Append(DecodeString("abv", ""));
                    }
                    else
                    {
                        // A missing key leaves value at 0, and the next line turns 0 into -1, so a
                        // stored 0 is also written as -1.
                        _columnValues.TryGetValue(column, out int value);
                        value = value == 0 ? -1 : value;
                        // The separator follows every value except the one at the largest key. For
                        // example, keys 1:4 then 3:0 give placeholder, 4, sep, -1, sep, -1.
                        if (column != _columnValues.Keys.Max())
                        {
                            text.Append($"{value}" + DecodeString("ÿ", "\u0094¢ÐË=@ä"));
                        }
                        else
                        {
                            text.Append($"{value}");
                        }
                    }
                }
                string values = text.ToString();
                target._xx__x_xx___x_x__x_xxx_(DecodeString("c\u007FG@V", ""), DecodeString("%\"8.\u000F\u0007]\0\u0017áøûé", "\u00A0Ô&ªR\u001E\u0017$"), values);
            }
        }

        /// <summary>
        /// Does nothing for a null color. A zero-alpha color is written as a fixed decoded value
        /// instead of its color text, and any other color is written as SKColor.ToString().
        /// </summary>
        private void ApplyTableColorAttribute(_x_____x__xx____x_____xx table, _xx___x__x___x_xxx_xx_ target, ___xxx__xx_x____x_xxx_xx position, SKColor? color, string attributeName)
        {
            if (color.HasValue)
            {
                if (color.Value.Alpha == 0)
                {
                    table._xx__xx_xxxx_x_xxxxxxx(position, position, DecodeString("", "·\u009F¹ÆÐwÁuw"), attributeName, DecodeString("ùæúÌÚÀÖÌ\u00A0¢§", "DL¦Vô"), target, false);
                    return;
                }
                table._xx__xx_xxxx_x_xxxxxxx(position, position, DecodeString("1-16\u0004", "È\u0015(?¤(1"), attributeName, color.ToString() ?? "", target, false);
            }
        }

        /// <summary>
        /// Rebuilds a string by XOR-ing each character with (seed + 7·i) % 255, where seed is the
        /// sum of the key's first four characters truncated to a 16-bit char. For example, with
        /// seed 100, character 2 is XOR-ed with 114. Running it again with the same key restores
        /// the input, and empty text gives an empty string.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Keys are column indexes and values are never negative, because SetColumnValue, which
        /// Load also uses, refuses to store negatives.
        /// </summary>
        private Dictionary<int, int> _columnValues = new Dictionary<int, int>();
    }
}
