/*
 * Keeps the client's catalogue of accounts, brains and endpoints in the client database and
 * mirrors it to metadata files inside the brains root folder. It also builds the access contexts
 * and per-user connectors that other client code uses to reach local or remote brain logic. The
 * cached accounts and clientBrains lists are shared state, and InitAccounts or RefreshClientBrains
 * must fill accounts before keys, access contexts or connectors are requested. Brain folders are
 * addressed by account keys such as U01 and brain keys such as B03. RestoreMetaData rebuilds an
 * empty database from those folders, and WriteMetaData writes the database back into them.
 * Changing a brain's GUID or deleting it moves its Brain row into a busy state and then back to
 * Available, so an interrupted run leaves a state that FindCorruptedBrains detects and
 * CleanCorruptedBrains removes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using WelreLio.Client.Connectors;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.DataExchange;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Transient;
using WelreLio.Core.OffscreenStage;
using WelreLio.Core.Response;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    /// <summary>
    /// Most public methods read or write both the cached lists and the client database through
    /// short-lived connections, so the two are only consistent when each write path updates both.
    /// </summary>
    public class ClientLogic
    {
        private static readonly ILogger logger = LogManager.GetLogger("WelreLio.Client.ClientLogic");

        /// <summary>
        /// This value is only the start of the salt; the constructor appends more characters to it
        /// and stores the result in passwordHashSalt.
        /// </summary>
        private static readonly string passwordHashSaltBase = "<PASSWORD_HASH_SALT>";

        /// <summary>
        /// Every offline password hash is computed with this value, so any change makes every
        /// stored OfflineAccessToken stop matching, and AuthenticateLocally then fails until the
        /// next online sign-in stores a new hash.
        /// </summary>
        private readonly string passwordHashSalt;
        /// <summary>
        /// The generator is resolved from the dependency resolver on first use in
        /// GetBrainThumbnailPath, not during construction.
        /// </summary>
        private readonly Lazy<BrainThumbnailGenerator> brainThumbnailGenerator;

        // Dependencies
        private readonly ClientContainer clientContainer;
        private readonly IBrainDataConnectionManager brainDataConnectionManager;
        private readonly ApplicationFilePathResolver applicationFilePathResolver;
        private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
        private readonly NotificationManager notificationManager;
        private readonly IServerLogicConnectorFactory serverLogicConnectorFactory;
        private readonly IDependencyResolver dependencyResolver;
        private readonly RemoteClientFactory remoteClientFactory;
        private readonly IClientDataConnectionManager clientDataConnectionManager;
        private readonly ICoreBlobStore coreBlobStore;

        /// <summary>
        /// Matches a user folder name made only of "U" and digits, for example "U01" gives Digits
        /// "01" and key 1. "u01" and "U01x" do not match.
        /// </summary>
        private static readonly Regex USER_DIRECTORY_REGEX = new Regex(@"^U(?<Digits>[0-9]+)$");
        /// <summary>
        /// Matches a brain folder name made only of "B" and digits, for example "B12" gives Digits
        /// "12", which is parsed to brain key 12.
        /// </summary>
        private static readonly Regex BRAIN_DIRECTORY_REGEX = new Regex(@"^B(?<Digits>[0-9]+)$");

        /// <summary>
        /// This flag is static, so all instances share it. Once one instance has logged the
        /// translated brains root message, no instance logs it again for the life of the process.
        /// </summary>
        private static bool loggedDifferentBrainsPath = false;

        /// <summary>
        /// This list stays null until InitAccounts or RefreshClientBrains runs. Until then Accounts
        /// returns null, and the methods that call accounts.Single or SingleOrDefault throw.
        /// </summary>
        private List<Account> accounts;
        /// <summary>
        /// The list is filled by RefreshClientBrains and changed by SaveAutoSyncBrain and
        /// RemoveBrainAutoSync. Entries are matched by BrainId and UserId, not by reference.
        /// </summary>
        private readonly List<AccessContext> autoSyncAccessContexts;

        public IReadOnlyCollection<AccessContext> AutoSyncAccessContexts => autoSyncAccessContexts.AsReadOnly();
        public IReadOnlyCollection<Account> Accounts => accounts?.AsReadOnly();

        /// <summary>
        /// The whole list is replaced by RefreshClientBrains and by the retry path in
        /// TryGetBrainKey, so any reference kept to the old list does not see later changes.
        /// </summary>
        List<ClientBrain> clientBrains = new List<ClientBrain>();
        public IReadOnlyCollection<ClientBrain> ClientBrains => clientBrains.AsReadOnly();

        /// <summary>
        /// EnsureConnectors and ResetLogicConnectors take this lock; the Get...LogicConnector
        /// methods index the dictionaries after EnsureConnectors returns.
        /// </summary>
        private readonly object connectorDictionaryLockObject = new object();
        /// <summary>
        /// The presence of a user here decides whether EnsureConnectors builds connectors for that
        /// user at all, and the remote and server entries are keyed by the same user id.
        /// </summary>
        private readonly Dictionary<Guid, LocalBrainLogicConnector> localBrainLogicConnectors = new Dictionary<Guid, LocalBrainLogicConnector>();
        /// <summary>
        /// The local user never gets an entry here or in serverLogicConnectors, so asking for those
        /// connectors for Account.LOCAL_USER_ID throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<Guid, RemoteBrainLogicConnector> remoteBrainLogicConnectors = new Dictionary<Guid, RemoteBrainLogicConnector>();
        private readonly Dictionary<Guid, ServerLogicConnectorBase> serverLogicConnectors = new Dictionary<Guid, ServerLogicConnectorBase>();

        public ClientLogic(
            ClientContainer clientContainer,
            IBrainDataConnectionManager brainDataConnectionManager,
            ApplicationFilePathResolver applicationFilePathResolver,
            IBrainFilePathResolverFactory brainFilePathResolverFactory,
            NotificationManager notificationManager,
            IServerLogicConnectorFactory serverLogicConnectorFactory,
            IDependencyResolver dependencyResolver,
            RemoteClientFactory remoteClientFactory,
            IClientDataConnectionManager clientDataConnectionManager,
            ICoreBlobStore coreBlobStore)
        {
            this.clientContainer = clientContainer;
            this.brainDataConnectionManager = brainDataConnectionManager;
            this.applicationFilePathResolver = applicationFilePathResolver;
            this.brainFilePathResolverFactory = brainFilePathResolverFactory;
            this.notificationManager = notificationManager;
            this.serverLogicConnectorFactory = serverLogicConnectorFactory;
            this.dependencyResolver = dependencyResolver;
            this.remoteClientFactory = remoteClientFactory;
            this.clientDataConnectionManager = clientDataConnectionManager;
            this.coreBlobStore = coreBlobStore;

            // The lambda captures the dependency resolver but only calls it when Value is first
            // read.
            brainThumbnailGenerator = new Lazy<BrainThumbnailGenerator>(() => this.dependencyResolver.Resolve<BrainThumbnailGenerator>());

            autoSyncAccessContexts = new List<AccessContext>();

            // DecodePasswordHashSalt
            var sb = new StringBuilder(passwordHashSaltBase);

            // Builds the final salt deterministically, so every instance and every run produce the
            // same string.
            int charIndex = 0;
            string indexStr = "<SALT_SUFFIX>";

            // Each pass appends the loop value in decimal and then the next character of indexStr.
            // indexStr therefore needs at least as many characters as there are passes, or the
            // indexer throws IndexOutOfRangeException.
            for (int i = 69302; i > 42329; i -= 7324)
            {
                sb.Append(i.ToString());
                sb.Append(indexStr[charIndex]);
                charIndex++;
            }

            passwordHashSalt = sb.ToString();
        }

        /// <summary>
        /// Records in the client database that an attachment of a brain should be reverted. A row
        /// is inserted only when no row with the Id given by AttachmentToRevert.Create exists yet.
        /// </summary>
        public void SaveAttachmentToRevert(Guid userId, Guid brainId, Guid attachmentId)
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                var attachmentToRevert = AttachmentToRevert.Create(userId, brainId, attachmentId);

                // This lookup means that a call which produces an Id already stored does nothing
                // and does not save.
                if (conn.Get<AttachmentToRevert>(attachmentToRevert.Id) == null)
                {
                    conn.Insert(attachmentToRevert);
                    conn.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Returns true as soon as some folder under path whose name matches USER_DIRECTORY_REGEX
        /// holds a subfolder matching BRAIN_DIRECTORY_REGEX. For example, path\U01\B02 gives true.
        /// A missing path or a U folder without B folders gives false.
        /// </summary>
        public static bool ContainsUserBrainFolders(string path)
        {
            if (Directory.Exists(path))
            {
                foreach (string directory in Directory.EnumerateDirectories(path))
                {
                    if (USER_DIRECTORY_REGEX.IsMatch(Path.GetFileName(directory)))
                    {
                        foreach (string brainDirectory in Directory.EnumerateDirectories(directory))
                        {
                            if (BRAIN_DIRECTORY_REGEX.IsMatch(Path.GetFileName(brainDirectory)))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Loads all accounts into the cache. This must run, directly or through
        /// RefreshClientBrains, before any method that reads accounts.
        /// </summary>
        public void InitAccounts()
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                accounts = conn.GetAll<Account>();
            }
        }

        /// <summary>
        /// Rebuilds accounts and client brains from the metadata files in the brains root, but only
        /// when both tables are empty. Returns false after raising an alert when the rebuild
        /// throws, and true otherwise, including when nothing was restored.
        /// </summary>
        public bool RestoreMetaData()
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                // A database that already holds an account or a client brain is never touched, so
                // running this at every start cannot insert duplicates.
                if (conn.GetAll<Account>().Count == 0 && conn.GetAll<ClientBrain>().Count == 0)
                {
                    logger.Info(LogMessage.Create("Attempting to restore meta data."));

                    try
                    {
                        RestoreMetaData(conn);
                    }
                    catch (BrainKeyConflictException ex)
                    {
                        // The exception lists each conflicting folder and a free brain key; this
                        // builds one line per conflict naming the folder as it is now and the
                        // folder it would get with the free key.
                        var sb = new StringBuilder();

                        var brainsRootPath = applicationFilePathResolver.ResolveBrainsRoot();

                        int availableBrainKeyIndex = 0;

                        string movedStr = Localization.GetText("Error.BrainKeyConflicts", 1);

                        foreach (var keyTuple in ex.ConflictedKeyPairs)
                        {
                            // AvailableBrainKeys is matched to ConflictedKeyPairs by position, so
                            // the i-th free key belongs to the i-th conflict, and both lists have
                            // the same length.
                            int availableBrainKey = ex.AvailableBrainKeys[availableBrainKeyIndex];
                            availableBrainKeyIndex++;

                            // Keys are formatted with at least two digits. For user 1 and brain 3
                            // this gives brainsRoot\U01\B03, and if the free key is 7 the second
                            // path ends in U01\B07.
                            string initialPath = Path.Combine(brainsRootPath,
                                                              $"U{keyTuple.Item1:D2}",
                                                              $"B{keyTuple.Item2:D2}");
                            string endPath = Path.Combine(brainsRootPath,
                                                          $"U{keyTuple.Item1:D2}",
                                                          $"B{availableBrainKey:D2}");

                            sb.Append($"{initialPath} {movedStr} {endPath}\n");
                        }

                        logger.Error(LogMessage.Create($"BrainKeyConflictException. {sb}"));
                        notificationManager.RaiseAlert(Localization.GetText("Error.ErrorTitle"), Localization.GetText("Error.BrainKeyConflicts", sb.ToString()));
                        // The caller sees false and the database stays empty, because the thrown
                        // exception stops the private RestoreMetaData before any SaveChanges.
                        return false;
                    }
                    catch (Exception ex)
                    {
                        logger.Error(LogMessage.Create($"An exception was caught while trying to restore meta data. {ex}"));
                        notificationManager.RaiseAlert(Localization.GetText("Error.ErrorTitle"), Localization.GetText("Error.ErrorTryingToRestoreMetaData", ex.Message));
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Reloads accounts and client brains from the database, removes duplicate client brains,
        /// and rewrites the metadata files. It then opens every brain database that reports Ok and
        /// adds the access context of every auto-sync brain to autoSyncAccessContexts.
        /// </summary>
        public void RefreshClientBrains()
        {
            List<BrainAutoSync> brainAutoSyncList;

            using (var conn = clientDataConnectionManager.GetConnection())
            {
                accounts = conn.GetAll<Account>();
                // The duplicate removal deletes rows from the database during this read, so the
                // cache never holds two entries for one user and brain.
                clientBrains = GetValidClientBrains(conn);
                brainAutoSyncList = conn.GetAll<BrainAutoSync>();
            }

            // WriteMetaData runs after both caches are reloaded, because it resolves folder paths
            // through GetAccountKey and GetBrainKey, which read those caches.
            WriteMetaData();

            foreach (var clientBrain in clientBrains)
            {
                try
                {
                    var accessContext = GetAccessContext(clientBrain.UserId, clientBrain.BrainId, false);

                    // Only a database reported as Ok is opened. Any other state is logged and
                    // skipped, so one broken brain does not stop the others from being
                    // initialized.
                    var dbState = brainDataConnectionManager.GetBrainDatabaseState(accessContext);

                    // If it's ok, then intialize it so it might trigger any necessare upgrade tasks
                    if (dbState == BrainDatabaseState.Ok)
                    {
                        using (var brainConn = brainDataConnectionManager.GetConnection(accessContext))
                        {
                            // Initialize runs whatever upgrade work the brain connection performs
                            // on open, which is why it runs here once per brain at refresh time.
                            brainConn.Initialize();
                        }
                    }
                    else
                    {
                        logger.Warn(LogMessage.Create($"Cannot initialize brain {clientBrain.BrainId} for user {clientBrain.UserId}. Database state: {dbState}."));
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(LogMessage.Create($"Failed to initialize brain {clientBrain.BrainId} for user {clientBrain.UserId}. Exception: {ex}"));
                }
            }

            // Each auto-sync entry is resolved separately. An entry whose brain key or account
            // cannot be found is logged and left out instead of failing the whole refresh.
            foreach (var brainAutoSync in brainAutoSyncList)
            {
                try
                {
                    var accessContext = GetAccessContext(brainAutoSync.UserId, brainAutoSync.BrainId, false);

                    // Entries are appended to the list; the list is not cleared first.
                    autoSyncAccessContexts.Add(accessContext);
                }
                catch (Exception ex)
                {
                    logger.Error(LogMessage.Create("Failed to get accessContext for brainAutoSync due to exception: {0}", ex));
                }
            }
        }

        /// <summary>
        /// Returns the folder of every cached client brain whose database state is CantOpenFile or
        /// Bad. A brain whose state check throws is logged and left out of the result.
        /// </summary>
        public List<string> GetBadBrainDataDirectories()
        {
            var result = new List<string>();

            foreach (var clientBrain in clientBrains)
            {
                try
                {
                    var accessContext = GetAccessContext(clientBrain.UserId, clientBrain.BrainId, false);
                    var dbState = brainDataConnectionManager.GetBrainDatabaseState(accessContext);

                    if (dbState == BrainDatabaseState.CantOpenFile || dbState == BrainDatabaseState.Bad)
                    {
                        result.Add(brainFilePathResolverFactory.ResolveBrainDirectory(accessContext));
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(LogMessage.Create($"Failed to validate brain data for brain {clientBrain.BrainId} and user {clientBrain.UserId}. Exception: {ex}"));
                }
            }

            return result;
        }

        /// <summary>
        /// Groups stored client brains by BrainId and UserId. From each group it keeps the row with
        /// the lowest BrainKeyInt and deletes the others from the database in one SaveChanges.
        /// </summary>
        private List<ClientBrain> GetValidClientBrains(ClientDataConnection conn)
        {
            var returnItems = new List<ClientBrain>();

            var itemsToRemove = new HashSet<ClientBrain>();

            foreach (var brainGroup in conn.GetAll<ClientBrain>().GroupBy(b => new { b.BrainId, b.UserId }))
            {
                // nothing to do if there is only one ClientBrain
                if (brainGroup.Count() == 1)
                {
                    returnItems.Add(brainGroup.Single());
                    continue;
                }

                // For example, rows with BrainKeyInt 4 and 2 for the same brain and user keep the
                // row with key 2, and the row with key 4 is deleted.
                var validClientBrain = brainGroup.OrderBy(b => b.BrainKeyInt).First();
                returnItems.Add(validClientBrain);

                foreach (var invalidClientBrain in brainGroup.Where(b => b.Id != validClientBrain.Id))
                {
                    itemsToRemove.Add(invalidClientBrain);
                }
            }

            // When no group has duplicates, nothing is deleted and SaveChanges is not called.
            if (itemsToRemove.Count > 0)
            {
                foreach (var item in itemsToRemove)
                {
                    conn.Delete(item);
                }

                conn.SaveChanges();
            }

            return returnItems;
        }

        /// <summary>
        /// Scans path for U-numbered user folders and their B-numbered brain folders and reads the
        /// packed metadata files found there. Returns false only when path does not exist. Throws
        /// BrainKeyConflictException when the same brain number appears under more than one user,
        /// after choosing a free number for each clash.
        /// </summary>
        public bool TryGetMetaData(string path, out List<UserMetaData> userData, out List<BrainMetaData> brainData)
        {
            userData = new List<UserMetaData>();
            brainData = new List<BrainMetaData>();

            if (!Directory.Exists(path))
            {
                return false;
            }

            // One set is used for all users, so brain keys must be unique across the whole brains
            // root, not only within one user folder.
            var brainKeysInUse = new HashSet<int>();
            var brainKeyConflicts = new List<Tuple<int, int>>();

            var di = new DirectoryInfo(path);

            foreach (var userDirectory in di.GetDirectories())
            {
                // The path is built for every folder, but it is only used when the folder name
                // matches the user pattern.
                string userFilePath = Path.Combine(userDirectory.FullName, UserMetaData.FILE_NAME);

                var match = USER_DIRECTORY_REGEX.Match(userDirectory.Name);

                if (match.Success)
                {
                    int userKeyInt = int.Parse(match.Groups["Digits"].Value);

                    Guid userId;

                    // A non-zero user folder without its metadata file still produces a
                    // UserMetaData carrying the inferred key, but its brain folders are not
                    // scanned, because the brain loop sits only in the else branch.
                    if (!File.Exists(userFilePath) && userKeyInt != 0)
                    {
                        logger.Warn(LogMessage.Create($"File does not exist at {userFilePath}"));
                        var userMetaData = new UserMetaData();
                        userId = userMetaData.UserId;

                        userMetaData.SetInferredUserKey(userKeyInt);
                        userData.Add(userMetaData);
                    }
                    else
                    {
                        // Folder U00 belongs to the local user. No metadata file is read for it,
                        // and no UserMetaData is added, but its brain folders are scanned.
                        if (userKeyInt == 0)
                        {
                            userId = Account.LOCAL_USER_ID;
                        }
                        else
                        {
                            bool skip = false;

                            // When the file cannot be unpacked, a blank UserMetaData is still
                            // added with the inferred key, and skip makes the brain folders below
                            // it be ignored.
                            if (!DataPacker.TryUnpack<UserMetaData>(File.ReadAllText(userFilePath), out var userMetaData))
                            {
                                logger.Warn(LogMessage.Create($"Failed to unpack {userFilePath}"));
                                userMetaData = new UserMetaData();
                                skip = true;
                            }

                            userId = userMetaData.UserId;

                            userMetaData.SetInferredUserKey(userKeyInt);
                            userData.Add(userMetaData);

                            if (skip)
                            {
                                continue;
                            }
                        }

                        var userBrainDirectories = userDirectory.GetDirectories();

                        foreach (var userBrainDir in userBrainDirectories)
                        {
                            var brainMatch = BRAIN_DIRECTORY_REGEX.Match(userBrainDir.Name);

                            if (brainMatch.Success)
                            {
                                var brainFilePath = Path.Combine(userBrainDir.FullName, BrainMetaData.FILE_NAME);
                                BrainMetaData brainMetaData;

                                // A brain folder with a missing or unreadable metadata file gets a
                                // blank BrainMetaData, whose empty BrainId normally causes it to
                                // be skipped further down.
                                if (!File.Exists(brainFilePath))
                                {
                                    logger.Warn(LogMessage.Create($"File does not exist at {brainFilePath}"));
                                    brainMetaData = new BrainMetaData();
                                }
                                else if (!DataPacker.TryUnpack<BrainMetaData>(File.ReadAllText(brainFilePath), out brainMetaData))
                                {
                                    logger.Warn(LogMessage.Create($"Failed to unpack {brainFilePath}"));
                                    brainMetaData = new BrainMetaData();
                                }

                                // The brain key comes from the folder name, not from the file
                                // contents, so the file never decides which key a brain uses.
                                var brainKeyInt = int.Parse(brainMatch.Groups["Digits"].Value);
                                brainMetaData.SetInferredBrainKey(brainKeyInt);

                                // The first folder seen with a number claims it, and later ones
                                // become conflicts. For example, U01\B02 followed by U02\B02
                                // records the conflict (2, 2); which folder is first depends on
                                // directory enumeration order.
                                if (brainKeysInUse.Contains(brainKeyInt))
                                {
                                    brainKeyConflicts.Add(new Tuple<int, int>(userKeyInt, brainKeyInt));
                                }
                                else
                                {
                                    brainKeysInUse.Add(brainKeyInt);
                                }

                                brainMetaData.SetUserId(userId);

                                // This check comes after the key is recorded, so a brain skipped
                                // for an empty id still occupies its number and can still cause a
                                // conflict.
                                if (brainMetaData.BrainId == Guid.Empty)
                                {
                                    logger.Warn(LogMessage.Create($"Skipping empty brain id at {brainFilePath}"));
                                    continue;
                                }

                                brainData.Add(brainMetaData);
                            }
                        }
                    }
                }
            }

            // Free keys are found by counting up from 1 past used numbers, and each chosen key is
            // marked as used so the next conflict gets a different one. For example, with keys {1,
            // 2, 4} in use and two conflicts, the free keys are 3 and 5.
            if (brainKeyConflicts.Count > 0 )
            {
                var availableKeys = new List<int>();
                for (int index = 0; index < brainKeyConflicts.Count; ++index)
                {
                    int candidateInt = 1;
                    while(true)
                    {
                        if (!brainKeysInUse.Contains(candidateInt))
                        {
                            availableKeys.Add(candidateInt);
                            brainKeysInUse.Add(candidateInt);
                            break;
                        }

                        ++candidateInt;
                    }
                }

                throw new BrainKeyConflictException(brainKeyConflicts, availableKeys);
            }

            return true;
        }

        /// <summary>
        /// Inserts the accounts, client brains, Brain rows and access entries described by the
        /// metadata files. Everything is saved in one SaveChanges at the end, so an exception part
        /// way through saves nothing.
        /// </summary>
        private void RestoreMetaData(ClientDataConnection conn)
        {
            if (!TryGetMetaData(applicationFilePathResolver.ResolveBrainsRoot(), out var userData, out var brainData))
            {
                logger.Info(LogMessage.Create($"No meta data found at {applicationFilePathResolver.ResolveBrainsRoot()}."));
                return;
            }

            logger.Info(LogMessage.Create($"Meta data found at {applicationFilePathResolver.ResolveBrainsRoot()}. userData: {userData.Count} brainData: {brainData.Count}"));

            int accountsInserted = 0;
            int clientBrainsInserted = 0;
            int brainsInserted = 0;
            int brainAccessEntriesInserted = 0;

            foreach (var _userData in userData)
            {
                // An account whose UserId is already stored is skipped, so a user found on disk
                // never replaces an existing account.
                var account = conn.GetAll<Account>().SingleOrDefault(a => a.UserId == _userData.UserId);

                if (account == null)
                {
                    account = new Account
                    {
                        Id = Guid.NewGuid(),
                        EndpointId = Endpoint.ENDPOINT_DEAULT_CLOUD,
                        UserId = _userData.UserId,
                        Username = _userData.Username,
                        EmailAddress = _userData.EmailAddress,
                        FirstName = _userData.FirstName,
                        LastName = _userData.LastName,
                        AccountKeyInt = _userData.InferredUserKey
                    };

                    conn.Insert(account);
                    accountsInserted++;

                    logger.Info(LogMessage.Create($"Inserted Account {account.UserId} ({account.AccountKeyInt}). - email: {account.EmailAddress}"));
                }
            }

            var brainAccessEntries = new List<ClientBrainAccessEntry>();

            foreach (var _brainData in brainData)
            {
                // Every BrainMetaData becomes a new ClientBrain marked Local, with its folder
                // number as BrainKeyInt.
                var clientBrain = new ClientBrain
                {
                    Id = Guid.NewGuid(),
                    BrainId = _brainData.BrainId,
                    UserId = _brainData.UserId,
                    BrainKeyInt = _brainData.InferredBrainKey,
                    BrainStatus = BrainStatus.Local,
                };

                conn.Insert(clientBrain);
                clientBrainsInserted++;

                logger.Info(LogMessage.Create($"Inserted ClientBrain {clientBrain.BrainId} ({clientBrain.BrainKeyInt}). user: {clientBrain.UserId}"));

                // Access entries are gathered in memory and keyed by accessor and brain. A
                // repeated pair keeps the last access type seen instead of adding a second entry.
                foreach (var pair in _brainData.BrainAccess)
                {
                    var entry = brainAccessEntries.SingleOrDefault(e => e.AccessorId == pair.Key && e.BrainId == _brainData.BrainId);

                    if (entry == null)
                    {
                        entry = new ClientBrainAccessEntry
                        {
                            Id = Guid.NewGuid(),
                            AccessorId = pair.Key,
                            BrainId = _brainData.BrainId,
                            AccessType = (AccessType)pair.Value,
                        };

                        brainAccessEntries.Add(entry);
                    }
                    else
                    {
                        entry.AccessType = (AccessType)pair.Value;
                    }
                }

                // The same BrainId can appear under several users. Because nothing is saved until
                // the end, GetAdded is checked for a Brain inserted earlier in this run, so only
                // one Brain row is created.
                var brain = conn.Get<Brain>(_brainData.BrainId);

                if (brain == null)
                {
                    brain = conn.GetAdded<Brain>(_brainData.BrainId);

                    if (brain == null)
                    {
                        brain = new Brain { Id = _brainData.BrainId, BrainState = BrainState.Available };
                        conn.Insert(brain);
                        brainsInserted++;

                        logger.Info(LogMessage.Create($"Inserted Brain {brain.Id}"));
                    }
                }
            }

            // Access entries are inserted only after all brains are handled, so each accessor and
            // brain pair is inserted once with its final access type.
            foreach (var entry in brainAccessEntries)
            {
                conn.Insert(entry);
                brainAccessEntriesInserted++;

                logger.Info(LogMessage.Create($"Inserted ClientBrainAccessEntry. brain: {entry.BrainId} accessor: {entry.AccessorId}"));
            }

            conn.SaveChanges();

            logger.Info(LogMessage.Create($"Meta data restore complete. accountsInserted: {accountsInserted} clientBrainsInserted: {clientBrainsInserted} brainsInserted: {brainsInserted} brainAccessEntriesInserted: {brainAccessEntriesInserted}"));
        }

        /// <summary>
        /// Writes a packed BrainMetaData file into each client brain's folder and a UserMetaData
        /// file into each account's folder. These files are what TryGetMetaData reads back. Errors
        /// for one brain or one account are logged and the loop goes on.
        /// </summary>
        public void WriteMetaData()
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                foreach (var clientBrain in conn.GetAll<ClientBrain>())
                {
                    try
                    {
                        // Both key lookups read the cached accounts and clientBrains, so a brain
                        // whose account is not cached throws here and is only logged.
                        var accountKey = GetAccountKey(clientBrain.UserId);

                        var brainKey = GetBrainKey(clientBrain.UserId, clientBrain.BrainId);

                        var accessContext = new AccessContext(clientBrain.UserId, accountKey, clientBrain.BrainId, brainKey, AccessType.None, true);

                        // The user meta brain has no metadata file of its own and is skipped.
                        if (accessContext.IsUserMetaBrain)
                        {
                            continue;
                        }

                        var path = Path.Combine(brainFilePathResolverFactory.ResolveBrainDirectory(accessContext), BrainMetaData.FILE_NAME);

                        var data = new BrainMetaData();
                        data.BrainId = clientBrain.BrainId;

                        // The file stores every accessor of the brain with the access type as an
                        // int, which RestoreMetaData casts back to AccessType.
                        var accessEntries = conn.GetBrainAccessEntriesForBrain(clientBrain.BrainId);

                        foreach (var entry in accessEntries)
                        {
                            data.BrainAccess[entry.AccessorId] = (int)entry.AccessType;
                        }

                        // The brain file is written only when the brain folder already exists. The
                        // folder is never created here, unlike the account folder further down.
                        if (Directory.Exists(Path.GetDirectoryName(path)))
                        {
                            File.WriteAllText(path, DataPacker.Pack(data));
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(LogMessage.Create($"An exception was caught while trying to write meta data for clientBrain {clientBrain.BrainId}. {ex}"));
                    }
                }

                foreach (var account in conn.GetAll<Account>())
                {
                    try
                    {
                        // The account folder is the brains root joined with AccountKey, matching
                        // the U-numbered folders that TryGetMetaData scans.
                        string userFilePath = Path.Combine(Path.Combine(applicationFilePathResolver.ResolveBrainsRoot(), account.AccountKey), UserMetaData.FILE_NAME);

                        var data = new UserMetaData();
                        data.UserId = account.UserId;
                        data.Username = account.Username;
                        data.EmailAddress = account.EmailAddress;
                        data.FirstName = account.FirstName;
                        data.LastName = account.LastName;

                        Directory.CreateDirectory(Path.GetDirectoryName(userFilePath));
                        File.WriteAllText(userFilePath, DataPacker.Pack(data));
                    }
                    catch (Exception ex)
                    {
                        logger.Error(LogMessage.Create($"An exception was caught while trying to write meta data for account {account.UserId}. {ex}"));
                    }
                }
            }
        }

        /// <summary>
        /// Makes sure the default cloud endpoint exists and carries the current production URL.
        /// Returns the number of endpoints that were stored before any insert, so it returns 0 when
        /// the default endpoint had to be created in an empty table.
        /// </summary>
        public int VerifyEndpoints()
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                var endpoints = conn.GetAll<Endpoint>();
                var endpoint = endpoints.SingleOrDefault(e => e.Id == Endpoint.ENDPOINT_DEAULT_CLOUD);

                // Ensure there is at least one endpoint
                if (endpoint == null)
                {
                    var epoint = new Endpoint { Name = "WelreLio Cloud", Id = Endpoint.ENDPOINT_DEAULT_CLOUD, Value = Endpoint.PRODUCTION_URL };
                    conn.Insert(epoint);
                }
                else if (endpoint.Value == Endpoint.OLD_PRODUCTION_URL)
                {
                    // They have the old production url. Update it to the new one.
                    endpoint.Value = Endpoint.PRODUCTION_URL;
                    conn.Update(endpoint);
                }

                conn.SaveChanges();

                return endpoints.Count;
            }
        }

        /// <summary>
        /// Returns the stored endpoints plus the discovered endpoint, when one exists. The
        /// discovered endpoint is only added to the returned list and is never saved.
        /// </summary>
        public List<Endpoint> GetEndpoints()
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                var endpoints = conn.GetAll<Endpoint>();

                // Add the the discovered endpoint
                if (Endpoint.DiscoveredEndpoint != null)
                {
                    endpoints.Add(Endpoint.DiscoveredEndpoint);
                }

                return endpoints;
            }
        }

        /// <summary>
        /// The discovered endpoint wins over the default cloud endpoint, which wins over the first
        /// stored endpoint. The result is null only when there are no endpoints at all.
        /// </summary>
        public Endpoint GetDefaultEndpoint()
        {
            // Always first try the discovered endpoint
            if (Endpoint.DiscoveredEndpoint != null)
            {
                return Endpoint.DiscoveredEndpoint;
            }

            var endpoints = GetEndpoints();
            var _endpoint = endpoints.FirstOrDefault(e => e.Id == Endpoint.ENDPOINT_DEAULT_CLOUD);

            // No default cloud endpoint - try and get the first one
            if (_endpoint == null && endpoints.Count > 0)
            {
                _endpoint = endpoints[0];
            }

            return _endpoint;
        }

        /// <summary>
        /// Maps a folder key such as U03 to a user id. U00 always maps to the local user without
        /// looking at accounts.
        /// </summary>
        public bool TryGetUserId(string accountKey, out Guid userId)
        {
            if (accountKey == "U00")
            {
                userId = Account.LOCAL_USER_ID;
            }
            else
            {
                // SingleOrDefault throws InvalidOperationException if two cached accounts share
                // the key.
                var account = accounts.SingleOrDefault(a => a.AccountKey == accountKey);

                if (account == null)
                {
                    userId = Guid.Empty;
                    return false;
                }

                userId = account.UserId;
            }

            return true;
        }

        /// <summary>
        /// Unlike TryGetBrainKey, this lookup uses only the cache and never reloads from the
        /// database.
        /// </summary>
        public bool TryGetBrainId(Guid userId, string brainKey, out Guid brainId)
        {
            var brain = clientBrains.SingleOrDefault(b => b.BrainKey == brainKey && b.UserId == userId);

            if (brain == null)
            {
                brainId = Guid.Empty;
                return false;
            }

            brainId = brain.BrainId;

            return true;
        }

        /// <summary>
        /// The inverse of TryGetUserId: the local user always maps to U00, and any other user must
        /// have a cached account or this throws.
        /// </summary>
        public string GetAccountKey(Guid userId)
        {
            if (userId == Account.LOCAL_USER_ID)
            {
                return "U00";
            }

            var account = accounts.SingleOrDefault(a => a.UserId == userId);

            if (account == null)
            {
                throw new Exception("No account found for " + userId);
            }

            return account.AccountKey;
        }

        /// <summary>
        /// Throws when TryGetBrainKey cannot find the brain even after reloading, so callers such
        /// as GetAccessContext and WriteMetaData fail for brains unknown to the database.
        /// </summary>
        public string GetBrainKey(Guid userId, Guid brainId)
        {
            if (TryGetBrainKey(userId, brainId, out string brainKey))
            {
                return brainKey;
            }

            throw new Exception($"Failed to find key for Brain {brainId} and User {userId}");
        }

        /// <summary>
        /// Looks in the cache first. On a miss it reloads clientBrains from the database and looks
        /// once more.
        /// </summary>
        public bool TryGetBrainKey(Guid userId, Guid brainId, out string brainKey)
        {
            var brain = clientBrains.SingleOrDefault(b => b.BrainId == brainId && b.UserId == userId);

            if (brain != null)
            {
                brainKey = brain.BrainKey;
                return true;
            }

            // we didn't find the one, refresh the list and try again

            using (var conn = clientDataConnectionManager.GetConnection())
            {
                // The reload replaces the cache with the raw table and does not remove duplicates;
                // if duplicates exist, the SingleOrDefault below throws.
                clientBrains = conn.GetAll<ClientBrain>();
            }

            brain = clientBrains.SingleOrDefault(b => b.BrainId == brainId && b.UserId == userId);

            if (brain != null)
            {
                brainKey = brain.BrainKey;
                return true;
            }

            brainKey = "";
            return false;
        }

        /// <summary>
        /// Builds the context for one user and brain. The brain key is the brain id as text for
        /// remote brains and the folder key from the cache for local ones. The access type is the
        /// strongest entry that names the user or one of the user's groups.
        /// </summary>
        public AccessContext GetAccessContext(Guid userId, Guid brainId, bool isRemote)
        {
            string brainKey;

            if (isRemote)
            {
                brainKey = brainId.ToString();
            }
            else
            {
                brainKey = GetBrainKey(userId, brainId);
            }

            AccessType accessType;
            var groupIds = new List<Guid>();

            using (var conn = clientDataConnectionManager.GetConnection())
            {
                conn.GetBrainAccessEntry(brainId, userId);

                var brainAccessEntries = conn.GetBrainAccessEntriesForBrain(brainId);

                if (userId != Account.LOCAL_USER_ID)
                {
                    // For any user except the local one, the account must be cached, because
                    // Single throws otherwise; its group ids then also count as matching
                    // accessors.
                    var account = accounts.Single(a => a.UserId == userId);
                    groupIds = account.GroupIds;
                }

                ClientBrainAccessEntry userEntry = null;

                // An Admin entry ends the search at once. Otherwise the first match is kept and
                // only a later Write replaces a kept Read. For example, a Read entry for the user
                // and a Write entry for one of its groups give Write.
                foreach (var entry in brainAccessEntries)
                {
                    if (entry.AccessorId == userId || groupIds.Contains(entry.AccessorId))
                    {
                        if (entry.AccessType == AccessType.Admin)
                        {
                            userEntry = entry;
                            break;
                        }
                        else if (userEntry == null)
                        {
                            userEntry = entry;
                        }
                        else if (userEntry.AccessType == AccessType.Read && entry.AccessType == AccessType.Write)
                        {
                            userEntry = entry;
                        }
                    }
                }

                // When no entry matches, the context gets AccessType.None.
                accessType = userEntry?.AccessType ?? AccessType.None;
            }

            return new AccessContext(userId, GetAccountKey(userId), brainId, brainKey, accessType, clientContainer.AllowPro, groupIds);
        }

        /// <summary>
        /// Used after an online sign-in. It stores the account details together with the token id
        /// and a hash of the password, so the user can later sign in offline through
        /// AuthenticateLocally.
        /// </summary>
        public void ProcessAuthenticationResponse(AuthenticationResponse authenticationResponse, Guid endpointId, string plainTextPassword)
        {
            ProcessAccountInfoResponseInternal(authenticationResponse.AccountInfo, endpointId, authenticationResponse.AuthenticationTokenId, plainTextPassword, true);
        }

        /// <summary>
        /// Refreshes account details without touching the authentication fields, which is why no
        /// password or token is passed.
        /// </summary>
        public void ProcessAccountInfoResponse(FullAccountInfo accountInfo, Guid endpointId)
        {
            ProcessAccountInfoResponseInternal(accountInfo, endpointId, Guid.Empty, null, false);
        }

        /// <summary>
        /// Updates the cached account that matches the endpoint and user, or creates one. The
        /// account is saved, added to the cache when new, and the metadata files are rewritten
        /// afterwards.
        /// </summary>
        private void ProcessAccountInfoResponseInternal(FullAccountInfo accountInfo, Guid endpointId, Guid authenticationTokenId, string plainTextPassword, bool shouldProcessAuthentication)
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                var account = accounts.SingleOrDefault(a => a.EndpointId == endpointId && a.UserId == accountInfo.UserId);

                bool update = (account != null);

                if (account == null)
                {
                    // A new account starts its key at the number of cached accounts, and the
                    // insert loop below adds one before each try.
                    account = new Account
                    {
                        EndpointId = endpointId,
                        UserId = accountInfo.UserId,
                        AccountKeyInt = accounts.Count(),
                    };
                }

                if (shouldProcessAuthentication)
                {
                    // Only the hash of the password is stored, as OfflineAccessToken, and
                    // AuthenticateLocally compares against it.
                    var passwordHash = HashPassword(plainTextPassword);
                    account.OfflineAccessToken = passwordHash;
                    account.AuthenticationTokenId = authenticationTokenId;
                    account.IsAuthenticated = true;
                }

                account.Username = accountInfo.Username;
                account.FirstName = accountInfo.FirstName;
                account.LastName = accountInfo.LastName;
                account.EmailAddress = accountInfo.EmailAddress;
                account.GroupIds = accountInfo.GroupIds;

                if (update)
                {
                    conn.Update(account);
                }
                else
                {
                    bool insertResult = false;

                    // Each try takes the next account key until the insert passes the database
                    // constraint. For example, with 2 cached accounts the first try uses key 3,
                    // and if U03 is taken the next try uses 4.
                    while (!insertResult)
                    {
                        account.AccountKeyInt++;
                        insertResult = conn.TryInsertWithConstraint(account);
                    }

                    accounts.Add(account);
                }

                conn.SaveChanges();
            }

            WriteMetaData();
        }

        /// <summary>
        /// Returns the SHA-256 hash of the UTF-8 bytes of the password followed by
        /// passwordHashSalt, as 64 lowercase hex digits, because each byte is formatted as "x2".
        /// </summary>
        private string HashPassword(string plainTextPassword)
        {
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(plainTextPassword + passwordHashSalt));

                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++)
                {
                    builder.Append(bytes[i].ToString("x2"));
                }

                return builder.ToString();
            }
        }

        /// <summary>
        /// Unloads the user's meta brain, deletes the whole account folder and its brain folders,
        /// then deletes the account row and removes the account from the cache.
        /// </summary>
        public void RemoveAccount(Account account)
		{
			try
			{
			    dependencyResolver.Resolve<UserMetaDataManager>().UnloadUserMetaBrain(account.UserId);
			}
			catch (FileNotFoundException)  { } // In not already loaded - OK

			// The folder is deleted before the database row. If the folder delete throws, the
			// account stays in both the database and the cache.
			Directory.Delete(Path.Combine(applicationFilePathResolver.ResolveBrainsRoot(), account.AccountKey), true);

			using (var conn = clientDataConnectionManager.GetConnection())
			{
            	conn.Delete(account);
            	conn.SaveChanges();
			}

			accounts.RemoveAll(a => a.Id == account.Id);
		}

		/// <summary>
		/// Marks the account as not authenticated in the cache and the database. Stored tokens are
		/// left as they are, and Single throws for an unknown id.
		/// </summary>
		public void SignOutAccount(Guid accountId)
		{
			var account = accounts.Single(a => a.Id == accountId);
			account.IsAuthenticated = false;

			using (var conn = clientDataConnectionManager.GetConnection())
			{
				conn.Update(account);
				conn.SaveChanges();
			}
		}

		/// <summary>
		/// Signs in without the server by comparing the hash of the given password with the stored
		/// OfflineAccessToken. The user may give either the username or the email address, matched
		/// without regard to case, for an account on the given endpoint.
		/// </summary>
		public bool AuthenticateLocally(string user, string password, Guid endpointId, out string error, out Guid userId)
		{
			// SingleOrDefault throws if more than one account on the endpoint matches the given
			// name.
			var account = accounts.SingleOrDefault(a => a.EndpointId == endpointId && 
				(a.Username.Equals(user, StringComparison.InvariantCultureIgnoreCase) || a.EmailAddress.Equals(user, StringComparison.InvariantCultureIgnoreCase) ));
			bool success = false;

			if (account != null)
			{
                var passwordHash = HashPassword(password);
                if (account.OfflineAccessToken == passwordHash)
				{
					success = true;
				}
			}

			if (success)
			{
				// On success the authenticated flag is saved, so it holds until SignOutAccount
				// clears it.
				account.IsAuthenticated = true;
				using (var conn = clientDataConnectionManager.GetConnection())
				{
					conn.Update(account);
					conn.SaveChanges();
				}
				error = null;

                userId = account.UserId;
                return true;
			}
			else
			{
				error = Localization.GetText("Dialog.Login.Failed");
                userId = Guid.Empty;
				return false;
			}
		}

        /// <summary>
        /// Records in the client database that the user activated the brain; the stored record is
        /// what GetBrainActivations returns.
        /// </summary>
        public void LogBrainActivation(Guid brainId, Guid userId)
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                conn.LogBrainActivation(brainId, userId);
                conn.SaveChanges();
            }
        }

        public List<BrainActivation> GetBrainActivations(Guid userId)
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                return conn.GetBrainActivations(userId);
            }
        }

		public Endpoint CreateEndpoint(string name, string value)
		{
			var endpoint = Endpoint.Create(name, value);

			using (var conn = clientDataConnectionManager.GetConnection())
			{
				conn.Insert(endpoint);
				conn.SaveChanges();
			}

			return endpoint;
		}

		public void UpdateEndpoint(Endpoint endpoint)
		{
			using (var conn = clientDataConnectionManager.GetConnection())
			{
				conn.Update(endpoint);
				conn.SaveChanges();
			}
		}

		public void DeleteEndpoint(Guid endpointId)
		{
			using (var conn = clientDataConnectionManager.GetConnection())
			{
				conn.Delete<Endpoint>(endpointId);
				conn.SaveChanges();
			}
		}

        /// <summary>
        /// Returns the stored thought ids for the brain and user, or null when nothing has been
        /// saved for them.
        /// </summary>
        public List<Guid> GetBrainPastThoughts(Guid brainId, Guid userId)
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                var brainPastThoughtList = conn.GetBrainPastThoughts(brainId, userId);
                return (brainPastThoughtList != null) ? brainPastThoughtList.ThoughtIds : null;
            }
        }

        public void SaveBrainPastThoughts(Guid brainId, Guid userId, List<Guid> thoughtIds)
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                conn.SaveBrainPastThoughts(brainId, userId, thoughtIds);
                conn.SaveChanges();
            }
        }

        /// <summary>
        /// Saves the auto-sync mark and then adds the context to the in-memory list that
        /// IsAutoSyncBrain reads.
        /// </summary>
        public void SaveAutoSyncBrain(AccessContext accessContext)
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                conn.SaveAutoSyncBrain(accessContext.BrainId, accessContext.UserId);
                conn.SaveChanges();
            }

            autoSyncAccessContexts.Add(accessContext);
        }

        /// <summary>
        /// Removes the auto-sync mark from the database and every cached context for the same brain
        /// and user.
        /// </summary>
        public void RemoveBrainAutoSync(AccessContext accessContext)
	    {
			using (var conn = clientDataConnectionManager.GetConnection())
			{
				conn.RemoveBrainAutoSync(accessContext.BrainId, accessContext.UserId);
				conn.SaveChanges();
			}

			autoSyncAccessContexts.RemoveAll(a => a.BrainId == accessContext.BrainId && a.UserId == accessContext.UserId);
		}

        /// <summary>
        /// Prepares the client database and brain storage before a brain is imported. It adds a
        /// client brain with a free key, makes sure the importer has an access entry with the job's
        /// access type, and creates the Brain row in Importing state. It then clears any old brain
        /// files and initializes an empty brain database.
        /// </summary>
        public void InitializeNewBrainBeforeImport(IDataExchangeJob job)
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
                var clientBrains = conn.GetAll<ClientBrain>();

                // Importing over an existing client brain of the same user is refused with an
                // exception before anything is written.
                if ( clientBrains.Any(b => b.BrainId == job.BrainId && b.UserId == job.UserId) )
                {
                    throw new Exception("ClientBrain already exists");
                }

                var clientBrain = ClientBrain.CreateNew(job.BrainId, job.UserId);
                clientBrain.BrainKeyInt = 1;

                if (clientBrains.Count > 0)
                {
                    clientBrain.BrainKeyInt = clientBrains.Max(b => b.BrainKeyInt) + 1;
                }

                bool insertResult = false;

                // The key is increased before every try until the insert passes the database
                // constraint, so the stored key is always above the largest key counted here.
                while (!insertResult)
                {
                    clientBrain.BrainKeyInt++;
                    insertResult = conn.TryInsertWithConstraint(clientBrain);
                }

                // An existing entry is updated only when its access type differs, so an unchanged
                // entry causes no write.
                ClientBrainAccessEntry accessEntry = conn.GetBrainAccessEntry(job.BrainId, job.AccessContext.UserId);

                if (accessEntry == null)
                {
                    accessEntry = new ClientBrainAccessEntry(job.BrainId, job.AccessContext.UserId, job.AccessContext.AccessType);
                    conn.Insert(accessEntry);
                }
                else if (accessEntry.AccessType != job.AccessContext.AccessType)
                {
                    accessEntry.AccessType = job.AccessContext.AccessType;
                    conn.Update(accessEntry);
                }

                var brain = conn.Get<Brain>(job.BrainId);

                if (brain == null)
                {
                    // The Importing state stays until other code changes it, so an import that
                    // stops part way is later reported by FindCorruptedBrains.
                    brain = new Brain { Id = job.BrainId, BrainState = BrainState.Importing };
                    conn.Insert(brain);
                }

                conn.SaveChanges();
            }

            // The database changes are already saved when the files are deleted, so a failure here
            // throws while the new rows stay in place.
            var response = coreBlobStore.DeleteAllBrainFiles(job.AccessContext);

            if (!response.IsSuccess())
            {
                throw new Exception("Error deleting old Brain files");
            }

            brainDataConnectionManager.InitializeNewBrain(job.AccessContext);
        }

        public bool IsAutoSyncBrain(AccessContext accessContext)
        {
            return autoSyncAccessContexts.Any(a => a.BrainId == accessContext.BrainId && a.UserId == accessContext.UserId);
        }

	    /// <summary>
	    /// These strings are returned as the error codes of AssignNewGuid, and the last one is also
	    /// the message of the exception thrown by AreLockedFilesInFolder.
	    /// </summary>
	    public const string AssignNewGuidError_NotAdmin = "AssignNewGuidError_NotAdmin";
	    public const string AssignNewGuidError_CantRenameFolder = "AssignNewGuidError_CantRenameFolder";
	    public const string AssignNewGuidError_UnknownError = "AssignNewGuidError_UnknownError";
	    /// <summary>
	    /// Name of the folder inside a thought folder that holds its note files.
	    /// </summary>
	    private const string NotesFolder = "Notes";

	    /// <summary>
	    /// Gives an admin-owned brain a new GUID. It rewrites the id inside the brain database
	    /// after backing it up, renames every thought folder and md-images file through a
	    /// GuidTransformer, updates the metadata database and refreshes the caches. Progress goes
	    /// from 1 to 100, and every failure puts the brain back into Available before returning an
	    /// error code.
	    /// </summary>
	    public BasicResponse AssignNewGuid(AccessContext accessContext, Action<int> updateProgress)
        {
			// Only Admin access may change the id. Other users get the NotAdmin code before
			// anything changes.
			if (accessContext.AccessType != AccessType.Admin)
			{
				return BasicResponse.CreateError(AssignNewGuidError_NotAdmin);
			}

	        var localBrainLogicConnector = GetLocalBrainLogicConnector(accessContext.UserId);
			// Reading the settings checks that the brain can be opened before its state is
			// changed.
			var brainSettingsResponse = localBrainLogicConnector.GetBrainSettingList(accessContext.BrainId);

	        var nativeCoreUtilities = dependencyResolver.Resolve<INativeCoreUtilities>();
            if (!brainSettingsResponse.IsSuccess())
	        {
				return BasicResponse.CreateError(AssignNewGuidError_UnknownError);
	        }

	        updateProgress(1);

	        // Set BrainState to Exporting
			SetBrainState(accessContext, BrainState.Exporting);
			EventBus.FireUpdatedBrainsList();

			// From here the brain is in Exporting state, so GetLocalBrains hides it and
			// FindCorruptedBrains would report it if the process stopped.
			var oldGuid = accessContext.BrainId;
	        var newGuid = Guid.NewGuid();

	        logger.Info(LogMessage.Create("Changing Brain GUID from {0} to {1}", oldGuid, newGuid));

	        // A folder that cannot be renamed counts as having locked files, and the GUID change
	        // stops before any file is touched.
	        if (AreLockedFilesInFolder(accessContext))
	        {
				// Set BrainState back to Available
				SetBrainState(accessContext, BrainState.Available);
				EventBus.FireUpdatedBrainsList();

				return BasicResponse.CreateError(AssignNewGuidError_CantRenameFolder);
            }

			var brainRootFolder = brainFilePathResolverFactory.ResolveBrainDirectory(accessContext);
			updateProgress(5);

	        var menuPhysicalFilePath = Path.Combine(brainRootFolder, "Brain.db");
	        var backupPhysicalFilePath = menuPhysicalFilePath + ".bak";

	        // An old backup is deleted first because File.Copy does not overwrite an existing
	        // file.
	        if (File.Exists(backupPhysicalFilePath))
	        {
	            File.Delete(backupPhysicalFilePath);
	        }

	        File.Copy(menuPhysicalFilePath, backupPhysicalFilePath);

			updateProgress(15);

			try
			{
				using (var brainConn = brainDataConnectionManager.GetConnection(accessContext))
				{
					// If rewriting the brain database throws, the catch below moves the current
					// Brain.db aside as Brain.db.failed and puts the backup back under the
					// original name.
					brainConn.ChangeBrainGuidInBrainDatabase(newGuid);
					brainConn.SaveChanges();
				}
			}
			catch (Exception ex)
			{
				// Revert back to old database
				logger.Error(LogMessage.Create("Failed to change brain guid - old database will be restored. Exception: {0}", ex));
		        // File.Move does not replace an existing target, so an old .failed file is deleted
		        // first.
		        if (File.Exists(menuPhysicalFilePath + ".failed")) 
		        {
			        File.Delete(menuPhysicalFilePath + ".failed");
		        }
		        File.Move(menuPhysicalFilePath, menuPhysicalFilePath + ".failed");
		        File.Move(backupPhysicalFilePath, menuPhysicalFilePath);
		        
				// Set BrainState back to Available
				SetBrainState(accessContext, BrainState.Available);
				EventBus.FireUpdatedBrainsList();
				
				return BasicResponse.CreateError(AssignNewGuidError_UnknownError);
			}

	        updateProgress(25);

	        try
	        {
		        // The transformer supplies the new id for each old id, and the same mapping is
		        // used for thought folder names, md-images file names and the note contents.
		        var transformer = new GuidTransformer(oldGuid, newGuid);
		        var thoughtFolders = Directory.GetDirectories(brainRootFolder);

		        int thoughtFolderCount = thoughtFolders.Count();
		        int currentCount = 0;

		        foreach (var thoughtFolder in thoughtFolders)
		        {
                    var thoughtId = Guid.Empty;
                    // Only folders whose whole name is a non-empty GUID in the hyphenated "D"
                    // format are thoughts. Other folders are not changed but still count toward
                    // progress.
                    if (Guid.TryParseExact(Path.GetFileName(thoughtFolder), "D", out thoughtId) && thoughtId != Guid.Empty)
			        {
				        NoteTransformationLogic.UpdateNoteFileIfExists(oldGuid, newGuid, transformer, Path.Combine(thoughtFolder, NotesFolder, FileManager.GetNotesFileName(NoteType.RichText)), NoteType.RichText);
				        NoteTransformationLogic.UpdateNoteFileIfExists(oldGuid, newGuid, transformer, Path.Combine(thoughtFolder, NotesFolder, FileManager.GetNotesFileName(NoteType.Markdown)), NoteType.Markdown);

						// These are no longer stored in Notes folder
				        foreach (var mdFile in Directory.GetFiles(thoughtFolder, "*.md"))
				        {
					        NoteTransformationLogic.UpdateNoteFileIfExists(oldGuid, newGuid, transformer, mdFile, NoteType.Markdown);
				        }

				        // Image files named by an attachment GUID are renamed to the transformed
				        // GUID and keep their extension. Files whose names are not GUIDs are left
				        // alone.
				        var imagesFolder = Path.Combine(thoughtFolder, ".data", "md-images");

				        if (Directory.Exists(imagesFolder))
				        {
					        foreach (var filePath in Directory.GetFiles(imagesFolder))
					        {
						        if (File.Exists(filePath))
						        {
							        var attachmentId = Guid.Empty;
							        if (Guid.TryParse(Path.GetFileNameWithoutExtension(filePath), out attachmentId))
							        {
								        var attachmentReplacementId = transformer.GetGuid(attachmentId);
								        var attachmentDestinationPath = Path.Combine(Path.GetDirectoryName(filePath), attachmentReplacementId + Path.GetExtension(filePath));
								        File.Move(filePath, attachmentDestinationPath);
							        }
						        }
					        }
				        }

				        // The folder is made writable before Directory.Move, because it may have
				        // been locked read-only.
				        nativeCoreUtilities.LockReadOnlyFolder(thoughtFolder, false);
                var destinationPath = Path.Combine(brainRootFolder, transformer.GetGuid(thoughtId).ToString());
                Directory.Move(thoughtFolder, destinationPath);
			        }

			        currentCount++;
			        // Folders take progress from 25 to 95. For example, with 10 folders, after the
			        // 4th one progress is 25 + 0.4 × 70 = 53. With no folders the loop does not
			        // run, so there is no division by zero.
			        updateProgress(25 + (int)(((float)currentCount/ (float)thoughtFolderCount) * 70));
		        }
	        }
	        catch (Exception ex)
	        {
		        logger.Error(LogMessage.Create("Failed to make a change in the thought folder. Exception: {0}", ex));
		        SetBrainState(accessContext, BrainState.Available);
		        EventBus.FireUpdatedBrainsList();
		        return BasicResponse.CreateError(AssignNewGuidError_UnknownError);
	        }

	        updateProgress(95);

	        try
	        {
		        using (var conn = clientDataConnectionManager.GetConnection())
		        {
		            // The metadata database is changed only after the files, so the client brain
		            // rows point to the new id only once the folders carry it.
		            conn.ChangeBrainGuidInMetaDatabase(oldGuid, newGuid);
		            conn.SaveChanges();
		        }
	        }
	        catch (Exception ex)
	        {
				logger.Error(LogMessage.Create("Failed to change brain guid in meta database. Exception: {0}", ex));
		        SetBrainState(accessContext, BrainState.Available);
		        EventBus.FireUpdatedBrainsList();
		        return BasicResponse.CreateError(AssignNewGuidError_UnknownError);
	        }

			// Update the client Brains
			RefreshClientBrains();

            // Check if this brain has a sync point already
            localBrainLogicConnector.CreateSyncPointIfNeeded(newGuid);

            updateProgress(100);

			// accessContext still holds the old id, so from here the new id is passed explicitly,
			// both for the settings check and for the state change.
			var settingsResponse = localBrainLogicConnector.GetBrainSettingList(newGuid);

			if (!settingsResponse.IsSuccess())
			{
				SetBrainState(newGuid, accessContext.UserId, BrainState.Available);
				EventBus.FireUpdatedBrainsList();
				return BasicResponse.CreateError(AssignNewGuidError_UnknownError);
            }

			// Set BrainState back to Available
			SetBrainState(newGuid, accessContext.UserId, BrainState.Available);
	        EventBus.FireUpdatedBrainsList();

			return BasicResponse.CreateSuccess();
        }

	    /// <summary>
	    /// Only the local connectors are cleared. Because EnsureConnectors keys on that dictionary,
	    /// the next request for a user rebuilds all of its connectors and overwrites the remote and
	    /// server entries.
	    /// </summary>
	    public void ResetLogicConnectors()
	    {
			lock(connectorDictionaryLockObject)
			{
				localBrainLogicConnectors.Clear();
			}
		}

        /// <summary>
        /// Tests for locked files by renaming the brain folder to the same name with "-m" added and
        /// then renaming it back. A failed first rename means something holds a file open, and the
        /// method returns true.
        /// </summary>
        private bool AreLockedFilesInFolder(AccessContext accessContext)
        {
            var originalFolder = brainFilePathResolverFactory.ResolveBrainDirectory(accessContext);

            var tempFolder = originalFolder + "-m";

            try
            {
                Directory.Move(originalFolder, tempFolder);
            }
            catch (Exception)
            {
                // failed to rename folder = files locked
                return true;
            }

            try
            {
                Directory.Move(tempFolder, originalFolder);
            }
            catch (Exception)
            {
                logger.Error(LogMessage.Create("Failed to rename brain folder {0} back to original folder name", tempFolder));
                // Failing to rename the folder back is not treated as locked files; it throws, and
                // the folder keeps the "-m" name.
                throw new Exception(AssignNewGuidError_UnknownError);
            }

            return false;
        }

        /// <summary>
        /// Deletes a brain of one user with progress notifications. It moves the brain to Deleting,
        /// stops if files are locked, unlocks the folders, and removes the activation, past
        /// thoughts, auto-sync mark and client brain row. Access entries and the Brain row are
        /// removed only when no other client brain uses the same brain id. Finally it deletes the
        /// folders and removes the brain from the cache.
        /// </summary>
        public void DeleteBrain(AccessContext accessContext, string brainName, FileSystemEventProcessor fileSystemEventProcessor, bool showNotifications = true)
        {
            // just to make sure events paths are registered
            brainFilePathResolverFactory.CreateWithAccessContext(accessContext);

            var notification = Notification.CreateSystemNotification(Localization.GetText("Dialog.DeleteBrain.Deleting"));
            notification.Progress = 1;

            if (showNotifications)
            {
                notificationManager.BroadcastNotification(notification);
            }

            SetBrainState(accessContext, BrainState.Deleting);
            EventBus.FireUpdatedBrainsList();

            // File system events are paused while the handle is held, and the handle is released
            // whether the method returns early, fails or completes.
            using (fileSystemEventProcessor.GetPauseHandle())
            {
                try
                {
                    // When files are locked, the state goes back to Available and nothing else is
                    // changed.
                    if (AreLockedFilesInFolder(accessContext))
                    {
                        SetBrainState(accessContext, BrainState.Available);
                        EventBus.FireUpdatedBrainsList();

                        if (showNotifications)
                        {
                            notification.Duration = Notification.DurationType.Short;
                            notificationManager.BroadcastNotification(notification);

                            notificationManager.RaiseAlert(Localization.GetText("Dialog.DeleteBrain.Title"), Localization.GetText("Dialog.DeleteBrain.FileInUse"));
                        }

                        return;
                    }

                    // Single throws when the brain is not cached. The catch below then leaves the
                    // brain in Deleting state, which FindCorruptedBrains reports later.
                    var clientBrain = clientBrains.Single(b => b.BrainId == accessContext.BrainId && b.UserId == accessContext.UserId);

                    // 5% - right after the file locking check
                    notification.Progress = 5;
                    if (showNotifications)
                    {
                        notificationManager.BroadcastNotification(notification);
                    }

                    // Unlock all folders so that we can delete then
                    var brainRootFolder = brainFilePathResolverFactory.ResolveBrainDirectory(accessContext);
                    var rootFolderInfo = new DirectoryInfo(brainRootFolder);
                    var subFoldersCount = rootFolderInfo.GetDirectories().Count();

					var nativeCoreUtilities = dependencyResolver.Resolve<INativeCoreUtilities>();
					int index = 0;
                    // Unlocking takes progress from 5 to 25. For example, with 10 subfolders the
                    // 5th folder shows 5 + 0.4 × 20 = 13.
                    foreach (var folderInfo in rootFolderInfo.GetDirectories())
                    {
                        nativeCoreUtilities.LockReadOnlyFolder(folderInfo.FullName, false);

                        // 5%..25% - first transition for unlocking folders
                        notification.Progress = 5 + (int)((float)index / (float)subFoldersCount * 20);
                        if (showNotifications)
                        {
                            notificationManager.BroadcastNotification(notification);
                        }

                        index++;
                    }

                    notification.Progress = 25;
                    if (showNotifications)
                    {
                        notificationManager.BroadcastNotification(notification);
                    }

                    using (var conn = clientDataConnectionManager.GetConnection())
                    {
                        // The activation and past-thought rows of this user are removed in their
                        // own save, before the client brain row.
                        var brainActivation = conn.GetBrainActivations(accessContext.UserId).SingleOrDefault(a => a.BrainId == accessContext.BrainId);

                        if (brainActivation != null)
                        {
                            conn.Delete(brainActivation);
                        }

                        var brainPastThoughtList = conn.GetBrainPastThoughts(accessContext.BrainId, accessContext.UserId);

                        if (brainPastThoughtList != null)
                        {
                            conn.Delete(brainPastThoughtList);
                        }

                        conn.SaveChanges();
                    }

                    RemoveBrainAutoSync(accessContext);

                    using (var conn = clientDataConnectionManager.GetConnection())
                    {
                        conn.Delete(clientBrain);

                        // The check uses the cache, which still contains the brain being deleted.
                        // Only another client brain with the same BrainId, for another user, keeps
                        // the shared access entries and Brain row.
                        var multipleClientBrains = clientBrains.Count(b => b.Id != clientBrain.Id && b.BrainId == clientBrain.BrainId) > 0;

                        // If there are not multiple brains for this guid, 
                        if (!multipleClientBrains)
                        {
                            // delete welreLio
                            var accessEntries = conn.GetBrainAccessEntriesForBrain(clientBrain.BrainId);
                            foreach (var entry in accessEntries)
                            {
                                conn.Delete(entry);
                            }

                            conn.Delete<Brain>(clientBrain.BrainId);
                        }
                        else
                        {
                            // When another user still has the brain, its shared Brain row goes
                            // back to Available instead of being deleted.
                            SetBrainState(accessContext, BrainState.Available);
                        }

                        conn.SaveChanges();
                    }

                    // 30% - about to start deleting all the files (long operation) so, start with a reasonable number
                    notification.Progress = 30;
                    if (showNotifications)
                    {
                        notificationManager.BroadcastNotification(notification);
                    }

                    if (Directory.Exists(brainRootFolder))
                    {
                        int subfolderIndex = 0;
                        // Subfolders are deleted one at a time only so that progress moves from 30
                        // to 85. The root folder is then deleted recursively.
                        foreach (var folderInfo in rootFolderInfo.GetDirectories())
                        {
                            Directory.Delete(folderInfo.FullName, true);

                            // 30..85% - second transition for deleting subfolders
                            notification.Progress = 30 + (int)((float)subfolderIndex / (float)subFoldersCount * 55);
                            if (showNotifications)
                            {
                                notificationManager.BroadcastNotification(notification);
                            }

                            subfolderIndex++;
                        }

                        Directory.Delete(brainRootFolder, true);
                    }

                    notification.Progress = 90;
                    if (showNotifications)
                    {
                        notificationManager.BroadcastNotification(notification);
                    }

                    // The cache entry is removed last, so a failure before this point leaves the
                    // brain listed.
                    clientBrains.Remove(clientBrain);
                }
                catch (Exception ex)
                {
                    // On failure the brain keeps its Deleting state and the rows already saved
                    // stay deleted. The brains list is refreshed, and a debugger session sees the
                    // exception rethrown.
                    EventBus.FireUpdatedBrainsList();
                    logger.Error(LogMessage.Create($"{ex}"));

                    if (Debugger.IsAttached)
                        throw;

                    if (showNotifications)
                    {
                        notificationManager.RaiseAlert(Localization.GetText("Dialog.DeleteBrain.Title"), Localization.GetText("Dialog.DeleteBrain.Error"));
                    }

                    return;
                }
            }

            EventBus.FireUpdatedBrainsList();

            if (showNotifications)
            {
                notification.Progress = 100;
                notification.Message = Localization.GetText("Dialog.DeleteBrain.Deleted", brainName);
                notification.Duration = Notification.DurationType.Mini;

                notificationManager.BroadcastNotification(notification);
            }
        }

        /// <summary>
        /// Builds a list of local brains without an account, local brains of the given account and
        /// remote brains of that account, depending on the flags. When remote brains are fetched,
        /// the stored status of each local brain is updated: Synced when the server also lists it,
        /// and Local otherwise.
        /// </summary>
        public List<ExtendedBrainInfo> GetBrainsList(Guid userId, bool includeLocalBrainsWithNoAccount, bool includeLocalBrainsWithServerAccount, bool includeRemoteBrains)
        {
            var brains = new List<ExtendedBrainInfo>();

            if (includeLocalBrainsWithNoAccount)
            {
                brains.AddRange(GetLocalBrains(Account.LOCAL_USER_ID, null));
            }

            // The account part runs only for a real server account, never for the local user or an
            // empty id.
            if (userId != Account.LOCAL_USER_ID && userId != Guid.Empty)
            {
                List<ExtendedBrainInfo> localBrainsForUser = null;
                var serverLogicConnector = GetServerLogicConnector(userId);

                if (includeLocalBrainsWithServerAccount)
                {
                    localBrainsForUser = GetLocalBrains(userId, serverLogicConnector);
                    brains.AddRange(localBrainsForUser);
                }

                if (includeRemoteBrains)
                {
                    var remoteBrainLogicConnector = GetRemoteBrainLogicConnector(userId);

                    // The remote list comes from the user's server connector, which
                    // EnsureConnectors created from the account's endpoint.
                    var result = serverLogicConnector.GetBrainsList();

                    if (result.IsSuccess())
                    {
                        var remoteBrains = result.Data;

                        foreach (var brainInfo in remoteBrains)
                        {
                            // A remote brain whose id is already in the list, local or without an
                            // account, is not added again, so the local entry takes its place.
                            if (brains.Count(b => b.Id == brainInfo.Id) > 0)
                            {
                                // dont add if exists local brain
                                continue;
                            }

                            var localThumbnailPath = applicationFilePathResolver.ResolveBrainThumbnailPath(brainInfo.Id);
                            var brainUser = GetBrainUser(userId, brainInfo.Id);

                            var brain = new ExtendedBrainInfo(brainInfo, userId, remoteBrainLogicConnector, serverLogicConnector, GetAccessContext(userId, brainInfo.Id, true), null, BrainStatus.Remote, true, localThumbnailPath, brainUser);
                            brains.Add(brain);
                        }

                        if (localBrainsForUser != null)
                        {
                            // there are local brains that are not returned on the remote list - mark then as local
                            foreach (var localBrainInfo in localBrainsForUser)
                            {
                                var status = BrainStatus.Unknown;

                                // A local brain missing from the server list becomes Local, and
                                // one found there becomes Synced.
                                if (remoteBrains.Count(b => b.Id == localBrainInfo.Id) == 0)
                                {
                                    status = BrainStatus.Local;
                                }
                                else
                                {
                                    status = BrainStatus.Synced;
                                }

                                // The client brain is saved only when the status really changes,
                                // which avoids one database write per brain on every listing.
                                if (localBrainInfo.BrainStatus != status)
                                {
                                    localBrainInfo.BrainStatus = status;

                                    ModifyClientBrain(GetAccessContext(userId, localBrainInfo.Id, false), b =>
                                    {
                                        b.BrainStatus = localBrainInfo.BrainStatus;
                                    });
                                }
                            }
                        }
                    }
                    else
                    {
                        // A failed remote fetch is shown as a short user notification with the
                        // first error, or an empty text when there is none, and the local brains
                        // are still returned.
                        notificationManager.BroadcastNotification(Notification.CreateUserNotification(result.Errors.FirstOrDefault() ?? "", userId, Notification.DurationType.Momentary, NotificationProgressIndicator.None));
                    }
                }
            }

            return brains;
        }

        /// <summary>
        /// Builds list entries for the cached client brains of a user that have a Brain row in
        /// Available state. Brains being imported, exported or deleted are left out.
        /// </summary>
        private List<ExtendedBrainInfo> GetLocalBrains(Guid userId, ServerLogicConnectorBase serverLogicConnector)
        {
            var brains = new List<ExtendedBrainInfo>();

            var localBrainLogicConnector = GetLocalBrainLogicConnector(userId);

            var clientBrainsForUser = this.clientBrains.Where(b => b.UserId == userId).ToArray();

            for (int index = 0; index < clientBrainsForUser.Count(); index++)
            {
                var clientBrain = clientBrainsForUser[index];

                // Ignore brains that are deleting or importing
                using (var conn = clientDataConnectionManager.GetConnection())
                {
                    var brain = conn.Get<Brain>(clientBrain.BrainId);
                    if (brain == null || brain.BrainState != BrainState.Available)
                    {
                        continue;
                    }
                }

                var accessContext = GetAccessContext(userId, clientBrain.BrainId, false);

                var isBrainFolderPathResolverInitilized = brainFilePathResolverFactory.CreateWithAccessContext(accessContext);

                var localThumbnailPath = applicationFilePathResolver.ResolveBrainThumbnailPath(clientBrain.BrainId);

                BrainInfo brainInfo;
                bool isBrainLocal;

                // Settings are read only when the brain database reports Ok. Otherwise the entry
                // carries only the id and is marked as not local.
                var brainDataState = brainDataConnectionManager.GetBrainDatabaseState(accessContext);

                if (brainDataState == BrainDatabaseState.Ok)
                {
                    var settingResponse = localBrainLogicConnector.GetBrainSettings(clientBrain.BrainId);

                    if (!settingResponse.IsSuccess())
                    {
                        logger.Error(LogMessage.Create($"Failed to get brain settings for user: {userId}, brain: {clientBrain.BrainId}. Error: {settingResponse.Errors[0]}"));
                        // A brain whose database opens but whose settings cannot be read is logged
                        // and left out of the list.
                        continue;
                    }

                    brainInfo = BrainInfo.FromSettings(clientBrain.BrainId, settingResponse.BrainSettings);
                    isBrainLocal = true;
                }
                else
                {
                    brainInfo = new BrainInfo { Id = clientBrain.BrainId };
                    isBrainLocal = false;
                }

                // A stored Unknown status is shown as Synced.
                var brainStatus = (clientBrain.BrainStatus != BrainStatus.Unknown) ? clientBrain.BrainStatus : BrainStatus.Synced;

                var brainUser = GetBrainUser(userId, brainInfo.Id);

                var brain = new ExtendedBrainInfo(brainInfo, userId, localBrainLogicConnector, serverLogicConnector, accessContext, isBrainFolderPathResolverInitilized, brainStatus, isBrainLocal, localThumbnailPath, brainUser);
                brains.Add(brain);
            }

            return brains;
        }

        /// <summary>
        /// Returns null when the user has no cached account, which is always the case for the local
        /// user unless an account with that id exists.
        /// </summary>
        public BrainUser GetBrainUser(Guid userId, Guid brainId)
        {
            var account = accounts.SingleOrDefault(a => a.UserId == userId);

            if (account != null)
            {
                return BrainUser.CreateNew(brainId, account.UserId, account.EmailAddress, account.Username, account.FirstName, account.LastName);
            }

            return null;
        }

        /// <summary>
        /// Reports client brains whose Brain row is stuck in Importing, Deleting or Exporting. The
        /// stuck state must have been set by that client brain's user, or carry no user at all.
        /// </summary>
        public List<ClientBrain> FindCorruptedBrains()
        {
            var corruptedBrains = new List<ClientBrain>();

            using (var conn = clientDataConnectionManager.GetConnection())
            {
                foreach (var clientBrain in conn.GetAll<ClientBrain>())
                {
                    try
                    {
                        var brain = conn.Get<Brain>(clientBrain.BrainId);

                        if (brain != null)
                        {
                            if (brain.BrainState == BrainState.Importing ||
                                brain.BrainState == BrainState.Deleting ||
								brain.BrainState == BrainState.Exporting)
                            {
                                // SetBrainStateInternal stores the user id as the context for
                                // every state except Available. For a brain shared by two users,
                                // only the user who started the operation gets the report.
                                if (string.IsNullOrEmpty(brain.BrainStateContext) || brain.BrainStateContext == clientBrain.UserId.ToString())
                                {
                                    logger.Warn(LogMessage.Create($"Found corrupted brain {brain.Id} in state {brain.BrainState}."));
                                    corruptedBrains.Add(clientBrain);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(LogMessage.Create($"Exception while attempting to get corrupted brains: {ex.Message}\n{ex.StackTrace}"));
                    }
                }
            }

            return corruptedBrains;
        }

        /// <summary>
        /// Each corrupted brain is deleted without notifications and with an empty name, through
        /// the normal DeleteBrain path.
        /// </summary>
        public void CleanCorruptedBrains(List<ClientBrain> corruptedBrains, FileSystemEventProcessor fileSystemEventProcessor)
        {
            foreach (var brain in corruptedBrains)
            {
                DeleteBrain(GetAccessContext(brain.UserId, brain.BrainId, false), "", fileSystemEventProcessor, false);
            }
        }

        /// <summary>
        /// Searches local brains first and only when none matches asks the server as well. The
        /// second call also rebuilds the local part of the list.
        /// </summary>
        public ExtendedBrainInfo FindBrain(Guid brainId, Guid userId)
        {
            // Try to find welrelio locally first
            var brains = GetBrainsList(userId, true, true, false);

            // if we didn't find locally, try remote
            if (brains.SingleOrDefault(b => b.Id == brainId) == null)
            {
                brains = GetBrainsList(userId, true, true, true);
            }

            return brains.SingleOrDefault(b => b.Id == brainId);
        }

        /// <summary>
        /// The three getters create the user's connectors on first use and then return the cached
        /// instance.
        /// </summary>
        public LocalBrainLogicConnector GetLocalBrainLogicConnector(Guid userId)
        {
            EnsureConnectors(userId);

            return localBrainLogicConnectors[userId];
        }

        public RemoteBrainLogicConnector GetRemoteBrainLogicConnector(Guid userId)
		{
            EnsureConnectors(userId);

            return remoteBrainLogicConnectors[userId];
        }

        public ServerLogicConnectorBase GetServerLogicConnector(Guid userId)
        {
            EnsureConnectors(userId);

            return serverLogicConnectors[userId];
        }

        /// <summary>
        /// Creates and caches, under the lock, the local connector of a user, plus the remote and
        /// server connectors for any user other than the local one. Both remote connectors share
        /// one remote client built from the account and its endpoint.
        /// </summary>
        private void EnsureConnectors(Guid userId)
        {
            lock (connectorDictionaryLockObject)
            {
                if (!localBrainLogicConnectors.ContainsKey(userId))
                {
					var localBrainLogicConnector = dependencyResolver.Resolve<LocalBrainLogicConnector>();

                    List<Guid> groupIds;

                    if (userId != Account.LOCAL_USER_ID)
                    {
                        // The account and its endpoint must both exist, because Single throws
                        // otherwise and nothing is cached for the user.
                        var account = accounts.Single(a => a.UserId == userId);

                        groupIds = account.GroupIds;

                        var endpoint = GetEndpoints().Single(e => e.Id == account.EndpointId);

                        var remoteClient = remoteClientFactory.CreateRemoteClient(endpoint, account);

                        var remoteBrainLogicConnector = new RemoteBrainLogicConnector(remoteClient);
                        remoteBrainLogicConnectors[userId] = remoteBrainLogicConnector;

                        var serverLogicConnector = serverLogicConnectorFactory.GetConnector(remoteClient, userId);
                        serverLogicConnectors[userId] = serverLogicConnector;
                    }
                    else
                    {
                        groupIds = new List<Guid>();
                    }

                    // The local connector gets the user's keys and callbacks that resolve brain
                    // keys and access entries through this class, so those lookups always see the
                    // current caches and database.
                    localBrainLogicConnector.SetAccountInfo(groupIds,
                                                            userId,
                                                            AccountType.LocalAccount,
                                                            GetAccountKey(userId),
                                                            (brainId) => GetBrainKey(userId, brainId),
                                                            GetBrainAccessEntry
                        );

                    localBrainLogicConnectors[userId] = localBrainLogicConnector;
                }
            }
        }

        /// <summary>
        /// Chooses the strongest access entry that names the user or one of its groups, by the same
        /// rule as GetAccessContext, and returns null when none matches. The local connector uses
        /// it as a callback.
        /// </summary>
        private CoreBrainAccessEntry GetBrainAccessEntry(Guid brainId, Guid userId, List<Guid> groupIds)
        {
            ClientBrainAccessEntry userEntry = null;

            using (var conn = clientDataConnectionManager.GetConnection())
            {
                var brainAccessEntries = conn.GetBrainAccessEntriesForBrain(brainId);

                foreach (var entry in brainAccessEntries)
                {
                    if (entry.AccessorId == userId || groupIds.Contains(entry.AccessorId))
                    {
                        if (entry.AccessType == AccessType.Admin)
                        {
                            userEntry = entry;
                            break;
                        }
                        else if (userEntry == null)
                        {
                            userEntry = entry;
                        }
                        else if (userEntry.AccessType == AccessType.Read && entry.AccessType == AccessType.Write)
                        {
                            userEntry = entry;
                        }
                    }
                }
            }

            return userEntry;
        }

        /// <summary>
        /// Both lookups use Single, so the user must have a cached account whose endpoint exists.
        /// </summary>
        public Endpoint GetEndpointByUserId(Guid userId)
		{
			var account = accounts.Single(a => a.UserId == userId);
			return GetEndpoints().Single(e => e.Id == account.EndpointId);
		}

		public bool EndpointHasAccounts(Endpoint endpoint)
		{
			return accounts.Count(a => a.EndpointId == endpoint.Id) > 0;
		}

        /// <summary>
        /// Splits an attachment path without resolving an access context. The next overload also
        /// resolves the access context.
        /// </summary>
        public bool TryParseAttachmentPath(string filePath, out string accountKey, out string brainKey, out Guid sourceId, out string pathRelativeToSource)
        {
            return TryParseAttachmentPath(false, filePath, out accountKey, out brainKey, out sourceId, out pathRelativeToSource, out var accessContext);
        }

        public bool TryParseAttachmentPath(string filePath, out string accountKey, out string brainKey, out Guid sourceId, out string pathRelativeToSource, out AccessContext accessContext)
        {
            return TryParseAttachmentPath(true, filePath, out accountKey, out brainKey, out sourceId, out pathRelativeToSource, out accessContext);
        }

        /// <summary>
        /// Splits a path under the brains root into account key, brain key, source GUID and the
        /// remainder, for example U01\B02\&lt;guid&gt;\img\a.png. A path whose second part is the
        /// inbox folder is mapped to the user meta brain's inbox thought. Returns false for system
        /// file names and for paths that do not fit.
        /// </summary>
        private bool TryParseAttachmentPath(bool includeAccessContext, string filePath, out string accountKey, out string brainKey, out Guid sourceId, out string pathRelativeToSource, out AccessContext accessContext)
        {
            accountKey = "";
            brainKey = "";
            sourceId = Guid.Empty;
            pathRelativeToSource = "";
            accessContext = new AccessContext();

            // Names that start with '.', '~' or '$', the brain database and its journal, and names
            // ending in ".Ignore" are never treated as attachments.
            string fileName = Path.GetFileName(filePath);

            // Ignore system files
            if (string.IsNullOrEmpty(fileName) || fileName[0] == '.' || fileName[0] == '~' || fileName[0] == '$' ||
                fileName == "Brain.db" || fileName == "Brain.db-journal" || fileName.EndsWith(".Ignore", StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            var brainRoot = applicationFilePathResolver.ResolveBrainsRoot();

            // Windows will send us the wrong case if the drive is lower case if there was ever a bug that the user
            // upper cased the drive letter and brains were saved with the upper case.
            // This following logic forces the path part to be the same as brainRoot.
            string relativePath;
            string physicalFileLogMsg = null;

            Account account = null;

            Guid userId;

            // On Windows the root prefix is skipped by counting separators instead of comparing
            // text, so a drive letter in the other case still matches. For example, root
            // C:\Data\Brains has 2 backslashes, so 3 are skipped in c:\Data\Brains\U01\B02\x.png,
            // which leaves U01\B02\x.png.
            if (PlatformInfo.IsWindows)
            {
                int backslashCount = brainRoot.ToCharArray().Count(c => c == '\\');

                int slashIndex = 0;

                for (int i = 0; i < backslashCount + 1; i++)
                {
                    int index = filePath.IndexOf('\\', slashIndex);

                    if (index == -1)
                    {
                        return false;
                    }

                    slashIndex = index + 1;
                }

                relativePath = filePath.Substring(slashIndex);

                // The differing root is only kept as a message here. It is logged further down and
                // only after a full successful parse with a GUID source.
                if (!loggedDifferentBrainsPath)
                {
                    string fileRoot = filePath.Substring(0, slashIndex - 1);

                    if (fileRoot != brainRoot)
                    {
                        physicalFileLogMsg =
                            "############################################ Brains root appears to have been translated. ############################################ \n" +
                            "File path: " + filePath + "\n" +
                            "Brains root: " + brainRoot;
                    }
                }

                // The path is rebuilt on the real root, so the later prefix lengths match
                // sourceRoot exactly.
                filePath = Path.Combine(brainRoot, relativePath);
            }
            else
            {
                // Elsewhere the root is compared as a case-insensitive prefix, and the one
                // character after it is dropped as the separator.
                if (!filePath.StartsWith(brainRoot, StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }

                relativePath = filePath.Substring(brainRoot.Length + 1);
            }

            var pathParts = relativePath.Split(Path.DirectorySeparatorChar);
            // At least account key, brain key and one more part are needed. Anything shorter is
            // not an attachment path.
            if (pathParts.Length < 3)
            {
                return false;
            }

            accountKey = pathParts[0];

            if (accountKey == "U00")
            {
                userId = Account.LOCAL_USER_ID;
            }
            else
            {
                account = Accounts.SingleOrDefault(a => a.AccountKey == pathParts[0]);

                if (account == null)
                {
                    return false;
                }

                userId = account.UserId;
            }

            if (Guid.TryParse(pathParts[2], out sourceId))
            {
                brainKey = pathParts[1];
                var sourceRoot = Path.Combine(brainRoot, accountKey, brainKey, sourceId.ToString());

                // A path that names the source folder itself leaves pathRelativeToSource empty.
                if (filePath.Length > sourceRoot.Length + 1)
                {
                    pathRelativeToSource = filePath.Substring(sourceRoot.Length + 1);
                }

                if (!includeAccessContext)
                {
                    return true;
                }

                // With an access context requested, the brain key must belong to a cached client
                // brain of the same user.
                var clientBrain = ClientBrains.SingleOrDefault(a => a.BrainKey == pathParts[1] && a.UserId == userId);

                if (clientBrain == null)
                {
                    return false;
                }

                // A source id equal to the brain's own id is not an attachment source, so the
                // parse fails.
                if (sourceId == clientBrain.BrainId)
                {
                    return false;
                }

                accessContext = GetAccessContext(userId, clientBrain.BrainId, false);
            }
            else
            {
                // The inbox folder always maps to the user meta brain with Admin access and an
                // empty brain key, and any later parts of the path are ignored.
                if (pathParts[1] == ClientBrainFilePathResolverFactory.INBOX_ROOT_FOLDER_NAME)
                {
                    var metaBrainId = UserMetaBrainHelper.GetBrainId(userId);

                    sourceId = UserMetaBrainHelper.GetInboxThoughtId(userId);

                    accessContext = new AccessContext(userId, accountKey, metaBrainId, "", AccessType.Admin, true);

                    return true;
                }

                return false;
            }

            if (physicalFileLogMsg != null)
            {
                loggedDifferentBrainsPath = true;
                logger.Info(LogMessage.Create(physicalFileLogMsg));
            }

            return true;
        }

        /// <summary>
        /// Keeps in the response only the first attachment of the source, not of type Ignored,
        /// whose resolved full location equals filePath as an exact string. The response's
        /// attachment list is replaced, and an empty list means no match.
        /// </summary>
        public AttachmentsResponse AttachmentExists(AccessContext accessContext, Guid sourceId, Attachment.SourceKind sourceType, string filePath)
        {
            var response = GetLocalBrainLogicConnector(accessContext.UserId).GetAllAttachments(accessContext.BrainId, sourceId, sourceType);

            if (!response.IsSuccess())
            {
                return response;
            }

            var brainFilePathResolver = brainFilePathResolverFactory.CreateWithAccessContext(accessContext);

            var attachments = new List<Attachment>();

            foreach (var att in response.Data.Attachments)
            {
                if (att.Type != AttachmentType.Ignored)
                {
                    if (brainFilePathResolver.ResolveFullAttachmentLocation(att) == filePath)
                    {
                        attachments.Add(att);
                        break;
                    }
                }
            }

            response.Data.Attachments = attachments;
            return response;
        }

        /// <summary>
        /// Returns the cached thumbnail path after regenerating the file when it is missing, empty,
        /// older than the brain's ThumbnailDate or past THUMBNAIL_EXPIRATION. Remote-only brains
        /// download it, and others render it locally. An empty result file is deleted, so callers
        /// must check that the file exists.
        /// </summary>
        public async Task<string> GetBrainThumbnailPath(ExtendedBrainInfo brain)
        {
            string localThumbnailPath = applicationFilePathResolver.ResolveBrainThumbnailPath(brain.Id);
            Directory.CreateDirectory(Path.GetDirectoryName(localThumbnailPath));
            var localFileInfo = new FileInfo(localThumbnailPath);

            if (!localFileInfo.Exists || localFileInfo.Length == 0 || localFileInfo.LastWriteTimeUtc < brain.ThumbnailDate || DateTime.UtcNow.Subtract(localFileInfo.LastWriteTimeUtc) > ClientBrain.THUMBNAIL_EXPIRATION)
            {
                // FileMode.Create empties any old file before writing. A failed download therefore
                // leaves an empty file, which is then deleted below.
                using (FileStream fileStream = File.Open(localThumbnailPath, FileMode.Create))
                {
                    // Remote brain
                    if (brain.IsRemoteOnly)
                    {
                        BlobReadResponse response = await brain.ServerLogicConnector.GetBrainThumbnail(brain.Id);
                        if (response.IsSuccess())
                        {
                            response.Stream.CopyTo(fileStream);
                        }
                        else
                        {
                            logger.Error(LogMessage.Create("Error retrieving remote thumbnail " + string.Join("\n", response.Errors)));
                        }
                    }
                    else
                    {
                        brainThumbnailGenerator.Value.GenerateBrainThumbnail(brain.AccessContext, fileStream);
                    }
                }
            }

            localFileInfo = new FileInfo(localThumbnailPath);
            if (localFileInfo.Length == 0)
            {
                File.Delete(localThumbnailPath);
            }

            return localThumbnailPath;
        }

        /// <summary>
        /// Creates a brain for a user: a client brain with a free key, an Admin access entry and an
        /// Available Brain row, followed by brain initialization through the local connector.
        /// Returns null when the name is blank after trimming or when a step fails.
        /// </summary>
        public ExtendedBrainInfo CreateBrain(Guid userId, string brainName)
        {
            brainName = brainName.Trim();

            if (string.IsNullOrEmpty(brainName))
            {
                return null;
            }

            var brainId = Guid.NewGuid();

            using (var conn = clientDataConnectionManager.GetConnection())
            {
                var clientBrain = ClientBrain.CreateNew(brainId, userId);

                // The key starts at the number of cached client brains and is increased before
                // each try. For example, with 4 cached brains the first try uses 5, then 6 if B05
                // is taken.
                clientBrain.BrainKeyInt = clientBrains.Count();

                bool insertResult = false;

                while (!insertResult)
                {
                    clientBrain.BrainKeyInt++;
                    insertResult = conn.TryInsertWithConstraint(clientBrain);
                }

                // The brain is added to the cache right after its insert, so GetAccessContext and
                // GetBrainKey can find it.
                clientBrains.Add(clientBrain);

                // The creator always gets Admin access to the new brain.
                var accessEntry = new ClientBrainAccessEntry(clientBrain.BrainId, userId, AccessType.Admin);
                conn.Insert(accessEntry);

                var brain = conn.Get<Brain>(brainId);

                if (brain == null)
                {
                    brain = new Brain { Id = brainId, BrainState = BrainState.Available };
                    conn.Insert(brain);
                }

                conn.SaveChanges();
            }

            var localBrainLogicConnector = GetLocalBrainLogicConnector(userId);

            var response = localBrainLogicConnector.InitializeNewBrain(brainId, brainName);

            if (response.IsSuccess())
            {
                // The metadata files are written only after initialization succeeds, when the
                // brain folder is likely to exist; WriteMetaData skips brains without a folder.
                WriteMetaData();

                EventBus.FireUpdatedBrainsList();

                var accessContext = GetAccessContext(userId, brainId, false);

                var isBrainFolderPathResolverInitilized = brainFilePathResolverFactory.CreateWithAccessContext(accessContext);

                var localThumbnailPath = applicationFilePathResolver.ResolveBrainThumbnailPath(brainId);

                var brainUser = GetBrainUser(userId, brainId);

                var settingResponse = localBrainLogicConnector.GetBrainSettings(brainId);

                if (settingResponse.IsSuccess())
                {
                    // A new brain has no server connector and is always reported as Local.
                    return new ExtendedBrainInfo(BrainInfo.FromSettings(brainId, settingResponse.BrainSettings), userId, localBrainLogicConnector, null, accessContext, isBrainFolderPathResolverInitilized, BrainStatus.Local, true, localThumbnailPath, brainUser);
                }
            }

            return null;
        }

        /// <summary>
        /// Moves a brain from one account to another by changing the client brain's user, the
        /// access entry's accessor and the folder location. The brain key stays the same, so only
        /// the account part of the folder path changes.
        /// </summary>
        public void AssociateBrain(AccessContext originalAccessContext, Account account)
        {
            // change the client brain user id
            // change welrelio access entry user id
            // move welrelio directory to new account folder

            var sourcePath = brainFilePathResolverFactory.ResolveBrainDirectory(originalAccessContext);
            // The source folder is resolved before the cached client brain is changed, because the
            // folder path depends on the old user.
            var clientBrain = ClientBrains.Single(b => b.BrainId == originalAccessContext.BrainId && b.UserId == originalAccessContext.UserId);

            // The cached instance is changed first, so GetBrainKey finds it under the new user
            // when the target folder is resolved below.
            clientBrain.UserId = account.UserId;

            using (var conn = clientDataConnectionManager.GetConnection())
            {
                conn.Update(clientBrain);

                // Single requires exactly one access entry naming the old user for this brain.
                var brainAccessEntry = conn.GetBrainAccessEntriesForBrain(clientBrain.BrainId).Single(e => e.BrainId == originalAccessContext.BrainId && e.AccessorId == originalAccessContext.UserId);
                brainAccessEntry.AccessorId = account.UserId;

                conn.Update(brainAccessEntry);

                var newAccessContext = GetAccessContext(account.UserId, originalAccessContext.BrainId, false);

                var targetPath = brainFilePathResolverFactory.ResolveBrainDirectory(newAccessContext);

                Directory.CreateDirectory(new DirectoryInfo(targetPath).Parent.FullName);
                // The folder is moved before SaveChanges. A failed move throws before the database
                // changes are saved, but the cached client brain already carries the new user.
                Directory.Move(sourcePath, targetPath);

                conn.SaveChanges();
            }

            EventBus.FireUpdatedBrainsList();
        }

        /// <summary>
        /// The action changes the cached client brain, and the same instance is then saved, so
        /// cache and database stay the same. Single throws when the brain is not cached.
        /// </summary>
        public void ModifyClientBrain(AccessContext accessContext, Action<ClientBrain> action)
        {
            var clientBrain = clientBrains.Single(b => b.BrainId == accessContext.BrainId && b.UserId == accessContext.UserId);

            action(clientBrain);

            using (var conn = clientDataConnectionManager.GetConnection())
            {
                conn.Update(clientBrain);
                conn.SaveChanges();
            }
        }

        /// <summary>
        /// The sync date is set on the cached client brain and saved through a new connection.
        /// </summary>
        public void SetLastSyncDate(AccessContext accessContext, DateTime syncDate)
        {
            var clientBrain = clientBrains.Single(b => b.BrainId == accessContext.BrainId && b.UserId == accessContext.UserId);
            clientBrain.LastSyncDate = syncDate;

            using (var conn = clientDataConnectionManager.GetConnection())
            {
                conn.Update(clientBrain);
                conn.SaveChanges();
            }
        }

        /// <summary>
        /// Reads both minimum versions from the brain settings of the local connector; the response
        /// is used without checking whether it succeeded.
        /// </summary>
        public void GetMinimumVersions(Guid userId, Guid brainId, out string recommended, out string required)
        {
            var logic = GetLocalBrainLogicConnector(userId);
            var brainSettings = logic.GetBrainSettings(brainId).BrainSettings;

            recommended = brainSettings.MinimumVersionRecommended;
            required = brainSettings.MinimumVersionRequired;
        }

		public void SetBrainState(AccessContext accessContext, BrainState brainState)
		{
		    SetBrainStateInternal(accessContext.BrainId, accessContext.UserId, brainState);
		}

		public void SetBrainState(Guid brainId, Guid userId, BrainState brainState)
		{
		    SetBrainStateInternal(brainId, userId, brainState);
		}

        /// <summary>
        /// Stores the state on the shared Brain row. Every state except Available is marked with
        /// the user id, and FindCorruptedBrains uses that mark to decide which user a stuck state
        /// belongs to.
        /// </summary>
        private void SetBrainStateInternal(Guid brainId, Guid userId, BrainState brainState)
        {
            using (var conn = clientDataConnectionManager.GetConnection())
            {
				var brain = conn.Get<Brain>(brainId);
				brain.BrainState = brainState;
				brain.BrainStateContext = (brainState == BrainState.Available) ? "" : userId.ToString();
				conn.Update(brain);

				conn.SaveChanges();
            }
        }

        /// <summary>
        /// Thrown by TryGetMetaData when brain numbers clash across users, and caught only by the
        /// public RestoreMetaData.
        /// </summary>
        private class BrainKeyConflictException : Exception
        {
            /// <summary>
            /// Each pair is (user key, brain key) of a folder that reused a brain number, and
            /// AvailableBrainKeys holds the free number for the pair at the same index.
            /// </summary>
            public readonly List<Tuple<int, int>> ConflictedKeyPairs;
            public readonly List<int> AvailableBrainKeys;

            public BrainKeyConflictException(List<Tuple<int, int>> conflictedKeyPairs, List<int> availableBrainKeys)
            {
                ConflictedKeyPairs = conflictedKeyPairs;
                AvailableBrainKeys = availableBrainKeys;
            }
        }
    }
}
