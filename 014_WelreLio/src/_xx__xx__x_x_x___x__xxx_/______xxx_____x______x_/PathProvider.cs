/*
 * Builds file-system paths for temporary files, data files and attachments by joining folders from
 * the folder settings object with fixed names that Unscramble produces at runtime. The temp and
 * short-root folder getters create their directory before returning it, while the data and
 * attachment getters only build strings. Attachment paths sit under the attachments root in a
 * folder named after the brain id, and the attachment id is added to each file name so that files
 * with the same name stay distinct.
 */
using System;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio._xx__xx__x_x_x___x__xxx_.______xxx_____x______x_
{
    public class PathProvider
    {
        private readonly _x_x___x_x_xx_xx_x_xx__x _platformInfo;
        private readonly _x_x__xx_xx_______x__x__ _folderSettings;

        public PathProvider(_x_x___x_x_xx_xx_x_xx__x platformInfo, _x_x__xx_xx_______x__x__ folderSettings)
        {
            _platformInfo = platformInfo;
            _folderSettings = folderSettings;
        }

        /// <summary>
        /// A Guid's 16 bytes encode to 24 Base64 characters, the last two being padding, so taking
        /// the first 22 drops the padding. On Windows, when the second platform value casts to 0,
        /// only the first 5 characters are kept.
        /// </summary>
        public string GetShortPath(Guid id)
        {
            string text = Convert.ToBase64String(id.ToByteArray()).Substring(0, 22);
            if (_platformInfo._xxxxx___xx_xx__x_x__x__ == __xxxx_x______x_x__xx_xx._xxxx__x_x__x_xxxx_x_x_x.Windows && (int)_platformInfo._xxxxxx_xxxxxxx__xx_____ == 0)
            {
                text = text.Substring(0, 5);
            }
            return System.IO.Path.Combine(GetShortRootFolder(), text);
        }

        /// <summary>
        /// Each character is XORed with (sum of the first four key characters + 7 × its index)
        /// modulo 255, so the mask changes at each position. Because XOR undoes itself, running the
        /// result through again with the same key restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }
            return new string(array);
        }

        public string GetNewTempFilePath()
        {
            // A new Guid is made on each call, so two calls return different file names in the
            // same temp folder.
            return System.IO.Path.Combine(GetTempFolder(), Guid.NewGuid().ToString(Unscramble("\u008C", "\u0006Â\u0080yV[")));
        }

        public string GetKnownTempFilePath()
        {
            return System.IO.Path.Combine(GetTempFolder(), __xxxxxxx__xxxxx_xxx___x.___xx______xx_xxx___x_);
        }

        public string GetNamedTempFilePath()
        {
            return System.IO.Path.Combine(GetTempFolder(), Unscramble("ÓëíèæÒÅÊÞ¥¹½´\u008C", "\u0091®Îx\u008E¿veGp"));
        }

        public string GetTempFolder()
        {
            // CreateDirectory does nothing when the folder already exists, so repeated calls
            // return the same existing folder.
            string text = System.IO.Path.Combine(_folderSettings._x_xx_____xxxxx_x_xx__, Unscramble("", ""));
            System.IO.Directory.CreateDirectory(text);
            return text;
        }

        public string GetShortRootFolder()
        {
            string text = _folderSettings.__xxxxxx_x__xx_____xxx_;
            System.IO.Directory.CreateDirectory(text);
            return text;
        }

        public string GetTempFilePath(string fileName)
        {
            return System.IO.Path.Combine(GetTempFolder(), fileName);
        }

        public string GetDataFilePath(string name)
        {
            // Unlike the temp getters, this does not create the subfolder; it only builds the path
            // string.
            return System.IO.Path.Combine(_folderSettings._x_xx_____xxxxx_x_xx__, Unscramble("ÆæøüÿÌÄÂ", "æ\u001C¡Ûöó"), name + Unscramble(":xDZZY.&a&3\u0003", "\rt\u000F\u0086x;í"));
        }

        public string GetNestedDataFilePath(string name)
        {
            return System.IO.Path.Combine(_folderSettings._x_xx_____xxxxx_x_xx__, Unscramble("", "\u0019ÎÁ;o¦"), Unscramble("§\u009F±\u009FpdwtL", ""), name + Unscramble("", "$¸%lýt'¡\u0004ï"));
        }

        public string GetDataSubfolderPath(string name)
        {
            return System.IO.Path.Combine(_folderSettings._x_xx_____xxxxx_x_xx__, Unscramble("", "\\\u001B\u0011Ó"), name);
        }

        public string GetBrainAttachmentsFolder(Guid brainId)
        {
            return System.IO.Path.Combine(GetAttachmentsRoot(), brainId.ToString());
        }

        public string GetAttachmentsRoot()
        {
            return System.IO.Path.Combine(_folderSettings._x_xx_____xxxxx_x_xx__, Unscramble("¿\u0080\u0098r`", "X¾\u008AJ\u0091u¾ê"));
        }

        public string GetAttachmentPath(_xxx_x_x_xx___xxx____ attachment, Guid id)
        {
            string text;
            // These two types take their base name from Name and get no extension. Every other
            // type uses the stem and extension of Location, with the id placed between them.
            if (attachment.Type == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx.__xx__x_x_xx_xxxxx_x_xx || attachment.Type == WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.__xxxx_xx_xx___xxx___xxx._xx__xx__xxx_xxx_xx_)
            {
                text = attachment.Name + Unscramble("Ó", "") + id.ToString(Unscramble("ü", "\u0011LBò¦"));
            }
            else
            {
                text = System.IO.Path.GetFileNameWithoutExtension(attachment.Location) + Unscramble("ó", "") + id.ToString(Unscramble("2", "RÏ9\u0001FJ\u0082?cË")) + System.IO.Path.GetExtension(attachment.Location);
            }
            return System.IO.Path.Combine(GetBrainAttachmentsFolder(attachment.BrainId), text);
        }

        public string GetAttachmentPath(Guid brainId, Guid id, string fileName)
        {
            string fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(fileName);
            string extension = System.IO.Path.GetExtension(fileName);
            // This follows the same root and brain-id layout as GetBrainAttachmentsFolder. For
            // example, report.pdf becomes report, then the unscrambled separator, then the
            // formatted id, then .pdf.
            return System.IO.Path.Combine(GetAttachmentsRoot(), brainId.ToString(), fileNameWithoutExtension + Unscramble("7", "ÅQÉ\u0087") + id.ToString(Unscramble("\u0082", "")) + extension);
        }

        /// <summary>
        /// This static field is set once when the type is initialized, using the same Unscramble
        /// routine as the instance methods.
        /// </summary>
        public static readonly string ReservedName = Unscramble("ôÐ¡¾", "\u00105#PQ¿XT5\u009E!\u0098Aè´");
    }
}
