using System.Collections.Concurrent;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;

namespace WelreLio.___xxxx____x___x___xx_x_.__x_xx_x_x____xx_xxx_x_;
internal abstract class EntityProcessingModule<T> : object where T : _x__xxx__xxxx__x__xxxxxx
{
    public abstract void Process(WelreLio.Client.Integrity.Checks.IntegrityCheckContext context, T entity);
}
