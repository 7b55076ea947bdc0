/*
 * Wraps a text value made of a head and an optional list of key=value pairs separated by ';', and
 * parses the pairs into a dictionary once, in the constructor. After that the dictionary, not the
 * text, is the source for edits. Each property setter changes the dictionary and then calls
 * Rebuild, which writes the head, the pairs and a closing marker back into the text. String
 * literals used as markers, separators and keys all pass through Decode before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
    public class _xx_x___xx_x_xxxx__x_xx
    {
        public string _xxx_x_____x_x__xxx__x__
        {
            get
            {
                // With no separator the whole text is returned; otherwise only what comes before
                // the first separator.
                int separatorIndex = ______xxxxx__xx___xx___x.IndexOf(Decode("\u0095\u0099", ""));
                if (separatorIndex == -1)
                    return ______xxxxx__xx___xx___x;
                return ______xxxxx__xx___xx___x.Remove(separatorIndex);
            }
        }

        /// <summary>
        /// Filled once by the constructor, changed by the property setters and written back into
        /// the text by Rebuild.
        /// </summary>
        private Dictionary<string, string> Parameters { get; set; }
        private Dictionary<string, string> ParseParameters()
        {
            var parameters = new Dictionary<string, string>();
            // With no start marker the dictionary stays empty; startIndex + 2 skips past the
            // two-character marker.
            int startIndex = ______xxxxx__xx___xx___x.IndexOf(Decode("Ù&", ""));
            if (startIndex == -1)
                return parameters;
            string parameterText = ______xxxxx__xx___xx___x.Substring(startIndex + 2);
            // Only one trailing character is removed, and only when it matches.
            if (parameterText.EndsWith(Decode("T", "")))
                parameterText = parameterText.Remove(parameterText.Length - 1);
            foreach (string pair in parameterText.Split(new char[] { ';' }))
            {
                // Only pieces with exactly one '=' are kept, so 'a=1' becomes a pair while 'a' or
                // 'a=1=2' is dropped; a repeated key makes Dictionary.Add throw ArgumentException.
                string[] keyAndValue = pair.Split(new char[] { '=' });
                if (keyAndValue.Length == 2)
                    parameters.Add(keyAndValue[0], keyAndValue[1]);
            }
            return parameters;
        }

        public string _x_x__x___xx_x_xx_____xx
        {
            get
            {
                // Returns null when the key is absent.
                if (Parameters.ContainsKey(Decode("K]WK,&7", "\u0007V7\u008Fì¦9Ødr-J")))
                    return Parameters[Decode("\u009E\u008Eeubte", "}\u0083Ì$á\u008Cn")];
                else
                    return null;
            }

            set
            {
                // A null value removes the key if present, and any other value adds or overwrites
                // it; every path ends in Rebuild so the text matches the dictionary.
                if (value == null)
                {
                    if (Parameters.ContainsKey(Decode("ÅÇÝÍª¬\u00AD", "\u0086¿\u00A0Ã~üß~{\u000BÀýøR")))
                        Parameters.Remove(Decode("uWM]Z\\=", ""));
                }
                else if (!Parameters.ContainsKey(Decode("ææòìÉÍÊ", "yøOÇ\u001A Ð®¾B7")))
                    Parameters.Add(Decode("øèÀÞßÛ¸", ":±Ibaîú\u000Fd"), value ?? "");
                else
                    Parameters[Decode("JZVH-)6", "\u001Eén®¯Ãì\u0011")] = value ?? "";
                Rebuild();
            }
        }

        /// <summary>
        /// XORs each character with (s + 7k) % 255, where s is the sum of the key's first four
        /// characters and k is the index. The key needs at least four characters or indexing
        /// throws. For a key whose first four characters sum to 400, index 2 is XORed with (400 +
        /// 14) % 255 = 159. Applying it twice with the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char xor1 = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] arr1 = text.ToCharArray();
            for (int k = 0; k < arr1.Length; k++)
                arr1[k] = (char)(arr1[k] ^ ((xor1 + k * 7) % 255));
            return new string(arr1);
        }

        public int? _xx_x_x_xxx__xxx_____xx_
        {
            get
            {
                // One trailing suffix character is stripped before parsing; a missing key and text
                // that TryParse rejects both yield null.
                if (Parameters.ContainsKey(Decode("", "_|\u001Bæ¥Ã,v>Gjç")))
                {
                    var rawValue = Parameters[Decode("M(,;>", "")];
                    if (rawValue.EndsWith(Decode("F", "ý_\u000FÉÚùcu\\J")))
                        rawValue = rawValue.Remove(rawValue.Length - 1);
                    int x;
                    bool successful = int.TryParse(rawValue, out x);
                    if (successful)
                        return x;
                }
                return null;
            }
            set
            {
                // Null removes the key; otherwise the number is formatted with string.Format and a
                // one-character suffix is appended, so 12 is stored as '12' followed by that
                // suffix.
                if (!value.HasValue)
                {
                    if (Parameters.ContainsKey(Decode("VAKBU", "v\u0096MÆdqAUC\\î")))
                        Parameters.Remove(Decode("at@_Z", ""));
                }
                else if (!Parameters.ContainsKey(Decode("Î©£º½", "°\r¶E")))
                    Parameters.Add(Decode("ÂÕ§¾¹", "±§!;\u008E\u009D"), string.Format("{0}", value) + Decode("²", ""));
                else
                    Parameters[Decode("\0\u0017áøû", "²Cì\u0094Qè°¬ü")] = string.Format("{0}", value) + Decode("\u0001", "\u0082À%\tÅ\u000Fv");
                Rebuild();
            }
        }

        public int? __xxxxxxx___xxx__x_xxx__
        {
            get
            {
                // Same parse rule as the property above: strip one trailing character, then
                // TryParse, with null on absence or failure.
                if (Parameters.ContainsKey(Decode("", "Á¦\u0013dûeÝ")))
                {
                    var rawValue = Parameters[Decode("drfQ\u0001[_(/'\"", "5¶ÊYsùR2q?$")];
                    if (rawValue.EndsWith(Decode("¡", "")))
                        rawValue = rawValue.Remove(rawValue.Length - 1);
                    int x;
                    bool successful = int.TryParse(rawValue, out x);
                    if (successful)
                        return x;
                }
                return null;
            }
            set
            {
                if (!value.HasValue)
                {
                    if (Parameters.ContainsKey(Decode("TBVA\u0011+/8?7\u0012", "")))
                        Parameters.Remove(Decode("", "¨¯M\u0017\u0091ù{ã÷"));
                }
                else if (!Parameters.ContainsKey(Decode("ZPD7g9=6\u0001\u0005\0", "Ý\u0095\u0091)ïí¡#®d>-\u0006")))
                    Parameters.Add(Decode("", ""), string.Format("{0}", value) + Decode("¡", ""));
                else
                    Parameters[Decode("[SE0f:<\t\0\u0006\u0001", "Ñ\rõZg")] = string.Format("{0}", value) + Decode("¡", "ÝÕu¨\u0019?'");
                Rebuild();
            }
        }

        /// <summary>
        /// The head is read through its property before the text is overwritten, because that
        /// property derives from the current text. Pairs follow in the dictionary's enumeration
        /// order, with a separator before every pair except the first, and a closing marker ends
        /// the text.
        /// </summary>
        private void Rebuild()
        {
            var builder = new StringBuilder();
            builder.Append(_xxx_x_____x_x__xxx__x__ + Decode("\u0094\u009A", ""));
            var isFirst = true;
            foreach (var parameter in Parameters)
            {
                if (!isFirst)
                    builder.Append(Decode(">", "ÇÝ.1<\u008DÍ3;\u0096"));
                builder.Append(parameter.Key + Decode(")", "w\u0016y\r") + parameter.Value);
                isFirst = false;
            }
            builder.Append(Decode("ó", "Ö#\u008CQ<Ý\"à"));
            ______xxxxx__xx___xx___x = builder.ToString();
        }

        /// <summary>
        /// Set only by the constructor and Rebuild.
        /// </summary>
        public string ______xxxxx__xx___xx___x { get; private set; }

        /// <summary>
        /// The text must be assigned before ParseParameters, which reads it; a null text makes that
        /// parse throw.
        /// </summary>
        public _xx_x___xx_x_xxxx__x_xx(string text)
        {
            ______xxxxx__xx___xx___x = text;
            Parameters = ParseParameters();
        }
    }
}
