/*
 * Holds up to ten optional colors and a sparse map from column number to a non-negative integer
 * for one table, and moves them between three places. Load reads them from an attribute source,
 * Save writes the set ones back through the same source type, and ApplyTo pushes them onto one row
 * of an organizer's table. Colors and column values are independent, and IsEmpty reports whether
 * either holds anything. Load clears the column map first, so each call replaces earlier column
 * values rather than merging with them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace Ixlerio.____x_xx____xxxxxx___x
{
    public class TableColorSettings
    {
        /// <summary>
        /// Each color slot is null when unset, and only set slots are written by Save and applied
        /// by ApplyTo.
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
        /// Keys are column numbers, and values are never negative because SetColumnValue removes
        /// the key instead of storing a negative value.
        /// </summary>
        private Dictionary<int, int> _columnValues = new Dictionary<int, int>();

        /// <summary>
        /// Absent columns read as -1, which matches the negative values that SetColumnValue treats
        /// as removal.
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
        /// True only when all ten color slots are null and the column map has no entries; a slot
        /// holding a transparent color still counts as set.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if ((!Color1.HasValue && !Color2.HasValue && !Color3.HasValue && !Color4.HasValue && !Color5.HasValue && !Color6.HasValue && !Color7.HasValue && !Color8.HasValue && !Color9.HasValue && !Color10.HasValue) && _columnValues.Count == 0)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// A negative value deletes the column's entry so it reads back as -1, while any other
        /// value, zero included, is stored or overwrites the previous one.
        /// </summary>
        public void SetColumnValue(int column, int value)
        {
            if (value < 0)
            {
                if (_columnValues.ContainsKey(column))
                {
                    _columnValues.Remove(column);
                }
            }
            else
            {
                _columnValues[column] = value;
            }
        }

        public void Load(_x__x_x__xx___x_x__ source)
        {
            Color1 = ReadColor(source, Decode("\u009Akyw~RH[[Xn)>40\u0014", ""));
            Color2 = ReadColor(source, Decode("ëñôõÂÞÜÏ¯¬âµ²\u0088\u0084\u0080", "4(÷5PÖ\u008Eb¦"));
            Color3 = ReadColor(source, Decode("", "M\n\u008BèC"));
            Color4 = ReadColor(source, Decode("2\u000C\u0002\u0016Wâçãùï", "\u008Dç\u0084d)"));
            Color5 = ReadColor(source, Decode("", "+§Ë@%"));
            Color6 = ReadColor(source, Decode("¦®¼¦¨Î\u0098\u009E\u008F-aagyDX^MQ\"`74\u000E\u0006\u0002", "ÒA/}MY\u008AýÊÌQÉ"));
            Color7 = ReadColor(source, Decode("tpRTZ\u0018N,=|46\u0008\u0008Y\u0018íåÿå", "Ú¼{þ\u000EzDfN"));
            Color8 = ReadColor(source, Decode("m{kSS\u0003VS/?<6r\u0004\u000C\u0017\u0010åûÿâðÁ\u0081ÐÕ\u00AD§½", "Î±)a\u0092\u0006´Î"));
            Color9 = ReadColor(source, Decode("", "0$±F\u0081"));
            Color10 = ReadColor(source, Decode("", "Ç9\u0082Â\n·éû"));
            // The list is split on commas and each part's position becomes its column number. For
            // example, "3,-1,5" yields column 0 with value 3 and column 2 with value 5, because
            // the -1 at position 1 stores nothing.
            string columnList = source._x_x_____xxxx___x_xxx_(Decode("äöüÉÉ", ""), Decode("|IAAV,d'>:\u0011\u0004\0", ""));
            // Clearing here means a missing list leaves the map empty rather than keeping values
            // from an earlier Load.
            _columnValues.Clear();
            if (columnList != null)
            {
                string[] parts = columnList.Split(',');
                for (int i = 0; i < parts.Length; i++)
                {
                    // int.Parse throws on a part that is not an integer, such as the empty part
                    // after a trailing comma, leaving the colors loaded and the map partly filled.
                    SetColumnValue(i, int.Parse(parts[i]));
                }
            }
        }

        /// <summary>
        /// Returns a color only when the attribute exists and either starts with the expected
        /// one-character prefix (compared ignoring case) followed by text SKColor.TryParse accepts,
        /// or equals the fixed marker that maps to transparent. Anything else, including a failed
        /// parse, yields null.
        /// </summary>
        private SKColor? ReadColor(_x__x_x__xx___x_x__ source, string attributeName)
        {
            string text = source._x_x_____xxxx___x_xxx_(Decode("\u008Caebp", "\u0081ý´Äü¡\u0013Y\u0096´ß^\u000BÇ"), attributeName);
            if (text != null)
            {
                if (text.StartsWith(Decode("n", ""), StringComparison.OrdinalIgnoreCase))
                {
                    // Substring(1) drops the prefix, so only the color text reaches the parser.
                    if (SKColor.TryParse(text.Substring(1), out var color))
                    {
                        return color;
                    }
                }
                else if (text == Decode("", "\u00135eµ"))
                {
                    return SKColors.Transparent;
                }
            }
            return null;
        }

        /// <summary>
        /// Every write targets the cell at the given row and column 0, using that single cell as
        /// both the start and the end of the range.
        /// </summary>
        public void ApplyTo(Ixlerio.__x_x__x__x_____xx_____.IIxlerioOrganizer organizer, __x____x_x__x__x_xxx_x__ target, int row)
        {
            ___x__x_xx__x_____x__x_ position = new ___x__x_xx__x_____x__x_(row, 0);
            ApplyTableColorAttribute(organizer.___xxx__xx_xx_x__xx_xx, target, position, Color1, Decode("", "\u000F\u00ADÁ:\u008C-LÓ#"));
            ApplyTableColorAttribute(organizer.___xxx__xx_xx_x__xx_xx, target, position, Color2, Decode("ÇÍÐÑ¦º\u00A0£³\u0080Æ\u0091\u0096mg}", "Õ,ñ±7ðÆüá"));
            ApplyTableColorAttribute(organizer.___xxx__xx_xx_x__xx_xx, target, position, Color3, Decode(".:)I\t\u0013\u001AëàüúéÍÎ\u009CÛÐª¢¦", "{k¸¯··\n"));
            ApplyTableColorAttribute(organizer.___xxx__xx_xx_x__xx_xx, target, position, Color4, Decode("", ""));
            ApplyTableColorAttribute(organizer.___xxx__xx_xx_x__xx_xx, target, position, Color5, Decode("", "¹OtäÕ"));
            ApplyTableColorAttribute(organizer.___xxx__xx_xx_x__xx_xx, target, position, Color6, Decode("", "m\u0095òTDÑ\u0098ñ"));
            ApplyTableColorAttribute(organizer.___xxx__xx_xx_x__xx_xx, target, position, Color7, Decode("tpRTZ\u0018N,=|46\u0008\u0008Y\u0018íåÿå", ""));
            ApplyTableColorAttribute(organizer.___xxx__xx_xx_x__xx_xx, target, position, Color8, Decode("", "þõ\"i"));
            ApplyTableColorAttribute(organizer.___xxx__xx_xx_x__xx_xx, target, position, Color9, Decode("", "\u0016¨ÙB\u000C;\\à¶U+_Kr"));
            ApplyTableColorAttribute(organizer.___xxx__xx_xx_x__xx_xx, target, position, Color10, Decode("", "[Öâ#yUOS=#"));
            // Columns are written as one list from 0 to the highest key, and gaps are filled with
            // -1 from GetColumnValue. For example, entries {0: 2, 2: 4} produce 2, -1, 4 joined by
            // the separator.
            if (_columnValues.Count > 0)
            {
                int maxColumn = _columnValues.Keys.Max();
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                for (int column = 0; column <= maxColumn; column++)
                {
                    if (column > 0)
                    {
                        builder.Append(Decode("1", "µNç1\u0082©m\u001A"));
                    }
                    int value = GetColumnValue(column);
                    builder.Append($"{value}");
                }
                organizer.___xxx__xx_xx_x__xx_xx._xxxxx_xxx_xx_xxx_xx_x__(position, position, Decode("1-16\u0004", ""), Decode("", "\u0081\u0084¯+2"), builder.ToString(), target, addDisable: false);
            }
            // Runs once after all attribute writes, even when no color or column was set.
            organizer._x_x__xxxx_xx_x__x_x_x();
        }

        /// <summary>
        /// Uses the same routine as GridIndex: the seed is the sum of the first four key
        /// characters, and each character is XORed with (seed + 7·index) mod 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)((int)chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Only set colors are written, each as its SKColor text. The column list is written only
        /// when includeColumns is true and the map has entries.
        /// </summary>
        public void Save(_x__x_x__xx___x_x__ writer, bool includeColumns)
        {
            if (Color1.HasValue)
            {
                writer.__x__xxx__xx_x_xxxx___x(Decode("ÐÊÐÕ¥", "\u007F+\u0099`þ$±{V"), Decode("", "ÔX¡óÞ"), Color1.ToString());
            }
            if (Color2.HasValue)
            {
                writer.__x__xxx__xx_x_xxxx___x(Decode("\u0082\u009Cg`v", "à&+Ät\u0005)"), Decode("", "\u0080\u0004:O¤¿XÝ"), Color2.ToString());
            }
            if (Color3.HasValue)
            {
                writer.__x__xxx__xx_x_xxxx___x(Decode("B\\&'7", ""), Decode("ãåäºüÄÏØÝ³§º¸¹É\u0088\u009D\u0095nz", ""), Color3.ToString());
            }
            if (Color4.HasValue)
            {
                writer.__x__xxx__xx_x_xxxx___x(Decode("", "éÌV_Ú\u0087»"), Decode("kg{y\u000EI^TP4", "Õö4\u0006ef#"), Color4.ToString());
            }
            if (Color6.HasValue)
            {
                writer.__x__xxx__xx_x_xxxx___x(Decode("\u0001\u001Dáæô", "&Qê\u0013K\u001Dî#áV"), Decode("qwW_G\u00173'8{;\u000B\u0019\u0017\u001Eòèûûø\u008EÉÞÔÐ´", "µí^\u0015I"), Color6.ToString());
            }
            if (Color5.HasValue)
            {
                writer.__x__xxx__xx_x_xxxx___x(Decode("ey}JH", ""), Decode("", "\u001A(9Vkë\u0089"), Color5.ToString());
            }
            if (Color7.HasValue)
            {
                writer.__x__xxx__xx_x_xxxx___x(Decode("wkstz", "©\u000E÷Sä'="), Decode("ß©µ½¡ñ\u0091\u0085\u0086Õln`p1@E]WM", ""), Color7.ToString());
            }
            if (Color9.HasValue)
            {
                writer.__x__xxx__xx_x_xxxx___x(Decode("2,67\u0007", "\u0092¿\u0088k$8"), Decode("", ""), Color9.ToString());
            }
            if (Color8.HasValue)
            {
                writer.__x__xxx__xx_x_xxxx___x(Decode("", "¿Õ\u0013²ûpï\u008D¨°´òé"), Decode("", "ÒI $¯ö´0÷Ü\u0099"), Color8.ToString());
            }
            if (Color10.HasValue)
            {
                writer.__x__xxx__xx_x_xxxx___x(Decode("", " \u0087×îæ8_\u008A"), Decode("Û\u00AD¹¡\u00ADÍ\u0084\u0081\u0099\u0089ie?uIIK\u0018_,&>*", ""), Color10.ToString());
            }
            if (_columnValues.Count > 0 & includeColumns)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                // Keys.Max() marks the last column, which gets no trailing separator, and it is
                // recomputed on each pass and in the comparison below.
                for (int column = 0; column <= _columnValues.Keys.Max(); column++)
                {
                    // Columns below the first key in the dictionary's enumeration order get a
                    // fixed placeholder piece instead of a value.
                    if (_columnValues.Keys.ElementAt(0) > column)
                    {
                        builder.Append(Decode("ÛÌ)", "y¼Ôëè"));
                        continue;
                    }
                    // A missing column leaves value at 0, and the next line turns any 0 into -1.
                    // That means a stored 0 is also written as -1, which Load then treats as no
                    // entry.
                    _columnValues.TryGetValue(column, out var value);
                    value = ((value != 0) ? value : (-1));
                    if (column != _columnValues.Keys.Max())
                    {
                        builder.Append($"{value}" + Decode("å", ""));
                    }
                    else
                    {
                        builder.Append($"{value}");
                    }
                }
                string columnList = builder.ToString();
                writer.__x__xxx__xx_x_xxxx___x(Decode("", ""), Decode("", ""), columnList);
            }
        }

        /// <summary>
        /// Does nothing for a null color. A fully transparent color (alpha 0), such as the one
        /// ReadColor returns for its marker, is written as a fixed text, and any other color is
        /// written as its SKColor text.
        /// </summary>
        private void ApplyTableColorAttribute(__________x____x__xx__x table, __x____x_x__x__x_xxx_x__ target, ___x__x_xx__x_____x__x_ position, SKColor? color, string attributeName)
        {
            if (color.HasValue)
            {
                if (color.Value.Alpha == 0)
                {
                    table._xxxxx_xxx_xx_xxx_xx_x__(position, position, Decode("YUY.,", "ogßv\u0016\u0004Nð"), attributeName, Decode("\u0003\u000CäâàêÀÚÊØÉ", "ë#I\u001F~£Ì"), target, addDisable: false);
                }
                else
                {
                    table._xxxxx_xxx_xx_xxx_xx_x__(position, position, Decode("", ""), attributeName, color.ToString() ?? "", target, addDisable: false);
                }
            }
        }
    }
}
