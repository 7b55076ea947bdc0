// Gap: ClientLogic.GetServerLogicConnector(Guid), through which AccountStatusUpdater (and the unbuilt SyncNegotiator) reach
// the server logic of a signed-in account. It stands only in the unbuilt ClientLogic.7.cs (a duplicate of the built
// partials), with EnsureConnectors: one connector per user, made once from the account's endpoint through a remote
// client and the registered server-logic connector factory. The account is one of the client logic's signed-in Accounts
// (none in this build: RemoteClientGaps.cs), so a user who is not signed in has no connector (Single throws, as in
// ClientLogic.7.cs); its endpoint is read from the meta database, the discovered endpoint added, as ClientLogic.7.cs does.
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Client.Connectors;
using WelreLio.Client.Model;

namespace WelreLio.Client
{
    public partial class ClientLogic
    {
        private readonly Dictionary<Guid, ServerLogicConnectorBase> _serverLogicConnectors = new Dictionary<Guid, ServerLogicConnectorBase>();

        public ServerLogicConnectorBase GetServerLogicConnector(Guid userId)
        {
            lock (_serverLogicConnectors)
            {
                if (!_serverLogicConnectors.TryGetValue(userId, out ServerLogicConnectorBase serverLogicConnector))
                {
                    Account account = Accounts.Single(a => a.UserId == userId);
                    Endpoint endpoint;
                    using (var conn = _clientDataConnectionManager.GetConnection())
                    {
                        List<Endpoint> endpoints = conn.GetAll<Endpoint>();
                        if (Endpoint.DiscoveredEndpoint != null)
                        {
                            endpoints.Add(Endpoint.DiscoveredEndpoint);
                        }
                        endpoint = endpoints.Single(e => e.Id == account.EndpointId);
                    }

                    var remoteClient = _dependencyResolver.Resolve<RemoteClientFactory>().CreateRemoteClient(endpoint, account);
                    serverLogicConnector = _dependencyResolver.Resolve<IServerLogicConnectorFactory>().GetConnector(remoteClient, userId);
                    _serverLogicConnectors[userId] = serverLogicConnector;
                }

                return serverLogicConnector;
            }
        }
    }
}
