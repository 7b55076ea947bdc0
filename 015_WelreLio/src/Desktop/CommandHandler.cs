/*
 * Routes a slash-separated command path by its first segment. The Present command brings the main
 * window forward, opening one if none exists. Any other command is logged at Info level with a
 * prefix decoded at runtime, and the method returns false.
 */
using System;
using WelreLio.Common.Logging;

namespace WelreLio.Desktop
{
    public class CommandHandler
    {
        public CommandHandler()
        {
        }

        static readonly ILogger Logger = LogManager.GetLogger("");

        public const string PresentCommand = "Present";

        internal static bool HandleCommand(string commandPath)
        {
            // Only the first segment selects the command and later segments are ignored, so
            // "Present/x" still presents the window.
            string[] segments = commandPath.Split('/');
            if (segments.Length > 0)
            {
                string command = segments[0];

                switch (command)
                {
                    case PresentCommand:
                        {
                            PresentMainWindow();
                            return true;
                        }
                }

                Logger.Log(LogMessage.Format(DecodeString("ä}ÄM·", "/ä}ÄM·\u000B®¢") + command), LogLevel.Info);
                return false;
            }
            return false;
        }

        internal static void PresentMainWindow()
        {
            // Reuses the existing window instead of opening a second one.
            if (DesktopApp.MainWindow != null)
            {
                DesktopApp.MainWindow.Present();
            }
            else
            {
                DesktopApp.OpenWindow(null).Show();
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            // The seed is the sum of the key's first four chars, wrapped to 16 bits by the char
            // cast, so the key needs at least four chars.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int by = 0; by < chars.Length; by++)
            {
                // Each char is XORed with (seed + 7 * index) mod 255, so the mask changes with
                // position, and applying it twice restores the input.
                chars[by] = (char)(chars[by] ^ (seed + by * 7) % 255);
            }
            return new string(chars);
        }
    }
}
