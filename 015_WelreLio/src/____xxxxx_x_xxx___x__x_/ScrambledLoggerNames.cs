// Join: the logger call _x_xxx_xx__xxx______x__(message, line) of this folder's files (the dialog window, listed out as
// a copy of Dialogs/BaseDialog.cs, and 013's MediaPlayerControl.cs) stands where the twin Dialogs/BaseDialog.cs calls Trace.
namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public static class ScrambledLoggerNames
    {
        public static void _x_xxx_xx__xxx______x__(this global::WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger logger, string message, int line = 0) => logger.Trace(message, line);
    }
}
