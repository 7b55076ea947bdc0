/*
 * Wraps each message with the client's ID and profile ID and sends it to a named logger from Log4
 * at the requested level. The provider makes one private logger per name, and each holds its
 * ILogger from construction. Text fragments are rebuilt at run time by Deobfustr, and WriteAsync
 * just runs Write and returns a finished task.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WelreLio.Utility.HTTP.FileSystem.Enums;
using WelreLio.Utility.IO;
using WelreLio.Utility.Logging;

namespace WelreLio.Utility.IO
{
    public sealed class DataExchangeLoggerProvider : IDataExchangeLoggerProvider
    {
        public IDataExchangeLogger CreateLogger(String name)
        {
            return new DataExchangeLogger(name);
        }

        private sealed class DataExchangeLogger : IDataExchangeLogger
        {
            /// <summary>
            /// Each character is XORed with a key of the summed first four salt characters plus
            /// seven times its index, modulo 255; repeating the call with the same salt restores
            /// the input.
            /// </summary>
            private static String Deobfustr(String str, String salt)
            {
                Char a = (Char) (salt[0] + salt[1] + salt[2] + salt[3]);
                Char[] chars = str.ToCharArray();
                for (Int32 i = 0; i < chars.Length; i++)
                {
                    chars[i] ^= (Char) ((a + (i * 7)) % 255);
                }
                return new string(chars);
            }
            /// <summary>
            /// Set once in the constructor and used by every Write on this instance.
            /// </summary>
            private readonly ILogger Logger;
            public DataExchangeLogger(String categoryName)
            {
                Logger = Log4.CreateLogger(categoryName);
            }
            public void Write(DataExchangeLoggerLevel LogLevel, IDataExchangeLoggable Client, String Message, [CallerLineNumber] Int32 CallerLineNumber = -1)
            {
                // The two replacements run in this order, so the second also sees text the first
                // produced.
                Message = Message
                    .Replace(Deobfustr("=", "×®.\u0091\u0099!"), Deobfustr("ÊÃ", "ÿÅ"))
                    .Replace(Deobfustr("Z", ">Y@OÅÉ¦\t"), Deobfustr("\u009F\u0094", "s\u001D\u000ED\r"));

                // Decorate the message before logging.
                LogEntry LogMessage = LogEntry.Create(
                    Deobfustr("î½¥±\u0090\u0084ÝÎ", "K¦ìÞÒf²\u001B") + Client.ID
                    + Deobfustr("X[ÀûñþðìÈ\u0089\u009A", "\u001Dt¨:\u008E½ÊÇ") + Client.ProfileID
                    + Deobfustr("EP:\u001BöÿòýÄ\u0092\u008F", "b]_J") + Message);

                // Determine which ILogger function to use.
                switch (LogLevel)
                {
                    // A level other than these four matches no case, so nothing is logged.
                    case DataExchangeLoggerLevel.Debug:
                        Logger.LogDebug(LogMessage, CallerLineNumber);
                        break;
                    case DataExchangeLoggerLevel.Info:
                        Logger.LogInformation(LogMessage, CallerLineNumber);
                        break;
                    case DataExchangeLoggerLevel.Warn:
                        Logger.LogWarning(LogMessage, CallerLineNumber);
                        break;
                    case DataExchangeLoggerLevel.Error:
                        Logger.LogError(LogMessage, CallerLineNumber);
                        break;
                }
            }
            /// <summary>
            /// Passing CallerLineNumber on makes Write report the caller of WriteAsync rather than
            /// this line.
            /// </summary>
            public Task WriteAsync(DataExchangeLoggerLevel LogLevel, IDataExchangeLoggable Client, String Message, [CallerLineNumber] Int32 CallerLineNumber = 0)
            {
                Write(LogLevel, Client, Message, CallerLineNumber);
                return Task.CompletedTask;
            }
        }
    }
}
