// Gap: the service locator that TinyIoCDependencyResolver (this folder) implements and the client's handlers call
// under these member names; declared nowhere. It resolves services as WelreLio.Core.IDependencyResolver does.
using System;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx
{
    public interface IDependencyResolver
    {
        T _x_xx___x_xxx___x_x_xx<T>() where T : class;

        object _x_xx___x_xxx___x_x_xx(Type type);
    }
}
