/*
 * Maps file names and extension keys to content-type strings using two case-insensitive lookup
 * tables, built once when the class is first used from pairs of encoded strings passed through
 * Decode. GetContentType takes the extension from a file name with Path.GetExtension and looks it
 * up in the first table, falling back to a decoded default. GetContentTypeFromExtension looks its
 * argument up unchanged in the second table and returns an empty string on a miss. Both public
 * methods reject null input before any lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public partial class ContentTypes
    {
        /// <summary>
        /// Keys carry their leading dot because Path.GetExtension returns the dot, and the
        /// OrdinalIgnoreCase comparer lets ".PDF" or ".Pdf" find the ".pdf" entry. Values are
        /// decoded once during static initialization. A collection initializer calls Add, so a
        /// repeated key would throw and fail the type's initialization.
        /// </summary>
        private static readonly Dictionary<string, string> ContentTypesByExtension =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { ".txt", Decode("ÜìÀò¡êû", "ÊøÈÏ") },
                { ".pdf", Decode("°//:+", "Ç\"1\"U") },
                { ".jpg", Decode("ØñÄö", "¨¢¢\u009E") },
                { ".jpeg", Decode("zd\\_q`j", "þ°") },
                { ".png", Decode("=./,.", "¶\u0082Ã\u0083") },
                { ".gif", Decode("2+9Â¯\u009B", "¸Í'E¼Ê") },
                { ".doc", Decode("Ú²³ã", "\u0002]óN") },
                { ".docx", Decode("ÐÓ¢¢¢Î", "±Òë§Ú5") },
                { ".ppt", Decode("\t\u000b-\"\"`", "øÜDÍß") },
                { ".pptx", Decode("òôþ®ó½", "ÆÁÜ¡,\\") },
                { ".mp3", Decode("Ì½Úü¯", "û\u0007×w\0|") },
                { ".mp4", Decode("Ç¼ÝÈíý", "²\u008bÍè£±") },
                { ".xlsx", Decode("ªÚÒè×", "ó\u0086³ÖàÐ") },
                { ".xls", Decode("\u0080\u0003ü¹}", "Ö«ÅÕÙ") },
                { ".csv", Decode("ÿ±ê¶", "ÔÝê¼") },
                { ".md", Decode("\u0002.ä½", "¡ÝH½#") },
                { ".wav", Decode("c'H'f", "g.Ú$N") },
                { ".m4a", Decode("Í½Ô³Ê", "®âùÔ÷") },
                { ".json", Decode("^IWCMi", "Üüî¢Ø(") },
                { ".xml", Decode("I8SU", "Çÿº©\u007F") },
                { ".html", Decode("b]ifbK", "¯Üý\u008bÞ\0") },
                { ".htm", Decode("§3#\u001b¬", "Gö*a?") },
                { ".yaml", Decode("ôäÑÝÆÔ", "ÂÆ½±©\u0094") },
                { ".yml", Decode("¼¹õ©", "\u0081Ñ\u0081Ê\u008a") },
                { ".tif", Decode("éýêßì", "'\u0002r\0Ý") },
                { ".tiff", Decode("¹ÅôµÄß", "jq¹") },
                { ".ico", Decode("SPW5", "ë³áªÕ") },
                { ".bmp", Decode("¤Ý®_", "ç¸=ãñ") },
            };

        /// <summary>
        /// Gets the MIME content type for a given file name based on its extension.
        /// </summary>
        /// <param name="fileName">The name of the file including its extension.</param>
        /// <returns>The MIME content type or empty if not found.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the file name is null.</exception>
        public static string GetContentType(string fileName)
        {
            if (fileName == null)
            {
                throw new ArgumentNullException(Decode("GACSs%&7", ""));
            }

            // For "notes.v2.PDF" this yields ".PDF", since only the last dot counts, and that
            // matches the ".pdf" entry. A name without a dot, or one ending in a dot, yields an
            // empty string and skips the lookup.
            var extension = Path.GetExtension(fileName);
            if (!string.IsNullOrEmpty(extension) && ContentTypesByExtension.TryGetValue(extension, out var contentType))
            {
                return contentType;
            }

            return Decode("", "ÊøÈÏ");
        }

        /// <summary>
        /// Unlike the first table, the keys here are also decoded at initialization, and lookups
        /// against them ignore case. Because the initializer calls Add, two keys that decode to the
        /// same text under OrdinalIgnoreCase would make static initialization throw.
        /// </summary>
        private static readonly Dictionary<string, string> ContentTypesByKey =
           new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
           {
               { Decode("¤Ø¿", ""), Decode("·½æÒ", "æøÆõ®") },
               { Decode("}p\u007f", "ÍÛÅæÂ"), Decode("¡y\"÷;", "ß~C\x07") },
               { Decode("Rr\n}", "ùppP\\Y"), Decode("ç>:vW", "D¼íµ~") },
               { Decode("", ""), Decode("{ê©0|Ö÷øÈ", "ûÑÉÎ¢¤Â¨¡ ¬") },
               { Decode("o-ÓC¾Oì(U×\r£¡ú|Ò-þðò9²{h»d", "#\u0001Ó§É¹B\u009A\u0081÷®í\u008bùÉ{¸12«@"), Decode("ÑÛ®èóýÞÉË", "¿©®ØÎÁ®®\u009F¡\u0089") },
               { Decode("²ÓÜÒØ\u009Aó¹©£", "\u008Aë²·½µ³â\u0095â\u0087\u009E\u0091"), Decode("R?RLva[y*!\u0000>\u0002-\u001F4s<!t\u0001!-+ \b%9,\u0007\u0004&8*)2", "ÀOUqV6\\8\u00042rp@'B[ZDë¯Î¸\u00ad¿Ë±<åD\u0092é¡Ë\u000fG>è­ë\\Õ>¬lPÊfÈÆ") },
               { Decode("ñ¶ï·", ""), Decode(@"\király\király\király\király", "ãáÿô²Ú") },
               { Decode("W\u001cüGÆÈ", ""), Decode("Ý±Ë»©\n²\u0005¯æ\fPs\u0014úÕû_Ê", "Óý©ÖÁd£×©¸´ã>ÜG") },
               { Decode("ä|·á", ""), Decode("÷ûÆýþ£ù\0\u001d¬¼B4\u0017=§þS»ÇUÜøÆ", "\u0081´\u0089ÈÞÌùÜôL×O.j°üÏÀ^±¥\u0096ª\u0086«£g") },
               { Decode("ú¥ÂÏÐ£TÆé", ""), Decode("BG.\u001dc<RÿãßÌè", "Ó´èhOu÷È²ö¯á\u0007éE") },
               { Decode("ëh¼", ""), Decode("qÀó\båÍ-\u0098¼^#X2\u0094ÿç{ò´à", "\u00adäÐ¥Çb£»á©\u007fN+D\u0096Í\u008f\u009F)5\u0089Õ\0") },
               { Decode("µ¢Íâ", ""), Decode("U31=JJ\u0011E", "×rQÑ¨0É}\u0007\u007f") },
               { Decode("\u0004~{v}", ""), Decode("R_\u0016Jc", "¶\u0086-\"Ë¦") },
               { Decode("'LRO", ""), Decode("¾ÞùÎÓÊ\u008fÒ", "WÔÐ\u0081Ý/\n\u0082x°") },
               { Decode(",)¦£", ""), Decode("ÊÜârL`Þ", "m±üÛ©\u00069\u0099L") },
               { Decode("\u000fÙ£ÂÍ\u0091£è13.²¡ö4", "ÁðÀÍìùèY\u009CM_·ä£Í?9T£"), Decode("¥éå²å.á`â¦{æÕ©ó\\¨µì", "G¨Èÿ¦âöPÉð½Î\u0088\u0011\u0007¶\u009B\u0099²åé\u0003") },
               { Decode("-Q¢uà", ""), Decode("à×àÜâ\u008aÝÁÆè¼ä", ")ð)èçèÄÛÎ\u007fÐâ\u008f") },
               { Decode("À×·Ì", ""), Decode("7e¸\u0018Ä", "³Øú4¨´\u0093¦\u0010") },
               { Decode("\u000apÿ¦8×<í", ""), Decode("Ýé \u00adÐ#82\u008dÓ\u009Fe¯<", "½Ù·\u0098±EQ^Cûð®\nÈÁ\u000F") },
               { Decode("ñà\u0091ÉÄÚÏ)9\\\u0015", ""), Decode("Ù\u0096ÎÌÒÖø×ÞéÙÛ\u009FºÓæïë¼öô\u008Eî«Ø¼V\u007fóÔ¡â", "ú³\u009F¬ÝP") },
               { Decode("Ä!ñÿÇ»Ïº", ""), Decode("µòçÊöÌªè·éÚ¨è", "\u008DÇ\u0003Â«¹²\u0081âæ\u008F\u0002¯Ã") },
               { Decode("éÅåäàÃçÅ\u0018§ ®", ""), Decode("JTy@\u0010|4th{1üÔÌÏÊ6rIM,\u008a<\u0087}	&I", "Æ÷Þ]sþÄÃ£¨§\u0087\u008Eú¡Õ¤ãÓä¦ýíæ") },
               { Decode("\u0015pi¤\u0011+È", ""), Decode("\u007f9L\u0019\nX3", ")ù7Àýà¶u\u0093ü°") },
           };

        /// <summary>
        /// Gets a content type from a file extension for MIME purposes.
        /// </summary>
        /// <param name="extension">The file extension (e.g., ".pdf").</param>
        /// <returns>The MIME content type, or empty if not found.</returns>
        /// <exception cref="ArgumentNullException">Thrown if the extension is null.</exception>
        public static string GetContentTypeFromExtension(string extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException(Decode("", "\u0011QG\u0014Z-w"));
            }

            // The argument is used exactly as given, with no Path.GetExtension call and no
            // trimming, so it must already be in the key form stored in this table. Only letter
            // case is ignored.
            if (ContentTypesByKey.TryGetValue(extension, out var contentType))
            {
                return contentType;
            }

            // A miss returns an empty string rather than null, so callers can test the result with
            // string.IsNullOrEmpty.
            return string.Empty;
        }

        /// <summary>
        /// Reverses the encoding used for the literals in this class. Only the first four
        /// characters of key are read; they are summed into a seed, and each character of value is
        /// XORed with (seed + i * 7) % 255 for its index i. For a seed of 250, index 0 uses mask
        /// 250 and index 1 uses 257 % 255 = 2. The mask stays within 0 to 254, so only the low byte
        /// of each character changes, and decoding the result again with the same key restores the
        /// input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // The sum is cast to char, so it wraps modulo 65536 before the modulo-255 step in the
            // loop.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] charArray = value.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
                charArray[i] = (char)(charArray[i] ^ ((seed + i * 7) % 255));
            return new string(charArray);
        }

    }
}
