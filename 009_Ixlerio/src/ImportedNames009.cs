// Joins of the Windows editor pieces: names their files call that stand elsewhere in the tree under another name.
// StringFormatter.Format (the clipboard helper's log line) is the log-line builder the core's loggers take,
// WelreLio.Sys.Logging.LogMessage.Format.
global using StringFormatter = WelreLio.Sys.Logging.LogMessage;
