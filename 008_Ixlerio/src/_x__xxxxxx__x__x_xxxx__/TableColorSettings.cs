/*
 * Holds optional colors for each part of a table, plus a map of per-column colors, and moves them
 * between three places: an element read by LoadFromAttributes, an element written by
 * SaveToAttributes, and an organizer updated by ApplyToOrganizer. Each part color is a nullable
 * SKColor, where null means unset and only set colors are ever written out. Column colors live in
 * a private dictionary keyed by column index, and SetColumnColor never stores a negative value.
 * Every attribute name and marker is a string passed through a private XOR Decode helper at the
 * point of use. RoundingRange is a separate small value type holding three integers.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlerio._x__xxxxxx__x__x_xxxx__
{
    /// <summary>
    /// Ten nullable part colors plus the column map make up the whole state, and IsDefault is true
    /// only while all of them are empty.
    /// </summary>
    public class TableColorSettings
    {
        /// <summary>
        /// 表格标题文本颜色
        /// </summary>
        public SKColor? TitleTextColor;
        /// <summary>
        /// 表格标题背景颜色
        /// 可使用Transparent设为无色
        /// </summary>
        public SKColor? TitleBackgroundColor;
        /// <summary>
        /// 表格行列标题文本颜色
        /// </summary>
        public SKColor? HeaderTextColor;
        /// <summary>
        /// 表格行列标题背景颜色
        /// 可使用Transparent设为无色
        /// </summary>
        public SKColor? HeaderBackgroundColor;
        /// <summary>
        /// 表格行标题文本颜色
        /// </summary>
        public SKColor? RowHeaderTextColor;
        /// <summary>
        /// 表格行标题背景颜色
        /// 可使用Transparent设为无色
        /// </summary>
        public SKColor? RowHeaderBackgroundColor;
        /// <summary>
        /// 表格列标题文本颜色
        /// </summary>
        public SKColor? ColumnHeaderTextColor;
        /// <summary>
        /// 表格列标题背景颜色
        /// 可使用Transparent设为无色
        /// </summary>
        public SKColor? ColumnHeaderBackgroundColor;
        /// <summary>
        /// 表格内容文本颜色
        /// </summary>
        public SKColor? ContentTextColor;
        /// <summary>
        /// 表格内容背景颜色
        /// 可使用Transparent设为无色
        /// </summary>
        public SKColor? ContentBackgroundColor;
        /// <summary>
        /// 表格指定列内容文本颜色
        /// </summary>
        public int GetColumnColor(int index)
        {
            // Looks the index up once to avoid a KeyNotFoundException from the indexer.
            if (columnColors.ContainsKey(index))
            {
                return columnColors[index];
            }
            // -1 is the answer for any column with no stored color, so callers cannot tell "unset"
            // apart from a stored -1, which SetColumnColor never stores anyway.
            return -1;
        }

        /// <summary>
        /// 没有更改颜色
        /// </summary>
        public bool IsDefault
        {
            get
            {
                // Every one of the ten nullable fields must be null and the column map empty; a
                // single set field or one column entry makes this false.
                return TitleTextColor == null &&
                    TitleBackgroundColor == null &&
                    HeaderTextColor == null &&
                    HeaderBackgroundColor == null &&
                    RowHeaderTextColor == null &&
                    RowHeaderBackgroundColor == null &&
                    ColumnHeaderTextColor == null &&
                    ColumnHeaderBackgroundColor == null &&
                    ContentTextColor == null &&
                    ContentBackgroundColor == null &&
                    columnColors.Count <= 0;
            }
        }

        /// <summary>
        /// 添加或更改指定列或行设置颜色
        /// </summary>
        public void SetColumnColor(int index, int color)
        {
            // A negative color means "clear": for example SetColumnColor(2, -1) removes column 2,
            // and does nothing if column 2 had no entry.
            if (color < 0) 
            {
                if (columnColors.ContainsKey(index))
                {
                    columnColors.Remove(index);
                }
                return;
            }
            // Zero and positive values are stored, overwriting any earlier value for the same
            // index.
            columnColors[index] = color;
        }


        /// <summary>
        /// 从特性里刷新
        /// </summary>
        public void LoadFromAttributes(____xxxxx_xxx____x_xx_x element)
        {
            // Each field is overwritten, so a value that is missing or that ParseColorAttribute
            // cannot read resets that field to null rather than keeping its old color.
            TitleTextColor = ParseColorAttribute(element, Decode("", "|\u0083aXÞ\u009AQWl\u000B¼"));
            TitleBackgroundColor = ParseColorAttribute(element, Decode("ÑÛ¢£¨¤²\u0091\u0085\u0096Ôbgcyo", "´-cn!Á8]"));
            HeaderTextColor = ParseColorAttribute(element, Decode("\t\u0003\u0002PæêñòÇÕÁÀÒ§ç²·³\u0089\u009F", "½I¡¿Q'^a\u0097Ä¤\u0087"));
            HeaderBackgroundColor = ParseColorAttribute(element, Decode("", "9B¤¿\u0089O0\r\u0087ã\u0091ùw"));
            RowHeaderTextColor = ParseColorAttribute(element, Decode("", ""));
            RowHeaderBackgroundColor = ParseColorAttribute(element, Decode("\u009Amyam\rUAB\u0011%%#=8\u0014\u0002\u0001\u0015æ¤óøòÊÞ", "¢Â¢ôÈöa=<aÍ¾\u0014õ"));
            ColumnHeaderTextColor = ParseColorAttribute(element, Decode("WQM59y)\r\u001E]\u001B\u0017ëé¾ùÎÄÀÄ", "`x\u0016B\u007Fæ}"));
            ColumnHeaderBackgroundColor = ParseColorAttribute(element, Decode("\u000B\u001D\tñý½ôñÉÙÞÔìª®µ¶\u0083\u0099\u009D\u008Col\"urHD@", "»\u008CáCñ7ö\u001E&"));
            ContentTextColor = ParseColorAttribute(element, Decode("xL^@Nl+ :(\t\u0005_\u001FïõëòîÌßßÜ\u0092¥¢¸´\u0090", "Ù\u008F=w!È\u0017t³\\"));
            ContentBackgroundColor = ParseColorAttribute(element, Decode("rrPZD\u001A]* &7\u000FE\u0003\u001F\u0013á¦ñöÌÈÜ", ""));
            // Reads the comma-separated column list through the element's own method, using two
            // decoded names.
            string value = element.__xx_xxx__x____x_(Decode("", "=\\#2Öp¾Lp"), Decode("yNDZ[Si<;=\u0014\u000F\u001D", ""));
            // Cleared before parsing, so the map afterwards holds only what this value lists, or
            // nothing if the value is null.
            columnColors.Clear();
            if (value != null)
            {
                string[] parts = value.Split(',');
                for (int i = 0; i < parts.Length; i++)
                {
                    // The position in the list is the column index: "-1,255" leaves column 0 unset
                    // and sets column 1 to 255. A part that is not an integer makes int.Parse
                    // throw a FormatException, leaving the map holding only the columns parsed
                    // before it.
                    SetColumnColor(i, int.Parse(parts[i]));
                }
            }


        }

        /// <summary>
        /// 辅助转换特性为颜色
        /// </summary>
        private SKColor? ParseColorAttribute(____xxxxx_xxx____x_xx_x element, string attributeName)
        {
            // The first decoded argument is the same for every color, and the caller supplies the
            // second.
            string value = element.__xx_xxx__x____x_(Decode("Û×ß¨®", "´i8YSÞW\u000FR\u0083øª"), attributeName);
            if (value != null)
            {
                // A value that starts with the one-character decoded prefix (compared ignoring
                // case) is parsed from the second character on.
                if (value.StartsWith(Decode("\u0080", "¡Ï÷:I¹\t+"), StringComparison.OrdinalIgnoreCase))
                {
                    // If SKColor.TryParse fails, control falls through to the null return below.
                    if (SKColor.TryParse(value.Substring(1), out SKColor color)) return color;
                }
                else if (value == Decode("", ""))
                {
                    // A value matching the fixed decoded marker becomes fully transparent, which
                    // ApplyTableColorAttribute later treats through its alpha-zero branch.
                    return SKColors.Transparent;
                }
            }
            // Null covers a missing value, an unparsable color and any other text.
            return null;
        }

        /// <summary>
        /// 从序号器刷新
        /// </summary>
        public void ApplyToOrganizer(Ixlerio.IIxlerioOrganizer organizer, __x_x____x__x___xx_x__ document, int index)
        {
            // All calls below write at the same position, built from the given index and 0, and
            // pass it as both position arguments.
            __x_xxxxx__x_xx__xxx position = new __x_xxxxx__x_xx__xxx(index, 0);
            // Unset fields are skipped inside ApplyTableColorAttribute, so only set colors reach
            // the organizer.
            ApplyTableColorAttribute(organizer._xxxxx_x__x__xxx__x___x_, document, position, TitleTextColor, Decode("AAGY$8>-1\u0002@\u0017\u0014îæâ", ""));
            ApplyTableColorAttribute(organizer._xxxxx_x__x__xxx__x___x_, document, position, TitleBackgroundColor, Decode("eovwDX^MQ\"`74\u000E\u0006\u0002", "DÌg\u008E"));
            ApplyTableColorAttribute(organizer._xxxxx_x__x__xxx__x___x_, document, position, HeaderTextColor, Decode("", ""));
            ApplyTableColorAttribute(organizer._xxxxx_x__x__xxx__x___x_, document, position, HeaderBackgroundColor, Decode("\u001E\u0010îâ£öóÏÅÃ", ""));
            ApplyTableColorAttribute(organizer._xxxxx_x__x__xxx__x___x_, document, position, RowHeaderTextColor, Decode("", ""));
            ApplyTableColorAttribute(organizer._xxxxx_x__x__xxx__x___x_, document, position, RowHeaderBackgroundColor, Decode("", ""));
            ApplyTableColorAttribute(organizer._xxxxx_x__x__xxx__x___x_, document, position, ColumnHeaderTextColor, Decode("äàâäê\u0088ÞÜÍì¤¦¸¸É\u0088\u009D\u0095nz", "Ã{¨\u009AÕn29"));
            ApplyTableColorAttribute(organizer._xxxxx_x__x__xxx__x___x_, document, position, ColumnHeaderBackgroundColor, Decode("6>,\u0016\u0018^\u0019îäúûó\u0089ÉÓÚ«\u00A0¼º©\u008D\u008EÜ\u009Bokag", "V\u0015¼(¾xd"));
            ApplyTableColorAttribute(organizer._xxxxx_x__x__xxx__x___x_, document, position, ContentTextColor, Decode("", "¡g/£C\u009E"));
            ApplyTableColorAttribute(organizer._xxxxx_x__x__xxx__x___x_, document, position, ContentBackgroundColor, Decode("¡§§¯\u0097Ç\u0092\u0097lrc{1OC_]\u0012%\"84\u0010", ""));
            if (columnColors.Count > 0)
            {
                // The list runs from column 0 to the highest key, so gaps are filled in: keys
                // {0:255, 2:100} give 255, -1, 100, joined by the decoded separator.
                int maxIndex = columnColors.Keys.Max();
                var builder = new System.Text.StringBuilder();
                for (int i = 0; i <= maxIndex; i++)
                {
                    if (i > 0)
                    {
                        builder.Append(Decode("Ç", ">Êº()5noòª\u0081^î"));
                    }
                    // GetColumnColor supplies -1 for each column in a gap.
                    int color = GetColumnColor(i);
                    builder.Append($"{color}");
                }
                // Writes the built list at the same position as the part colors, under two decoded
                // names.
                organizer._xxxxx_x__x__xxx__x___x_.________x_x__xxxxx___xxx(position, position, Decode("²¬¶·\u0087", "ãó¾0N\u0019½ÊKÙ\u008Eá"), Decode("lyqQF\\\u00147.*!4\u0010", " \u0093]ývw\u0017af"), builder.ToString(), document, false);

            }
            // Called on every run, even when no color or column entry was set.
            organizer._xxx___x_xxxxx_xx_x_x();
        }

        /// <summary>
        /// 转到序号器
        /// </summary>
        public void SaveToAttributes(____xxxxx_xxx____x_xx_x element, bool includeColumnColors)
        {
            // Only non-null colors are written; null fields produce no call at all.
            if (TitleTextColor != null)
            {
                element.___x____xx_____x_x_xxxx(Decode("RLVW'", "aÞ\u000FÖèF\u00A0s8\u001EÃ"), Decode("", "\u008F]O\\n8"), TitleTextColor.ToString());
            }
            if (TitleBackgroundColor != null)
            {
                element.___x____xx_____x_x_xxxx(Decode("ey}JH", ""), Decode("ëñôõÂÞÜÏ¯¬âµ²\u0088\u0084\u0080", "â\u0091Û9\u0002{JÊYj"), TitleBackgroundColor.ToString());
            }
            if (HeaderTextColor != null)
            {
                element.___x____xx_____x_x_xxxx(Decode("\u000C\u001Eäáñ", "@®u\u0014\u00ADJ"), Decode("", ""), HeaderTextColor.ToString());
            }
            if (HeaderBackgroundColor != null)
            {
                element.___x____xx_____x_x_xxxx(Decode("3/70\u0006", "þ®ß¹*¬\u001A[\u0098´"), Decode("n`~r3FC_U3", "Å \u00ADn²\r&$Á\u0099"), HeaderBackgroundColor.ToString());
            }
            if (RowHeaderBackgroundColor != null)
            {
                element.___x____xx_____x_x_xxxx(Decode("\u001B\u0017\u001Fèî", ""), Decode("", "ÓÃ9\u0083;®>JW+°/"), RowHeaderBackgroundColor.ToString());
            }
            if (RowHeaderTextColor != null)
            {
                element.___x____xx_____x_x_xxxx(Decode("", ""), Decode("\u0095\u0093pzd:lJ[\u001EX +$1/\u000B\u001E\u001C\u001D\u00ADäáùóÑ", ""), RowHeaderTextColor.ToString());
            }
            if (ColumnHeaderTextColor != null)
            {
                element.___x____xx_____x_x_xxxx(Decode("", ""), Decode("Ø¬¾\u00A0®Ì\u009A\u0080\u0081Ðie}\u007F\u000CK@ZR6", ""), ColumnHeaderTextColor.ToString());
            }
            if (ContentTextColor != null)
            {
                element.___x____xx_____x_x_xxxx(Decode("\u0003\u001Fçàö", "Æ\u0003$\u0089"), Decode("", ""), ContentTextColor.ToString());
            }
            if (ColumnHeaderBackgroundColor != null)
            {
                element.___x____xx_____x_x_xxxx(Decode("", "ýVÞ½²íw"), Decode("\u009Bl~`n\u000CK@ZH)%\u007F;\u0001\u0004\u0005\u0012\u000Eìÿÿü²ÅÂØÔ°", "\u001F\u00812+y¿UóÃ"), ColumnHeaderBackgroundColor.ToString());
            }
            if (ContentBackgroundColor != null)
            {
                element.___x____xx_____x_x_xxxx(Decode("ôæìùù", "ÛÜ}J)ßUäv\u0093å\u0001"), Decode("", ""), ContentBackgroundColor.ToString());
            }
            // Column colors are written only when the caller asks for them and at least one entry
            // exists.
            if (columnColors.Count > 0 && includeColumnColors)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                for (int i = 0; i <= columnColors.Keys.Max(); i++)
                {
                    // Compares i with the first key the dictionary enumerates; indices below it
                    // get a decoded filler instead of a number.
                    if (columnColors.Keys.ElementAt(0) > i)
                    {
                        builder.Append(Decode("\u000C\u0019\u0003", "óörÃ3P\u008A"));
                    }
                    else
                    {
                        // TryGetValue leaves color at 0 for a missing index.
                        columnColors.TryGetValue(i, out var color);
                        // A missing index and a stored 0 are both written as -1.
                        color = color == 0 ? -1 : color;
                        // No separator is added after the highest index, so the list does not end
                        // with one.
                        if (i != columnColors.Keys.Max())
                        {
                            builder.Append($"{color}" + Decode("Ø", ""));
                        }
                        else
                        {
                            builder.Append($"{color}");
                        }
                    }
                }
                string value = builder.ToString();
                element.___x____xx_____x_x_xxxx(Decode("¾°º³\u0083", "$(Ï®\u009A|Ã@"), Decode("EBXN/'} 7\u0001\u0018\u001B\t", "0j³×©A|"), value);

            }


        }

        /// <summary>
        /// 辅助方法，应用单个表格颜色属性
        /// </summary>
        private void ApplyTableColorAttribute(___x_xxxx___x_____xx__xx target, __x_x____x__x___xx_x__ document, __x_xxxxx__x_xx__xxx position, SKColor? color, string attributeName)
        {
            // A null color writes nothing for this attribute.
            if (color != null)
            {
                // A fully transparent color is written as a fixed decoded value under a different
                // decoded first argument, not as its color string, and the method returns early.
                if (color.Value.Alpha == 0)
                {
                    target.________x_x__xxxxx___xxx(position, position, Decode(".\0\n\u0003\u0013", "~Ô@Æ±\u0090n"), attributeName, Decode("", "\u007FÑí+\u008D$Ó\"\u000B("), document, false);
                    return;
                }
                // Any other color is written as its string form under the given attribute name.
                target.________x_x__xxxxx___xxx(position, position, Decode("", "c\u0016Ý\t'\u0013>a"), attributeName, color.ToString() ?? "", document, false);
            }
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
        /// key characters, wrapped to a char. For key characters with codes 1, 2, 3 and 4 the seed
        /// is 10, so the first three characters are XORed with 10, 17 and 24. Running the same text
        /// and key through it twice gives the text back.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The mask is at most 254, so only the low byte of each character can change.
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// Maps a column index to its color value; SetColumnColor keeps every stored value at zero
        /// or above.
        /// </summary>
        Dictionary<int, int> columnColors = new Dictionary<int, int>();
    }
    /// <summary>
    /// A value type holding three integers that can be set only through its constructor.
    /// </summary>
    public struct RoundingRange
    {
        public RoundingRange(int ceiling, int floor, int threshold)
        {
            Ceiling = ceiling;
            Floor = floor;
            Threshold = threshold;
        }

        /// <summary>
        /// 上取整
        /// </summary>       
        public int Ceiling { get; private set; }
        /// <summary>
        /// 下取整
        /// </summary>       
        public int Floor { get; private set; }
        /// <summary>
        /// 阈数
        /// </summary>
        public int Threshold { get; private set; }

        /// <summary>
        /// The struct does not override Equals, so this uses the default value-type comparison,
        /// which compares all three fields, Threshold included.
        /// </summary>
        public static bool operator ==(RoundingRange left, RoundingRange right)
        {
            return left.Equals(right);
        }
        public static bool operator !=(RoundingRange left, RoundingRange right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            // Only Ceiling and Floor appear, wrapped in decoded text; Threshold is left out of the
            // string.
            return Decode("4", "Ë\u0016Aøn\u000CEðTj@") + $"{Ceiling}" + Decode("\u001C\u0017", "") + $"{Floor}" + Decode("\u0099", "");
        }

        /// <summary>
        /// Same XOR scheme as TableColorSettings.Decode: the seed is the sum of the first four key
        /// characters, and each character is XORed with (seed + i * 7) % 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
