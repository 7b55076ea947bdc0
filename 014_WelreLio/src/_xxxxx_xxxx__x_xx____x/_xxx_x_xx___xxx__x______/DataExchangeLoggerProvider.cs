using System;
using System.Threading.Tasks;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio._xxxxx_xxxx__x_xx____x._xxx_x_xx___xxx__x______
{
    public sealed class DataExchangeLoggerProvider : IDataExchangeLoggerProvider
    {
        public IDataExchangeLogger ___xx__xx_x__xxxxxx_x_(string name)
        {
            return new DataExchangeLogger(name);
        }

        private sealed class DataExchangeLogger : IDataExchangeLogger
        {
            private readonly ILogger _logger;

            public DataExchangeLogger(string name)
            {
                _logger = _xxxx__x____x____xxx_x_.GetLogger(name);
            }

            public void _xx_xx___x_x_x_xx__x____(__x_xx__xxx__x___xx__x_ level, IDataExchangeLoggable loggable, string message, [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = -1)
            {
                WriteEntry(lineNumber, level, loggable._xx__xxx___x____x_xxxxxx, loggable._xx__x_xx_x_x__x___xx___, message);
            }

            public Task _x__x_xxxx_x_xx_xxx_xx_(__x_xx__xxx__x___xx__x_ level, IDataExchangeLoggable loggable, string message, [System.Runtime.CompilerServices.CallerLineNumber] int lineNumber = 0)
            {
                WriteEntry(lineNumber, level, loggable._xx__xxx___x____x_xxxxxx, loggable._xx__x_xx_x_x__x___xx___, message);
                return Task.CompletedTask;
            }

            private void WriteEntry(int lineNumber, __x_xx__xxx__x___xx__x_ level, Guid primaryId, Guid secondaryId, string message)
            {
                var escapedMessage = message.Replace("䨨䰰䃃䚚䭭䯯", "ãǀžǂǉǔǖ").Replace("ឩដដឍឿ", "seǓǖžǖ");
                _xx_xxxx_xxx_xx_xxxxx_xx entry = _xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(
                    "䡢䴳䆆䚘䴳䦦䣣" + $"{primaryId}" + "䣣䥥" +
                    $"{secondaryId}" + "䥥䦦䃃" + escapedMessage);
                var selectedLevel = level;
                switch (selectedLevel)
                {
                    case __x_xx__xxx__x___xx__x_.Debug:
                        _logger._x_____xx______xx_x__x_x(entry, lineNumber);
                        break;
                    case __x_xx__xxx__x___xx__x_.Info:
                        _logger._xx_x_x_xxxx_x_x__x__xxx(entry, lineNumber);
                        break;
                    case __x_xx__xxx__x___xx__x_.Warn:
                        _logger.___x__xx___xxxxxxx_x____(entry, lineNumber);
                        break;
                    case __x_xx__xxx__x___xx__x_.Error:
                        _logger._xx___x__x_x__x___x_x__(entry, lineNumber);
                        break;
                    default: break;
                }
            }
        }
    }
}
