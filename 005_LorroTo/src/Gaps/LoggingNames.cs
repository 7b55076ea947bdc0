// Join: MessageFormatter.Format (log lines of the URL protocols and the older delegate), reached through
// WelreLio.Common.Logging, which holds no MessageFormatter; it is the log-line builder the core's loggers take,
// WelreLio.Sys.Logging.LogMessage.Format (as 009 ImportedNames009.cs joins StringFormatter).
global using MessageFormatter = WelreLio.Sys.Logging.LogMessage;
