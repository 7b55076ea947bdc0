/*
 * Adapts the data-exchange logging interface onto the application's named loggers. The provider
 * builds a new private logger on every CreateLogger call, and that logger fetches its underlying
 * ILogger once, by name, in its constructor. Log and LogAsync both hand off to Write. Write
 * rewrites the message text, prefixes the loggable's two ids, and routes the result to one of four
 * level-specific methods on the stored logger.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx._xx_x_x_x_x_x__xxx_x__x_;

public sealed class DataExchangeLoggerProvider : IDataExchangeLoggerProvider
{
    public IDataExchangeLogger CreateLogger(string name)
    {
        return new DataExchangeLogger(name);
    }

    private sealed class DataExchangeLogger: IDataExchangeLogger
    {
        private readonly ILogger _logger;

        public DataExchangeLogger(string name)
        {
            _logger = __x__x____x_x__x__x_xx_x.GetLogger(name);
        }

        /// <summary>
        /// Fills lineNumber with the caller's line through CallerLineNumber, then reads BrainId and
        /// JobId from the loggable, so loggable must not be null.
        /// </summary>
        public void Log(
            WelreLio.Core.DataExchange.LogMessageType level, IDataExchangeLoggable loggable, string message, [CallerLineNumber] int lineNumber = -1)
        {
            Write(lineNumber, level, loggable.BrainId, loggable.JobId, message);
        }

        /// <summary>
        /// Writes synchronously and returns an already completed task, so awaiting it adds no
        /// delay.
        /// </summary>
        public Task LogAsync(
            WelreLio.Core.DataExchange.LogMessageType level, IDataExchangeLoggable loggable, string message, [CallerLineNumber] int lineNumber = 0)
        {
            Write(lineNumber, level, loggable.BrainId, loggable.JobId, message);            return Task.CompletedTask;
        }

        private void Write(int lineNumber, WelreLio.Core.DataExchange.LogMessageType level, Guid firstId, Guid secondId, string message)
        {
            // Swaps two substrings in the message before it is used; the search and replacement
            // texts are each produced by Decrypt at call time.
            string cleanedMessage = message.Replace(Decrypt("n", "zS££¤&|ù\u001B\u0084s"), Decrypt("PI", "\u0012Õcß5!%×ð")).Replace(Decrypt("ê", "ÞÔ¤?cãs\u0095"), Decrypt("îç", "\u0019\u0088úöqZ"));
            // Joins Decrypt-produced separators with the two ids and the cleaned message, then
            // passes the result with an empty argument array to a static call.
            var logMessage = _xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(string.Concat(Decrypt("äÇ«¯\u009A¾ÛÈ", "}sáäÙ\u008E^"), $"{firstId}", Decrypt("", "7úã\u00ADÉ_Y~"), $"{secondId}", Decrypt("#6PAXAX'\"tu", "íöÃfuó"), cleanedMessage), Array.Empty<object>());
            // Levels outside the four handled cases fall to default and are dropped without
            // writing anything.
            switch (level)
            {
                case WelreLio.Core.DataExchange.LogMessageType.Debug:
                    _logger._x__x_xx_x_xxx__x_xx_xxx(logMessage, lineNumber);
                    return;
                case WelreLio.Core.DataExchange.LogMessageType.Info:
                    _logger.______x_x_____x____x___x(logMessage, lineNumber);
                    return;
                case WelreLio.Core.DataExchange.LogMessageType.Warn:
                    _logger._xxxx_x_x__xx_xx_x__x_(logMessage, lineNumber);
                    return;
                case WelreLio.Core.DataExchange.LogMessageType.Error:
                    _logger.____xx____x____xx_______(logMessage, lineNumber);
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// keyText needs at least four characters, or indexing throws; an empty value returns an
        /// empty string.
        /// </summary>
        private static string Decrypt(string value, string keyText)
        {
            char key = (char)((int)keyText[0] + (int)keyText[1] + (int)keyText[2] + (int)keyText[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // The modulo binds before the XOR. For example, if the four key characters sum to
                // 300, index 0 XORs with 300 % 255 = 45 and index 1 with 307 % 255 = 52.
                chars[i] = (char)(chars[i] ^ (key + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
