/*
 * Routes a slash-separated command path by its first segment: the "Present" segment brings up the
 * main window and returns true, and any other segment is logged as a warning and returns false.
 * Log text and the logger name are built at runtime by DecodeString.
 */
using System;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class AppCommandController
    {
        public const string PresentCommand = "Present";

        private static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger =
            WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(DecodeString("ÿ®ª éí ÿæôħ éøæ", "\0\0\0\0"));

        /// <summary>
        /// A null path throws on Split; "Present/extra" still matches because only the first
        /// segment is compared, case-sensitively.
        /// </summary>
        internal static bool HandleCommand(string commandPath)
        {
            var cArgs = commandPath.Split('/');
            if (cArgs.Length > 0)
            {
                var cArg = cArgs[0];
                switch (cArg)
                {
                    case PresentCommand:
                        PresentMainWindow();
                        return true;
                    default:
                        Logger.Warn(
                            WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                                DecodeString("©j`|vWI\u000EVS.'06;F\u001F\u0011\u0018çàæòú\u009F\u008C", "z\u008C\u0084q.") +
                                cArg
                            ),
                            20
                        );
                        return false;
                }
            }
            return false;
        }

        private static string DecodeString(string encoded, string key)
        {
            // The four key chars are summed into one starting value, so keys shorter than four
            // chars throw.
            char cSt = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] cRet = encoded.ToCharArray();
            for (int cIdx = 0; cIdx < cRet.Length; cIdx++)
            {
                // Modulo binds tighter than XOR, so a key sum of 10 gives a mask of (10 + 21) %
                // 255 = 31 at index 3.
                cRet[cIdx] = (char)(cRet[cIdx] ^ (cSt + cIdx * 7) % 255);
            }
            return new String(cRet);
        }

        internal static void PresentMainWindow()
        {
            // Reuses the existing window rather than opening a second one.
            if (_x__x__x___x_x__xxxx_x.MainWindow != null)
            {
                _x__x__x___x_x__xxxx_x.MainWindow.Present();
            } else {
                _x__x__x___x_x__xxxx_x.CreateMainWindow(null).Show();
            }
        }
    }
}
