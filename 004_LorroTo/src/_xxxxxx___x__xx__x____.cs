/*
 * Runs the platform update step by copying a bundled updater directory into a temporary folder,
 * starting that updater as a separate process, and then asking the application thread to shut
 * down. The updater receives the extraction path, this process's id, the expected installer path
 * and a resolved application path. Every path and format string is decoded at runtime by
 * Unscramble.
 */
using AppKit;
using Foundation;
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using WelreLio;
using WelreLio._x_x__xxx_x____xxx_x_xx;
using WelreLio._x_x__xxx_x____xxx_x_xx.__xx_x_xxx__xxx__x_x_x_;
using WelreLio._xxx__xxx__xx__x__x_xxxx;
using Xwt;

namespace LorroTo
{
    public class _xxxxxx___x__xx__x____ : IPlatformUpdateLogic
    {
        /// <summary>
        /// The explicit interface members forward to the public methods, so both entry points
        /// behave the same.
        /// </summary>
        bool IPlatformUpdateLogic.InstallUpdate(Version version, bool restart) => __x___x_x__x_x__x___x_xx(version, restart);
        string IPlatformUpdateLogic.GetInstallerLocation(Version version) => _x_x__xx_xx__xxxxx_xx_xx(version);

        public string _x_xx_xx___x__x__x_xxxxx
        {
            get
            {
                return Unscramble("", "-E>1");
            }
        }

        public string _x_x__xx_xx__xxxxx_xx_xx(Version version)
        {
            // The installer path sits under the system temp directory, with the version formatted
            // into the file name.
            return Path.Combine(Path.GetTempPath(), Unscramble("]*!}.\t\r\r\u0004\u001Cíå¼ÍÈÂìÇÝª¤", "Àb#÷\u0006ç¸Õu"), string.Format(Unscramble("ÉÌÎðË¡®\u00A0®ì\u009EÄ\u008B\u0091p", ""), (object)version));
        }

        public static string _x_xx_x__x_xxxx________
        {
            get
            {
                // The path is resolved against the directory of the executing assembly and
                // normalized with GetFullPath.
                return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Unscramble("61", ")\u008E\u0084Ûé#Ç"), Unscramble("", ""), Unscramble("", "bºlÇôcH")));
            }
        }

        public bool __x___x_x__x_x__x___x_xx(Version version, bool restart)
        {
            string extractPath = Path.Combine(Path.GetTempPath(), Unscramble("K@[\u00130#7;\u0012\u0006\u0007\u001BR×âôÚíÇÄÚ", "\u009F`ºm²jA"), Unscramble("bU!\t 8\t\tN \u000Cçëåý¿îÈØË§»þ¶®\u0095", ")¬\nVRi2("));
            // An earlier extraction is removed first so the copy starts from an empty target.
            if (Directory.Exists(extractPath))
            {
                Directory.Delete(extractPath, true);
            }
            try
            {
                // If the source directory is missing, the install returns false instead of
                // throwing.
                __xxxx_xx____xx_xx_xxx_._xxxx_xxxxxxxx___xxxx__(_x_xx_x__x_xxxx________, extractPath, true, true);
            }
            catch (DirectoryNotFoundException)
            {
                return false;
            }
            string updatePath = _x_x__xx_xx__xxxxx_xx_xx(version);
            // The updater is started before shutdown is requested, and it is passed this process's
            // id.
            LaunchUpdater(extractPath, updatePath);
            // Shutdown runs on the application thread, with the restart flag passed through.
            Xwt.Application.ExecuteOnApplicationThread(() => _xxx_x__x__x__xxxx__xx__.______x_xxxx_x___x_xxx__(restart, true, true, true, false), true);
            return true;
        }

        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters, so the key needs at least
            // four. Each character is XORed with (seed + 7i) mod 255. For example, with seed 200
            // at index 10 the mask is 270 mod 255 = 15. Because XOR is its own inverse, the same
            // key both encodes and decodes.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < (int)chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        private void LaunchUpdater(string extractPath, string updatePath)
        {
            string fullPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Unscramble("|w", "ñ£\u009E\u001E<+$"), Unscramble("\u0019\u0010", "")));
            // The arguments are the extraction path, the current process id, the installer path
            // and the resolved application path, in that order.
            string arguments = string.Format(Unscramble("", "Ñ\u000FÖé^\u000EY"), new object[] { extractPath, Process.GetCurrentProcess().Id, updatePath, fullPath });
            // UseShellExecute is false, so the executable is started directly with these arguments
            // rather than through the shell.
            Process.Start(new ProcessStartInfo(Unscramble("", ""), arguments)
            {
                UseShellExecute = false
            });
        }
    }
}
