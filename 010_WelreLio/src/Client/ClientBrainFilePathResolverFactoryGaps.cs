// Gap: what the client's brain-folder factory (src/Client/ClientBrainFilePathResolverFactory.cs) implements and calls
// and no file declares under these names:
// - its contract, WelreLio.Core.FileSystem.IBrainFilePathResolverFactory: its callers (UserImportExport.cs,
//   ClientLogic.7.cs, BrainContext.9.cs, Migrator.cs, UserMetaDataManager.cs, 011 SqliteBrainDataConnectionManager.2.cs,
//   none built) name it with these members: a brain's folder for an access context, a path resolver for an access
//   context, and a folder registered for one brain. The resolver is the built WelreLio.Core.IO.BrainFilePathResolver
//   (one folder per source id), which the factory constructs;
// - ClientLogic.TryGetBrainKey, as ClientLogic.7.cs (not built) writes it, on the built client logic's brain entries
//   and client data connection: the entry of that user and brain, else the entries read again and looked up once more;
//   and ClientLogic.GetAccountKey, which View.OpenInboxFolder (015) calls for the inbox folder, as ClientLogic.7.cs writes
//   it: the local user "U00", otherwise the account's key, an unknown user refused; the accounts read from the meta database;
// - AccessContext.IsUserMetaBrain: the context's brain is its user's meta brain, the rule its other callers
//   (ClientSyncOrchestrator.4.cs, SyncNegotiator.cs) spell out with UserMetaBrainHelper.IsUserMetaBrainId;
// - UserMetaBrainHelper.GetInboxThoughtId: the inbox thought of a user's meta brain, derived as the helper derives the
//   meta brain's id, a name-based id from the user's id; the name "Inbox" is chosen here (none stands in the tree).
using System;
using System.Linq;
using WelreLio.Client.Model;
using WelreLio.Core;

namespace WelreLio.Core.FileSystem
{
    public interface IBrainFilePathResolverFactory
    {
        void RegisterSpecialBrainDirectory(Guid brainId, string path);

        string ResolveBrainDirectory(AccessContext accessContext);

        WelreLio.Core.IO.BrainFilePathResolver CreateWithAccessContext(AccessContext accessContext);
    }
}

namespace WelreLio.Core
{
    public static class UserMetaBrainAccess
    {
        private static readonly string InboxThoughtIdName = "Inbox";

        extension(AccessContext accessContext)
        {
            public bool IsUserMetaBrain => UserMetaBrainHelper.IsUserMetaBrainId(accessContext.BrainId, accessContext.UserId);
        }

        extension(UserMetaBrainHelper)
        {
            public static Guid GetInboxThoughtId(Guid userId) => WelreLio.Sys.GuidUtility.Create(userId, InboxThoughtIdName);
        }
    }
}

namespace WelreLio.Client
{
    public partial class ClientLogic
    {
        public bool TryGetBrainKey(Guid userId, Guid brainId, out string brainKey)
        {
            var brain = _brainEntries.SingleOrDefault(b => b.BrainId == brainId && b.UserId == userId);

            if (brain != null)
            {
                brainKey = brain.BrainKey;
                return true;
            }

            using (var conn = _clientDataConnectionManager.GetConnection())
            {
                _brainEntries = conn.GetAll<ClientBrain>();
            }

            brain = _brainEntries.SingleOrDefault(b => b.BrainId == brainId && b.UserId == userId);

            if (brain != null)
            {
                brainKey = brain.BrainKey;
                return true;
            }

            brainKey = "";
            return false;
        }

        public string GetAccountKey(Guid userId)
        {
            if (userId == Account.LOCAL_USER_ID)
            {
                return "U00";
            }

            Account account;
            using (var conn = _clientDataConnectionManager.GetConnection())
            {
                account = conn.GetAll<Account>().SingleOrDefault(a => a.UserId == userId);
            }

            if (account == null)
            {
                throw new Exception("No account found for " + userId);
            }

            return account.AccountKey;
        }
    }
}
