using TinyIoC;
using WelreLio.Core;
using Xunit;

namespace WelreLio.Tests
{
    public class CoreBootstrapResolverTests
    {
        public interface IClock { }

        public sealed class Clock : IClock { }

        public sealed class Scheduler
        {
            public Scheduler(IClock clock, IDependencyResolver resolver) { Clock = clock; Resolver = resolver; }
            public IClock Clock { get; }
            public IDependencyResolver Resolver { get; }
        }

        // The start registers the program's resolver in its container as IDependencyResolver (as the core's
        // registration does) and the services beside it; a service asked for through the resolver, by type
        // argument or by Type, is the registered singleton, built with its dependencies injected.
        [Fact]
        public void Resolver_HandsOutRegisteredServices()
        {
            TinyIoCContainer container = new TinyIoCContainer();
            IDependencyResolver resolver = new TinyIoCDependencyResolver(container);
            container.Register<IDependencyResolver>(resolver);
            container.Register<IClock, Clock>().AsSingleton();
            container.Register<Scheduler>().AsSingleton();

            Scheduler scheduler = resolver.Resolve<Scheduler>();

            Assert.Same(scheduler, resolver.Resolve(typeof(Scheduler)));
            Assert.Same(resolver.Resolve<IClock>(), scheduler.Clock);
            Assert.Same(resolver, scheduler.Resolver);
        }
    }
}
