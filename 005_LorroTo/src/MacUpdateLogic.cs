/*
 * Installs an update by copying the running app bundle into a temp folder and starting an external
 * updater process. The updater gets that copy, the current process id and the new app's path. A
 * call carrying the restart flag is then sent to the application thread. The explicit interface
 * members forward to the public methods, and all literals pass through the same keyed XOR
 * DecodeString used at registration.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio.Desktop;
using WelreLio.Desktop.Updates;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace LorroTo
{
    public class MacUpdateLogic : IPlatformUpdateLogic
    {
        bool IPlatformUpdateLogic.InstallUpdate(Version version, bool restart) => ApplyUpdate(version, restart);
        string IPlatformUpdateLogic.GetInstallerLocation(Version version) => GetUpdatedAppPath(version);

        /// <summary>
        /// The path is made of the temp folder, a fixed subfolder and a last segment formatted from
        /// the version; ApplyUpdate passes it on to the updater.
        /// </summary>
        public string GetUpdatedAppPath(Version version)
        {
            return Path.Combine(Path.GetTempPath(),
                DecodeString("sxs\u000BX[_#:.?3J?\u001A\u001CÂõïüò", "+dù\u0086ô]\u0005w"),
                string.Format(DecodeString("", "æBrµ2\u0092"), version));
        }

        public static string AppBundlePath
        {
            get
            {
                // The relative segments below are resolved from the folder holding this assembly,
                // and GetFullPath turns the combined path into an absolute, normalized one.
                string appDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                return Path.GetFullPath(Path.Combine(new[]
                {
                    appDirectory,
                    DecodeString("\u0092í", "\u0095¨\rq÷Û4Ú"),
                    DecodeString("5\u000C", "\tLMx{Õna\u008BÑNºuu"),
                    DecodeString("\u008F\u0086", "ÖDËº\u0082±ç"),
                    DecodeString("l ?</\u0013\u000B\n\u0005", "ã±2v"),
                    DecodeString("", "")
                }));
            }
        }

        private static readonly ILogger Logger =
            LogManager.GetLogger(
                DecodeString("", "Ìðù&\u001C\u0087Tq"));

        public bool ApplyUpdate(Version newVersion, bool restart)
        {
            string to = Path.Combine(Path.GetTempPath(), DecodeString("tqH\u0002GR$*=74\nE&\u0011åÅüôõÍ","È\u00A0©\u0004R`*à\u0080ÆD\u001Ay´"), DecodeString("¦\u0091dJ}wtJ~B]!3+\u001D9\u000F\u001A\u0014\nQçýä", "/q\u0089ÈÇC"));

            // Any earlier copy is removed first so the new copy does not mix with leftover files.
            if (Directory.Exists(to))
                Directory.Delete(to, true);

            try
            {
                SysUtil.CopyDirectory(AppBundlePath, to, true,
                    true);
            }
            catch (DirectoryNotFoundException)
            {
                Logger.Error(LogMessage.Format(DecodeString("ðÜ\u00AD§·½À\u0093\u0081Õ\u009Fk{k9FUAX\u001C", "") + AppBundlePath + DecodeString("©äø¾", "yíf»\u009A") + to));
                return false;
            }

            string welreLioApp = GetUpdatedAppPath(newVersion);

            LaunchUpdater(to, welreLioApp);

            // This runs only after the updater process has started, and passes the restart flag
            // through.
            Xwt.Application.ExecuteOnApplicationThread(() => { WelreLio._xxxxx_xx____x___x_____._x_xxx____x___x__x_____x._xxxx____xxx___xxxx_x_xx(restart, true, true, true, false); }, true);
            return true;
        }

        private void LaunchUpdater(string backToDir, string newAppPath)
        {
            string appDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var updaterPath = Path.GetFullPath(Path.Combine(new[]
            {
                appDirectory, DecodeString("rM", ""), DecodeString("\u0011h", "\nN\u009FG¾!5Ö\u0084ZI"), DecodeString("kb", "\\h` ^¾Ûü_ò)\u007F"), DecodeString("ùð", "")
            }));

            // Format slots 0–3 receive the copy folder, this process's id, the new app path and
            // the updater path, in that order.
            var screw = string.Format(
                DecodeString("×\u00874v09\r\nOG[0j\u0010;+\u000F\u0002\u001AFËçããÿÉÀ\u0093ê³§¬³®\u0097¢\u0096Äz9r6NK^@Z%zl.n\u001EHQ<\u001AõùýõÃÝÙØÐøî¨é\u009CÊ", "\u0017?ÏÏâ\u0080"),
                backToDir,
                Process.GetCurrentProcess().Id, newAppPath, updaterPath);

            Logger.Info(LogMessage.Format(DecodeString("cC_78:4\u0006H\u001A\u0006\u0019åÿ÷¹ÈÂÂÅÙ±ðñ", "¿g¿I\u0082+*") + screw));

            // With UseShellExecute false the process starts directly rather than through the
            // shell, and nothing waits for it to exit.
            Process.Start(new ProcessStartInfo(DecodeString("", ""), screw) { UseShellExecute = false });
        }

        /// <summary>
        /// Same algorithm as MacPlatformRegistration.DecodeString: a short key returns the input,
        /// otherwise each char is XORed with (v + 7i) % 255, where v is the sum of the first four
        /// key chars.
        /// </summary>
        internal static string DecodeString(string encoded, string key)
        {
            if (key.Length < 4) return encoded;
            char v = (char)(key[0] + key[1] + key[2] + key[3]);
            return new string(encoded.ToCharArray().Select((c, i) => (char)(c ^ (v + i * 7) % 255)).ToArray());
        }
    }
}
