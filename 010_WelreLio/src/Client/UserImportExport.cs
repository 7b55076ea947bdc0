/*
 * Runs the client side of importing a brain from prepared job data and of exporting a brain to an
 * archive file. An import builds or reuses an AccessContext and pauses file-system event
 * processing for that user and brain while the pre-processor and JSON importer run. For
 * conversions it then recalculates thought icons and copies id-map files; after that it writes
 * metadata, marks the brain ready to sync and raises an event. Import progress reaches the
 * notification manager through OnStatusUpdate, and the job's sync directory is cleaned up whatever
 * the outcome. An export commits a sync point, runs the JSON exporter and moves the resulting zip
 * to the requested file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using WelreLio.Client.Data;
using WelreLio.Client.Model;
using WelreLio.Core;
using WelreLio.Core.DataExchange;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using AccessType = WelreLio.Core.Model.AccessType;
using WelreLio.Core.Response;
using WelreLio.Sys.Logging;

namespace WelreLio.Client
{
	public class UserImportExport
	{
		private static readonly ILogger logger = WelreLio.Sys.Logging.LogManager.GetLogger("WelreLio.Client.UserImportExport");

		private readonly CoreFilePathResolver coreFilePathResolver;
		private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
		private readonly FileSystemEventProcessor fileSystemEventProcessor;
		private readonly NotificationManager notificationManager;
		private readonly JsonImporter jsonImporter;
		private readonly JsonExporter jsonExporter;
		private readonly ImportPreProcessor importPreProcessor;
		private readonly IClientDataConnectionManager clientDataConnectionManager;
		private readonly ClientLogic clientLogic;
		private readonly BrainLogic brainLogic;
		private readonly BrainTransactionProvider brainTransactionProvider;
		private readonly IDataExchangeLogger dataExchangeLogger;

		/// <summary>
		/// Dependencies are stored as given; only the data-exchange logger is derived, fetched from
		/// the provider under this class's name.
		/// </summary>
		public UserImportExport(CoreFilePathResolver coreFilePathResolver, IBrainFilePathResolverFactory brainFilePathResolverFactory, FileSystemEventProcessor fileSystemEventProcessor, NotificationManager notificationManager, JsonImporter jsonImporter, JsonExporter jsonExporter, ImportPreProcessor importPreProcessor, IClientDataConnectionManager clientDataConnectionManager, ClientLogic clientLogic, BrainLogic brainLogic, BrainTransactionProvider brainTransactionProvider, IDataExchangeLoggerProvider dataExchangeLoggerProvider)
		{
			this.coreFilePathResolver = coreFilePathResolver;
			this.brainFilePathResolverFactory = brainFilePathResolverFactory;
			this.fileSystemEventProcessor = fileSystemEventProcessor;
			this.notificationManager = notificationManager;
			this.jsonImporter = jsonImporter;
			this.jsonExporter = jsonExporter;
			this.importPreProcessor = importPreProcessor;
			this.clientDataConnectionManager = clientDataConnectionManager;
			this.clientLogic = clientLogic;
			this.brainLogic = brainLogic;
			this.brainTransactionProvider = brainTransactionProvider;
			this.dataExchangeLogger = dataExchangeLoggerProvider.GetLogger("WelreLio.Client.UserImportExport");
		}

		/// <summary>
		/// Returns a success response holding each entity that the importer or the sync-point
		/// insertion reported as failed, or an error response with no message on any exception.
		/// Cancellation through ct also ends as an error, but it raises no alert. A non-null
		/// existingBrainAccessContext means importing into an existing brain; null means creating a
		/// new brain whose context is built from brainAccessEntries. progressDelegate is used only
		/// in the conversion icon phase.
		/// </summary>
		public GenericResponse<List<SyncEntityBase>> VerifyAndImport(Guid jobId, Guid brainId, Guid userId, string accountKey, AccessContext? existingBrainAccessContext, IEnumerable<CoreBrainAccessEntry> brainAccessEntries, bool isConversion, int orphanedAttachmentCount, CancellationToken? ct, Action<string, int> progressDelegate)
		{
			try
			{
				var startImportTime = DateTime.Now;
				AccessContext accessContext;

				if (existingBrainAccessContext != null)
				{
					accessContext = existingBrainAccessContext;
				}
				else
				{
					// Single throws unless exactly one entry has this user as accessor, and that
					// throw ends the import as an error. The new context marks the user as master
					// accessor and uses the brain id's string form as the brain key.
					var accessEntryForUserId = brainAccessEntries.Single(e => e.AccessorId == userId);
					var userAccessType = accessEntryForUserId.AccessType;
					accessContext = new AccessContext(
						userId: userId,
						accountKey: accountKey,
						brainId: brainId,
						brainKey: brainId.ToString(),
						accessType: userAccessType,
						isMasterAccessor: true);
				}

				var job = new UserImportJob(
					id: jobId,
					userId: userId,
					accountKey: accountKey,
					brainId: brainId,
					accessContext: accessContext);
				// Stays null on the new-brain path; only the existing-brain path creates one,
				// which later goes into the data-changed event.
				Evictor evictor = null;
				JsonImportResult importResult;
				// Collects failures from every importer callback on both paths and becomes the
				// payload of the success response.
				var failedObjects = new List<SyncEntityBase>();
				// File-system events for this user and brain stay paused until this using block
				// ends. That covers pre-processing, the import and access-entry insertion, but not
				// the icon and file-copy steps that follow.
				using (fileSystemEventProcessor.GetPauseHandle(Tuple.Create(accessContext.UserId, accessContext.BrainId)))
				{
					if (existingBrainAccessContext != null)
					{
						evictor = Evictor.Create(brainId);
						importPreProcessor.Process(job, true, true);
						importResult = jsonImporter.Import(job, false, evictor, ct, OnStatusUpdate, (SyncEntityBase failedObject) => { failedObjects.Add(failedObject); } );
					}
					else
					{
						// For a new brain, initialization sits between pre-processing and the
						// import, and sync points are inserted after the import; failures from
						// both steps go to the same list.
						importPreProcessor.Process(job, false, false);
						clientLogic.InitializeNewBrainBeforeImport(job);
						dataExchangeLogger.Log(LogLevel.Info, job, "Inserted New Brain");
						importResult = jsonImporter.Import(job, false, evictor, ct, OnStatusUpdate, (SyncEntityBase failedObject) => { failedObjects.Add(failedObject); });
						jsonImporter.InsertSyncPoints(job, OnStatusUpdate, (SyncEntityBase failedObject) => { failedObjects.Add(failedObject); });

						using (var conn = clientDataConnectionManager.GetConnection())
						{
							// First() takes the brain id from the first entry and throws on an
							// empty sequence. Entries already stored with the same BrainId and
							// AccessorId are skipped, so an existing pair gets no second row. The
							// remaining entries are inserted with fresh ids and saved together.
							var existingEntries = conn.GetBrainAccessEntriesForBrain(brainAccessEntries.First().BrainId);
							foreach (var accessEntry in brainAccessEntries.Where(bae => existingEntries.Count(ee => ee.BrainId == bae.BrainId && ee.AccessorId == bae.AccessorId) == 0))
							{
								conn.Insert(new ClientBrainAccessEntry { Id = Guid.NewGuid(), BrainId = accessEntry.BrainId, AccessorId = accessEntry.AccessorId, AccessType = accessEntry.AccessType });
							}
							conn.SaveChanges();
						}
					}
				}

				// Conversion-only work: recompute the icons of thoughts whose attachments changed,
				// then carry the import's id-map files into the brain directory.
				if (isConversion)
				{
					if (importResult.ThoughtIdsWithAttachmentChanges.Count > 0)
					{
						using (var transaction = brainTransactionProvider.Create(accessContext))
						{
							// All icons are recalculated in one transaction that is committed
							// after the loop; a cancellation thrown inside the loop leaves the
							// using block without Commit.
							for (var index = 0; index < importResult.ThoughtIdsWithAttachmentChanges.Count; index++)
							{
								if (ct != null)
								{
									((CancellationToken)ct).ThrowIfCancellationRequested();
								}

								var thoughtId = importResult.ThoughtIdsWithAttachmentChanges[index];
								// Progress is reported at index 0 and at every 100th thought after
								// it. With 250 thoughts, index 100 gives 81 + 1800 / 250 = 88 by
								// integer division, and index 200 gives 81 + 3600 / 250 = 95.
								// Because index stays below the count, the value stays between 81
								// and 98.
								if (index % 100 == 0)
								{
									var statusMessage = Localization.GetText("Import.UpdatedIcons", index.ToString("N0"), importResult.ThoughtIdsWithAttachmentChanges.Count.ToString("N0"));
									var progress = 81 + 18 * index / importResult.ThoughtIdsWithAttachmentChanges.Count;
									progressDelegate(statusMessage, progress);
									dataExchangeLogger.Log(LogLevel.Info, job, $"Updating icon: {index} / {importResult.ThoughtIdsWithAttachmentChanges.Count}.");
								}
								brainLogic.CalculateThoughtIcon(transaction, thoughtId);
							}
							transaction.Commit();
						}
					}

					// The id-map files are copied only if they exist in the job's import
					// directory. File.Copy without the overwrite flag throws if a file of that
					// name is already in the brain directory, and that ends the import as an
					// error.
					var importCacheDirPath = coreFilePathResolver.GetSyncImportDir(jobId);
					var thoughtIdCachePath = Path.Combine(importCacheDirPath, "ImportGuidMapThoughts.txt");
					var linkIdCachePath = Path.Combine(importCacheDirPath, "ImportGuidMapLinks.txt");
					var brainDestinationPath = brainFilePathResolverFactory.ResolveBrainDirectory(accessContext);
					if (File.Exists(thoughtIdCachePath))
					{
						File.Copy(thoughtIdCachePath, Path.Combine(brainDestinationPath, "ImportGuidMapThoughts.txt"));
					}
					if (File.Exists(linkIdCachePath))
					{
						File.Copy(linkIdCachePath, Path.Combine(brainDestinationPath, "ImportGuidMapLinks.txt"));
					}
				}

				// Reached only after a successful import on either path. The brain is set to
				// ReadyToSync before listeners are told, through a data-changed event carrying the
				// evictor for an existing brain or a brains-list update for a new one.
				clientLogic.WriteMetaData();
				clientLogic.SetBrainState(brainId, userId, BrainState.ReadyToSync);
				if (existingBrainAccessContext != null)
				{
					EventBus.FireDataChanged(new DataChangedEventArgs(evictor));
				}
				else
				{
					EventBus.FireUpdatedBrainsList();
				}

				logger.Info("Finished Import In: {0}", DateTime.Now - startImportTime);

				// The orphaned count comes from the caller; a positive value only adds an alert
				// and does not change the success result.
				if (orphanedAttachmentCount > 0)
				{
					notificationManager.RaiseAlert(Localization.GetText("Import.ImportHadOrphanedAttachments"), string.Format(Localization.GetText("Import.ImportHadOrphanedAttachments", 1), orphanedAttachmentCount));
				}
				return GenericResponse<List<SyncEntityBase>>.CreateSuccess(failedObjects);
			}
			catch (Exception e)
			{
				// Cancellation is neither logged nor shown to the user, but it still produces the
				// error response below.
				if (e is OperationCanceledException == false)
				{
					logger.Error("Exception {0}", e);
					notificationManager.RaiseAlert(Localization.GetText("Import.ErrorDialogTitle"), Localization.GetText("Import.ErrorUnexpected") + "\n\n" + e.Message);
				}
				return Response<GenericResponse<List<SyncEntityBase>>>.CreateError((string)null);
			}
			finally
			{
				// Runs on success, error and cancellation alike, deleting the job's whole sync
				// directory unless the keep flag is set.
				if (DataExchangeConstants.KEEP_MERGE_FILES == false)
				{
					FileManager.DeleteDirectory(coreFilePathResolver.GetSyncDir(jobId), true);
				}

				// An empty, short system notification is broadcast with jobId as its Id, the same
				// field OnStatusUpdate sets on its progress notifications.
				var notification = Notification.CreateSystemNotification("", Notification.DurationType.Short);
				notification.Id = jobId;
				notificationManager.BroadcastNotification(notification);
			}
		}

		/// <summary>
		/// Creates a default brain notification when none is given and reuses that one object for
		/// every later update, so all progress lands on one notification. There is no exception
		/// handling here: a failure propagates to the caller, and the notification keeps its last
		/// progress and its Never duration.
		/// </summary>
		public void ExportBrainArchive(AccessContext accessContext, string destinationFile, bool enableToAnyUser, Notification notification)
		{
			if (notification == null)
			{
				notification = Notification.CreateBrainNotification(Localization.GetText( "Export.Exporting"), accessContext.BrainId, accessContext.UserId, Notification.DurationType.Never, NotificationProgressIndicator.Fill);
			}
			notificationManager.BroadcastNotification(notification);

			// A sync point is created if needed and committed before the export reads the brain.
			using (var transaction = brainTransactionProvider.Create(accessContext))
			{
				brainLogic.CreateSyncPointIfNeeded(transaction);
				transaction.Commit();
			}

			var request = ExportRequest.ForUserExport(accessContext);

			var brainAccessEntries = new List<CoreBrainAccessEntry>();
			// With enableToAnyUser true the list stays empty; otherwise the brain's stored access
			// entries are handed to the exporter.
			if (enableToAnyUser == false)
			{
				using (var conn = clientDataConnectionManager.GetConnection())
				{
					foreach (var brainAccessEntry in conn.GetBrainAccessEntriesForBrain(request.BrainId))
					{
						brainAccessEntries.Add((CoreBrainAccessEntry)brainAccessEntry);
					}
				}
			}

			// Each exporter callback copies message and progress into the shared notification,
			// truncating progress to int, and broadcasts it again.
			jsonExporter.Export(request, brainAccessEntries, false, (message, progress) => { notification.Message = message; notification.Progress = (int)progress; notificationManager.BroadcastNotification(notification); } );

			notification.Message = Localization.GetText( "Export.CleaningUp");
			notification.Progress = 95;
			notificationManager.BroadcastNotification(notification);

			// The exporter's zip sits at a path keyed by request.Id. Any existing destination file
			// is deleted first and its folder created, then the zip is moved there and the
			// request's sync directory removed.
			var localSyncZipPath = coreFilePathResolver.GetLocalSyncZipPath(request.Id);
			if (File.Exists(destinationFile))
			{
				File.Delete(destinationFile);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(destinationFile));
			File.Move(localSyncZipPath, destinationFile);
			FileManager.DeleteDirectory(coreFilePathResolver.GetSyncDir(request.Id), true);

			// The final update also changes the duration from Never to Normal.
			notification.Message = Localization.GetText("Export.Finished");
			notification.Progress = 100;
			notification.Duration = Notification.DurationType.Normal;
			notificationManager.BroadcastNotification(notification);
		}

		/// <summary>
		/// Maps an importer step to a band of overall progress and places the step's own completion
		/// inside that band. LoadingThoughts spans 30–45, so 50 of 200 items gives progress 0.25,
		/// span 15 × 0.25 = 3.75, Progress 33 and SubProgress 25. A step not listed leaves both
		/// bounds at 0 and the message empty. Each call broadcasts a new notification with duration
		/// Never and fixed English text rather than Localization lookups.
		/// </summary>
		private void OnStatusUpdate(Guid jobId, ImportStatusStep step, int totalItemCount, int completedItemCount)
		{
			var notification = Notification.CreateSystemNotification("", Notification.DurationType.Never, NotificationProgressIndicator.Fill);
			notification.Id = jobId;

			var start = 0;
			var end = 0;
			switch (step)
			{
				case ImportStatusStep.LoadingAttachments:
					notification.Message = "Processing Attachment Records";
					start = 0;
					end = 15;
					break;
				case ImportStatusStep.LoadingLinks:
					notification.Message = "Processing Links";
					start = 15;
					end = 30;
					break;
				case ImportStatusStep.LoadingThoughts:
					notification.Message = "Processing Thoughts";
					start = 30;
					end = 45;
					break;
				case ImportStatusStep.LoadingEvents:
					notification.Message = "Processing Events";
					start = 45;
					end = 55;
					break;
				case ImportStatusStep.LoadingSyncPoints:
					notification.Message = "Processing Internal Items";
					start = 55;
					end = 65;
					break;
				case ImportStatusStep.CopyingAttachments:
					notification.Message = "Processing Attachment Files";
					start = 65;
					end = 85;
					break;
				case ImportStatusStep.PatchingContainers:
					notification.Message = "Processing Internal Items";
					start = 85;
					end = 100;
					break;
			}
			// Float division keeps the fraction that integer division would drop; the span is
			// truncated only when it is added to the band start.
			float progress = ((float)completedItemCount) / totalItemCount;
			float span = (end - start) * progress;
			notification.Progress = start + (int)span;
			notification.SubProgressIndicator = NotificationProgressIndicator.Fill;
			notification.SubProgress = (int)(progress * 100);

			notificationManager.BroadcastNotification(notification);
		}
	}
}
