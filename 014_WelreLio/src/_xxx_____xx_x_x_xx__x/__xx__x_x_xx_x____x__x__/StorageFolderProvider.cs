/*
 * Builds file and folder paths under two base folders taken from the injected folder settings: an
 * app storage folder and a data folder. Many segment names and format strings come from
 * DecodeString, which reverses a per-character XOR at run time. Methods that go through
 * GetAppStorageFolderPath or GetDataFolderPath create that folder as a side effect, while the
 * others only combine strings. Attachment paths nest a file, named after the attachment and an id,
 * inside a per-brain folder under the attachments root.
 */
using System;
using System.IO;
namespace WelreLio._xxx_____xx_x_x_xx__x.__xx__x_x_xx_x____x__x__
{
    /// <summary>
    ///  Provide all folders to share content between system and app
    /// </summary>
    public class StorageFolderProvider
    {
        /// <summary>
        /// Read only by GetItemFolderPath to choose the shortened folder name; _folderSettings
        /// supplies both base folders.
        /// </summary>
        private readonly _x___x_xxxxxxxxxxxx_x__x _environmentInfo;
        private readonly _x____x_xxx_x__x____xx_x _folderSettings;

        public StorageFolderProvider(_x___x_xxxxxxxxxxxx_x__x environmentInfo,
            _x____x_xxx_x__x____xx_x folderSettings)
        {
            _environmentInfo = environmentInfo;
            _folderSettings = folderSettings;
        }

        /// <summary>
        /// Base64 of the 16 bytes is 24 characters, the last two of them padding, so taking 22
        /// keeps only data characters. The Windows branch cuts this to 5, which shortens the path
        /// but makes two items sharing a folder more likely.
        /// </summary>
        public string GetItemFolderPath(Guid itemId)
        {
            // Avoid path too long on Windows
            string IDString = Convert.ToBase64String(itemId.ToByteArray()).Substring(0, 22); // Guid are 16 bytes in .NET
            if (_environmentInfo.___xx_xxxx_xx__xx__xx__x == __xxx_xx_x____x_xxxx__x_.__x____x_x___xx_x____xxx.Windows
                && _environmentInfo._x_xx__xxxx__x__xxx_____ == 0)
            {
                IDString = IDString.Substring(0, 5);
            }
           
            return Path.Combine(GetDataFolderPath(), IDString);
        }

        public string GetNewTemporaryPath()
        {
            // Each call formats a fresh Guid, so repeated calls return different paths. Only the
            // parent folder is created, not anything at the path itself.
            return Path.Combine(GetAppStorageFolderPath(), Guid.NewGuid().ToString(DecodeString("¨", "óöJ±æm:~")));
        }

        public string GetDefaultFilePath()
        {
            return Path.Combine(GetAppStorageFolderPath(), _xx_xx__xx____x___xxxxx._xx__xx___xx_____xxx__x);
        }
        /// <summary>
        /// Each character is XORed with (k + 7i) mod 255, where k is the sum of the first four
        /// characters of keyText and later key characters are ignored. For k = 300, position 0 uses
        /// 45 and position 1 uses 52.
        /// </summary>
        private static string DecodeString(string text, string keyText)
        {
            char key = (char)(keyText[0]+keyText[1] + keyText[2] + keyText[3]);
            char[] textArray = text.ToCharArray();
            for (int i = 0; i < textArray.Length; i++)
            {
                textArray[i] = (char)(textArray[i] ^ (key + i * 7) % 255);
            }
            return new string(textArray);
        }

        public string GetStorageSubfolderPath()
        {
            return Path.Combine(GetAppStorageFolderPath(), DecodeString("", ""));
        }

        public string GetAppStorageFolderPath()
        {
            string appStorageFolderPath = Path.Combine(_folderSettings._x_xx_x_xxxx___x___xx_xx, DecodeString("\u001C*;-", "Ì\u0086L¨oíM"));
            // CreateDirectory does nothing if the folder already exists, so callers can rely on it
            // being present. GetNewTemporaryPath, GetDefaultFilePath, GetStorageSubfolderPath and
            // GetAppStorageFilePath all inherit this.
            Directory.CreateDirectory(appStorageFolderPath);
            return appStorageFolderPath;
        }

        public string GetDataFolderPath()
        {
            string folderPath = _folderSettings.__xx_x__x_x_x_xx_xx_xx;
            // Same create-if-missing step, so GetItemFolderPath returns a path whose parent
            // exists, though the item folder itself is not created.
            Directory.CreateDirectory(folderPath);
            return folderPath;
        }

        public string GetAppStorageFilePath(string fileName)
        {
            return Path.Combine(GetAppStorageFolderPath(), fileName);
        }

        /// <summary>
        /// Unlike the app storage methods, this and the following path builders create no
        /// directory, so the parent folders may not exist yet.
        /// </summary>
        public string GetNamedFilePath(string name)
        {
            return Path.Combine(_folderSettings._x_xx_x_xxxx___x___xx_xx, DecodeString("z\"<8;0\u0008\u001E", "\u0002ôÄ\u0080·ÀßýÃ"),
                name + DecodeString("", "`!\u0006F\u00A0"));
        }

        public string GetNestedNamedFilePath(string name)
        {
            return Path.Combine(_folderSettings._x_xx_x_xxxx___x___xx_xx, DecodeString("ÞþÐÄ×Ô¬º", ""), DecodeString("!\u0019;åýûúÏÉ", "¡t\u0004UA`MKòD}£vè35"), name + DecodeString("°ÂÊÄÐ£¨\u00A0û¬\u008D\u008D", "¿e\u0015cW¿ç\u0015¯Q"));
        }

        public string GetSharedFilePath(string fileName)
        {
            return Path.Combine(_folderSettings._x_xx_x_xxxx___x___xx_xx, DecodeString("ÕÏÄÏÙÕ¹«¥±°\u0088", "\u009F5Uo\u0005ØI\u000C"), fileName);
        }

        public string GetBrainAttachmentFolderPath(Guid brainId)
        {
            return Path.Combine(GetAttachmentsRootFolderPath(), brainId.ToString());
        }

        public string GetAttachmentsRootFolderPath()
        {
            return Path.Combine(_folderSettings._x_xx_x_xxxx___x___xx_xx, DecodeString("ÑþòéÉ", "Pý$\u0013ëÃÐ&\u00AD"));
        }

        /// <summary>
        /// Two attachment types are named from attachment.Name with no extension added. All others
        /// reuse the base name and extension of attachment.Location. In both cases the id is
        /// appended after a separator, which keeps attachments that share a name distinct.
        /// </summary>
        public string GetAttachmentFilePath(__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x attachment, Guid id)
        {
            string outputFileName;
            if (attachment.Type == __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x.__x___x_xxxx_xxxx_x___ || attachment.Type == __xxx_xx_x____x_xxxx__x_.____x_x_xx_xx_xxx___x__x._x__x_x_________x_x_x)
            {
                outputFileName = attachment.Name + DecodeString("ü", "ó¡d©\u0001j¦`\u0011â") + id.ToString(DecodeString("\u0094", "¨0\u0081\u00A0µÏ\u007F"));
            }
            else
            {
                outputFileName = Path.GetFileNameWithoutExtension(attachment.Location) + DecodeString("\u001F", "%\u0090¬Ý\rR-") + id.ToString(DecodeString("N", "ÓUÃ3]a\u0019h×2")) + Path.GetExtension(attachment.Location);
            }
            return Path.Combine(GetBrainAttachmentFolderPath(attachment.BrainId), outputFileName);
        }

        /// <summary>
        /// Gives the same root/brainId/file layout as GetBrainAttachmentFolderPath, but from a
        /// supplied file name. Path.GetExtension keeps the leading dot and is empty when the name
        /// has none.
        /// </summary>
        public string GetAttachmentFilePath(Guid brainId, Guid id, string fileName)
        {
            string name = Path.GetFileNameWithoutExtension(fileName);
            string extension = Path.GetExtension(fileName);
            string str = name + DecodeString("ª", "\u009D±PVÈç") + id.ToString(DecodeString("À", "ØÔ\u000Eò\\b")) + extension;
            return Path.Combine(GetAttachmentsRootFolderPath(), brainId.ToString(), str);
        }



        /// <summary>
        /// Evaluated once, during type initialization.
        /// </summary>
        public static readonly string DefaultName = DecodeString("", "");

    }
}
