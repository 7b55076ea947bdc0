using System.Runtime.CompilerServices;
using WelreLio._____x__x__x__xxx_______.______x___x_________x;
using WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    public sealed class DataExchangeLoggerProvider : IDataExchangeLoggerProvider
    {
        /// <summary>
        ///     Initializes a new logger for a specific category.
        /// </summary>
        /// <param name="categoryName">
        ///     The category associated with the logger.
        /// </param>
        /// <returns>
        ///     An instance of <see cref="IDataExchangeLogger" />.
        /// </returns>
        public IDataExchangeLogger _xx___xxxxxxxx_xx_xx___x(string categoryName)
            => new DataExchangeLogger(categoryName);

        private sealed class DataExchangeLogger : IDataExchangeLogger
        {
            private readonly ILogger logger;

            public DataExchangeLogger(string categoryName)
                => logger = __x__xx_x_xxxx__x_x_x__x.GetLogger(categoryName);

            public void _x____xx_xxx__x_x__x_x_(__xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_ level, IDataExchangeLoggable loggable,
                string message, [CallerLineNumber] int lineNumber = -1)
            {
                this.Write(lineNumber, level, loggable._xx_xx___xx___x___x_____, loggable._x_x___xxxxxx_x__xx_, message);
            }

            public System.Threading.Tasks.Task _x__xx___x__xxx___x__xx(__xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_ level, IDataExchangeLoggable loggable, string message, [CallerLineNumber] int lineNumber = 0)
            {
                Write(lineNumber, level, loggable._xx_xx___xx___x___x_____, loggable._x_x___xxxxxx_x__xx_, message);
                return System.Threading.Tasks.Task.CompletedTask;
            }

            private void Write(int lineNumber, __xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_ level, System.Guid brainId,
                System.Guid jobId, string text)
            {
                var message = text.Replace(DecodeString("^", "MìE¥ô2=\u0098Æ\u0004\u0007jQ"), DecodeString("êã", "©C>f\u0004©\u0014'ëñã\u000B")).Replace(DecodeString("\u009B", ""), DecodeString("\u0016\u000F", "\u0002\u00A0Nzâ¯bÜ"));
                var logEntry = __x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(DecodeString("", "") + string.Format("{0}", brainId) + DecodeString("", "") + string.Format("{0}", jobId) + DecodeString("¢µÑÆÙÂÙØ£÷ô", "¦\u008Doê@ù\u0001") + message);

                switch (level)
                {
                    case __xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_.Debug:
                        logger._xxxxxx__xx_xxx_xxxx___x(logEntry, lineNumber);
                        break;
                    case __xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_.Info:
                        logger._____x_x___x_xxxxx_x_x_x(logEntry, lineNumber);
                        break;
                    case __xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_.Warn:
                        logger.__xx_xx_xx_x__xxxx__x(logEntry, lineNumber);
                        break;
                    case __xxxx___x_xx___x_xx_xx_._xx__xxxx_x__xx___x_xxx_.Error:
                        logger.__x__x__xx__x_xx_x_xx_x_(logEntry, lineNumber);
                        break;
                }
            }

            private static string DecodeString(string value, string key)
            {
                var keyChar = (char)(key[0] + key[1] + key[2] + key[3]);
                var chars = value.ToCharArray();
                for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ ((keyChar + i * 7) % 255));
                return new string(chars);
            }
        }
    }
}
