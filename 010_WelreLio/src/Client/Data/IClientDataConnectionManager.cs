/*
 * Abstraction that hands out a ClientDataConnection to client data code.
 */
namespace WelreLio.Client.Data
{
    public interface IClientDataConnectionManager
    {
        ClientDataConnection GetConnection();
    }
}
