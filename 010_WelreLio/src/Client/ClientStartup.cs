/*
 * Prepares the client and opens its server connection. The constructor installs global JSON
 * settings. Start then initializes the local data store, checks for updates only in standalone
 * mode, and finally connects remote access using the resolved message handler and the configured
 * server address.
 */
using System;
using System.IO;
using Ixlerio;
using Newtonsoft.Json;
using System.Reflection;
using WelreLio;
using WelreLio.Core;
using WelreLio.Client.Data;

namespace WelreLio.Client
{
    public class ClientStartup
    {
        private readonly IDependencyResolver dependencyResolver;
        public ClientStartup(IDependencyResolver resolver)
        {
            dependencyResolver =resolver;
            // Replaces the process-wide defaults, so every later JsonConvert call without explicit
            // settings uses this rectangle converter.
            JsonConvert.DefaultSettings = () =>
            {
                return new JsonSerializerSettings
                {
                    Converters = { new RectangleFJsonConverter() }
                };
            };
        }
        public void Start(Action< Action> restartAction)
        {

            // The connection is disposed right after Initialize, so it is held only for setup.
            using (var dataConManager = dependencyResolver.Resolve<IClientDataConnectionManager>().GetConnection())
            {
                dataConManager.Initialize();
            }

            if (dependencyResolver.Resolve<IRemoteAccessService>().Mode == RemoteAccessMode.Standalone)
            {
                var entryAssembly = Assembly.GetEntryAssembly();
                // GetEntryAssembly can return null, for example when hosted from unmanaged code.
                // In that case the update check is skipped.
                if (entryAssembly != null)
                {
                    string folder = Path.GetDirectoryName(entryAssembly.Location);
                    dependencyResolver.Resolve<global::Ixlerio.Updater>().CheckForUpdates(dependencyResolver.Resolve<ClientSettings>().UpdateFeedUrl, dependencyResolver.Resolve<AppInfo>().Version ,folder,restartAction);
                }
            }
            var remoteAccessService= dependencyResolver.Resolve<IRemoteAccessService>();
            var messageHandler = dependencyResolver.Resolve<RemoteSession.Handler>();
            var clientSettings = dependencyResolver.Resolve<ClientSettings>();

            RemoteAccessConnector.Connect(remoteAccessService, messageHandler, clientSettings.ServerAddress);
        }
    }
}
