// The logger of 004 MyCustomProtocol.cs, under a namespace no file declares (WelreLio.ClientServerComm: Factory.GetLogger,
// StringUtil.Format, ILogger.Error); it hands on to the program's WelreLio.Sys.Logging. Only the members that file calls.
namespace WelreLio.ClientServerComm
{
    public interface ILogger
    {
        void Error(string message, int line = 0);
    }

    public static class Factory
    {
        public static ILogger GetLogger(string name) => new Logger(WelreLio.Sys.Logging.LogManager.GetLogger(name));

        sealed class Logger : ILogger
        {
            readonly WelreLio.Sys.Logging.ILogger log;

            public Logger(WelreLio.Sys.Logging.ILogger log) => this.log = log;

            public void Error(string message, int line = 0) => log.Error(message, line);
        }
    }

    public static class StringUtil
    {
        public static string Format(string format, object[] args) => WelreLio.Sys.Logging.LogMessage.Format(format, args);
    }
}
