/*
 * Adapts the data exchange logging interface onto the system LogManager. CreateLogger wraps a
 * named system logger in a new instance on each call. Both Log and LogAsync take the brain and job
 * ids from the loggable, escape two sequences in the message, prefix the ids and forward the
 * result at the matching level. LogAsync does its work synchronously.
 */
namespace WelreLio.DataExchange
{
    using WelreLio.Sys;
    using WelreLio.Sys.Logging;
    using System;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;

    public sealed class DataExchangeLoggerProvider : IDataExchangeLoggerProvider
    {
        public IDataExchangeLogger CreateLogger(string name)
        {
            return new DataExchangeLogger(name);
        }

        private sealed class DataExchangeLogger : IDataExchangeLogger
        {
            private readonly ILogger logger;

            public DataExchangeLogger(string name)
            {
                this.logger = WelreLio.Sys.Logging.LogManager.GetLogger(name);
            }

            public void Log(WelreLio.Core.DataExchange.LogMessageType severity, IDataExchangeLoggable loggable, string message, [CallerLineNumber] int lineNumber = -1)
            {
                this.Log(lineNumber, severity, loggable.BrainId, loggable.JobId, message);
            }

            /// <summary>
            /// Logs before returning Task.CompletedTask, so awaiting it never yields; its default
            /// line number is 0, unlike the -1 used by Log.
            /// </summary>
            public Task LogAsync(WelreLio.Core.DataExchange.LogMessageType severity, IDataExchangeLoggable loggable, string message, [CallerLineNumber] int lineNumber = 0)
            {
                this.Log(lineNumber, severity, loggable.BrainId, loggable.JobId, message);
                return Task.CompletedTask;
            }

            private void Log(int lineNumber, WelreLio.Core.DataExchange.LogMessageType severity, Guid brainId, Guid jobId, string message)
            {
                // The two replacements run in order, so text produced by the first can be changed
                // again by the second.
                string escapedMessage = message.Replace(Decode("\u0006", "CÚ\u008EÐÒÄ\u0016£¡íèj§ùö"), Decode("6/", "")).Replace(Decode("}", ""), Decode("ÜÕ", "ñ4»¿\u0015"));
                // The message is fully built here with an empty argument array, so
                // LogMessage.Create gets no format arguments.
                LogMessage logMessage = WelreLio.Sys.Logging.LogMessage.Create(Decode("", "3\u0004¾ß@\u009D«3\u000Fè/îN") + string.Format("{0}", brainId) + Decode("BU>ñëøöÖÂ\u0097\u0094", "") + string.Format("{0}", jobId) + Decode("z})\u000E\u0001\náàë¯¼", "^\u0001Æ0=\u0091¡È") + escapedMessage, Array.Empty<object>());
                // A severity outside these four cases falls through the switch, and the message is
                // dropped without error.
                switch (severity)
                {
                    case WelreLio.Core.DataExchange.LogMessageType.Debug:
                        this.logger.Debug(logMessage, lineNumber);
                        break;
                    case WelreLio.Core.DataExchange.LogMessageType.Info:
                        this.logger.Info(logMessage, lineNumber);
                        break;
                    case WelreLio.Core.DataExchange.LogMessageType.Warn:
                        this.logger.Warn(logMessage, lineNumber);
                        break;
                    case WelreLio.Core.DataExchange.LogMessageType.Error:
                        this.logger.Error(logMessage, lineNumber);
                        break;
                }
            }

            /// <summary>
            /// Same XOR scheme as in ForcedSyncMarker: the seed comes from the first four key
            /// chars, and char i is masked with (seed + 7i) mod 255.
            /// </summary>
            private static string Decode(string encoded, string key)
            {
                char c = (char)(key[0] + key[1] + key[2] + key[3]);
                char[] array = encoded.ToCharArray();
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
                }
                return new string(array);
            }
        }
    }
}
