// The connection and context types that IClientDataConnectionManager (this folder) hands out and takes;
// no file of the tree declares them. Callers open the connection in a using block.
using System;

namespace WelreLio.Client.DataConnections
{
    public interface IClientDataConnection : IDisposable
    {
    }

    public class ClientContext
    {
    }
}
