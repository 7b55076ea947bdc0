/*
 * Builds file-system paths for per-brain files, temporary files, profiles, reports, resources and
 * attachment copies. Each per-brain path joins a name from BrainFileNames onto GetBrainFolder,
 * which turns the brain's Guid into a folder name under the brains folder. Every other path starts
 * at the data folder, and the folder names, separators and format specifiers in those paths are
 * produced at run time by DecodeString. GetTempFolder creates its folder when it is missing, so
 * each temp-path getter also makes sure the directory exists.
 */
using System;
using System.IO;
using WelreLio.Core.Models;

namespace WelreLio.Core.IO
{
    public class BrainPaths
    {
        private readonly SystemInfo _systemInfo;
        private readonly AppFolders _appFolders;
        public BrainPaths(SystemInfo systemInfo, AppFolders appFolders)
        {
            _systemInfo = systemInfo;
            _appFolders = appFolders;
        }

        public string GetDatabasePath(Guid brainId)
            => Path.Combine(GetBrainFolder(brainId), BrainFileNames.Database);

        public string GetSettingsPath(Guid brainId)
            => Path.Combine(GetBrainFolder(brainId), BrainFileNames.Settings);

        /// <summary>
        /// The Guid's 16 bytes encode to 24 Base64 characters, the last two being '=' padding, so
        /// Substring(0, 22) keeps exactly the unpadded part.
        /// </summary>
        public string GetBrainFolder(Guid brainId)
        {
            string a = Convert.ToBase64String(brainId.ToByteArray()).Substring(0, 22);
            // With this check, a brain's folder name has a different length on Windows without
            // long-path support than elsewhere.
            if (_systemInfo.Platform == Platform.Windows && _systemInfo.LongPathSupport == LongPathSupport.None)
            {
                // On windows we use a shorter base path to avoid "path too long issues".
                a = a.Substring(0, 5);
            }

            return Path.Combine(_appFolders.BrainsFolder, a);
        }

        public string GetIndexPath(Guid brainId)
            => Path.Combine(GetBrainFolder(brainId), BrainFileNames.Index);

        public string GetLogPath(Guid brainId)
            => Path.Combine(GetBrainFolder(brainId), BrainFileNames.Log);

        public string GetThumbnailPath(Guid brainId)
            => Path.Combine(GetBrainFolder(brainId), BrainFileNames.Thumbnail);

        public string GetSyncStatePath(Guid brainId)
            => Path.Combine(GetBrainFolder(brainId), BrainFileNames.SyncState);

        public string GetLockPath(Guid brainId)
            => Path.Combine(GetBrainFolder(brainId), BrainFileNames.Lock);

        /// <summary>
        /// A new Guid is made on each call, so repeated calls give different file names inside the
        /// temp folder.
        /// </summary>
        public string GetNewTempPath()
            => Path.Combine(GetTempFolder(), Guid.NewGuid().ToString(DecodeString("Ó", "¡úÛ%3")));

        public string GetTempDataPath()
            => Path.Combine(GetTempFolder(), BrainFileNames.TempData);

        /// <summary>
        /// Produces each path segment's text from an encoded string and a key.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            // Only the key's first four characters are read, and their code values are summed into
            // one base value.
            char a = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] c = text.ToCharArray();
            int o = 0;
            while (o < text.Length)
            {
                // Because % binds tighter than ^, each character is XORed with (a + 7·o) mod 255;
                // for example, with a = 100 the character at o = 2 is XORed with 114. Applying the
                // same mask again restores the input.
                c[o] = (char)(c[o] ^ (a + o * 7) % 255);
                o++;
            }

            return new string(c);
        }

        public string GetTempFolder()
        {
            string a = Path.Combine(_appFolders.DataFolder, DecodeString("¾\u0094\u0095p", "\u0095sZ\u0087o"));
            // The check runs on every call, so a temp folder that has been removed is created
            // again before any temp path is returned.
            if (!Directory.Exists(a))
            {
                Directory.CreateDirectory(a);
            }

            return a;
        }

        public string GetTempPath(string fileName)
            => Path.Combine(GetTempFolder(), fileName);

        public string GetProfilePath(string name)
            => Path.Combine(_appFolders.DataFolder, DecodeString("0\u001CòâñöÎÔ", ""), name + DecodeString("", "ùÕ`\u0087è"));

        public string GetReportPath(string name)
            => Path.Combine(_appFolders.DataFolder, DecodeString("ÒúÔÀÓØÐ¶", "då¶\u0093Ê"), DecodeString("", "äe\u0016ó\u001A@öD[?4Ù{5"), name + DecodeString("´ÆÆØÜß¬¤ÿ¨±\u0081", ""));

        public string GetResourcePath(string relativePath)
            => Path.Combine(_appFolders.DataFolder, DecodeString("", "ð%\u009F\u0018¿"), relativePath);

        public string GetAttachmentFolder(Guid brainId)
            => Path.Combine(GetAttachmentsRoot(), brainId.ToString());

        public string GetAttachmentsRoot()
            => Path.Combine(_appFolders.DataFolder, DecodeString("ÅêþÕÅ", ""));

        public string GetAttachmentCopyPath(Attachment attachment, Guid copyId)
        {
            string a;
            // Folder and web-link attachments take their base from Name and get no extension.
            // Other attachments take both base and extension from Location, so the separator and
            // copy id go between them.
            if (attachment.Type == AttachmentType.Folder || attachment.Type == AttachmentType.WebLink)
            {
                a = attachment.Name + DecodeString("t", "¼\u0092>\u009D*Prñ") + copyId.ToString(DecodeString("\u0006", ""));
            }
            else
            {
                a = Path.GetFileNameWithoutExtension(attachment.Location) + DecodeString("t", "$ÎîI\u000EÇ]¢") + copyId.ToString(DecodeString(",", "\u009F7Ú\u0090UÐÆÉRU*")) + Path.GetExtension(attachment.Location);
            }

            return Path.Combine(GetAttachmentFolder(attachment.BrainId), a);
        }

        /// <summary>
        /// Uses the same layout as GetAttachmentFolder, the attachments root and then the brain
        /// Guid in default format, but takes the name from fileName instead of from an Attachment.
        /// </summary>
        public string GetAttachmentCopyPath(Guid brainId, Guid copyId, string fileName)
        {
            string a = Path.GetFileNameWithoutExtension(fileName);
            string c = Path.GetExtension(fileName);
            return Path.Combine(GetAttachmentsRoot(), brainId.ToString(), a + DecodeString("L", "×\u0001)\u0011íÂbàtø") + copyId.ToString(DecodeString("Æ", "'s\u0014ùbsé")) + c);
        }

        /// <summary>
        /// The initializer runs once, when the type is initialized, and every later read of
        /// ReservedName returns that result.
        /// </summary>
        public static readonly string ReservedName = DecodeString("\u008E¦·¤", "");
    }
}
