/*
 * Wraps a string holding a base part followed by an optional parameter section of key and value
 * pairs, and exposes one text and two integer parameters. The constructor parses the section into
 * a private dictionary once. Each setter edits that dictionary and then calls Rebuild, which
 * rewrites Value from BaseValue and the dictionary, so Value and the dictionary stay in step only
 * through these setters.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Ixlerio.Content
{
    public class ParameterizedValue
    {
        public string BaseValue
        {
            get
            {
                // Everything before the first marker is the base; with no marker the whole Value
                // is returned.
                int num = Value.IndexOf(Decode("\u0086\u0088", "LQ~\u0089Bô"));
                if (num == -1)
                {
                    return Value;
                }
                return Value.Remove(num);
            }
        }

        private Dictionary<string, string> Parameters
        {
            get;
            set;
        }

        /// <summary>
        /// Takes the text two characters past the marker, drops one trailing closing character if
        /// present, then splits on ';' and each piece on '='. Only pieces with exactly one '=' are
        /// kept, so empty pieces and values containing '=' are skipped; a section reading
        /// a=1;b=2;c=x=y yields a=1 and b=2. A repeated key makes Dictionary.Add throw.
        /// </summary>
        private Dictionary<string, string> ParseParameters()
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            int num = Value.IndexOf(Decode("Ù&", "ZM:\u0019w \u0007y¬B"));
            if (num == -1)
            {
                return dictionary;
            }
            string text = Value.Substring(num + 2);
            if (text.EndsWith(Decode("µ", "×P¾ª«\u009FÑdvE")))
            {
                text = text.Remove(text.Length - 1);
            }
            string[] array = text.Split(new char[]{';'});
            foreach (string text2 in array)
            {
                string[] array2 = text2.Split(new char[]{'='});
                if (array2.Length == 2)
                {
                    dictionary.Add(array2[0], array2[1]);
                }
            }
            return dictionary;
        }

        public string TextParameter
        {
            get
            {
                if (Parameters.ContainsKey(Decode("", "\u009E&ô¦ið»é")))
                {
                    return Parameters[Decode("tTLB[_<", "³²'\u008DD")];
                }
                return null;
            }
            // A non-null value adds or overwrites the entry and null removes it; either way Value
            // is rebuilt, even when nothing changed.
            set
            {
                if (value != null)
                {
                    if (!Parameters.ContainsKey(Decode("\u009A\u008Aay~xY", "mµW{Ë\u0087ýÂ")))
                    {
                        Parameters.Add(Decode("JZVH-)6", ""), value ?? "");
                    }
                    else
                    {
                        Parameters[Decode("", "¹B´\"@C\u0018")] = value ?? "";
                    }
                }
                else if (Parameters.ContainsKey(Decode("ääüÒËÏÌ", "")))
                {
                    Parameters.Remove(Decode("åçýíÊÌÍ", ""));
                }
                Rebuild();
            }
        }

        public int? FirstNumber
        {
            // Strips one trailing suffix character before parsing, so the text the setter stores
            // reads back as the same number; a missing key or unparsable text yields null.
            get
            {
                if (Parameters.ContainsKey(Decode("åðÄÓÆ", "")))
                {
                    string text = Parameters[Decode("buG^Y", "qºX\u0090s\u0084Þ")];
                    if (text.EndsWith(Decode("u", "")))
                    {
                        text = text.Remove(text.Length - 1);
                    }
                    if (int.TryParse(text, out int result))
                    {
                        return result;
                    }
                }
                return default(int?);
            }
            // Stores the number's text with a one-character suffix appended, so 12 becomes "12"
            // followed by that suffix; null removes the entry.
            set
            {
                if (value.HasValue)
                {
                    if (!Parameters.ContainsKey(Decode("º½¿\u0096\u0081", "")))
                    {
                        Parameters.Add(Decode("µ\u00A0´£¶", "7,çw:'LI"), $"{value}" + Decode("\u008C", "\u000C-H{¾\u008B'"));
                    }
                    else
                    {
                        Parameters[Decode("", "Ç|\n\u001Bö[\u009D2ê")] = $"{value}" + Decode("\u0001", "y\u0095ðq×\u000FV>!");
                    }
                }
                else if (Parameters.ContainsKey(Decode("H/) 3", "um\u001D?;:£")))
                {
                    Parameters.Remove(Decode("tculw", "!GÅÔ¾\u0019×\u0089¼8"));
                }
                Rebuild();
            }
        }

        public int? SecondNumber
        {
            // Parsed like FirstNumber: one trailing character is stripped, then int.TryParse is
            // tried, otherwise null.
            get
            {
                if (Parameters.ContainsKey(Decode("qikn\u000C@J_Z,?", "")))
                {
                    string text = Parameters[Decode("", "")];
                    if (text.EndsWith(Decode("Â", "äPî\u008Eü½gOW\u0084ç")))
                    {
                        text = text.Remove(text.Length - 1);
                    }
                    if (int.TryParse(text, out int result))
                    {
                        return result;
                    }
                }
                return default(int?);
            }
            // Appends a one-character suffix to the number's text, removes the entry on null, and
            // rebuilds Value in both cases.
            set
            {
                if (value.HasValue)
                {
                    if (!Parameters.ContainsKey(Decode("ûóåÐ\u0086ÚÜ©\u00A0¦¡", "¾&\u0006¤vçY\u009B\u001B")))
                    {
                        Parameters.Add(Decode("÷ïéì²ÎÈÝÜª½", ";Ð{û\u00A0HcË\u007F"), $"{value}" + Decode("R", ""));
                    }
                    else
                    {
                        Parameters[Decode("|jni\tCWP'/:", "")] = $"{value}" + Decode("9", "8bÍàþFQï\u0005\u0017\u007FÝ'");
                    }
                }
                else if (Parameters.ContainsKey(Decode("ÑÉËÎì\u00A0ª¿º\u008C\u009F", "ÈÍMÁZxdq\u0012")))
                {
                    Parameters.Remove(Decode("ÑÉËÎì\u00A0ª¿º\u008C\u009F", "ÈÍMÁZxdq\u0012"));
                }
                Rebuild();
            }
        }

        /// <summary>
        /// BaseValue is read from the old Value before it is overwritten, so the base survives.
        /// Pairs follow the dictionary's enumeration order, which .NET does not guarantee to match
        /// parse order. An empty dictionary still yields the base plus the opening marker and the
        /// closing character.
        /// </summary>
        private void Rebuild()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(BaseValue + Decode("_§", ""));
            bool flag = true;
            foreach (KeyValuePair<string, string> item in Parameters)
            {
                if (!flag)
                {
                    stringBuilder.Append(Decode("\u0084", ""));
                }
                stringBuilder.Append(item.Key + Decode("Ä", "") + item.Value);
                flag = false;
            }
            stringBuilder.Append(Decode("ò", ""));
            Value = stringBuilder.ToString();
        }

        /// <summary>
        /// After construction, only Rebuild changes this.
        /// </summary>
        public string Value
        {
            get;
            private set;
        }

        /// <summary>
        /// A null value throws when ParseParameters calls IndexOf on it.
        /// </summary>
        public ParameterizedValue(string value)
        {
            Value = value;
            Parameters = ParseParameters();
        }

        /// <summary>
        /// Uses the same character-by-character XOR as the Decode in InlineSpanReplacer; the key
        /// must have at least four characters.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
