/*
 * Prepares the client backend: the constructor installs process-wide JSON defaults, and Initialize
 * migrates the local data store, starts a development report host in the development environment,
 * then starts background services. Every dependency is resolved from the injected resolver at call
 * time.
 */
using Ixlerio;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Reflection;
using WelreLio.Client.DataAccess;
using WelreLio.Core;
using WelreLio.Core.Environments;
using WelreLio.Core.Sync;

namespace WelreLio.Client
{
    public class ClientBackendInitializer
    {
        private readonly IDependencyResolver _dependencyResolver;

        public ClientBackendInitializer(IDependencyResolver dependencyResolver)
        {
            _dependencyResolver = dependencyResolver;
            // This replaces any earlier global default, so every JsonConvert call without explicit
            // settings uses this converter.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings()
            {
                Converters =
                {
                    new RectangleFJsonConverter()
                }
            };
        }

        /* 
         * Initialize the backend
         */
        public void
            Initialize(
                Action<
                    Action /* initialization done hook */
                > onReady /* the ready callback */
            )
        {
            // The connection is disposed right after migrating, so the schema is current before
            // the report host or background services start.
            using (var connection = _dependencyResolver.
                Resolve<IClientDataConnectionManager>().CreateConnection()
            )
            {
                connection.Migrate();
            }
            if (_dependencyResolver.Resolve<CoreConfiguration>().Environment == EEnvironment.Development)
            {
                var entryAssembly = Assembly.GetEntryAssembly();
                // GetEntryAssembly can return null, and then the report host is skipped.
                if (entryAssembly != null)
                {
                    var reportConfigPath = Path.GetDirectoryName(entryAssembly.Location);
                    // The onReady callback is handed only to this host.
                    _dependencyResolver.Resolve<global::Ixlerio.DevelopmentReportHost>().Start(
                        _dependencyResolver.Resolve<ClientSettings>().ReportHostUrl,
                        _dependencyResolver.Resolve<ApplicationInfo>().ApplicationName,
                        reportConfigPath,
                        onReady
                    );
                }
            }
            var configuration =
                _dependencyResolver.Resolve<CoreConfiguration>();
            var syncService =
                _dependencyResolver.Resolve<SyncService>();
            var clientSettings =
                _dependencyResolver.Resolve<ClientSettings>();
            // Background services start last, after migration has finished.
            BackgroundServices.Start(
                configuration,
                syncService,
                clientSettings.ServerUrl
            );
        }
    }
}
