// Gaps of BrainFilePathResolverFactory.cs (registered by the start's client registration as WelreLio.Core.IO's
// IBrainFilePathResolverFactory), declared nowhere: the storage settings it reads the brains folder from, and the resolver
// it hands out (a brain file's path from its id, as every copy of the factory builds it). The built interface asks the
// brain folder for the data layer's brain descriptor (GetBrainFolder, as SqliteBrainDataConnectionManager calls it): the
// same folder GetBrainFolderPath gives, one folder per brain id under the brains folder.
namespace WelreLio.Core.IO {
    using System;
    using System.IO;

    public sealed partial class BrainFilePathResolverFactory {
        public string GetBrainFolder(WelreLio.Data.Sqlite.BrainDescriptor brain) {
            return Path.Combine(storageSettings.BrainsFolderPath, brain.Id.ToString());
        }
    }

    public class BrainStorageSettings {
        public string BrainsFolderPath { get; set; }

        // The short root folder under which BrainStorage (WelreLio.Core.Brains) keeps a chunked file's folder, as the
        // core's start settings hold it beside the data folder (_xxxxxx__x_xxxxx__xxx__/CoreStartNames.cs).
        public string ShortRootFolderPath { get; set; }
    }

    public sealed partial class BrainFilePathResolver {
        private readonly Func<Guid, string> resolve;

        public BrainFilePathResolver(Func<Guid, string> resolve) {
            this.resolve = resolve;
        }
    }
}
