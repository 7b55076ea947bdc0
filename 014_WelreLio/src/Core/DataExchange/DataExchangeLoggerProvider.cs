/*
 * Adapts the data-exchange logging interface onto the system logger. The provider creates a new
 * private logger for each name it is given. Both public logging calls pass the loggable's brain
 * and job ids into one private method, which escapes the message, puts the ids in front of it and
 * writes the entry at the matching level.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;

namespace WelreLio.Core.DataExchange
{
  /// <summary>
  /// Implementation of the core IDataExchangeLoggerProvider interface
  /// </summary>
  public sealed class DataExchangeLoggerProvider : IDataExchangeLoggerProvider
  {
    public IDataExchangeLogger CreateLogger(string loggerName)
    {
      return new DataExchangeLogger(loggerName);
    }

    private sealed class DataExchangeLogger : IDataExchangeLogger
    {
      private readonly ILogger _logger;

      public DataExchangeLogger(string loggerName)
      {
        // The system logger is looked up once here and reused for every entry this instance
        // writes.
        _logger = LogManager.GetLogger(loggerName);
      }

      public void Log(DataExchangeLogLevel level, IDataExchangeLoggable loggable, string message, [CallerLineNumber] int lineNumber = -1)
      {
        Log(lineNumber, level, loggable.BrainId, loggable.JobId, message);
      }

      public Task LogAsync(DataExchangeLogLevel level, IDataExchangeLoggable loggable, string message, [CallerLineNumber] int lineNumber = 0)
      {
        Log(lineNumber, level, loggable.BrainId, loggable.JobId, message);
        // The entry has already been written before this returns, so the task is already complete.
        return Task.CompletedTask;
      }

      private void Log(int lineNumber, DataExchangeLogLevel level, Guid brainId, Guid jobId, string message)
      {
        // The two replacements run one after the other, so the second one sees the output of the
        // first.
        string escaped = message.Replace(DecodeText("à", "[i¾\u0018f"), DecodeText("ÌÅ", "\x72\x2f\x40\x3b\xfc\xff\xf2")).Replace(DecodeText("l", "°\u0098\u008B<Ì"), DecodeText("ª£", "é_b,\u0081Çç+"));

        LogMessage entry = LogMessage.Create(DecodeText("zM{;\\ovYGxj,", "3³Ô\"\u0003\u0092") + $"{brainId}" + DecodeText("AT9ðèùù×Á\u0096\u0093", "òP5ôÏYÎ\n©") + $"{jobId}" + DecodeText("²\u0085áÖÉ²©¨³çÄ", "\u0090ðÒJc±") + escaped, Array.Empty<object>());

        // A level outside these four cases matches no branch, and nothing is written.
        switch (level) //Logger level..
        {
          case DataExchangeLogLevel.Debug:
            _logger.Debug(entry, lineNumber);
            break;
          case DataExchangeLogLevel.Info:
            _logger.Info(entry, lineNumber);
            break;
          case DataExchangeLogLevel.Warn:
            _logger.Warn(entry, lineNumber);
            break;
          case DataExchangeLogLevel.Error:
            _logger.Error(entry, lineNumber);
            break;
        }
      }

      /// <summary>
      /// Each char is XORed with (seed + 7*i) % 255, and the seed is the sum of the first four key
      /// chars cast to char. For example, a seed of 300 gives a mask of (300+14)%255 = 59 at index
      /// 2. Running the result through again with the same key gives back the input.
      /// </summary>
      private static string DecodeText(string text, string key)
      {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] result = text.ToCharArray();

        for (int i = 0; i < result.Length; i++)
        {
          result[i] = (char)(result[i] ^ (seed + i * 7) % 255);
        }
        return new string(result);
      }
    }
  }
}
