/*
 * Produces server logic connectors for a remote client and user, or with no user.
 */
using System;

namespace WelreLio.Client.Connectors
{
    public interface IServerLogicConnectorFactory
    {
        ServerLogicConnectorBase GetConnector(RemoteClient remoteClient, Guid userId);

        ServerLogicConnectorBase GetConnectorWithNoUser();
    }
}
