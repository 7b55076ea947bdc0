using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;

namespace WelreLio._______x____xxxxx_x_xxxx._x_xx___x__x_xxxxx_xxxxx;

internal abstract class EntityCheck<T>
    where T : WelreLio.Core.Model.SyncEntityBase
{
    public abstract void _x____xxxx__xxxxxxx_____(WelreLio.Client.Integrity.Checks.IntegrityCheckContext context, T entity);
}
