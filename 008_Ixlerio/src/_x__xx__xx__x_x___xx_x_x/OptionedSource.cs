/*
 * Splits a source string into a base path and an options section of key=value pairs, and rewrites
 * the string when an option changes. The constructor stores the source and parses the options
 * once. After that, the Options dictionary is what each setter edits, and Rebuild regenerates
 * Source from BasePath and the dictionary. Label holds a text option, while PrimarySize and
 * SecondarySize hold numbers stored with a one-character suffix. Every setter calls Rebuild, so
 * Source reflects the last change.
 */
using System;
using System.Collections.Generic;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x;

public class OptionedSource
{
    public string BasePath
    {
        get
        {
            // The base path is everything before the first occurrence of a decoded two-character
            // marker, or the whole source when that marker is absent.
            int index = Source.IndexOf(Decode("vx", "\u0084£\n#aQn\u001D"));
            if (index == -1)
            {
                return Source;
            }

            return Source.Remove(index);
        }
    }

    private Dictionary<string, string> Options { get; set; }

    private Dictionary<string, string> ParseOptions()
    {
        Dictionary<string, string> options = new Dictionary<string, string>();
        int start = Source.IndexOf(Decode("hv", "Ç-E\u0011±Á£\u0095~"));
        if (start == -1)
        {
            return options;
        }

        // Skips the two-character marker, then drops one trailing decoded character if it is
        // present.
        string text = Source.Substring(start + 2);
        if (text.EndsWith(Decode("¢", "Í¨Ô;ç\u008D¾")))
        {
            text = text.Remove(text.Length - 1);
        }

        string[] array = text.Split(';');
        foreach (string pair in array)
        {
            string[] parts = pair.Split('=');
            // Only pieces with exactly one '=' are kept, so "a=b=c" and "a" are dropped. A
            // repeated key makes Add throw ArgumentException, which escapes the constructor.
            if (parts.Length == 2)
            {
                options.Add(parts[0], parts[1]);
            }
        }

        return options;
    }

    public string Label
    {
        get
        {
            if (Options.ContainsKey(Decode("", "")))
            {
                return Options[Decode("", "L·në+")];
            }

            return null;
        }
        set
        {
            // Null removes the option, any other value adds or overwrites it, and Rebuild then
            // refreshes Source.
            if (value == null)
            {
                if (Options.ContainsKey(Decode("&&2,\t\r\n", "©$ù\u0081\u0086%¢ÂV")))
                {
                    Options.Remove(Decode("", "nÅ¨\u0003ì\u000BswÇõ,W"));
                }
            }
            else if (!Options.ContainsKey(Decode("øèÀÞßÛ¸", "¿á\u0017Þ°ï9¨a¤©¨")))
            {
                Options.Add(Decode("eg}mJLM", ""), value ?? "");
            }
            else
            {
                Options[Decode("þîúÔÁÕÂ", "")] = value ?? "";
            }

            Rebuild();
        }
    }

    public int? PrimarySize
    {
        get
        {
            if (Options.ContainsKey(Decode("!4\0\u001F\u001A", "÷\u0007\u000BL")))
            {
                string text = Options[Decode("x\u007FyPC", "Üú\u0011&\u009DÔ")];
                // One trailing decoded character is dropped before parsing. Text that int.TryParse
                // rejects gives null rather than an exception.
                if (text.EndsWith(Decode("\u0091", "Ý·ñZ£í%")))
                {
                    text = text.Remove(text.Length - 1);
                }

                if (int.TryParse(text, out var size))
                {
                    return size;
                }
            }

            return null;
        }
        set
        {
            if (!value.HasValue)
            {
                if (Options.ContainsKey(Decode("J-/&1", "±Ï²\tIFëÕ\u008F\u0091s")))
                {
                    Options.Remove(Decode("ÇÞÚ±¤", ""));
                }
            }
            else if (!Options.ContainsKey(Decode("\u0004\u0013åüç", "")))
            {
                // Stores the number followed by a decoded one-character suffix, for example 120
                // followed by that character.
                Options.Add(Decode("M(,;>", "4µgèeB4Ý;ª0"), $"{value}" + Decode("<", "\"E5¯&*"));
            }
            else
            {
                Options[Decode("ÛÚÞµ\u00A0", "\u0016Zþ=\u0002¿")] = $"{value}" + Decode("ê", "");
            }

            Rebuild();
        }
    }

    public int? SecondarySize
    {
        get
        {
            if (Options.ContainsKey(Decode("\u0080\u009E{~<pzOJ\\O", "\u0007ÔÍKÄëç±±n")))
            {
                string text = Options[Decode("", "KL²\u0083=éÉ")];
                // Parsed the same way as PrimarySize.
                if (text.EndsWith(Decode("ã", "í\u009Bã&ì\u000B/5×")))
                {
                    text = text.Remove(text.Length - 1);
                }

                if (int.TryParse(text, out var size))
                {
                    return size;
                }
            }

            return null;
        }
        set
        {
            if (!value.HasValue)
            {
                if (Options.ContainsKey(Decode("\u0088asf4HBGRT7", "ô[Ka")))
                {
                    Options.Remove(Decode("êÀÔÇ\u0097©\u00AD¦±µ\u0090", "#i@Ñà\u0010\\y\u0083Í\u00AD"));
                }
            }
            else if (!Options.ContainsKey(Decode("\u000Bãõà¶ÊÌÙÐÖ±", "")))
            {
                Options.Add(Decode("", "¹Þ}®CI\u001B4£$\nãry"), $"{value}" + Decode("`", "¯Þv\u000BD*»,"));
            }
            else
            {
                Options[Decode("\u0082\u0098}x>rDAH^I", "eín5=Õåäª")] = $"{value}" + Decode("6", "¬åÈê;éc\u0093\u00ADÙ");
            }

            Rebuild();
        }
    }

    private void Rebuild()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // BasePath is read from the old Source before Source is replaced, so the base part
        // survives the rebuild. The opener and closer are written even when Options is empty.
        builder.Append(BasePath + Decode("íñ", "Öæ\u0014üÕMÖhõ"));
        bool first = true;
        foreach (KeyValuePair<string, string> option in Options)
        {
            if (!first)
            {
                builder.Append(Decode("]", "¿5\u0085ë12\u00945"));
            }

            builder.Append(option.Key + Decode("ª", "#]q¥Þ\u0088oSFT") + option.Value);
            first = false;
        }

        builder.Append(Decode("\u0097", "&g¹l©CµÏ\u0081\u00088¢ç"));
        Source = builder.ToString();
    }

    public string Source { get; private set; }

    public OptionedSource(string source)
    {
        // Source must be set before ParseOptions runs, because ParseOptions reads it. A null
        // source makes IndexOf throw NullReferenceException.
        Source = source;
        Options = ParseOptions();
    }

    private static string Decode(string text, string key)
    {
        // Uses the same XOR decoding as EntryCache.Decode, with a seed from four characters and an
        // offset that grows with each index.
        var seed = (char)(key[0] + key[1] +
                         key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }
}
