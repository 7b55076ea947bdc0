/*
 * Translates GUIDs from a source identity to a target identity, and picks icon names for file
 * paths and extensions. GuidMapper keeps the source, its derived value and the target, and sends
 * each incoming GUID down one of four fixed branches. Ids tied to the source follow it to the
 * target, and other ids get a value built from the target. FileIconHelper checks the file system
 * for a path, reduces it to a lowercased extension and looks that up in a switch. Each returned
 * name comes from Decode.
 */
using System;
using System.Security.Cryptography;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;

namespace WelreLio.____xx__x__x__x__x
{
    // 添加GUID映射辅助类，用于简化文件和文件夹GUID的映射
    public class GuidMapper
    {
        /// <summary>
        /// Result of deriving sourceGuid, computed once in the constructor so Map can compare
        /// without recomputing.
        /// </summary>
        private readonly Guid derivedSourceGuid;
        private readonly Guid targetGuid;
        private readonly Guid sourceGuid;

        public GuidMapper(Guid sourceGuid, Guid targetGuid)
        {
            this.sourceGuid = sourceGuid;
            this.targetGuid = targetGuid;
            derivedSourceGuid = WelreLio.Common.GuidDerivation.Derive(sourceGuid);
        }

        /// <summary>
        /// 将源GUID映射到目标GUID
        /// </summary>
        public Guid? Map(Guid? guid)
        {
            // A null input stays null instead of being mapped as Guid.Empty.
            if (!guid.HasValue)
            {
                return null;
            }
            return Map(guid.Value);
        }

        /// <summary>
        /// 将源GUID映射到目标GUID
        /// </summary>
        public Guid Map(Guid guid)
        {
            // Empty is tested first, so if sourceGuid is itself Guid.Empty, Map(Guid.Empty) still
            // returns Guid.Empty rather than targetGuid.
            if (guid == Guid.Empty)
            {
                return Guid.Empty;
            }
            if (guid == sourceGuid)
            {
                return targetGuid;
            }
            if (guid == derivedSourceGuid)
            {
                // The derived target is recomputed on every hit, which keeps the pair relation:
                // Derive(source) maps to Derive(target).
                return WelreLio.Common.GuidDerivation.Derive(targetGuid);
            }
            // All other ids go to GuidUtility.Create with targetGuid and the id's string form, so
            // distinct inputs under one target give distinct arguments.
            return WelreLio.Sys.GuidUtility.Create(targetGuid, guid.ToString());
        }
    }

    public static class FileIconHelper
    {
        // 根据文件名后缀名返回文件对应的图标名称
        public static string GetIconNameByPath(string path)
        {
            // Directories are checked before anything else, so a folder name that contains a dot
            // still gets the directory result. Directory.Exists returns false for null or empty
            // paths, so those fall through.
            if (System.IO.Directory.Exists(path))
            {
                return Decode("", "ÆM\u0017ñúÈ\u0018¹");
            }
            if (string.IsNullOrEmpty(path))
            {
                return Decode("²\u00AD¬\u0092\u0082\u0099ÔgowyjJY\u001AK,.", "à^g+jv");
            }
            string extension;
            // GetExtension returns the text from the last dot, such as ".TXT" for "a.TXT", which
            // is lowercased here to ".txt". It returns an empty string when there is no extension.
            extension = System.IO.Path.GetExtension(path).ToLower();
            // An existing file without an extension skips this branch and reaches the default case
            // of the lookup.
            if (!System.IO.File.Exists(path) && extension == "")
            {
                return Decode("", "\u007F³hÝ=\u001C+pm");
            }
            return GetIconNameByExtension(extension);
        }

        // 根据文件后缀名返回文件对应的图标名称
        public static string GetIconNameByExtension(string extension)
        {
            // The leading dot is removed, so ".pdf" and "pdf" match alike. Matching is
            // case-sensitive, so direct callers must pass lowercase, and a null extension throws.
            if (extension.Length >= 1 && extension[0] == '.')
            {
                extension = extension.Substring(1);
            }
            switch (extension)
            {
                // "folder" lets callers ask for the folder result by name without a path.
                case "folder":
                    return Decode("", "");
                case "eml":
                case "pst":
                    return Decode("£¹\u00A0¤ñ\u008C\u0082\u0087\u009Fpguc3HMZVo8!1", "");
                case "mdb":
                case "db":
                case "mdbx":
                case "odb":
                    return Decode("jbiS\u0008]LO7/<u9\u000F\u0001\u0011VïèþöùÀÞ\u009DÊ¯¯", "åP$°ÀÂª¤¶¯");
                case "bat":
                case "cmd":
                    return Decode("ãùàä±ÐØÚÖ¨¼¦³®É\u009F\u0097\u008Blaawq\n[\\^", ".Ú¶Âcé\u0084");
                case "doc":
                case "docx":
                    return Decode("", "\u0013þ£/i<ÂN¾ß\u00ADYñ<");
                case "pdf":
                    return Decode("Y4;;90K\u001B\u0016\u001F®÷àò", "u\"{'\u0098UrÒn\u0015");
                case "ppt":
                case "pot":
                case "pptx":
                case "pps":
                    return Decode("sbmQC^\u001518;x-\n\u000C", "");
                case "xls":
                case "xlsx":
                    return Decode("", "");
                case "exe":
                case "sh":
                case "so":
                    return Decode("ef{xPRB\\3h/%,\u000F\u0003\u0012\u0019\u000Bïâú¶Ú\u0084ÕÏÛ¦¹§»\u0083\u0084\u008AØ\u008Dkk", "¼}\u009F.\u009Cþ");
                case "ogg":
                case "mp3":
                case "wav":
                    return Decode("þóÌÍÛÏÍ¡¸ý¸\u0095\u0083\u0087\u009AÑ|&u|NB\\\\_m:??", "\u007Fl%\u0082ïµî");
                case "bmp":
                case "gif":
                case "jpg":
                case "jpeg":
                case "png":
                case "psd":
                case "tif":
                case "tiff":
                    return Decode("öËÄÕÃÇµ©\u00A0õ\u0088\u0085\u008E\u0091\u0098(t>}DFJDT'e\"7\u0007", "");
                case "jar":
                case "zip":
                case "tgz":
                case "gz":
                case "sit":
                case "arc":
                case "lzh":
                case "rar":
                    return Decode("S,!6.\u0018\u0018\n\u0005RôêñòÁÀË\u0098Äî\u00AD´¶º\u0094\u0084\u0097Õsdv", "");
                case "htm":
                case "html":
                case "url":
                    return Decode("b\u007FpA_KI%4a!9\u001B\u001E\\\u0010\u000BëáºëÌÎ", "Q9J:Å)^å3?ÅÂX\u0097");
                case "txt":
                case "properties":
                case "textx":
                case "me":
                case "log":
                case "ascii":
                    return Decode("", "àî·Þ&\u0096v\u009D2ÁÊ!Y×");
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
                    return Decode("", "°úÓâ\u007F");
                case "cal":
                case "ical":
                    return Decode("|qrCYMK':\u007F/s\n\n\u0015\u0013âí¢õüÈÎÜÝ¡µà¥²\u0084", "<`i\u000Bâ\u0008mB");
                case "wpd":
                case "ami":
                case "odt":
                case "kno":
                case "pages":
                    return Decode("pMFWM97+&s\u001BG\u001E\u001E\u0019ïîñ¶ÆÆÓÂÓ\u00A0¢§ô\u0091\u0086\u0088", "ù÷±y;×Ú`s¶'\u009F\u0092");
                case "ai":
                case "ps":
                case "eps":
                case "svg":
                case "vsd":
                case "mmp":
                case "odg":
                    return Decode("", "þ\u0089$»BÝeW[Ï");
                case "odp":
                case "key":
                case "keynote":
                    return Decode("", "");
                case "123":
                case "calc":
                case "ods":
                case "xlc":
                case "odf":
                case "numbers":
                    return Decode("F[T%37%9\u0010E\tU\u0010àëýøÇ\u0084ÃÇÌ\u00A0\u00AD·©\u0089\u008D\u008A\u0082Óubt", "\u008A«\u0010äê·");
                // Unlisted extensions, including the empty one, take this result.
                default:
                    return Decode("ãòýáóÎ\u0085ÕÝÙ§¸¸¯Ì\u0099\u009E\u0090", "ö\u0011?9W\t");
            }
        }

        private static string Decode(string text, string key)
        {
            // Same transform as in DownloadHelper: the key's first four chars are summed into the
            // seed, and each char is XORed with (seed + 7*i) % 255.
            char b = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (int)(b + 7 * i) % 255);
            }
            return new string(array);
        }
    }
}
