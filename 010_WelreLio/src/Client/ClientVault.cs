/*
 * Keeps the client-side vault state: it reads vault definition files, connection information and
 * brain client rows from the client data store, and builds logic brain clients from them. Refresh
 * reloads the cached lists in one connection, then rebuilds the clients and checks each vault's
 * status. GetClientInformation and ConnectionInformation read the list that Refresh last loaded,
 * so they are empty until Refresh has run. EnsureDefaultEntries seeds the store only when both
 * tables are empty, and it reports structure errors through the directory vault factory instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

using WelreLio.Client.Data;
using WelreLio.Client.Records;
using WelreLio.Client.ServerLogic;
using WelreLio.Core;
using WelreLio.Core.Clients;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
    public partial class ClientVault
    {
        /// <summary>
        /// Passes the encoded text and its key to the shared string table and returns the decoded
        /// result.
        /// </summary>
        private static string DecodeText(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        private readonly string _instanceToken;

        /// <summary>
        /// Resolved through the dependency resolver the first time its Value is read, not during
        /// construction.
        /// </summary>
        private readonly Lazy<ClientInterface> _clientInterface;

        private readonly ServerLogicConnectorFactory _serverLogicConnectorFactory;
        private readonly IBrainDataConnectionManager _brainDataConnectionManager;
        private readonly FileDataConnectionManager _fileDataConnectionManager;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly DirectoryVaultFactory _directoryVaultFactory;
        private readonly IServerLogicConnectorFactory _logicConnectorFactory;
        private readonly IDependencyResolver _dependencyResolver;
        private readonly ClientVaultFactory _clientVaultFactory;
        private readonly IClientDataConnectionManager _clientDataConnectionManager;
        private readonly ICoreBlobStore _blobStore;
        /// <summary>
        /// Stays null until LoadVaultDefinitionFiles or Refresh assigns it, so VaultDefinitionFiles
        /// returns null before then.
        /// </summary>
        private List<ClientVaultDefinitionFile> _vaultDefinitionFiles;
        private readonly List<LogicBrainClient> _logicBrainClients;
        private readonly object _syncRoot = new object();
        private readonly Dictionary<Guid, ServerLogicConnector> _serverLogicConnectors = new Dictionary<Guid, ServerLogicConnector>();
        private readonly Dictionary<Guid, ServerLogicKeyInformation> _serverLogicKeys = new Dictionary<Guid, ServerLogicKeyInformation>();
        private readonly Dictionary<Guid, ServerLogicConnectionInformation> _serverLogicConnections = new Dictionary<Guid, ServerLogicConnectionInformation>();

        /// <summary>
        /// Obtain all brain client data connections.
        /// </summary>
        public IReadOnlyCollection<LogicBrainClient> LogicBrainClients => _logicBrainClients.AsReadOnly();

        /// <summary>
        /// Get all the files that are vault defnitions.
        /// </summary>
        public IReadOnlyCollection<ClientVaultDefinitionFile> VaultDefinitionFiles => _vaultDefinitionFiles?.AsReadOnly();

        /// <summary>
        /// Refresh replaces the backing list, so a collection taken before a Refresh still wraps
        /// the old list and does not show the new data.
        /// </summary>
        public IReadOnlyCollection<ClientVaultConnectionInformation> ConnectionInformation => _connectionInformation.AsReadOnly();

        private List<ClientVaultConnectionInformation> _connectionInformation = new List<ClientVaultConnectionInformation>();
        /// <summary>
        /// Constructor
        /// </summary>
        public ClientVault(
            ServerLogicConnectorFactory serverLogicConnectorFactory,
            IBrainDataConnectionManager brainDataConnectionManager,
            FileDataConnectionManager fileDataConnectionManager,
            IBrainFilePathResolverFactory filePathResolverFactory,
            DirectoryVaultFactory directoryVaultFactory,
            IServerLogicConnectorFactory logicConnectorFactory,
            IDependencyResolver dependencyResolver,
            ClientVaultFactory clientVaultFactory,
            IClientDataConnectionManager clientDataConnectionManager,
            ICoreBlobStore blobStore
        )
        {
            _serverLogicConnectorFactory = serverLogicConnectorFactory;
            _brainDataConnectionManager = brainDataConnectionManager;
            _fileDataConnectionManager = fileDataConnectionManager;
            _filePathResolverFactory = filePathResolverFactory;
            _directoryVaultFactory = directoryVaultFactory;
            _logicConnectorFactory = logicConnectorFactory;
            _dependencyResolver = dependencyResolver;
            _clientVaultFactory = clientVaultFactory;
            _clientDataConnectionManager = clientDataConnectionManager;
            _blobStore = blobStore;

            // Deferring the resolve means constructing this vault does not need ClientInterface to
            // be resolvable yet.
            _clientInterface = new Lazy<ClientInterface>(() =>
                dependencyResolver.Resolve<ClientInterface>()
            );
            _logicBrainClients = new List<LogicBrainClient>();

            // The builder starts from the value of that field, and the loop below appends to it.
            StringBuilder xsb = new StringBuilder(___x_xxxxx___xxxx_x__x__);

            int count = 0;
            string s = "qwertyuio";
            // Runs four times, for i = 69302, 61978, 54654 and 47330. The next value, 40006, fails
            // the test. This appends "69302q61978w54654e47330r", and only the first four of the
            // nine letters in s are used.
            for (int i = 69302; i > 42329; i -= 7324)
            {
                xsb.Append(i.ToString());
                xsb.Append(s[count]);
                count++;
            }


            // Built once here, and the field is readonly, so the token is fixed for the instance's
            // lifetime.
            _instanceToken = xsb.ToString();
        }

        /// <summary>
        /// Creates a Vault Definition.
        /// </summary>
        public void CreateVaultDefinition(Guid vaultGuid, Guid logicBrainClientGuid, Guid settingsGuid)
        {
            using (var conn = _clientDataConnectionManager.OpenConnection())
            {
                // The row's Id comes from Create. The lookup below uses that Id to skip an insert
                // when the definition already exists.
                var row = VaultDefinitionRecord.Create(vaultGuid, logicBrainClientGuid, settingsGuid);

                // If a row with this Id already exists, nothing is written and no error is raised,
                // so calling again with the same arguments only adds one row.
                if (conn.Find<VaultDefinitionRecord>(row.Id) == null)
                {
                    conn.Insert<VaultDefinitionRecord>(row);
                    conn.SaveChanges();
                }
            }
        }
        /// <summary>
        /// Returns true only if the root exists, an immediate child directory's name matches the
        /// first pattern, and one of that child's own child directories matches the second. Only
        /// these two levels are searched, and a missing root returns false.
        /// </summary>
        public static bool ContainsVaultStructure(string rootPath)
        {
            if (Directory.Exists(rootPath))
            {
                IEnumerable<string> dirs = Directory.EnumerateDirectories(rootPath);
                foreach (string d in dirs)
                {
                    if (_xx______xx____xxxx_xx.IsMatch(Path.GetFileName(d)))
                    {
                        IEnumerable<string> subDirs = Directory.EnumerateDirectories(d);
                        foreach (string subDir in subDirs)
                        {
                            if (_x_x_x_xxx_xx__x_x_x_xx_.IsMatch(Path.GetFileName(subDir)))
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
        /// Obtain all vault definition files.
        /// </summary>
        public void LoadVaultDefinitionFiles()
        {
            // Replaces the cached list with a fresh read and does not merge. The connection is
            // disposed as soon as the read ends.
            using (var conn = _clientDataConnectionManager.OpenConnection())
                _vaultDefinitionFiles = conn.GetAll<ClientVaultDefinitionFile>();
        }


        /// <summary>
        /// Creates the database entries where missing for vaults and client keys.
        /// </summary>
        public bool EnsureDefaultEntries()
        {
            using (var conn = _clientDataConnectionManager.OpenConnection())
            {
                // Seeding only happens on a store with no definition files and no connection
                // information. If either table has rows, the method returns true without changing
                // anything.
                if (conn.GetAll<ClientVaultDefinitionFile>().Count == 0 &&
                    conn.GetAll<ClientVaultConnectionInformation>().Count == 0)
                {
                    __xxx__x_xx___x___xx___.Info(Log.Message.Format(DecodeText("µ\u008Fwo|hkOCS\u001B6&p%;\u0016\u0018\u001C\u0008ä¨âóéÅ\u008BÖØ´¦à", "<ÈG¨dù¯ç«\u0090v")));
                    try
                    {
                        // A structure exception from the seeding overload is turned into an error
                        // report and a false result below. Any other exception is handled by the
                        // general catch.
                        EnsureDefaultEntries(conn);
                    }
                    catch (ClientVaultDefintionStructureException _)
                    {
                        StringBuilder xsb = new StringBuilder();

                        string userVaultPath = _fileDataConnectionManager.GetUserVaultPath();
                        int count = 0;
                        string v = Localisation.Get(DecodeText("¸w~|h\u000Fj]WT*\07 #\u0008\0\u0013\u0010êéåë", "øï\u0091\u0083"), 1, false);
                        // MissingLocations and KeySequences are paired by index. KeySequences must
                        // have at least as many entries as MissingLocations, or the indexer throws
                        // inside this handler.
                        foreach (Tuple<int, int> d in _.MissingLocations)
                        {
                            int seq = _.KeySequences[count];
                            count++;
                            // D2 pads each number to two digits. For example, Item1 = 3 and Item2
                            // = 7 give the folder parts ending in 03 and 07 under the user vault
                            // path.
                            var principalPath = Path.Combine(userVaultPath, DecodeText("è", "Bsj\u009D®Lk") + $"{d.Item1:D2}", DecodeText("±", "") + $"{d.Item2:D2}");
                            // The key path shares the principal path's first folder but uses the
                            // key sequence number as its second part.
                            var keyPath = Path.Combine(userVaultPath, DecodeText("\u008B", "$maëè|Ó\u001B´ÄH") + $"{d.Item1:D2}", DecodeText("p", "Yãè\u000Cö®U<o") + $"{seq:D2}");
                            xsb.Append(principalPath + DecodeText("Ó", "\u0007\u0093´¤") + v + DecodeText("\u0005", "O") + keyPath + DecodeText("\u0096", "L"));
                        }

                        __xxx__x_xx___x___xx___.Error(Log.Message.Format(DecodeText("ÐëÁÎÀþÙº\u0089¾¶¹\u008A\u0084\u0097\u008FFrr}oRD[Uli", "H|Vw×\u0095\u00841") + $"{xsb}"));
                        // Shows the error through the directory vault factory and passes the
                        // collected path list as the argument for the localised message.
                        _directoryVaultFactory.ReportError(Localisation.Get(DecodeText("This issue can occur when a user has deleted ", "Ü\u0007Eb\u0081"), 0, false), Localisation.Get(DecodeText("", ""), new[] { xsb.ToString() }));
                        return false;
                    }
                    catch (Exception ex)
                    {
                        __xxx__x_xx___x___xx___.Error(Log.Message.Format(DecodeText("Something went wron", "ÕÈï\\«\u0095D\u009Dûs\u0087Ñ7") + $"{ex}"));
                        // Unexpected failures are reported with only the exception message, while
                        // the log above records the full exception.
                        _directoryVaultFactory.ReportError(Localisation.Get(DecodeText("\u000F#*0\u0014C1\tðæâÃ÷ÑÀÖ", "\u0007\u0088\u00AD\r"), 0, false), Localisation.Get(DecodeText("", "¯sp\u0095×H8ÅoYIÞ"), new[] { ex.Message }));
                        return false;
                    }

                }
            }
            return true;
        }


        /// <summary>
        /// Keeps the memory copy of welrelio client data up-to-date.
        /// </summary>
        public void Refresh()
        {
            // All three reads share one connection, which is closed before any vault is opened
            // below.
            List<BrainClientRecord> brainClientData;
            using (var conn = _clientDataConnectionManager.OpenConnection())
            {
                _vaultDefinitionFiles = conn.GetAll<ClientVaultDefinitionFile>();
                _connectionInformation = LoadConnectionInformation(conn);
                brainClientData = conn.GetAll<BrainClientRecord>();
            }

            // Clears the existing clients before rebuilding, so after Refresh the list holds only
            // clients created in the second loop below.
            ClearLogicBrainClients();

            foreach (ClientVaultConnectionInformation r in _connectionInformation)
            {
                try
                {
                    // A client is created only to check this vault's status. It is not added to
                    // LogicBrainClients.
                    var ifu = CreateLogicBrainClient(r.VaultPath, r.ClientName, false);
                    var st = _brainDataConnectionManager.GetVaultStatus(ifu);
                    // Only a vault with both data and logic gets its schema ensured. Any other
                    // status is logged as a warning and skipped.
                    if (st == DirectoryVault.VaultStatus.Ok_Data_And_Logic_Found)
                    {
                        using (var cvn = _brainDataConnectionManager.OpenConnection(ifu))
                        {
                            cvn.EnsureSchema();
                        }
                    }
                    else
                    {
                        __xxx__x_xx___x___xx___.Warning(Log.Message.Format(DecodeText("", "") + $"{r.ClientName}" + DecodeText("", "") + $"{r.VaultPath}" + DecodeText("", "2û²c÷\u0096") + $"{st}" + DecodeText("\u0088", "\u000330@î\u009F2L")));
                    }
                }
                catch (Exception ex)
                {
                    // Each entry's failure is logged and the loop continues, so one broken vault
                    // does not stop the others from being checked.
                    __xxx__x_xx___x___xx___.Error(Log.Message.Format(DecodeText("", "%oµ.^½Æ0ð°") + $"{r.ClientName}" + DecodeText("\u0014]-;p\"-\0\u001ES", "\u008B6tý{Zç") + $"{r.VaultPath}" + DecodeText("sD.\n\u001Aå÷úüóÍ\u0090\u0091", "\u008BeC)l\u0018yQó\n") + $"{ex}"));
                }
            }

            foreach (BrainClientRecord b in brainClientData)
            {
                try
                {
                    // Each brain client row that can be built is added. A row that throws is
                    // logged and left out, so the list can be shorter than brainClientData.
                    var cvn = CreateLogicBrainClient(b.DataPath, b.ClientName, false);
                    _logicBrainClients.Add(cvn);
                }
                catch (Exception ex)
                {
                    __xxx__x_xx___x___xx___.Error(Log.Message.Format(DecodeText("&wecg)>qbg7.mk>8*", "Ðý½ñ¼e«\u0090{g\u0090\u0013p"), ex));
                }
            }
        }
        public List<string> GetClientInformation()
        {
            List<string> clientInfoList = new List<string>();


            // Reads the list that Refresh last loaded, without reloading from the store, so before
            // any Refresh this loop has nothing to read.
            foreach (ClientVaultConnectionInformation r in _connectionInformation)
            {
                try
                {
                    var ifu = CreateLogicBrainClient(r.VaultPath, r.ClientName, false);
                    var st = _brainDataConnectionManager.GetVaultStatus(ifu);
                    // Only the two logic-only statuses, with empty data or no data, add a client
                    // path. All other statuses are skipped without logging.
                    if (st == DirectoryVault.VaultStatus.Ok_LogicOnly_And_EmptyData_Found || st == DirectoryVault.VaultStatus.Ok_LogicOnly_And_NoData_Found)
                    {
                        clientInfoList.Add(_filePathResolverFactory.GetClientPath(ifu));
                    }
                }
                catch (Exception ex)
                {
                    __xxx__x_xx___x___xx___.Error(Log.Message.Format(DecodeText("ðÜ\u00AD§·½À\u0093\u0081Õ\u008Aeg{}ASK\u0015^1+86\u007F\u0002\u000C\0\u001A¢ïÿå¾ÇÞÒÓ¯è",
                        "æÞì\u0004i9\u0081&") + $"{r.ClientName}" + DecodeText("C+:|Ä¶º\u008Fì", "`\u0094¾©)\u00016³") + $"{r.VaultPath}" + DecodeText("¤±ÝçÅÈÄÏ«¦¾íþ", "\u0096b\"o(5Õ\u008D") + $"{ex}"));
                }
            }
            // Entries that threw were logged and skipped, so the list can be shorter than the
            // connection information.
            return clientInfoList;
        }
    }
}
