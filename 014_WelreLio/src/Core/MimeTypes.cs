using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio.Core
{
    public partial class MimeTypes
    {
        private static readonly Dictionary<string, string> MimeTypesByExtension;
        /// <summary>
        /// Static method that will find the MIME type of the file based on it's
        /// extention.
        /// </summary>
        /// <param name="file">String that hold the path to the file.</param>
        public static string GetMimeType(string file)
        {
            if (file == null) {
                throw new ArgumentNullException(Decode("@\t$Iâ\"L", "@\t$Iâ\"L"));
            }
            string e = Path.GetExtension(file);
            string s;
            if (!string.IsNullOrEmpty(e) && MimeTypesByExtension.TryGetValue(e, out s))
            {
                return s;
            }
            return Decode("\r\u0003\níáì÷éÍÄÜ\u0096¯¤º°¨Î\u0099\u0085\u008Aefc", "8\u00156èÑ\u0095Ì®ã");
        }
        private static string Decode(string text, string key)
        {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = text.ToCharArray();
            for (int t = 0; t < s.Length; t++)
            {
                s[t] = (char)(s[t] ^ ((int)(e + t * 7) % 255));
            }
            return new string(s);
        }
    }
}
