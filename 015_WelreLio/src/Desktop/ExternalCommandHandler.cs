/*
 * Parses a slash-separated command string and, for the Present command, brings the main window
 * forward, creating and showing one if none exists; other commands are logged and rejected.
 */
using WelreLio.Data.Sqlite.WelreLio.Data;
using WelreLio.Core.IntProcCom;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Common;
using CalsaVia;

namespace WelreLio.Desktop {

    public class ExternalCommandHandler {
        public const string PresentCommand = "Present";

        private static readonly ILogger Logger = LogManager.GetLogger("UnreadableLoggerName");

        internal static bool HandleCommand(string command)
        {
            // Only the first segment selects the action; any later segments are ignored, so
            // "Present/extra" still presents the window.
            string[] arguments = command.Split('/');
            if (arguments.Length > 0)
            {
                string what = arguments[0];
                if (what == PresentCommand)
                {
                    PresentMainWindow();
                    return true;
                }
                Logger.Log(Translator.Translate(Translator.Translations.UnknownCommand + what), 20);
                return false;
            }
            return false;
        }

        internal static void PresentMainWindow()
        {
            // Reuses an existing main window instead of opening a second one.
            if (App.MainWindow != null)
            {
                App.MainWindow.Present();
            }
            else
            {
                App.CreateMainWindow(null).Show();
            }
        }
    }
}
