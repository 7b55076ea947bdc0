// Gap in the scrambled logging names (owned with WelreLio.Sys.Logging's ScrambledLoggingNamespaces.cs): the logging method
// that the front end's URL protocol (AppCacheUrlProtocol.cs, the protocol the AppDelegate registers first) calls on this
// namespace's ILogger, and that no file declares. It logs the protocol's failures as errors, as its twin 004 MyCustomProtocol.cs does.
namespace WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x
{
    public static class MacLoggingNames
    {
        public static void _x__x_xx__x__xx_xx_xx___(this ILogger logger, string message, int line = 0) => logger.Error(message, line);
    }
}

// The same call under another scrambled name: the proxy protocol 004 ProxyUrlProtocol.cs logs its failures through this
// namespace's ILogger at the three places where its twin AppCacheUrlProtocol.cs logs errors.
namespace WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_
{
    public static class MacLoggingNames
    {
        public static void ___xxx__xxxx__xxx____xxx(this ILogger logger, string message, int line = 0) => logger.Error(message, line);
    }
}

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
