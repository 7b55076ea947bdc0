namespace WelreLio.Core
{
    /// <summary>
    /// The services a platform front end hands to the client at start: its data folders and its
    /// platform helpers (INativeClientUtilities and the like).
    /// </summary>
    public interface IPlatformServices
    {
        string DataDirectory { get; }

        T Get<T>() where T : class;
    }
}

namespace WelreLio.Core.Services
{
    /// <summary>
    /// The platform services as the notes editor resolves them.
    /// </summary>
    public interface IPlatformServices
    {
    }
}
