/*
 * Builds RemoteServerLogicConnector instances. GetConnector wraps a RemoteClient the caller
 * already has. GetConnectorWithNoUser first reads the default cloud endpoint from the local client
 * database, creates a client for it through RemoteClientFactory, then hands that client to
 * GetConnector with an empty user id.
 */
using PlatformInfo = WelreLio.___xx_xxx_________xx_x__._xxx_x__xxx________xxx_x;
using Endpoint = WelreLio.Client.Model.Endpoint;
using System;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Core;

namespace WelreLio.Client.Connectors
{
    public class RemoteServerLogicConnectorFactory : IServerLogicConnectorFactory
    {
        private readonly IClientDataConnectionManager clientDataConnectionManager;
        private readonly CoreSettings coreSettings;
        private readonly NotificationManager notificationManager;
        private readonly RemoteClientFactory remoteClientFactory;
        private readonly PlatformInfo platformInfo;

        public RemoteServerLogicConnectorFactory(IClientDataConnectionManager clientDataConnectionManager, CoreSettings coreSettings, NotificationManager notificationManager, RemoteClientFactory remoteClientFactory, PlatformInfo platformInfo)
        {
            this.clientDataConnectionManager = clientDataConnectionManager;
            this.coreSettings = coreSettings;
            this.notificationManager = notificationManager;
            this.remoteClientFactory = remoteClientFactory;
            this.platformInfo = platformInfo;
        }

        /// <summary>
        /// Each call returns a new connector built from the given client and the stored platform
        /// info.
        /// </summary>
        public ServerLogicConnectorBase GetConnector(RemoteClient remoteClient, Guid userId)
        {
            return new RemoteServerLogicConnector(remoteClient, this.platformInfo);
        }

        public ServerLogicConnectorBase GetConnectorWithNoUser()
        {
            Endpoint defaultEndpoint;
            // The database connection is disposed as soon as the endpoint is read, before any
            // remote client is created.
            using (ClientDataConnection db = this.clientDataConnectionManager.GetConnection())
            {
                defaultEndpoint = db.Get<Endpoint>(Endpoint.ENDPOINT_DEAULT_CLOUD);
            }

            // null! only suppresses the nullable warning, so CreateRemoteClient receives null as
            // its second argument.
            var remoteClient = this.remoteClientFactory.CreateRemoteClient(defaultEndpoint, null!);
            // Guid.Empty is passed as the user id because no user is involved in this path.
            return GetConnector(remoteClient, Guid.Empty);
        }
    }
}
