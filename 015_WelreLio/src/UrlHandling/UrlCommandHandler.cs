/*
 * Handles a slash-separated URL command path. The first segment picks the action, and only
 * "Present" is acted on: it brings the main window forward, or creates and shows it if none
 * exists. Any other command is logged with its name and reported as unhandled by returning false.
 */
namespace WelreLio.UrlHandling
{
    using System;
    using WelreLio.Logging;
    public class UrlCommandHandler
    {
        internal static bool HandleCommand(string commandPath)
        {
            var paramsCollection = commandPath.Split('/');
            if (paramsCollection.Length > 0)
            {
                // Only the first segment is examined, so "Present/extra" still succeeds and the
                // rest is ignored.
                var command = paramsCollection[0];
                // String equality here is ordinal and case-sensitive, so "present" falls through
                // to the logging branch.
                if (command == PresentCommand)
                {
                    ShowMainWindow();
                    return true;
                }
                else
                {
                    Logger.Log(LogMessage.Format(DecodeString("uIE[S4$q;0\u000B\0\u0015\u0015æ©âòýÀÅÅß¥òï", "") + command, new object[] { }), 20);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        internal static void ShowMainWindow()
        {
            // Reusing the existing window avoids opening a second one.
            if (MainWindowManager.MainWindow != null)
            {
                MainWindowManager.MainWindow.Present();
            }
            else
            {
                MainWindowManager.CreateMainWindow(default(Guid?)).Show();
            }
        }
        private static readonly WelreLio.Logging.ILogger Logger = WelreLio.Logging.LogManager.GetLogger(DecodeString("", ""));
        public const string PresentCommand = "Present";
        private static string DecodeString(string text, string key)
        {
            // Keys shorter than four characters return the text unchanged.
            if (key.Length < 4) return text;
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7i) mod 255; for seed 10 the masks run 10,
                // 17, 24. Because XOR undoes itself, running the same key again restores the
                // input.
                chars[i] = (char)(chars[i] ^ ((num + (i * 7)) % byte.MaxValue));
            }

            return new string(chars);
        }
    }
}
