/*
 * Answers a sender's sync request for one brain and, when there is work to do, returns a sync
 * manifest for it. The private SelectFiles asks the client sync manager whether syncing is allowed
 * now, settles the direction and, for two-way sync, builds a window from stored sync points and
 * checks both outgoing changes and incoming selected files. SenderSync runs that selection with
 * the blocking-change check turned on, then passes the window and any pending file ids to
 * BuildSyncManifest. The public SelectFiles overload runs the same selection without that check.
 * The class holds only its injected connection managers, manager provider and logger, so calls
 * share no mutable state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client.Data;
using WelreLio.Client.Data.Entities;
using WelreLio.Client.Managers;
using WelreLio.Core;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Sync;
using WelreLio.Diagnostics;
namespace WelreLio.Client.Sync
{
    public sealed class SyncRequestProcessor
    {
        public SyncRequestProcessor(ClientSyncManagerProvider clientSyncManagerProvider, IBrainDataConnectionManager brainDataConnectionManager, IBrainDataConnection brainDataConnection, IClientDataConnectionManager clientDataConnectionManager, IDataExchangeLoggerProvider loggerProvider)
        {
            _clientSyncManagerProvider = clientSyncManagerProvider;
            _brainDataConnectionManager = brainDataConnectionManager;
            _brainDataConnection = brainDataConnection;
            _clientDataConnectionManager = clientDataConnectionManager;
            _logger = loggerProvider.GetLogger(DecryptString("", "\u0084Ï\têÒ\u008Aä"));
        }

        private readonly ClientSyncManagerProvider _clientSyncManagerProvider;

        private readonly IBrainDataConnectionManager _brainDataConnectionManager;

        /// <summary>
        /// Used only for HasChangesToSend; other brain reads go through contexts opened from
        /// _brainDataConnectionManager.
        /// </summary>
        private readonly IBrainDataConnection _brainDataConnection;

        private readonly IClientDataConnectionManager _clientDataConnectionManager;

        private readonly IDataExchangeLogger _logger;
        /// <summary>
        /// Each stage returns early: selection errors are passed on as errors, a not-ready
        /// selection becomes an error response, and a selection with nothing to send or receive
        /// gives HasData false with no manifest. Only the remaining case builds a manifest.
        /// </summary>
        public SenderSync_Response SenderSync(SenderSync_Request request)
        {
            ClientSyncManager clientSyncManager = _clientSyncManagerProvider.GetManager(request.ClientId);
            CacheFilter<SearchFiles_Response> selection = SelectFiles(request.Brain, request.Direction, true);
            if (selection.AnyErrors())
            {
                return selection.ToResponse<SenderSync_Response>();
            }
            SearchFiles_Response selectResponse = selection.Item;
            if (!selectResponse.IsReady)
            {
                // The selection's own message is appended to a fixed prefix, and ShowWarning is
                // copied over so the warning flag from SelectFiles reaches the caller.
                SenderSync_Response failed = ResultBase<SenderSync_Response>.FromErrors(new string[] { DecryptString("", "") + selectResponse.ErrorMessage });
                failed.ShowWarning = selectResponse.ShowWarning;
                return failed;
            }
            if (!selectResponse.ShouldSend && !selectResponse.ShouldReceive)
            {
                return new SenderSync_Response(){HasData = false};
            }
            SyncPoints syncWindow;
            List<Guid> pendingFileIds;
            CacheFilter<SyncManifest> manifest = null;
            // Two-way sync reuses the window SelectFiles built from stored sync points and adds
            // the files still pending for this client and brain. Send or Receive gets a new window
            // instead.
            if (selectResponse.Direction == SyncDirection.TwoWay)
            {
                syncWindow = selectResponse.SyncWindow;
                using (ClientDataContext context = _clientDataConnectionManager.OpenContext())
                {
                    // ToList runs the query inside the using block, before the context is
                    // disposed.
                    pendingFileIds = context.GetPendingFiles(request.ClientId, request.BrainId).Select((PendingFile pendingFile) => {
                        return pendingFile.FileId;
                    }).ToList();
                }
                if (pendingFileIds.Count > 0)
                {
                    // The count is formatted with group separators, so 1234 pending files are
                    // logged as "1,234".
                    _logger.Log(DataExchangeLogTypes.EXCHANGE_TRANSACTION, request, DecryptString("", "ê\u008Dhð¯") + string.Format("{0:#,0}", pendingFileIds.Count) + DecryptString("", ""), 78);
                }
            }
            else
            {
                var now = DateTime.UtcNow;
                // Opening at DateTime.MinValue puts every earlier change inside the window. The
                // close time is now plus WindowLength, which matches how CreateSyncWindow sets it.
                syncWindow = new SyncPoints(){BrainId = request.BrainId, NewSyncPointDateTime = now, WindowOpenDateTime = DateTime.MinValue, WindowCloseDateTime = now + SyncSettings.WindowLength};
                pendingFileIds = new List<Guid>();
            }
            manifest = clientSyncManager.BuildSyncManifest(request.SenderInfo, request.BrainId, syncWindow, selectResponse.Direction, pendingFileIds, request.ManifestOptions);
            if (!manifest.Succeeded())
            {
                return manifest.ToResponse<SenderSync_Response>();
            }
            return new SenderSync_Response(){Direction = selectResponse.Direction, SyncWindow = syncWindow, HasData = true, Manifest = manifest.Item, PendingFileIds = pendingFileIds};
        }

        /// <summary>
        /// Not-ready results are also returned as an Item, so they come back as they are with
        /// IsReady false. Only error results have no Item, and those become a Failed response
        /// carrying the first error.
        /// </summary>
        public SearchFiles_Response SelectFiles(BrainRequest request)
        {
            CacheFilter<SearchFiles_Response> selection = SelectFiles(request.Brain, request.Direction, false);
            if (selection.Item != null)
            {
                return selection.Item;
            }
            return new SearchFiles_Response(){Failed = true, ErrorMessage = selection.Errors[0]};
        }

        /// <summary>
        /// checkChanges turns on the scan for blocking changes in the window, and only SenderSync
        /// passes true. The response's IsReady, ShouldSend, ShouldReceive and SyncWindow fields are
        /// set according to the path taken below.
        /// </summary>
        private CacheFilter<SearchFiles_Response> SelectFiles(BrainInfo brain, SyncDirection requestedDirection, bool checkChanges)
        {
            SyncPoints syncWindow;
            Dictionary<Guid, SyncManifest> fileManifests;
            var response = new SearchFiles_Response();
            ClientSyncManager clientSyncManager = _clientSyncManagerProvider.GetManager(brain.ClientId);
            SyncCheckResult check = clientSyncManager.CheckCanSync(brain.BrainId, DateTime.UtcNow);
            if (check.AnyErrors())
            {
                return check.ToResponse<CacheFilter<SearchFiles_Response>>();
            }
            // Each fail reason maps to one localized message with ShowWarning set.
            // BRAIN_RELEASE_IN_PROGRESS is the only case that clears the warning again.
            if (!check.CanSync)
            {
                response.IsReady = false;
                response.ShowWarning = true;
                switch (check.FailReason)
                {
                    case UpdateFailReasons.CLIENT_HAS_PROCESS_LOCK:
                        response.ErrorMessage = Localizer.GetText(DecryptString("", "í/¤(ã9=þ\u0095)8KÓ\u0007\u0080§\u001F^"), 0, false);
                        break;
                    case UpdateFailReasons.CLIENT_IS_IN_SELECT_FILES_WINDOW:
                        response.ErrorMessage = Localizer.GetText(DecryptString("H[GS\u0019{7><(O=\u0001\u0017\u0008ðãýëÉÝËÑ", ""), 0, false);
                        break;
                    case UpdateFailReasons.CLIENT_MISSING_REGISTRATION:
                        response.ErrorMessage = Localizer.GetText(DecryptString("", "\u0084\u001B|\u001BüÝ"), 0, false);
                        break;
                    case UpdateFailReasons.CLIENT_NOT_APPROVED_FOR_THIS_BRAIN:
                        response.ErrorMessage = Localizer.GetText(DecryptString("uTZXl\u000C\"%1\u0017B1\u0008àááßîåØÁÐ§©§»»\u00AD\u008F\u0086¿UNJ", "Ìd\u009CX`\u0084(Rç¦"), 0, false);
                        break;
                    case UpdateFailReasons.CLIENT_SYNC_DISABLED:
                        response.ErrorMessage = Localizer.GetText(DecryptString("", "Zc¦Vä7\u00AD"), 0, false);
                        break;
                    case UpdateFailReasons.NO_SELECTED_FILES:
                    // Having no selected files and having changed selected files share one
                    // message.
                    case UpdateFailReasons.SELECTED_FILES_CHANGED:
                        response.ErrorMessage = Localizer.GetText(DecryptString("\u009B¶¸¾Ê¸\u0097\u008Bwm}_ntYWI!5';;", ""), 0, false);
                        break;
                    case UpdateFailReasons.NO_BRAIN_FOLDERS_EXIST:
                        response.ErrorMessage = Localizer.GetText(DecryptString("ýÌÒ\u00A0ä\u0094ª\u00AD\u0089\u009FÚ¯fk|ZmGDZh';&>=\0\u001F!\u001FðýæäøÀ", "\u0019A_ôPñ\u0019!"), 0, false);
                        break;
                    case UpdateFailReasons.BRAIN_LOCKED:
                        response.ErrorMessage = Localizer.GetText(DecryptString("", "\u000FªIsA-Þ"), 0, false);
                        break;
                    case UpdateFailReasons.BRAIN_SCHEMA_MISMATCH:
                        response.ErrorMessage = Localizer.GetText(DecryptString("¦\u0085jh<\\RUAG\u0012\u00103?;\r\u0003\u001E\0\tëêäþñË", "\u00A0Ö¤ÙpÐ\u001C3²"), 0, false);
                        break;
                    case UpdateFailReasons.BRAIN_RELEASE_IN_PROGRESS:
                        response.ErrorMessage = Localizer.GetText(DecryptString("\u00165=9O-\u001D\u0004\u0012ö¥ÁàÎÄýÐÎµ£²½¬³\u0083\u0095\u008Dbc}y}JH", "Éy¹H"), 0, false);
                        response.ShowWarning = false;
                        break;
                    default:
                        response.ErrorMessage = Localizer.GetText(DecryptString("\u0002!1\u0005C1\tðæâ¹ËËÇÝÕ¶¦\u008D¤¼\u008D\u0085¡\u008D`|j", "îã{\u0003w\u009EÈ"), 0, false);
                        break;
                }
                return CacheFilter<SearchFiles_Response>.FromItem(response);
            }
            SyncDirection direction;
            // A home brain is always synced two-way. For other brains, a request for Send or
            // TwoWay becomes TwoWay only if sync history exists and becomes Send otherwise, while
            // Receive is kept. For example, TwoWay with no history gives Send, so ShouldSend is
            // true and ShouldReceive is false.
            if (BrainIdentity.IsHomeBrain(brain.BrainId, brain.ClientId))
            {
                direction = SyncDirection.TwoWay;
            }
            else
            {
                direction = requestedDirection;
                if (requestedDirection == SyncDirection.Send || requestedDirection == SyncDirection.TwoWay)
                {
                    CacheFilter<bool> history = clientSyncManager.HasSyncHistory(brain.BrainId);
                    if (history.AnyErrors())
                    {
                        return history.ToResponse<CacheFilter<SearchFiles_Response>>();
                    }
                    direction = history.Item ? SyncDirection.TwoWay : SyncDirection.Send;
                }
            }
            response.Direction = direction;
            if (direction == SyncDirection.TwoWay)
            {
                // A window is built only for two-way sync; one-way responses leave SyncWindow
                // unset.
                CacheFilter<SyncPoints> windowResult = CreateSyncWindow(brain, clientSyncManager);
                if (windowResult.AnyErrors())
                {
                    return windowResult.ToResponse<CacheFilter<SearchFiles_Response>>();
                }
                syncWindow = windowResult.Item;
                bool shouldSend;
                CacheFilter<SelectedFilesResult> selectedFiles;
                if (checkChanges)
                {
                    using (BrainDataContext brainContext = _brainDataConnectionManager.OpenContext(brain))
                    {
                        // A single blocking change anywhere in the window makes the brain not
                        // ready, and this is checked before any selected-file work starts.
                        if (brainContext.GetChangesInWindow<ChangeRecord>(syncWindow).Any((ChangeRecord change) => {
                            return change.IsBlocking();
                        }))
                        {
                            return CacheFilter<SearchFiles_Response>.FromItem(new SearchFiles_Response(){IsReady = false, ErrorMessage = Localizer.GetText(DecryptString("", "\u0082\u0092·»Ê+xe/"), 0, false), ShowWarning = true});
                        }
                    }
                }
                // Dictionary.Add throws if GetSelectedFiles returns the same FileId twice. The
                // dictionary is complete before the background task reads it and is not changed
                // afterwards.
                fileManifests = new Dictionary<Guid, SyncManifest>();
                using (ClientDataContext clientContext = _clientDataConnectionManager.OpenContext())
                {
                    foreach (SelectedFile selectedFile in clientContext.GetSelectedFiles(brain.BrainId))
                    {
                        fileManifests.Add(selectedFile.FileId, selectedFile.Manifest);
                    }
                }
                // Evaluating selected files on the thread pool lets it overlap with the
                // HasChangesToSend query on this thread.
                Task<CacheFilter<SelectedFilesResult>> selectionTask = Task.Run(() => {
                    return clientSyncManager.EvaluateSelectedFiles(brain.BrainId, syncWindow, fileManifests);
                });
                TaskLogging.EnableExceptionLogging(selectionTask);
                shouldSend = _brainDataConnection.HasChangesToSend(brain, syncWindow);
                // Result blocks until the evaluation finishes. An exception thrown inside the task
                // comes out here wrapped in an AggregateException.
                selectedFiles = selectionTask.Result;
                if (selectedFiles.AnyErrors())
                {
                    return selectedFiles.ToResponse<CacheFilter<SearchFiles_Response>>();
                }
                response.IsReady = true;
                response.ShouldSend = shouldSend;
                response.ShouldReceive = selectedFiles.Item.HasFilesToReceive;
                response.SyncWindow = syncWindow;
            }
            else
            {
                // One-way sync skips the window and file evaluation, and the two flags come
                // straight from the direction.
                response.IsReady = true;
                response.ShouldSend = direction == SyncDirection.Send;
                response.ShouldReceive = direction == SyncDirection.Receive;
            }
            return CacheFilter<SearchFiles_Response>.FromItem(response);
        }
        /// <summary>
        /// Reads sync point ids page by page from offset 0. The first id that resolves in the brain
        /// becomes CommonSyncPointId, and the window opens WindowLength before its creation time.
        /// Each later point created at or after that opening time is added to
        /// AdditionalCommonSyncPointIds, and the first older point ends the scan. With common point
        /// time T and length L, the window opens at T − L, a point at T − L/2 is added, and a point
        /// at T − 2L stops the scan.
        /// </summary>
        private CacheFilter<SyncPoints> CreateSyncWindow(BrainInfo brain, ClientSyncManager clientSyncManager)
        {
            var syncPoints = new SyncPoints();
            syncPoints.BrainId = brain.BrainId;
            syncPoints.NewSyncPointDateTime = DateTime.UtcNow;
            syncPoints.WindowCloseDateTime = syncPoints.NewSyncPointDateTime + SyncSettings.WindowLength;
            DateTime? windowOpen;
            windowOpen = default(DateTime?);
            CacheFilter<List<Guid>> idsResult;
            int offset = 0;
            bool outsideWindow = false;
            while (true)
            {
                idsResult = clientSyncManager.GetSyncPointIds(brain.BrainId, offset);
                if (!idsResult.Succeeded())
                {
                    return ResultBase<CacheFilter<SyncPoints>>.FromErrors(new string[] { Localizer.GetText(DecryptString("ÌßÃ×\u0095\u0087»¢¸¬Ëª\u0092\u0093nltCqwIGH(-93\u000E\u001D\u0005\u0011)ïîàáï", "AÞõ\u0089uéB~ä-"), new string[] { idsResult.Errors.FirstOrDefault() }) });
                }
                var ids = idsResult.Item;
                if (ids.Count == 0)
                {
                    break;
                }
                // A new brain context is opened for each page. Ids with no matching record are
                // skipped.
                using (BrainDataContext context = _brainDataConnectionManager.OpenContext(brain))
                {
                    foreach (var id in ids)
                    {
                        var syncPoint = context.Find<SyncPointRecord>(id);
                        if (syncPoint != null)
                        {
                            if (!windowOpen.HasValue)
                            {
                                windowOpen = syncPoint.CreatedDateTime - SyncSettings.WindowLength;
                                syncPoints.CommonSyncPointId = syncPoint.Id;
                            }
                            else
                            {
                                if (syncPoint.CreatedDateTime >= windowOpen.Value)
                                {
                                    syncPoints.AdditionalCommonSyncPointIds.Add(syncPoint.Id);
                                }
                                else
                                {
                                    outsideWindow = true;
                                    // This break only leaves the foreach, so outsideWindow is
                                    // needed to stop the outer paging loop.
                                    break;
                                }
                            }
                        }
                    }
                }
                if (outsideWindow)
                {
                    break;
                }
                // Moving the offset by the size of the page just read fetches the next page, and
                // an empty page ends the loop.
                offset += ids.Count;
            }
            // Reached when no id resolved to a sync point, including when the first page is empty.
            if (!windowOpen.HasValue)
            {
                return ResultBase<CacheFilter<SyncPoints>>.FromErrors(new string[] { Localizer.GetText(DecryptString("yHV\\h\u0008&)\r\u001B^9\u0011Æãþ÷ÎÆüÏÓ§\u009B½°\u008E\u0093", "¥óó\u009C\u0007Ü9da×7©\u009C"), 0, false) });
            }
            // The opening time comes from the common sync point and not from the current time. The
            // window therefore runs from that point minus WindowLength to the current time plus
            // WindowLength.
            syncPoints.WindowOpenDateTime = windowOpen.Value;
            return CacheFilter<SyncPoints>.FromItem(syncPoints);
        }
        /// <summary>
        /// key must have at least four characters. Their char codes are summed into a seed, which
        /// wraps at 65536 because it is a char. Each character is XORed with (seed + 7·i) % 255,
        /// because % binds tighter than ^. With a seed of 300, positions 0 and 1 use 45 and 52.
        /// Running the method again with the same key restores the input.
        /// </summary>
        private static string DecryptString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
