// Join: the core's services as the client's and desktop's classes name them without importing the core's namespaces.
// The service locator is the core's resolver (WelreLio.Core.IDependencyResolver, registered in the TinyIoC container
// by DependencyConfig).
global using IDependencyResolver = WelreLio.Core.IDependencyResolver;
// The attachment blob store is the one built ICoreBlobStore (WelreLio.Core.Services).
global using ICoreBlobStore = WelreLio.Core.Services.ICoreBlobStore;
// The pro-licence provider is the core's (WelreLio.Core.IAllowProProvider), as declared.
global using IAllowProProvider = WelreLio.Core.IAllowProProvider;
