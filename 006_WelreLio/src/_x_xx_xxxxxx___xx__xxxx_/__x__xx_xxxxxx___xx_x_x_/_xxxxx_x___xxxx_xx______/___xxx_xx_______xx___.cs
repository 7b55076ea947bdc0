/*
 * Registers the desktop platform's services in a TinyIoC container and implements the step that
 * hands a downloaded update package to a separate updater process. The registration method runs
 * another registration routine with the same container and contexts, then adds its own mappings.
 * The update logic derives the package path from the temp directory and the version, rejects
 * missing or empty packages, and starts a temp copy of the updater with the current process id,
 * version, install directory and package path. It then schedules a call on the application thread.
 */
using System;
using System.IO;
using TinyIoC;
using WelreLio.__x_x__xxx_x_______xxx_;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;
using WelreLio._x_x_xxx_x___x__x__x_x_;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x_xx_xxxxxx___xx__xxxx_.__x__xx_xxxxxx___xx_x_x_._xx____x___xx_x_xxx_xx_x;

namespace WelreLio._x_xx_xxxxxx___xx__xxxx_.__x__xx_xxxxxx___xx_x_x_._xxxxx_x___xxxx_xx______
{
    internal static class ___xxx_xx_______xx___
    {
        public static void _____x_x_xx__x_x_xxxxx_x(TinyIoCContainer container, WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x_x_x___x_xx___xx_x_xxx clientContext, WelreLio._x__x__xx_______xxxxx__x._xxxx_xx____x___xxxx_x coreContext)
        {
            // Runs before the mappings below, so the shared registrations exist by the time these
            // are added.
            __x_x__xxx_x_______xxx_.___x___xx_x_x_x__x____x._______x___xxxxx__x_xx__(container, clientContext, coreContext);
            container.Register<WelreLio._x_x_xxx_x___x__x__x_x_.IGraphicsManager, WelreLio._x_xx_xxxxxx___xx__xxxx_.__x__xx_xxxxxx___xx_x_x_._x_xx_x_x_xxxx_x__xxx__x._x_xxxxx_xxxx_xx___>().AsSingleton();
            container.Register<WelreLio.__x_x__xxx_x_______xxx_.INativeDesktopUtilities, NativeDesktopUtilities>().AsSingleton();
            container.Register<WelreLio._x_x_x_xxxx_xxxxx__xx_xx.INativeClientUtilities, ___xx_x_____x_x__x_____x>().AsSingleton();
            container.Register<WelreLio._x__x__xx_______xxxxx__x.INativeCoreUtilities, ___xx_x_____x_x__x_____x>().AsSingleton();
            container.Register<WelreLio.__x_x__xxx_x_______xxx_._x__xx___xxxx_xx____xx_.IPlatformUpdateLogic, _x_xxx___x_xx__xxx_xxx_x>().AsSingleton();

            container.Register<Ixlerio.___x____xxxxxxxxx_x_x__x, Ixlerio.WpfEditor.WindowsSpellChecker>().AsSingleton();
            container.Register<WelreLio.__x_x__xxx_x_______xxx_.IFileTypeAccessor, __xxx_xxxx__x_x__xx___x>();
            // The instance is created once here and registered as that object, so resolving its
            // type returns this same instance.
            var coreInstance = _______x___x_x___xx__x_.___xxxx__x_xx_xx_____x_();
            container.Register<WelreLio._x__x__xx_______xxxxx__x._____x_xxxxxxxx_x__xx__>(coreInstance);
        }
    }

    public class _x_xxx___x_xx__xxx_xxx_x : WelreLio.__x_x__xxx_x_______xxx_._x__xx___xxxx_xx____xx_.IPlatformUpdateLogic
    {
        private static readonly WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.ILogger Logger = WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___._x___xxxx_x_____xxx.GetLogger(DecodeString("!\u0014æÈãùöÈ\u0083ãÒ¬\u00AD¿\u00A0\u00ADË\u00AD\u0083\u008A,J\u007Fe{lACVo\u0018#7)\u0002\u0004\0\u0014Õ÷êôèÆæÞßÖ¥\u0084¹«\u008E", "^Ù%\u0018P¸\u0081EÈÁWg"));

        /// <summary>
        /// File name of the updater, looked up in the entry assembly's directory and copied to temp
        /// before launch.
        /// </summary>
        public static readonly string _xxxxxx_xx_x____xx_xx_x = DecodeString("cV \u000E!;\u0008\u0006:\u0006\u0019åÿ÷ÑÅËÞÐÎí¯©½", "¡³\u0088YÜm");

        /// <summary>
        /// Depends only on the version, so the existence check and the launch arguments always
        /// refer to the same package file.
        /// </summary>
        public string _x_xx_x__xxxx____x_xxxxx(System.Version version) => Path.Combine(Path.Combine(Path.GetTempPath(), DecodeString("", "Ð¹\u001B\u0014Þ¹V"), DecodeString("ÆêÅÉÛÓÎ", "B.°r£µ\u00ADl")), String.Format(DecodeString("ØûÿãÚÎßÓä°â¤À®\u0080\u0086\u0088eg~|R\tKMY", ""), version));

        /// <summary>
        /// Returns false when the package is missing, empty, or the updater file cannot be found.
        /// Otherwise it starts the updater, schedules the call on the application thread with
        /// closeFlag, and returns true.
        /// </summary>
        public bool _xxx__x__x___xxx_xx_(System.Version version, bool closeFlag)
        {
            var packagePath = _x_xx_x__xxxx____x_xxxxx(version);
            if (!File.Exists(packagePath))
            {
                return false;
            }
            var packageInfo = new FileInfo(packagePath);
            // A zero-length file is deleted, so that a later call with the same version does not
            // find it again.
            if (packageInfo.Length == 0L)
            {
                File.Delete(packagePath);
                return false;
            }
            try
            {
                // Only FileNotFoundException is handled; any other failure from copying or
                // starting the process reaches the caller.
                LaunchUpdater(version);
            }
            catch (FileNotFoundException missingFileException)
            {
                Logger.__x__xx__xx___xxxx_xxxx(WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___.___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(DecodeString("", "\u000Cû×Úê"), new object[] { missingFileException.FileName }), 41);
                return false;
            }
            Xwt.Application.ExecuteOnApplicationThread(() => WelreLio.__x_x__xxx_x_______xxx_._x_x__x_xx_xx_xx__xx.___x___xxxxxxxx_x_xx(closeFlag, true, true, true, false), true);
            return true;
        }

        /// <summary>
        /// Copies the updater first, so the process started is the temp copy and not the file in
        /// the install directory.
        /// </summary>
        private void LaunchUpdater(System.Version version)
        {
            string updaterPath = CopyUpdaterToTemp();
            string installDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
            string packagePath = _x_xx_x__xxxx____x_xxxxx(version);
            System.Diagnostics.Process updaterProcess = new System.Diagnostics.Process();
            updaterProcess.StartInfo.FileName = updaterPath;
            // The format fills placeholders in this order: current process id, version, install
            // directory, then package path.
            updaterProcess.StartInfo.Arguments = string.Format(DecodeString("\u0014?\u0017\u0003\u001E\u0016BÏãçïÃÅÜ\u0097î·£°¿\u0092\u009B¦\u0092À~<n:wM]ET+%o\"Q\u001ANW5íùåùóÊÈÐÿ«»µ´ª\u008A\u009E\u008AÇy;m5>\u0007e]I5)#:8\u0016;\u0013\rèºõ¦á\u0081", "ì²\u0010¥x \u0096%â±dW\nÇ×d"), System.Diagnostics.Process.GetCurrentProcess().Id, version, installDirectory, packagePath);
            updaterProcess.StartInfo.Verb = DecodeString("v~|xS", "¨Ip¡_h#8");
            updaterProcess.Start();
        }

        /// <summary>
        /// Same key-summing XOR routine as in the preview control, so a string and key pair decodes
        /// identically in both.
        /// </summary>
        private static String DecodeString(String encoded, String key)
        {
            Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
            Char[] chars = encoded.ToCharArray();
            for (Int32 index = 0; index < chars.Length; index++)
            {
                chars[index] = (Char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new String(chars);
        }

        /// <summary>
        /// CreateDirectory does nothing if the folder exists, and the copy overwrites any earlier
        /// updater. A missing source raises FileNotFoundException, which the update method logs.
        /// </summary>
        private string CopyUpdaterToTemp()
        {
            var tempDirectory = Path.Combine(Path.GetTempPath(), DecodeString("æÑ¥\u0085¼´µ\u008D", ""));
            Directory.CreateDirectory(tempDirectory);
            var sourcePath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), _xxxxxx_xx_x____xx_xx_x);
            var targetPath = Path.Combine(tempDirectory, DecodeString("æÑ¥\u0085¼´µ\u008D¿\u0081\u009Cask]yOZTJ\u0011#51", "\u0003í\r´î"));
            File.Copy(sourcePath, targetPath, true);
            return targetPath;
        }
    }
}
