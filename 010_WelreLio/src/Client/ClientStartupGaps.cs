// Stand-in for the remote-access session and connector that ClientStartup.Start hands the client to (a server that
// commands other machines: not rebuilt). Standalone is the program's only RemoteAccessMode: nothing connects.
namespace WelreLio.Client
{
    public class RemoteSession
    {
        /// <summary>The message handler of a remote session; ClientStartup resolves it for the connector.</summary>
        public class Handler
        {
        }
    }

    public static class RemoteAccessConnector
    {
        public static void Connect(IRemoteAccessService remoteAccessService, RemoteSession.Handler messageHandler, string serverAddress)
        {
        }
    }
}
