// Gap: the options of a sync job and the level of a data exchange log line, as IDataExchangeJob.cs (the scrambled core
// copy's exchange contracts) names them in this namespace; declared nowhere.
namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum ___xxx___xxx______xx_xx
    {
    }

    public enum ExchangeLogLevel
    {
    }
}
