using System;
using System.Collections.Generic;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._xxx_x_xx___xxx__x______;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;

namespace WelreLio._x__xx_____x____xx_xx_x_.BackgroundSync
{
    public sealed class BackgroundSyncJob : ISyncJob, IDataExchangeJob, IDataExchangeLoggable
    {
        public Guid Id { get; private set; }
        public Guid BrainId { get; private set; }
        public Guid SourceId { get; private set; }
        public Guid TargetId { get; private set; }
        public _xx_xxxx_xxx____x_x___x_ Kind { get; private set; }
        public _x_xx__x_x___xxx____xxx_ StartState { get; private set; }
        public _x_xx__x_x___xxx____xxx_ EndState { get; private set; }
        public bool IsForced { get; private set; }
        public bool IsManual { get; private set; }
        public _xx___xxx____xxx_x___x__ Status { get; private set; }
        public long SentCount { get; private set; }
        public long ReceivedCount { get; private set; }
        public long TotalCount { get; private set; }
        public ______x_x___xx______xx AccessContext { get; private set; }
        public List<Guid> ItemIds { get; private set; }
        public bool IsFinished { get; private set; }

        public void LoadFrom(
            ______xx_x_x__x____x_xx.___xxx_xxxxx_x__x_xxxx_x record)
        {
            Id = record._x__x___xxxx__x__xxx_x_x;
            BrainId = record.__x__xx_____xxx__xxxx_;
            SourceId = record._xxx_xx__x___x__xxxx_;
            TargetId = record._xx__xx___xx_xx___x_;
            Kind = record.__xxx_____________xx___;
            StartState = record._x_xx_x__xxxx__xxx__x_xx;
            EndState = record.__x_xxxx_x_x___x___xx_;
            IsForced = record._xx__xx__x_x__x_xx_xx_x_;
            IsManual = record.__x____xx_xx_xx_xxx_xx__;
            Status = record.__xxx____x_xx__xx__x_xx_;
            SentCount = record._x__xx_xx__xx_x___x____x;
            ReceivedCount = record.___xx_x_____xxx__xx_x__;
            TotalCount = record._x_x_x_xx__xx_________xx;
            AccessContext = record._xxxx__xxx___x_xxx_xx___;
            ItemIds = record.___xx_xxxx__x_x___xx__xx;
            IsFinished = record.____xxxxx__x__xx_xxx__xx;
        }
    }
}
