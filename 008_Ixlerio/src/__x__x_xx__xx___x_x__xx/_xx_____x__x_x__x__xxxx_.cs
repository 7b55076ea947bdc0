/*
 * Wraps a text value that holds a header followed by an optional section of key=value parameters.
 * The constructor splits the parameter section into a dictionary. One string property and two
 * integer properties read from that dictionary and write to it. Each setter calls UpdateText,
 * which rebuilds the whole text from the header and the current parameters. The integer values are
 * stored with a suffix that is removed again when read.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    public class _xx_____x__x_x__x__xxxx_ {
        /// <summary>
        /// The header is everything before the first occurrence of a marker, or the whole text when
        /// the marker is absent. It is recomputed from the current text on each read.
        /// </summary>
        public string ___xx___xx_xx_x_xxx_x___ { get { var index = _xx_xxxxxxxxx__xxx___x.IndexOf(Decode("\u0084\u008A", "Þú²\u001B\u0005RrþÍ®\u0015")); return index == -1 ? _xx_xxxxxxxxx__xxx___x : _xx_xxxxxxxxx__xxx___x.Remove(index); } }

        /// <summary>
        /// Stays the source of truth after construction. The text is rebuilt from it and never
        /// parsed again.
        /// </summary>
        private Dictionary<string, string> Parameters { get; set; }

        /// <summary>
        /// Reads the text, so the text must be assigned before this runs. Returns an empty
        /// dictionary when the opening marker is not found.
        /// </summary>
        private Dictionary<string, string> ParseParameters() {
            var result = new Dictionary<string, string>();

            var index = _xx_xxxxxxxxx__xxx___x.IndexOf(Decode("Û$", "ÑâíVBm\u0095£"));

            if (index == -1)
                return result;

            // Skips two characters from the marker's position to reach the parameter section.
            string parameterText = _xx_xxxxxxxxx__xxx___x.Substring(index + 2);
            if (parameterText.EndsWith(Decode("8", "*+°\u0016o"))) {
                parameterText = parameterText.Remove(parameterText.Length - 1);
            }

            // Keeps only pairs that split into exactly two parts, so pieces without '=' or with
            // more than one '=' are dropped. A repeated key makes Dictionary.Add throw.
            foreach (string pair in parameterText.Split(';')) {
                string[] parts = pair.Split('=');
                if (parts.Length == 2) {
                    result.Add(parts[0], parts[1]);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the stored value for its key, or null when that key is absent.
        /// </summary>
        public string __xxx_xxxx_____xx__x_x_x {
            get {
                if (Parameters.ContainsKey(Decode("sUOCT^?", ">k\u0001q¡íaåÎ\u008F")))
                    return Parameters[Decode("×É£¿¸º\u009B", "")];
                return null;
            }
            // Setting null removes the key. Any other value is added or overwritten, and then the
            // text is rebuilt.
            set {
                if (value == null) {
                    if (Parameters.ContainsKey(Decode("íÿõåòÄÕ", ""))) {
                        Parameters.Remove(Decode("öÖÂÜÙÝº", "r\u0094Z8ºf¡O±"));
                    }
                }
            else if (!Parameters.ContainsKey(Decode("", "ì\u0001§MN¿À\u009C\u00AD9%"))) {
                    Parameters.Add(Decode("\u009D\u008Fdzcwd", "¿á\u0094¼È!\u009DÑ+o`Ó"), value ?? "");
                } else {
                    Parameters[Decode("Óµ¯£´¾\u009F", "üf\u001D<\u0083")] = value ?? "";
                }

                UpdateText();
            }
        }
        /// <summary>
        /// Removes a trailing suffix before parsing, so a stored value such as "12" followed by the
        /// suffix reads as 12. Missing or unparsable text gives null.
        /// </summary>
        public int? ___xxxxx__x__x__xxx_x__ {
            get {
                if (Parameters.ContainsKey(Decode("\u000Bêîåð", ""))) {
                    var text = Parameters[Decode("\u008Ficz}", "")];
                    if (text.EndsWith(Decode("\u001F", "$§þ¤A\u0011Óít"))) {
                        text = text.Remove(text.Length - 1);
                    }

                    if (int.TryParse(text, out int number)) {
                        return number;
                    }
                }

                return null;
            }
            // Stores the number followed by the same suffix the getter removes, then rebuilds the
            // text.
            set {
                if (value == null) {
                    if (Parameters.ContainsKey(Decode("|{}TO", "j1;4A\u001D"))) {
                        Parameters.Remove(Decode("", "\u0091ZA4\u0005F"));
                    }
                }
            else if (!Parameters.ContainsKey(Decode("\u001C\u001B\u001Dôï", ""))) {
                    Parameters.Add(Decode("Z]_6!", "c\\\u00A0Ìæ'\u0087"), $"{value}" + Decode("Á", ""));
                } else {
                    Parameters[Decode("À×¡¸»", "gi2´5Hîq\u000BQ")] = $"{value}" + Decode("W", "");
                }

                UpdateText();
            }
        }
        /// <summary>
        /// Follows the same strip, parse and append-suffix pattern as the other integer property,
        /// under its own key.
        /// </summary>
        public int? __xx_xx______x_xx_______ {
            get {
                if (Parameters.ContainsKey(Decode("", ""))) {
                    var text = Parameters[Decode("", "Èh\u001Do\u0019")];

                    if (text.EndsWith(Decode("R", ""))) {
                        text = text.Remove(text.Length - 1);
                    }

                    if (int.TryParse(text, out int number)) {
                        return number;
                    }
                }

                return null;
            }
            set {
                if (value == null) {
                    if (Parameters.ContainsKey(Decode("", "`¡®\u000Cs\u001C"))) {
                        Parameters.Remove(Decode("]UOJh$63\u0006\0\u001B", "ý#EÂJAç\u0097B"));
                    }
                }
                else if (!Parameters.ContainsKey(Decode("", "úV M"))) {
                    Parameters.Add(Decode("", ""), $"{value}" + Decode("\u0098", "% \u0092\u0011ä.\u00AD\tGÀ?\u00AD"));
                }
                else {
                    Parameters[Decode("|jni\tCWP'/:", "")] = $"{value}" + Decode("Â", "");
                }

                UpdateText();
            }
        }
        /// <summary>
        /// Writes the header, then an opening separator, then each key, a delimiter and the value.
        /// The pieces are separated by another delimiter, and a closing string is appended. The
        /// setters rely on this to keep the text in step with the dictionary.
        /// </summary>
        private void UpdateText() {
            var builder = new StringBuilder();
            builder.Append(___xx___xx_xx_x_xxx_x___ + Decode("\u00A0®", ""));

            var isFirst = true;
            foreach (var parameter in Parameters)
            {
                if (!isFirst) builder.Append(Decode("î", ""));

                builder.Append(parameter.Key + Decode("7", "ªKé*¹¢]6") + parameter.Value);
                isFirst = false;
            }

            builder.Append(Decode("\r", "ñqîÖÐ¯º=\u0091"));

            _xx_xxxxxxxxx__xxx___x = builder.ToString();
        }

        /// <summary>
        /// Stores the text first, because ParseParameters reads it.
        /// </summary>
        public _xx_____x__x_x__x__xxxx_(string text)
        {
            _xx_xxxxxxxxx__xxx___x = text;
            Parameters = ParseParameters();
        }

        /// <summary>
        /// Only UpdateText changes this after construction.
        /// </summary>
        public string _xx_xxxxxxxxx__xxx___x { get; private set; }

        /// <summary>
        /// Uses the same char mixing as the other file: each char is XOR-ed with (seed + i * 7) %
        /// 255, seeded from the key's first four chars.
        /// </summary>
        private static string Decode(string text, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) { chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255)); } return new string(chars); }
    }
}
