/*
 * Decides whether a client brain needs syncing with a server and, if it does, opens a sync
 * session. PrepareSync runs the private CheckSync with conflict checking on. That check asks the
 * server for status, picks the sync type and, for two-way syncs, builds the shared time window
 * through CalculateSyncWindow and tests for local and server changes. PrepareSync then gathers
 * pending item ids and passes the window to BeginSync. The public CheckSync runs the same check
 * without conflict checking and turns its errors into a failed SyncCheckResult. DecodeText
 * produces the strings given to the logger and to TextResources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Client.Server;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Utilities;

namespace WelreLio.Client.Sync
{
    /// <summary>
    /// Keeps no mutable instance state. Every call reads the server, the brain store and the client
    /// store afresh, so calls on one instance need no particular order.
    /// </summary>
    public sealed class SyncInitiator
    {
        /// <summary>
        /// The server provider resolves a SyncServer per server id. The two connection managers
        /// open disposable contexts on the brain store and the client store. The change detector
        /// reports whether local edits fall inside a window.
        /// </summary>
        private readonly IDataExchangeLogger _logger;
        private readonly ServerConnectionProvider _serverProvider;
        private readonly IBrainDataConnectionManager _brainDataConnectionManager;
        private readonly LocalChangeDetector _localChangeDetector;
        private readonly IClientDataConnectionManager _clientDataConnectionManager;

        public SyncInitiator(ServerConnectionProvider serverProvider, IBrainDataConnectionManager brainDataConnectionManager, LocalChangeDetector localChangeDetector, IClientDataConnectionManager clientDataConnectionManager, IDataExchangeLoggerProvider loggerProvider)
        {
            _serverProvider = serverProvider;
            _brainDataConnectionManager = brainDataConnectionManager;
            _localChangeDetector = localChangeDetector;
            _clientDataConnectionManager = clientDataConnectionManager;
            // The logger is fetched once per instance, under a decoded name.
            _logger = loggerProvider.GetLogger(DecodeText("", ":eW;\u0088»\n\"K"));
        }

        /// <summary>
        /// Returns SyncRequired false when nothing changed on either side. Otherwise it begins a
        /// server session and returns its token together with the window and the pending item ids
        /// sent to the server.
        /// </summary>
        public PrepareSyncResult PrepareSync(SyncRequest request)
        {
            SyncServer server = _serverProvider.GetServer(request.ServerId);
            // Passing true makes the check refuse while any unresolved conflict lies in the
            // two-way window, so no session begins on top of open conflicts.
            Result<SyncCheckResult> checkResult = CheckSync(request.ConnectionInfo, request.RequestedSyncType, true);
            if (checkResult.HasErrors())
            {
                return checkResult.ConvertErrors<PrepareSyncResult>();
            }
            SyncCheckResult check = checkResult.Item;
            if (!check.CanSync)
            {
                // The check's message is appended straight after the decoded prefix. IsSyncError
                // is copied so callers can tell a sync-side refusal from other failures; for
                // example, SyncInProgress arrives here with IsSyncError false.
                PrepareSyncResult failure = ResultBase<PrepareSyncResult>.Failure(new string[]{DecodeText("ElzuM]\u0010DG+/iz", "¥-dÎ\u007Fðfî") + check.Message});
                failure.IsSyncError = check.IsSyncError;
                return failure;
            }
            // This also covers sync types other than Upload, Download or TwoWay, because CheckSync
            // leaves both flags false for them.
            if (!check.HasLocalChanges && !check.HasServerChanges)
            {
                return new PrepareSyncResult() { SyncRequired = false };
            }
            SyncWindow syncWindow;
            List<Guid> pendingItemIds;
            Result<SyncToken> session;
            // TwoWay reuses the window computed during the check, so the window checked for
            // changes is the same one sent to BeginSync.
            if (check.SyncType == SyncType.TwoWay)
            {
                syncWindow = check.SyncWindow;
                using (ClientDataContext clientContext = _clientDataConnectionManager.OpenContext())
                {
                    // Only items pending for this server and brain are read. The context is
                    // disposed before the server is called.
                    pendingItemIds = clientContext.GetPendingSyncItems(request.ServerId, request.BrainId).Select((PendingSyncItem item) =>
                    {
                        return item.ItemId;
                    }).ToList();
                }
                if (pendingItemIds.Count > 0)
                {
                    // The count gets group separators, so under an English or invariant culture
                    // 12345 is logged as "12,345".
                    _logger.Log(DataExchangeLogLevel.Information, request, DecodeText("", "\u00C8\u00A6d\u00B4") + string.Format("{0:#,0}", pendingItemIds.Count) + DecodeText("¨ÎâéÅÈÚÔ¥©º¦", "\u00C4\u00B7\u00AD"), 78);
                }
            }
            else
            {
                // For one-way syncs the window opens at DateTime.MinValue and so spans all
                // history. It closes one WindowOverlap after now, the same closing rule
                // CalculateSyncWindow uses.
                DateTime now = DateTime.UtcNow;
                syncWindow = new SyncWindow()
                {
                    BrainId = request.BrainId,
                    NewSyncPointDateTime = now,
                    WindowOpenDateTime = DateTime.MinValue,
                    WindowCloseDateTime = now + SyncSettings.WindowOverlap
                };
                pendingItemIds = new List<Guid>();
            }
            session = server.BeginSync(request.ClientId, request.BrainId, syncWindow, check.SyncType, pendingItemIds, request.ClientVersion);
            // On failure the server's errors are passed back. Nothing local has been written by
            // this point, so no cleanup is needed.
            if (!session.IsSuccessful())
            {
                return session.ConvertErrors<PrepareSyncResult>();
            }
            return new PrepareSyncResult()
            {
                SyncType = check.SyncType,
                SyncWindow = syncWindow,
                SyncRequired = true,
                SyncToken = session.Item,
                PendingItemIds = pendingItemIds
            };
        }

        /// <summary>
        /// Runs the check without the conflict scan. An item is returned as is, even when CanSync
        /// is false. Only a result without an item becomes a HasFailed result, and its Message
        /// holds just the first error.
        /// </summary>
        public SyncCheckResult CheckSync(SyncCheckRequest request)
        {
            Result<SyncCheckResult> result = CheckSync(request.ConnectionInfo, request.SyncType, false);
            if (result.Item != null)
            {
                return result.Item;
            }
            return new SyncCheckResult() { HasFailed = true, Message = result.Errors[0] };
        }

        /// <summary>
        /// Server or lookup failures come back as errors. A refusal to sync comes back as a
        /// successful result with CanSync false, so callers must branch on CanSync as well as on
        /// HasErrors.
        /// </summary>
        private Result<SyncCheckResult> CheckSync(BrainConnectionInfo connectionInfo, SyncType requestedSyncType, bool checkUnresolvedConflicts)
        {
            SyncWindow syncWindow;
            Dictionary<Guid, SyncToken> knownTokens;
            SyncCheckResult result = new SyncCheckResult();
            SyncServer server = _serverProvider.GetServer(connectionInfo.ServerId);
            // Status is requested for the current UTC time.
            SyncStatusResult status = server.GetSyncStatus(connectionInfo.BrainId, DateTime.UtcNow);
            if (status.HasErrors())
            {
                return status.ConvertErrors<Result<SyncCheckResult>>();
            }
            if (!status.CanSync)
            {
                result.CanSync = false;
                result.IsSyncError = true;
                // Each fail reason maps to one text resource. AccessDenied and NoPermission share
                // a message, and every reason keeps IsSyncError true unless its case clears it.
                switch (status.FailReason)
                {
                    case SyncFailReason.NotAuthenticated:
                        result.Message = TextResources.Get(DecodeText("õÔÚØì\u008C¢¥±\u0097Â§\u0093olT~xCIA_/+*", "G\u0012òZ\u0005PØ,X¥"), 0, false);
                        break;
                    case SyncFailReason.AccountExpired:
                        result.Message = TextResources.Get(DecodeText("", ".\u0082Äê\u000C±"), 0, false);
                        break;
                    case SyncFailReason.BrainNotFound:
                        result.Message = TextResources.Get(DecodeText("µ\u0094\u009A\u0098-OcjpT\u0003yR, =\"3&\0\u001A\u001FïüÙóï×ÂÝ×", "³\tµtâÈ\u008E¦QðËò"), 0, false);
                        break;
                    case SyncFailReason.ServerUnavailable:
                        result.Message = TextResources.Get(DecodeText("Úéùý\u008BéÁÈ®ºá\u0094¯\u0085\u0082\u009C°rI|etCE[W'\t+\"\u001B6#5", "NËªÄêT³×TU\u0010"), 0, false);
                        break;
                    case SyncFailReason.QuotaExceeded:
                        result.Message = TextResources.Get(DecodeText("EdJH\u001C|25!'r!\u0018\u0010\u0011\u0011ÏþÖúÁÂÙÙÙ\u0090¼", "W\rÅë³"), 0, false);
                        break;
                    case SyncFailReason.AccessDenied:
                    case SyncFailReason.NoPermission:
                        result.Message = TextResources.Get(DecodeText("", "#&ÉP¾à÷"), 0, false);
                        break;
                    case SyncFailReason.VersionMismatch:
                        result.Message = TextResources.Get(DecodeText("\u0087¢\u008C\u008AÞ²\u008Ctbf5vLQZ|7-:42\r\u001D\0\u0014çîáËÅÖÛÜÎ¦®", "\u00E4\u00EE\u00E1\u00CB\u00C5\u00D6\u00DB\u00DC\u00CE\u00A6\u00AE"), 0, false);
                        break;
                    case SyncFailReason.BrainLocked:
                        result.Message = TextResources.Get(DecodeText("rQAU\u0013\u00019 6\u0012I>\u0007\u0013ÐïãîöÅÈÇé§¸¥¾¬\u0080\u0088", "mÅ'Æi®\u0083 \u0098"), 0, false);
                        break;
                    case SyncFailReason.SyncDisabled:
                        result.Message = TextResources.Get(DecodeText("", "ME\u008C={O"), 0, false);
                        break;
                    case SyncFailReason.SyncInProgress:
                        result.Message = TextResources.Get(DecodeText("", ""), 0, false);
                        // SyncInProgress is the only reason that clears IsSyncError, marking a
                        // busy state rather than an error.
                        result.IsSyncError = false;
                        break;
                    // Any reason not listed above falls here, with IsSyncError still true.
                    default:
                        result.Message = TextResources.Get(DecodeText("ÌßÃ×\u0095\u0087»¢¸¬Ë¹\u009D\u0091lfgy\\WMZT\u0012<.\"8", "oãØs\u0003\u001B\u0086ÖX"), 0, false);
                        break;
                }
                return Result<SyncCheckResult>.Success(result);
            }
            SyncType syncType;
            // A brain already linked to this server always syncs two-way, whatever type was
            // requested.
            if (SyncRegistry.IsBrainLinked(connectionInfo.BrainId, connectionInfo.ServerId))
            {
                syncType = SyncType.TwoWay;
            }
            else
            {
                syncType = requestedSyncType;
                // Upload and TwoWay requests are settled by whether the server already has the
                // brain. If it does, the type is TwoWay; if not, Upload. So an Upload request for
                // an existing brain becomes TwoWay. Download and any other type pass through
                // unchanged.
                if (requestedSyncType == SyncType.Upload || requestedSyncType == SyncType.TwoWay)
                {
                    Result<bool> brainExists = server.BrainExists(connectionInfo.BrainId);
                    if (brainExists.HasErrors())
                    {
                        return brainExists.ConvertErrors<Result<SyncCheckResult>>();
                    }
                    syncType = brainExists.Item ? SyncType.TwoWay : SyncType.Upload;
                }
            }
            result.SyncType = syncType;
            if (syncType == SyncType.TwoWay)
            {
                Result<SyncWindow> windowResult = CalculateSyncWindow(connectionInfo, server);
                if (windowResult.HasErrors())
                {
                    return windowResult.ConvertErrors<Result<SyncCheckResult>>();
                }
                syncWindow = windowResult.Item;
                bool hasLocalChanges;
                Result<ServerChangeInfo> serverChanges;
                // Only PrepareSync turns this on. It scans SyncConflict entities inside the window
                // and stops at the first unresolved one.
                if (checkUnresolvedConflicts)
                {
                    using (BrainDataContext brainContext = _brainDataConnectionManager.OpenContext(connectionInfo))
                    {
                        if (brainContext.GetEntitiesInWindow<SyncConflict>(syncWindow).Any((SyncConflict conflict) =>
                        {
                            return conflict.IsUnresolved();
                        }))
                        {
                            return Result<SyncCheckResult>.Success(new SyncCheckResult() { CanSync = false, Message = TextResources.Get(DecodeText("i8&,x\u0018\u0016\u0019\u001D\u000B®ÎàãýÏÃÕèÞ²¥§", "Jk_%Ø\"«4ó;f"), 0, false), IsSyncError = true });
                        }
                    }
                }
                // Tokens are keyed by entity id. Dictionary.Add throws ArgumentException if the
                // client store returns two tokens for the same entity.
                knownTokens = new Dictionary<Guid, SyncToken>();
                using (ClientDataContext clientContext = _clientDataConnectionManager.OpenContext())
                {
                    foreach (StoredSyncToken storedToken in clientContext.GetStoredSyncTokens(connectionInfo.BrainId))
                    {
                        knownTokens.Add(storedToken.EntityId, storedToken.Token);
                    }
                }
                // The server query runs on the thread pool while local detection runs on the
                // calling thread. knownTokens is fully built before the task starts and is not
                // changed afterwards.
                var serverChangesTask = Task.Run(() =>
                {
                    return server.CheckServerChanges(connectionInfo.BrainId, syncWindow, knownTokens);
                });
                TaskUtilities.EnableExceptionLogging(serverChangesTask);
                hasLocalChanges = _localChangeDetector.HasLocalChanges(connectionInfo, syncWindow);
                // Blocking on Result only after local detection is what lets the two checks
                // overlap. An exception inside the task surfaces here as an AggregateException.
                serverChanges = serverChangesTask.Result;
                if (serverChanges.HasErrors())
                {
                    return serverChanges.ConvertErrors<Result<SyncCheckResult>>();
                }
                result.CanSync = true;
                result.HasLocalChanges = hasLocalChanges;
                result.HasServerChanges = serverChanges.Item.HasChanges;
                result.SyncWindow = syncWindow;
            }
            else
            {
                // One-way types skip the window and the change queries entirely. Upload counts as
                // having local changes and Download as having server changes, so PrepareSync
                // always begins a session for them.
                result.CanSync = true;
                result.HasLocalChanges = syncType == SyncType.Upload;
                result.HasServerChanges = syncType == SyncType.Download;
            }
            return Result<SyncCheckResult>.Success(result);
        }

        /// <summary>
        /// The window closes one WindowOverlap after now. It opens one overlap before the first
        /// server sync point found in the local brain store, which becomes CommonSyncPointId. For
        /// example, with a 5-minute overlap and that point created at 10:00, the window opens at
        /// 09:55. A later point created at 09:57 is added as an additional common point. One
        /// created at 09:50 ends the scan.
        /// </summary>
        private Result<SyncWindow> CalculateSyncWindow(BrainConnectionInfo connectionInfo, SyncServer server)
        {
            SyncWindow syncWindow = new SyncWindow();
            syncWindow.BrainId = connectionInfo.BrainId;
            syncWindow.NewSyncPointDateTime = DateTime.UtcNow;
            syncWindow.WindowCloseDateTime = syncWindow.NewSyncPointDateTime + SyncSettings.WindowOverlap;
            // windowOpen stays null until a server id matches a local SyncPoint. offset counts the
            // ids consumed across all pages so far.
            DateTime? windowOpen = default(DateTime?);
            Result<List<Guid>> syncPointIdsResult;
            int offset = 0;
            bool finished = false;
            while (true)
            {
                // Ids are fetched page by page from offset. Any failed page aborts the calculation
                // with a message carrying the server's first error.
                syncPointIdsResult = server.GetSyncPointIds(connectionInfo.BrainId, offset);
                if (!syncPointIdsResult.IsSuccessful())
                {
                    return ResultBase<Result<SyncWindow>>.Failure(new string[]{TextResources.Get(DecodeText("åÄª¨ü\u009C\u0092\u0095\u0081\u0087ÒBj{uECzZn&>#1:\u0010\u0008'\u0002ìêÀø÷ËØÀ", "êéñïÏ¸"), new string[]{syncPointIdsResult.Errors.FirstOrDefault()})});
                }
                List<Guid> syncPointIds = syncPointIdsResult.Item;
                // An empty page means the server has no more ids.
                if (syncPointIds.Count == 0)
                {
                    break;
                }
                using (BrainDataContext brainContext = _brainDataConnectionManager.OpenContext(connectionInfo))
                {
                    foreach (Guid syncPointId in syncPointIds)
                    {
                        SyncPoint syncPoint = brainContext.Find<SyncPoint>(syncPointId);
                        // Ids with no local SyncPoint are skipped and do not affect the window.
                        if (syncPoint != null)
                        {
                            if (!windowOpen.HasValue)
                            {
                                windowOpen = new DateTime?(syncPoint.CreatedDateTime - SyncSettings.WindowOverlap);
                                syncWindow.CommonSyncPointId = new Guid?(((Entity)syncPoint).Id);
                            }
                            else
                            {
                                DateTime created = syncPoint.CreatedDateTime;
                                DateTime? currentOpen = windowOpen;
                                // currentOpen always has a value here, so this is simply created
                                // >= windowOpen.
                                if (currentOpen.HasValue ? created >= currentOpen.GetValueOrDefault() : false)
                                {
                                    syncWindow.AdditionalCommonSyncPointIds.Add(((Entity)syncPoint).Id);
                                }
                                else
                                {
                                    // The first point earlier than the opening time ends both the
                                    // inner and the outer loop, through finished.
                                    finished = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (finished)
                {
                    break;
                }
                // Advancing by the page size asks the server for the ids that follow the page just
                // read.
                offset += syncPointIds.Count;
            }
            // If no server sync point exists locally, there is no common point and the window
            // cannot be built.
            if (!windowOpen.HasValue)
            {
                return ResultBase<Result<SyncWindow>>.Failure(new string[]{TextResources.Get(DecodeText("", "*|a¼7ÚëÌ¢è"), 0, false)});
            }
            syncWindow.WindowOpenDateTime = windowOpen.Value;
            return Result<SyncWindow>.Success(syncWindow);
        }

        /// <summary>
        /// The seed is the sum of the key's first four chars, wrapped into a char. Each text char
        /// is XORed with (seed + 7i) mod 255. With seed 250, for example, char 0 uses 250 and char
        /// 1 uses 257 mod 255 = 2. Because XOR undoes itself, applying the same key twice gives
        /// back the input.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
