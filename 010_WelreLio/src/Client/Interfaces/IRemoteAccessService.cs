namespace WelreLio.Client
{
    /// <summary>
    /// How the client reaches its data: on its own, or through a remote session.
    /// </summary>
    public enum RemoteAccessMode
    {
        Standalone
    }

    /// <summary>
    /// The remote access service that the client start connects (ClientStartup.Start).
    /// </summary>
    public interface IRemoteAccessService
    {
        RemoteAccessMode Mode { get; }
    }
}
