/*
 * Adapts a TinyIoC container to IDependencyResolver by passing both the generic and the Type-based
 * Resolve straight to it, so registrations and resolution failures are the container's own.
 */
using System;
using WelreLio.Core;
using TinyIoC;

namespace WelreLio.jalrotro
{
    public sealed class TinyIoCResolver : IDependencyResolver
    {
        private readonly TinyIoCContainer _container;

        public TinyIoCResolver(TinyIoCContainer container)
        {
            _container = container;
        }

        public T Resolve<T>() where T : class
        {
            return _container.Resolve<T>();
        }

        public object Resolve(Type type)
        {
            return _container.Resolve(type);
        }
    }
}
