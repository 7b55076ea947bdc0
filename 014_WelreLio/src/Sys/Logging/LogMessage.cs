// Gap: the log-line builders the callers hand to ILogger (LogMessage, LogText, LogFormat, LogFormatter, LogEntry:
// one job under the names the files use, all called as WelreLio.Sys.Logging.X.Format / .Create), defined nowhere.
using System.Globalization;

namespace WelreLio.Sys.Logging
{
    public class LogMessage
    {
        private readonly string text;

        protected LogMessage()
        {
        }

        protected LogMessage(string text)
        {
            this.text = text;
        }

        // The data exchange loggers build a message with its arguments and hand it to ILogger's string methods.
        public static LogMessage Create(string format, params object[] args)
        {
            return new LogMessage(Format(format, args));
        }

        public static implicit operator string(LogMessage message)
        {
            return message?.text;
        }

        public static string Format(string format, params object[] args)
        {
            if (args == null || args.Length == 0)
                return format;
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        public static string Create(string message)
        {
            return message;
        }
    }

    public class LogText : LogMessage
    {
    }

    public class LogFormat : LogMessage
    {
    }

    public class LogFormatter : LogMessage
    {
    }

    public class LogEntry : LogMessage
    {
    }
}
