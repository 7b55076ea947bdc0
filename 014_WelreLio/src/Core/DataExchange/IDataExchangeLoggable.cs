/*
 * Supplies the brain and job ids that log entries are tagged with.
 */
using shortGuid = System.Guid;

namespace WelreLio.Core.DataExchange
{
    public interface IDataExchangeLoggable
    {
        shortGuid BrainId { get; }
        shortGuid JobId { get; }
    }
}
