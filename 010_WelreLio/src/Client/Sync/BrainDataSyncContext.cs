/*
 * Decides whether and how a brain can be synchronized with its server, then runs the exchange.
 * Synchronize first calls the private ComparePrerequisites with conflict checking on. That call
 * checks server availability, settles the sync direction and, for two-way sync, builds a time
 * window from sync points both sides know. It then compares change state. The public
 * ComparePrerequisites runs the same check without the conflict scan and turns a failed result
 * into an error response. DecodeText turns every literal message, resource key and logger name
 * back into text at run time.
 */
namespace WelreLio.Client.Sync
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using WelreLio.Client.Data;
    using WelreLio.Client.Model;
    using WelreLio.Client.Server;
    using WelreLio.Core;
    using WelreLio.Core.Data;
    using WelreLio.Core.Model;
    using WelreLio.Core.Results;
    using WelreLio.Core.Sync;
    using WelreLio.Diagnostics;

    /// <summary>
    /// Holds no per-sync state: each call reads the server connection, local databases and stored
    /// sync records afresh through the injected services.
    /// </summary>
    public sealed class BrainDataSyncContext
    {
        private readonly IDataExchangeLogger _logger;
        private readonly IClientLogic _clientLogic;
        private readonly IBrainDataConnectionManager _brainDataConnectionManager;
        private readonly IBrainRequests _brainRequests;
        private readonly IClientDataConnectionManager _clientDataConnectionManager;
        private readonly SyncRecordStore _syncRecordStore;

        public BrainDataSyncContext(
            IClientLogic clientLogic,
            IBrainDataConnectionManager brainDataConnectionManager,
            IBrainRequests brainRequests,
            IClientDataConnectionManager clientDataConnectionManager,
            IDataExchangeLoggerProvider loggerProvider,
            SyncRecordStore syncRecordStore)
        {
            this._clientLogic = clientLogic;
            this._brainDataConnectionManager = brainDataConnectionManager;
            this._brainRequests = brainRequests;
            this._clientDataConnectionManager = clientDataConnectionManager;
            this._syncRecordStore = syncRecordStore;
            // The logger is created once per context, so every log entry from Synchronize shares
            // one connection logger.
            this._logger = loggerProvider.CreateConnectionLogger(DecodeText("GrDj]WT*e\u00115\t\u0002\0\u0001RÐóÿû±õÔÚØ\u008C¬·¸ª\u008C\u008D\u0087\u0095p", "v\u0001§óuÏ¿ñ\u0013©"));
        }

        /// <summary>
        /// Returns a failed response when the prerequisite check fails or forbids syncing. It
        /// returns a response with DataExchanged false, without contacting the exchange, when
        /// neither side has changes. Otherwise it returns the server's resulting sync record
        /// together with the line IDs that were uploaded.
        /// </summary>
        public SyncExchangeResponse Synchronize(SyncExchangeRequest exchangeRequest)
        {
            var server = this._clientLogic.GetServerConnection(exchangeRequest.ServerId);
            // Passing true makes the prerequisite check also reject a two-way sync while the local
            // window still holds unresolved conflicts.
            var prerequisitesResult = this.ComparePrerequisites(exchangeRequest.Brain, exchangeRequest.Direction, true);
            if (prerequisitesResult.HasFailed())
            {
                return prerequisitesResult.GetFailResultFromOtherResult<SyncExchangeResponse>();
            }

            var syncData = prerequisitesResult.Item;
            if (!syncData.CanSync)
            {
                // The decoded prefix is joined to the prerequisite message, and ShowMessage is
                // copied so the caller decides display the same way as for a plain prerequisite
                // check.
                var failedResponse = SyncExchangeResponse.Fail(new[] { DecodeText("", "Yõ9ÑâK7Ð") + syncData.Message });
                failedResponse.ShowMessage = syncData.ShowMessage;
                return failedResponse;
            }

            if (!syncData.HasOutgoingChanges && !syncData.HasIncomingChanges)
            {
                return new SyncExchangeResponse { DataExchanged = false };
            }

            SyncPointRequest syncPointRequest;
            List<Guid> unsyncedLinesIDs;
            // Only the two-way path carries a SyncPointRequest from the prerequisite check,
            // because FetchSyncPointWindow is only run for that direction.
            if (syncData.Direction == SyncDirection.TwoWay)
            {
                syncPointRequest = syncData.SyncPointRequest;
                using (var clientConnection = this._clientDataConnectionManager.OpenConnection())
                {
                    // The client connection is disposed before the exchange starts. Only the line
                    // IDs are kept, and they are sent to the server and echoed back as
                    // UploadedLineIds.
                    unsyncedLinesIDs = clientConnection.GetUnSyncedLines(exchangeRequest.ServerId, exchangeRequest.BrainId).Select(l => l.LineId).ToList();
                }

                if (unsyncedLinesIDs.Count > 0)
                {
                    var message = string.Concat(DecodeText("", "~ù½\u0013\u0086ÝÒC×"), $"{unsyncedLinesIDs.Count:#,0}", DecodeText("T:öýñôöÈÉÝÎ²", ""));
                    this._logger.Log(LogCategory.Information, exchangeRequest, message, 80);
                }
            }
            else
            {
                // One-way syncs have no common sync point, so the window opens at
                // DateTime.MinValue and covers everything up to one SyncWindowSpan past now.
                var now = DateTime.UtcNow;
                syncPointRequest = new SyncPointRequest
                {
                    BrainId = exchangeRequest.BrainId,
                    NewSyncPointDateTime = now,
                    WindowOpenDateTime = DateTime.MinValue,
                    WindowCloseDateTime = now + SyncConstants.SyncWindowSpan,
                };
                // An empty list, not null, is passed on, so UploadedLineIds in the response is
                // always a list.
                unsyncedLinesIDs = new List<Guid>();
            }

            var exchangeResult = server.ExchangeChanges(exchangeRequest.SessionId, exchangeRequest.BrainId, syncPointRequest, syncData.Direction, unsyncedLinesIDs, exchangeRequest.Options);
            if (!exchangeResult.HasSucceeded())
            {
                return exchangeResult.GetFailResultFromOtherResult<SyncExchangeResponse>();
            }

            return new SyncExchangeResponse
            {
                Direction = syncData.Direction,
                SyncPointRequest = syncPointRequest,
                DataExchanged = true,
                SyncRecord = exchangeResult.Item,
                UploadedLineIds = unsyncedLinesIDs,
            };
        }

        /// <summary>
        /// Runs without the conflict scan. A non-null Item is returned as is, even when it reports
        /// CanSync false. A missing Item becomes an error response carrying only the first error
        /// text.
        /// </summary>
        public ComparePrerequisitesResponse ComparePrerequisites(CompareStateForPrerequisitesRequest prerequisitesRequest)
        {
            var compareResult = this.ComparePrerequisites(prerequisitesRequest.Brain, prerequisitesRequest.Direction, false);
            if (compareResult.Item != null)
            {
                return compareResult.Item;
            }

            return new ComparePrerequisitesResponse { HasError = true, Message = compareResult.Errors[0] };
        }

        /// <summary>
        /// Returns success with CanSync false, rather than a failure, when the server reports sync
        /// as unavailable. Failures are reserved for calls that could not be completed. For two-way
        /// sync the response also carries the computed window and both change flags.
        /// </summary>
        private BrainResult<ComparePrerequisitesResponse> ComparePrerequisites(BrainDescriptor brain, SyncDirection requestedDirection, bool checkConflicts)
        {
            var response = new ComparePrerequisitesResponse();
            var server = this._clientLogic.GetServerConnection(brain.ServerId);
            var availabilityResult = server.CheckSyncAvailability(brain.BrainId, DateTime.UtcNow);
            if (availabilityResult.HasFailed())
            {
                return availabilityResult.GetFailResultFromOtherResult<BrainResult<ComparePrerequisitesResponse>>();
            }

            if (!availabilityResult.CanSync)
            {
                response.CanSync = false;
                response.ShowMessage = true;
                // Each fail reason maps to its own translated message. NoPermission and
                // ReadOnlyAccess share one message, and unknown reasons fall to the default
                // message.
                switch (availabilityResult.FailReason)
                {
                    case SyncFailReason.NotSignedIn:
                        response.Message = TextResources.Translate(DecodeText("cNP&b\u0016(\u0013\u0007\u001DX)íæ÷ÝÉÁÈÐÎ¦¤²½", "òéùYqé\u009Fì"), 0, false);
                        break;
                    case SyncFailReason.ServerUnavailable:
                        response.Message = TextResources.Translate(DecodeText("àÃ¯«á\u0093¯\u0096\u0084\u0080×TfnciLD@P:\"*", "zãúZh¢\u0083"), 0, false);
                        break;
                    case SyncFailReason.BrainNotFound:
                        response.Message = TextResources.Translate(DecodeText("", "<q:_"), 0, false);
                        break;
                    case SyncFailReason.VersionMismatch:
                        response.Message = TextResources.Translate(DecodeText("×òüú\u008EâÜÇÓ±ä\u0093ª¾\u008F\u0083½\u0088BybqxHDZ\\\u000C,'\u0010\u000B,(", "gO'¦Ù\u0005gý"), 0, false);
                        break;
                    case SyncFailReason.BrainLocked:
                        response.Message = TextResources.Translate(DecodeText("õÔÚØì\u008C¢¥±\u0097Â±\u0088c`~^mgMPQ(&(\u0003-", "¥îgªµÑß½\u000F"), 0, false);
                        break;
                    case SyncFailReason.NoPermission:
                    case SyncFailReason.ReadOnlyAccess:
                        response.Message = TextResources.Translate(DecodeText("©{gs9M@^E_3\u0001<\u0006/\u0001\u001B\u0013\u000Bééé", "\u000BNf;s~E¥\n\u008A\u0014Õ"), 0, false);
                        break;
                    case SyncFailReason.SubscriptionExpired:
                        response.Message = TextResources.Translate(DecodeText("<\u000F\u0013ç¥×ëÒÈÜ\u009Bè¦«¼\u009A\u00AD\u0087\u0084\u009A¨fxgq|C^f^3<9%;\u0001", "+ò\u008CÄ/÷+)÷ª.-È"), 0, false);
                        break;
                    case SyncFailReason.SyncDisabled:
                        response.Message = TextResources.Translate(DecodeText("", "@¦³\u0097öIÑ)"), 0, false);
                        break;
                    case SyncFailReason.StorageFull:
                        response.Message = TextResources.Translate(DecodeText("ãÎÐ¦â\u0096¨\u0093\u0087\u009DØ®|bpHD[[DT'?;6\u000E", ""), 0, false);
                        break;
                    case SyncFailReason.SyncInProgress:
                        response.Message = TextResources.Translate(DecodeText("\u001E-5\u0001G5\u0005\u000Cêþ½ÉØÆÌåØ¶½»º\u0085\u0094»\u009B\u009Drj{uAEBP", "Ù\u00016<b5køU"), 0, false);
                        // A sync already in progress is reported as not possible but kept silent,
                        // unlike every other reason.
                        response.ShowMessage = false;
                        break;
                    default:
                        response.Message = TextResources.Translate(DecodeText("EdJH\u001C|25!'r6\u0004\u001A\u0016\u0010ñãÖéÃÀÞäÊ¤¸¶", ""), 0, false);
                        break;
                }

                return BrainResult<ComparePrerequisitesResponse>.Success(response);
            }

            SyncDirection direction;
            // A brain flagged for full sync is always forced to two-way, whatever direction was
            // requested.
            if (BrainSyncSettings.RequiresFullSync(brain.BrainId, brain.ServerId))
            {
                direction = SyncDirection.TwoWay;
            }
            else
            {
                direction = requestedDirection;
                // An upload or two-way request is settled by whether the brain already exists on
                // the server. An existing brain becomes two-way and a new one becomes upload-only.
                // Any other requested direction is kept unchanged.
                if (requestedDirection == SyncDirection.UploadOnly || requestedDirection == SyncDirection.TwoWay)
                {
                    var brainExistsResult = server.BrainExists(brain.BrainId);
                    if (brainExistsResult.HasFailed())
                    {
                        return brainExistsResult.GetFailResultFromOtherResult<BrainResult<ComparePrerequisitesResponse>>();
                    }

                    direction = brainExistsResult.Item ? SyncDirection.TwoWay : SyncDirection.UploadOnly;
                }
            }

            response.Direction = direction;
            // One-way syncs skip the window and comparison. The change flags are set from the
            // direction alone: upload-only reports outgoing changes and download-only reports
            // incoming ones.
            if (direction != SyncDirection.TwoWay)
            {
                response.CanSync = true;
                response.HasOutgoingChanges = direction == SyncDirection.UploadOnly;
                response.HasIncomingChanges = direction == SyncDirection.DownloadOnly;
                return BrainResult<ComparePrerequisitesResponse>.Success(response);
            }

            var syncPointWindowResult = this.FetchSyncPointWindow(brain, server);
            if (syncPointWindowResult.HasFailed())
            {
                return syncPointWindowResult.GetFailResultFromOtherResult<BrainResult<ComparePrerequisitesResponse>>();
            }

            var syncPointRequest = syncPointWindowResult.Item;
            if (checkConflicts)
            {
                using (var brainConnection = this._brainDataConnectionManager.OpenConnection(brain))
                {
                    if (brainConnection.GetChangesInWindow<SyncConflict>(syncPointRequest).Any(c => c.IsUnresolved()))
                    {
                        return BrainResult<ComparePrerequisitesResponse>.Success(new ComparePrerequisitesResponse
                        {
                            CanSync = false,
                            Message = TextResources.Translate(DecodeText("", "Ô@\u00061)&;À«"), 0, false),
                            ShowMessage = true,
                        });
                    }
                }
            }

            // Dictionary.Add throws ArgumentException if the store yields the same RecordId twice.
            var syncRecords = new Dictionary<Guid, SyncRecord>();
            foreach (var storedRecord in this._syncRecordStore.GetSyncRecords(brain.BrainId))
            {
                syncRecords.Add(storedRecord.RecordId, storedRecord.Record);
            }

            // The server comparison runs on the thread pool while the local outgoing-change check
            // runs on this thread. The two then meet at compareTask.Result, which blocks and
            // rethrows any task exception wrapped in an AggregateException.
            var compareTask = Task.Run(() => server.CompareSyncRecords(brain.BrainId, syncPointRequest, syncRecords));
            BrainConsoleWrapper.EnableExceptionLogging(compareTask);

            var hasOutgoingChanges = this._brainRequests.HasOutgoingChanges(brain, syncPointRequest);
            var compareResult = compareTask.Result;
            if (compareResult.HasFailed())
            {
                return compareResult.GetFailResultFromOtherResult<BrainResult<ComparePrerequisitesResponse>>();
            }

            response.CanSync = true;
            response.HasOutgoingChanges = hasOutgoingChanges;
            response.HasIncomingChanges = compareResult.Item.HasIncomingChanges;
            response.SyncPointRequest = syncPointRequest;
            return BrainResult<ComparePrerequisitesResponse>.Success(response);
        }

        /// <summary>
        /// Builds the window for a two-way sync. The new sync point is stamped now and the window
        /// closes one SyncWindowSpan later. The window opens one SyncWindowSpan before the first
        /// server sync point that also exists locally. It fails when no such shared sync point is
        /// found.
        /// </summary>
        private BrainResult<SyncPointRequest> FetchSyncPointWindow(BrainDescriptor brain, BrainServerConnection server)
        {
            var syncPointRequest = new SyncPointRequest();
            syncPointRequest.BrainId = brain.BrainId;
            syncPointRequest.NewSyncPointDateTime = DateTime.UtcNow;
            syncPointRequest.WindowCloseDateTime = syncPointRequest.NewSyncPointDateTime + SyncConstants.SyncWindowSpan;

            DateTime? windowOpenDateTime = null;
            var offset = 0;
            var olderSyncPointFound = false;
            // Pages through the server's sync point IDs, advancing the offset by each page's size,
            // until a page comes back empty or an older sync point ends the scan.
            while (true)
            {
                var syncPointIdsResult = server.GetSyncPointIds(brain.BrainId, offset);
                if (!syncPointIdsResult.HasSucceeded())
                {
                    var error = TextResources.Translate(DecodeText("", ""), new[] { syncPointIdsResult.Errors.FirstOrDefault() });
                    return BrainResult<SyncPointRequest>.Fail(new[] { error });
                }

                var syncPointIds = syncPointIdsResult.Item;
                if (syncPointIds.Count == 0)
                {
                    break;
                }

                // A local brain connection is opened and disposed for each page, not held across
                // server calls.
                using (var brainConnection = this._brainDataConnectionManager.OpenConnection(brain))
                {
                    foreach (var syncPointId in syncPointIds)
                    {
                        var syncPoint = brainConnection.Get<SyncPoint>(syncPointId);
                        if (syncPoint is null)
                        {
                            // IDs unknown to the local brain are skipped, so the common sync point
                            // is the first one both sides have.
                            continue;
                        }

                        // For example, with a 10-minute span and a first shared point created at
                        // 12:00, the window opens at 11:50. A later shared point from 11:55 is
                        // added as an additional common point. One from 11:40 stops the whole
                        // scan.
                        if (!windowOpenDateTime.HasValue)
                        {
                            windowOpenDateTime = syncPoint.CreatedDateTime - SyncConstants.SyncWindowSpan;
                            syncPointRequest.CommonSyncPointId = syncPoint.Id;
                        }
                        else if (syncPoint.CreatedDateTime >= windowOpenDateTime.Value)
                        {
                            syncPointRequest.AdditionalCommonSyncPointIds.Add(syncPoint.Id);
                        }
                        else
                        {
                            olderSyncPointFound = true;
                            // This break only leaves the inner loop; the flag checked below is
                            // what also ends the paging.
                            break;
                        }
                    }
                }

                if (olderSyncPointFound)
                {
                    break;
                }

                offset += syncPointIds.Count;
            }

            if (!windowOpenDateTime.HasValue)
            {
                return BrainResult<SyncPointRequest>.Fail(new[] { TextResources.Translate(DecodeText("", ""), 0, false) });
            }

            syncPointRequest.WindowOpenDateTime = windowOpenDateTime.Value;
            return BrainResult<SyncPointRequest>.Success(syncPointRequest);
        }

        /// <summary>
        /// Reverses a character-wise XOR. The seed is the first four key characters summed and
        /// truncated to a char. Character i is XORed with (seed + 7i) mod 255, for example seed 300
        /// at i = 2 gives 314 mod 255 = 59. Because XOR undoes itself, the same routine also
        /// encodes.
        /// </summary>
        private static string DecodeText(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
