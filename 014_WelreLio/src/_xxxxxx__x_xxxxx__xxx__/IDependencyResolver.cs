// Gap: the service locator that TinyIoCContainerResolver (Xxxx_Xxxx.cs) implements and the client's processing modules
// call under these member names; declared nowhere. It resolves services as WelreLio.Core.IDependencyResolver does.
using System;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    public interface IDependencyResolver
    {
        T ______x_xx_xx_x___xxxx__<T>() where T : class;

        object ______x_xx_xx_x___xxxx__(Type type);
    }
}
