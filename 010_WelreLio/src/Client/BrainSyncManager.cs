/*
 * Synchronizes one brain between a local store and the exchange, exports a brain, and turns
 * exchange stages into published progress statuses. SynchronizeBrain builds a SyncJob from either
 * a supplied context or one derived from the accessor's entry in the access list. It runs the
 * exchange while file-system events for that accessor and brain are suppressed, then can re-store
 * changed notes and refresh folder settings before reloading brains and raising an added or synced
 * event. Exchange progress goes through ReportExchangeProgress, which maps each stage to a fixed
 * percentage band, and a finally block saves the sync store unless saving is deferred before
 * publishing a hidden Ended status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.Client.Data;
using WelreLio.Client.Entities;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Model;
using WelreLio.Core.Paths;
using WelreLio.Core.Results;
using WelreLio.Core.Sync;
using WelreLio.Sys.Logging;


namespace WelreLio.Client
{
    public class BrainSyncManager
    {
        readonly ISyncDataStore _syncDataStore;
        readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;
        readonly IFileSystemEventProcessor _fileSystemEventProcessor;
        readonly StatusNotifier _statusNotifier;
        readonly ExchangeRunner _exchangeRunner;
        readonly BrainTransfer _brainTransfer;
        readonly JobPreparer _jobPreparer;
        readonly IClientDataConnectionManager _clientDataConnectionManager;
        readonly IClientLogic _clientLogic;
        readonly NoteContentForAIStorer _noteContentStorer;
        readonly StoreWriterFactory _storeWriterFactory;
        readonly IDataExchangeLogger _exchangeLogger;
        readonly BrainAccessRepository _brainAccessRepository;
        /// <summary>
        /// The logger name is computed once, at type initialization, by passing a literal through
        /// Unscramble.
        /// </summary>
        static readonly ILogger _logger = LogManager.GetLogger(Unscramble("#\u0016àÎáûÈÆ\u0081õÑ\u00AD®¼\u00ADÎ²\u009D\u0090\u008EMfbvRSkML,8%", "%Mô\u0010h÷\u0080è&"));

        public BrainSyncManager(
            ISyncDataStore syncDataStore,
            IBrainFilePathResolverFactory brainFilePathResolverFactory,
            IFileSystemEventProcessor fileSystemEventProcessor,
            StatusNotifier statusNotifier,
            ExchangeRunner exchangeRunner,
            BrainTransfer brainTransfer,
            JobPreparer jobPreparer,
            IClientDataConnectionManager clientDataConnectionManager,
            IClientLogic clientLogic,
            NoteContentForAIStorer noteContentStorer,
            StoreWriterFactory storeWriterFactory,
            IDataExchangeLoggerProvider exchangeLoggerProvider,
            BrainAccessRepository brainAccessRepository)
        {
            _syncDataStore = syncDataStore;
            _brainFilePathResolverFactory = brainFilePathResolverFactory;
            _fileSystemEventProcessor = fileSystemEventProcessor;
            _statusNotifier = statusNotifier;
            _exchangeRunner = exchangeRunner;
            _brainTransfer = brainTransfer;
            _jobPreparer = jobPreparer;
            _clientDataConnectionManager = clientDataConnectionManager;
            _clientLogic = clientLogic;
            _noteContentStorer = noteContentStorer;
            _storeWriterFactory = storeWriterFactory;
            _brainAccessRepository = brainAccessRepository;
            // One exchange logger is created per manager and shared by every job this instance
            // runs.
            _exchangeLogger = exchangeLoggerProvider.CreateLogger(Unscramble("çÒ¤\u008A½·´\u008AÅ±\u0095hmab3qXWK\t*>:.\u0017/\t\u0008\u0010ôù", ""));
        }

        /// <summary>
        /// A null knownContext selects the path for a brain new to this store; a value selects a
        /// resync. The returned list gathers every item reported by the exchange and finish
        /// callbacks. Any exception becomes a failure result; cancellation is the only kind that is
        /// neither logged nor shown. reportProgress is called only while changed notes are stored,
        /// with percents from 81 to 98.
        /// </summary>
        public OperationResult<List<ExchangedItem>> SynchronizeBrain(Guid localStoreId, Guid brainId, Guid accessorId, string accessorName, BrainContext? knownContext, IEnumerable<BrainAccess> brainAccesses, bool processChanges, int pendingChangeCount, CancellationToken? cancellationToken, Action<string, int> reportProgress)
        {
            try
            {
                var startedAt = DateTime.Now;
                BrainContext context;
                if (knownContext.HasValue)
                {
                    context = knownContext.Value;
                }
                else
                {
                    // Single throws when brainAccesses has no entry, or more than one, for
                    // accessorId; the catch below turns that into a failure result.
                    var accessLevel = brainAccesses.Single(access => access.AccessorId == accessorId).AccessType;
                    context = new BrainContext(accessorId, accessorName, brainId, brainId.ToString(), accessLevel, true);
                }

                var job = new SyncJob(localStoreId, accessorId, accessorName, brainId, context);
                SyncToken syncToken = null;
                ExchangeResult exchangeResult;
                var exchangedItems = new List<ExchangedItem>();

                // The suppression lasts only for the exchange and, on the new-brain path, the
                // access inserts; note storing below runs after it has been disposed.
                using (_fileSystemEventProcessor.SuppressEvents(new Tuple<Guid, Guid>(context.AccessorId, context.BrainId)))
                {
                    if (knownContext.HasValue)
                    {
                        // The token created here is also the one carried by the BrainSynced event
                        // raised later.
                        syncToken = SyncToken.ForBrain(brainId);
                        _jobPreparer.Prepare(job, true, true);
                        exchangeResult = _exchangeRunner.Exchange(job, false, syncToken, cancellationToken, ReportExchangeProgress, item => exchangedItems.Add(item));
                    }
                    else
                    {
                        _jobPreparer.Prepare(job, false, false);
                        _clientLogic.RegisterJob(job);
                        _exchangeLogger.Log(ExchangeLogLevel.Information, job, Unscramble("ÐÎÔËÇÈ¦®ñ\u0096º\u0091Í¶\u0089bc\u007F", ""), 97);
                        // The new-brain path passes no token and follows the exchange with Finish;
                        // both calls append to the same exchangedItems list.
                        exchangeResult = _exchangeRunner.Exchange(job, false, null, cancellationToken, ReportExchangeProgress, item => exchangedItems.Add(item));
                        _exchangeRunner.Finish(job, ReportExchangeProgress, item => exchangedItems.Add(item));

                        using (var connection = _clientDataConnectionManager.OpenConnection())
                        {
                            // First cannot fail here: this branch runs only when Single above
                            // found exactly one entry, so brainAccesses is non-empty.
                            var knownAccesses = _brainAccessRepository.GetForBrain(brainAccesses.First().BrainId);
                            // Only pairs of brain and accessor with no stored record are inserted.
                            // knownAccesses is not refreshed inside the loop, so a pair repeated
                            // within brainAccesses is inserted once per repeat.
                            foreach (var access in brainAccesses.Where(candidate => knownAccesses.Count(known => known.BrainId == candidate.BrainId && known.AccessorId == candidate.AccessorId) == 0))
                            {
                                connection.Insert(new BrainAccessEntity
                                {
                                    Id = Guid.NewGuid(),
                                    BrainId = access.BrainId,
                                    AccessorId = access.AccessorId,
                                    AccessType = access.AccessType
                                });
                            }
                            // All inserts are saved together with one SaveChanges call after the
                            // loop.
                            connection.SaveChanges();
                        }
                    }
                }

                if (processChanges)
                {
                    // The writer is opened only when the exchange reported at least one changed
                    // note.
                    if (exchangeResult.ChangedNoteIds.Count > 0)
                    {
                        using (var writer = _storeWriterFactory.OpenWriter(context))
                        {
                            for (int index = 0; index < exchangeResult.ChangedNoteIds.Count; index++)
                            {
                                // Cancellation is checked before each note. Throwing lands in the
                                // catch, so the writer is disposed without Commit and no error is
                                // shown.
                                if (cancellationToken.HasValue)
                                {
                                    cancellationToken.GetValueOrDefault().ThrowIfCancellationRequested();
                                }
                                var noteId = exchangeResult.ChangedNoteIds[index];
                                // Progress is reported at index 0, 100, 200 and so on. With 250
                                // notes, index 100 gives 81 + (int)(18 * 100 / 250) = 81 + 7 = 88,
                                // and index 200 gives 81 + 14 = 95. Since index stays below the
                                // count, the percent never reaches 99.
                                if (index % 100 == 0)
                                {
                                    string progressText = Texts.Get(Unscramble("", ""), new string[] { index.ToString(Unscramble("v\u000F", "qRf\u000EBI\u0083+*`")), exchangeResult.ChangedNoteIds.Count.ToString(Unscramble("&_", "#©(sß0Ýå")) });
                                    int percent = 81 + (int)(18f * index / exchangeResult.ChangedNoteIds.Count);
                                    reportProgress(progressText, percent);
                                    _exchangeLogger.Log(ExchangeLogLevel.Information, job,
                                        Unscramble("ÈÔÏÓÍ©©©õµ\u0080\u0085\u009FÂ ", "U¼Ü®¥\u001CÇ\u0010ì") + $"{index}" +
                                        Unscramble("[\u00AD©", "\u0092\u008E\u00A0¹`a±ÕÍ") + $"{exchangeResult.ChangedNoteIds.Count}" +
                                        Unscramble("á", ""), 140);
                                }
                                _noteContentStorer.StoreNote(writer, noteId, false);
                            }
                            // Commit runs only after every changed note has been stored.
                            writer.Commit();
                        }
                    }

                    string brainFolder = _brainFilePathResolverFactory.ResolveBrainFolder(context);
                    string notesFolder = Path.Combine(brainFolder, FolderNames.Notes);
                    string filesFolder = Path.Combine(brainFolder, FolderNames.Files);
                    // Each folder setting is overwritten only when it already exists. A missing
                    // setting is not created, unlike the SetSetting call in ExportBrain.
                    if (_syncDataStore.HasSetting(localStoreId, SettingScope.Folders, FolderNames.Notes))
                    {
                        _syncDataStore.UpdateSetting(localStoreId, SettingScope.Folders, FolderNames.Notes, notesFolder);
                    }
                    if (_syncDataStore.HasSetting(localStoreId, SettingScope.Folders, FolderNames.Files))
                    {
                        _syncDataStore.UpdateSetting(localStoreId, SettingScope.Folders, FolderNames.Files, filesFolder);
                    }
                }

                // Brains are reloaded and the operation recorded whether or not processChanges was
                // set.
                _clientLogic.ReloadBrains();
                _clientLogic.RecordOperation(brainId, accessorId, NoteOperationNoteClient.SyncNote);

                // A new brain raises BrainAdded, while a resync raises BrainSynced with the token
                // set in the exchange block.
                if (!knownContext.HasValue)
                {
                    BrainEvents.RaiseBrainAdded(new BrainAddedEventArgs(accessorId, brainId, false));
                }
                else
                {
                    BrainEvents.RaiseBrainSynced(new BrainSyncedEventArgs(syncToken));
                }

                // The logged duration runs from startedAt, so it includes exchange, note storing
                // and settings updates.
                _logger.LogInfo(LogMessage.Format(Unscramble("±\u0097hdgsGM\u0010~S5#!.A!\u0001L]", "") + $"{DateTime.Now - startedAt}", Array.Empty<object>()), 172);

                // The pending-change message is shown only for a positive count, with the count
                // formatted into the second text.
                if (pendingChangeCount > 0)
                {
                    _statusNotifier.ShowMessage(Texts.Get(Unscramble("á²¹¸µ\u009C¾º®¬¶¹½ª¼£¬¸çæãâÞ¬", "\u00C1Ô®ÌÐ\u0081×Î\u00E0®¡§¤¢¥¥£¨\u008F"), 0, false), string.Format(Texts.Get(Unscramble("«¤¢¤¦¡¥\u0019%#*,+)-\u008FÕÔÐÎ·Ë;9<>=?;5A=¦¥¢ MML¢-+,«*)(©)§", "Ê¿¿£ÃE"), 1, false), pendingChangeCount));
                }
                return OperationResult<List<ExchangedItem>>.Success(exchangedItems);
            }
            catch (Exception exception)
            {
                // Cancellation ends the method quietly; every other exception is logged and its
                // message appended to the shown text.
                if (!(exception is OperationCanceledException))
                {
                    _logger.LogError(LogMessage.Format(Unscramble("lHT[58:5\u000FH\u0014F\0", "wS\u0010N\u0006c°¿¯"), new object[] { exception }), 182);
                    _statusNotifier.ShowMessage(Texts.Get(Unscramble("4éûýëÔ\u0089ëÇÎ¬¸\u0095±¾\u008A\u0082\u0093¯j~}}", ""), 0, false),
                        Texts.Get(Unscramble("", ""), 0, false) + Unscramble("\u008B\u0082", "À±à.+ì\u008Eî'a\u001FAÚ§&\"") + exception.Message);
                }

                // The failure result carries a null list of messages.
                return ResultFactory<OperationResult<List<ExchangedItem>>>.Failure((List<string>)null);
            }
            finally
            {
                // DeferSaving is a static option, so when it is set the sync store is left for
                // another caller to save.
                if (!ExchangeOptions.DeferSaving)
                {
                    _syncDataStore.SaveChanges(localStoreId);
                }

                // The Ended status is published on success, failure and cancellation alike, and it
                // carries localStoreId in its BrainId field.
                var finishedStatus = OperationStatus.Create("", OperationStatus.StatusKind.Ended, StatusVisibility.Hidden);
                finishedStatus.BrainId = localStoreId;
                _statusNotifier.Publish(finishedStatus);
            }
        }

        /// <summary>
        /// ExportBrain stores every note, transfers the brain with its optional accesses, then
        /// records the export path and saves the store, publishing status after each step. It has
        /// no catch, so an exception propagates and the status is never marked Completed.
        /// </summary>
        public void ExportBrain(BrainContext context, string exportFilePath, bool skipAccesses, OperationStatus status)
        {
            // A caller-supplied status is reused and mutated in place. Only a null status is
            // replaced by a new visible one for this brain and accessor.
            if (status == null)
            {
                status = OperationStatus.CreateForBrain(Texts.Get(Unscramble("¡\u0093\u0082\u0096s|!SeTD@M)))", "\u008BRÔ2I^"), 0, false), context.BrainId, context.AccessorId, OperationStatus.StatusKind.InProgress, StatusVisibility.Visible);
            }
            _statusNotifier.Publish(status);

            using (var writer = _storeWriterFactory.OpenWriter(context))
            {
                // All notes are written and committed before the transfer starts.
                _noteContentStorer.StoreAllNotes(writer);
                writer.Commit();
            }

            var source = ExchangeSource.FromContext(context);
            var accesses = new List<BrainAccess>();
            // With skipAccesses set, an empty access list is passed to Transfer.
            if (!skipAccesses)
            {
                foreach (var access in _brainAccessRepository.GetForBrain(source.BrainId))
                {
                    // Each stored record is cast to BrainAccess, so the repository must yield
                    // items for which that cast is defined.
                    accesses.Add((BrainAccess)access);
                }
            }

            // The callback mutates and republishes the same status object, truncating the reported
            // progress to an int.
            _brainTransfer.Transfer(source, accesses, false, (message, progress) =>
            {
                status.Message = message;
                status.Progress = (int)progress;
                _statusNotifier.Publish(status);
            });

            status.Message = Texts.Get(Unscramble("", ""), 0, false);
            status.Progress = 95;
            _statusNotifier.Publish(status);

            // Any existing file at exportFilePath is deleted once the transfer has finished,
            // before the path is recorded.
            if (File.Exists(exportFilePath))
            {
                File.Delete(exportFilePath);
            }
            // SetSetting is used here, so the last-export entry is written whether or not it
            // existed. It is saved at once, regardless of DeferSaving.
            _syncDataStore.SetSetting(source.LocalStoreId, SettingScope.Files, PathSettingKeys.LastExportFile, exportFilePath);
            _syncDataStore.SaveChanges(source.LocalStoreId);

            status.Message = Texts.Get(Unscramble("!\u0013\u0002\u0016òó\u00A0ÓõÍÃÂÐÚ¢", "âÄÚáGrçÃ\u0090¹\u001A\u009DÍo,"), 0, false);
            status.Progress = 100;
            status.Kind = OperationStatus.StatusKind.Completed;
            _statusNotifier.Publish(status);
        }

        /// <summary>
        /// Maps a stage and its done/total counts to an overall percent within that stage's band:
        /// Preparing 0–15, Uploading 15–30, Downloading 30–45, Merging 45–55, Applying 55–65,
        /// Writing 65–85 and Finalizing 85–100. A stage not listed keeps both bounds at 0, so its
        /// progress is 0 and no message is set.
        /// </summary>
        private void ReportExchangeProgress(Guid brainId, ExchangeStage stage, int total, int done)
        {
            var status = OperationStatus.Create("", OperationStatus.StatusKind.InProgress, StatusVisibility.Visible);
            status.BrainId = brainId;
            int stageStart = 0;
            int stageEnd = 0;
            if (stage == ExchangeStage.Preparing)
            {
                status.Message = Unscramble("7\u001C\u001A\u001FæùâññÁ\u008DõÏ¶¨³¿³\u0080\u0082\u0087ÚPlsxlA_", "Ô\u0007á©,vÄ\u0008t");
                stageStart = 0;
                stageEnd = 15;
            }
            else if (stage == ExchangeStage.Uploading)
            {
                status.Message = Unscramble("", "");
                stageStart = 15;
                stageEnd = 30;
            }
            else if (stage == ExchangeStage.Downloading)
            {
                status.Message = Unscramble("", "º\u007F,\tqu$");
                stageStart = 30;
                stageEnd = 45;
            }
            else if (stage == ExchangeStage.Merging)
            {
                status.Message = Unscramble("", "2òKaY°\u008E");
                stageStart = 45;
                stageEnd = 55;
            }
            else if (stage == ExchangeStage.Applying)
            {
                status.Message = Unscramble("`EQ&) )\u0008\u0006\u0008V4êÿ÷ëÎÆÂ\u0095õ·¯¼«", "");
                stageStart = 55;
                stageEnd = 65;
            }
            else if (stage == ExchangeStage.Writing)
            {
                status.Message = Unscramble("¤\u0089litklOCS\u001B\u0003=$6=\r\u0001\u0016\u0014õ¨ÉÿñÁØ", "\u0010Ás¯ä");
                stageStart = 65;
                stageEnd = 85;
            }
            else if (stage == ExchangeStage.Finalizing)
            {
                status.Message = Unscramble("", "Q:)-?õÕ\u009BÔÁ}");
                stageStart = 85;
                stageEnd = 100;
            }

            // A total of zero or less yields a fraction of 0 instead of dividing by zero, leaving
            // progress at the start of the band. For example, Writing with 10 of 40 done gives a
            // fraction of 0.25, 20 * 0.25 = 5, so progress 70 and StepPercent 25.
            float fraction = total > 0 ? (float)done / total : 0f;
            float stageProgress = (stageEnd - stageStart) * fraction;
            status.Progress = stageStart + (int)stageProgress;
            status.Visibility = StatusVisibility.Visible;
            status.StepPercent = (int)(fraction * 100f);
            _statusNotifier.Publish(status);
        }

        /// <summary>
        /// Each character is XORed with (seed + index * 7) % 255, since % binds tighter than ^.
        /// Only the first four characters of key count; their sum, wrapped to a char, becomes the
        /// seed. With a seed of 300, index 0 uses 300 % 255 = 45 and index 1 uses 307 % 255 = 52.
        /// The mask never exceeds 254, so only the low eight bits of each character change, and
        /// applying the same key again restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }
            return new string(characters);
        }
    }
}
