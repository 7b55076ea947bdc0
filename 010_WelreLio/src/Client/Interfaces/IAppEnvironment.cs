namespace WelreLio.Client
{
    /// <summary>
    /// How the application was started; client data is migrated only in the normal run.
    /// </summary>
    public enum AppRunMode
    {
        Normal
    }

    /// <summary>
    /// The application's run environment (ClientDataMigrator).
    /// </summary>
    public interface IAppEnvironment
    {
        AppRunMode RunMode { get; }
    }
}
