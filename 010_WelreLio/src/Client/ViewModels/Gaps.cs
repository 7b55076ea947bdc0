// Gaps of BrainProvider.cs (declared nowhere in the tree), written from its use: the setting a brain is generated from
// (its id and database path), the dependency configuration whose data folder and the database connection manager a
// brain data connection is opened with, the connection scope a listener runs in and the connection made over it, the
// connection mode, and the brain's local database opened from the setting's path. Only the members BrainProvider uses;
// the data connection keeps what it is made with.
namespace WelreLio.Client.ViewModels
{
    public interface IClientDependencyConfiguration
    {
        string DataFolder { get; }
    }

    public interface IDatabaseConnectionManager
    {
    }

    public sealed class BrainId
    {
    }

    public sealed class BrainGenerationSetting
    {
        public BrainId BrainId { get; set; }

        public string DatabasePath { get; set; }
    }

    public sealed class BrainDataConnectionScope
    {
    }

    public enum DataConnectionMode
    {
        Default
    }

    public sealed class BrainDataConnection
    {
        private readonly string dataFolder;
        private readonly BrainId brainId;
        private readonly IDatabaseConnectionManager connectionManager;
        private readonly DataConnectionMode mode;
        private readonly BrainDataConnectionScope scope;

        public BrainDataConnection(string dataFolder, BrainId brainId, IDatabaseConnectionManager connectionManager, DataConnectionMode mode, BrainDataConnectionScope scope)
        {
            this.dataFolder = dataFolder;
            this.brainId = brainId;
            this.connectionManager = connectionManager;
            this.mode = mode;
            this.scope = scope;
        }
    }

    public sealed class BrainLocalDatabase
    {
        private string path;

        public static BrainLocalDatabase Create(string path) => new BrainLocalDatabase { path = path };
    }
}
