/*
 * Moves a brain between the client and the sync data store and reports progress while it does.
 * DownloadBrain receives a brain inside a suspension of file system events for that brain and
 * accessor, optionally re-indexes the changed entries and copies cached index and map files into
 * the brain folder, then updates client state and raises brain events. ExportBrainPackage rebuilds
 * the full index, uploads the brain into sync data and deflates the resulting archive into a
 * single output file. Both send status bar updates through ClientEvents, and ReportStageProgress
 * maps each exchange stage onto its own slice of a 0–100 bar.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using WelreLio.Client.Data;
using WelreLio.Client.Entities;
using WelreLio.Shared;
using WelreLio.Shared.DataExchange;
using WelreLio.Shared.Model;
using WelreLio.Shared.Paths;
using WelreLio.Shared.Results;
using WelreLio.Shared.Storage;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
	public class BrainTransferService
	{
		private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("+îèÖéÃÀÞ\u0099ý©¥¶´\u0095Æº\u0085\u0098wE~jNZ[sE4$ -", "±Ï\u00A0]1"));

		private readonly ISyncDataStore _syncDataStore;
		private readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;
		private readonly IFileSystemEventProcessor _fileSystemEventProcessor;
		private readonly ClientEvents _clientEvents;
		private readonly DataExchangeService _dataExchangeService;
		private readonly BrainUploader _brainUploader;
		private readonly DataExchangeJobRegistry _jobRegistry;
		private readonly IClientDataConnectionManager _connectionManager;
		private readonly IClientLogic _clientLogic;
		private readonly BrainIndexService _brainIndexService;
		private readonly WritableBrainFactory _writableBrainFactory;
		private readonly IDataExchangeLogger _dataExchangeLogger;
		private readonly BrainAccessStore _accessStore;

		public BrainTransferService(ISyncDataStore syncDataStore, IBrainFilePathResolverFactory brainFilePathResolverFactory, IFileSystemEventProcessor fileSystemEventProcessor,
			ClientEvents clientEvents, DataExchangeService dataExchangeService, BrainUploader brainUploader, DataExchangeJobRegistry jobRegistry,
			IClientDataConnectionManager connectionManager, IClientLogic clientLogic, BrainIndexService brainIndexService, WritableBrainFactory writableBrainFactory,
			IDataExchangeLoggerProvider dataExchangeLoggerProvider, BrainAccessStore accessStore)
		{
			_syncDataStore = syncDataStore;
			_brainFilePathResolverFactory = brainFilePathResolverFactory;
			_fileSystemEventProcessor = fileSystemEventProcessor;
			_clientEvents = clientEvents;
			_dataExchangeService = dataExchangeService;
			_brainUploader = brainUploader;
			_jobRegistry = jobRegistry;
			_connectionManager = connectionManager;
			_clientLogic = clientLogic;
			_brainIndexService = brainIndexService;
			_writableBrainFactory = writableBrainFactory;
			_accessStore = accessStore;
			_dataExchangeLogger = dataExchangeLoggerProvider.GetLogger(DecodeString("", "\u009BË\u008E.Ö{"));
		}

		/// <summary>
		/// Builds a seed from the sum of the first four key characters, then XORs each character
		/// with (seed + 7 × position) % 255, so the mask changes with position.
		/// </summary>
		private static string DecodeString(string value, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// The % operator binds tighter than ^, so the mask is taken modulo 255 before the
				// XOR; with a seed of 10, position 2 is XORed with (10 + 14) % 255 = 24.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Returns the errors collected by the receive callbacks inside a Success result, even when
		/// that list is non-empty; an exception instead yields a Failure result with no messages.
		/// </summary>
		public Result<List<DataExchangeError>> DownloadBrain(Guid syncId, Guid brainId, Guid accessorId, string brainName, AccessData? existingAccess, IEnumerable<FileSystemUpdate> accessUpdates,
			bool rebuildIndex, int skippedItemCount, CancellationToken? cancellationToken, Action<string, int> reportProgress)
		{
			try
			{

				var logStartTime = DateTime.Now;

				AccessData access;

				if (existingAccess.HasValue)
					access = existingAccess.Value;
				else
				{
					// Single throws unless exactly one update matches the accessor; that exception
					// is caught below and turns into a Failure result.
					var currentBrainAccessType = accessUpdates.Single(ffs => ffs.AccessorId == accessorId).AccessType;
					access = new AccessData(accessorId, brainName, brainId, brainId.ToString(), currentBrainAccessType, true);
				}

				var job = new DataExchangeJob(syncId, accessorId, brainName, brainId, access);
				BrainFile? brainFile = null;
				List<DataExchangeError> uploadErrors = new();
				DataExchangeResult result;

				// While the brain is being written, file system events for this brain and accessor
				// pair are held back; the using block ends that suspension before any index work.
				using(_fileSystemEventProcessor.SuspendEvents(new Tuple<Guid, Guid>(access.BrainId, access.AccessorId)))
				{
					// An existing brain is received into its current BrainFile, while a new brain
					// is registered differently, tracked by client logic, and receives its files
					// and access entries as well.
					if (existingAccess.HasValue)
					{
						brainFile = BrainFile.FromId(brainId);
						_jobRegistry.Register(job, true, true);
						result = _dataExchangeService.ReceiveBrain(job, false, brainFile, cancellationToken, ReportStageProgress, error =>
						{
							uploadErrors.Add(error);
						});
					}
					else
					{
						_jobRegistry.Register(job, false, false);
						_clientLogic.TrackJob(job);
						_dataExchangeLogger.Log(DataExchangeLogCategory.General, job, DecodeString("G{oFXE][f\u00031,B+\u0002\u0016\u0017ë", ""), 107);
						result = _dataExchangeService.ReceiveBrain(job, false, null, cancellationToken, ReportStageProgress, error =>
						{
							uploadErrors.Add(error);
						});
						// Runs after ReceiveBrain and feeds the same error list.
						_dataExchangeService.ReceiveFiles(job, ReportStageProgress, error =>
						{
							uploadErrors.Add(error);
						});
						using (var session = _connectionManager.OpenSession())
						{
							// Stored entries are read for the first update's brain only, so all
							// updates are expected to refer to that brain.
							var accessEntries = _accessStore.GetAccessEntries(accessUpdates.First().BrainId);

							// Adds an access entry only for a brain and accessor pair that has no
							// stored entry yet; nothing is written until SaveChanges.
							foreach (var fss in accessUpdates.Where(update => accessEntries.Count(entry => entry.BrainId == update.BrainId && entry.AccessorId == update.AccessorId) == 0))
								session.Add(new BrainAccessEntry
								{
									Id = Guid.NewGuid(),
									BrainId = fss.BrainId,
									AccessorId = fss.AccessorId,
									AccessType = fss.AccessType
								});
							session.SaveChanges();
						}
					}
				}

				if (rebuildIndex)
				{
					string index;
					string map;
					if (result.ChangedEntryIds.Count > 0)
					{
						// The writable brain is disposed when this if block ends, after Save.
						using var writableBrain = _writableBrainFactory.OpenWritable(access);
						for (int i = 0; i < result.ChangedEntryIds.Count; i++)
						{
							// Cancellation is checked before each entry; an
							// OperationCanceledException reaches the catch block and shows no
							// message.
							cancellationToken?.ThrowIfCancellationRequested();

							var entryId = result.ChangedEntryIds[i];

							// Reports once every 100 entries, including the first entry at index
							// 0.
							if (i % 100 == 0)
							{
								var message = Localization.Get(DecodeString("Êçá÷íÒ\u0083áË¦¨¤²º¬\u008F\u009C\u0094q", ""),
									new string[]
									{
										i.ToString(DecodeString("´2", ",\u008AyÊJÉù2")),
										result.ChangedEntryIds.Count.ToString(DecodeString("è\u009D", "¶´×cy)\u008Eµ¬*")),
									});

								// Keeps re-indexing inside 81–98 of the bar; with 50 of 100
								// entries done, this is 81 + 9 = 90.
								var zon = 81 + (int)(18f * i / result.ChangedEntryIds.Count);
								reportProgress(message, zon);

								_dataExchangeLogger.Log(DataExchangeLogCategory.General, job, DecodeString("ßáüþÒÄÚÜâ\u00A0³¸°ßÌ", "X^Æ\rÃ¸\\ï\u008CgxÖ¿ª") + $"{i}" +
									DecodeString("yOG", "A\u000Cà+!\r\n«\u0091Ù¤è") + $"{result.ChangedEntryIds.Count}" + DecodeString("í", ""), 150);
							}
							_brainIndexService.IndexEntry(writableBrain, entryId, false);
						}
						writableBrain.Save();
					}

					// The cached index and map files are copied into the brain folder even when no
					// entries changed, but only if the sync store holds them.
					var os = _brainFilePathResolverFactory.GetBrainFolder(access);

					index = Path.Combine(os, DataExchangeFileNames.IndexFileName);
					map = Path.Combine(os, DataExchangeFileNames.MapFileName);

					if (_syncDataStore.HasFile(syncId, SyncFileKind.Cache, DataExchangeFileNames.IndexFileName))
					{
						_syncDataStore.ExportFile(syncId, SyncFileKind.Cache, DataExchangeFileNames.IndexFileName, index);
					}

					if (_syncDataStore.HasFile(syncId, SyncFileKind.Cache, DataExchangeFileNames.MapFileName))
					{
						_syncDataStore.ExportFile(syncId, SyncFileKind.Cache, DataExchangeFileNames.MapFileName, map);
					}
				}

				// These steps and the brain event run only after receiving and the optional
				// re-indexing have succeeded.
				_clientLogic.RefreshBrainList();

				_clientLogic.SetBrainSyncState(brainId, accessorId, BrainSyncState.Synced);

				// A new brain raises BrainAdded, while an existing brain raises BrainChanged with
				// the BrainFile opened earlier.
				if (!existingAccess.HasValue)
					BrainEvents.RaiseBrainAdded(new BrainAddedEventArgs(accessorId, brainId, false));
				else
					BrainEvents.RaiseBrainChanged(new BrainChangedEventArgs(brainFile));

				Logger.Info(LogMessage.Create(DecodeString("âÂÜÐ³¯«±üª\u0087\u0081\u0097rs.\\r\u0019\n", "") + $"{DateTime.Now - logStartTime}"), 182);

				// A notice about skipped items is shown only for a positive count.
				if (skippedItemCount > 0)
				{
					_clientEvents.ShowMessage(Localization.Get(DecodeString("¹\u009A\u008Ei\u007F`5kD@XL1\u00042>.\u001A\u001F\u001E\u001CêîöØÔÓÏÖÔ®¯¿¬¬", ""), 0, false)
										 , string.Format(Localization.Get(DecodeString("ñÒ¶¢¦¯Ì\u00A0\u009D\u0087\u0091ty\\zFfBGV$\"6> \u001C\u001B\u0017\u001Eìæ÷÷ÔÔ", "a/o¸íÜ\u000E~$[\u008F\u000FL"), 1, false), skippedItemCount));
				}

				return Result<List<DataExchangeError>>.Success(uploadErrors);
			}
			catch (Exception ex)
			{
				// Cancellation is neither logged nor shown to the user, but it still returns
				// Failure.
				if (ex is not OperationCanceledException)
				{
					Logger.Error(LogMessage.Create(DecodeString("", ""), ex), 192);
					_clientEvents.ShowMessage(Localization.Get(DecodeString("", ""), 0, false), Localization.Get(DecodeString("yZN*>'t$\u001A\u001D\u0019\u000FÑå÷áÐÂÍÁÙ§", ""), 0, false) + DecodeString("ÆÙ", "è´bÌ<fo") + ex.Message);
				}

				return ResultFactory<Result<List<DataExchangeError>>>.Failure((List<string>?)null);
			}
			finally
			{
				// Runs on success, failure and cancellation alike: sync data is removed unless
				// KeepSyncData is set, and the bar owned by this syncId is reset.
				if (!DataExchangeSettings.KeepSyncData)
				{
					_syncDataStore.DeleteSyncData(syncId);
				}

				var progress = StatusBarProgress.Create("", StatusBarProgress.ProgressCommand.Reset, StatusBarProgressStyle.None);
				progress.OwnerId = syncId;
				_clientEvents.SetBrainStatusBarProgress(progress);
			}
		}

		/// <summary>
		/// Runs synchronously with no catch, so any exception reaches the caller and skips the
		/// later steps.
		/// </summary>
		public void ExportBrainPackage(AccessData access, string outputFile, bool skipAccessList, StatusBarProgress? progress)
		{
			// Without a caller-supplied progress, a percentage bar tied to this brain and accessor
			// is created.
			if(progress == null)
				progress = StatusBarProgress.CreateForBrain(Localization.Get(DecodeString("\u000C('1\u0017\u0018]?ùøàäéÍÅÕ", "ùSd\u0097Ý\u000B"),0,false), access.AccessorId, access.BrainId, StatusBarProgress.ProgressCommand.Update, StatusBarProgressStyle.Percentage);

			_clientEvents.SetBrainStatusBarProgress(progress);

			// Rebuilds the whole index and saves it, then disposes the writable brain before
			// uploading.
			using (var br = _writableBrainFactory.OpenWritable(access))
			{
				_brainIndexService.RebuildIndex(br);
				br.Save();
			}
			var info = BrainInfo.FromAccess(access);
			var files = new List<FileSystemUpdate>();
			// The access entries are converted to FileSystemUpdate values and passed to the upload
			// unless skipAccessList is set.
			if (!skipAccessList)
			{
				foreach (var accessEntry in _accessStore.GetAccessEntries(info.BrainId))
					files.Add((FileSystemUpdate)accessEntry);
			}

			// Each upload callback copies its text and percentage into the same progress object
			// and republishes it.
			_brainUploader.Upload(info, files, false, (text, percent) =>
			{
				progress.Text = text;
				progress.Value = (int)percent;
				_clientEvents.SetBrainStatusBarProgress(progress);
			});

			progress.Text = Localization.Get(DecodeString("", "\u0017ÉBw\u0019"),0,false);
			progress.Value = 95;
			_clientEvents.SetBrainStatusBarProgress(progress);

			// An existing output file is removed before the archive is deflated to that path.
			if (File.Exists(outputFile))
				File.Delete(outputFile);
			_syncDataStore.DeflateFile(info.SyncId, SyncFileKind.Package, BrainPathConstants.ArchiveFileName, outputFile);
			// The package's sync data is deleted only after the archive has been written.
			_syncDataStore.DeleteSyncData(info.SyncId);

			progress.Text = Localization.Get(DecodeString("", "~X\u001Aß=l"),0,false);
			progress.Value = 100;
			// DefaultCleanup marks the bar at 100% as finished.
			progress.Command = StatusBarProgress.ProgressCommand.DefaultCleanup;
			_clientEvents.SetBrainStatusBarProgress(progress);
		}

		/// <summary>
		/// Maps one stage's current/total progress onto that stage's fixed slice of the overall
		/// bar, where Files takes the widest slice, 65–85.
		/// </summary>
		private void ReportStageProgress(Guid syncId, DataExchangeStage stage, int total, int current)
		{
			var progress = StatusBarProgress.Create("", StatusBarProgress.ProgressCommand.Update, StatusBarProgressStyle.Percentage);
			progress.OwnerId = syncId;

			// A stage outside the listed ones keeps start and end at 0, so the value is always 0
			// and the text stays empty.
			int start = 0, end = 0;

			if (stage == DataExchangeStage.Initializing)
			{
				progress.Text = DecodeString("¼\u0081\u0095alcdwKK\u0013{5<.55\t\u000E\u001C\r\u00A0ÕëöóÑÎÂ", "\u009Bëoõì(\u0018");
				start = 0;
				end = 15;
			}
			else if (stage == DataExchangeStage.Requesting)
			{
				progress.Text = DecodeString("", "å%âÞ<T");
				start = 15;
				end = 30;
			}
			else if (stage == DataExchangeStage.Receiving)
			{
				progress.Text = DecodeString("", "÷~i~sP¬§$\u009E");
				start = 30;
				end = 45;
			}
			else if (stage == DataExchangeStage.Processing)
			{
				progress.Text = DecodeString("{@V#\"=&5\r\rQ=\tããàè", "@\u0094;\u001B»\u008F\r£&\nã|");
				start = 45;
				end = 55;
			}
			else if (stage == DataExchangeStage.Indexing)
			{
				progress.Text = DecodeString("dI-*5$-\u000C\u0002\u0014ZÈæûóïÊÊÞ\u0099\u0089³«¸¯", "\u008A4¢Ò\u0093¬!}\u00A0´¨g");
				start = 55;
				end = 65;
			}
			else if (stage == DataExchangeStage.Files)
			{
				progress.Text = DecodeString("", "OÞß©S+Ó");
				start = 65;
				end = 85;
			}
			else if (stage == DataExchangeStage.Finishing)
			{
				progress.Text = DecodeString("MVDQ\\34';;C#\u001F\u000C\u001Aôãõ÷\u0082àÄÒÓ¶", "ù\rf¯þ\u0095\u0018n");
				start = 85;
				end = 100;
			}

			// For Receiving with current 5 of total 10, the fraction is 0.5 and the offset is 15 ×
			// 0.5 = 7.5.
			float fraction = (float)current / total;
			float stageOffset = ((float)end - start) * fraction;

			// The offset is truncated, so that example gives 30 + 7 = 37.
			progress.Value = start + (int)stageOffset;
			progress.Style = StatusBarProgressStyle.Percentage;
			// StepPercent shows progress within the stage alone, 50 in that example.
			progress.StepPercent = (int)(fraction * 100);

			_clientEvents.SetBrainStatusBarProgress(progress);
		}
	}
}
