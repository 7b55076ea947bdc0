/*
 * Builds API sessions: each NewSession call pairs a fresh HttpClient from the injected factory
 * with the shared properties, the connection manager and a lazily resolved IClientLogic.
 */
using WelreLio.Client.Data;
using WelreLio.Client.Models;
using WelreLio.Core;

namespace WelreLio.Client;

public sealed class ClientAuthHttpClient
{
    /// <summary>
    /// IClientLogic is resolved on the first NewSession call rather than in the constructor, so it
    /// need not be resolvable while this object is being built. Every later session reuses that one
    /// instance.
    /// </summary>
    private readonly Lazy<IClientLogic> _clientLogic;
    private readonly CoreProperties _coreProperties;
    private readonly IHttpClientFactory _httpClientFactory;
    private readonly IClientDataConnectionManager _clientDataConnectionManager;
    public ClientAuthHttpClient(CoreProperties coreProperties, IHttpClientFactory httpClientFactory, IClientDataConnectionManager clientDataConnectionManager, IDependencyResolver resolver)
    {
        _coreProperties = coreProperties;
        _httpClientFactory = httpClientFactory;
        _clientDataConnectionManager = clientDataConnectionManager;

        _clientLogic = new Lazy<IClientLogic>(() => resolver.Resolve<IClientLogic>());
    }

    public ClientApiHttpSession NewSession(HttpApiEncryption encryption, UserToken userToken)
    {
        var httpClient = _httpClientFactory.CreateClient();
        var sessionLogic = _clientLogic.Value;

        return new ClientApiHttpSession(httpClient, _coreProperties, encryption, sessionLogic, _clientDataConnectionManager, userToken);
    }
}
