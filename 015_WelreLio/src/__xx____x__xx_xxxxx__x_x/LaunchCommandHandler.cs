/*
 * Handles a launch command given as a slash-separated path by checking only its first segment: the
 * Present command brings up the main window and returns true, and any other command is logged and
 * returns false. Presenting reuses the window already held when there is one, otherwise it shows a
 * newly obtained one.
 */
using System;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    public class LaunchCommandHandler
    {
        public const string PresentCommand = "Present";

        internal static bool TryHandleCommand(string commandPath)
        {
            // Splitting always yields at least one element, so an empty path reaches the log
            // branch with an empty command.
            var parts = commandPath.Split('/');

            if (parts.Length > 0)
            {
                var command = parts[0];
                if (command == PresentCommand)
                {
                    PresentMainWindow();
                    return true;
                }

                Logger.___xx__xx__xx__xx_x_x___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(DecodeString("ë«§½µ\u0096\u0086Ï\u0095\u0092hartE\u0008]S^!\"$<\u0004]N", "\u0099=6±a\u0080") + command));

                return false;
            }

            return false;
        }

        internal static void PresentMainWindow()
        {
            if (_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_ != null)
            {
                _x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_.Present();
            }
            else
            {
                _x_x_xxxx__xx_______xx.____x_x____xx____xx_x__x().Show();
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            // Each char is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
            // first four chars.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }

        private static readonly ILogger Logger 
            = ___x__xxxxxx_x_x_xx_xx.GetLogger(DecodeString("\u00ADimMd|ME\u001C}%4%!3\u0013D3\n\u001Eïã×ôÏÄÑÙÚ", ""));
    }

}
