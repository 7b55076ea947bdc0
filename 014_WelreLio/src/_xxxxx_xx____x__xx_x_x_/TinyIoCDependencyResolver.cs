/*
 * Adapts a TinyIoC container to IDependencyResolver; both methods pass the request straight to the
 * container's Resolve, generic or by Type.
 */
using System;
using TinyIoC;

namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public sealed class TinyIoCDependencyResolver : IDependencyResolver
    {
        private readonly TinyIoCContainer _container;

        public TinyIoCDependencyResolver(TinyIoCContainer container)
        {
            _container = container;
        }

        public T ___xxx_x_x________x__xx_<T>() where T : class
        {
            return _container.Resolve<T>();
        }

        /// <summary>
        /// Non-generic form, for callers that know the type only at run time.
        /// </summary>
        public object ___xxx_x_x________x__xx_(Type type)
        {
            return _container.Resolve(type);
        }
    }
}
