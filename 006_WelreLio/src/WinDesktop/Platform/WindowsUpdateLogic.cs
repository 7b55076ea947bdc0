/*
 * Installs a downloaded update on Windows. The installer is expected at a per-version path under
 * the temp folder. When that file exists and is non-empty, an updater executable shipped beside
 * the entry assembly is copied to a temp folder and started with this process's id, the version,
 * the application directory and the installer path. The application is then asked to shut down.
 * Every string literal here passes through Decrypt before use.
 */
namespace WelreLio.WinDesktop.Platform
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using Xwt;
    using WelreLio.Desktop;
    using WelreLio.Common;
    using WelreLio.Common.Logging;

    public class WindowsUpdateLogic : UpdateManager.IPlatformUpdateLogic
    {
        /// <summary>
        /// Name of the updater executable that CopyUpdater looks for in the entry assembly's
        /// directory.
        /// </summary>
        public static readonly string UpdaterFileName = WindowsUpdateLogic.Decrypt("QdvXSIFXh4/3-\u0005/\u000B\u0019\u000Cæø¿ýçÃ", "ãÖqØBV\u008Cõß³\"");

        private static readonly ILogger Logger = LogManager.GetLogger(WindowsUpdateLogic.Decrypt("JMIqH !!x\n\r\u0005\u0016\u0016÷ô\u00A0ÔìÓ\u0084ò×Í£\u0084¹«\u008EÇ\u00A0\u009B\u009Frk{iO|@S_1)\u001F5\u0006\u0001\u000C?\u0010ôç", "¸(ÌpÚAv"));

        /// <summary>
        /// Temp folder, two nested subfolders, then a file name formatted from the version, so each
        /// version gets its own installer path; StartUpdater hands this same path to the updater.
        /// </summary>
        public string GetInstallerPath(Version version)
        {
            return Path.Combine(Path.Combine(Path.GetTempPath(), WindowsUpdateLogic.Decrypt("úÝÙ\u0081¸°±±", "[\u0089ÜìjÚLç\u0089·ôF1áånfrvrÂ×\u0099"), WindowsUpdateLogic.Decrypt("s]PZ6,#", "\u001B\u0083\u0017p<")), string.Format(WindowsUpdateLogic.Decrypt("ÁôÆèÃÙÖ¨í¯ë\u009FÉ¹\u0099\u008DrlxwG[\u001ERF ", "\u008BBï×¶Ç¤"), version));
        }

        /// <summary>
        /// Returns false, leaving the application running, when there is no usable installer or the
        /// updater binary is missing; returns true only after the updater has started and shutdown
        /// has been queued. Other exceptions propagate to the caller.
        /// </summary>
        public bool TryInstallUpdate(Version version, bool restart)
        {
            string text = this.GetInstallerPath(version);
            if (!File.Exists(text))
            {
                return false;
            }
            FileInfo fileInfo = new FileInfo(text);
            // An empty installer file is deleted and treated as absent.
            if (fileInfo.Length == 0L)
            {
                File.Delete(text);
                return false;
            }
            try
            {
                this.StartUpdater(version);
            }
            catch (FileNotFoundException ex)
            {
                WindowsUpdateLogic.Logger.Error(LogText.Format(WindowsUpdateLogic.Decrypt("D`|r>KCG\u001A'':89JK\tIý", "¤¶|*?M+"), new object[]
                {
                    ex.FileName
                }), 41);
                return false;
            }
            Application.ExecuteOnApplicationThread(delegate
            {
                ApplicationExit.Shutdown(restart, true, true, true, false);
            }, true);
            return true;
        }

        /// <summary>
        /// Keys shorter than four characters return the input unchanged. Otherwise the seed is the
        /// sum of the first four key characters, and character i is XORed with (seed + 7·i) mod
        /// 255; a seed of 300 gives masks 45, 52 and 59 for positions 0, 1 and 2.
        /// </summary>
        private static string Decrypt(string cipherText, string key)
        {
            if (key.Length < 4) return cipherText;
            char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = cipherText.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (int)((c + (char)(i * 7)) % 'ÿ'));
            }
            return new string(array);
        }

        /// <summary>
        /// The updater runs from its temp copy, not from the application directory. A missing
        /// source file surfaces as the FileNotFoundException that TryInstallUpdate catches.
        /// </summary>
        private void StartUpdater(Version version)
        {
            string text = this.CopyUpdater();
            string directoryName = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            string parameter = this.GetInstallerPath(version);
            Process process = new Process();
            process.StartInfo.FileName = text;
            process.StartInfo.Arguments = string.Format(WindowsUpdateLogic.Decrypt("\u0095¸\u0096\u0080\u009F\u0099ÃOcgoCE\\\u0017n7#0?\u0012\u001B&\u0012@ÿ»ï¹öÂÜÆÕ¬¤ì£î\u009BÍÖ²myeysJHP\u007F+;54*\n\u001E\nGúºò´½\u0086âÜÊ´¦¢¹¹\u0091º\u0090\u008Ch:u&a\u0001", "@\u0088!ê"), new object[]
            {
                Process.GetCurrentProcess().Id,
                version,
                directoryName,
                parameter
            });
            process.StartInfo.Verb = WindowsUpdateLogic.Decrypt("üàòÂÙ", "");
            process.Start();
        }

        private string CopyUpdater()
        {
            string text = Path.Combine(Path.GetTempPath(), WindowsUpdateLogic.Decrypt("wBTzM'$:", "\u0087g\r'\u0087$<"));
            // The target folder is created if needed, and File.Copy overwrites any copy left by an
            // earlier run.
            Directory.CreateDirectory(text);
            string sourceFileName = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), WindowsUpdateLogic.UpdaterFileName);
            string destFileName = Path.Combine(text, WindowsUpdateLogic.Decrypt("", ">©vâÁWG\u009F\u0013\t\u009DØ+¥Ô"));
            File.Copy(sourceFileName, destFileName, true);
            return destFileName;
        }
    }
}
