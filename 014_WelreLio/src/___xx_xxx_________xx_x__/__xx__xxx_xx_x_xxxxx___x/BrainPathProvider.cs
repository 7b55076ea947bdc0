/*
 * Builds file-system paths for per-brain files, temporary files, stored files and attachments from
 * two injected objects: one reporting the platform and one supplying base storage locations.
 * Per-brain file paths all go through GetBrainFolder, so each brain's files sit in one folder
 * derived from its Guid. Literal path pieces and format strings are held XOR-encoded and recovered
 * at run time by Decode. Only GetTempFolder, and the temp-path methods that call it, create a
 * directory; the rest just compose strings.
 */
using System;
using System.IO;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x
{
    public class BrainPathProvider
    {
        private readonly _xxx_x__xxx________xxx_x platform;
        private readonly _xx___xxx_xxxxx____xxxx_ locations;

        public BrainPathProvider(_xxx_x__xxx________xxx_x platformInfo, _xx___xxx_xxxxx____xxxx_ storageLocations)
        {
            platform = platformInfo;
            locations = storageLocations;
        }

        /// <summary>
        /// Applies a XOR mask. The seed is the sum of the key's first four characters, and
        /// character i is XORed with (seed + 7i) mod 255, so the mask stays within 0..254. XOR
        /// undoes itself, so the same key both encodes and decodes. For example, with seed 100 the
        /// character at index 2 is XORed with 114.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The int sum wraps modulo 65536 when cast to char, and any key characters past the
            // fourth are ignored.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }


        public static readonly string SharedName = Decode("", "ËX>õ");


        public string GetBrainDataFilePath(Guid brainId
        )
        {
            // The file names come from constants on another type, so moving GetBrainFolder moves
            // every brain file with it.
            return Path.Combine(GetBrainFolder(brainId), ___x____xx__xx___x_xx__x._xx____x_x_x_x_x__xx_xx_);
        }

        public string GetBrainStateFilePath(Guid brainId
        )
        {
            return Path.Combine(GetBrainFolder(brainId), ___x____xx__xx___x_xx__x.__xxxxxx__xx____xxx__xx_);
        }

        public string GetBrainFolder(Guid brainId)
        {
            // A Guid's 16 bytes encode to 24 Base64 characters ending in two '=' padding signs,
            // and keeping the first 22 drops that padding.
            var folderName = Convert.ToBase64String(brainId.ToByteArray()).Substring(0, 22);
            // On Windows, when that platform value is zero, the name is cut further to its first
            // five characters.
            if (platform.Platform == OsType.Windows && platform._x_x___x__xx__x_____xxx_ == 0) { folderName = folderName.Substring(0, 5); }
            return Path.Combine(locations._xxx_x__x____xxx___xxx__, folderName);
        }

        public string GetBrainSettingsFilePath(Guid brainId)
        {
            return Path.Combine(GetBrainFolder(brainId), ___x____xx__xx___x_xx__x.___xxxx___xx_xxxx_x__x__);
        }

        public string GetBrainIndexFilePath(Guid brainId)
        {
            return Path.Combine(GetBrainFolder(brainId), ___x____xx__xx___x_xx__x._xxxxxxx_xxx__xx___x__x_);
        }

        public string GetBrainLogFilePath(Guid brainId)
        {
            return Path.Combine(GetBrainFolder(brainId), ___x____xx__xx___x_xx__x._x_______xx_xx_x__x__x_);
        }

        public string GetBrainCacheFilePath(Guid brainId)
        {
            return Path.Combine(GetBrainFolder(brainId), ___x____xx__xx___x_xx__x._xxxx__xx_x__xxxx_x_xxx_);
        }

        public string GetBrainLockFilePath(Guid brainId)
        {
            return Path.Combine(GetBrainFolder(brainId), ___x____xx__xx___x_xx__x.____xxx__xx__x_xx____xxx);
        }

        public string GetNewTempPath()
        {
            // Each call yields a fresh name from a new Guid, but no file is created.
            return Path.Combine(GetTempFolder(), Guid.NewGuid().ToString(Decode("y", "¾xEº")));
        }

        public string GetTempFilePath()
        {
            return Path.Combine(GetTempFolder(), ___x____xx__xx___x_xx__x.___x_x_xx_xx__xxxxx_____);
        }

        public string GetTempFolder()
        {
            string path = Path.Combine(locations._xxx_x___xxxxx__xx_x____, Decode("", "Q|\u009Cõ#px\r\u0096\u000E~¯n¡"));
            // The folder is created on demand, so temp paths always have an existing parent.
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
            return path;
        }

        public string GetTempPath(string fileName)
        {
            return Path.Combine(GetTempFolder(), fileName);
        }

        public string GetStoredFilePath(string name)
        {
            return Path.Combine(locations._xxx_x___xxxxx__xx_x____, Decode("êÒÌ¨«\u00A0¸®", ""), name + Decode("", "[¢·+°§}\u009CöÅz°\u009A"));
        }

        public string GetNestedStoredFilePath(string name)
        {
            return Path.Combine(locations._xxx_x___xxxxx__xx_x____, Decode("¼c\u007FytqK_", "\u0089úP&kÂ¥U4"), Decode("ÕÍïÑÁ×¦£½", "§Î«y.\u0014\u00ADÛºN¿?"), name + Decode("", "³ÔÔbLÛ\u0012øªW"));
        }

        public string GetSubfolderPath(string name)
        {
            return Path.Combine(locations._xxx_x___xxxxx__xx_x____, Decode("", "7´Õ\u0001.\u000B"), name);
        }

        public string GetBrainAttachmentsFolder(Guid brainId)
        {
            // Attachment folders use the Guid's default string form, not the Base64 name used for
            // brain folders.
            return Path.Combine(GetAttachmentsRoot(), brainId.ToString());
        }

        public string GetAttachmentsRoot()
        {
            return Path.Combine(locations._xxx_x___xxxxx__xx_x____, Decode("ClD_[", "4\u007Fpòu\u008EL\u000B]"));
        }

        public string GetAttachmentCopyPath(_x____x____x_xx_x___x_xx attachment, Guid versionId)
        {
            string fileName;
            // For these two types the name is kept whole, with the version appended and no
            // extension. For other types, the version is inserted between the location's base name
            // and its extension.
            if (attachment.Type == _x__xxxxx___x____x___xxx._x_x_x__xx_x_x_____xx__x || attachment.Type == _x__xxxxx___x____x___xxx.__xx__xx__xx_x_xxxx_x___)
            {
                fileName = attachment.Name + Decode("7", "%iðèÓ/\u0083ìE®") + versionId.ToString(Decode("È", "bþÆ~¢,\u0012±>"));
            }
            else
            {
                fileName = System.IO.Path.GetFileNameWithoutExtension(attachment.Location) + Decode("Y", "Å`¹&çÛûÃì«%") + versionId.ToString(Decode("\u000C", "~Ì\u0086\u0090Þ\u00A0")) + System.IO.Path.GetExtension(attachment.Location);

            }

            return Path.Combine(GetBrainAttachmentsFolder(attachment.BrainId), fileName);
        }

        public string GetAttachmentCopyPath(Guid brainId, Guid versionId, string sourceFileName)
        {
            string baseName = System.IO.Path.GetFileNameWithoutExtension(sourceFileName);
            string extension = System.IO.Path.GetExtension(sourceFileName);
            // Builds the same folder as GetBrainAttachmentsFolder. The extension keeps its leading
            // dot, so it follows the version directly.
            return Path.Combine(GetAttachmentsRoot(), brainId.ToString(), baseName + Decode("M", "Ë\u008CãÕÜãè") + versionId.ToString(Decode("r", "")) + extension);
        }

    }
}
