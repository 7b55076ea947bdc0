/*
 * Picks the one access entry that applies to a caller on a brain, from the entries the repository
 * returns for that brain. The public lookup forwards to GetAccessEntry, which scans those entries
 * once, matching on user id or group ids and ranking the matches.
 */
using WelreLio.Core.Access;
// Join: the entry the provider hands out is the client's brain access entry (BrainAccessEntryName.cs); no file declares IBrainAccessEntry.
using IBrainAccessEntry = WelreLio.Client.Model.ClientBrainAccessEntry;


namespace WelreLio.Client
{
    public class BrainAccessEntryProvider : IBrainAccessEntryProvider
    {
        private readonly Repositories.BrainAccessEntryRepository _accessEntryRepository;

        public BrainAccessEntryProvider(
              Repositories.BrainAccessEntryRepository accessEntryRepository)
        {
            _accessEntryRepository = accessEntryRepository;
        }

        // Join: the provider contract names the lookup GetBrainAccessEntry(user token, brain, related ids).
        public BrainAccessEntry GetBrainAccessEntry(System.Guid clientToken, System.Guid brainId, System.Collections.Generic.List<System.Guid> relatedBrainIds) => GetAccessEntry(brainId, clientToken, relatedBrainIds);

        public IBrainAccessEntry GetAccessEntry(
          System.Guid brainId,
          System.Guid userId,
          System.Collections.Generic.List<System.Guid> groupIds)
        {
            BrainAccessEntry elem = null;

            // For rows Everyone, Group, User, the Everyone row is taken first, the Group row
            // replaces it, then the User row is taken and the loop stops. For two Group rows, the
            // first one is kept.
            foreach (BrainAccessEntry row in _accessEntryRepository.GetEntriesForBrain(brainId))
            {
                // groupIds is only read when the user id does not match, but if it is null at that
                // point, Contains throws.
                if (row.PrincipalId == userId || groupIds.Contains(row.PrincipalId))
                {
                    if (row.PrincipalType == AccessPrincipalType.User)
                    {
                        elem = row;
                        break;
                    }
                    else if (elem == null)
                    {
                        elem = row;
                    }
                    else if (elem.PrincipalType == AccessPrincipalType.Everyone && row.PrincipalType == AccessPrincipalType.Group)
                    {
                        elem = row;
                    }
                }
            }
            // Null when no row matches the user or any group.
            return elem;
        }
    }
}
