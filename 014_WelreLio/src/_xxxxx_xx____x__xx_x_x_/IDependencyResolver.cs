// Gap: the service locator that TinyIoCDependencyResolver (__xx______xxx_xxxxxxxx_._xxxxr.cs) implements and the
// client's and UI's callers call under these member names; declared nowhere. It resolves services as
// WelreLio.Core.IDependencyResolver does.
using System;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public interface IDependencyResolver
    {
        T ___xxx_x_x________x__xx_<T>() where T : class;

        object ___xxx_x_x________x__xx_(Type type);
    }
}
