/*
 * Builds a new HttpClient on each call. When the settings ask for a proxy, the client is routed
 * through an authenticated WebProxy built from the configured host, port, user name and password.
 * If building that proxy throws, the error is logged and a plain client is returned. Every client
 * gets a two-minute timeout, and the caller owns and disposes it.
 */
using System;
using System.Net;
using System.Net.Http;
using WelreLio.Logging;

namespace WelreLio.Client
{
public sealed class ProxyHttpClientFactory : IHttpClientFactory
{

	private readonly ProxySettings _proxySettings;

	private static readonly ILogger Logger = WelreLio.Logging.LogManager.GetLogger(Decode("ÿÚÜ\u0082µ¯¼²Í©\u009D\u0091eiz;OWK_\\^4)\u001C/\u0016\u00193\u001B\u0017àâçÜÀËÛÙÏ½", "D\u009F\u009A-I"));

	public ProxyHttpClientFactory(ProxySettings proxySettings)
	{
		_proxySettings = proxySettings;
	}

	public HttpClient CreateClient()
	{
		HttpClient httpClient;
		if (_proxySettings.UseProxy)
		{
			try
			{
				var webProxyAddress = string.Format(Decode("(j\u001CR\u0014G\0", "±ÎÅÿÏäxÿ^\bÛâ"), _proxySettings.ProxyHost, _proxySettings.ProxyPort);
				var credentials = new NetworkCredential(_proxySettings.ProxyUserName, _proxySettings.ProxyPassword);
				// Passing false means requests to local addresses also go through the proxy.
				var webProxy = new WebProxy(webProxyAddress, false)
				{
					Credentials = credentials
				};
				// PreAuthenticate sends the proxy credentials up front, and disabling default
				// credentials keeps the process's own Windows identity out of the request.
				httpClient = new HttpClient(new HttpClientHandler
				{
					Proxy = webProxy,
					PreAuthenticate = true,
					UseDefaultCredentials = false
				});
			}
			catch (Exception ex)
			{
				Logger.Error(LogFormat.Format(string.Concat(Decode("¢\u008A\u009B\u0095dl/br\u0004XWM57n%.\u000C\u0012\u0008V_Ãõ÷þÒÝÙØÐÿì", "\u009CÁ¨Ý¤ìa"), $"{ex}"), System.Array.Empty<object>()), 43);
				httpClient = new HttpClient();
			}
		}
		else
		{
			httpClient = new HttpClient();
		}
		httpClient.Timeout = TimeSpan.FromMinutes(2.0);
		return httpClient;
	}

	/// <summary>
	/// Uses the same XOR scheme as the settings class but with no key-length guard, so the key
	/// needs at least four characters.
	/// </summary>
	private static string Decode(string text, string key)
	{
		var c = (char)(key[0] + key[1] + key[2] +
					   key[3]);
		var chars = text.ToCharArray();
		for(var i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ ((c + (i * 7)) % 255));
		}
		return new string(chars);
	}
}
}
