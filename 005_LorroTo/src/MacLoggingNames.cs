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
