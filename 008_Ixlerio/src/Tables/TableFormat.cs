/*
 * Keeps up to ten optional table colours plus a sparse map from column index to non-negative
 * integer. Load fills both from a DataElement's attributes, and Save writes them back. ApplyTo
 * pushes them as edits onto the single cell at column 0 of a given row, then refreshes the
 * organizer. Attribute and option names are rebuilt at run time by Decrypt, so the text never
 * appears as a literal.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.Organizing;

namespace Ixlerio.Tables;

public class TableFormat
{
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
    /// Only non-negative values are stored; SetColumnValue deletes on a negative value, and
    /// GetColumnValue reports -1 for any absent column.
    /// </summary>
    private Dictionary<int, int> _columnValues = new();

    public int GetColumnValue(int column)
    {
        return _columnValues.GetValueOrDefault(column, -1);
    }

    /// <summary>
    /// True only when all ten colours are unset and no column value is stored.
    /// </summary>
    public bool IsEmpty => !Color1.HasValue && !Color2.HasValue && !Color3.HasValue && !Color4.HasValue && !Color5.HasValue && !Color6.HasValue && !Color7.HasValue && !Color8.HasValue && !Color9.HasValue && !Color10.HasValue && _columnValues.Count <= 0;

    /// <summary>
    /// A negative value works as a delete, so SetColumnValue(2, -1) followed by GetColumnValue(2)
    /// yields -1 whether or not column 2 held a value before.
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

    public void Load(DataElement element)
    {
        Color1 = ParseColor(element, Decrypt("n`dxCY]L.#c63\u000F\u0005\u0003", ""));
        Color2 = ParseColor(element, Decrypt("\u0014\u001CçàõëÏÒÀÑ\u0091\u00A0¥½·\u00AD", "Vï\u0097\u0098òÞ%Ø"));
        Color3 = ParseColor(element, Decrypt("", "o\u0018ÌLÞ\u009B´ÉT"));
        Color4 = ParseColor(element, Decrypt(":4\n\u000E_\u001Aïëáç", "G³\u001F<i"));
        Color5 = ParseColor(element, Decrypt("", "w2\u008D;"));
        Color6 = ParseColor(element, Decrypt("", "&Þ\u008DV~nì\nÈGk"));
        Color7 = ParseColor(element, "");
        Color8 = ParseColor(element, Decrypt("\u0097\u0091rtz8\u007FLFDUQk/58\t\u000E\u0002\u0018\u000Bëè¾ùÎÄÀÄ", "BnSíùÌ"));
        Color9 = ParseColor(element, Decrypt("\t\u001F\u000F÷ÿ¿úÏËÛØÒî¬¾ªº\u0081\u009F\u009B\u008Emn<{pJBF", "/Î°À\"b?µ"));
        Color10 = ParseColor(element, Decrypt("Úª¸¢¬ò\u0085\u0082\u0098\u008End<tvHH\u0019X-%?%", ""));
        // The attribute is a comma-separated list whose position gives the column index.
        string values = element.GetAttribute(Decrypt("ey}JH", ""), Decrypt("ebxnOG\u001D@W!8;)", "$Nå\u00ADv\u009Bð\u000EJ"));
        // Clearing first means entries from an earlier Load or SetColumnValue call do not survive
        // into the new state.
        _columnValues.Clear();
        if (values != null)
        {
            // For example "3,-1,5" stores {0:3, 2:5}, because the -1 at index 1 is dropped by
            // SetColumnValue; a non-numeric or empty piece makes int.Parse throw FormatException
            // partway through.
            string[] parts = values.Split(',');
            int index = 0;
            while (index < parts.Length)
            {
                SetColumnValue(index, int.Parse(parts[index]));
                int next = index + 1;
                index = next;
            }
        }
    }

    /// <summary>
    /// Text starting with the decrypted prefix character (case-insensitive) has that character
    /// stripped and the rest passed to SKColor.TryParse. The exact, case-sensitive word
    /// "transparent" maps to a zero-alpha colour. A missing attribute, any other text or a failed
    /// parse all yield null, which leaves the colour unset.
    /// </summary>
    private SKColor? ParseColor(DataElement element, string name)
    {
        string text = element.GetAttribute(Decrypt("wkstz", ""), name);
        if (text != null)
        {
            if (text.StartsWith(Decrypt("Þ", ""), StringComparison.OrdinalIgnoreCase))
            {
                if (SKColor.TryParse(text.Substring(1), out var parsed))
                {
                    return parsed;
                }
            }
            else if (text == "transparent")
            {
                return SKColors.Transparent;
            }
        }
        return default(SKColor?);
    }

    /// <summary>
    /// Every edit targets the same cell, (row, 0), as both start and end of the range. Unset
    /// colours produce no edit. Refresh runs even when nothing was applied.
    /// </summary>
    public void ApplyTo(IIxlerioOrganizer organizer, EditContext context, int row)
    {
        var cell = new CellAddress(row, 0);
        ApplyTableColorAttribute(organizer.TableEditor, context, cell, Color1, "");
        ApplyTableColorAttribute(organizer.TableEditor, context, cell, Color2, Decrypt("", "À|ËÂ\u0084SG\u009D"));
        ApplyTableColorAttribute(organizer.TableEditor, context, cell, Color3, Decrypt("", "ÏË?Ä+^jÈÔ\u008E«´¶"));
        ApplyTableColorAttribute(organizer.TableEditor, context, cell, Color4, Decrypt(":4\n\u000E_\u001Aïëáç", "Ã8\u0084Õ÷óî\u0018²\\\u000C4£Üi\u0010Ã"));
        ApplyTableColorAttribute(organizer.TableEditor, context, cell, Color5, Decrypt("ÓÕ±¹¥õ\u00AD\u0089\u009AÙ\u0099biz\u007FmIXZ_o*?;1\u0017", "ú\u0019ÚÆ\u000B"));
        ApplyTableColorAttribute(organizer.TableEditor, context, cell, Color6, Decrypt("\u009Djxbl2TBC\u0016$&\"29\u0017\u0003\u0006\u0014å¥ìùñËÙ", ""));
        ApplyTableColorAttribute(organizer.TableEditor, context, cell, Color7, Decrypt("", "Ê,1§í?º*æ"));
        ApplyTableColorAttribute(organizer.TableEditor, context, cell, Color8, Decrypt("", "\u001DyPóÑ¬j)\u000FÎj$<"));
        ApplyTableColorAttribute(organizer.TableEditor, context, cell, Color9, Decrypt("zJXBL\u0012%\"8.\u000F\u0007]\u0011\u0011÷éôèÎÝÁÒ\u0090§¤¾¶\u0092", ""));
        ApplyTableColorAttribute(organizer.TableEditor, context, cell, Color10, Decrypt("RR0:$z=\n\0\u0006\u0017ï¥ãÿóÁ\u0086ÑÖ¬¨¼", ""));
        // The guard is needed because Max throws InvalidOperationException on an empty key set.
        if (_columnValues.Count > 0)
        {
            int maxColumn = _columnValues.Keys.Max();
            var stringBuilder = new System.Text.StringBuilder();
            int i = 0;
            // Every column from 0 to the highest key is written, with gaps filled by -1 from
            // GetColumnValue; {0:3, 2:5} gives 3, -1, 5, joined by the decrypted separator.
            while (i <= maxColumn)
            {
                if (i > 0)
                {
                    stringBuilder.Append(Decrypt("»", "þ\u007Fõ#²Ø"));
                }
                int columnValue = GetColumnValue(i);
                stringBuilder.Append($"{columnValue}");
                int next = i + 1;
                i = next;
            }
            organizer.TableEditor.ApplyChange(cell, cell, Decrypt("sowpF", ""), Decrypt("\u0010\u0015íýâø°ÓÂÖÍ¨´", "èa³uå<"), stringBuilder.ToString(), context, false);
        }
        organizer.Refresh();
    }

    /// <summary>
    /// Only colours that are set get an attribute. Each is written as the colour's own ToString
    /// text.
    /// </summary>
    public void Save(DataElement element, bool includeColumnValues)
    {
        if (Color1.HasValue)
        {
            element.SetAttribute(Decrypt("kGOX^", ""), Decrypt("", "ê-Ô®Ù\u001F¸0"), Color1.ToString());
        }
        if (Color2.HasValue)
        {
            element.SetAttribute(Decrypt("ÇÛ£¤ª", "N¸ÍÞdR"), Decrypt("\u0011\u001BâãèäòÑÅÖ\u0094£¨¢º®", "»\tUYËU"), Color2.ToString());
        }
        if (Color3.HasValue)
        {
            element.SetAttribute(Decrypt("QMQV$", ",qÁÅíSÍ"), Decrypt("\u0001\u000B\u001AX\u001EâéúÿíÉØÚßïª¿»±\u0097", "\u0017ïÑ\u0087S¤pê¬è-¶ÝÖ0"), Color3.ToString());
        }
        if (Color4.HasValue)
        {
            element.SetAttribute(Decrypt("ÖÈÒÛÛ", ""), Decrypt("pJDT\u0015\\)!;)", "½¡\u0099#µEf\u0007"), Color4.ToString());
        }
        if (Color6.HasValue)
        {
            element.SetAttribute(Decrypt("ÔÆÌÙÙ", ""), "*'LDE", Color6.ToString());
        }
        if (Color5.HasValue)
        {
            element.SetAttribute(Decrypt("4&,99", "\u00A0ù´ð¸\u00051ð¤Àº%Ï"), Decrypt("I_O7?\u007F+\u000F\u0010C\u0017\u001DàáöêðÓÃÐ\u0096¡¦¼¸¬", "\u009A2\nXÈn08\u0010"), Color5.ToString());
        }
        if (Color7.HasValue)
        {
            element.SetAttribute("no_access_color", Decrypt("", "¿YH\u0097þ©T®d"), Color7.ToString());
        }
        if (Color9.HasValue)
        {
            element.SetAttribute(Decrypt("2,67\u0007", "rÑ\u009Ec\u0092¨¼©®Û"), Decrypt("ÒÒ°º¤ú½\u008A\u0080\u0086\u0097l$vxl@KAU4&+{>\u000B\u0007\u001D\u000B", ""), Color9.ToString());
        }
        if (Color8.HasValue)
        {
            element.SetAttribute(Decrypt("dv|II", "Ql¡°W"), Decrypt("\u007FIU]A\u0011 %=-2\u0008@\u0016\u001Aáâ÷åñÐÂ×\u0097¢§£¹¯", ""), Color8.ToString());
        }
        if (Color10.HasValue)
        {
            element.SetAttribute(Decrypt("\0\u001Aàåõ", "ù\u009DS\u0089|"), Decrypt("D@BDJh/<6\u0014\u0005\u0001[\u0011íå÷´ÃÈÂÚÎ", "7â çwz\u0090"), Color10.ToString());
        }
        // Column values are written only when the caller asks for them and at least one is stored.
        if (_columnValues.Count > 0 && includeColumnValues)
        {
            var stringBuilder = new System.Text.StringBuilder();
            int column = 0;
            // Max is recomputed on every pass, so the loop walks columns 0 through the largest
            // key.
            while (column <= _columnValues.Keys.Max())
            {
                // ElementAt(0) is the first key in the dictionary's enumeration order. While the
                // column is below that key, a fixed decrypted piece is appended instead of a
                // number.
                if (_columnValues.Keys.ElementAt(0) > column)
                {
                    stringBuilder.Append(Decrypt("ZO©", "\u0095çÍ,\u0014×R"));
                }
                else
                {
                    // TryGetValue leaves value at 0 for an absent column, and the next line turns
                    // that 0 into -1, in line with GetColumnValue's default.
                    _columnValues.TryGetValue(column, out var value);
                    value = ((value != 0) ? value : (-1));
                    // The separator follows every value except the one at the highest key, so the
                    // text has no trailing separator.
                    if (column != _columnValues.Keys.Max())
                    {
                        stringBuilder.Append($"{value}" + Decrypt("\u000F", ""));
                    }
                    else
                    {
                        stringBuilder.Append($"{value}");
                    }
                }
                int next = column + 1;
                column = next;
            }
            var values = stringBuilder.ToString();
            element.SetAttribute(Decrypt("\u0082\u009Cg`v", "3RC.\u001AÀ¦\u0006ú"), "Üëú¹Ì²·¾", values);
        }
    }

    /// <summary>
    /// A null colour sends no edit. A zero-alpha colour, such as the one ParseColor returns for
    /// "transparent", sends a fixed decrypted value rather than colour text. Any other colour sends
    /// its ToString text under the given option name.
    /// </summary>
    private void ApplyTableColorAttribute(TableEditor editor, EditContext context, CellAddress cell, SKColor? color, string name)
    {
        SKColor? current = color;
        if (current.HasValue)
        {
            if (current.Value.Alpha == 0)
            {
                editor.ApplyChange(cell, cell, Decrypt("fxBKK", "~¢×\u0019"), name, Decrypt("", " Ï\u0093\u00AD¥÷x\u0083"), context, false);
                return;
            }
            editor.ApplyChange(cell, cell, Decrypt("YUY.,", ""), name, color?.ToString() ?? "", context, false);
        }
    }

    /// <summary>
    /// Same routine as in GridPosition. The key must have at least four characters or indexing
    /// throws IndexOutOfRangeException. Each mask lies in 0–254; with a seed of 1000, position 3
    /// uses (1000 + 21) mod 255 = 1.
    /// </summary>
    private static string Decrypt(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
        }
        return new string(chars);
    }
}
