/*
 * Adapts a TinyIoC container to IDependencyResolver by forwarding each Resolve call, generic or by
 * Type, to the container passed to the constructor.
 */
using WelreLio.Core;
using System;
using WelreLio.Sync;
using TinyIoC;

namespace WelreLio.Sync
{
    public sealed class TinyIoCDependencyResolver : IDependencyResolver
    {
        private readonly TinyIoCContainer _container;

        public TinyIoCDependencyResolver(TinyIoCContainer container)
        {
            _container = container;
        }

        public T Resolve<T>() where T : class => _container.Resolve<T>();

        public object Resolve(Type type) => _container.Resolve(type);

    }
}
