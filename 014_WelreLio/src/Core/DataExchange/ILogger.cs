/*
 * Logging contract for data-exchange work, plus a provider that hands out named loggers.
 * ProblemLogText is only an alias for string.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WelreLio.Core.Brains;
using ProblemLogText = System.String;

namespace WelreLio.Core.DataExchange
{
    public partial interface IDataExchangeLogger
    {
        /// <summary>
        /// Both Log and LogAsync take the source object for its brain and job ids. The caller's
        /// source position is filled in automatically when lineNumber is left out.
        /// </summary>
        void Log(LogMessageType         messageType,
                 IDataExchangeLoggable  source,
                 ProblemLogText         message,
                 [CallerLineNumber] int lineNumber = 0);

        Task LogAsync(LogMessageType         messageType,
                      IDataExchangeLoggable  source,
                      ProblemLogText         message,
                      [CallerLineNumber] int lineNumber = 0);
    }

    public partial interface IDataExchangeLoggerProvider
    {
        /// <summary>
        /// Default interface member that forwards the name to CreateLogger unless an implementer
        /// overrides it.
        /// </summary>
        IDataExchangeLogger GetLogger(string name) => CreateLogger(name);
    }
}
