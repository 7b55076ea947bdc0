// Join: the service locator that the client's and desktop's classes name without importing WelreLio.Core is the
// core's resolver (WelreLio.Core.IDependencyResolver, registered in the TinyIoC container by DependencyConfig).
global using IDependencyResolver = WelreLio.Core.IDependencyResolver;
