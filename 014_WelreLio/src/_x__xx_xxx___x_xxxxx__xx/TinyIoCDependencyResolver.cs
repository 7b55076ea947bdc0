/*
 * Resolves services by generic type or by runtime Type, passing each request straight to the
 * TinyIoC container given at construction. Registrations live in that container. A type it cannot
 * resolve fails with TinyIoC's own exception.
 */
using System;
using TinyIoC;

namespace WelreLio._x__xx_xxx___x_xxxxx__xx;

/// <summary>
/// Service locator backed by a TinyIoC container.
/// </summary>
public sealed class TinyIoCDependencyResolver : IDependencyResolver
{
    private readonly TinyIoCContainer _container;

    public TinyIoCDependencyResolver(TinyIoCContainer container)
    {
        _container = container;
    }

    public T _x_xx___x_xxx___x_x_xx<T>() where T : class
    {
        return _container.Resolve<T>();
    }

    public object _x_xx___x_xxx___x_x_xx(Type type)
    {
        return _container.Resolve(type);
    }
}
