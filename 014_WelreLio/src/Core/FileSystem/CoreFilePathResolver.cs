// Gap: CoreFilePathResolver, which the client's path resolvers, ClientContainer and the sync and import
// classes take from the dependency resolver in WelreLio.Core.FileSystem, is declared nowhere. Only the
// members those callers use are written; the temp root lies outside the application data folder, as
// ApplicationFilePathResolver's summary tells ("under ApplicationDataDirectory or the core temp root").
using System.IO;

namespace WelreLio.Core.FileSystem
{
    public partial class CoreFilePathResolver
    {
        private readonly CoreConfiguration coreConfiguration;

        public CoreFilePathResolver(CoreConfiguration coreConfiguration)
        {
            this.coreConfiguration = coreConfiguration;
        }

        public string ResolveTempRoot()
        {
            // The callers create the folders they need below it.
            return Path.Combine(Path.GetTempPath(), coreConfiguration.ApplicationName ?? nameof(WelreLio));
        }
    }
}
