using shortGuid = System.Guid;

namespace WelreLio.Core.DataExchange
{
    /// <summary>
    /// Also carries welrelio and session ids used for logging.
    /// </summary>
    public interface IDataExchangeJob : IDataExchangeLoggable
    {
        shortGuid JobId { get; }

        IBrainFileDescription FileDescription { get; }

        DataExchangeStatus Status { get; }
    }
}
