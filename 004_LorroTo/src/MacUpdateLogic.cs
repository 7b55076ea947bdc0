using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using WelreLio._xx__xxx_x__x__xxx_xx_xx;
using WelreLio._xx__xxx_x__x__xxx_xx_xx.__xxxx__x___xx____xx_xx_;
namespace LorroTo
{
    public class MacUpdateLogic : IPlatformUpdateLogic
    {
        bool IPlatformUpdateLogic.InstallUpdate(Version version, bool restart) => ___x______xx_x_x__xx__x_(version, restart);
        string IPlatformUpdateLogic.GetInstallerLocation(Version version) => _x__xxx____________xxx_x(version);

        public string _xx__x___xx____x_x__x___
        {
            get { return Unscramble("", ""); }
        }

        public string _x__xxx____________xxx_x(Version version) { return Path.Combine(Path.GetTempPath(), Unscramble("rwr\u0008Y\\^ ;1>0K8\u001B\u001FÃúîÿó", ""), string.Format(Unscramble("u@JtO%\"<\"P\u001A@\u000F\u0015ó", ""), version)); }

        public static string _xx__x_x_xx_x__x_x__xx
        {
            get { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Unscramble("©\u00A0", ""), Unscramble("¤\u0098vcfhBM\\", "ç\u009F O,xÐ\u008Ew8Ãæ"), Unscramble("ÜçóßÖÊÛ×à\u0092¾±½\u0097\u008FÑ°ek~pn\rKAH", ""))); }
        }

        public bool ___x______xx_x_x__xx__x_(Version version, bool restart)
        {
            var managerFolder = Path.Combine(Path.GetTempPath(), Unscramble("", "1\u000EJìÌGgÍÖ\u0006("), Unscramble("", "\u0007¤¯\u008Eç1\u00A0×Ì¦"));
            if (Directory.Exists(managerFolder)) Directory.Delete(managerFolder, true);

            try { WelreLio.__xxxx_x__xx_x_xx_x_x___._x_xx_____x_xx_x__xxx_x.__xx__xx__xx__x_x____xxx(_xx__x_x_xx_x__x_x__xx, managerFolder, true, true); }
            catch (DirectoryNotFoundException) { return false; }

            string updateFolder = _x__xxx____________xxx_x(version);
            LaunchUpdateManager(managerFolder, updateFolder);
            Xwt.Application.ExecuteOnApplicationThread(() => {
                __x____x__x_xx_xxxx_xxx.___xx_x_x__xxxxxxx___x(restart,
                    true,
                    true,
                    true,
                    false);
            }, true);
            return true;
        }

        private void LaunchUpdateManager(string managerFolder, string updateFolder)
        {
            var appPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Unscramble("\u001C\u0017", "Á\u001A]øq"), Unscramble("XS", "")));
            var arguments = string.Format(Unscramble("", "\tÈýþa"),
                    managerFolder,
                    System.Diagnostics.Process.GetCurrentProcess().Id,
                    updateFolder,
                    appPath);
            Process.Start(new ProcessStartInfo(Unscramble("1\u0015\t\u001D", ""), arguments) { UseShellExecute = false });
        }

        private static string Unscramble(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0;
                i < chars.Length;
                i++)
            {
                chars[i] =
                    (char)(chars[i] ^
                           (seed + (i * 7)) % 255);
            }
            return new string(chars);
        }
    }
}
