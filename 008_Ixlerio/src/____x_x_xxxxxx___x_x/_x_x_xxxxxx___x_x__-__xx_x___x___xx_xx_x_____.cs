/*
 * Works out on/off states for seven formatting options over a selection, steps a per-row level up
 * or down across the visible rows, and keeps a raw parameter string in step with a parsed
 * key/value map. The toggle method either forces every option to one value or derives each from
 * the selection tag or from the rows' items. The stepping method checks its step, then hands off
 * to a callback-based helper, to the second stepping method, or to its own per-row loop, and
 * finally joins the rows' text. The two stepping methods return text and report a resulting
 * container through an out parameter; the private struct carries text and range back from the
 * callbacks. The second class parses the raw string once when it is built, and each property
 * setter edits the map and then rebuilds the raw string from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixlerio.__x___x_xx_x_x_xxxx_xxx_;
using Ixlerio.__x_xxx_x_xxxx_xx_x__x_;
using Ixlerio.__x_xxx_x_xxxx_xx_x__x_.Shapes;
using Ixlerio.x_________________x__;
using Ixlerio._x_xx__x_x_xx_x__x____;
using Ixlerio._x_xx__x_x_xx_x__x____.BracketFormatters;
using Ixlerio._x___x__x_x___x_xx__x;
using Ixlerio._x___x__x_x___x_xx__x.Braces;
using Newtonsoft.Json;

namespace Ixlerio.____x_x_xxxxxx___x_x;

public partial class __x___xx_xxxxx_xx___xx
{
    /// <summary>
    /// Builds a map with the same seven option keys on every path. When the nullable override has a
    /// value, each key gets that value and no selection work is done.
    /// </summary>
    internal Dictionary<_x___x_x_xx______x_xxxx, bool> __xx_x_x_xxxx_x_x_____x(List<_x_xx__x_xx____xxxx_xx> _____xx_xx__x___xxx_x___, ContainerBox ___xx_xxxxxxx_xx____xx_, bool? _x_xx_x__xx_x__xxxx_xxx = null)
    {
        Dictionary<_x___x_x_xx______x_xxxx, bool> toggles = new Dictionary<_x___x_x_xx______x_xxxx, bool>();
        if (_x_xx_x__xx_x__xxxx_xxx != null)
        {
            // The override path adds the same seven keys as the computed path below, so callers
            // can index any of them without checking.
            toggles.Add(_x___x_x_xx______x_xxxx._x___x_x_x___________xx, _x_xx_x__xx_x__xxxx_xxx.Value);
            toggles.Add(_x___x_x_xx______x_xxxx.__xxxxxxx__xxx___x__x_xx, _x_xx_x__xx_x__xxxx_xxx.Value);
            toggles.Add(_x___x_x_xx______x_xxxx._xx__x_x__x__xxxx_x_xxxx, _x_xx_x__xx_x__xxxx_xxx.Value);
            toggles.Add(_x___x_x_xx______x_xxxx._x__xxx_________x_xxxxx_, _x_xx_x__xx_x__xxxx_xxx.Value);
            toggles.Add(_x___x_x_xx______x_xxxx._x_x_xxx__x____x___xxxx_, _x_xx_x__xx_x__xxxx_xxx.Value);
            toggles.Add(_x___x_x_xx______x_xxxx.___x_xx_x_xx_x_xx__xx_x_, _x_xx_x__xx_x__xxxx_xxx.Value);
            toggles.Add(_x___x_x_xx______x_xxxx.___xx_x_x__x___x_____xx, _x_xx_x__xx_x__xxxx_xxx.Value);

            return toggles;
        }
        
        _xxxxxxx____xx__ tag;
        // Resolves the selection tag from the container; only the tag is read afterwards.
        _xx___x_xxx_xxx_xx__x__x(___xx_xxxxxxx_xx____xx_, out ___xx__x__xxx_____xx___ sel, out tag);

        // When the container flag is false, each option comes straight from the tag. When it is
        // true, an option is on only if no item in any row has it off. For example, two rows whose
        // items are all bold except one give false. Rows with no items, or an empty row list, give
        // true.
        bool bolded = !___xx_xxxxxxx_xx____xx_.___xx__x_x____x_xxx__x_x ? tag._x___xx_xx_xxxx__x___xx : !_____xx_xx__x___xxx_x___.Any(_xx_xx_x_xx_xxx__xxx_xx_ => _xx_xx_x_xx_xxx__xxx_xx_.___xxxx_xx_xxx_x_x____xx.Any(_x___x_x_x_x____x____x => !_x___x_x_x_x____x____x._x___xx_xx_xxxx__x___xx));
        bool italiced = !___xx_xxxxxxx_xx____xx_.___xx__x_x____x_xxx__x_x ? tag._x___xx___x_x_x__xx_xx__ : !_____xx_xx__x___xxx_x___.Any(_xx_xx_x_xx_xxx__xxx_xx_ => _xx_xx_x_xx_xxx__xxx_xx_.___xxxx_xx_xxx_x_x____xx.Any(_x___x_x_x_x____x____x => !_x___x_x_x_x____x____x._x___xx___x_x_x__xx_xx__));
        bool strikethroughed = !___xx_xxxxxxx_xx____xx_.___xx__x_x____x_xxx__x_x ? tag._x__xx_x_xxxx_x____xxx : !_____xx_xx__x___xxx_x___.Any(_xx_xx_x_xx_xxx__xxx_xx_ => _xx_xx_x_xx_xxx__xxx_xx_.___xxxx_xx_xxx_x_x____xx.Any(_x___x_x_x_x____x____x => !_x___x_x_x_x____x____x._x__xx_x_xxxx_x____xxx));
        bool underlined = !___xx_xxxxxxx_xx____xx_.___xx__x_x____x_xxx__x_x ? tag._x_x_x_xxxx___xx____xxx : !_____xx_xx__x___xxx_x___.Any(_xx_xx_x_xx_xxx__xxx_xx_ => _xx_xx_x_xx_xxx__xxx_xx_.___xxxx_xx_xxx_x_x____xx.Any(_x___x_x_x_x____x____x => !_x___x_x_x_x____x____x._x_x_x_xxxx___xx____xxx));
        bool inlineCode = !___xx_xxxxxxx_xx____xx_.___xx__x_x____x_xxx__x_x ? tag.__x_x__xxxxx_x__xxxxx__ : !_____xx_xx__x___xxx_x___.Any(_xx_xx_x_xx_xxx__xxx_xx_ => _xx_xx_x_xx_xxx__xxx_xx_.___xxxx_xx_xxx_x_x____xx.Any(_x___x_x_x_x____x____x => !_x___x_x_x_x____x____x.__x_x__xxxxx_x__xxxxx__));
        bool highlighted = !___xx_xxxxxxx_xx____xx_.___xx__x_x____x_xxx__x_x ? tag.___x___x__x_x_x___xx_x_ : !_____xx_xx__x___xxx_x___.Any(_xx_xx_x_xx_xxx__xxx_xx_ => _xx_xx_x_xx_xxx__xxx_xx_.___xxxx_xx_xxx_x_x____xx.Any(_x___x_x_x_x____x____x => !_x___x_x_x_x____x____x.___x___x__x_x_x___xx_x_));
        bool blockquote = !___xx_xxxxxxx_xx____xx_.___xx__x_x____x_xxx__x_x ? tag._xxx_x_xx_x__x__x___x : !_____xx_xx__x___xxx_x___.Any(_xx_xx_x_xx_xxx__xxx_xx_ => _xx_xx_x_xx_xxx__xxx_xx_.___xxxx_xx_xxx_x_x____xx.Any(_x___x_x_x_x____x____x => !_x___x_x_x_x____x____x._xxx_x_xx_x__x__x___x));

        toggles.Add(_x___x_x_xx______x_xxxx._x___x_x_x___________xx, bolded);
        toggles.Add(_x___x_x_xx______x_xxxx.__xxxxxxx__xxx___x__x_xx, italiced);
        toggles.Add(_x___x_x_xx______x_xxxx._xx__x_x__x__xxxx_x_xxxx, strikethroughed);
        toggles.Add(_x___x_x_xx______x_xxxx._x__xxx_________x_xxxxx_, underlined);
        toggles.Add(_x___x_x_xx______x_xxxx._x_x_xxx__x____x___xxxx_, inlineCode);
        toggles.Add(_x___x_x_xx______x_xxxx.___x_xx_x_xx_x_xx__xx_x_, highlighted);
        toggles.Add(_x___x_x_xx______x_xxxx.___xx_x_x__x___x_____xx, blockquote);
        return toggles;
    }

    internal string _x_x_________xx_xxx___xx(ContainerBox ___x__xxxx_xx_x______x_, out ContainerBox _xx___x_xxx_xxxxx__xxxx_, int ____x_x_xx_xx_x_x__xx__)
    {
        // Only single steps are allowed. For example, 2 or 0 throws, and the message ends with the
        // rejected value.
        if (____x_x_xx_xx_x_x__xx__ != 1 && ____x_x_xx_xx_x_x__xx__ != -1)
        {
            throw new Exception(__x__xx__x___x_xx__xxx("¤\u009A\u008Dbfx|?BHXO#i&62\u0010\tS", "\u007FcAÉÂ½î|") + $"{____x_x_xx_xx_x_x__xx__}");
        }

        // When these two container properties meet the check, the work goes to a helper that runs
        // the callback below and takes the text and range from the struct it returns.
        if (_xxx__xx__xxx__xxxxx__xx.___xx_____xx_x_xxx__x_(___x__xxxx_xx_x______x_.__xxx_x_xxxxx_x__x___xx_, ___x__xxxx_xx_x______x_.___x____x_xx__xxx__xx__))
        {
            return _x_x___xxxxx____xxx_xx_x(___x__xxxx_xx_x______x_, out _xx___x_xxx_xxxxx__xxxx_,
                _xxxxx___x_xx__xx_x_xxx_ =>
            {
                // The callback passes the same step down to the inner object's method of the same
                // name and returns its text together with the range it reports.
                string str = _xxxxx___x_xx__xx_x_xxx_._xx__x_x_x___xxxxxx_xx._x_x_________xx_xxx___xx(_xxxxx___x_xx__xx_x_xxx_._x__xx__x_xxx_x__x____xx, out var range, ____x_x_xx_xx_x_x__xx__);
                return new _x_xxxxxxxxxxx___x_xxx
                {
                    _xxx__xxxx_x_xxxx_x_x_x_ = str, ___x_xxxx_xxx_x_x____x = range
                };
            });
        }
        
        System.Collections.Generic.List<_x_xx__x_xx____xxxx_xx> visibleRows = _______x_x_xx_xxxxx__._xx__x_x_x___xxxxxx_xx._x__xxxxxx____xx_x_x__x_(___x__xxxx_xx_x______x_);
        // If every visible row has one of these three flags set, the step is handed to the second
        // stepping method, with true meaning a step of -1. An empty row list also satisfies All,
        // so it takes this path.
        if (visibleRows.All(__x_____x____xx___xx_x_x => __x_____x____xx___xx_x_x.__xxxxx_x___x__xxx_xx__x._xxxx___xx__x___x_xxxxx || __x_____x____xx___xx_x_x.__xxxxx_x___x__xxx_xx__x._xxx___x_xx__x_xxx_xxx__ || __x_____x____xx___xx_x_x.__xxxxx_x___x__xxx_xx__x._xxxx____x___xx_xxxx_x_x))
        {
            return ___x_xxxxxx_x_x____x_x_(___x__xxxx_xx_x______x_, out _xx___x_xxx_xxxxx__xxxx_, ____x_x_xx_xx_x_x__xx__ == -1);
        }

        foreach (_x_xx__x_xx____xxxx_xx __x_xxxxxxxx_xx_x_xx_xxxxx in visibleRows)
        {
            // The step is applied to every visible row before any text is built, so the joined
            // output below reflects the new levels.
            __x_xxxxxxxx_xx_x_xx_xxxxx.__xxxxx_x___x__xxx_xx__x.____xxxxx__x_xxxxx_x__xx += ____x_x_xx_xx_x_x__xx__;
            // The level is clamped at zero. For example, a row at level 0 stepped by -1 goes to -1
            // and is set back to 0, while level 3 stepped by -1 becomes 2.
            if (__x_xxxxxxxx_xx_x_xx_xxxxx.__xxxxx_x___x__xxx_xx__x.____xxxxx__x_xxxxx_x__xx < 0)
            {
                __x_xxxxxxxx_xx_x_xx_xxxxx.__xxxxx_x___x__xxx_xx__x.____xxxxx__x_xxxxx_x__xx = 0;
            }
        }
        
        // Joins the text the row helper builds for all visible rows with a separator from the
        // string helper, and sets the out container from that same call.
        return string.Join(__x__xx__x___x_xx__xxx("Ù", "âÇê>Òk\u0081\u0015È`"), _______x_x_xx_xxxxx__._xx__x_x_x___xxxxxx_xx.__xx____x_xxx___x__x__x_(visibleRows, out _xx___x_xxx_xxxxx__xxxx_));
    }

    /// <summary>
    /// Steps the rows one at a time. The bool selects the decreasing direction. How a row changes
    /// depends on its enum field, the container flag, and a tab in the row's text.
    /// </summary>
    internal string ___x_xxxxxx_x_x____x_x_(ContainerBox ___x__xxx_____x_x_xx____, out ContainerBox ____x_xxxx______xx__x, bool __x__xx___x________x__)
    {
        if (_xxx__xx__xxx__xxxxx__xx.___xx_____xx_x_xxx__x_(___x__xxx_____x_x_xx____.__xxx_x_xxxxx_x__x___xx_, ___x__xxx_____x_x_xx____.___x____x_xx__xxx__xx__))
        {
            // Uses the same callback hand-off as the first stepping method, passing the bool down
            // instead of an int step.
            return _x_x___xxxxx____xxx_xx_x(___x__xxx_____x_x_xx____, out ____x_xxxx______xx__x,
                _xxxxx___x_xx__xx_x_xxx_ =>
                {
                    string str = _xxxxx___x_xx__xx_x_xxx_._xx__x_x_x___xxxxxx_xx.___x_xxxxxx_x_x____x_x_(_xxxxx___x_xx__xx_x_xxx_._x__xx__x_xxx_x__x____xx, out var range,
                        __x__xx___x________x__);
                    return new _x_xxxxxxxxxxx___x_xxx
                    {
                        _xxx__xxxx_x_xxxx_x_x_x_ = str, ___x_xxxx_xxx_x_x____x = range
                    };
                });
        }
        
        
        System.Collections.Generic.List<_x_xx__x_xx____xxxx_xx> visibleRows = _______x_x_xx_xxxxx__._xx__x_x_x___xxxxxx_xx._x__xxxxxx____xx_x_x__x_(___x__xxx_____x_x_xx____);
        foreach (_x_xx__x_xx____xxxx_xx row in visibleRows)
        {
            string pasted = _xxx__xx__xxx__xxxxx__xx._x_x_xxxxx___x_____x__x(row.__xxxx____xx_xxx_x__xxx);
            // Rows for which this check on the fetched text returns true are left unchanged.
            if (!_x____xx____x_xxx_xx_x._xxxx_x____x_xx____x_xxx(pasted))
            {
                // The offset is twice the row's level plus the length of a string derived from
                // another field of the row. For example, level 2 with a derived length of 3 gives
                // 7.
                int num = row.__xxxxx_x___x__xxx_xx__x.____xxxxx__x_xxxxx_x__xx*2;
                num += _x____xx____x_xxx_xx_x.__xxxx____xx________x__x(row.__xxxxx_x___x__xxx_xx__x._x_x___xxx__xx__x_xx_x__).Length;
                ___xx_____xxx___xxx __xx_xxxxxx_x_xx_x_xx_xx = new ___xx_____xxx___xxx(row.__xxxx____xx_xxx_x__xxx , num);

                // A positive enum value is moved one member down or up by integer arithmetic on
                // the enum. This happens only when the container flag is false, so when the flag
                // is true such rows are left as they are.
                if (row.__xxxxx_x___x__xxx_xx__x._xx_xxxxxxx___xxx____ > 0)
                {
                    if (!___x__xxx_____x_x_xx____.___xx__x_x____x_xxx__x_x)
                    {
                        if (__x__xx___x________x__)
                        {
                            // A decreasing step stops at this enum member, so the value is never
                            // moved below it.
                            if (row.__xxxxx_x___x__xxx_xx__x._xx_xxxxxxx___xxx____ != __xxxxxx_x_xx_xxx_x_xxx_.__x_x__xxx__xx__xx_xxx)
                            {
                                __xxxxxx_x_xx_xxx_x_xxx_ _xx_xxxxxxx___xxx____ = row.__xxxxx_x___x__xxx_xx__x._xx_xxxxxxx___xxx____;
                                row.__xxxxx_x___x__xxx_xx__x._xx_xxxxxxx___xxx____ = (__xxxxxx_x_xx_xxx_x_xxx_) (_xx_xxxxxxx___xxx____ - 1);
                            }
                        }
                        else if (row.__xxxxx_x___x__xxx_xx__x._xx_xxxxxxx___xxx____ != __xxxxxx_x_xx_xxx_x_xxx_._xx_x__x_xx__x__xxx____x)
                        {
                            __xxxxxx_x_xx_xxx_x_xxx_ _xx_xxxxxxx___xxx____ = row.__xxxxx_x___x__xxx_xx__x._xx_xxxxxxx___xxx____;
                            row.__xxxxx_x___x__xxx_xx__x._xx_xxxxxxx___xxx____ = (__xxxxxx_x_xx_xxx_x_xxx_) (_xx_xxxxxxx___xxx____ + 1);
                        }
                    }
                }
                else if (__x__xx___x________x__)
                {
                    // The counter is lowered only when the text is long enough to hold that index
                    // and has a tab there. The length check comes first so that the indexer cannot
                    // run past the end of the string.
                    if (pasted.Length > __xx_xxxxxx_x_xx_x_xx_xx.__xx___xxxxxx___xx__xxx && pasted[__xx_xxxxxx_x_xx_x_xx_xx.__xx___xxxxxx___xx__xxx] == '\t')
                    {
                        row.__xxxxx_x___x__xxx_xx__x._x_____x_xxxx____xx_x__x -= 1;
                    }
                }
                else if (row.__xxxxx_x___x__xxx_xx__x._xxx___x_xx__x_xxx_xxx__) 
                {
                    row.__xxxxx_x___x__xxx_xx__x._x_____x_xxxx____xx_x__x += 1;
                }
                else if (row.__xxxxx_x___x__xxx_xx__x._x__xxxxxxx__xxx__x___) 
                {
                    row.__xxxxx_x___x__xxx_xx__x._x_____x_xxxx____xx_x__x += 1;
                }
                else
                {
                    row.__xxxxx_x___x__xxx_xx__x._x_____x_xxxx____xx_x__x += 1;
                }
            }
        }
        
        // Joins with a separator from the string helper and sets the out container from the row
        // helper.
        return string.Join(__x__xx__x___x_xx__xxx("¦", "\rËU~ÛQÖ"), _______x_x_xx_xxxxx__._xx__x_x_x___xxxxxx_xx.__xx____x_xxx___x__x__x_(visibleRows, out ____x_xxxx______xx__x));
    }

    /// <summary>
    /// Pairs a callback's text result with the range container it reports, for the hand-off helper
    /// used by both stepping methods.
    /// </summary>
    private struct _x_xxxxxxxxxxx___x_xxx
    {
        internal string _xxx__xxxx_x_xxxx_x_x_x_;
        internal ContainerBox ___x_xxxx_xxx_x_x____x;
    }
}

public class _x______xxxx_____xxxx__x
{
    /// <summary>
    /// Returns the raw string up to the marker produced by the helper, or the whole string when
    /// there is no marker. The rebuild step puts this prefix in front of the serialized parameters.
    /// </summary>
    public string __x__xx_xxxx__xx__xx___x
    {
        get
        {
            int length = __x___x__x_x__xx_x_____x.IndexOf(__x_xxx_xx___xx__x__xxx("\u0006\u0008", ""));
            if (length == -1)
            {
                return __x___x__x_x__xx_x_____x;
            }

            return __x___x__x_x__xx_x_____x.Remove(length);
        }
    }

    private static string __x_xxx_xx___xx__x__xxx(string __xx__xx_x_xx__xx_____x, string ___x___x_xxxx_x_x__xxxxx)
    {
        // The seed is the sum of the first four characters of the second argument. Each character
        // of the first argument is then XORed with (seed + i*7) % 255. For example, with seed 100,
        // the character at index 2 is XORed with 114.
        char c = (char)(___x___x_xxxx_x_x__xxxxx[0] + ___x___x_xxxx_x_x__xxxxx[1] + ___x___x_xxxx_x_x__xxxxx[2] + ___x___x_xxxx_x_x__xxxxx[3]);
        char[] array = __xx__xx_x_xx__xx_____x.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ (c + i * 7 )%255);
        }
        return new string(array);
    }

    /// <summary>
    /// The map parsed from the raw string. Setters change it and then call the rebuild method,
    /// which writes it back into the raw string.
    /// </summary>
    private Dictionary<string, string> ___x_x_x_x___x___xxxx { get; set; }

    /// <summary>
    /// Parses the part of the raw string after a marker into key/value pairs. If there is no
    /// marker, the map is empty.
    /// </summary>
    private Dictionary<string, string> __xxxx_x___x_x_x_xxx_xx()
    {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        int start = __x___x__x_x__xx_x_____x.IndexOf(__x_xxx_xx___xx__x__xxx("ËË", ""));
        if (start == -1)
        {
            return dictionary;
        }

        // Skips the two characters at the found position, so parsing starts right after them.
        string text = __x___x__x_x__xx_x_____x.Substring(start + 2);
        // Removes one trailing terminator, if present, so it does not end up in the last value.
        if (text.EndsWith(__x_xxx_xx___xx__x__xxx("}", "ñé\u0083ù«")))
        {
            text = text.Remove(text.Length - 1);
        }

        // Splits entries on ';' and each entry on '='. Entries without exactly one '=' are
        // dropped. Because Dictionary.Add throws on a duplicate key, a repeated key makes parsing
        // fail.
        string[] array = text.Split(';');
        foreach (string text2 in array)
        {
            string[] array2 = text2.Split('=');
            if (array2.Length == 2)
            {
                dictionary.Add(array2[0], array2[1]);
            }
        }

        return dictionary;
    }

    public string ___x__xx___x___xx_x___x_ 
    {
        get
        {
            // Returns the stored value as it is, or null when the entry is absent.
            if (___x_x_x_x___x___xxxx.ContainsKey(__x_xxx_xx___xx__x__xxx("", "Q\u001BÃ(Dä\u0002\u0088")))
            {
                return ___x_x_x_x___x___xxxx[__x_xxx_xx___xx__x__xxx("ÅÇÝÍª¬\u00AD", "?sá\u0016Á\u001D-|")];
            }

            return null;
        }
        set
        {
            // Assigning null removes the entry rather than storing an empty value, and the raw
            // string is still rebuilt.
            if (value == null)
            {
                if (___x_x_x_x___x___xxxx.ContainsKey(__x_xxx_xx___xx__x__xxx("", "OÁóQqîY~")))
                {
                    ___x_x_x_x___x___xxxx.Remove(__x_xxx_xx___xx__x__xxx("8(\0\u001E\u001F\u001Bø", "³hØbø©WóÁa\u0087"));
                }

                ___xx___xxx___xx__xxx();
                return;
            }

            if (!___x_x_x_x___x___xxxx.ContainsKey(__x_xxx_xx___xx__x__xxx("ÀÀØ¶§³\u00A0", "\u001FZAô\u0008N")))
            {
                // Adds the entry when it is missing and overwrites it otherwise.
                ___x_x_x_x___x___xxxx.Add(__x_xxx_xx___xx__x__xxx("T4,\";?\u001C", "öÑ\u0098ÙÊçòø\u001A"), value ?? "");
            }
            else
            {
                ___x_x_x_x___x___xxxx[__x_xxx_xx___xx__x__xxx("\u001F\u0001\u001B÷àòã", "")] = value ?? "";
            }

            ___xx___xxx___xx__xxx();
        }
    }

    public int? ________xx___xx__x____x_
    {
        get
        {
            // Parses the stored value after removing one trailing suffix character. Text that does
            // not parse as an int returns null, the same as a missing entry.
            if (___x_x_x_x___x___xxxx.ContainsKey(__x_xxx_xx___xx__x__xxx("êÍÏÆÑ", "váýGJ")))
            {
                string text = ___x_x_x_x___x___xxxx[__x_xxx_xx___xx__x__xxx("lKMD_", "NÓz~dS¸®é")];
                if (text.EndsWith(__x_xxx_xx___xx__x__xxx("»", "\u009D´b\u0017¹")))
                {
                    text = text.Remove(text.Length - 1);
                }

                if (int.TryParse(text, out var result))
                {
                    return result;
                }
            }

            return null;
        }
        set
        {
            // Null removes the entry. Otherwise the number is stored with a helper-produced suffix
            // appended, which the getter removes before parsing.
            if (!value.HasValue)
            {
                if (___x_x_x_x___x___xxxx.ContainsKey(__x_xxx_xx___xx__x__xxx("½¸¼«\u008E", "")))
                {
                    ___x_x_x_x___x___xxxx.Remove(__x_xxx_xx___xx__x__xxx("", "°)³Ò"));
                }
            }
            else if (!___x_x_x_x___x___xxxx.ContainsKey(__x_xxx_xx___xx__x__xxx("", "")))
            {
                ___x_x_x_x___x___xxxx.Add(__x_xxx_xx___xx__x__xxx("", "\nü\u0008ÊÏ%Á(\u0019ýX¸5ä"), $"{value}" + __x_xxx_xx___xx__x__xxx("t", ""));
            }
            else
            {
                ___x_x_x_x___x___xxxx[__x_xxx_xx___xx__x__xxx("¶¡«¢µ", "Z 6\u0011Ów\u000C\u0090¡")] = $"{value}" + __x_xxx_xx___xx__x__xxx("o", "\u000F\u0001m¡BÌL");
            }
            // Rebuilds after every assignment, including null when there was no entry to remove.
            ___xx___xxx___xx__xxx();
        }
    }

    public int? ___xxx_x_x__xx_xx_x____x
    {
        get
        {
            // Uses the same suffix-removal and TryParse pattern as the previous int property, with
            // its own key.
            if (___x_x_x_x___x___xxxx.ContainsKey(__x_xxx_xx___xx__x__xxx("", "9d\u008F~Îõ")))
            {
                string text = ___x_x_x_x___x___xxxx[__x_xxx_xx___xx__x__xxx("\0\u001Eúý½ÿûÌËÛÎ", "")];
                if (text.EndsWith(__x_xxx_xx___xx__x__xxx("§", "MûO?\u0099")))
                {
                    text = text.Remove(text.Length - 1);
                }

                if (int.TryParse(text, out var result))
                {
                    return result;
                }
            }

            return null;
        }
        set
        {
            // Null removes the entry. Otherwise the value is written as the number plus a suffix.
            if (!value.HasValue)
            {
                if (___x_x_x_x___x___xxxx.ContainsKey(__x_xxx_xx___xx__x__xxx("ÿ÷áÔ\u008AÆÐÕ¤¢¥", "öÙÂ÷s¥Ço\u008D`a}")))
                {
                    ___x_x_x_x___x___xxxx.Remove(__x_xxx_xx___xx__x__xxx("", "5Æý^»\u0088VÏ"));
                }
            }
            else if (!___x_x_x_x___x___xxxx.ContainsKey(__x_xxx_xx___xx__x__xxx("", "\u0010ÎÖõH\u00AD5")))
            {
                ___x_x_x_x___x___xxxx.Add(__x_xxx_xx___xx__x__xxx("", ""), $"{value}" + __x_xxx_xx___xx__x__xxx("\u0002", "Ó:ýf"));
            }
            else
            {
                ___x_x_x_x___x___xxxx[__x_xxx_xx___xx__x__xxx("", "çÕ½Û8:¡\u009D>\u0088")] = $"{value}" + __x_xxx_xx___xx__x__xxx("\u008B", "aî\u008B >\u0007}y");
            }
            // Brings the raw string back into step with the map after the change.
            ___xx___xxx___xx__xxx();
        }
    }

    /// <summary>
    /// Serializes the map back into the raw string. The order is the prefix property, an opening
    /// piece, entries written as key plus separator plus value with a delimiter only between
    /// entries, and a closing piece.
    /// </summary>
    private void ___xx___xxx___xx__xxx()
    {
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
        // Reads the prefix from the current raw string before overwriting it, so text ahead of the
        // marker survives each rebuild.
        stringBuilder.Append(__x__xx_xxxx__xx__xx___x + __x_xxx_xx___xx__x__xxx("\u009Câ", "ÑÇEà¬/¼ë"));
        bool flag = true;
        foreach (KeyValuePair<string, string> fontParameter in ___x_x_x_x___x___xxxx)
        {
            // The flag skips the delimiter before the first entry, so two entries give key1=v1
            // delimiter key2=v2 with no leading delimiter.
            if (!flag)
            {
                stringBuilder.Append(__x_xxx_xx___xx__x__xxx("2", "FùþÉõÒô"));
            }

            stringBuilder.Append(fontParameter.Key + __x_xxx_xx___xx__x__xxx("V", "p-¤)\u0087Êâ\u0086") + fontParameter.Value);
            flag = false;
        }

        stringBuilder.Append(__x_xxx_xx___xx__x__xxx("Ï", "ö!õÝÉW\u0018k\u00AD"));
        // The raw string is replaced in full, which the prefix and map getters read from
        // afterwards.
        __x___x__x_x__xx_x_____x = stringBuilder.ToString();
    }

    /// <summary>
    /// Written only by the constructor and the rebuild method.
    /// </summary>
    public string __x___x__x_x__xx_x_____x
    {
        get;
        private set;
    }

    public _x______xxxx_____xxxx__x(string _x_xx_x_x__xxxxxxx__xx)
    {
        __x___x__x_x__xx_x_____x = _x_xx_x_x__xxxxxxx__xx;
        // Must run after the raw string is set, because the parser reads that property.
        ___x_x_x_x___x___xxxx = __xxxx_x___x_x_x_xxx_xx();
    }
}
