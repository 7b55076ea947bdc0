/*
 * Routes text commands to actions by taking the text before the first '/' and, for the Present
 * name only, showing the main window. Any other name is logged and reported as unhandled.
 * DecodeString rebuilds the logger name and log text from encoded literals.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__ {
    public class AppCommandHandler {
        private static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Logger =
            WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(
                DecodeString(
                    "¶\u0081\u0095µ\u008Cgdz5fLC\\J*<}\u0018\u0013\t\u0006\u0018>ëæÿø" +
                    "ÎÃ",
                    "\u008B¤;wfX`"));

        /// <summary>
        /// Returns true only when the command was handled. For example, "Present/extra" yields
        /// "Present" and returns true. A null command throws on Split.
        /// </summary>
        internal static bool HandleCommand(string command) {
            string[] segments = command.Split('/');
            if (segments.Length > 0) {
                string commandName = segments[0];

                if (commandName ==
                    PresentCommand) {
                    PresentMainWindow();
                    return true;
                }

                // An unknown name is appended to a decoded prefix and logged before false is
                // returned.
                Logger._xxxx_xx_x_x__x_x(
                    WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                        DecodeString(
                            "aU)'? 0E\u000F\u001C\u0017ìéáò½ÖÎÑÜ©±«±æÃ",
                            "ðàlõ\u008E*ó\u0002") +
                        commandName,
                        System.Array.Empty<object>()),
                    20);

                return false;
            }

            return false;
        }

        public const string PresentCommand = "Present";

        internal static void PresentMainWindow() {
            // Reuses the existing window when one is set; otherwise it shows what the factory call
            // returns.
            if (_xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_ != null) {
                _xxxx__x__x___xx_xxx____._x_x__xxx_x_x_x_xx___xx_.Present();
            } else {
                _xxxx__x__x___xx_xxx____._xx_xxx___x_x______xx_().Show();
            }
        }

        /// <summary>
        /// The key needs at least four characters or indexing throws. Each char is XORed with (seed
        /// + index*7) % 255, so seed 100 at index 2 gives 114. Applying the same key twice restores
        /// the input.
        /// </summary>
        private static string DecodeString(string encoded, string key) {
            char seed =
                (char)(key[index: 0] +
                       key[index: 1] +
                       key[index: 2] +
                       key[index: 3]);

            char[] chars =
                encoded.ToCharArray();
            for (int index = 0;
                 index < chars.Length;
                 index++) {
                chars[index] =
                    (char)(chars[index] ^
                           (seed + index * 7) %
                           255);
            }

            return new string(chars);
        }
    }
}
