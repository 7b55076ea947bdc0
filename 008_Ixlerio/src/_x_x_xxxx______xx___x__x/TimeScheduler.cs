/*
 * Wraps a URL whose tail carries a parameter section. The constructor stores the URL and parses
 * that section once into a dictionary, and the Uid, Effective and End properties read or edit its
 * entries. Each setter edits the dictionary and then calls RebuildUrl, which rewrites Url from
 * BaseUrl plus every entry, so Url follows Parameters only through these setters. Delimiters and
 * key names come from Decode at runtime.
 */
namespace Ixlerio._x_x_xxxx______xx___x__x
{
    public class TimeScheduler
    {
        /// <summary>
        /// Recomputed from the current Url on each read: the text before the first occurrence of
        /// the decoded delimiter, or all of Url when it is absent.
        /// </summary>
        public string BaseUrl
        {
            get
            {
                int index = Url.IndexOf(Decode("ÔÚ", ""));
                if (index == -1)
                {
                    return Url;
                }
                return Url.Remove(index);
            }
        }
        /// <summary>
        /// Filled once by the constructor and changed afterwards only by the property setters.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> Parameters { get; set; }
        /// <summary>
        /// Takes the text after a two-character marker, drops one trailing character when it
        /// matches the decoded ending, then splits on ';' and '='. Pieces without exactly one '='
        /// are skipped, so "a=1;b;c=2=3" keeps only a, and an empty query yields an empty
        /// dictionary. A repeated key makes Dictionary.Add throw.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> ParseParameters()
        {
            System.Collections.Generic.Dictionary<string, string> result = new System.Collections.Generic.Dictionary<string, string>();
            int start = Url.IndexOf(Decode("?\u0007", "a/¦ä\u0081F"));
            if (start == -1)
            {
                return result;
            }
            string query = Url.Substring(start + 2);
            if (query.EndsWith(Decode("d", "¶ñ¡õãÁ)`")))
            {
                query = query.Remove(query.Length - 1);
            }
            string[] array = query.Split(new char[]
            {
                ';'
            });
            for (int i = 0; i < array.Length; i++)
            {
                string[] pair = array[i].Split(new char[]
                {
                    '='
                });
                if (pair.Length == 2)
                {
                    result.Add(pair[0], pair[1]);
                }
            }
            return result;
        }
        /// <summary>
        /// The getter returns the stored value or null. The setter removes the entry when given
        /// null and otherwise adds or overwrites it.
        /// </summary>
        public string Uid
        {
            get
            {
                if (Parameters.ContainsKey(Decode("à÷ÁØÛ", "MÞ¦\u008FVã\"U\u0007")))
                {
                    return Parameters[Decode("", "")];
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    if (Parameters.ContainsKey(Decode("m\u007FuerDU", "ZåïÑYÚ:")))
                    {
                        Parameters.Remove(Decode("qSIAV 1", "Oó\u001B¿í5\u0006î\u0001l\u0005±Ð÷ðs"));
                    }
                }
                else if (!Parameters.ContainsKey(Decode("÷éÃßØÚ»", "3ÛL=<\u0088ÎY¤Ëä")))
                {
                    Parameters.Add(Decode("é²", "Ñ:éôñ\u0092¡i\u001E»s"), value ?? "");
                }
                else
                {
                    Parameters[Decode("¢ÏÆ", "¹ø`Ñyé¹Yø\u0019÷")] = (value ?? "");
                }
                // The URL is rebuilt even when a null assignment found nothing to remove.
                RebuildUrl();
            }
        }
        /// <summary>
        /// The getter strips one trailing character when it matches the decoded ending, then parses
        /// the rest; a missing entry or text that is not an integer, such as "12x", gives null. The
        /// setter stores the number followed by a one-character suffix.
        /// </summary>
        public System.Nullable<int> Effective
        {
            get
            {
                if (Parameters.ContainsKey(Decode("à÷ÁØÛ", "®\\y\u0013éq\u0004")))
                {
                    string text = Parameters[Decode("\u0097âARW", ";\rÃá\u000EzP4")];
                    if (text.EndsWith(Decode("b", "Éòpäî¿Ù")))
                    {
                        text = text.Remove(text.Length - 1);
                    }
                    int number;
                    if (int.TryParse(text, out number))
                    {
                        return new System.Nullable<int>(number);
                    }
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    if (Parameters.ContainsKey(Decode("dsE\\G", "b")))
                    {
                        Parameters.Remove(Decode("åðÄÓÆ", "À<»Ù:v\u00057[W\u00AD"));
                    }
                }
                else if (!Parameters.ContainsKey(Decode("dsE\\G", "Ë+\u0015¬º½ .EÒ1L")))
                {
                    Parameters.Add(Decode("SBVM(", "tÇÊ÷Êkz\u008AS|XæHWÎê$U¨Û7Û*Û=Þ\u0084×M"), $"{value}" + Decode("Ç", "pÈg\u0017\u0088©~JY\u001FÆ)ZË©\u001E¤"));
                }
                else
                {
                    Parameters[Decode("\"", "kx\u0014ß·ÊÅ\u0087J+K~\u00AD²\tÕ\u001B")] = $"{value}" + Decode("\u0089", "Æ¥\u0095÷F\u0017");
                }
                // Rebuilding keeps Url in step with the edited dictionary.
                RebuildUrl();
            }
        }
        /// <summary>
        /// Same pattern as Effective: the getter strips a one-character ending and then parses, and
        /// the setter writes the number plus a one-character suffix before rebuilding.
        /// </summary>
        public System.Nullable<int> End
        {
            get
            {
                if (Parameters.ContainsKey(Decode("", "¼×$¸¬p1\u0086)Dôß")))
                {
                    string text = Parameters[Decode("nDP[\u001BU!\"51\u0014", "")];
                    if (text.EndsWith(Decode("§", "ºË5\u001Cþ")))
                    {
                        text = text.Remove(text.Length - 1);
                    }
                    int number;
                    if (int.TryParse(text, out number))
                    {
                        return new System.Nullable<int>(number);
                    }
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    if (Parameters.ContainsKey(Decode("\u0088asf4HBGRT7", "\u0086¹kQT")))
                    {
                        Parameters.Remove(Decode("pnjm\rOK\\[+>", "µöD\u0013fIôÐ\u0003ét"));
                    }
                }
                else if (!Parameters.ContainsKey(Decode("Ì»ÒºÈ½·´Ó\u00983ÒéðÎïÈôîæ·öäá¸è¥«", "y\u000Fã]\u009E¡÷&'V\u0003z¼")))
                {
                    Parameters.Add(Decode("§¡¾½·±", ""), $"{value}" + Decode("\u000B", "UwÒÛ\u0095\u0007>=")
                    );
                }
                else
                {
                    Parameters[Decode("ÊÒÓÓÇÀÍÍ", "öojZCÄ")] = $"{value}"
                        + Decode("\n", "");
                }
                RebuildUrl();
            }
        }
        /// <summary>
        /// Writes BaseUrl, an opening text, the entries joined by a separator with each key and
        /// value joined by a one-character joiner, and a closing text. Entries appear in the
        /// dictionary's enumeration order, which need not match the original text. With no entries,
        /// only BaseUrl and the opening and closing text remain.
        /// </summary>
        private void RebuildUrl()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // BaseUrl is derived from Url, so it is read here while Url still holds the old value,
            // before the assignment at the end replaces it.
            builder.Append(BaseUrl + Decode(">\0", ">\0"));
            bool first = true;
            foreach (System.Collections.Generic.KeyValuePair<string, string> pair in Parameters)
            {
                if (!first)
                {
                    builder.Append(Decode("\u001B", "A\u0008Â\u0014r"));
                }
                builder.Append(pair.Key + Decode("0", "") + pair.Value);
                first = false;
            }
            builder.Append(Decode("¹", "\u0008\u0089§dN"));
            Url = builder.ToString();
        }
        public string Url { get; private set; }
        /// <summary>
        /// url must be non-null, because ParseParameters calls IndexOf on it at once.
        /// </summary>
        public TimeScheduler(string url)
        {
            Url = url;
            Parameters = ParseParameters();
        }
        /// <summary>
        /// Same routine as in CodeMatcher: it XORs each char with (seed + i*7) % 255, and the key
        /// must have at least four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
