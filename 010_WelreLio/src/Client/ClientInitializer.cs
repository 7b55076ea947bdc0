/*
 * Prepares the client: the constructor keeps a dependency resolver and sets global JSON defaults,
 * and Initialize then upgrades the client database, loads desktop plugins from the entry
 * assembly's folder and runs the startup coordinator, in that order.
 */
using System;
using System.IO;
using System.Reflection;
using Ixlerio;
using WelreLio.Core;
using WelreLio.Core.Sync;
using WelreLio.Client.Data;
using Newtonsoft.Json;

namespace WelreLio.Client
{
    public class ClientInitializer
    {
        private readonly IDependencyResolver _resolver;

        public ClientInitializer(IDependencyResolver resolver)
        {
            _resolver = resolver;
            
            // Replaces any default Json.NET settings set earlier, so every default serialization
            // call in the process uses the RectangleF converter.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings
            {
                Converters =
                {
                    new RectangleFJsonConverter()
                }
            };
        }

        public void Initialize(Action<Action> dispatcher)
        {
            using (var connection = _resolver.Resolve<IClientDataConnectionManager>().OpenConnection())
            {
                connection.UpgradeDatabase();
            }
            
            if (_resolver.Resolve<ClientEnvironment>().Platform == PlatformInfo.PlatformKind.Desktop)
            {
                var entryAssembly = Assembly.GetEntryAssembly();
                // Plugin loading is skipped when there is no entry assembly, since its location
                // gives the plugin directory.
                if (entryAssembly != null)
                {
                    var directory = Path.GetDirectoryName(entryAssembly.Location);
                    // The dispatcher is passed to the plugin loader unchanged.
                    _resolver.Resolve<PluginLoader>().LoadPlugins(
                        _resolver.Resolve<ClientConfiguration>().ExtensionSettings,
                        _resolver.Resolve<HostServices>().Services,
                        directory, dispatcher);
                }
            }
            
            var environment = _resolver.Resolve<ClientEnvironment>();
            var syncManager = _resolver.Resolve<SyncManager>();
            var configuration = _resolver.Resolve<ClientConfiguration>();
            StartupCoordinator.Run(environment, syncManager, configuration.StartupOptions);
        }
    }
}
