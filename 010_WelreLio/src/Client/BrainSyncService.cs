/*
 * Synchronises one brain through the data exchanger and can export a brain to an archive file.
 * SyncBrain has two paths: when an identity is passed it loads the existing brain and downloads
 * into it; otherwise it prepares an upload, downloads, uploads and records any accessors not yet
 * stored. Either path may then reindex changed thoughts and restore preference and theme files. It
 * then refreshes client state and raises an added or updated event. ReportPhaseProgress maps each
 * exchange phase onto a slice of one 0–100 progress bar, and Decode turns the stored string
 * constants into text at run time.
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
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Sync;
using WelreLio.Sys.Logging;
using File = System.IO.File;

namespace WelreLio.Client;

public class BrainSyncService
{
	private readonly ISyncDataStore syncDataStore;
	private readonly IBrainFilePathResolverFactory filePathResolverFactory;
	private readonly IFileSystemEventProcessor fileSystemEventProcessor;
	private readonly IUserNotifier notifier;
	private readonly IDataExchanger exchanger;
	private readonly IBrainPackager packager;
	private readonly IJobPreparer jobPreparer;
	private readonly IClientDataConnectionManager connectionManager;
	private readonly IClientLogic clientLogic;
	private readonly IThoughtIndexer indexer;
	private readonly IBrainDatabaseFactory databaseFactory;
	private readonly IDataExchangeLogger exchangeLogger;
	private readonly IBrainAccessorRepository accessorRepository;

	/// <summary>
	/// Keeps every dependency except the logger provider, which is only used here to obtain the
	/// exchange logger.
	/// </summary>
	public BrainSyncService(ISyncDataStore syncDataStore,
	                        IBrainFilePathResolverFactory filePathResolverFactory,
	                        IFileSystemEventProcessor fileSystemEventProcessor, IUserNotifier notifier,
	                        IDataExchanger exchanger,
	                        IBrainPackager packager,
	                        IJobPreparer jobPreparer,
	                        IClientDataConnectionManager connectionManager, IClientLogic clientLogic,
	                        IThoughtIndexer indexer, IBrainDatabaseFactory databaseFactory,
	                        IDataExchangeLoggerProvider exchangeLoggerProvider,
	                        IBrainAccessorRepository accessorRepository)
	{
		this.syncDataStore = syncDataStore;
		this.filePathResolverFactory = filePathResolverFactory;
		this.fileSystemEventProcessor = fileSystemEventProcessor;
		this.notifier = notifier;
		this.exchanger = exchanger;
		this.packager = packager;
		this.jobPreparer = jobPreparer;
		this.connectionManager = connectionManager;
		this.clientLogic = clientLogic;
		this.indexer = indexer;
		this.databaseFactory = databaseFactory;
		this.accessorRepository = accessorRepository;
		// The logger name is produced by Decode from a stored constant and key.
		exchangeLogger = exchangeLoggerProvider.GetLogger(Decode(",\u0017ãÏæúËÇ\u009EôÒ¬©½®Ï½\u009C\u0093\u008FLacuS\\jNM+9&", "763B6@"));
	}

	/// <summary>
	/// Returns the sync records collected from download and upload callbacks, or a failure with no
	/// messages if any step throws. Job data cleanup and the finished-operation notice in the
	/// finally block run on both outcomes.
	/// </summary>
	public Result<List<SyncRecord>> SyncBrain(Guid jobId, Guid brainId, Guid accessorId,
	                                          string accessorName, BrainIdentity? brainIdentity,
	                                          IEnumerable<BrainAccessor> accessors,
	                                          bool rebuildIndex, int newItemCount,
	                                          CancellationToken? cancellationToken, Action<string, int> reportProgress)
	{
		try
		{
			var start = DateTime.Now;

			BrainIdentity identity;
			// A passed identity marks an existing local brain; without one, an identity is built
			// from the accessor list with the brain id also used as the name.
			if (brainIdentity.HasValue)
				identity = brainIdentity.Value;
			else
			{
				// Single throws unless exactly one accessor matches, which lands in the catch
				// below and fails the sync.
				var accessType = accessors.Single(accessor => accessor.AccessorId == accessorId).AccessType;
				identity = new BrainIdentity(accessorId, accessorName, brainId,
				                             brainId.ToString(), accessType, true);
			}

			var job = new DataExchangeJob(jobId, accessorId, accessorName, brainId, identity);

			BrainData brainData = null;
			DownloadResult result;
			var records = new List<SyncRecord>();

			// File system events for this user and brain are suspended only for the scope of this
			// using block, which covers both exchange paths.
			using (fileSystemEventProcessor.SuspendEvents(new Tuple<Guid, Guid>(identity.UserId, identity.BrainId)))
			{
				if (brainIdentity.HasValue)
				{
					// Only this path loads brainData, which is later passed to the updated event.
					brainData = BrainData.Load(brainId);
					jobPreparer.Prepare(job, true, true);
					result = exchanger.Download(job, false, brainData, cancellationToken, ReportPhaseProgress,
					                            record => records.Add(record));
				}
				else
				{
					jobPreparer.Prepare(job, false, false);
					clientLogic.PrepareUpload(job);
					exchangeLogger.Log(ExchangeLogLevel.Info, job, Decode("TJXWK4\"*u\u0012\u0006\u001DQ:\rçäú", "©®\u0084@ÕX"), 97);
					result = exchanger.Download(job, false, null, cancellationToken, ReportPhaseProgress,
					                            record => records.Add(record));
					// Upload runs after the download, and its records are appended to the same
					// list.
					exchanger.Upload(job, ReportPhaseProgress, record => records.Add(record));

					using (var connection = connectionManager.Connect())
					{
						// accessors.First() supplies the brain id, so an empty accessor list
						// throws here.
						var existingAccessors = accessorRepository.GetByBrain(accessors.First().BrainId);
						// Inserts only accessors whose brain id and accessor id pair is not
						// already stored, so repeated syncs add no duplicate rows.
						foreach (var accessor in accessors.Where(candidate =>
							         existingAccessors.Count(existing =>
								         existing.BrainId == candidate.BrainId &&
								         existing.AccessorId == candidate.AccessorId) == 0))
						{
							connection.Insert(new BrainAccessorEntity
							                  {
								                  Id = Guid.NewGuid(),
								                  BrainId = accessor.BrainId,
								                  AccessorId = accessor.AccessorId,
								                  AccessType = accessor.AccessType
							                  });
						}

						// Nothing inserted above is committed until this call.
						connection.Commit();
					}
				}
			}

			// Reindexing and the preference and theme restore both run only when rebuildIndex is
			// set.
			if (rebuildIndex)
			{
				if (result.ChangedThoughtIds.Count > 0)
				{
					using (var database = databaseFactory.Open(identity))
					{
						for (var i = 0; i < result.ChangedThoughtIds.Count; i++)
						{
							// Cancellation is checked before each thought, so an
							// OperationCanceledException can stop the loop partway; the catch then
							// returns failure without showing an error.
							if (cancellationToken.HasValue)
								cancellationToken.Value.ThrowIfCancellationRequested();

							var thoughtId = result.ChangedThoughtIds[i];
							// Progress is reported every 100th thought, starting at i = 0. With
							// 250 changes, i = 100 gives 81 + (int)(1800 / 250) = 88. The values
							// stay between 81 and 98.
							if (i % 100 == 0)
							{
								var message = Localizer.GetText(Decode("+\u0004\0\u0018\u000Cñ¢ÆêÅÉÛÓÙ\u008D¨½·\u0093", "\u000Eªl=\u001D#"),
								                            new[]
								                            {
									                            i.ToString(Decode("\u000Ew", "")),
									                            result.ChangedThoughtIds.Count.ToString(Decode("m\u001A", "ÑiÒ\u0015dÍ\u009E²Í"))
								                            });
								var percent = 81 + (int)(18f * i / result.ChangedThoughtIds.Count);
								reportProgress.Invoke(message, percent);
								exchangeLogger.Log(ExchangeLogLevel.Info, job,
								                   string.Concat(new[]
								                   {
									                   Decode("", "3vKn<eÊE\u0093CÈ\u001E\u001Bxo"),
									                   $"{i}",
									                   Decode("º\u008E\u0088", "cèüQ\u0016ðµ8\u009DÍC"),
									                   $"{result.ChangedThoughtIds.Count}",
									                   Decode("½", "")
								                   }), 140);
							}

							// Thoughts are updated one at a time, but changes are saved once after
							// the loop.
							indexer.UpdateThought(database, thoughtId, false);
						}

						database.SaveChanges();
					}
				}

				var brainDirectory = filePathResolverFactory.GetBrainDirectory(identity);
				var preferencesPath = Path.Combine(brainDirectory, BrainFileNames.Preferences);
				var themePath = Path.Combine(brainDirectory, BrainFileNames.Theme);

				// Each file is restored into the brain directory only when the job's sync data
				// contains an entry for it.
				if (syncDataStore.HasEntry(jobId, SyncDataKind.BrainFile, BrainFileNames.Preferences))
					syncDataStore.ExtractEntry(jobId, SyncDataKind.BrainFile, BrainFileNames.Preferences, preferencesPath);

				if (syncDataStore.HasEntry(jobId, SyncDataKind.BrainFile, BrainFileNames.Theme))
					syncDataStore.ExtractEntry(jobId, SyncDataKind.BrainFile, BrainFileNames.Theme, themePath);
			}

			clientLogic.RefreshBrains();
			clientLogic.SetBrainState(brainId, accessorId, BrainSyncState.Synced);

			// A brain first synced without an identity is announced as added, and an existing one
			// as updated with the data loaded earlier.
			if (!brainIdentity.HasValue)
			{
				BrainEvents.NotifyBrainAdded(new BrainAddedEvent(accessorId, brainId, false));
			}
			else
			{
				BrainEvents.NotifyBrainUpdated(new BrainUpdatedEvent(brainData));
			}

			Logger.Info(LogFormat.Format($"finished syncing{DateTime.Now - start}", Array.Empty<object>()), 172);

			// The new-item message is shown only for a positive count, which is formatted into the
			// localized text.
			if (newItemCount > 0)
				notifier.ShowMessage(Localizer.GetText(Decode(")]²ßôÙÙÙÞÒº½Û¨²¼«¸", ""), 0, false),
				                     string.Format(Localizer.GetText(Decode("´h||hU\u0006f[M+9&\u0011\u0001\u0003!\u0007\u000CëëÿýûçÙÀÚ¡¡½²°\u0091\u009F", "x\u0096G§¯Â¦}Èq"), 1, false),
				                                   newItemCount));

			return Result<List<SyncRecord>>.Success(records);
		}
		catch (Exception e)
		{
			// Cancellation is neither logged nor shown to the user; every other exception is
			// logged and its message shown.
			if (!(e is OperationCanceledException))
			{
				Logger.Error(LogFormat.Format(Decode("wA#\">!5\u000C\u0004Q\u0003Oû", "ä\u008Bâîÿüø«\u0090é¨ñúÿÓ\u009FÓ½½«Ô¥\u0095¢xyÒé×ìåÖéò\u0082¦ÌÕ¨½Ï»·¿©ÅÑé×ÑÈ²í¯©¦®å{ýæÄæìúÓÐÔÓ¹ùð¹\u008Cë®®¯¤óîüèåþË"),
				                              new object[] { e }), 182);
				notifier.ShowMessage(Localizer.GetText(Decode("îÃÅÓ±¾ÿ\u009D\u00AD\u0094\u0082\u0086¿jk}wxrD@W'", "0Ø¸åèYßýT"), 0, false),
				                     string.Concat(Localizer.GetText(Decode("×ÈÜÜÈµæ\u008A¤¯\u008B\u0099§\u0097dp\u007Fs~PNV", "GÎ:N\u0001\u001DqfàY"), 0, false),
				                                   Decode("\u001F\u0016", ""), e.Message));
			}

			return ResultFactory<Result<List<SyncRecord>>>.Failure((List<string>)null);
		}
		finally
		{
			// Job data is kept only when the exchange settings ask for it.
			if (!ExchangeSettings.RetainJobData)
				syncDataStore.Cleanup(jobId);
			var finishedOperation = UserOperation.Create("", UserOperation.OperationStatus.Finished, ProgressMode.None);
			finishedOperation.JobId = jobId;
			notifier.UpdateOperation(finishedOperation);
		}
	}

	/// <summary>
	/// Reindexes the whole brain, packs it, and writes the package archive to filePath. Progress
	/// goes from the packager's values to 95 and then 100, when the operation is marked completed.
	/// </summary>
	public void ExportBrain(BrainIdentity identity,
	                        string filePath, bool withoutAccessors,
	                        UserOperation operation)
	{
		// Without a caller-supplied operation, a running brain-scoped one with determinate
		// progress is created.
		if (operation == null)
			operation = UserOperation.CreateForBrain(Localizer.GetText(Decode(")]²ßôÙÙÙÞÒº½Û¨²¼«¸", "\u00ADïüùó_\u0088\u0083 "), 0, false),
			                                         identity.BrainId,
			                                         identity.UserId, UserOperation.OperationStatus.Running,
			                                         ProgressMode.Determinate);

		notifier.UpdateOperation(operation);

		using (var database = databaseFactory.Open(identity))
		{
			// Every thought is reindexed and saved before packing, so the package reflects the
			// current index.
			indexer.UpdateAll(database);
			database.SaveChanges();
		}

		var package = BrainPackage.Create(identity);

		var accessors = new List<BrainAccessor>();

		// With withoutAccessors set, the packager gets an empty accessor list.
		if (!withoutAccessors)
			foreach (var accessorEntity in accessorRepository.GetByBrain(package.BrainId))
				accessors.Add((BrainAccessor)accessorEntity);

		packager.Pack(package, accessors, false,
		              (message, progress) =>
		              {
			              // The packager's callback overwrites the message and progress on the
			              // same operation object and republishes it.
			              operation.Message = message;
			              operation.Progress = (int)progress;
			              notifier.UpdateOperation(operation);
		              });

		operation.Message = Localizer.GetText(Decode("rF5#!.O+\u0003\u0013\u001Cêâüþõ×", "²ÖÓÐÙ¹¸®×­·¿\u0094\u0085Ãõÿý"), 0, false);
		operation.Progress = 95;
		notifier.UpdateOperation(operation);

		// Any existing file at the target path is deleted before the archive is saved there.
		if (File.Exists(filePath))
			File.Delete(filePath);

		syncDataStore.SaveTo(package.JobId, SyncDataKind.ExportArchive, PathKind.Absolute, filePath);

		// The package's job data is removed once it has been copied to filePath.
		syncDataStore.Cleanup(package.JobId);
		operation.Message = Localizer.GetText(Decode("ñÃ²¦¢£ð£\u0085\u009D\u0093qaus", "_ÌÌº"), 0, false);
		operation.Progress = 100;

		operation.Status = UserOperation.OperationStatus.Completed;
		notifier.UpdateOperation(operation);
	}

	/// <summary>
	/// Each phase owns a fixed band of the overall bar. Download, for example, covers 65–85, so
	/// current 5 of total 10 gives a ratio of 0.5, overall progress 65 + 10 = 75, and step progress
	/// 50. A phase not listed keeps the 0–0 band and reports 0.
	/// </summary>
	private void ReportPhaseProgress(Guid jobId, SyncPhase phase, int total, int current)
	{
		var operation = UserOperation.Create("", UserOperation.OperationStatus.Running, ProgressMode.Determinate);
		operation.JobId = jobId;

		var phaseStart = 0;
		var phaseEnd = 0;

		if (phase == SyncPhase.CheckChanges)
		{
			operation.Message = Decode("W|z\u007FFYBQQ!m\u0015/\u0016\u0008\u0013\u001F\u0013àâçºóÍÌÙÏ\u00A0¸", "R\u000Cv2,5\u0001ª\u009Eî¨^");
			phaseStart = 0;
			phaseEnd = 15;
		}
		else if (phase == SyncPhase.PrepareUpload)
		{
			operation.Message = Decode("*óçìóî×ÂÜÞà\u008B§»·\u0090", "\u0084æk£1\u0004á");
			phaseStart = 15;
			phaseEnd = 30;
		}
		else if (phase == SyncPhase.UploadFilesToS3)
		{
			operation.Message = Decode(")]²ßôÙÙÙÞÒº½Û¨²¼«¸", "pò\u0086tdg");
			phaseStart = 30;
			phaseEnd = 45;
		}
		else if (phase == SyncPhase.SendUploadReports)
		{
			operation.Message = Decode("Sx~{zU^]U%i\u0015!;\u000B\u0018\0", "\u00896Îtå-¿¬");
			phaseStart = 45;
			phaseEnd = 55;
		}
		else if (phase == SyncPhase.UploadCompleted)
		{
			operation.Message = Decode("1\u001A\0\u0015\u0018÷øû÷Ç\u0087çÛÈ¦¸¿¹³Æ¤\u0080\u009Eny", "_å¢¶¿\u0086ÄÒàØ×£·¹ÚÔ\\ìÝÙ¶òðhlkl");
			phaseStart = 55;
			phaseEnd = 65;
		}
		else if (phase == SyncPhase.Download)
		{
			operation.Message = Decode("OTBW^1:999E-\u0007\u000EàëçûøÊß\u0092ÿ©««¦", "í£¤¯¹è±ö×Þ$ÿ¹²\u0081¸çÿ÷óí»°»Ö܈¼Ú®Õ©·¿¹¯Ô¨¨Ý");
			phaseStart = 65;
			phaseEnd = 85;
		}
		else if (phase == SyncPhase.SendDownloadReports)
		{
			operation.Message = Decode("7\u001C\u001A\u001FæùâññÁ\u008DýÕ¶¬¢¹¿\u0089Ìº\u008Egdc", "Â(\u0091ê]bÑ7");
			phaseStart = 85;
			phaseEnd = 100;
		}

		// The float cast keeps the fraction; integer division would give 0 until current reaches
		// total.
		var ratio = (float)current / total;
		var phaseProgress = (phaseEnd - phaseStart) * ratio;

		operation.Progress = phaseStart + (int)phaseProgress;
		operation.State = ProgressMode.Determinate;
		operation.StepProgress = (int)(ratio * 100f);

		notifier.UpdateOperation(operation);
	}

	/// <summary>
	/// XORs each character with (seed + 7 * i) % 255, where seed is the sum of the first four key
	/// characters. For example, a seed of 300 at i = 2 gives 314 % 255 = 59. Because XOR undoes
	/// itself, running the result through again with the same key restores the input.
	/// </summary>
	private static string Decode(string value, string key)
	{
		var seed = (char)(key[0] + key[1] +
		                  key[2] + key[3]);

		var chars = value.ToCharArray();

		for (var i = 0; i < chars.Length; i++)
			chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));

		return new string(chars);
	}

	/// <summary>
	/// A static logger, named through Decode, used by SyncBrain for timing and error entries.
	/// </summary>
	private static readonly ILogger Logger = LogManager.GetLogger(Decode("+¥+¢\"", "3¾5\u0018"));
}
