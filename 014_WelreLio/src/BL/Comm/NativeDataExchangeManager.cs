/*
 * Runs the native side of a sync job against a brain data store. A job first asks whether any of
 * ten record types has pending changes, then records a sync point with CreateSyncPoint. Received
 * data is then handled by ProcessReceivedData, which checks the incoming data archive, extracts it
 * into the delta or full folder, prepares the outgoing side, updates job info and sends files back
 * through the native core provider. UpdateSyncPoint and DeleteExchangeFiles finish the job. All
 * store access is keyed by the job's JobId, and every transfer callback routes through
 * OnFileProgress and OnFileError.
 */
using WelreLio.BL;
using WelreLio.BL.DataExchange.DataInterfaces;
using WelreLio.BL.DataExchange.DataInterfaces.SyncDataStoreModels;
using WelreLio.BL.DataExchange.Interfaces.DataConnectionManagers;
using WelreLio.BL.DataExchange.Interfaces.Generic;
using WelreLio.BL.DataExchange.TransactionData;
using WelreLio.BL.QM;
using WelreLio.BL.QM.Messages;
using WelreLio.BL.Statistics;
using WelreLio.BL.Utilities;
using WelreLio.BL.Utilities.Native;
using WelreLio.CompanyAndPerson;
using WelreLio.DataInterfaces;
using WelreLio.DataInterfaces.SyncDataStoreModels;
using WelreLio.Messages;
using static WelreLio.Messages.MessageText;
using static WelreLio.Utilities.Text_;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace WelreLio.BL.Comm
{
    /// <summary>
    /// Holds no per-job state of its own: each public method takes the job or connection info it
    /// needs and opens and disposes its own connection or streams.
    /// </summary>
    public sealed class NativeDataExchangeManager
    {
        private readonly DataExchangeJobOptions _dataExchangeJobOptions;
        private readonly SyncJobInfoProvider _syncJobInfoProvider;
        private readonly NativeCoreCommProvider _nativeCoreCommProvider;
        private readonly MissingDataRetransmissionProvider _missingDataRetransmissionProvider;
        private readonly IBrainDataConnectionManager _brainDataConnectionManager;
        private readonly ISyncDataStore _syncDataStore;
        private readonly IDataExchangeLogger _logger;
        private readonly INativeCoreUtilities _nativeCoreUtilities;
        private readonly DataExchangeManager _dataExchangeManager;
        private DateTime _lastReportTime = DateTime.MinValue;
        private long _lastReportedValue = -1;
        private long _reportThreshold = 500000000000;
        private long _reportInterval = 5000;

        public NativeDataExchangeManager(
            DataExchangeJobOptions _dataExchangeJobOptions
            , SyncJobInfoProvider _syncJobInfoProvider
            , NativeCoreCommProvider _nativeCoreCommProvider
            , MissingDataRetransmissionProvider _missingDataRetransmissionProvider
            , IBrainDataConnectionManager _brainDataConnectionManager
            , ISyncDataStore _syncDataStore
            , IDataExchangeLoggerProvider _dataExchangeLoggerProvider
            , INativeCoreUtilities _nativeCoreUtilities
            , DataExchangeManager _dataExchangeManager
            )
        {
            this._dataExchangeJobOptions = _dataExchangeJobOptions;
            this._syncJobInfoProvider = _syncJobInfoProvider;
            this._nativeCoreCommProvider = _nativeCoreCommProvider;
            this._missingDataRetransmissionProvider = _missingDataRetransmissionProvider;
            this._brainDataConnectionManager = _brainDataConnectionManager;
            this._syncDataStore = _syncDataStore;
            this._nativeCoreUtilities = _nativeCoreUtilities;
            this._dataExchangeManager = _dataExchangeManager;
            // Only the logger provider is not kept; the logger is created once here and shared by
            // every method, so all messages from this class carry the same name.
            this._logger = _dataExchangeLoggerProvider.CreateLogger(MessageTextText(__xxx_xxxx___x_x____x___xxx_xx));
        }

        /// <summary>
        /// Checks the record types one by one in a fixed order and returns true at the first with
        /// changes, so later types are not queried once one matches. The connection is opened per
        /// call and disposed on every return path by the using block.
        /// </summary>
        public bool HasDataToExchange(BrainConnectionInfo _connectionInfo, SyncDataCheckBeforeExchangeOptions _syncDataCheckBeforeExchangeOptions)
        {
            using (BrainDataConnection _connection = _brainDataConnectionManager.OpenConnection(_connectionInfo))
            {
                if (_connection.HasChanges<ThoughtRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (_connection.HasChanges<LinkRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (_connection.HasChanges<AttachmentRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (_connection.HasChanges<NoteRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (_connection.HasChanges<TagRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (_connection.HasChanges<TypeRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (_connection.HasChanges<EventRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (_connection.HasChanges<LocationRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (_connection.HasChanges<SettingRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (_connection.HasChanges<PropertyRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                // Reached only when none of the ten record types reports changes under the given
                // options.
                return false;
            }
        }

        /// <summary>
        /// Same order and early return as HasDataToExchange, but each check is awaited before the
        /// next starts, so the queries run one after another rather than concurrently.
        /// </summary>
        public async Task<bool> HasDataToExchangeAsync(BrainConnectionInfo _connectionInfo, SyncDataCheckBeforeExchangeOptions _syncDataCheckBeforeExchangeOptions)
        {
            using (BrainDataConnection _connection = _brainDataConnectionManager.OpenConnection(_connectionInfo))
            {
                if (await _connection.HasChangesAsync<ThoughtRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (await _connection.HasChangesAsync<LinkRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (await _connection.HasChangesAsync<AttachmentRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (await _connection.HasChangesAsync<NoteRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (await _connection.HasChangesAsync<TagRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (await _connection.HasChangesAsync<TypeRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (await _connection.HasChangesAsync<EventRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (await _connection.HasChangesAsync<LocationRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (await _connection.HasChangesAsync<SettingRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                if (await _connection.HasChangesAsync<PropertyRecord>(_syncDataCheckBeforeExchangeOptions))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Stores a new sync point stamped with the job's NewSyncPointDateTime, which
        /// UpdateSyncPoint later looks up through CommonSyncPointId.
        /// </summary>
        public void CreateSyncPoint(ISyncJob _syncJob)
        {
            using (BrainDataConnection _connection = _brainDataConnectionManager.OpenConnection(_syncJob.ConnectionInfo))
            {
                try
                {
                    SyncPoint _newSyncPoint = SyncPoint.Create(_syncJob.JobId, _syncJob.BrainId, _syncJob.SyncPointInfo.NewSyncPointDateTime);
                    // The insert only becomes durable once SaveChanges runs on the next line.
                    _connection.Insert(_newSyncPoint);
                    _connection.SaveChanges();
                    _logger.Log(MessageImportance.Info, _syncJob, MessageTextText(__xx__xxxx_xx_xx___xx___x) + $"{_newSyncPoint.CreationDateTime}" + Unscramble("\"", "ÏÈS\u001FÔDÔ´Ñ"));
                }
                catch (Exception)
                {
                    _logger.Log(MessageImportance.Warn, _syncJob, MessageTextText(_x_xx___xxx_x_xx____x_xx) + $"{_syncJob.JobId}" + MessageTextText(_x_xx___xxx_x_xx____xx_));
                }
            }
        }

        /// <summary>
        /// Requires the data archive to be present in the job's Incoming folder, and the files
        /// archive too when a full exchange includes files. Order matters: validate, extract,
        /// prepare outgoing, update job info, then send.
        /// </summary>
        public void ProcessReceivedData(ISyncJob _syncJob, bool _isFullExchange, bool _includeFiles, NativeCoreTransport _transport)
        {
            _logger.Log(MessageImportance.Info, _syncJob, Unscramble("ñÑ¥¤¥¼²\u0084Ê\u0097\u0097r'bzrD\nAYK.>", "¸?\u009A ó*\"l\u0088r"));

            bool _hasInvalidEntries = false;
            try
            {
                // Scans the archive against the store's restrictions before anything is extracted;
                // every invalid entry is logged by name so all of them appear, not just the first.
                using (Stream _archiveStream = _syncDataStore.OpenFileStream(_syncJob.JobId, SyncFolder.Incoming, DataExchangeConstants.FileNames.DataArchive, FileAccess.Read, 0, 0))
                {
                    foreach (string _file in ZipArchiveReader.FindInvalidEntries(_archiveStream, _syncDataStore.GetArchiveRestrictions()))
                    {
                        _hasInvalidEntries = true;
                        _logger.Log(MessageImportance.Warn, _syncJob, Unscramble("\u0086¼¶´\u008A\u009C\u0094Øfnbp<SKEP\u001F/>t/\r\u0006P\u001B\u0011ëë³îÎ\u0088ÊÎÉ¶ª±\u00ADÚÇ", "hp¬Bsý &³") + _file);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Log(MessageImportance.Warn, _syncJob, Unscramble("\u00A0\u0094\u0090\u009Fr}yxp\u0005MGN$%?\"4\n\u000CR\rï§íýùÀÁ\u0091ÞÐ´í¸´\u008C\u008EÐ\u0087\u009Freg!\u0002", "\rÇ¸XFHïÚ") + $"{e}");
            }

            // Aborts before extraction with an exception whose message is the archive file name.
            if (_hasInvalidEntries)
            {
                throw new Exception(DataExchangeConstants.FileNames.DataArchive);
            }

            _logger.Log(MessageImportance.Info, _syncJob, MessageTextText(_xxxx_x_x__xx_x__x_x____));

            // A delta exchange extracts only the data archive into the Delta folder. A full
            // exchange uses the Full folder, optionally extracts the files archive, and is the
            // only path that posts DataReceivedMessage.
            if (!_isFullExchange)
            {
                ExtractArchive(_syncJob, DataExchangeConstants.FileNames.DataArchive, SyncFolder.Delta);
            }
            else
            {
                ExtractArchive(_syncJob, DataExchangeConstants.FileNames.DataArchive, SyncFolder.Full);
                if (_includeFiles)
                {
                    ExtractArchive(_syncJob, DataExchangeConstants.FileNames.FilesArchive, SyncFolder.Files);
                }

                _dataExchangeJobOptions.Post(new DataReceivedMessage(_syncJob, _isFullExchange));
            }

            _logger.Log(MessageImportance.Info, _syncJob, Unscramble("ê³\u00AD¿·¯\u008D\u0085\u0095Ùgg}6mVDQ\\34';;", "Û±ö6é?B"));

            // Outgoing data is prepared only after the incoming archives have been fully
            // extracted.
            _syncDataStore.PrepareOutgoing(_syncJob.JobId);

            // Both this flag and _isP3 are true exactly when the job's exchange mode is Delta.
            bool _isP4 = _syncJob.ExchangeMode == DataExchangeMode.Delta;
            _logger.Log(MessageImportance.Info, _syncJob, Unscramble("HmINQH1 >0", "7Y7PüUK\u0083h\u0018"));
            _syncJobInfoProvider.UpdateJobInfo(_syncJob, _isP4, true);

            bool _isP3 = _syncJob.ExchangeMode == DataExchangeMode.Delta;

            _logger.Log(MessageImportance.Info, _syncJob, MessageTextText(_xx__x_x_xx____xx__x_x_) + $"{_syncJob.ExchangeMode}" + MessageTextText(__x_x_xx___x___xx____x_) + $"{_isP3}");

            // Sends using the same transport as the caller; a transfer error reaches OnFileError,
            // which throws, so the failure surfaces from this call.
            _nativeCoreCommProvider.SendFiles(
                _syncJob,
                _isP3,
                _transport,
                null,
                OnFileProgress,
                OnFileError);
        }

        /// <summary>
        /// Builds a missing-data list with no ids and passes false and a progress callback that
        /// ignores all reports to the retransmission provider, returning its result unchanged.
        /// </summary>
        public RetransmissionResult RequestMissingData(ISyncJob _syncJob)
        {
            MissingDataList _list = MissingDataList.Create(_syncJob, new List<Guid>());

            return _missingDataRetransmissionProvider.Retransmit(_list, false, (_message, _progress) => { });
        }

        /// <summary>
        /// Uses the same progress and error handlers as SendFiles, so a receive error also ends in
        /// an exception.
        /// </summary>
        public void ReceiveFiles(ISyncJob _syncJob)
        {
            _nativeCoreCommProvider.ReceiveFiles(_syncJob, OnFileProgress, OnFileError);
        }

        private void OnFileProgress(Guid _fileId, FileTransferStage _stage, int _current, int _total)
        {
        }

        /// <summary>
        /// Turns any reported transfer error into an exception; the error details are not included
        /// in the message.
        /// </summary>
        private void OnFileError(FileTransferError _error)
        {
            throw new Exception(Unscramble("%\u000B\u0018\u0014\u001Aâ\u00ADàô\u0082ÀÞÄÛ·¸óµ\u0093È\u009A\u0086\u0099dxv:DF[_I=", "\u0014wQ\u0086:2n"));
        }

        /// <summary>
        /// Reads the archive twice from the Incoming folder: once to count entries, then again to
        /// extract, because the first stream is consumed and disposed.
        /// </summary>
        private void ExtractArchive(IDataExchangeJob _job, string _archiveName, SyncFolder _targetFolder)
        {
            Stopwatch _stopwatch = Stopwatch.StartNew();
            long _entryCount = 0;
            try
            {
                using (Stream _countStream = _syncDataStore.OpenFileStream(_job.JobId, SyncFolder.Incoming, _archiveName, FileAccess.Read, 0, 0))
                {
                    // If counting fails, the warning is logged and the count stays 0, which is
                    // still written to the store below.
                    _entryCount = ZipArchiveReader.CountEntries(_countStream);
                }
            }
            catch (Exception e)
            {
                _logger.Log(MessageImportance.Warn, _job, $"{e}");
            }

            // The entry count is stored for the target folder before extraction starts. For
            // example, a 1234-entry archive records 1234 and logs it as "1,234" under the N0
            // format.
            _syncDataStore.SetEntryCount(_job.JobId, _targetFolder, _entryCount);
            _logger.Log(MessageImportance.Info, _job, $"{_entryCount:N0}" + Unscramble("ËÌ¶\u0096cycrz\u0005Y]J +$v)\r\u0006\u0017C\u00A0", "LNë_:\u0013*\u0097") + $"{_stopwatch.Elapsed:c}");

            using (Stream _archiveStream = _syncDataStore.OpenFileStream(_job.JobId, SyncFolder.Incoming, _archiveName, FileAccess.Read, 0, 0))
            {
                // A 10000-byte buffer over the archive stream reduces small reads during
                // extraction; each output file gets a buffer of the same size below.
                using (Stream _bufferedStream = new BufferedStream(_archiveStream, 10000))
                {
                    ZipArchiveReader.Extract(
                        _bufferedStream,
                        _directory =>
                        {
                            // Directories are created through the store in the job's target folder
                            // rather than on disk directly.
                            _syncDataStore.CreateDirectory(_job.JobId, _targetFolder, _directory);
                        },
                        _file =>
                        {
                            try
                            {
                                // The extractor writes each entry into the returned stream.
                                return new BufferedStream(_syncDataStore.OpenFileStream(_job.JobId, _targetFolder, _file, FileAccess.Write, 0, 0), 10000);
                            }
                            catch (Exception)
                            {
                                _logger.Log(MessageImportance.Error, _job, Unscramble("Q\u007FL@V^a< v:\u0001\u001FR\nôõëôñ\u0083ÌÞÊ\u009F±¿½¯\u008B\u0087\u0097×\u008Ai-rrNL\u0010", "\u000C\u0015S¢5ú\u0086Íâ\u008A^J?") + _file);
                                // Rethrowing after logging stops the whole extraction at the first
                                // file that cannot be opened.
                                throw;
                            }
                        },
                        (_file, _modified) => false,
                        _message =>
                        {
                            _logger.Log(MessageImportance.Info, _job, _message);
                        });
                }
            }

            // The elapsed time covers both counting and extraction, since the stopwatch started
            // before the count.
            _logger.Log(MessageImportance.Info, _job, Unscramble("àÄÚÒ±¡µ³þ\u0090\u0082\u0083\u009Babyyy\u000B\u000CvV 8<39D\u001E\u001C\táäåµèÊÇÔ\u0082\u009F", "\u008C\u0008²_§®a") + $"{_stopwatch.Elapsed:c}");
        }

        /// <summary>
        /// Needs CommonSyncPointId to hold a value; if it is null, the .Value access throws
        /// InvalidOperationException before the store is touched.
        /// </summary>
        public void UpdateSyncPoint(IDataExchangeJob _job)
        {
            using (BrainDataConnection _connection = _brainDataConnectionManager.OpenConnection(_job.ConnectionInfo))
            {
                SyncPoint _syncPoint = _connection.Find<SyncPoint>(_job.SyncPointInfo.CommonSyncPointId.Value);
                _syncPoint.LastSyncDateTime = _job.SyncPointInfo.NewSyncPointDateTime;
                // The stored sync point gets the job's NewSyncPointDateTime as its last sync time
                // and is then saved, so later jobs start from this time.
                _connection.Update(_syncPoint, true, false);
                _connection.SaveChanges();
            }
        }

        /// <summary>
        /// When the debug setting to keep exchange files is on, the job's files stay in the store.
        /// </summary>
        public void DeleteExchangeFiles(IDataExchangeJob _job)
        {
            if (DebugSettings.KeepExchangeFiles)
            {
                return;
            }

            try
            {
                _syncDataStore.DeleteExchangeFiles(_job.JobId);
            }
            catch (Exception e)
            {
                _logger.Log(MessageImportance.Error, _job, Unscramble("Í÷õøÔßÛÖ®ç¹½µ\u008F\u008FÑ\u009CekkauMM\u0011KF(.t1\r\u000BP,", "mcAvè=£å¼") + $"{_job.JobId}" + Unscramble("ö\u0088\u0099", "·)\u0008Âbd") + $"{e}");
            }
        }

        /// <summary>
        /// Needs a key of at least four characters, or _key[3] throws. The seed is the sum of the
        /// first four key characters, cast to char.
        /// </summary>
        private static string Unscramble(string _text, string _key)
        {
            char _seed = (char)(_key[0] + _key[1] + _key[2] + _key[3]);
            char[] _chars = _text.ToCharArray();
            for (int i = 0; i < _chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + 7*i) % 255,
                // a value from 0 to 254, so only the low byte of each character changes. For
                // example, the character at index 3 uses (seed + 21) % 255, and applying the same
                // key twice gives back the input.
                _chars[i] = (char)(_chars[i] ^ (_seed + i * 7) % 255);
            }
            return new string(_chars);
        }
    }
}
