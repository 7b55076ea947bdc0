/*
 * Turns exchange log calls into category-scoped log entries that carry the client and session
 * identifiers of the item being logged. The provider hands out a new nested logger for each
 * category, and each logger fetches the matching underlying logger once at construction. Both
 * public log methods feed one private method, which rewrites parts of the message, builds the
 * entry text and sends it at the matching severity. The literal pieces of that text are rebuilt at
 * run time by a small character transform.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WelreLio.Sys.Logging;
using WelreLio.DataExchange.Common;

namespace WelreLio.DataExchange.Sync;

/// <summary>
/// A data exchange logger provider.
/// </summary>
public sealed class DataExchangeLoggerProvider : IDataExchangeLoggerProvider
{

    public IDataExchangeLogger CreateLogger(string categoryName)
    {
        // No instance is cached, so two calls with the same category yield separate loggers.
        return new DataExchangeLogger(categoryName);
    }

    private sealed class DataExchangeLogger : IDataExchangeLogger
    {
        private readonly WelreLio.Sys.Logging.ILogger logger;

        /// <summary>
        /// Construct a DataExchangeLogger instance.
        /// </summary>
        /// <param name="categoryName">Log category for the logger object.</param>
        public DataExchangeLogger(string categoryName)
        {
            //
            // Retrieve the underlying logger object that will be used
            // to perform the underlying logging operations.
            //
            logger =
                LogManager.GetLogger(categoryName);
        }

        /// <summary>
        /// The compiler fills lineNumber with the caller's line, and that number is passed on with
        /// the entry.
        /// </summary>
        public void Log(
            DataExchangeLogLevel level,
            IDataExchangeLoggable loggable,
            string message,
            [CallerLineNumber] int lineNumber = -1)
            => Log(lineNumber, level,
                loggable.BrainId, loggable.JobId, message);

        /// <summary>
        /// All work happens synchronously before the already completed task is returned, so
        /// awaiting it adds no delay.
        /// </summary>
        public Task LogAsync(
            DataExchangeLogLevel level,
            IDataExchangeLoggable loggable,
            string message,
            [CallerLineNumber] int lineNumber = 0)
        {
            Log(lineNumber, level,
                loggable.BrainId, loggable.JobId,
                message);
            return Task.CompletedTask;
        }

        private void Log(int lineNumber,
            DataExchangeLogLevel level, Guid clientId, Guid sessionId,
            string message)
        {
            // Replace throws on a null message, so callers must pass text.
            var escapedMessage = message
                .Replace(DecodeString("Õ", "\u0093uCbU!ú¹Y"), DecodeString("ðé", "_Î!<u _¼af\u0016"))
                .Replace(DecodeString("\u0089", "h?zÒ\u0007\u009E"), DecodeString("½º", "\u0015©Ý$©4\u0096N"));

            // format the log message.
            var logMessage = LogMessage.Create(DecodeString("", "\u0003Æ²úµ\\\u008C,2")
                                               + $"{clientId}"
                                               + DecodeString("", "")
                                               + $"{sessionId}"
                                               + DecodeString("\u008F\u008AüÝÌµ¬³¾ØÉ", "º\u008F\u0016CË")
                                               + escapedMessage, Array.Empty<object>());
            // A level outside these four cases matches no branch and writes nothing.
            switch (level)
            {
                case DataExchangeLogLevel.Debug:
                    logger.Debug(logMessage,
                        lineNumber);
                    break;
                case DataExchangeLogLevel.Info:
                    logger.Info(logMessage,
                        lineNumber);
                    break;
                case DataExchangeLogLevel.Warn:
                    logger.Warn(logMessage,
                        lineNumber);
                    break;
                case DataExchangeLogLevel.Error:
                    logger.Error(logMessage,
                        lineNumber);
                    break;
            }
        }
        /// <summary>
        /// The four leading key characters are summed into one value, and each character is XORed
        /// with that value plus seven times its index, modulo 255, so the same inputs always give
        /// the same output.
        /// </summary>
        static string DecodeString(string encoded, string key)
        {
            var keyChar = (char)(key[0]
                                 + key[1] + key[2] +
                                 key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (keyChar + i * 7) % 255);
            return new string(chars);
        }
    }
}
