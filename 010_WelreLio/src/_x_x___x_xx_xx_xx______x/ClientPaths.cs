/*
 * Builds file and directory paths for the client, mostly under the root path read from _config.
 * Accounts, temp and logs are placed instead under the path returned by _directories. Each segment
 * name is produced at run time by Decode from its literal. The export, accounts, temp, logs,
 * per-account and backup getters also create their directory on every call, which
 * Directory.CreateDirectory treats as a no-op when it already exists, while the others only
 * compute a path.
 */
using System;
using System.IO;

namespace WelreLio._x_x___x_xx_xx_xx______x
{

    public class ClientPaths
    {
        /// <summary>
        /// Decoded once when the type is initialized; GetStoreFilePath places it under the config
        /// root.
        /// </summary>
        public static readonly string StoreFileName = Decode("²mh~`", "2\u001D\u008B!gÒN");

        private readonly ____xx__x__x__x__x._xxx___x__xxxxxx_xx__x__ _config;
        private readonly ____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx_x__xxx_x_xx__x__xx_ _directories;
        private readonly ___x___x_x__xxxxx_xxxx _overrides;
        public ClientPaths(____xx__x__x__x__x._xxx___x__xxxxxx_xx__x__ config, ____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx_x__xxx_x_xx__x__xx_ directories, ___x___x_x__xxxxx_xxxx overrides)
        {
            _config = config;
            _directories = directories;
            _overrides = overrides;
		}

		/// <summary>
		/// Returns the override value whenever it is non-null and falls back to the config value
		/// only when it is null.
		/// </summary>
		public string GetEffectiveValue()
        {
            return _overrides.__x___x__xx_x__x_x____x_ ?? _config.__x_x_xx____x__xx___x_;
        }

        /// <summary>
        /// Same XOR scheme as in AccountLicenseMonitor: the seed is the sum of the first four key
        /// chars, and char i is XORed with (seed + 7·i) mod 255, so only the low eight bits of each
        /// char change.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed;
            seed = (char)(key[0] +
                key[1] +
                key[2] +
                key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// The item id's default Guid string names the file, and variant chooses which of two
        /// decoded suffixes is appended.
        /// </summary>
        public string GetItemFilePath(Guid itemId, bool variant)
        {
            return Path.Combine(_config.____x_____x_x__xx___xxx,
            Decode("5\u000CäåýÎÉÝÂÔÓ¥¢¾ª", "¼H¼µï \u0093"),
            itemId.ToString() + (variant ? Decode("Þ\u0080\u009Bd}", "\u00141\u00A0\u000B§\n") : Decode("f?8:", "")));
        }

        public string GetStoreFilePath()
        {
            return Path.Combine(_config.____x_____x_x__xx___xxx,
            StoreFileName);
        }

        private string GetNamedFilesFolder()
        {
            return Path.Combine(_config.____x_____x_x__xx___xxx,
            Decode("7\u001Aááõ", "h\u00121È=\u0005¹rÌ"));
        }

        /// <summary>
        /// Path.Combine drops earlier segments when fileName is rooted, so an absolute fileName
        /// comes back unchanged.
        /// </summary>
        public string GetResourceFilePath(string fileName)
        {
            return Path.Combine(_config.____x_____x_x__xx___xxx,
            Decode("ÜÎÆÛõÜ§£·", "¬P¯íÊ"), fileName);
        }

        public string GetDataFilePath()
        {
            return Path.Combine(_config.____x_____x_x__xx___xxx,
            Decode("¢\u009E\u0092\u008Ck}qe]DO[_", ""));
        }

        /// <summary>
        /// Unlike the directory getters, neither this method nor GetNamedFilesFolder creates the
        /// folder.
        /// </summary>
        public string GetNamedFilePath(string fileName)
        {
            return Path.Combine(GetNamedFilesFolder(),
            fileName);
        }

        public string GetSharedFolderPath()
        {
            // The subfolder name is a static constant on the directories type rather than a
            // decoded literal.
            return Path.Combine(_config.____x_____x_x__xx___xxx,
            ____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx_x__xxx_x_xx__x__xx_.______x__xx_xxx___x___x_);
        }

        public string GetSharedFilePath()
        {
            return Path.Combine(GetSharedFolderPath(),
            Decode("", "êÀo±tñ:÷}µ"));
        }

        public string GetStateFilePath()
        {
            return Path.Combine(_config.____x_____x_x__xx___xxx,
            Decode("ßêúþËÆ×û²¦§»", ""));
        }

        public string GetIndexPath()
        {
            return Path.Combine(_config.____x_____x_x__xx___xxx,
            Decode("ZyNF\\", "Ç\u0093(\u008F\r\täÐXV"));
        }

        public string GetCachePath()
        {
            return Path.Combine(_config.____x_____x_x__xx___xxx,
               Decode("", ""));
        }

        public string GetSettingsPath()
        {
            return Path.Combine(_config.____x_____x_x__xx___xxx,
            Decode("lBCO5\n&89\r\u0005\u0015\n®óöá", "»$øLx"));
        }

        public string GetHistoryPath()
        {
            return Path.Combine(_config.____x_____x_x__xx___xxx,
            Decode("ù´»»¹°\u00AD\u0085\u0082\u008CuJfxyMEUJn36!", ""));
        }

        public string GetNestedFilePath()
        {
            return Path.Combine(_config.____x_____x_x__xx___xxx,
            Decode("", "gÒ¸æ¿ê.\u0090\u0090"),
            Decode("(ûúäòó", "5ìÜ|\u009A{\u0019*Î"));

        }

        public string GetArchivePath()
        {
            return Path.Combine(_config.____x_____x_x__xx___xxx,
            Decode("", "\\sr\u007F¶M¤"),
            Decode("\u0095´«§", ""));
        }

        public string GetExportDirectory()
        {
            string directory = Path.Combine(_config.____x_____x_x__xx___xxx,
            Decode("", "=4Ë\u000B\u000B\u007F\u0019\u000CµÂ"));
            Directory.CreateDirectory(directory);
            return directory;
        }

        public string GetAccountsDirectory()
        {
            // Rooted at the path from _directories rather than at the config root, as the temp and
            // logs directories are.
            string directory = Path.Combine(_directories.__x__xx_x___(),
            Decode("@sGDUDj !#", ""));
            Directory.CreateDirectory(directory);
            return directory;
        }

        public string GetTempDirectory()
        {
            string directory = Path.Combine(_directories.__x__xx_x___(),
            Decode("NhzpowO\\H", "\u0088ú\u00A0Ûh\u000B)á\u0090óµ~í\u0096"));
            Directory.CreateDirectory(directory);
            return directory;
        }

        public string GetLogsDirectory()
        {
            string directory = Path.Combine(_directories.__x__xx_x___(),
            Decode("íÚî¤¥¿", ""));
            Directory.CreateDirectory(directory);
            return directory;
        }

        /// <summary>
        /// Calls GetAccountsDirectory, so both the accounts folder and this account's folder are
        /// created. Path.Combine throws ArgumentNullException for a null accountName.
        /// </summary>
        public string GetAccountDirectory(string accountName)
        {
            string directory = Path.Combine(GetAccountsDirectory(), accountName);
            Directory.CreateDirectory(directory);
            return directory;
        }

        /// <summary>
        /// Creates the account folder as a side effect even when only a path is wanted; the file
        /// name is a constant from the directories type.
        /// </summary>
        public string GetAccountDatabasePath(string accountName)
        {
            return Path.Combine(GetAccountDirectory(accountName),
            ____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_xx_x______xxxxxx_xx_x);
        }

        public string GetAccountSettingsPath(string accountName)
        {
            return Path.Combine(GetAccountDirectory(accountName),
            ____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._x_x_x______xxx_xx_x__xx);
        }

        /// <summary>
        /// The constant extension is appended to name as is, with no check for an extension that is
        /// already present.
        /// </summary>
        public string GetExportFilePath(string name)
        {
            return Path.Combine(GetExportDirectory(),
            name + ____xx__x__x__x__x._xx_x__x_xxx_xx_xxx_.__xx___xx___xxxx__x____._xx_x__xx__xxxxx_x_xx__x);
        }

        /// <summary>
        /// The backup folder is created before the path is returned; the file is named by the id's
        /// Guid string plus a decoded suffix.
        /// </summary>
        public string GetBackupFilePath(Guid itemId)
        {
            string directory = Path.Combine(_config.____x_____x_x__xx___xxx,
            Decode("¾\u0099\u0099|XfxTB]", "ÜçåD\u0096@A\u008Fsú"));
            Directory.CreateDirectory(directory);
            return Path.Combine(directory,
                itemId.ToString() + Decode("?rlIC", ""));
        }
    }
}
