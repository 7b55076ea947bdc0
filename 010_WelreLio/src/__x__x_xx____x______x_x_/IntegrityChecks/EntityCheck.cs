using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

namespace WelreLio.__x__x_xx____x______x_x_.IntegrityChecks
{
    internal abstract class EntityCheck<T> where T : _x__xxx__xxxx__x__xxxxxx
    {
        public abstract void Check(WelreLio.Client.Integrity.Checks.IntegrityCheckContext context, T entity);
    }
}
