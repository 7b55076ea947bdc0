// Gap: the service locator that TinyIoCContainerResolver (Xxxx_Xxxx.cs) implements and the client's processing modules
// call under these member names; declared nowhere. It resolves services as WelreLio.Core.IDependencyResolver does.
using System;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    public interface IDependencyResolver
    {
        T Resolve<T>() where T : class;

        object Resolve(Type type);
    }
}
