/*
 * Holds an optional table color palette plus per-column border indices, fills them from a
 * StyleSettings source, and pushes them out either as attributes on an organizer or back into a
 * StyleSettings store. LoadFrom replaces every color field and the column-border map from
 * settings. ApplyTo writes each set color and a dense border list as attributes at row, column 0,
 * then calls Update on the organizer. WriteTo writes set colors and, optionally, a border list
 * into the given StyleSettings. Every section name, key and separator comes from the private
 * Decode helper, and the columnBorders dictionary is the only state shared between the border
 * methods.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using Ixlerio.Organizers;

namespace Ixlerio.Features
{
    /// <summary>
    /// Table styling configuration class
    /// </summary>
    public class TableStyling
    {
        /// <summary>
        /// Background color RGBA for tables
        /// </summary>
        public SKColor? BackgroundColor;

        /// <summary>
        /// Border color RGBA for tables
        /// </summary>
        public SKColor? BorderColor;

        /// <summary>
        /// Alternating row color RGBA for tables
        /// </summary>
        public SKColor? AlternateRowColor;

        /// <summary>
        /// Header background color RGBA for tables
        /// </summary>
        public SKColor? HeaderBackgroundColor;

        /// <summary>
        /// Text color RGBA for all tables
        /// </summary>
        public SKColor? TextColor;

        /// <summary>
        /// Header text color RGBA for tables
        /// </summary>
        public SKColor? HeaderTextColor;

        /// <summary>
        /// Link color RGBA for tables
        /// </summary>
        public SKColor? LinkColor;

        /// <summary>
        /// Cell border color RGBA for tables
        /// </summary>
        public SKColor? CellBorderColor;

        /// <summary>
        /// Grid line color RGBA for tables
        /// </summary>
        public SKColor? GridLineColor;

        /// <summary>
        /// Column border color RGBA for tables
        /// </summary>
        public SKColor? ColumnBorderColor;
        /// <summary>
        /// Gets the column border index for a specific column, or -1 if not set
        /// </summary>
        public int GetColumnBorder(int column)
        {
            // The map never holds a negative value, because SetColumnBorder removes the entry
            // instead, so a result of -1 always means the column has no entry.
            if (columnBorders.ContainsKey(column))
            {
                return columnBorders[column];
            }
            return -1;
        }

        /// <summary>
        /// Indicates whether no table styling values are configured
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // True only when all ten nullable colors are unset and the border map is empty; a
                // color explicitly set to transparent still counts as configured.
                return !BackgroundColor.HasValue && 
                       !BorderColor.HasValue && 
                       !AlternateRowColor.HasValue && 
                       !HeaderBackgroundColor.HasValue && 
                       !TextColor.HasValue && 
                       !HeaderTextColor.HasValue && 
                       !LinkColor.HasValue && 
                       !CellBorderColor.HasValue && 
                       !GridLineColor.HasValue && 
                       !ColumnBorderColor.HasValue && 
                       columnBorders.Count == 0;
            }
        }
        /// <summary>
        /// Sets a column border index
        /// </summary>
        public void SetColumnBorder(int column, int border)
        {
            // A negative border deletes the column's entry rather than storing it; for example,
            // SetColumnBorder(2, -1) leaves column 2 reporting -1 from GetColumnBorder.
            if (border < 0)
            {
                columnBorders.Remove(column);
            }
            else
            {
                columnBorders[column] = border;
            }
        }
        /// <summary>
        /// Loads table styling configuration from an external Styling object
        /// </summary>
        /// <param name="styling">Table styling configuration</param>
        public void LoadFrom(StyleSettings styling)
        {
            // Each color is overwritten, so a key that is missing or fails to parse in ReadColor
            // resets that field to null rather than keeping its earlier value.
            BackgroundColor = ReadColor(styling, Decode("GG]SZ6$'7\u0004J\r\u001A\u0010ìø", "\u009A¤3®\u0006]"));
            BorderColor = ReadColor(styling, Decode("", "ý×£d'CÊ\u001B"));
            AlternateRowColor = ReadColor(styling, Decode("r½ÔâÍ·", "r®±o"));
            HeaderBackgroundColor = ReadColor(styling, Decode("", "Ì#*â\u0015×±"));
            TextColor = ReadColor(styling, Decode("äàâäê\u0088ÞÜÍìª®µ¶\u0083\u0099\u009D\u008Col\"urHD@", "\u0088ÓÇ\u009BîãÒÅÄÙ¶Î¾½»éàúùõô"));
            HeaderTextColor = ReadColor(styling, Decode("ÉßÏ·¿ÿ«\u008F\u0090Ã\u0093\u0093vnukOR@Q\u0011 %=7-", "¾Û\u009FÉ³Î"));
            LinkColor = ReadColor(styling, Decode("", "ü\u0091\u0084ÅØ°"));
            CellBorderColor = ReadColor(styling, Decode("&.<&(N\t\u001E\u0014\nëã¹ùÃÊÛÐÌª¹½¾Ì\u008B\u0080\u009A\u0092w", "Õ¹\u009Aë¯½"));
            GridLineColor = ReadColor(styling, Decode("8\u000C\u001E\0\u000E¬ëàúèÉÅ\u009Fß¯µ«²®\u008C\u009F\u009F\u009C-daysQ", "¶½8³¼Ð\u0098"));
            ColumnBorderColor = ReadColor(styling, Decode("\u0081â±â¨Æ¥¹Ää", "Î\u008Fñ\u0008µÕÀ\u001BÌ"));
            // The value is read as a comma-separated list in which the position is the column
            // index: "3,-1,2" gives column 0 border 3, leaves column 1 without an entry, and gives
            // column 2 border 2.
            string value = styling.GetValue(Decode("ëÇÏØÞ", "ê2\u000Bw¼ákªª}z"), Decode("\u0096\u0093h~\u007Fw\rPGQH+9", "k¯º\u0094Y¢Â¿"));
            // The map is cleared before parsing, so borders from an earlier load are dropped even
            // when the settings hold no border value.
            columnBorders.Clear();
            if (value != null)
            {
                string[] parts = value.Split(',');
                for (int i = 0; i < parts.Length; i++)
                {
                    // int.Parse throws FormatException on a non-integer part, which stops the loop
                    // with the colors already loaded and only the earlier columns filled.
                    SetColumnBorder(i, int.Parse(parts[i]));
                }
            }
        }
        /// <summary>
        /// Returns null for a missing value, a color parsed after a one-character prefix, the
        /// transparent color for one exact marker value, and null for anything else.
        /// </summary>
        private SKColor? ReadColor(StyleSettings styling, string key)
        {
            string value = styling.GetValue(Decode("ÝÑÕÒ\u00A0", "Çì»¸\u00AD"), key);
            if (value == null)
            {
                return null;
            }
            if (value.StartsWith(Decode("Ä", "_ôÂÐÃ.èB"), StringComparison.OrdinalIgnoreCase))
            {
                SKColor color;
                // Substring(1) strips the prefix before parsing; a failed TryParse falls through
                // to the final return null.
                if (SKColor.TryParse(value.Substring(1), out color))
                {
                    return color;
                }
            }
            else if (value == Decode("²", "\u0095L©\\\u000C0\u0090v{8Î\u000C"))
            {
                // Transparent has alpha 0, which ApplyTableColorAttribute writes through its
                // separate fixed-value branch instead of as color text.
                return SKColors.Transparent;
            }
            return null;
        }
        /// <summary>
        /// Applies table color settings to the specified organizer
        /// </summary>
        /// <param name="organizer">Organizer receiving the table attributes</param>
        /// <param name="options">Parsing options containing style settings</param>
        /// <param name="row">Row of the table position</param>
        public void ApplyTo(IIxlerioOrganizer organizer, ParseOptions options, int row)
        {
            // Every attribute in this method uses the same cell as both start and end position, at
            // column 0 of the given row.
            CellPosition position = new CellPosition(row, 0);
            // Colors that are null are skipped inside ApplyTableColorAttribute, so only configured
            // fields reach the attribute store.
            ApplyTableColorAttribute(organizer.Attributes, options, position, BackgroundColor, Decode("", "\u0096^ÝQ"));
            ApplyTableColorAttribute(organizer.Attributes, options, position, BorderColor, Decode("\u0016\u001Aáâ÷åñÐÂ×\u0097¢§£¹¯", "0Ý9-\u001C\u0010{"));
            ApplyTableColorAttribute(organizer.Attributes, options, position, AlternateRowColor, Decode("", "Rñä;¼´]"));
            ApplyTableColorAttribute(organizer.Attributes, options, position, HeaderBackgroundColor, Decode("", "±o\u0095¹\u001E[T"));
            ApplyTableColorAttribute(organizer.Attributes, options, position, TextColor, Decode("áççï×\u0087Ã×Èë¯µ¸\u0089\u008E\u0082\u0098\u008Bhi9xME_E", "åc@ýÄ9Ó"));
            ApplyTableColorAttribute(organizer.Attributes, options, position, HeaderTextColor, Decode("xL^@Nl: !p\u0002\u0004\0\u001CçõáàòÇ\u0087Ò×Ó©¿", "È\u008Ebd\u007FµDvÎb"));
            ApplyTableColorAttribute(organizer.Attributes, options, position, LinkColor, Decode("ÔÐ²´ºø®\u008C\u009DÜ\u0094iik8\u007FLF^J", "\u00ADÛÕSB¬ÔÕ"));
            ApplyTableColorAttribute(organizer.Attributes, options, position, CellBorderColor, Decode("ÃÅÁÉµå¬¹±\u0091\u0086\u009CÔcil}zVDGW$j-:0\u000C\u0018", ""));
            ApplyTableColorAttribute(organizer.Attributes, options, position, GridLineColor, Decode("", "¢ò\u001D8lX\u009E"));
            ApplyTableColorAttribute(organizer.Attributes, options, position, ColumnBorderColor, Decode("", "\u009A\u000B±à°Î\u0003è7r=\u008A0"));
            if (columnBorders.Count > 0)
            {
                // Max is only reached when the map is non-empty, since Enumerable.Max throws on an
                // empty sequence.
                int maxColumn = System.Linq.Enumerable.Max(columnBorders.Keys);
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                // Produces one entry for every column from 0 up to the highest key, writing -1 for
                // gaps; borders {0:2, 3:1} yield the values 2, -1, -1, 1 joined by the separator.
                for (int column = 0; column <= maxColumn; column++)
                {
                    if (column > 0)
                    {
                        builder.Append(Decode("\u0001", "¼\u0095©1\u001DÈ÷\u007F¨ÛÃÐd]\u001B"));
                    }
                    int border = GetColumnBorder(column);
                    builder.Append(string.Format("{0}", border));
                }
                organizer.Attributes.SetAttribute(position, position, Decode("íÇÔÅî¹ÜÃÏË\u009E»¥\u0086\u0093«½¼\u0018ëéÍ»üå", "_`/\u0082\u000BT\u009C"), Decode("¢§££°\u008AÆ\u0085\u0090e|ge", "#IG\u000EBJøM1É"), builder.ToString(), options, false);
            }
            // Update runs on every call, including when no color or border was written.
            organizer.Update();
        }
        /// <summary>
        /// Applies the color settings to CSS Variables
        /// </summary>
        /// <param name="variables">CSS Variables</param>
        /// <param name="includeColumnBorders">Whether to write the column borders as well</param>
        public void WriteTo(StyleSettings variables, bool includeColumnBorders)
        {
            // Colors
            if (BackgroundColor.HasValue)
            {
                // Only set colors are written; unset ones leave any existing value in the
                // variables store untouched rather than clearing it.
                variables.SetValue(Decode("PJPU%", "\\q®§"), Decode("", "\u0099±¶ÄÔ\u0084q{"), BackgroundColor.ToString());
            }
            if (BorderColor.HasValue)
            {
                variables.SetValue(Decode("oCK\\R", "Èæ=.è\u0004ó]_\u0099"), Decode("", "üû\u009DÎ\u0099Û"), BorderColor.ToString());
            }
            if (AlternateRowColor.HasValue)
            {
                variables.SetValue(Decode("5)-:8", "ú\u001FÕQÞ²\u0003)Ä"), Decode("q{j\u0008NRY*/=9(\n\u000F_\u001Aïëáç", "8Ì½M\u0004â\u0011"), AlternateRowColor.ToString());
            }
            if (HeaderBackgroundColor.HasValue)
            {
                variables.SetValue(Decode("", ""), Decode("", "d1\u0085UÎ\u000C\u000F"), HeaderBackgroundColor.ToString());
            }
            if (HeaderTextColor.HasValue)
            {
                variables.SetValue(Decode("´", "ÖÓUÓ^\u0089:"), Decode("Y/?'/O\u001B\u001F\0SããáÿÆÚÀÃÓ\u00A0æ±¶\u008C\u0088\u009C", "^±½qú\u0016\u0013\u001BdP£§ö®,\u0013à"), HeaderTextColor.ToString());
            }
            if (TextColor.HasValue)
            {
                variables.SetValue(Decode("\u0008âèýý", "V¥$\\¬6k£`Z\u009F²}\u0006¯"), Decode("ga}ei\tY]Nm%/67\u0004\u0018\u001E\r\u0011â\u00A0÷ôÎÆÂ", "õÌ¯\u008E\u0095"), TextColor.ToString());
            }
            if (LinkColor.HasValue)
            {
                variables.SetValue(Decode("èÂÈÝÝ", "\u0018\u0086Z£À%Im,R["), Decode("³µ\u0091\u0099\u0085Õrhy8pJDT\u0015\\)!;)", "úïÀøÚf"), LinkColor.ToString());
            }
            if (GridLineColor.HasValue)
            {
                variables.SetValue(Decode("û", "¶f+¨ðÃKÆ\u0019Â"), Decode("H\\N0>|;0\n\u0018\u0019\u0015¯ïÿåûÂÞÜÏ¯¬âµ²\u0088\u0084\u0080", "%ª\u00A0½ý\u0095"), GridLineColor.ToString());
            }
            if (CellBorderColor.HasValue)
            {
                variables.SetValue(Decode("îÀÊÃÓ", "(5ðL²ôóN\u008Bî"), Decode("", "\u0092%6I©\r\u0097ÃÕ"), CellBorderColor.ToString());
            }
            if (ColumnBorderColor.HasValue)
            {
                variables.SetValue(Decode("ÝÑÕÒ\u00A0", "Ú±p¬a`µu\u009B"), Decode("ceaiU\u0005LYQ1&<t\u000C\u000E\0\u0010Qàåý÷í", "¢'\u0018#\u0092"), ColumnBorderColor.ToString());
            }
            // Column borders
            if (columnBorders.Count > 0 & includeColumnBorders)
            {
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                // The loop bound is recomputed from the keys on each iteration and covers every
                // column from 0 to the highest key.
                for (int column = 0; column <= System.Linq.Enumerable.Max(columnBorders.Keys); column++)
                {
                    // Columns below the first key the dictionary enumerates get a fixed
                    // placeholder string instead of a number.
                    if (System.Linq.Enumerable.ElementAt(columnBorders.Keys, 0) > column)
                    {
                        builder.Append(Decode("G@T", " \n¼\u0083ß0üc@¹"));
                    }
                    else
                    {
                        // TryGetValue leaves border at 0 for a missing column, and the next line
                        // turns 0 into -1, so a stored zero and a gap both come out as -1.
                        columnBorders.TryGetValue(column, out var border);
                        border = ((border == 0) ? (-1) : border);
                        // A separator follows every number except the one for the highest column;
                        // for {1:0, 2:3} with key 1 enumerated first, column 0 gets the
                        // placeholder, column 1 gives -1 plus separator, and column 2 gives "3".
                        if (column != System.Linq.Enumerable.Max(columnBorders.Keys))
                        {
                            builder.Append(border + Decode("\u008F", "Íz+0\rµg¬E\u0001a\u0094"));
                        }
                        else
                        {
                            builder.Append(string.Format("{0}", border));
                        }
                    }
                }
                string text = builder.ToString();
                // The finished border text is written only when includeColumnBorders is true and
                // at least one border exists.
                variables.SetValue(Decode("4&,99", "=A\u0086;eoéñ\u0011"), Decode("", ""), text);
            }
        }

        /// <summary>
        /// Apply a color attribute to the output
        /// </summary>
        /// <param name="attributes">Attribute store</param>
        /// <param name="options">Parameters</param>
        /// <param name="position">Key for the parameter</param>
        /// <param name="color">Color parameter</param>
        /// <param name="attributeName">Name of the Attribute</param>
        private void ApplyTableColorAttribute(AttributeStore attributes, ParseOptions options, CellPosition position, SKColor? color, string attributeName)
        {
            // A null color writes nothing; a color with alpha 0 is written under a different
            // section with a fixed value in place of its color text.
            if (color.HasValue)
            {
                if (color.Value.Alpha == 0)
                {
                    attributes.SetAttribute(position, position, Decode("\u0083\u009Fdaq", "ohi¶¿Z}\u008BÇú"), attributeName, Decode("", ""), options, false);
                }
                else
                {
                    // For a nullable with a value, ToString returns the SKColor's own text; the ??
                    // fallback only guards a null result.
                    attributes.SetAttribute(position, position, Decode("»·¿\u0088\u008E", "@8²¤\u0017Î"), attributeName, color.ToString() ?? "", options, false);
                }
            }
        }
        /// <summary>
        /// Decodes an encoded string with the given key.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // The seed is the sum of the key's first four characters, truncated to a 16-bit char,
            // so only those four characters affect the result.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7 × index) mod 255, so the output has the
                // same length as the input, and applying the same key twice restores the original
                // text.
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        // Dictionary for storing column border indices
        private Dictionary<int, int> columnBorders = new Dictionary<int, int>();
    }
}
