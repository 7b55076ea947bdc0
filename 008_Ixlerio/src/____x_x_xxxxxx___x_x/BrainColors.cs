/*
 * Holds optional colors for nodes, notes, borders, links and highlights, plus per-column widths,
 * and moves them between a parameter object and a table. LoadFromParameters fills the ten nullable
 * color fields through ParseColor and rebuilds the width map from a comma list. ApplyToTable
 * writes the values as attributes on the first cell of a table row, and ApplyToNote writes them
 * back into a parameter object; both emit only the values that are set. Unset colors stay null,
 * unset widths read as -1, and IsEmpty reports when nothing is set. Every key, section name and
 * fixed value is produced at run time by DecodeString.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    /// <summary>
    /// March 31, 2025 | Handles brain colors for nodes and notes with support for transparent background
    /// </summary>
    public class BrainColors
    {
        // Colors for nodes
        public SKColor? NodeTextColor; // Text color
        public SKColor? NodeIconColor; // Icon color
        public SKColor? NodeBackgroundColor; // Background color
        public SKColor? NodeNoteColor; // Note color

        // Colors for notes
        public SKColor? NoteTextColor; // Text color
        public SKColor? NoteBackgroundColor; // Background color
        public SKColor? NoteTitleColor; // Title color

        // Colors for both
        public SKColor? BorderColor; // Border color
        public SKColor? LinkColor; // Link color
        public SKColor? HighlightColor; // Highlight color

        /// <summary>
        /// Maps a column index to its width and holds only non-negative widths, because
        /// SetColumnWidth drops an entry instead of storing a negative one and Clear is the only
        /// other write.
        /// </summary>
        private Dictionary<int, int> _columnWidths = new Dictionary<int, int>();

        /// <summary>
        /// Gets the width for a column
        /// </summary>
        public int GetColumnWidth(int column)
        {
            // A column with no entry yields -1, the same value ApplyToTable writes for gaps
            // between set columns.
            if (_columnWidths.ContainsKey(column))
            {
                return _columnWidths[column];
            }
            return -1; // Default (auto-calculate)
        }

        /// <summary>
        /// Checks that no custom colors or column widths are defined
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // All ten color fields must be null and the width map empty; a single zero width
                // or a transparent color makes this false.
                return NodeTextColor == null &&
                       NodeIconColor == null &&
                       NodeBackgroundColor == null &&
                       NodeNoteColor == null &&
                       NoteTextColor == null &&
                       NoteBackgroundColor == null &&
                       NoteTitleColor == null &&
                       BorderColor == null &&
                       LinkColor == null &&
                       HighlightColor == null &&
                       (_columnWidths.Count == 0);
            }
        }

        /// <summary>
        /// Sets the width for a column
        /// </summary>
        public void SetColumnWidth(int column, int width)
        {
            // Any negative width means unset, so the entry is dropped and GetColumnWidth returns
            // -1 for it again; zero is stored as a real width.
            if (width < 0)
            {
                // Remove column width if it exists
                if (_columnWidths.ContainsKey(column))
                {
                    _columnWidths.Remove(column);
                }
                return;
            }
            // Overwrites any width already stored for the column.
            _columnWidths[column] = width;
        }

        /// <summary>
        /// March 31, 2025 | Initializes colors from a dictionary of parameters
        /// </summary>
        public void LoadFromParameters(__xxxx_x_xxxx_x__xx_xx__ parameters)
        {
            // Every color is read again, so a key missing from parameters resets its field to null
            // instead of keeping an earlier value.
            NodeTextColor = ParseColor(parameters, DecodeString("ênfoHQXF)&$xAP", "à1F\u008DÀÀ\nf0BÏä\u0017"));
            NodeIconColor = ParseColor(parameters, DecodeString("½¿\u009E¤\u0095\u0081ù", "Õ«¼ñ\u0081ô"));
            NodeBackgroundColor = ParseColor(parameters, DecodeString("M%¡ÊÕÈ", "¤\u0082¼Ëàþ\u0088TãkÆ"));
            NodeNoteColor = ParseColor(parameters, DecodeString("Q/*k`ïo»6È", "\"UkÝÖ\u0002³^\u0004ä¸ý\u000EÁ"));
            NoteTextColor = ParseColor(parameters, DecodeString("²²\u0090\u009A\u0084Ú\u008Ciz9yCJ[PL*9=>L\u000B\0\u001A\u0012ö", "ÚâÖ@ú©"));
            NoteBackgroundColor = ParseColor(parameters, DecodeString("ptVXF\u00142(9x:\u000C\u0018\u0014\u001F\réøúÿ\u008FÊßÛÑ·", "|MRÄMÐ¿"));
            NoteTitleColor = ParseColor(parameters, DecodeString("MC\u008FÉÏú", "{-à°¶î"));
            BorderColor = ParseColor(parameters, DecodeString("\u0096\u009E\u008Cuy9xMEEZPh.29\n\u000F\u001D\u0019\u0008êï¿úÏËÁÇ", "|m>Èý\u00983Ù~.-Ý"));
            LinkColor = ParseColor(parameters, DecodeString("ôÂ\u009BÙÞÀ", "ß\u0090¡Ä÷\u0002[Ê"));
            HighlightColor = ParseColor(parameters, DecodeString("WQM59y8\r\u0005\u0005\u001A\u0010¨àúôÄ\u0085ÌÙÑ«¹", "¢OÃ{Iï"));

            // Handle column widths
            string? columnWidths = parameters.___x__xxxx_xxx_xxx____x(DecodeString("5)-:8", "½4ÔziYÒï#"), DecodeString("ÿÌÆÄÕÑëº½¿\u0096\u0081\u0083", "\u0090d\u007F("));
            // Cleared before parsing so widths from an earlier load do not survive; when no width
            // string exists, the map stays empty.
            _columnWidths.Clear();
            if (columnWidths != null)
            {
                string[] parts = columnWidths.Split(',');
                for (int i = 0; i < parts.Length; i++)
                {
                    // The position in the comma list becomes the column index, and negative
                    // entries are skipped by SetColumnWidth, e.g. "120,-1,80" stores 0→120 and
                    // 2→80. int.Parse throws FormatException on a non-numeric part, leaving the
                    // widths parsed before it in place.
                    SetColumnWidth(i, int.Parse(parts[i]));
                }
            }
        }

        /// <summary>
        /// March 31, 2025 | Helper to convert a hex color string to SKColor
        /// </summary>
        private SKColor? ParseColor(__xxxx_x_xxxx_x__xx_xx__ parameters, string key)
        {
            // Looks up the key under one fixed section name; a missing value returns null.
            string? value = parameters.___x__xxxx_xxx_xxx____x(DecodeString("Ï£«¼²", "RÂ8n9!\u0011°HD¨Ð\u0010"), key);
            if (value != null)
            {
                // The prefix check ignores case, and the first character is dropped before
                // SKColor.TryParse; text it cannot parse falls through to null.
                if (value.StartsWith(DecodeString("r", "ãwØ\u001DP\töÎ\u009B¨"), StringComparison.OrdinalIgnoreCase))
                {
                    // Hexadecimal color like #FF0000 or #FF0000FF (with alpha)
                    if (SKColor.TryParse(value.Substring(1), out SKColor color))
                    {
                        return color;
                    }
                }
                else if (value == DecodeString("\n÷íýéÑÉÝÓÓ°", "ÙéðÕÉ­"))
                {
                    // An exact match on this fixed keyword gives fully transparent instead of a
                    // parsed hex value.
                    return SKColors.Transparent;
                }
            }
            return null;
        }

        /// <summary>
        /// March 31, 2025 | Apply colors from parameters to nodes
        /// </summary>
        public void ApplyToTable(Ixlerio.IIxlerioOrganizer organizer, ContainerBox context, int row)
        {
            // Every attribute in this method targets column 0 of the given row.
            ___xx_____xxx___xxx cell = new ___xx_____xxx___xxx(row, 0);

            // Helper function to apply color attributes to tables
            ApplyTableColorAttribute(organizer.____x_xx___x____xxx_x_xx, context, cell, NodeTextColor,
                DecodeString("k{iGNBXK+(~9\u000E\u0004\0\u0004", "úá\u0005+\u0019"));

            // A null color makes no call inside ApplyTableColorAttribute, so only set fields
            // become attributes.
            ApplyTableColorAttribute(organizer.____x_xx___x____xxx_x_xx, context, cell, NodeIconColor,
            DecodeString("³\nøÈ÷", "£bx½"));

            ApplyTableColorAttribute(organizer.____x_xx___x____xxx_x_xx, context, cell, NodeBackgroundColor,
            DecodeString("·±\u0090Æ\u0090\u0098bchdrQEV\u0014#(\":.", "Ê\n\u0006û!¶Õs\u009B"));

            ApplyTableColorAttribute(organizer.____x_xx___x____xxx_x_xx, context, cell, NodeNoteColor,
            DecodeString("ØAÀÙÝÍ", "¬ám¦\u008A®¼"));

            ApplyTableColorAttribute(organizer.____x_xx___x____xxx_x_xx, context, cell, NoteTextColor,
            DecodeString("GA]EIi9=.M\u0005\u000F\u0016\u0017äøþíñÂ\u0080×Ô®¦¢", "\u00ADÏIZBÛí¥"));

            ApplyTableColorAttribute(organizer.____x_xx___x____xxx_x_xx, context, cell, NoteBackgroundColor,
            DecodeString("'!=%)I\u0019\u001D\u000E\u00ADááçùÄØÞÍÑ¢à·´\u008E\u0086\u0082", "?²ª¤º\u001DÉÄ\u009F"));

            ApplyTableColorAttribute(organizer.____x_xx___x____xxx_x_xx, context, cell, NoteTitleColor,
            DecodeString("Ó\u009Aü\b\u0087\"", "v\u001cRú"));

            ApplyTableColorAttribute(organizer.____x_xx___x____xxx_x_xx, context, cell, BorderColor,
            DecodeString("ÕÓ³»»û¾\u008B\u0087\u0087\u0094o%mw~OL@V5)*x?\u000C\u0006\u001E\n", "\u008B9¯?*ëÖ|Òû³"));

            ApplyTableColorAttribute(organizer.____x_xx___x____xxx_x_xx, context, cell, LinkColor,
            DecodeString("øÌÞÀÎì«\u00A0º¨\u0089\u0085ß\u009FnzjqoK^\\]m$!93\u0011", "\u0014)oñfàÇÙ\u0090¸/x="));

            ApplyTableColorAttribute(organizer.____x_xx___x____xxx_x_xx, context, cell, HighlightColor,
            DecodeString("?Úú{¹«\u0003âªê", "¯_Xþ\u0097¤-ÓþØ^\u0017"));

            // Handle column widths if any are specified
            if (_columnWidths.Count > 0)
            {
                // Build the column width list
                int highestCol = _columnWidths.Keys.Max();

                StringBuilder dcolsBuilder = new StringBuilder();
                // Writes one entry for each index from 0 to the highest set column, with a
                // separator between entries and -1 for gaps, e.g. widths {0:120, 2:80} give 120,
                // -1, 80.
                for (int i = 0; i <= highestCol; i++)
                {
                    if (i > 0) dcolsBuilder.Append(DecodeString(";", "õ"));

                    int value = GetColumnWidth(i);
                    dcolsBuilder.Append($"{value}");
                }

                string dcols = dcolsBuilder.ToString();

                // The whole width list goes on the same single cell as one attribute, using the
                // same call form as the colors.
                organizer.____x_xx___x____xxx_x_xx.__x_x__xx_xxx_xx___xx__(
                    cell,
                    cell,
                    DecodeString("ÑÍÑÖ¤", "2¤\u0006ÈN"),
                    DecodeString("|IAAV,d'>:\u0011\u0004\0", "$Â\u008DªY5·°"),
                    dcols,
                    context,
                    false);
            }

            // Runs once after all attributes, whether or not any were written.
            organizer._x_xxxxxx______x___x_xxx();
        }

        /// <summary>
        /// March 31, 2025 | Apply colors to notes with background color support
        /// </summary>
        public void ApplyToNote(__xxxx_x_xxxx_x__xx_xx__ parameters, bool includeColumnWidths)
        {
            // Add individual color properties if defined
            if (NodeTextColor != null)
            {
                // Each set color is written in SKColor's string form; a null field makes no call.
                parameters._x_x__x__x___xxxx_x__xx(DecodeString("", ""),
                    DecodeString("=\r\u001B\u0015\u0010\u000Cêùýþ\u008CËÀÚÒ¶", "H¹H\u0011"),
                    $"{NodeTextColor}");
            }

            if (NodeIconColor != null)
            {
                parameters._x_x__x__x___xxxx_x__xx(DecodeString("ôæìùù", ""),
                    DecodeString("ØãÜãÝ", "äyw\u0093¥@\tÂ"),
                    $"{NodeIconColor}");
            }

            if (NodeBackgroundColor != null)
            {
                parameters._x_x__x__x___xxxx_x__xx(DecodeString("XRX--", "ÃûýåÄ®\u0088"),
                    DecodeString("oyh\u000EHP[T!?;.\u000C\r]\u0014\u0011éãá", "¸\u0019÷D&\u00822ã"),
                    $"{NodeBackgroundColor}");
            }

            if (NodeNoteColor != null)
            {
                parameters._x_x__x__x___xxxx_x__xx(DecodeString("mAEBP", "\u0098Í\u0086,ÓfúR=î"), DecodeString("yÔÅîîú¥", "&Ò©¹\u001CnW|Þñ"), $"{NodeNoteColor}");
            }

            if (NoteBackgroundColor != null)
            {
                parameters._x_x__x__x___xxxx_x__xx(DecodeString("';\u0003\u0004\n", "\u0004ß96\u0089À"),
                    DecodeString("Ý«»££ó\u0097\u0083\u0084×dfbryWCFT%e,91\u000B\u0019", "\u0094ú \u000CBlzdH"),
                    $"{NoteBackgroundColor}");
            }

            if (NoteTextColor != null)
            {
                parameters._x_x__x__x___xxxx_x__xx(DecodeString("\tåéþü", "/e\u001EÊSë\u00ADE±m"),
                    DecodeString("ÐÚÂÝÅá\u009Dêöäñèð\u0095çåëÒÆ¹Þ¿¸éº°á", "ÖòúÕ«¿ÏÎýüòêÓ§ÎØþí"),
                    $"{NoteTextColor}");
            }

            if (NoteTitleColor != null)
            {
                parameters._x_x__x__x___xxxx_x__xx(DecodeString("¬\u0092ñ²½¿!,&", "LAD"),
                    DecodeString("X,> .L\u001A\0\u0001Pèâüü\u008DÄÁÙÓ±", "äèê¤ªØõñà°ØèàÑ³"),
                    $"{NoteTitleColor}");
            }

            if (LinkColor != null)
            {
                parameters._x_x__x__x___xxxx_x__xx(DecodeString("=152\0", "kvñuØ\u000F°"),
                    DecodeString("8\u000C\u001E\0\u000E¬ëàúèÉÅ\u009Fß¯µ«²®\u008C\u009F\u009F\u009C-daysQ", "ºâ±û¯ÔÜÉ²À"),
                    $"{LinkColor}");
            }

            if (BorderColor != null)
            {
                parameters._x_x__x__x___xxxx_x__xx(DecodeString("MIMDMF", "¤²¢¥®ç"),
                    DecodeString("ÏÙÅÍ±á°µ\u008D\u009D\u0082\u0098ÐgmpqFZ@CS f16\u000C\u0008\u001C", "ÀèüÎÍÜö®\u00ad\u009E¿¯¿¢§¤"),
                    $"{BorderColor}");
            }

            if (HighlightColor != null)
            {
                parameters._x_x__x__x___xxxx_x__xx(DecodeString("èü", "rÌ\"\u007F¹ôsá»íÎ"),
                    DecodeString("ñ÷×ßÇ\u0097¢§££°\u008AÆ\u009E\u0090om\"urHD@", "3g\u008Bq=»´"), $"{HighlightColor}");
            }

            // Add column widths if defined
            if (_columnWidths.Count > 0 && includeColumnWidths)
            {
                // Create column width string for dcols parameter
                StringBuilder dcolsBuilder = new StringBuilder();

                // Determine the highest column index
                var highestCol = _columnWidths.Keys.Max();
                // Walks every index up to the highest key, so gaps between set columns still get
                // an entry.
                for (int i = 0; i <= highestCol; i++)
                {
                    var firstkey = _columnWidths.Keys.ElementAt(0);
                    // Indices below the first key in the dictionary's enumeration order get a
                    // fixed placeholder instead of a number, with no separator appended.
                    if (firstkey > i) { dcolsBuilder.Append(DecodeString("\u00AD¶¢", "¸")); continue; }
                    _columnWidths.TryGetValue(i, out var width);
                    // A missing index leaves width at 0, which then becomes -1; a stored width of
                    // 0 is also written as -1.
                    width = width == 0 ? -1 : width;
                    // A separator follows every entry except the one at the highest index. With
                    // 2→80 and 4→50 inserted in that order, the output is placeholder,
                    // placeholder, 80, -1, 50.
                    if (i != _columnWidths.Keys.Max())
                        dcolsBuilder.Append($"{width}" + DecodeString("\r", "\u00170sfÅ"));
                    else
                        dcolsBuilder.Append($"{width}");
                }

                string dcols = dcolsBuilder.ToString();
                // Reached only when includeColumnWidths is true and at least one width is stored.
                parameters._x_x__x__x___xxxx_x__xx(DecodeString("n@JCS", "\u0010r$s¥çB\u009F~["),
                    DecodeString("+ :(\t\u0005_\u000Eéãúýï", "¸\u00904ÖÒÂÞ"), dcols);
            }
        }

        /// <summary>
        /// March 31, 2025 | Helper to apply table color attributes
        /// </summary>
        private void ApplyTableColorAttribute(_xxxxxxx_______x_xx_ table, ContainerBox context, ___xx_____xxx___xxx cell,
            System.Nullable<SKColor> color, string attributeName)
        {
            // Apply the color using special handling for transparent
            if (color != null)
            {
                // Any color with zero alpha, not only SKColors.Transparent, is written as one
                // fixed value instead of its string form.
                if (color.Value.Alpha == 0)
                {
                    // For transparent, use a specific value
                    table.__x_x__xx_xxx_xx___xx__(
                        cell,
                        cell,
                        DecodeString("a}AFT", "ï¥ÁÈóÑ"),
                        attributeName,
                        DecodeString("q", "KY-\u0088sÇhºÔ"),
                        context,
                        false);
                }
                else
                {
                    // For other colors, use the color's string form
                    table.__x_x__xx_xxx_xx___xx__(
                        cell,
                        cell,
                        DecodeString("6(2;;", "\u0019'C¾<te.Å½{\u009Dýb"),
                        attributeName,
                        color.ToString() ?? "",
                        context,
                        false);
                }
            }
        }

        /// <summary>
        /// The seed is the sum of the first four key characters, wrapped to 16 bits by the char
        /// cast, so key must have at least four characters. Because % binds tighter than ^,
        /// character i is XORed with (seed + 7·i) mod 255. The result has the same length as data.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
