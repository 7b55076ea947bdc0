/*
 * Keeps a text made of a leading part, a marker and a list of key/value pairs, and exposes three
 * of those pairs as typed, nullable properties. The constructor stores the text and parses the
 * pairs once into Parameters. Each setter edits Parameters and then calls RebuildText, which
 * regenerates the whole text from the leading part and the current pairs, so the text stays in
 * step after every set. Keys, markers, separators and suffixes all come from DecodeString.
 */
using System.Collections.Generic;
using System.Text;

namespace Ixlerio._x__xxxxxx__x__x_xxxx__
{
    public class IxlerioSimulationInitial
    {
        /// <summary>
        /// Returns the text up to a decoded marker, or the whole text when the marker is absent.
        /// RebuildText uses this to keep the leading part.
        /// </summary>
        public string _xxx_____x_____x_xx_xx_ { get
            {
                var index = __x_x_xx_xx_________x.IndexOf(DecodeString("_§", "9Ùë}"));
                if (index == -1)
                {
                    return __x_x_xx_xx_________x;
                }
                return __x_x_xx_xx_________x.Remove(index);
            }
                }


        private Dictionary<string, string> Parameters { get; set; }
        /// <summary>
        /// Reads the pairs from the text after a two-character decoded marker. With no marker the
        /// result is empty, and the property getters then return null.
        /// </summary>
        private Dictionary<string, string> ParseParameters()
        {
            var parameters = new Dictionary<string, string>();
            var index = __x_x_xx_xx_________x.IndexOf(DecodeString("\u0006\u0008", "É&\u0097\u009DÑ}Z)ÅEña3"));
            if (index == -1)
            {
                return parameters;
            }
            // The +2 skips the two marker characters. For example, a marker at index 5 makes the
            // body start at index 7.
            var body = __x_x_xx_xx_________x.Substring(index + 2);
            // A trailing decoded terminator is removed, so the last value does not carry it.
            if (body.EndsWith(DecodeString("{", "")))
            {
                body = body.Remove(body.Length - 1);
            }
            // Only pieces that split into exactly two parts are kept. "a=b=c" gives three parts
            // and "a" gives one, and both are dropped. A key that appears twice makes
            // Dictionary.Add throw.
            foreach (var pair in body.Split(new[] { ';' }))
            {
                var parts = pair.Split(new[] { '=' });
                if (parts.Length == 2)
                {
                    parameters.Add(parts[0]
                    , parts[1]);

                }
            }
            return parameters;
        }


        /// <summary>
        /// Returns the stored value, or null when the key is missing.
        /// </summary>
        public string ___xx___xx_x___xxx___x_x { get
            {
                if (Parameters.ContainsKey(DecodeString("\u001A\næøýùæ", "·\u0008òÂH®lh")))
                {
                    return Parameters[DecodeString("ÈØÐÎ¯«¨", "§VÞÊ#\n,íN+¨\u0014¨(")];
                }
                return default;
            }
              set

            {
                // Null removes the key. Any other value adds or overwrites it, and then the text
                // is rebuilt in either case.
                if (value is null)
                {
                    if (Parameters.ContainsKey(DecodeString("áãùÑÆÐÁ", "DfÞ\u0005íc\u009C")))
                    {
                        Parameters.Remove(DecodeString("", "¬\u000CLNm\u0080"));
                    }
                }
                else
                {
                    if (!Parameters.ContainsKey(DecodeString("wiC_XZ;", "{\u0019Ó¯³Ä\u0001Zµ~îª\n")))
                    {
                        Parameters.Add(DecodeString("\u0015÷íýúüÝ", "\u0082ÛÊQXì"),
                            value ?? "");
                    }
                    else
                    {
                        Parameters[DecodeString("", "E«\u0018Ì\u0001\t")] = value ?? "";
                    }
                }
                RebuildText();
            }
        }

        /// <summary>
        /// Strips one trailing decoded suffix character, then parses the rest as an int. A missing
        /// key or unparsable text gives null rather than an error.
        /// </summary>
        public int? ____x_xxx_xx_x__xx_x { get
            {
                if (Parameters.ContainsKey(DecodeString("5 4#6", "j\u0016VkÝ±")))
                {
                    var rawValue = Parameters[DecodeString("VAKBU", "\u0004±é\u0081øj")];
                    if (rawValue.EndsWith(DecodeString("j", "oþ#\u0088h\u000Eo")))
                    {
                        rawValue = rawValue.Remove(rawValue.Length - 1);
                    }

                    if (int.TryParse(rawValue, out var intValue))
                    {
                        return intValue;
                    }
                }
                return default;
            }
                   set
            {
                if (value is null)
                {
                    if (Parameters.ContainsKey(DecodeString("<;=\u0014\u000F", "")))
                    {
                        Parameters.Remove(DecodeString("", ""));
                    }
                }
                else
                {
                    // The setter appends the suffix after the number, which the getter strips
                    // again, so a set value reads back unchanged.
                    if (!Parameters.ContainsKey(DecodeString("", "<óÍfµ\u00A0Ä")))
                    {
                        Parameters.Add(DecodeString("_FRI,", ""),
                        $"{value}" + DecodeString("R", "\u0008üÜ@£U+g\u000F«"));
                    }
                    else
                    {
                        Parameters[DecodeString("", "ªù´\u0088\u000E")] = $"{value}" + DecodeString("Ø", "6ìO6\u0091R2é;.");
                    }
                }
                RebuildText();
            }
        }


        /// <summary>
        /// Follows the same pattern as the previous property: strip the suffix, parse, and return
        /// null on a missing key or a failed parse.
        /// </summary>
        public int? _x_x_x_xxx_x__xx_x__xx_ { get
            {
                if (Parameters.ContainsKey(DecodeString("", "4m±\u0091ã")))
                {
                    var rawValue = Parameters[DecodeString("", "h^U+Ý\u0098¸<ï")];
                    if (rawValue.EndsWith(DecodeString("\u001C", "")))
                    {
                        rawValue = rawValue.Remove(rawValue.Length - 1);
                    }

                    if (int.TryParse(rawValue, out var intValue))
                    {
                        return intValue;
                    }
                }
                return default;
            }
                     set
            {
                if (value is null)
                {
                    if (Parameters.ContainsKey(DecodeString("", "")))
                    {
                        Parameters.Remove(DecodeString("úðä×\u0087ÙÝÖ¡¥\u00A0", ""));
                    }
                }
                else
                {
                    if (!Parameters.ContainsKey(DecodeString("ÐÎÊÍí¯«¼»\u008B\u009E", "")))
                    {
                        Parameters.Add(DecodeString("\u008Acu`6JLYPV1", "\u0019#\u00A0\"\t*¡%ËÖ Ú"),
                        $"{value}" + DecodeString("\u0093", "\u00913n°êÙ^É\u000E\u00AD"));
                    }
                    else
                    {
                        Parameters[DecodeString("\nàôç·ÉÍÆÑÕ°", "4ô\u008AÊ|8<©[·ò")] = $"{value}" + DecodeString("Ñ", "ï×\u0004Õ");
                    }
                }
                RebuildText();
            }
        }
        /// <summary>
        /// The leading part is read from the current text before the new text is assigned, so it
        /// carries over into the rebuilt string.
        /// </summary>
        private void RebuildText()
        {
            var builder = new StringBuilder();
            builder.Append(_xxx_____x_____x_xx_xx_ + DecodeString("ª´", ""));
            bool isFirst = true;
            foreach (var parameter in Parameters)
            {
                // The decoded separator goes only between pairs, and isFirst suppresses it before
                // the first pair.
                if (!isFirst)
                {
                    builder.Append(DecodeString("c", ""));
                }
                builder.Append(parameter.Key + DecodeString("8", "") + parameter.Value);
                isFirst = false;
            }
            builder.Append(DecodeString(".", "û\u001E¸7Q\\üh"));
            __x_x_xx_xx_________x = builder.ToString();
        }

        public string __x_x_xx_xx_________x { get; private set; }
        /// <summary>
        /// The text must be assigned before ParseParameters runs, because parsing reads it.
        /// </summary>
        public IxlerioSimulationInitial(string text)
        {
            __x_x_xx_xx_________x = text;
            Parameters = ParseParameters();


        }

        /// <summary>
        /// Uses the same cipher as in IxlerioOrganizerSimulation, summing the first four key
        /// characters into a seed and XORing each character with (seed + 7*index) mod 255.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

    }
}
