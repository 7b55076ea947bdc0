// Gap: the repository and the principal names of BrainAccessEntryProvider.cs (registered by the start's client registration
// as IBrainAccessEntryProvider), declared nowhere. The repository reads a brain's access entries from the client database
// (ClientDataConnection.GetBrainAccessEntriesForBrain, as the provider's twin FileDownloader.GetBrainAccessEntry reads
// them). An entry's principal is its accessor; its principal kind is read from its access type as the twins rank the
// same rows (FileDownloader: an Owner entry ends the search as the provider's User entry does, a Write entry replaces a
// Read entry as a Group entry replaces an Everyone entry).
using System;
using System.Collections.Generic;
using WelreLio.Client.Data;
using WelreLio.Core.Model;

namespace WelreLio.Core.Access
{
    public enum AccessPrincipalType
    {
        User = AccessType.Owner,
        Group = AccessType.Write,
        Everyone = AccessType.Read,
    }

    public static class BrainAccessEntryPrincipal
    {
        extension(BrainAccessEntry entry)
        {
            public Guid PrincipalId => entry.AccessorId;

            public AccessPrincipalType PrincipalType => (AccessPrincipalType)entry.AccessType;
        }
    }
}

namespace WelreLio.Client.Repositories
{
    public sealed class BrainAccessEntryRepository
    {
        private readonly IClientDataConnectionManager _clientDataConnectionManager;

        public BrainAccessEntryRepository(IClientDataConnectionManager clientDataConnectionManager)
        {
            _clientDataConnectionManager = clientDataConnectionManager;
        }

        public List<BrainAccessEntry> GetEntriesForBrain(Guid brainId)
        {
            using (var connection = _clientDataConnectionManager.GetConnection())
            {
                return connection.GetBrainAccessEntriesForBrain(brainId);
            }
        }
    }
}
