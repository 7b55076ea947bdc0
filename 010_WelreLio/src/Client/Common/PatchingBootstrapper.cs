/*
 * Prepares the client at startup and brings it up to date, with every service taken from the
 * injected resolver. The constructor sets a process-wide Json.NET default that adds a rectangle
 * converter. RunPatching first migrates the client data store. When the runtime is in Installed
 * mode, it then self-updates the install folder. Finally it runs patches from the configured
 * directory.
 */
using System;
using System.IO;
using System.Reflection;
using Ixlerio;
using Newtonsoft.Json;
using WelreLio.Core;
using WelreLio.Client.Common.Data;


namespace WelreLio.Client.Common
{
    public class PatchingBootstrapper
    {
        private readonly IDependencyResolver _dependencyResolver;
        public PatchingBootstrapper(IDependencyResolver dependencyResolver)
        {
            _dependencyResolver = dependencyResolver;
            // This replaces JsonConvert.DefaultSettings for the whole process, so each later call
            // without explicit settings uses this converter list.
            JsonConvert.DefaultSettings = () => new JsonSerializerSettings
            {
                Converters =
                {
                    new RectangleFJsonConverter()
                }
            };
        }
        public void RunPatching(Action<Action> uiInvoker)
        {
            // The connection is disposed right after migrating, so the schema is current before
            // updating or patching starts.
            using (var connection = _dependencyResolver.Resolve<IClientDataConnectionManager>().CreateConnection())
            {
                connection.Migrate();
            }

            if (_dependencyResolver.Resolve<ClientRuntime>().Mode == ClientRunMode.Installed)
            {
                var entryAssembly = Assembly.GetEntryAssembly();
                // GetEntryAssembly can return null, and then the self-update is skipped without
                // any error.
                if (entryAssembly != null)
                {
                    var installDirectory = Path.GetDirectoryName(entryAssembly.Location);

                    _dependencyResolver.Resolve<SelfUpdater>().Update(_dependencyResolver.Resolve<PatcherSettings>().UpdateSource,
                        _dependencyResolver.Resolve<ApplicationInfo>()
                            .ApplicationName, installDirectory,
                        uiInvoker);
                }
            }

            // This runs in every run mode, not only after a self-update.
            var runtime = _dependencyResolver.Resolve<ClientRuntime>();
            var httpClientProvider = _dependencyResolver.Resolve<WelreLio.Core.Networking.HttpClientProvider>();
            var patcherSettings = _dependencyResolver.Resolve<PatcherSettings>();
            PatchRunner.Run(runtime, httpClientProvider, patcherSettings.PatchDirectory);
        }
    }
}
