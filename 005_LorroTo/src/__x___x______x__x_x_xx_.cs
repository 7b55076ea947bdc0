using System;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using WelreLio.___x__xx_xx____x___x_xx_._x__x_xx_xxx__x_x_xxxx_;
using Xwt;


namespace LorroTo
{
    public class __x___x______x__x_x_xx_ : IPlatformUpdateLogic
    {
        bool IPlatformUpdateLogic.InstallUpdate(Version version, bool restart) => __x___xxx____x_____xxx_(version, restart);
        string IPlatformUpdateLogic.GetInstallerLocation(Version version) => __x__xxx__xxx_x_xxxxx_x_(version);

        private static readonly WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___.ILogger Logger =
            WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._xx___x_xx__x___x_x_x_x.GetLogger(
                Decode("bU!\t 8\t\t#\u0014\u001F\u00ADÚýùëÀÂÆÖ\u0097¹´¶ª\u0080\u00A0\u009C\u009DkjYznI", "Æ6=ûu\u0095"));

        /// <summary>
        /// Gets the full file path to the response file for the given version, located in the temp folder.
        /// </summary>
        /// <seealso cref="__xxx_x_x____x_x____x__x"/>
        /// <seealso cref="__x___xxx____x_____xxx_(Version,bool)"/>
        public string __x__xxx__xxx_x_xxxxx_x_(Version version)
        => Path.Combine(Path.GetTempPath(), Decode(@":ÝnrüÕ½ìÿÂ<ú9ï¢$â÷Þ^wE«êíëðð¨´7X½`Õ]², ", ":\u0008Ý¿ñ"), string.Format(Decode("ËÎÈöÉ£\u00A0¾¬î\u0098Â\u0089\u0093r",@"")
            , version));

        /// <summary>
        /// Gets the full file path to the directory containing the update scripts.
        /// </summary>
        /// <seealso cref="__x__xxx__xxx_x_xxxxx_x_"/>
        /// <seealso cref="__x___xxx____x_____xxx_(Version,bool)"/>
        public static string __xxx_x_x____x_x____x__x 
        {
            get
            {
                string location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return Path.GetFullPath(
                    Path.Combine(location, 
                    Decode("tO",""),
                    Decode("\u007Fv", "!\u008A*{îUOjª\u0088Fè"),
                    Decode(";2", "\u0002'Ë 'EH¶"),
                    Decode("ù×Ê¯²¼¶¹\u0090", ""),
                    Decode("",""))
                    );
            }
        }

        /// <summary>
        /// Copies the update scripts to the temp folder, launches them and then hands control back to the
        /// application thread.
        /// </summary>
        /// <param name="version">The version being installed.</param>
        /// <param name="restart">Passed on to the application when it is shut down for the update.</param>
        /// <returns><c>true</c> if the update scripts were launched; otherwise <c>false</c>.</returns>
        public bool __x___xxx____x_____xxx_(Version version, bool restart)
        {
            var scriptsDirectory = Path.Combine(Path.GetTempPath(),Decode(@"ã>Æ×¿ảo","ç\\ÒÞï"), 
                Decode(@"ÙÙÏÍÃÆÄ","aèæùÀÄ"));

            if (Directory.Exists(scriptsDirectory))
                Directory.Delete(scriptsDirectory, true);

            try
            {
                // Copy the update scripts directory to the temp folder.
                WelreLio._x_______xxx_xxx__x_x_._xx___x__x___x__x_x___xx.__x____x_____x_x__x_xxx_(
                    __xxx_x_x____x_x____x__x, scriptsDirectory, true, true);
            }
            catch (DirectoryNotFoundException)
            {
                Logger._____x___x___xx_xx_xx_x_(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_
                    .___x__x_xxxxxx__xxx_xx_x($@"{Decode("#\r\u001A\u0016äì¯âò\u0084ÈÝÉ¹ç¨§³\u008EÊ", "")}{__xxx_x_x____x_x____x__x}{Decode("\u0005X\\\u001A", "SDï\u009DE2v")}{scriptsDirectory}"));
                return false;
            }

            // Launch the update script with the response file for this version.
            string respPath = __x__xxx__xxx_x_xxxxx_x_(version);
            LaunchUpdateScript(scriptsDirectory, respPath);

            Application.ExecuteOnApplicationThread(new System.Action(() =>
            {
                WelreLio.___x__xx_xx____x___x_xx_._xxxxxxxx_xx__x___xx_x__._xx_xx_____x_x__x_xx__(restart, true, true, true, false);
            }), true);

            return true;
        }

        /// <summary>
        /// Manages the process of launching the platform-specific update script.
        /// </summary>
        /// <param name="scriptsDirectory">The directory holding the copied update scripts.</param>
        /// <param name="responseFilePath">The full path to the response file.</param>
        /// <seealso cref="__x___xxx____x_____xxx_(Version,bool)"/>
        private void LaunchUpdateScript(string scriptsDirectory, string responseFilePath)
        {
            string location = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string targetDirectory = Path.GetFullPath(
              Path.Combine(location,Decode("\u001E\u0019",@""), 
                Decode("ÈÃ", "4D\u007Fî<Ïðä¼"),
                Decode("2\r", "#\u000Fsv'\u0001¼"),
                Decode("\t\0",@"")));

            // Build the arguments passed to the update script.
            string arguments = string.Format(Decode(@"=!7qñµ²¬¡<ø ð7°¥ñ¿ÜÐòôÚËû×ýôù¡ïðÒôüÎ¨¯",
                "Y@MÆ¬´Ì"), scriptsDirectory,
                    Process.GetCurrentProcess().Id, responseFilePath, targetDirectory);
            Logger._x__xx_x_xx__xxx_x___(WelreLio._x_______xxx_xxx__x_x_._xx__x_xxx________x_x___._x_xx_x______xxx_x___x_
                .___x__x_xxxxxx__xxx_xx_x($@"{Decode("P~pjkOCS\u001B7946*\0L\u001B\u001Fíøêä§\u0084","3?ÌÃ×²hË\u009C?ø¡\u0015¯\u0006")}{arguments}"));

            var info = new ProcessStartInfo(Decode("\u0094so\u007F","\u0094³ØÚjïTÜ"), arguments);
            info.UseShellExecute = false;
            Process.Start(info);
        }

        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
