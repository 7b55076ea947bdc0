/*
 * Supplies HttpClient instances through GetNewHttpClient.
 */
namespace WelreLio.Client
{
	public interface IHttpClientFactory
	{
		HttpClient GetNewHttpClient();
	}
}
