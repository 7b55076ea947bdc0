/*
 * Registers client services in a TinyIoC container in a fixed order: first the caller's
 * dependencies object, then interface-to-implementation bindings and concrete classes, each as a
 * singleton. Core registration runs last and receives the same container and the start options.
 */
using TinyIoC;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
// Join: the client's interface and HTTP client factory stand in WelreLio.Client under these names (the readable copies
// of this registration, Client/Configuration.cs and ClientServiceRegistration.cs, pair them the same way).
using IHttpClientFactory = WelreLio.Client.IHttpClientFactory;
using ___xx____x_xxx__xx_x_x_ = WelreLio.Client.HttpClientFactory;

namespace WelreLio.___xxxx____x___x___xx_x_;

public static class BrainClientRegistration
{
	public static void ___x_xxxxx_xxx_____x_x__(TinyIoCContainer container, IClientDependencies instance, CoreStartOptions options)
	{
		// The supplied object is registered as it is, so every resolve of its type returns that
		// same instance.
		container.Register(instance);
		// AsSingleton makes the container build one shared instance on first resolve and return it
		// on every later resolve.
		container.Register<IHttpClientFactory, ___xx____x_xxx__xx_x_x_>().AsSingleton();
		container.Register<WelreLio.Client.ClientSync.IClientSyncOrchestrator, WelreLio.Client.Sync.ClientSyncOrchestrator>().AsSingleton();
		container.Register<WelreLio.Core.DataStore.ISyncDataStore, WelreLio.Core.Storage.FileSyncDataStore>().AsSingleton();
		container.Register<IAttachmentSourceDirectoryVerifier, WelreLio.Client.AttachmentSourceDirectoryVerifier>().AsSingleton();
		container.Register<WelreLio.___xxxx____x___x___xx_x_.__x__x_xxxx_x___xxx_x_._____x_xxxxxxxx___xx_>().AsSingleton();
		container.Register<WelreLio.Client.ThumbnailProvider>().AsSingleton();
		container.Register<_x_x__x_x__x_x____xxxx_>().AsSingleton();
		container.Register<_x__xxx___xx__x_xx_xxx__>().AsSingleton();
		container.Register<BrainContextRegistry>().AsSingleton();
		WelreLio.Core.CoreRegistration.RegisterServices(container, options);
	}
}
