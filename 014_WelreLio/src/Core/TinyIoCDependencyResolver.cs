/*
 * Adapts a TinyIoCContainer to IDependencyResolver by passing each Resolve call straight to the
 * container it was given.
 */
using TinyIoC;

namespace WelreLio.Core
{
    public sealed class TinyIoCDependencyResolver : IDependencyResolver
    {
        private readonly TinyIoCContainer _container;

        public TinyIoCDependencyResolver(TinyIoCContainer container) { _container = container; }

        public T Resolve<T>() where T : class { return _container.Resolve<T>(); }

        public object Resolve(System.Type type) { return _container.Resolve(type); }
    }
}
