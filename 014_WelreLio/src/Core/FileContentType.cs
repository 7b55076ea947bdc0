/*
 * Maps a file path's extension to a content-type string through a static dictionary lookup. If the
 * path has no extension, or the extension is not a key, it returns a fallback string built by
 * Decode. A null path throws ArgumentNullException, and that exception's parameter name also comes
 * from Decode.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Core
{
    public partial class FileContentType
    {
        /// <summary>
        /// Lookup is exact and case-sensitive, since the dictionary uses the default comparer and
        /// the raw GetExtension result, dot included. Decode sums the first four key chars into a
        /// seed that wraps at 65536, so a key shorter than four chars throws. Each char is XORed
        /// with (seed + 7i) % 255; for example, seed 100 gives masks 100, 107, 114, and every mask
        /// stays in 0..254.
        /// </summary>
        private static readonly Dictionary<string, string> ContentTypes = new Dictionary< string, string> { { "¶5;{f\a", "ç+.mflx\a" }, { "$1v¢", "ç+.ª\"" }, { "-¼s·¢", "ç+.\u0082\"" }, { "*7n£", "ç+.h" }, { "' 9", "ç+.\u007f\u0005v" }, { "-¼s·¢9", "ç+.\u0082\"\u0005v" }, { "&\0:", "ç+.`\u0001}" }, { " \u008D%;¿", "ç+.\t \u007f{&" }, { " \u008D%<¾", "ç+.\t \u007f{,\u0013" }, { "\u0096»Û±ôÑÆº", "ç+.\u0014¯µÇ×ò\u009fµª\u008B" }, { "3µ8Îø", "ç+.º\u0087ÈÏ" }, { "0¶$", "ç+.q\u0085s" }, { " 5;¤", "ç+.t\u001Ek\u0088" }, { "4¼RÝû", "ç+\"kîè¢á\u0096¨" }, { "$,;u¤ä\u008D\u0084", "ç+\"k@&êÜª³Å" }, { "$,;x¥ä\u008D\u0084", "ç+\"k@&êÜª³Å" }, { "$,;~§ú", "ç+\"k@&ï¬½©³" }, { "$,;~§õ", "ç+\"k@&ï¬½©³" }, { "'º{°\u0086", "ç+f\u0010Ï¬«½\u0010" }, { "5¸Q¢ÿÿÃ\u00AD", "ç+f3¨¶ÅÉæúæô¾" }, { "ÿâz¥âÒ­\u0080", "ç+f3¨¶ÅÉæúæô¾" }, { "(7$±å", "ç+Hï÷³ÏÕ" }, { "(7:°å", "ç+Hï÷¯ÍÑ" }, { "0¶Yµïÿñ", "ç+l´°ÓèúÊùðç" }, { "6¾{Ó±âÁÁ£", "ç+lðêÃë¦\u0087°\u0087" }, { "2³T³",  "ç,ü\u007fÊ¦ß" }, { "*¼",  "ç,ü\u007fÊ¦ß" }, { "¤â T¥ä\u008D",  "ç,â5¯½Óê\u009eõÿÙ" }, { "ÿúz²çÊ¨", "ç,â5¯½Óê\u009eõÿÙ" }, { "$,:w§ß",  "ç<\\S³§£¹§î" }, { "-µf´ÿÿññ", "ç<ñpÛÔ¨°¡½×Ê" }, { "9²l°ÿÑ­", "ç<.»¶ÙÖ¡¥è" } }; public static string GetContentType(string filePath) { if (filePath == null) { throw new ArgumentNullException(Decode("ç×\u008D¤²ÍÒ", "'d\u000E@ýóãr")); }  string extension = System.IO.Path.GetExtension(filePath); if(!string.IsNullOrEmpty(extension) && ContentTypes.TryGetValue(extension, out string contentType)) return contentType; return Decode("£¹\u00A0»·\u0086\u008D\u0087\u0093mg?x}QIG\u00172<=3<\t", "$qx.\u0019¶ìßòöã"); } private static string Decode(string value, string key) { char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = value.ToCharArray(); for (int i = 0; i < chars.Length; i ++) { chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255); } return new string(chars); }
    }
}
