using System.Collections.Generic;
using System.Text;

namespace Ixlerio.____x_xx____xxxxxx___x
{
    public class KeyValueString
    {
        public string _____xx__xxx_x__x__x_xxx { get { int index = _xx____xxxx_x_x_xxxx_.IndexOf(Unmask("go", "")); if (index == -1) { return _xx____xxxx_x_x_xxxx_; } return _xx____xxxx_x_x_xxxx_.Remove(index); } }

        private Dictionary<string, string> Parameters { get; set; }

        private Dictionary<string, string> ParseParameters()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            int start = _xx____xxxx_x_x_xxxx_.IndexOf(Unmask("bl", "zBºÉéàU"));
            if (start == -1)
            {
                return result;
            }
            string tail = _xx____xxxx_x_x_xxxx_.Substring(start + 2);
            if (tail.EndsWith(Unmask("Í", "Ð;\u0088Ur\u0019Ñ±C")))
            {
                tail = tail.Remove(tail.Length - 1);
            }
            foreach (string pair in tail.Split(new char[] { ';' }))
            {
                string[] parts = pair.Split(new char[] {'='});
                if (parts.Length == 2)
                {
                    result.Add(parts[0], parts[1]);
                }
            }
            return result;
        }

        public string _x_xx__x_x_xx______x_x { 
            get {
                if(Parameters.ContainsKey(Unmask("", "Á\u0081\u00A0\u008A;")))
                {
                    return Parameters[Unmask("pPHFW#0", "")];
                }
                return null;
            }
            set { 
                if(value == null)
                {
                    if(Parameters.ContainsKey(Unmask("Ö¶¢¼¹½\u009A", "")))
                    {
                        Parameters.Remove(Unmask("", "Cãó16\u009B¬\u0092\t<·K"));
                    }
                }
                else
                {
                    if(!Parameters.ContainsKey(Unmask("", "")))
                    {
                        Parameters.Add(Unmask("", "\u0089x\u0088eG"), value ?? "");
                    }
                    else
                    {
                        Parameters[Unmask("BB^0%1.", "\u0087X\u00158\u001B")] = value ?? "";
                    }
                }
                Rebuild();
            }
        }

        public int? _____xxxx_x_x__x_xx_xx { 
            get
            {
                if (Parameters.ContainsKey(Unmask("ÞÙÓÊ\u00AD", "\u0092\u0092L8Øq,lS(¬<")))
                {
                    string raw = Parameters[Unmask("½¸¼«\u008E", "Ò{\u00A0ÛÆo,")];
                    if (raw.EndsWith(Unmask("\u000E", "")))
                    {
                        raw = raw.Remove(raw.Length - 1);
                    }
                    if(int.TryParse(raw, out int number))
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
                    if (Parameters.ContainsKey(Unmask("x\u007FyPC", "")))
                    {
                        Parameters.Remove(Unmask("\u0006\u0011\u001Bòå", ""));
                    }
                }
                else
                {
                    if (!Parameters.ContainsKey(Unmask("", "")))
                    {
                        Parameters.Add(Unmask("ÒÅ×Î©", ""), $"{value}" + Unmask("`", ""));
                    }
                    else
                    {
                        Parameters[Unmask("\u0086\u0091dsf", "àÏ¼\u0084\u001D0¯'p&7")] = $"{value}" + Unmask("µ", "-mí=À¬\u0014");
                    }
                }
                Rebuild();
            }
        }

        private static string Unmask(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        public int? _xxxxx_xx____x_x__xx_xx_ {
            get
            {
                if (Parameters.ContainsKey(Unmask("íÅßÚ\u0098Ô¦£¶°«", "îwãO}\u0099dDÕR@\u0089")))
                {
                    string raw = Parameters[Unmask("", "ÜÔÂ÷BÇ\u0096ïL\n")];
                    if (raw.EndsWith(Unmask("0", "Ê3Á\u0080\r")))
                    {
                        raw = raw.Remove(raw.Length - 1);
                    }
                    if (int.TryParse(raw, out int number))
                    {
                        return number;
                    }
                }
                return null;
            }
            set
            {
                if(value == null)
                {
                    if(Parameters.ContainsKey(Unmask("zpdW\u0007Y]V!% ", "e\u008C3èõK¼½")))
                    {
                        Parameters.Remove(Unmask("", "Ú=ôèüy\u001DbæI"));
                    }
                }
                else
                {
                    if (!Parameters.ContainsKey(Unmask("", "Ð¢Îò}c,\u0097J\u008AD{k\u00A0ßö,")))
                    {
                        Parameters.Add(Unmask("\u007FwaT\nFPU$\"%", "\u0089\u001Bzëæ\u008C{e"), $"{value}" + Unmask("[", "\u0007«ñ\u0086"));
                    }
                    else
                    {
                        Parameters[Unmask("yqcV\u0004XRW\"$'", "\nÌMèé\u0003ÚvN")] = $"{value}" + Unmask("\u009E", "/ö2\u0096ù~P\u0015ªu");
                    }
                }
                Rebuild();
            }
        }

        private void Rebuild()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(_____xx__xxx_x__x__x_xxx + Unmask("W_", "ý/[ëÞ\t\u0095\roM"));
            bool first = true;
            foreach (KeyValuePair<string, string> entry in Parameters)
            {
                if (!first)
                {
                    builder.Append(Unmask("7", "P\u0014z-\u0089"));
                }
                builder.Append(entry.Key + Unmask("Ô", "\u0085Ä1n\u0087Ð«\n") + entry.Value);
                first = false;
            }
            builder.Append(Unmask("ÿ", "ý\u001CÙç¾\u0008óõqe"));
            _xx____xxxx_x_x_xxxx_ = builder.ToString();
        }

        public string _xx____xxxx_x_x_xxxx_ { get; private set; }

        public KeyValueString(string text)
        {
            _xx____xxxx_x_x_xxxx_ = text;
            Parameters = ParseParameters();
        }
    }
}
