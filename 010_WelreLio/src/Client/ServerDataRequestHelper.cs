/*
 * Source of HttpClient instances, plus the remote request kinds: get, post or download.
 */
using System.Net.Http;
using WelreLio.Core.Response;
using WelreLio.Sys.Logging;
using WelreLio.Core.Model;
using JSON = WelreLio.Core.Util.JSON;

namespace WelreLio.Client
{
	public interface IHttpClientFactory
    {
        HttpClient CreateClient();
    }

	public enum RemoteRequestType
    {
        Get,
        Post,
        Download
    }
}
