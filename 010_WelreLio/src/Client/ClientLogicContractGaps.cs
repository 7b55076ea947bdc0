// Gap: the members of IClientLogic (Client/IClientLogic.cs and the start's members in 015 Desktop/StartGaps.cs) that no
// partial of the client logic holds. None of the ClientLogic versions of the tree (the readable partials, ClientLogic.7.cs and
// the scrambled copies) holds the IClientLogic.cs members, and no built file calls them; they are written here from their
// names and signatures, over the state the class keeps, with the rules of this build: nobody is signed in, nothing connects
// (no server, service point, access setup or sharing is reached: those answer false, null or nothing), Standalone mode (no
// sync runs). The start's members are joined to the partials' own jobs: the data check (ValidateData), the brain list read
// from the meta database (RefreshBrains, BrainEntries), the pending entries (LoadPendingEntries) and the brain folders' status.
// The commands, data-exchange jobs and tasks handed to ExecuteCommand, CommitDataExchange and CompleteTask carry no member
// that any file declares, so there is nothing to run on them yet; the result types (ClientLogicGaps.cs) carry no members.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client.BrainAccess;
using WelreLio.Client.Clients;
using WelreLio.Client.Connections;
using WelreLio.Client.Data;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Model;
using WelreLio.Core.Operations;
using WelreLio.Data.Sqlite;
using ClientBrain = WelreLio.Client.Model.ClientBrain;

namespace WelreLio.Client
{
    public partial class ClientLogic
    {
        private List<ClientInfo> _clients = new List<ClientInfo>();
        private readonly List<ClientBrainInfo> _clientBrainInfos = new List<ClientBrainInfo>();
        private readonly Dictionary<Guid, Brain> _openBrains = new Dictionary<Guid, Brain>();
        private readonly Dictionary<Guid, List<Guid>> _fileAccess = new Dictionary<Guid, List<Guid>>();
        private readonly Dictionary<Guid, int> _textZoomPercents = new Dictionary<Guid, int>();
        private readonly Dictionary<Guid, DateTime> _changeRequestExpires = new Dictionary<Guid, DateTime>();
        private readonly Dictionary<Guid, string> _brainAlerts = new Dictionary<Guid, string>();
        private readonly Dictionary<Guid, bool> _brainsOnline = new Dictionary<Guid, bool>();
        private readonly Dictionary<Guid, BrainFilter.Settings> _brainFilters = new Dictionary<Guid, BrainFilter.Settings>();
        private readonly List<System.Net.ServicePoint> _servicePoints = new List<System.Net.ServicePoint>();
        private System.Net.ServicePoint _currentServicePoint;
        private readonly List<string> _pendingImports = new List<string>();

        // The start's members (015 Desktop/DesktopApp.cs).

        public bool OpenDatabases() => ValidateData();

        public int GetOpenBrainCount()
        {
            using (var connection = _clientDataConnectionManager.OpenConnection())
            {
                return connection.GetAll<ClientBrain>().Count;
            }
        }

        public void LoadBrains() => RefreshBrains();

        public void CompleteStartup() => LoadPendingEntries();

        /// <summary>The brain files of the listed brains whose database is missing or unreadable.</summary>
        public List<string> GetUnavailableBrainPaths()
        {
            List<string> paths = new List<string>();
            foreach (ClientBrain entry in _brainEntries)
            {
                BrainLink brainLink = CreateBrainLink(entry.UserId, entry.BrainId, false);
                if (_brainDataConnectionManager.GetStatus(brainLink) == BrainConnectionInfo.Status.Offline)
                {
                    paths.Add(_filePathResolverFactory.GetBrainFilePath(brainLink));
                }
            }
            return paths;
        }

        public IReadOnlyCollection<WelreLio.Desktop.BrainEntry> Brains => _brainEntries
            .Select(entry => new WelreLio.Desktop.BrainEntry
            {
                FolderName = Path.GetFileName(_filePathResolverFactory.GetBrainFolder(new BrainDescriptor { Id = entry.BrainId })),
                AccountId = entry.UserId,
            })
            .ToList()
            .AsReadOnly();

        /// <summary>The brain files waiting to be imported (nothing in the tree queues one yet).</summary>
        public List<string> GetPendingImports() => new List<string>(_pendingImports);

        public void RunImports(List<string> pendingImports, WelreLio.Desktop.ImportProcessor processor)
        {
            foreach (string pendingImport in pendingImports)
            {
                _pendingImports.Remove(pendingImport);
            }
        }

        /// <summary>The assistant providers come with a signed-in account; nobody is signed in.</summary>
        public IReadOnlyCollection<WelreLio.Desktop.ChatProvider> ChatProviders => new List<WelreLio.Desktop.ChatProvider>().AsReadOnly();

        // Clients: the other programs attached to this client logic (none attaches in Standalone mode).

        public IReadOnlyCollection<ClientInfo> AllClients => _clients.AsReadOnly();

        public List<ClientInfo> GetClientInfos() => new List<ClientInfo>(_clients);

        public int GetClientCount() => _clients.Count;

        public void ReloadClients(List<ClientInfo> clients, ReloadMode mode) => _clients = new List<ClientInfo>(clients);

        /// <summary>No client list to read afresh: none attaches in Standalone mode.</summary>
        public void RefreshClients()
        {
        }

        public void ForEachClient(Brain brain, Action<ClientInfo> action)
        {
            foreach (ClientInfo client in _clients.ToList())
            {
                action(client);
            }
        }

        private bool IsKnownClient(Guid clientToken) => _clients.Any(client => client.Id == clientToken);

        public bool TryParseClientToken(string value, out Guid clientToken)
        {
            return Guid.TryParse(value, out clientToken) && IsKnownClient(clientToken);
        }

        public ClosingClientResult ClosingClient(Guid clientToken)
        {
            _clients.RemoveAll(client => client.Id == clientToken);
            ResetVolatileBrainData(clientToken);
            return new ClosingClientResult();
        }

        public void RestartClient(Guid clientToken) => ResetVolatileBrainData(clientToken);

        public void ResetVolatileBrainData(Guid clientToken)
        {
            _fileAccess.Remove(clientToken);
            _textZoomPercents.Remove(clientToken);
        }

        public List<Guid> AddFileAccess(Guid clientToken, Guid brainId)
        {
            if (!_fileAccess.TryGetValue(clientToken, out List<Guid> brainIds))
            {
                brainIds = new List<Guid>();
                _fileAccess[clientToken] = brainIds;
            }
            if (!brainIds.Contains(brainId))
            {
                brainIds.Add(brainId);
            }
            return new List<Guid>(brainIds);
        }

        public void ClearAttachmentBrainIdsAccess(Guid clientToken, Guid brainId, List<Guid> relatedBrainIds)
        {
            if (_fileAccess.TryGetValue(clientToken, out List<Guid> brainIds))
            {
                brainIds.Remove(brainId);
                brainIds.RemoveAll(relatedBrainIds.Contains);
            }
        }

        public int GetTextZoomPercent(Guid clientToken) => _textZoomPercents.TryGetValue(clientToken, out int percent) ? percent : 100;

        public void SetTextZoomPercent(Guid clientToken, int percent) => _textZoomPercents[clientToken] = percent;

        public IReadOnlyCollection<ClientBrainInfo> ClientBrainInfos => _clientBrainInfos.AsReadOnly();

        public void AttachClientBrainInfo(Brain brain, ClientBrainInfo clientBrainInfo) => _clientBrainInfos.Add(clientBrainInfo);

        public void RemoveClientBrainInfo(ClientBrainInfo clientBrainInfo) => _clientBrainInfos.Remove(clientBrainInfo);

        // Open brains.

        public IReadOnlyCollection<Brain> Currents => _openBrains.Values.ToList().AsReadOnly();

        public bool HasOpenBrains() => _openBrains.Count > 0;

        public bool IsBrainOpen(Guid clientToken, Guid brainId) => _openBrains.ContainsKey(brainId);

        public Brain GetBrain(Guid clientToken, Guid brainId, bool create)
        {
            if (!_openBrains.TryGetValue(brainId, out Brain brain) && create)
            {
                brain = new Brain { Id = brainId };
                _openBrains[brainId] = brain;
            }
            return brain;
        }

        public void CloseBrain(Brain brain) => _openBrains.Remove(brain.Id);

        public void SaveBrain(Brain brain) => _openBrains[brain.Id] = brain;

        public void ReloadBrain(Brain brain, string reloadingReason, ReloadMode mode, bool notify = true)
        {
            LogBrainEvent(default, brain.Id, reloadingReason);
            RefreshBrains();
        }

        public string GetBrainPath(Guid clientToken, Guid brainId) => _filePathResolverFactory.GetBrainFolder(new BrainDescriptor { Id = brainId });

        public string GetBrainName(Guid brainId) => _openBrains.TryGetValue(brainId, out Brain brain) ? brain.Name : null;

        public List<string> GetRecentBrainNames() => _openBrains.Values.Select(brain => brain.Name).ToList();

        public bool GotoThought(Guid brainId, Guid thoughtId, out string error)
        {
            error = null;
            if (!_openBrains.TryGetValue(brainId, out Brain brain))
            {
                return false;
            }
            WelreLio.Core.Model.Thought thought = brain.GetThoughts().Find(thoughtId);
            if (thought == null)
            {
                return false;
            }
            brain.ActiveThought = thought;
            return true;
        }

        public void LogBrainEvent(BrainEventKind kind, Guid brainId, string message)
        {
            Logger.Info(kind + " " + brainId + " " + message);
        }

        public void SetBrainFilter(BrainFilter.Settings filter, Guid sessionToken) => _brainFilters[sessionToken] = filter;

        public void SetBrainOnLine(Guid brainId, bool online) => _brainsOnline[brainId] = online;

        public void SetBrainAlert(Guid clientToken, Guid brainId, string alertText) => _brainAlerts[brainId] = alertText;

        public DateTime GetChangeRequestExpires(Guid brainId) => _changeRequestExpires.TryGetValue(brainId, out DateTime expires) ? expires : DateTime.MinValue;

        public void SetChangeRequestExpires(Guid clientToken, Guid brainId, DateTime expires) => _changeRequestExpires[brainId] = expires;

        public void UpdateChangeRequestExpires(Brain brain, DateTime expires) => _changeRequestExpires[brain.Id] = expires;

        public BrainAccessEntry GetBrainAccessEntry(Guid clientToken, Guid brainId, List<Guid> relatedBrainIds) => null;

        public void ExecuteCommand(Brain brain, BrainCommand command)
        {
        }

        public void ExecuteCommand(Guid clientToken, Guid brainId, BrainCommand command)
        {
        }

        public void CommitDataExchange(IDataExchangeJob job)
        {
        }

        public void CompleteTask()
        {
        }

        public EditAttachmentSecondaryRefsResult ClosingPropertiesWindow(Guid nodToken, Guid thoughtID) => new EditAttachmentSecondaryRefsResult();

        /// <summary>Removes what the brain's database keeps as deleted.</summary>
        public PurgeResult PurgeBrain(Brain brain, Action<int> progress)
        {
            progress(0);
            _brainDataConnectionManager.PurgeDeleted(DateTime.UtcNow, new List<BrainDescriptor> { new BrainDescriptor { Id = brain.Id } });
            progress(100);
            return new PurgeResult();
        }

        public bool TryParseSubjects(string value, out List<Subject> subjects, out List<CurrentSubject> currentSubjects)
        {
            subjects = new List<Subject>();
            currentSubjects = new List<CurrentSubject>();
            return false;
        }

        // Licence: no product licence is held.

        public void AlertCPExpired(Guid clientToken, Guid brainId, out string error, out string executableFilename)
        {
            error = null;
            executableFilename = null;
        }

        public void AlertProductUpdated(Guid clientToken, Guid brainId, Guid productUpdateId)
        {
        }

        // Accounts, servers, sharing and sync: nobody is signed in, nothing connects, no sync runs.

        public void RegisterAccount()
        {
        }

        public BrainConnection CheckUserCredentials(Guid brainId, Guid clientToken) => null;

        public BrainAccessSetupResult BeginBrainAccessSetup(Guid brainAccessRequestId) => null;

        public bool CheckBrainAccessSetup(string code, out string error, out string moreInfoUrl, out Guid brainId, out string executableFilename)
        {
            return CheckBrainAccessSetup(code, out error, out moreInfoUrl, out brainId, out executableFilename, out Brain brain);
        }

        public bool CheckBrainAccessSetup(string code, out string error, out string moreInfoUrl, out Guid brainId, out string executableFilename, out Brain brain)
        {
            error = null;
            moreInfoUrl = null;
            brainId = Guid.Empty;
            executableFilename = null;
            brain = null;
            return false;
        }

        public bool RegisterAccessCode(string accessCode, string commonName, Guid clientToken, out string error, out Guid brainId)
        {
            error = null;
            brainId = Guid.Empty;
            return false;
        }

        public string ClientIdUrl(Guid clientToken) => null;

        public List<BrainConnection> GetBrainConnections(Guid clientToken, bool includeOffline, bool includeClosed, bool includeRemote) => new List<BrainConnection>();

        public BrainConnection FindBrainConnection(Guid clientToken, string brainName) => null;

        public Task<string> BrainSharingUrlAsync(BrainConnection connection) => Task.FromResult<string>(null);

        public bool IsSyncing(Brain brain) => false;

        public List<SyncRecord> GetSyncHistory(Guid brainId) => new List<SyncRecord>();

        public void ResetBrainSyncName(Guid clientToken, Guid brainId)
        {
        }

        public bool TrySetBrainSyncName(Guid clientToken, string syncName, out Guid syncId)
        {
            syncId = Guid.Empty;
            return false;
        }

        public List<System.Net.ServicePoint> GetServicePoints() => new List<System.Net.ServicePoint>(_servicePoints);

        public void SaveServicePoints()
        {
        }

        public System.Net.ServicePoint GetCurrentServicePoint() => _currentServicePoint;

        public void SetCurrentServicePoint(System.Net.ServicePoint servicePoint) => _currentServicePoint = servicePoint;

        public System.Net.ServicePoint GetServicePoint(Guid servicePointId) => null;

        public System.Net.ServicePoint AddServicePoint(string name, string value) => null;

        public bool IsServicePointReachable(System.Net.ServicePoint servicePoint) => false;
    }
}
