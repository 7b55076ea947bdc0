using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public static class FileTypeHelper
    {
        public static string ______x__xxx_x____x_x_x_(string path)
        {
            if (System.IO.Directory.Exists(path))
            {
                return Decode("\u0088\u0085\u009E\u009Fvp`rm\nJ\\V%-=x-\n\u000C", "eµöÓ±h³\u001A\u001Eõ");
            }
            if (string.IsNullOrEmpty(path))
            {
                return Decode("«º¥©\u008B\u0086Ý\u009DdnncqP\u0005BW'", "\u0003ã!Àh%«\u0002\u001B");
            }
            string extension = System.IO.Path.GetExtension(path).ToLower();
            if (! System.IO.File.Exists(path) && extension == "")
            {
                return Decode("", "\u007F´¥\u0098¶ÑíÇ7ü<ªØùÊ/");
            }
            return _x___xx___x___xxx__xxx_(extension);
        }

        public static string _x___xx___x___xxx__xxx_(string extension)
        {
            if (extension.Length >= 1 && extension[0] == '.')
            {
                extension = extension.Substring(1);
            }
            switch (extension)
            {
                case "folder":
                    return Decode("UV+( \"\u0012\u000C\u0003X\u0018êà÷ÿÓ\u0086ßØÚ", "¼B|¼WîF\u0086Ù\u00A0Á½\u0017\u0003");
                case "eml":
                case "pst":
                    return Decode("ÔÌ³¹þ±±\u0092\u0088\u0086\u0095f~<u~OA\u001AK,.", "ÕÌÔ>äæ\u0007");
                case "mdb":
                case "db":
                case "mdbx":
                case "odb":
                    return Decode("|T[A\u00163>=!9\u000EG\u0017\u0011\u0013ã\u00A0ùúÌÈ×ÒÌë¼½½", "D\u009E\u0019!éß");
                case "bat":
                case "cmd":
                    return Decode("", "!\u000Eü\u001Aq÷");
                case "doc":
                case "docx":
                    return Decode("jedjJA\u001C^.+a&3\u0003", "");
                case "pdf":
                    return Decode("\u001Föùå÷ò\u0089ÝÐÝì¹¾°", "óx?Ð2ø\u0010\u001BÛÜ³çZ¿");
                case "ppt":
                case "pot":
                case "pptx":
                case "pps":
                    return Decode("", "º\u0097\u0081À59ÏÑÊ");
                case "xls":
                case "xlsx":
                    return Decode("", "gÁa\u000B\u009Fwìo´");
                case "exe":
                case "sh":
                case "so":
                    return Decode("KDY^60 2-J\r\u0003\níáì÷éÍÄÜ\u0094¸ê«\u00AD¹\u0080\u009F\u0085\u0099bkk;lMM", "");
                case "ogg":
                case "mp3":
                case "wav":
                    return Decode("\u008E\u0083\u009C\u009Dt~~po\u000CKD\\V)`,v\u0005\u000C\u001E\u0012\u000Cìï½êÏÏ", "");
                case "bmp":
                case "gif":
                case "jpg":
                case "jpeg":
                case "png":
                case "psd":
                case "tif":
                case "tiff":
                    return Decode("", "XÕFÞG\u0083Ú\u0018");
                case "jar":
                case "zip":
                case "tgz":
                case "gz":
                case "sit":
                case "arc":
                case "lzh":
                case "rar":
                    return Decode("ËÄÙÞ¶°\u00A0²\u00ADÊ\u009C\u0092\u0099ihwr3]\u0001T_/-=?>J\u001B\u001C\u001E", "©\u0092I!sâÖú\u009F");
                case "htm":
                case "html":
                case "url":
                    return Decode("äùúûÑÕÃß²ç»³¥\u0090Æ\u009A\u008Dld!fsC", "\u000B\u009F<¢_ö\u0097.Ü\u0006òëqS");
                case "txt":
                case "properties":
                case "textx":
                case "me":
                case "log":
                case "ascii":
                    return Decode("", "");
                case "c":
                case "cpp":
                case "h":
                case "cs":
                case "java":
                case "class":
                case "js":
                    return Decode("", "");
                case "avi":
                case "qt":
                case "mov":
                case "mp4":
                case "flv":
                    return Decode("", "ú¥TSPK=Ó:");
                case "cal":
                case "ical":
                    return Decode("", "l\u0001,4þ");
                case "wpd":
                case "ami":
                case "odt":
                case "kno":
                case "pages":
                    return Decode("ÞÓ¬\u00AD»¯\u00AD\u0081\u0098Ý\u0081,giptGN\u001F]/$;89\r\u001E_\u0008\u0011á", "]ÐÐ´»");
                case "ai":
                case "ps":
                case "eps":
                case "svg":
                case "vsd":
                case "mmp":
                case "odg":
                    return Decode("", "@7¿²");
                case "odp":
                case "key":
                case "keynote":
                    return Decode("", "\u0096Ð¡·Ó'ÖÀ");
                case "123":
                case "calc":
                case "ods":
                case "xlc":
                case "odf":
                case "numbers":
                    return Decode("ãüñÆÞÈÈÚµâ¬ö\u008D\u008F\u0096\u009E\u009Dc gkPLQSM-)6.O\u0018\u0001\u0011", "\u00A0ÐDØP\u0002G\u0097@");
                default:
                    return Decode("\u008E\u0081\u0088we|7{CKUN.=~'0\u0002", "\u0011;}$^¬");
            }
        }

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
