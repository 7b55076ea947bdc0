/*
 * Declares the single Handle contract that each handler implements for one SyncEntityBase-derived
 * entity type, given the integrity check context.
 */
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using WelreLio.Client.Integrity.Checks;

namespace WelreLio.Client.Events
{
    internal abstract class EventHandlerBase<T>
        where T : WelreLio.Core.Model.SyncEntityBase
    {
        #region Methods

        public abstract void Handle(IntegrityCheckContext context, T e);

        #endregion
    }
}
