/*
 * Holds the fixed inputs of one data exchange job: owner, entity and exchange identifiers, the
 * given options, and a new state object stamped with the time the job was built.
 */
using _x_x___x____x_x_x_x__x.__x_xxxx_____xx__x_;
using _x_x___x____x_x_x_x__x._x___________x_x_x_____;
using _x_x___x____x_x_x_x__x._xx____xxxx_xxxx__x___;
using _x_x___x____x_x_x_x__x._x_x__xxx__xxx_xx_xx___;
using _x__x___x_x_x_x___x______._x___x__x___xxxx;

namespace WelreLio._xx__xx__x_x_x___x__xxx_._x__xx________xx___xxxx
{
    public sealed class __x_xxx_xx_x___xx_xx__ : IDataExchangeJob, IDataExchangeLoggable
    {
        public _xxx__xxxx_xx_x_xxx____x _x__x_x_xxxxxxxxxxxxx__x { get; }
        public Guid __xx_______xx__xxx__x__ { get; }
        public __xxx________xx___xx___x _xxx___xx__xx_xxxx_xx__x { get; }
        public Guid __x_xxxxxx__x___xx__xx_x { get; }
        public Guid _xxxxx___x___xx { get; }

        /// <summary>
        /// Each argument goes into a get-only property, so none of these values can be reassigned
        /// after construction.
        /// </summary>
        public __x_xxx_xx_x___xx_xx__(Guid ownerId, Guid entityId,
            string name, Guid exchangeId,
            _xxx__xxxx_xx_x_xxx____x options)
        {
            _x__x_x_xxxxxxxxxxxxx__x = options;
            __xx_______xx__xxx__x__ = exchangeId;
            // The new sync point is read in UTC when the job is constructed, not when it runs, so
            // a job built early keeps that earlier time.
            _xxx___xx__xx_xxxx_xx__x = new __xxx________xx___xx___x()
            {
                NewSyncPointDateTime = DateTime.UtcNow
            };
            __x_xxxxxx__x___xx__xx_x = ownerId;
            _xxxxx___x___xx = entityId;
        }
    }
}
