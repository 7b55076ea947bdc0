/*
 * Builds HttpClient instances whose setup depends on CoreSettings. When the proxy option is on, a
 * handler sends requests through a proxy with the configured credentials; otherwise a default
 * client is made. A failure while setting up the proxy is logged and falls back to a default
 * client, and both paths give the returned client a two-minute timeout.
 */
using System;
using System.Net;
using System.Net.Http;

using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
	// Reference: https://docs.microsoft.com/en-us/dotnet/api/system.net.http.httpclienthandler
	public sealed class StandardHttpClientFactory : IHttpClientFactory
	{
		private static readonly ILogger logger = WelreLio.Sys.Logging.LogManager.GetLogger("WelreLio.Client.StandardHttpClientFactory");
		private readonly CoreSettings coreSettings;

		public StandardHttpClientFactory(CoreSettings coreSettings)
		{
			this.coreSettings = coreSettings;
		}

		public HttpClient CreateClient()
		{
			HttpClient httpClient;

			if (this.coreSettings.UseProxy == true)
			{
				try
				{
					// The proxy address is formed as "address:port" text. The false passed to
					// WebProxy means local addresses are not bypassed either.
					var proxyURI = $"{this.coreSettings.ProxyAddress}:{this.coreSettings.ProxyPort}";
					var credentialCache = new NetworkCredential(this.coreSettings.ProxyUsername, this.coreSettings.ProxyPassword);
					var proxy = new WebProxy(proxyURI, false)
					{
						Credentials = credentialCache,
					};
					httpClient = new HttpClient(new HttpClientHandler()
					{
						Proxy = proxy,
						PreAuthenticate = true,
						UseDefaultCredentials = false,
					});
				}
				catch (Exception e)
				{
					// Anything thrown while building the proxy, such as an address WebProxy cannot
					// parse, is logged and replaced by a client without a proxy, so the caller
					// still gets a client.
					logger.Error("Failed to setup proxy. Exception: {0}", e);
					httpClient = new HttpClient();
				}
			}
			else
			{
				httpClient = new HttpClient();
			}
			// Set after either branch, so proxied and direct clients get the same limit.
			httpClient.Timeout = TimeSpan.FromMinutes(2);
			return httpClient;
		}
	}
}
