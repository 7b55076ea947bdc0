/*
 * Holds the state shared by listeners during one generation run. This is the setting and a local
 * database opened from its path, plus the filter and operation collections that listeners fill.
 * CreateListener gives the action a current connection and clears it once the action returns.
 */
namespace WelreLio.Client.ViewModels;

internal sealed class BrainProvider
{
    private IClientDependencyConfiguration dependencyConfiguration;
    private IDatabaseConnectionManager databaseConnectionManager;

    public BrainId BrainDataConnectionProviderId => this.Setting.BrainId;

    public BrainGenerationSetting Setting { get; }

    public BrainDataConnectionScope? CurrentConnection { get; private set; }

    public BrainDataConnection? CurrentDataConnection { get; private set; }

    public BrainLocalDatabase BrainProviderNonCacheLocalDatabase { get; }

    public List<ItemListFilter> FactoryList { get; } = new List<ItemListFilter>();

    /// <summary>
    /// A HashSet, so an operation added by several listeners is returned only once.
    /// </summary>
    public HashSet<string> OperationList { get; } = new HashSet<string>();

    public BrainProvider(BrainGenerationSetting setting, IClientDependencyConfiguration dependencyConfiguration, IDatabaseConnectionManager databaseConnectionManager)
    {
        this.Setting = setting;
        this.dependencyConfiguration = dependencyConfiguration;
        this.databaseConnectionManager = databaseConnectionManager;
        // The database is opened from setting.DatabasePath as soon as the provider is built.
        this.BrainProviderNonCacheLocalDatabase = BrainLocalDatabase.Create(setting.DatabasePath);
    }

    private void SetConnection(BrainDataConnectionScope? connection)
    {
        this.CurrentConnection = connection;
        // Each scope gets a fresh BrainDataConnection in Default mode, and null clears both
        // properties together.
        this.CurrentDataConnection = connection is not null
            ? new BrainDataConnection(this.dependencyConfiguration.DataFolder, this.Setting.BrainId, this.databaseConnectionManager, DataConnectionMode.Default, connection)
            : null;
    }

    internal void CreateListener(BrainDataConnectionScope connection, Action action)
    {
        // Listeners reach the connection only through CurrentConnection and CurrentDataConnection,
        // which are set for the length of the action.
        this.SetConnection(connection);
        action();
        this.SetConnection(null);
    }
}
