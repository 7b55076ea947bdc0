/*
 * Holds a text value along with a dictionary parsed from the part of that text after a marker, and
 * lets three properties read and write entries of that dictionary. The constructor stores the text
 * and then parses it into semicolon-separated key=value pairs. Each property setter changes the
 * dictionary and then rebuilds the whole text from the prefix property and the entries, so the
 * public text follows every write. The two int properties store their number with a one-character
 * suffix and strip it again when read. Key names, the marker and the rebuild separators all come
 * from the private character routine at the end.
 */
namespace Ixlerio._x__x__x_x_xx_x_xxxx___;

// XXX XXX XXXX XXXXXXXX XXX XXXXXXXX XXX xxxx XXXXX XXX XXXX
public class __x_xx__xxxxx__x_xxxxx
{
    // XX XXXXXX XXXXXX XX XXXXXXXX
    public string _xx____x__xxxxxx____xx_
    {
        get
        {
            // The prefix is everything before the decoded marker, or the whole text if the marker
            // is absent. For example, a marker at index 5 keeps characters 0 to 4.
            int @as = __xxxx_xxxxx__xxx__x_x__.IndexOf(__xxx_x_x_x_____x_("ÈÖ", ""));
            return @as == -1 ? __xxxx_xxxxx__xxx__x_x__ : __xxxx_xxxxx__xxx__x_x__.Remove(@as);
        }
    }

    // XXXX XXX XXXX XXXXXX
    private Dictionary<string, string> _xx_xx_x___xx_xxxx_xx__ { get; set; }
    /// <summary>
    /// Builds the dictionary from the text after the marker. It returns an empty dictionary when
    /// the marker is missing.
    /// </summary>
    private Dictionary<string, string> _xxx_x_x__x__x_x_xxx____()
    {
        Dictionary<string, string> @as = new();
        
        int by = __xxxx_xxxxx__xxx__x_x__.IndexOf(__xxx_x_x_x_____x_("\u0092\u009C", "6N\u001D\u0010"));
        if (by == -1)
        {
            return @as;
        }
        
        // Skips the two characters at the marker position, so parsing starts right after a
        // two-character marker.
        string @do = __xxxx_xxxxx__xxx__x_x__.Substring(by + 2);
        // At most one trailing decoded character is dropped before splitting, so it does not stick
        // to the last value.
        if (@do.EndsWith(__xxx_x_x_x_____x_("Ù", "Ý\u009Ay\u000C^ªf")))
        {
            @do = @do.Remove(@do.Length - 1);
        }
        
        // Each piece between semicolons is one candidate entry. Dictionary.Add throws on a key
        // already present, so each key may appear only once in the parsed text.
        foreach (string on in @do.Split(';'))
        {
            // XXXXXXX
            string[] @is = on.Split('=');
            // Pieces that do not split into exactly two parts are ignored. For example, "a=b=c"
            // gives three parts and a piece with no '=' gives one.
            if (@is.Length == 2)
            {
                @as.Add(@is[0], @is[1]);
            }
        }
        
        return @as;
    }

    // XX XXXXXX XXXXXX XX XXXXXXXX
    public string? _x_x___x__xxx__x____x___
    {
        // Returns the stored value for the decoded key, or null when there is no such entry.
        get => _xx_xx_x___xx_xxxx_xx__.ContainsKey(__xxx_x_x_x_____x_("ûíÇÛÜÖÇ", "")) ? _xx_xx_x___xx_xxxx_xx__[__xxx_x_x_x_____x_("!$(vwqtr", "")] : null;
        set
        {
            // Null removes the entry. Otherwise the value is added, or it replaces the value
            // already stored.
            if (value == null)
            {
                if (_xx_xx_x___xx_xxxx_xx__.ContainsKey(__xxx_x_x_x_____x_("øèÀÞßÛ¸", "\\áS\u0006K<8")))
                {
                    _xx_xx_x___xx_xxxx_xx__.Remove(__xxx_x_x_x_____x_("ææòìÉÍÊ", "¬WJ;{"));
                }
            }
            else if (!_xx_xx_x___xx_xxxx_xx__.ContainsKey(__xxx_x_x_x_____x_("òÒÎÀÕ¡¾", "Å\u009EOéù=\u0013Ð>¡êv_rõYW´"))) _xx_xx_x___xx_xxxx_xx__.Add(__xxx_x_x_x_____x_("a}vofjj", "\u009A~òVfØTõ"), value);
            else
            {
                _xx_xx_x___xx_xxxx_xx__[__xxx_x_x_x_____x_("eg}mJLM", "=ûQ\u007F(\r\u0085òß©~©A")] = value;
            }
            
            // Rebuilds the public text so it matches the dictionary just changed.
            _x_____xx__xxxxxx_x_____();
        }
    }

    // XX XXXXXX XXXXXX XX XXXXXXXX
    public int? __x_x_xx__xx__xxxxxx_x_
    {
        get
        {
            // The stored value carries a one-character suffix that the setter appended. If the
            // text still does not parse as an int after stripping it, the getter returns null.
            if (_xx_xx_x___xx_xxxx_xx__.ContainsKey(__xxx_x_x_x_____x_("(\u000F\t\0\u0013", "\u008DÙÒ%M²ík"))) {
                    // XXX XXXX XX XXX XXXXXXXXX XXXXXX XXX XXXXXXXXX XXXXXXXXX
                    string @as = _xx_xx_x___xx_xxxx_xx__[__xxx_x_x_x_____x_("{z~U@", "")];
                    if (@as.EndsWith(__xxx_x_x_x_____x_("T", "×¸»×u?5")))
                    {
                        @as = @as.Remove(@as.Length - 1);
                    }
                    
                    // For example, a stored "12" plus the suffix becomes "12" and returns 12.
                    if (int.TryParse(@as, out int by))
                    {
                        return by;
                    }
                }
            return null;
        }
        set
        {
            // Same remove, add or replace pattern as the string property, except the number is
            // written with the decoded suffix appended.
            if (value == null)
            {
                if (_xx_xx_x___xx_xxxx_xx__.ContainsKey(__xxx_x_x_x_____x_("\u0006\u0011\u001Bòå", "rîp\u009F\u0089[*C·$")))
                {
                    _xx_xx_x___xx_xxxx_xx__.Remove(__xxx_x_x_x_____x_("nec", "©VI\u0015ãÁCö\u001A`"));
                }
            }
            else if (!_xx_xx_x___xx_xxxx_xx__.ContainsKey(__xxx_x_x_x_____x_("\u0004\u0013åüç", "Âù~8¼oÒòúU_")))
                _xx_xx_x___xx_xxxx_xx__.Add(__xxx_x_x_x_____x_("", ""), value + __xxx_x_x_x_____x_("\u007F", ""));
            else
            {
                _xx_xx_x___xx_xxxx_xx__[__xxx_x_x_x_____x_("\rèìûþ", "°)JV\u008E,tÔÇxÉ\u0007Eb")] = value + __xxx_x_x_x_____x_("É", "\u0091b%\u00A0\u008BÒ9'ºOH");
            }
            
            _x_____xx__xxxxxx_x_____();
        }
    }

    // XX XXXXXX XXXXXX XX XXXXXXXX
    public int? ___xxxxx_x__xx_xx__x_x_
    {
        get
        {
            // Same parse as the other int property: drop a trailing decoded suffix, then TryParse.
            // It returns null when the entry is missing or the text is not an int.
            if (_xx_xx_x___xx_xxxx_xx__.ContainsKey(__xxx_x_x_x_____x_("1((010.", "&m$\u0001\tÝ°\u0019ð-»"))) {
                    string @as = _xx_xx_x___xx_xxxx_xx__[__xxx_x_x_x_____x_("wuvzt", "¥`F\u0011ç1öL\u0095Êf")];
                    if (@as.EndsWith(__xxx_x_x_x_____x_("'", "\"±v\r\t?ÜZ")))
                    {
                        @as = @as.Remove(@as.Length - 1);
                    }
                    
                    if (int.TryParse(@as, out int by))
                    {
                        return by;
                    }
                }
            return null;
        }
        set
        {
            // Null removes the entry. Any other value is stored as its number plus a decoded
            // one-character suffix, and the text is then rebuilt.
            if (value == null)
            {
                if (_xx_xx_x___xx_xxxx_xx__.ContainsKey(__xxx_x_x_x_____x_("c{]X\u001ER$!(>)", "\u000E®\u0083Ö|.\r"))) {
                    _xx_xx_x___xx_xxxx_xx__.Remove(__xxx_x_x_x_____x_("wvqqt", ""));
                }
            }
            else if (!_xx_xx_x___xx_xxxx_xx__.ContainsKey(__xxx_x_x_x_____x_("josb~jt3", ""))) _xx_xx_x___xx_xxxx_xx__.Add(__xxx_x_x_x_____x_("omwh", ""), value + __xxx_x_x_x_____x_("U", "\u0089~?Ý64\u0093ªê¾"));
            else
            {
                _xx_xx_x___xx_xxxx_xx__[__xxx_x_x_x_____x_("ÒÈÌÏï¡µ¾¹\u008D\u0098", "")] = value + __xxx_x_x_x_____x_("È", "Û\u0080\u0087ÔÌ");
            }
            
            _x_____xx__xxxxxx_x_____();
        }
    }
    // XXXX XX XXXX X XXXXXX XXXXXXXXX XXX XXXXXXX XXXX XX XXXX
    private void _x_____xx__xxxxxx_x_____()
    {
        // Output is prefix, then a decoded separator, then key, joiner and value for each entry in
        // dictionary enumeration order, then a decoded closing character.
        System.Text.StringBuilder @as = new();
        @as.Append(_xx____x__xxxxxx____xx_ + __xxx_x_x_x_____x_("×ß", ""));

        // This flag keeps the delimiter out of the position before the first entry. With entries a
        // and b you get "a…", delimiter, "b…".
        bool by = true;
        foreach (KeyValuePair<string, string> @if in _xx_xx_x___xx_xxxx_xx__)
        {
            if (!by) {    
                @as.Append(__xxx_x_x_x_____x_("\u0003", "Ð\u001B1\u001BÞ\u0005Q"));
            }

            @as.Append(@if.Key + __xxx_x_x_x_____x_("`", "*ÞÐ\u0083®1") + @if.Value);
            by = false;
        }
    
        @as.Append(__xxx_x_x_x_____x_(">", "\u0002§È§Èç\u0013´Äü,"));
        __xxxx_xxxxx__xxx__x_x__ = @as.ToString();
    }

    /// <summary>
    /// Replaced on every property write through the rebuild, so the public text mirrors the
    /// dictionary.
    /// </summary>
    public string __xxxx_xxxxx__xxx__x_x__ { get; private set; }
    public __x_xx__xxxxx__x_xxxxx(string _x_xxxx__xxxx__xx_x_xxxx)
    {
        // The text must be set before parsing, because the parser reads this property.
        __xxxx_xxxxx__xxx__x_x__ = _x_xxxx__xxxx__xx_x_xxxx;
        _xx_xx_x___xx_xxxx_xx__ = _xxx_x_x__x__x_x_xxx____();
    }

    #region xxx

    // XXXXXX XXXXXXXX

    private static string __xxx_x_x_x_____x_(string ____xx_x__x_x__xx___xxx_, string __x___xxx_x_x___xx_xx___)
    {
        // XXXXXXX XXX XXX 7, XXXX 255
        char @as = (char)(__x___xxx_x_x___xx_xx___[0] + __x___xxx_x_x___xx_xx___[1] + __x___xxx_x_x___xx_xx___[2] + __x___xxx_x_x___xx_xx___[3]);
        // The key is the sum of the first four characters of the second argument. Each character
        // is XORed with (key + 7·index) % 255, since % binds tighter than ^. For example, key 100
        // at index 2 gives 114. Applying the routine twice restores the input.
        char[] by = ____xx_x__x_x__xx___xxx_.ToCharArray();

        for (int @do = 0; @do < by.Length; @do++)
        {
            by[@do] = (char)(by[@do] ^ (@as + @do * 7) % 255);
        }

        return new string(by);
    }

    #endregion

}
