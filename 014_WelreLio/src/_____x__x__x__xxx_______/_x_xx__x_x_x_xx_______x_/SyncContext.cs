using System;

namespace WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_
{
    public class SyncContext : IDataExchangeLoggable
    {
        public Guid _x_x___xxxxxx_x__xx_ { get; }
        public Guid _xx_xx___xx___x___x_____ { get; }
        public bool ____xx___x__xx__x__xxxxx { get; }
        public SyncWindow _xxxxx____xxxx_xxxx_x_x { get; }
        public __x___x_x__x_x_xx_x_x_ ____xx_x_x_x___x_xx_xx { get; }


        public SyncContext(WelreLio._____x__x__x__xxx_______._x_xx__x_x_x_xx_______x_.ISyncJob syncJob, bool flag)
        {
            _xx_xx___xx___x___x_____ = syncJob._xx_xx___xx___x___x_____;
            _x_x___xxxxxx_x__xx_ = syncJob._x_x___xxxxxx_x__xx_;
            ____xx___x__xx__x__xxxxx = flag;
            _xxxxx____xxxx_xxxx_x_x = syncJob.______xx___x__xx___x__xx;
            ____xx_x_x_x___x_xx_xx = syncJob._x_xxx____xx_xx_x__;
        }
    }
}
