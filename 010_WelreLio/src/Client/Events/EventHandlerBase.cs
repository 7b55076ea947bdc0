using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

namespace WelreLio.Client.Events
{
    internal abstract class EventHandlerBase<T>
        where T : _xxx_____xxxx_xx_xx_____
    {
        #region Methods

        public abstract void Handle(_xx_xx_x_xx__x_xxxx__x_ context, T e);

        #endregion
    }
}
