/*
 * Opens client data connections and exposes a settable ClientContext.
 */
namespace WelreLio.Client.DataConnections;

public interface IClientDataConnectionManager
{
	IClientDataConnection OpenClientDataConnection();

	ClientContext Context { get; set; }
}
