/*
 * Wraps a raw string made of a base part and an optional parameter section, parses that section
 * into a dictionary once at construction, and exposes typed accessors for three entries. Each
 * setter edits the dictionary and then calls Rebuild, which regenerates Raw from BaseValue and the
 * entries, keeping Raw and Parameters in step. BaseValue is recomputed from Raw on every read
 * rather than stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSharpMath.SkiaSharp;
using HtmlAgilityPack;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx
{
    public class CorrectionData
    {
        public string BaseValue
        {
            get
            {
                // Everything before the first occurrence of the delimiter is the base part;
                // without the delimiter the whole raw string is returned.
                int index = Raw.IndexOf(Decrypt("7?", ")âÀGÏé\x0090\x000EP"));
                if (index == -1)
                    return Raw;
                else
                    return Raw.Remove(index);
            }
        }
        
        /// <summary>
        /// Filled by ParseParameters in the constructor and afterwards changed only through the
        /// setters, each of which rebuilds Raw.
        /// </summary>
        private Dictionary<string, string> Parameters
        {
            get;
            set;
        }
        
        private Dictionary<string, string> ParseParameters()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            
            // Without the marker the result is an empty dictionary; otherwise Substring(start + 2)
            // skips the two-character marker.
            int start = Raw.IndexOf(Decrypt("îð", "|Ì\x009CçÞ\x0011"));
            
            if (start == -1)
                return parameters;
            
            string query = Raw.Substring(start + 2);
            // One trailing terminator character is dropped before splitting.
            if(query.EndsWith(Decrypt("¹", "")))
                query = query.Remove(query.Length - 1);
            
            // A piece without exactly one '=' is skipped, so "a=1;b;c=2=3" yields only a → 1,
            // while a repeated key makes Dictionary.Add throw ArgumentException.
            foreach (string pair in query.Split(';'))
            {
                string[] parts = pair.Split('=');
                if (parts.Length == 2)
                    parameters.Add(parts[0], parts[1]);
            }
            
            return parameters;
        }
        
        public string Identifier
        {
            get
            {
                if (Parameters.ContainsKey(Decrypt("ffrlIMJ", "óQ³\x0010¡®2;ßºeP")))
                    return Parameters[Decrypt("}oEUBTE", "")];
                else 
                    return null;
            }
            set
            {
                // Null removes the entry and any other value adds or overwrites it; Rebuild
                // rewrites Raw in every case, even when nothing changed.
                if (value == null)
                {
                    if (Parameters.ContainsKey(Decrypt("×É£¿¸º\x009B", "")))
                        Parameters.Remove(Decrypt("ÇÙÓÏ¨ª«", ""));
                }
                    
                else if (!Parameters.ContainsKey(Decrypt("V6\"<9=\x001A", "")))
                    Parameters.Add(Decrypt("", "1\x00ADG²Ú%Ô:"), value ?? "");
                    
                else
                    Parameters[Decrypt("~nzTAUB", "ßS³*\x001B{")] = value ?? "";
                    
                Rebuild();
            }
        }
        
        public int? FirstValue
        {
            get
            {
                if(Parameters.ContainsKey(Decrypt(" 7\x0001\x0018\x001B", "<\x0012;Í(aÝ\x007FS")))
                {
                    // A one-character suffix is stripped before parsing, and text that still fails
                    // int.TryParse yields null instead of an error.
                    string text = Parameters[Decrypt("íÈÌÛÞ", "{èPåö\x001A\x0001")];

                    if (text.EndsWith(Decrypt("ä", "")))
                        text = text.Remove(text.Length - 1);

                    if(int.TryParse(text, out int number))
                        return number;
                }
                
                return null;
            }
            set
            {
                // The number is stored with a one-character suffix after its digits, which the
                // getter strips again.
                if (value == null)
                {
                    if (Parameters.ContainsKey(Decrypt("\x007FfriL", "!\nÖ\x0006?²P#T")))
                        Parameters.Remove(Decrypt("\x000Eéãúý", "öÐõ»ÒæØ\x008DaÜ"));
                }
                    
                else if (!Parameters.ContainsKey(Decrypt("4#5,7", "\x000EêàißÔ}¤ì")))
                    Parameters.Add(Decrypt("g~zQD", "_Ú7\x009Eµþ\x001FÑi:Ú"), $"{value}" + Decrypt("D", "G\x007Fñ{\x0002Gìj#fÓ"));
                    
                else
                    Parameters[Decrypt("ÆÑÛ²¥", "ý}Iì\t\u001C9Ð\u008D")] = $"{value}" + Decrypt("e", "ïBÙ\t*(");
                
                Rebuild();
            }
        }
        
        public int? SecondValue
        {
            get
            {
                if(Parameters.ContainsKey(Decrypt("", "§\x0017=êZ\x0081òà¥s?¦\x0087")))
                {
                    string text = Parameters[Decrypt("", "")];

                    if (text.EndsWith(Decrypt("6", " \u008AMN\u0080÷~M")))
                        text = text.Remove(text.Length - 1);

                    if(int.TryParse(text, out int number))
                        return number;
                }
                
                return null;
            }
            set
            {
                if (value == null)
                {
                    if (Parameters.ContainsKey(Decrypt("", "\x0090·¿/Ø\x0083Xw!ßi|A\x0013G\x0019X")))
                        Parameters.Remove(Decrypt("", ""));
                }
                    
                else if (!Parameters.ContainsKey(Decrypt("\x0001\x0019ûþ¼ðúÏÊÜÏ", "x>æ×Ô")))
                    Parameters.Add(Decrypt("", "Ü¼Þ¸p\x0090µm"), $"{value}" + Decrypt("Ç", "Qu\rãO¯\x0092"));
                    
                else
                    Parameters[Decrypt("", "")] = $"{value}" + Decrypt("F", "qrëf]ú)ü\x0012cÙ");
                    
                Rebuild();
            }
        }   
      
        /// <summary>
        /// Writes the base part, an opening marker, each entry as key, marker and value joined by a
        /// separator in dictionary enumeration order, then a closing marker. BaseValue is read
        /// before Raw is reassigned because it is derived from Raw; with no entries the markers are
        /// still written.
        /// </summary>
        private void Rebuild()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            
            builder.Append(BaseValue +  Decrypt("\x0094\x009A", "·\n7¾µ\x0094.\x0018|²\x00037£iu"));
            
            bool first = true;
            
            foreach (KeyValuePair<string, string> pair in Parameters)
            {
                if (!first)
                    builder.Append(Decrypt("Î", "\x0097¯P^78F"));
                
                builder.Append(pair.Key + Decrypt("æ", "Oèu.]2§AÖÌà") + pair.Value);
                first = false;
            }
            
            builder.Append(Decrypt("®", "\x001EØ0cØgM\x008C"));
            Raw = builder.ToString();
        }
        
        public string Raw
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Raw must be set before ParseParameters runs, since parsing reads it.
        /// </summary>
        public CorrectionData(string raw)
        {
            this.Raw = raw;

            Parameters = ParseParameters();
        }
        
        /// <summary>
        /// Sums the key's first four characters into a seed and XORs character i with (seed + 7i)
        /// mod 255; a key sum of 300 gives masks 45, 52 and 59 for the first three characters, and
        /// applying it twice with one key returns the input.
        /// </summary>
        private static string Decrypt(string data, string key)
        {
            char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
            char[] chars = data.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = ((char) (chars[i] ^ ((seed + (i * 7)) % 255)));
            }

            return new string(chars);
        }
    }
}
