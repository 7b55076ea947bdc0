/*
 * Builds file and folder paths for per-brain data, temporary files, user files and attachments
 * under two root folders taken from the folders object. Every per-brain file path starts from
 * GetBrainFolder, which turns the brain Guid into a short Base64 folder name and may trim it
 * further depending on settings; each getter then appends a fixed name constant. Temp paths all go
 * through GetTempFolder, which creates that folder when it is missing. Several path segments and
 * format strings are produced by DecodeString each time a method runs.
 */
using System;
using System.IO;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x_x_x__x_x__xxx_xx_;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_._xxx_x__x_xxx__xx_
{
    /// <summary>
    /// Shortens the file path (uses less characters) proir to windows 10 allow 256 character paths
    /// We could instead translate any files/folders to Guids -- however that be too obscfurating
    /// </summary>
    public class BrainPathProvider
    {
        /// <summary>
        /// Read only by GetBrainFolder, to decide whether the folder name is cut to five
        /// characters.
        /// </summary>
        private readonly _xxxxxxxxxx_x___x__xx__x _settings;

        /// <summary>
        /// Supplies two roots: one that holds the brain folders, and another used for temp, user,
        /// sub-folder and attachment paths.
        /// </summary>
        private readonly _x__xxxxxx___x_xxxxxxxxx
            _folders;

        /// <summary>
        /// Both arguments are stored as given with no checks, so a null argument only fails later,
        /// when a path method reads it.
        /// </summary>
        public BrainPathProvider(_xxxxxxxxxx_x___x__xx__x settings,
            _x__xxxxxx___x_xxxxxxxxx folders)
        {
            _settings = settings;
            _folders = folders;
        }


        /// <summary>
        /// JsonPath is NOT guranteed to exist, please be sure to catch a file not found exception
        /// </summary>
        public string GetBrainJsonPath(Guid brainId)
        {
            // GetBrainFolder alone decides the folder part, so changing its naming moves this path
            // and every sibling brain path together.
            return Path.Combine(GetBrainFolder(brainId),
                _x_xx__xxx____xxx_xx_x._x__x_x_x_x__x___x___xx_);
        }

        private static string DecodeString(string value, string key)
        {
            // Sums the first four characters of the key; the cast to char keeps only the low 16
            // bits of that sum.
            var p0 =  (char)(key[0] + key[1] + key[2] + key[3]);

            var c = value.ToCharArray();
            for (var i = 0; i < (int)c.Length; i++)
            {
                // The mask (p0 + 7i) % 255 always falls in 0..254; with p0 = 100 it is 100 at i =
                // 0, 107 at i = 1 and 6 at i = 23. Because XOR with the same mask undoes itself,
                // running the text through again with the same key gives back the input.
                c[i] = (char)(((int)c[i]) ^ (((int)p0 + (i * 7)) % 255));
            }

            return new string(c);
        }

        /// <summary>
        /// JsonPath is NOT guranteed to exist, please be sure to catch a file not found exception
        /// </summary>
        public string GetBrainMetaJsonPath(Guid brainId)
        {
            return Path.Combine(GetBrainFolder(brainId),
                _x_xx__xxx____xxx_xx_x._xx__x___xxxx_xxxx____x_);
        }

        public string GetBrainFolder(Guid brainId)
        {
            // A Guid is 16 bytes, which Base64-encodes to 24 characters whose last two are always
            // padding, so keeping 22 drops only the padding.
            var strid = Convert.ToBase64String(brainId.ToByteArray())
                .Substring(0, 22);
            // Windows has a maximum folder depth of 260 characters so we can't go more than 5 characters here
            if (_settings.___xxx__x_xxxx__xx_x___x ==
                ______xx_____xx______xxx.___x_xx_xxx__x_xx__xx_x_.Windows && _settings._x_x__xxx__x_xxx____xxx_ == 0)
            {
                // Runs only when the OS setting is Windows and the other setting equals zero;
                // otherwise all 22 characters are kept.
                strid = strid.Substring(0, 5);
            }

            return Path.Combine(_folders._xx__xx_xxx________xx_xx, strid);
        }

        public string GetBrainDataPath(Guid brainId)
        {
            return Path.Combine(GetBrainFolder(brainId),
                _x_xx__xxx____xxx_xx_x.___x_x__x___xx__x_x_x_xx);
        }

        public string GetBrainIndexPath(Guid brainId)
        {
            return Path.Combine(GetBrainFolder(brainId),
                _x_xx__xxx____xxx_xx_x._xx_xxx_xx_xxxx___xx_xxx);
        }

        public string GetBrainStatePath(Guid brainId)
        {
            return Path.Combine(GetBrainFolder(brainId),
                _x_xx__xxx____xxx_xx_x._x__x_xxx_xx_xx_x___x);
        }

        public string GetBrainCachePath(Guid brainId)
        {
            return Path.Combine(GetBrainFolder(brainId),
                _x_xx__xxx____xxx_xx_x._xxx__xxxxx__xxxxxxx_x_);
        }

        public string GetBrainLogPath(Guid brainId)
        {
            return Path.Combine(GetBrainFolder(brainId),
                _x_xx__xxx____xxx_xx_x._x__xx_x__x______x_x_x);
        }

        public string GetNewTempFilePath()
        {
            // Uses a fresh Guid on every call, so repeated calls return different names, and the
            // temp folder already exists when the path comes back.
            return Path.Combine(GetTempFolder(),
                Guid.NewGuid()
                    .ToString(DecodeString("\u0003",
                        "\u0012Ò\u0010X")));
        }

        public string GetTempNamedFilePath()
        {
            // Returns the same name on every call, so all callers point at one shared file.
            return Path.Combine(GetTempFolder(), _x_xx__xxx____xxx_xx_x._x__xxxx__x____x____xx_);
        }

        public string GetTempFolder()
        {
            var tempFolder =
                Path.Combine(_folders._x_____xx__x_x__x_x___,
                    DecodeString("¨afb",
                        "O\u007FEèA·5Ã2,ßù\u000C"));
            // CreateDirectory also succeeds when the folder already exists, so the check only
            // skips a needless call.
            if (!Directory.Exists(tempFolder))
            {
                Directory.CreateDirectory(tempFolder);
            }

            return tempFolder;
        }

        public string GetTempPath(string fileName)
        {
            return Path.Combine(GetTempFolder(), fileName);
        }

        public string GetUserFilePath(string name)
        {
            // Joins the root, a decoded folder name, and the given name with a decoded suffix
            // appended.
            return Path.Combine(_folders._x_____xx__x_x__x_x___,
                DecodeString("6\u0016\u0008ìïüôÒ",
                    ""),
                name +
                  DecodeString("=q\u007FSEPU/f?8:",
                     "ôñYÏÓ"));
        }

        public string GetNestedUserFilePath(string name)
        {
            // Same pattern as GetUserFilePath, but with one more decoded folder level between the
            // root and the file.
            return Path.Combine(_folders._x_____xx__x_x__x_x___,
                DecodeString("wYI/.;5\u0011",
                    "íN-Ç\u008BÔõ> c-\u00A0"),
                DecodeString("¨\u0082²\u009Aucrwq",
                    ""),
                name +
                 DecodeString("SãíåóÂÇÁ\u0098Íª¬",
                    "3ò\u001D;"));
        }

        public string GetSubFolderPath(string name)
        {
            return Path.Combine(_folders._x_____xx__x_x__x_x___,
                DecodeString("",
                    "U\u0082Ì5 \u0087üù"),
                name);
        }


        public string GetBrainAttachmentsFolder(Guid brainId)
        {
            // Uses the full Guid string rather than the shortened Base64 form, so attachment
            // folders are named differently from brain folders.
            return Path.Combine(GetAttachmentsRoot(), brainId.ToString());
        }

        public string GetAttachmentsRoot()
        {
            var settingsPath =
                Path.Combine(_folders._x_____xx__x_x__x_x___,
                    DecodeString("¾\u0083\u0099so",
                        "nº\u008C5{\u0097\\öá?"));
            return settingsPath;
        }

        public string GetAttachmentPath(
            ______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx attachment,
            Guid itemId)
        {
            string fileName;
            // For these two types the file name is built from the attachment's Name; every other
            // type derives it from Location.
            if (attachment.Type ==
                ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._xxx___xx_x_x___xxx ||
                attachment.Type ==
                ______xx_____xx______xxx._____xxx_xx_xxx_x__x_x_x._x____x__xxx_xxx__x__x)
            {
                fileName = attachment.Name +
                    DecodeString("ú",
                        "ª\u0011ìüÛÝ\u0002\u000C#") +
                    itemId.ToString(DecodeString("^",
                        ""));
            }
            else
            {
                // For a Location ending in report.pdf this gives "report", then a decoded
                // separator, then the item id, then ".pdf".
                fileName = Path.GetFileNameWithoutExtension(attachment.Location) +
                    DecodeString("q",
                        "71\u0082CÜô\u0012LÖ3\u009AÝx") +
                    itemId.ToString(DecodeString("º",
                        "§*\\¦*")) +
                    Path.GetExtension(attachment.Location);
            }

            return Path.Combine(GetBrainAttachmentsFolder(attachment.BrainId), fileName);
        }

        public string GetAttachmentPath(Guid brainId, Guid itemId, string location)
        {
            var fileName = Path.GetFileNameWithoutExtension(location);
            var extension = Path.GetExtension(location);
            // Produces the same layout as the else branch of the other overload; joining the root
            // and brainId directly gives the same folder as GetBrainAttachmentsFolder.
            var path = Path.Combine(GetAttachmentsRoot(), brainId.ToString(),
                fileName +
                  DecodeString("X",
                       "kEôa\u0004\u0002±õ") +
                  itemId.ToString(DecodeString("\u008A",
                     ""))
                  + extension);

            return path;
        }

        /// <summary>
        /// Computed once, when the type is initialized, and shared by all instances.
        /// </summary>
        public static readonly string FixedName =
            DecodeString("PLMB", "V¨¥wÜÝ");
    }
}
