/*
 * Wraps a text value made of a leading part, optionally followed by a list of key=value entries,
 * and exposes typed views of a few entries. The constructor stores the text and parses the entries
 * once. After that, Entries is the only source the getters read. Each setter edits Entries and
 * then calls RebuildText, which regenerates __xx___x___xx_xxx__x_x from the leading part and the
 * entries.
 */
namespace Ixlerio._xx_xxxxxxxx__xxxx___xx;

public class ____xx____xxx__xx__x_x__
{
    /// <summary>
    /// Returns the text before the first occurrence of a separator, or the whole text when the
    /// separator is absent.
    /// </summary>
    public string _xx_xx_____x___xx___x_
    {
        get
        {
            int separatorIndex = __xx___x___xx_xxx__x_x
                .IndexOf(Unscramble("'/", "þ^K[0"));

            if (separatorIndex == -1)
            {
                return __xx___x___xx_xxx__x_x;
            }

            return __xx___x___xx_xxx__x_x.Remove(separatorIndex);
        }
    }

    private System.Collections.Generic.Dictionary<string, string> Entries { get; set; }

    /// <summary>
    /// Finds the entry separator and splits the rest of the text into pairs. A text without the
    /// separator yields an empty dictionary.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, string> ParseEntries()
    {
        var returnvalue = new System.Collections.Generic.Dictionary<string, string>();
        int separatorIndex =
            __xx___x___xx_xxx__x_x.IndexOf(Unscramble("ËË", ""));

        if (separatorIndex == -1)
        {
            return returnvalue;
        }

        // Adding 2 skips the separator itself, which is two characters long because Unscramble
        // keeps the input length.
        var entriesText = __xx___x___xx_xxx__x_x
            .Substring(separatorIndex + 2);

        // At most one trailing character is removed before splitting.
        if (entriesText
            .EndsWith(Unscramble("\u0001", "@fé\u00940ò{½ÜO½å\u0004")))
        {
            entriesText = entriesText.Remove(entriesText.Length - 1);
        }

        foreach (string pair in entriesText
            .Split(new char[] { ';' }))
        {
            string[] parts =
                pair.Split(new char[] { '=' });
            // Only segments with exactly one '=' are kept. Empty segments, segments without '='
            // and values that contain '=' are dropped.
            if (parts.Length == 2)
            {
                // Add throws if the same key appears twice in the text.
                returnvalue.Add(parts[0], parts[1]);
            }
        }

        return returnvalue;
    }

    /// <summary>
    /// Getter returns the stored entry or null. A null value removes the entry; any other value
    /// adds it or overwrites it.
    /// </summary>
    public string _xx___xx_____x_xxx___xxx
    {
        get
        {
            if (Entries.ContainsKey(Unscramble("", "")))
            {
                return Entries[Unscramble("", "%4Î»»\u001D")];
            }

            return null;
        }

        set
        {
            if (value == null)
            {
                if (Entries.ContainsKey(Unscramble("ÉÛÑÉ®¨©", "\u0091¸_üfÓ\u000B")))
                {
                    Entries.Remove(Unscramble("", "\u0085ôqïôPB}¦5"));
                }
            }
            else if (!Entries.ContainsKey(Unscramble("ààøÖÇÓÀ", "ºs!@_LH¦jÀ#\u00A0\u0096")))
            {
                Entries.Add(Unscramble("n~jdqER", "sB +ÚJ"),
                    value ?? "");
            }
            else
            {
                Entries[Unscramble("", "<ßàäY×|ñÂ$]¹x")] =
                    value ?? "";
            }

            // The text is regenerated after every set, including a removal.
            RebuildText();
        }
    }

    /// <summary>
    /// Getter strips one suffix character if present and parses the rest, returning null when the
    /// entry is missing or not an integer. For example, setting 12 stores "12" followed by the
    /// suffix, and the getter gives 12 back.
    /// </summary>
    public int? _______xx_x__x__xx_x__xx
    {
        get
        {
            if (Entries.ContainsKey(Unscramble("", "3\u0006o½R_¥`'m")))
            {
                string entryValue = Entries[Unscramble(
                    "ÚÝß¶¡",
                    "S\u0099fZ¯\u0007{\u0018Wx8´!{rGI")];
                if (entryValue.EndsWith(Unscramble("\u0081", "¯/\u000C\u0007·h\n¢ø\u0012¦")))
                {
                    entryValue =
                        entryValue.Remove(entryValue.Length - 1);
                }

                if (int.TryParse(entryValue, out int number))
                {
                    return number;
                }
            }

            return null;
        }

        set
        {
            if (value == null)
            {
                if (Entries.ContainsKey(Unscramble("ôãõì÷", "")))
                {
                    Entries.Remove(
                        Unscramble(
                            "\u0081\u0094ax{",
                            "ãøÔEX\u00ADBøúD"));
                }
            }
            else if (!Entries.ContainsKey(Unscramble("buG^Y", "")))
            {
                Entries.Add(Unscramble("=8<+\u000E", ""),
                    $"{value}" + Unscramble("Ò", ""));
            }
            else
            {
                Entries[Unscramble("\u0002\u0015çþù", "\\\u00A0.J")] =
                    $"{value}"
                    + Unscramble("\u000F", "K\u00AD\u001Bkç");
            }

            // The text is rebuilt so it always matches Entries.
            RebuildText();
        }
    }

    /// <summary>
    /// This has the same storage and parsing rules as the previous integer property, under a
    /// different key and suffix.
    /// </summary>
    public int? __xx__x___xxx_x_x___x__
    {
        get
        {
            if (Entries.ContainsKey(Unscramble("\u008Ffre5wCDSS6", "")))
            {
                string entryValue = Entries[Unscramble(
                    "",
                    "0I\u0092½M2¡Ø")];
                if (entryValue.EndsWith(Unscramble("ì", "#×A`CGfFu¡ñ")))
                {
                    entryValue =
                        entryValue.Remove(entryValue.Length - 1);
                }

                if (int.TryParse(entryValue, out int number))
                {
                    return number;
                }
            }

            return null;
        }

        set
        {
            if (value == null)
            {
                if (Entries.ContainsKey(Unscramble("æüØÓ\u0083ÝÙª\u00AD¹¬", "û/ß\u0087ÂÁ")))
                {
                    Entries.Remove(Unscramble("\u0085\u009Dxs#}yJMYL", ""));
                }
            }
            else if (!Entries.ContainsKey(Unscramble("", "")))
            {
                Entries.Add(Unscramble("æüØÓ\u0083ÝÙª\u00AD¹¬", ""),
                    $"{value}"
                    + Unscramble("\u009C", ""));
            }
            else
            {
                Entries[Unscramble("éÁÓÆ\u0094¨¢§²´\u0097", "8`:Ê\"ØOT]\u009A")] =
                    $"{value}"
                    + Unscramble(
                        "Ó",
                        "$ó*a\u0017ªµÙi\u0010²'ôï\u009E");
            }

            // The text is rebuilt after each change, as with the other setters.
            RebuildText();
        }
    }

    /// <summary>
    /// Reads the leading part from the current text before overwriting it, so the leading part
    /// carries over unchanged. Entries are written in the dictionary's enumeration order, which
    /// Dictionary does not define.
    /// </summary>
    private void RebuildText()
    {
        System.Text.StringBuilder builder =
            new System.Text.StringBuilder();
        builder
            .Append(_xx_xx_____x___xx___x_ + Unscramble("uy", "!C\u0089h\"º¸"));
        bool isFirst = true;
        foreach (System.Collections.Generic.KeyValuePair<string, string> entry in
                 Entries)
        {
            // The separator goes only between entries, never before the first one.
            if (!isFirst)
            {
                builder
                    .Append(Unscramble("æ", ""));
            }

            builder
                .Append(
                    entry.Key +
                    Unscramble(
                        "Ø",
                        "}Í£öò\\\u009ExÕ¦/òB") +
                    entry.Value);
            isFirst = false;
        }

        // A closing character is appended even when there are no entries.
        builder.Append(Unscramble("ï", ""));

        __xx___x___xx_xxx__x_x = builder.ToString();
    }

    public string __xx___x___xx_xxx__x_x { get; private set; }

    /// <summary>
    /// The text must be set before ParseEntries runs, since parsing reads it. A null text makes
    /// IndexOf throw.
    /// </summary>
    public ____xx____xxx__xx__x_x__(string text)
    {
        __xx___x___xx_xxx__x_x = text;
        Entries = ParseEntries();
    }

    /// <summary>
    /// Works exactly like the Unscramble in the other class: each character is XORed with (seed +
    /// 7*i) % 255, where the seed is the sum of the first four key characters.
    /// </summary>
    private static string Unscramble(string text, string key)
    {
        char seed =
            ((char)(key[0] +
                    key[1] +
                    key[2] +
                    key[3]));
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] =
                ((char)(chars[i] ^ (seed + i * 7) % 255));
        return new string(chars);
    }
}
