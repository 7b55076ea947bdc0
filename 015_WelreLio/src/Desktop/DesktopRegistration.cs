/*
 * Registers the desktop implementations in the TinyIoC container, then passes the same container
 * to ClientRegistration for the shared client registrations.
 */
using TinyIoC;
using WelreLio.Client;
using WelreLio.Core;

namespace WelreLio.Desktop {
    public static class DesktopRegistration {
        public static void Register(TinyIoCContainer container, ClientPlatform platform, AppSettings settings) {
            container.Register<DesktopMessageService>().AsSingleton();
            // IMessageService resolves through a factory to the DesktopMessageService singleton,
            // so both types give the same instance.
            container.Register<IMessageService>((resolveContainer, parameters) => resolveContainer.Resolve<DesktopMessageService>());
            container.Register<ThumbnailCache>().AsSingleton();
            container.Register<Core.Storage.ICoreBlobStore, Core.Storage.Local.LocalBlobStore>().AsSingleton();
            container.Register<Core.Paths.IBrainFilePathResolverFactory, BrainFilePathResolverFactory>().AsSingleton();
            container.Register<AttachmentManager>().AsSingleton();
            container.Register<SearchIndex>().AsSingleton();
            // This registration and the next use the container's default lifetime rather than
            // AsSingleton.
            container.Register<Client.Server.IServerLogicConnectorFactory, Client.Server.ServerLogicConnectorFactory>();
            container.Register<Core.Diagnostics.IDataExchangeLoggerProvider, Core.Diagnostics.DataExchangeLoggerProvider>();
            container.Register<SyncManager>().AsSingleton();
            // Runs after the desktop registrations, with the same platform and settings.
            ClientRegistration.Register(container, platform, settings);
        }
    }
}
