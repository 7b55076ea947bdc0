/*
 * Builds one RemoteClient per endpoint and account, each with its own HttpClient from the factory.
 * The platform info, the data connection manager and a single ClientLogic are shared by all of
 * them. ClientLogic is resolved on the first CreateRemoteClient call rather than in the
 * constructor, and then reused.
 */
using PlatformInfo = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;
using Endpoint = WelreLio.Client.Model.Endpoint;
using System;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Client.Data;

namespace WelreLio.Client
{
	public sealed class RemoteClientFactory
	{
		private readonly Lazy<ClientLogic> lazyClientLogic;
		private readonly PlatformInfo platformInfo;
		private readonly IHttpClientFactory httpClientFactory;
		private readonly IClientDataConnectionManager clientDataConnectionManager;

		public RemoteClientFactory(PlatformInfo platformInfo, IHttpClientFactory httpClientFactory, IClientDataConnectionManager clientDataConnectionManager, IDependencyResolver dependencyResolver)
		{
			this.platformInfo = platformInfo;
			this.httpClientFactory = httpClientFactory;
			this.clientDataConnectionManager = clientDataConnectionManager;
			lazyClientLogic = new Lazy<ClientLogic>(() => dependencyResolver.Resolve<ClientLogic>());
		}

		public RemoteClient CreateRemoteClient(Endpoint endpoint, Account account)
		{
			var httpClient = httpClientFactory.CreateClient();
			var clientLogic = lazyClientLogic.Value;
			return new RemoteClient(httpClient, platformInfo, endpoint, clientLogic, clientDataConnectionManager, account);
		}
	}
}
