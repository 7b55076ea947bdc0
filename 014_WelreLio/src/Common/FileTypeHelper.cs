/*
 * Turns a path or a bare extension into a display label for the kind of item. GetTypeName checks
 * for a directory, then for an empty path, then for a missing file with no extension, and only
 * otherwise lowercases the extension and passes it to GetTypeNameFromExtension. That method's
 * switch groups related extensions under shared labels. Each label is stored encoded and goes
 * through the private Decode helper before it is returned.
 */
using System;
using System.IO;

namespace WelreLio.Common
{
    public static class FileTypeHelper
    {
        public static string GetTypeName(string path)
        {
            // Directories are recognized before the extension is read, so a folder named
            // "backup.zip" still gets the directory label.
            if (Directory.Exists(path))
            {
                return Decode("", "MÙ($Ôc");
            }
            // Directory.Exists returns false for null or empty input, so such paths reach this
            // branch instead of being caught by the directory check.
            if (string.IsNullOrEmpty(path))
            {
                return Decode("\u0016\tðþþõ°ÂÈÒÚ·¥¤ù®\u008B\u008B", "");
            }
            // Path.GetExtension keeps the leading dot and returns an empty string when there is
            // none; for example "C:\Docs\Report.DOCX" yields ".docx".
            string text = Path.GetExtension(path).ToLower();
            // Only a path that is neither a directory nor an existing file, and that has no
            // extension, takes this branch; an existing file without an extension goes on with ""
            // and gets the default label.
            if (!File.Exists(path) && text == "")
            {
                return Decode("", "");
            }
            return GetTypeNameFromExtension(text);
        }

        /// <summary>
        /// Accepts an extension with or without its dot; matching is exact and case-sensitive, so
        /// "DOCX" gets the default label while "docx" and ".docx" both match.
        /// </summary>
        public static string GetTypeNameFromExtension(string extension)
        {
            // Removes one leading dot, so ".pdf" becomes "pdf" but "..pdf" becomes ".pdf" and
            // falls to the default.
            if (extension.Length >= 1 && extension[0] == '.')
            {
                extension = extension.Substring(1);
            }
            switch (extension)
            {
                // "folder" is matched as if it were an extension, so a direct call with "folder"
                // or a non-directory path ending in ".folder" gets this label.
                case "folder":
                    return Decode("@]V'=)';\u0016C\u0015\u0015íìêä³ÔÅÕ", "na±«¥C?<û");
                case "eml":
                case "pst":
                    return Decode("", "");
                case "mdb":
                case "db":
                case "mdbx":
                case "odb":
                    return Decode("", "\"LT\u0080þ¯¥èÊ");
                case "bat":
                case "cmd":
                    return Decode("", "mppq\u0018yw²i5?4");
                case "doc":
                case "docx":
                    return Decode("îáèÖÆÝ\u0098Úª¯ýª\u008F\u008F", "h½\u0005bÛ7É»¤");
                case "pdf":
                    return Decode("ûêÕÙÛÖí¹´±ð\u0095\u0082\u0094", "\u0081øNÏ0");
                case "ppt":
                case "pot":
                case "pptx":
                case "pps":
                    return Decode("Ù´»»¹°Ë\u009B\u0082\u008D/xaq", "\u0018-ÊªKÌN·\u008E");
                case "xls":
                case "xlsx":
                    return Decode("", "BøÐÝ¡\u00A0\u009E\u008B¼G");
                case "exe":
                case "sh":
                case "so":
                    return Decode("ôÉÊËÁÅ³¯¢÷¾\u0096\u009D\u0098\u0092`keqpH\0L\u0016'154+\u0011\r\u0011\u0016ä¦ÿøú", "");
                case "ogg":
                case "mp3":
                case "wav":
                    return Decode("\u0018\u0015îïåáïÃÞ\u009BÚ·\u00AD¹¸ó\u009DÁ\u0094\u009Fllb~}\u000B\\]]", "Óm1\u0003\u0083RÕL\"#\u001FqB");
                case "bmp":
                case "gif":
                case "jpg":
                case "jpeg":
                case "png":
                case "psd":
                case "tif":
                case "tiff":
                    return Decode("\u009F\u0090lm{omAX\u001DP-&)0q\u001BG\u0016\u001D\u0011ãÿýø\u008CÙÞÐ", "");
                case "jar":
                case "zip":
                case "tgz":
                case "gz":
                case "sit":
                case "arc":
                case "lzh":
                case "rar":
                    return Decode("", "9?Ò\u008B\n@");
                case "htm":
                case "html":
                case "url":
                    return Decode("jgxyWSA]Li91#\u0016D\u0018\u0003\u0013é¢ãôÆ", "");
                case "txt":
                case "properties":
                case "textx":
                case "me":
                case "log":
                case "ascii":
                    return Decode("ãüñÆÞÈÈÚµâ\u00A0¾\u009A\u009DÝ\u008FÓahz~P@S\u0019N++", "\rÄíÎÇ{\u0087");
                case "c":
                case "cpp":
                case "h":
                case "cs":
                case "java":
                case "class":
                case "js":
                    return Decode("", "³ÛMöîKP\u0016¨");
                case "avi":
                case "qt":
                case "mov":
                case "mp4":
                case "flv":
                    return Decode("", "Ùû³ÑÀR8\u0012Wc~[ÐèFwð");
                case "cal":
                case "ical":
                    return Decode("jgxyWSA]Li5y4\u0004\u000F\u0019\u0014\u001B¨ïòöÄÆË×Ïê»¼¾", "îé¯~ç\u0087î¶T");
                case "wpd":
                case "ami":
                case "odt":
                case "kno":
                case "pages":
                    return Decode("", "Ìé\u001DlKJªÂ");
                case "ai":
                case "ps":
                case "eps":
                case "svg":
                case "vsd":
                case "mmp":
                case "odg":
                    return Decode("\u0013ìáöîØØÊÅ\u0092¼æ½¿\u0086\u008E\u008D\u0090Ñ`ysnIII\u001BL--", "4>°[\u0089_\rÛÍâ\u009Cø");
                case "odp":
                case "key":
                case "keynote":
                    return Decode("¬¡¢³©\u009D\u009B\u0097\u008A.p\"y{BBQ\\m7<0/\u0006\u0004\u0005\u0019\u000BïâúµÒÇ×", "Ã8Qtåø\tøRà\u0094\u0016ìï");
                case "123":
                case "calc":
                case "ods":
                case "xlc":
                case "odf":
                case "numbers":
                    return Decode("ýþóÀØÊÊ¤»à®ð\u008B\u008D\u0094\u0090bm\"emVNS]3/+0(M\u001A\u001F\u001F", "&g\u000B÷6xì[ü¤å;\u0010L");
                // Any extension not listed above gets this label, and so does the empty one.
                default:
                    return Decode("", "");
            }
        }

        /// <summary>
        /// Uses the same scheme as the other helpers: the sum of the first four key characters is
        /// the base, and character i is XORed with (base + 7i) mod 255.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
            }
            return new string(array);
        }
    }
}
