/*
 * Builds and caches the per-brain objects a workspace needs and assembles the linked brains that
 * belong to a workspace brain. EnsureCache is the single place that creates a brain's cache, and
 * for non-local brains its server client and remote session, under a lock; the GetBrainCache,
 * GetServerClient and GetRemoteSession accessors all go through it first. BuildLinkedBrains joins
 * stored search results with database records, connections and cached settings to produce
 * LinkedBrain objects. Permission lookup, server lookup and link parsing are thin helpers over the
 * workspace brain list and the database.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using WelreLio.Client.Caching;
using WelreLio.Client.Data;
using WelreLio.Client.Models;
using WelreLio.Common;
using WelreLio.Core;
using WelreLio.Core.Connections;
using WelreLio.Core.Models;
using WelreLio.Core.Models.Settings;
using WelreLio.Core.Results;

namespace WelreLio.Client
{
    public partial class WorkspaceManager
    {
        private static string DecryptString(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        /// <summary>
        /// Walks the results whose ObjectId is the workspace brain and turns each one into a
        /// LinkedBrain. A result is skipped when its BrainRecord is missing or not Standard, or
        /// when a cloud brain's settings fail to load, so the list can be shorter than the matching
        /// results.
        /// </summary>
        private List<LinkedBrain> BuildLinkedBrains(Guid workspaceBrainId, RemoteSession remoteSession)
        {
            List<LinkedBrain> list = new List<LinkedBrain>();
            BrainCache brainCache = GetBrainCache(workspaceBrainId);
            SearchResult[] array = (from result in _activeResults
                                    where result.ObjectId == workspaceBrainId
                                    select result).ToArray();
            for (int i = 0; i < array.Count(); i++)
            {
                SearchResult entry = array[i];
                AppConnection appConnection;
                BrainEndpoint endpoint;
                string brainName;
                BrainDescriptor descriptor;
                bool settingsLoaded;
                LinkMode linkMode;
                BrainReference brainReference;

                // The database context is only needed for the record check; the continue leaves
                // the using block, so the context is disposed before the next iteration.
                using (DbConnectionFactory db = ContextFactory.GetContext())
                {
                    BrainRecord record = db.GetById<BrainRecord>(entry.BrainObjectId);
                    if (record == null || record.RelationTypeBaseId != RelationTypeBase.Standard)
                    {
                        continue;
                    }
                }

                appConnection = GetConnection(workspaceBrainId, entry.BrainObjectId, false);
                endpoint = EndpointHelper.GetEndpoint(appConnection);
                brainName = BrainNames.GetName(entry.BrainObjectId);
                // Only cloud connections load full settings from the brain cache; other kinds get
                // a descriptor carrying just the id, and settingsLoaded records which path was
                // taken.
                if (ConnectionHelper.GetConnectionKind(appConnection) == ConnectionKind.Cloud)
                {
                    SettingsResult settingsResult = brainCache.LoadBrainSettings(entry.BrainObjectId);
                    if (!settingsResult.IsSuccess())
                    {
                        // A failed settings load is logged with both brain ids and the first
                        // error, and the entry is dropped rather than added half-built.
                        Log.Error(StringResources.Formatter.Format(DecryptString("| !#39D\u001F\u001DYçâúµþÑËØÖ\u009Fµ¨\u00A0¯\u008B\u0087\u0097\u0084Þ`bf;WZUE\u0004e", "") + string.Format("{0}", workspaceBrainId) + DecryptString("", "!önÍ\u0008Z¹îY?-Á") + string.Format("{0}", entry.BrainObjectId) + DecryptString("LI5\u0005\u000Cêþ©º", "") + settingsResult.Errors[0], Array.Empty<object>()), 1559);
                        continue;
                    }
                    descriptor = BrainDescriptor.FromSettings(entry.BrainObjectId, settingsResult.BrainSettings);
                    settingsLoaded = true;
                }
                else
                {
                    descriptor = new BrainDescriptor { BrainId = entry.BrainObjectId };
                    settingsLoaded = false;
                }
                // A stored LinkMode of 0 falls back to Full; any other value is cast directly, so
                // 0 becomes Full while 2 becomes (LinkMode)2.
                linkMode = entry.LinkMode != 0 ? (LinkMode)entry.LinkMode : LinkMode.Full;
                brainReference = GetBrainReference(workspaceBrainId, descriptor.BrainId);
                list.Add(new LinkedBrain(descriptor, workspaceBrainId, brainCache, remoteSession, appConnection, endpoint, linkMode, settingsLoaded, brainName, brainReference));
            }
            return list;
        }

        /// <summary>
        /// Returns null when no workspace brain has brainId; SingleOrDefault throws if more than
        /// one does.
        /// </summary>
        public BrainReference GetBrainReference(Guid brainId, Guid linkedBrainId)
        {
            WorkspaceBrain workspaceBrain = _workspaceBrains.SingleOrDefault(brain => brain.BrainId == brainId);
            if (workspaceBrain != null)
            {
                return BrainReference.Create(linkedBrainId, workspaceBrain.BrainId, workspaceBrain.Name, workspaceBrain.ServerUrl, workspaceBrain.UserName, workspaceBrain.Folder, null);
            }
            return null;
        }

        /// <summary>
        /// Returns every stored result whose record is Mirror, Subscription or Federated and whose
        /// SourceFilterValue is empty or equals the result's ObjectId as a string.
        /// </summary>
        public List<SearchResult> GetActiveResults()
        {
            List<SearchResult> results = new List<SearchResult>();
            using (DbConnectionFactory db = ContextFactory.GetContext())
            {
                foreach (SearchResult result in db.GetAll<SearchResult>())
                {
                    // A failure on one result is logged with its message and stack trace and the
                    // loop moves on, so one bad row does not abort the whole scan.
                    try
                    {
                        BrainRecord record = db.GetById<BrainRecord>(result.BrainObjectId);
                        if (record != null)
                        {
                            if (record.RelationTypeBaseId == RelationTypeBase.Mirror || record.RelationTypeBaseId == RelationTypeBase.Subscription || record.RelationTypeBaseId == RelationTypeBase.Federated)
                            {
                                if (string.IsNullOrEmpty(record.SourceFilterValue) || record.SourceFilterValue == result.ObjectId.ToString())
                                {
                                    Log.Info(StringResources.Formatter.Format(DecryptString("µ\u0095wgt7}J^AO1<*2}\u0006\u0019\u0013\u0010î§", "") + string.Format("{0}", record.Id) + DecryptString("S\u0013ï¨üâüÐÎ\u0092", "0%\u0088\u0095{vuCh") + string.Format("{0}", record.RelationTypeBaseId) + DecryptString("b", ""), Array.Empty<object>()), 1615);
                                    results.Add(result);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error(StringResources.Formatter.Format(DecryptString("¼ykjfiMD\\\u00197/'99C\u000B\u0005\u000C\u001AëýàòÌÎ\u0090ÃÑå«¶®Á\u008B\u0080\u0084\u008Fp|g\u007FE\u0008MD\\-%!c@", "P\u00A0]« ") + ex.Message + DecryptString("S", "<\u008A%m\u00A0¦0Â¤í") + ex.StackTrace, Array.Empty<object>()), 1621);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Refreshes each result's connection in turn, looked up by workspace id and brain id, with
        /// an empty string and false passed through to RefreshConnection.
        /// </summary>
        public void RefreshConnections(List<SearchResult> results, SyncCallback callback)
        {
            foreach (SearchResult result in results)
            {
                RefreshConnection(GetConnection(result.ObjectId, result.BrainObjectId, false), "", callback, false);
            }
        }

        /// <summary>
        /// Looks the brain up in the first list and, only on a miss, asks _workspaceActiveResults
        /// again with the last argument set to true. Returns null if it is still absent.
        /// </summary>
        public LinkedBrain GetLinkedBrain(Guid linkedBrainId, Guid workspaceBrainId)
        {
            List<LinkedBrain> linkedBrains = _workspaceActiveResults(workspaceBrainId, true, true, false);
            if (linkedBrains.SingleOrDefault(linkedBrain => linkedBrain.BrainId == linkedBrainId) == null)
            {
                linkedBrains = _workspaceActiveResults(workspaceBrainId, true, true, true);
            }
            return linkedBrains.SingleOrDefault(linkedBrain => linkedBrain.BrainId == linkedBrainId);
        }

        /// <summary>
        /// EnsureCache runs first, so the indexer below always finds an entry for this id.
        /// </summary>
        public BrainCache GetBrainCache(Guid brainId)
        {
            EnsureCache(brainId);
            return _brainCaches[brainId];
        }

        public ServerClient GetServerClient(Guid brainId)
        {
            EnsureCache(brainId);
            return _serverClients[brainId];
        }

        /// <summary>
        /// The local brain gets no remote session from EnsureCache, so this returns null instead of
        /// throwing on the missing key.
        /// </summary>
        public RemoteSession GetRemoteSession(Guid brainId)
        {
            EnsureCache(brainId);
            if (!_remoteSessions.ContainsKey(brainId))
            {
                return null;
            }
            return _remoteSessions[brainId];
        }

        /// <summary>
        /// Creates the cache set for a brain at most once; the check and the inserts happen inside
        /// the same lock, so concurrent callers cannot build two caches for one id.
        /// </summary>
        private void EnsureCache(Guid brainId)
        {
            lock (_cacheLock)
            {
                if (!_brainCaches.ContainsKey(brainId))
                {
                    BrainCache brainCache = ServiceLocator.Resolve<BrainCache>();
                    List<Guid> linkedBrainIds;
                    // Non-local brains need exactly one matching workspace brain and server,
                    // because Single throws otherwise. Their server connection is shared by the
                    // new ServerClient and RemoteSession.
                    if (brainId != WorkspaceBrain.LocalBrainId)
                    {
                        WorkspaceBrain workspaceBrain = _workspaceBrains.Single(brain => brain.BrainId == brainId);
                        linkedBrainIds = workspaceBrain.LinkedBrainIds;
                        BrainServer server = GetServers().Single(candidate => candidate.Id == workspaceBrain.ServerId);
                        ServerConnection serverConnection = ServerConnectionFactory.Create(server, workspaceBrain);
                        ServerClient serverClient = new ServerClient(serverConnection);
                        _serverClients[brainId] = serverClient;
                        RemoteSession remoteSession = RemoteSessionFactory.Create(serverConnection, brainId);
                        _remoteSessions[brainId] = remoteSession;
                    }
                    else
                    {
                        linkedBrainIds = new List<Guid>();
                    }
                    // The cache is initialized before it is stored, so other callers never see an
                    // uninitialized cache. Thought names are resolved through a lambda bound to
                    // this brainId.
                    brainCache.Initialize(linkedBrainIds, brainId, CacheScope.Workspace, GetBrainPath(brainId), thoughtId => GetThoughtName(brainId, thoughtId), GetBestPermission);
                    _brainCaches[brainId] = brainCache;
                }
            }
        }

        /// <summary>
        /// Among permissions for the user or any of their groups, Owner wins at once. Otherwise the
        /// first match is kept and is only replaced when a Reader is followed by an Editor. For
        /// example, [Reader, Editor] gives Editor, [Editor, Reader] gives Editor, and [Reader,
        /// Owner] gives Owner.
        /// </summary>
        private Permission GetBestPermission(Guid brainId, Guid userId, List<Guid> groupIds)
        {
            PermissionRecord best = null;
            using (DbConnectionFactory db = ContextFactory.GetContext())
            {
                foreach (PermissionRecord permission in db.GetPermissions(brainId))
                {
                    if (permission.PrincipalId == userId || groupIds.Contains(permission.PrincipalId))
                    {
                        if (permission.Level == AccessLevel.Owner)
                        {
                            best = permission;
                            break;
                        }
                        if (best == null)
                        {
                            best = permission;
                        }
                        else if (best.Level == AccessLevel.Reader && permission.Level == AccessLevel.Editor)
                        {
                            best = permission;
                        }
                    }
                }
            }
            return (Permission)best;
        }

        /// <summary>
        /// Throws if the brain id or its server id does not match exactly one entry.
        /// </summary>
        public BrainServer GetServer(Guid brainId)
        {
            WorkspaceBrain workspaceBrain = _workspaceBrains.Single(brain => brain.BrainId == brainId);
            return GetServers().Single(server => server.Id == workspaceBrain.ServerId);
        }

        /// <summary>
        /// True when at least one workspace brain points at this server's id.
        /// </summary>
        public bool IsServerInUse(BrainServer server)
        {
            return _workspaceBrains.Count(brain => brain.ServerId == server.Id) > 0;
        }

        /// <summary>
        /// Passes false and discards the connection; the other overload passes true and returns it.
        /// </summary>
        public bool TryParseLink(string link, out string serverUrl, out string brainName, out Guid brainId, out string thoughtId)
        {
            AppConnection connection;
            return TryParseLink(false, link, out serverUrl, out brainName, out brainId, out thoughtId, out connection);
        }

        public bool TryParseLink(string link, out string serverUrl, out string brainName, out Guid brainId, out string thoughtId, out AppConnection connection)
        {
            return TryParseLink(true, link, out serverUrl, out brainName, out brainId, out thoughtId, out connection);
        }
    }
}
