/*
 * Runs the server side of a data exchange sync job on top of injected stores, importer, publisher
 * and analyzer. An incoming package is checked, unpacked from the Incoming folder into an exchange
 * folder, imported, and the result published back through the publisher. Each database step opens
 * its own BrainDataContext from the connection manager and disposes it before returning. Log text
 * is built at runtime by DecodeString from pairs of literal strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.Compression;
using WelreLio.Core.Data;
using WelreLio.Core.Model;
using WelreLio.Core.Packaging;

namespace WelreLio.Core.Sync {
	public sealed class DataExchangeSyncManager {
		readonly IEventAggregator _eventAggregator;
		readonly IDataExchangeImporter _importer;
		readonly IDataExchangePublisher _publisher;
		readonly ISyncAnalyzer _syncAnalyzer;
		readonly IBrainDataConnectionManager _connectionManager;
		readonly ISyncDataStore _syncDataStore;
		readonly IDataExchangeLogger _logger;
		readonly INativeCoreUtilities _nativeUtilities;
		readonly IDataExchangeSettings _settings;
		DateTime _lastSyncTime = DateTime.MinValue;
		long _lastSyncSize = -1;
		long _longRunningThreshold = 500000000000;
		long _notificationThreshold = 5000;
		public DataExchangeSyncManager(IEventAggregator eventAggregator, IDataExchangeImporter importer, IDataExchangePublisher publisher, ISyncAnalyzer syncAnalyzer, IBrainDataConnectionManager connectionManager, ISyncDataStore syncDataStore, IDataExchangeLoggerProvider loggerProvider, INativeCoreUtilities nativeUtilities, IDataExchangeSettings settings) {
			_eventAggregator = eventAggregator;
			_importer = importer;
			_publisher = publisher;
			_syncAnalyzer = syncAnalyzer;
			_connectionManager = connectionManager;
			_syncDataStore = syncDataStore;
			_nativeUtilities = nativeUtilities;
			_settings = settings;
			// The logger name is produced by DecodeString like every other log text, so the key
			// passed here must hold at least four characters.
			_logger = loggerProvider.GetLogger(DecodeString("", "\u008E¶l\u0094j©'"));
		}

		/// <summary>
		/// Returns on the first of ten operating-mode entity sets that has a row for brainId, so
		/// later queries run only when every earlier set is empty; the context is disposed on every
		/// return path.
		/// </summary>
		public bool HasAnyData(BrainConnection connection, BrainIdentifier brainId) {
			using (BrainDataContext context = _connectionManager.OpenContext(connection)) {
				if (context.Any<ExchangeOperatingModeProperty>(brainId)) {
					return true;
				}
				if (context.Any<ExchangeOperatingModeNormalSchema>(brainId)) {
					return true;
				}
				if (context.Any<ExchangeOperatingModeStrictSchema>(brainId)) {
					return true;
				}
				if (context.Any<ExchangeOperatingModeLaxSchema>(brainId)) {
					return true;
				}
				if (context.Any<ExchangeOperatingModeCrudOperations>(brainId)) {
					return true;
				}
				if (context.Any<ExchangeOperatingModeIncludesTags>(brainId)) {
					return true;
				}
				if (context.Any<ExchangeOperatingModeIncludesFilesStores>(brainId)) {
					return true;
				}
				if (context.Any<ExchangeOperatingModeProjections>(brainId)) {
					return true;
				}
				if (context.Any<ExchangeOperatingModeProjectionsWithData>(brainId)) {
					return true;
				}
				if (context.Any<ExchangeOperatingModeMetaFileStorageConfig>(brainId)) {
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Same ten checks in the same order as HasAnyData, each awaited in turn rather than run in
		/// parallel, so at most one query is in flight per call.
		/// </summary>
		public async Task<bool> HasAnyDataAsync(BrainConnection connection, BrainIdentifier brainId) {
			using (BrainDataContext context = _connectionManager.OpenContext(connection)) {
				if (await context.AnyAsync<ExchangeOperatingModeProperty>(brainId)) {
					return true;
				}
				if (await context.AnyAsync<ExchangeOperatingModeNormalSchema>(brainId)) {
					return true;
				}
				if (await context.AnyAsync<ExchangeOperatingModeStrictSchema>(brainId)) {
					return true;
				}
				if (await context.AnyAsync<ExchangeOperatingModeLaxSchema>(brainId)) {
					return true;
				}
				if (await context.AnyAsync<ExchangeOperatingModeCrudOperations>(brainId)) {
					return true;
				}
				if (await context.AnyAsync<ExchangeOperatingModeIncludesTags>(brainId)) {
					return true;
				}
				if (await context.AnyAsync<ExchangeOperatingModeIncludesFilesStores>(brainId)) {
					return true;
				}
				if (await context.AnyAsync<ExchangeOperatingModeProjections>(brainId)) {
					return true;
				}
				if (await context.AnyAsync<ExchangeOperatingModeProjectionsWithData>(brainId)) {
					return true;
				}
				if (await context.AnyAsync<ExchangeOperatingModeMetaFileStorageConfig>(brainId)) {
					return true;
				}
				return false;
			}
		}




		/// <summary>
		/// Any failure while creating or saving the sync point is logged as a warning and
		/// swallowed, so callers get no signal that the row was not written.
		/// </summary>
		public void CreateCommonSyncPoint(ISyncJob job) {
			using (BrainDataContext context = _connectionManager.OpenContext(job.Connection)) {
				try {
					CommonSyncPoint syncPoint = CommonSyncPoint.Create(job.JobId, job.ClientId, job.SyncInfo.NewSyncPointDateTime);
					context.Add<CommonSyncPoint>(syncPoint);
					context.SaveChanges();
					_logger.Log(ExchangeLogLevel.Info, job, DecodeString("ÌäøÅß×Ýà©«¢ü\u0090\u0093\u009F\u009B wa|rW\n\u0019", "Ó\u0085û:\u0012") + syncPoint.CreationDateTime + DecodeString("Ð", "\u0080\u0084%Ïç"), 147);
					return;
				} catch (Exception) {
					_logger.Log(ExchangeLogLevel.Warn, job, DecodeString("û¥¢¾¼\u0084Ç\u009A\u009AÜsy{mE\u0007@PKc9(6<F\u001D\u001B\u0012ìýª·", "Óó\u0083rÀÝÁ\u0013¶ò×S") + job.JobId + DecodeString("´\u0081áÈØÒ¶¢¼¾Î", "|\u008B|\u0016Ý¿-ãþî"), 151);
					return;
				}
			}
		}
		/// <summary>
		/// Order matters: validation, extraction, staging clear, import, then publish. Validation
		/// only logs problems, and an exception while opening or reading the archive is also just
		/// logged, so a bad package still goes on to extraction.
		/// </summary>
		public void ProcessIncomingPackage(ISyncJob job, bool isTest, bool includePostCommit, ExchangeResult result) {
			_logger.Log(ExchangeLogLevel.Info, job, DecodeString("àÂÔÛÔ¯£³û\u0084\u0086\u0082×\u0092ics;RHD_M", "ówöAÖÖ=Q\u0013[r"), 158);
			bool isDelta, isDeltaAfterImport;
			try {
				using (System.IO.Stream stream = _syncDataStore.OpenStream(job.JobId, DataExchangeFolder.Incoming, PackageFileNames.Package, FileAccess.Read, 0L, 0L)) {
					foreach (string problem in ZipFileExtractor.ValidateArchive(stream, _syncDataStore.GetKnownFileNames())) {
						_logger.Log(ExchangeLogLevel.Warn, job, DecodeString("éÝÕÕ\u00AD½·ù\u0086\u008E\u0082\u0090Ütjfq\0N]\u0015H,%q40\u0008\nT\u000Fí©õïê×ÍÐÎûè", "¬|¥") + problem, 165);
					}
				}
			} catch (Exception ex) {
				_logger.Log(ExchangeLogLevel.Warn, job, DecodeString("%\u001F\r\u0010\u000C÷ãþö¿ÇÙÀÞ¯¹¤¾°\u0082Ì\u0087\u0095\"jxr}N\u000CUU3h#93\u0003K\u0002\u0018ôïý¯¼", "\u0013cut") + ex, 171);
			}
			_logger.Log(ExchangeLogLevel.Info, job, DecodeString("QebxCLG[[", "æwÞÆ¸s¤.~é"), 174);
			// Live jobs extract to Exchange only. Test jobs extract to ExchangeTest, optionally
			// unpack the post-commit package too, and raise PublishClientPreProcess; live jobs
			// never raise that event here.
			if (!isTest) {
				ExtractPackage(job, PackageFileNames.Package, DataExchangeFolder.Exchange);
			} else {
				ExtractPackage(job, PackageFileNames.Package, DataExchangeFolder.ExchangeTest);
				if (includePostCommit) {
					ExtractPackage(job, PackageFileNames.PostCommitPackage, DataExchangeFolder.ExchangeTestPostCommit);
				}
				_eventAggregator.Publish(new PublishClientPreProcess(job, isTest));
			}
			_logger.Log(ExchangeLogLevel.Info, job, DecodeString("ï´¨¤º\u0090\u0080\u009E\u0090Þ`bf;R[_T[6?:4\u0006", "é\u0093¡\u00A0x\u0088c\u0096\u000C[?(*\\DGÑ"), 191);
			_syncDataStore.ClearStaging(job.JobId);
			// The delta flag is captured before import and passed to the importer.
			isDelta = job.Mode == SyncMode.Delta;
			_logger.Log(ExchangeLogLevel.Info, job, DecodeString("\u0015\r÷ýoo³¼¯®Ø¢¤ë¨gI9C4æèÛ×ÓÞç\u0098øÍãêó'+é)å", "\u0008ô££û0"), 196);
			_importer.Import((IDataExchangeJob)job, isDelta, true);
			// Mode is read again after the import, so Publish and the log line see the mode as it
			// stands after import rather than the earlier isDelta value.
			isDeltaAfterImport = job.Mode == SyncMode.Delta;
			_logger.Log(ExchangeLogLevel.Info, job, DecodeString("¯`mwc\u0001\\@\u0016T);=+\u0014IN?\u0013áÞèèú\u009C\u008D", ",\u007F\u008A\u0095®\u0002T\u0016´d7\u0017è½\u00ADåÂ\u00865ZL") + job.Mode + DecodeString("", "üH") + isDeltaAfterImport, 201);
			// No cancellation token is supplied. Progress reports go to OnProgress, which discards
			// them, and errors go to OnError, which throws.
			_publisher.Publish(job, isDeltaAfterImport, result, default(CancellationToken?), new Action<Guid, ExchangeProgressStage, int, int>(OnProgress), new Action<ExchangeError>(OnError));
		}

		/// <summary>
		/// Builds a request with an empty Guid list and passes false plus a callback that ignores
		/// every progress message.
		/// </summary>
		public SyncAnalysis AnalyzeSync(ISyncJob job) {
			SyncAnalysisRequest request = SyncAnalysisRequest.Create(job, new List<Guid>());
			return _syncAnalyzer.Analyze(request, false, new Action<string, double>((string message, double progress) => {
				return;
			}));
		}

		/// <summary>
		/// Uses the same progress and error handlers as ProcessIncomingPackage, so any error
		/// reported during export surfaces as an exception from OnError.
		/// </summary>
		public void ExportPackage(ISyncJob job) {
			_publisher.Export(job, new Action<Guid, ExchangeProgressStage, int, int>(OnProgress), new Action<ExchangeError>(OnError));
		}

		void OnProgress(Guid id, ExchangeProgressStage stage, int current, int total) {
		}
		/// <summary>
		/// Sums the first four key characters into a 16-bit seed, with char arithmetic wrapping at
		/// 65536, and XORs each value character with (seed + index * 7) % 255. With a seed of 300,
		/// index 0 uses 45 and index 1 uses 52. The key needs at least four characters or indexing
		/// throws IndexOutOfRangeException; characters past the fourth are ignored.
		/// </summary>
		static string DecodeString(string value, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3] );
			char[] chars = value.ToCharArray();
			for (int index = 0; index < chars.Length; index++) {
				chars[index] = (char)(chars[index] ^ ((int)seed + index * 7) % 255);
			}
			return new string(chars);
		}
		/// <summary>
		/// Turns every reported ExchangeError into a plain Exception with a fixed message, dropping
		/// the error's own details, and it propagates out of the publisher call.
		/// </summary>
		void OnError(ExchangeError error) {
			throw new Exception(DecodeString("YGDX^&i$8~\u000C\u0002\0\u001Fóü¯ùï\u0084ÞÂÝ¡³«õ¹\u008D\u009E\u0098\u008Cy", "µ²\u001D\u0099è«¿¢±"));
		}
		/// <summary>
		/// Reads the package twice: once to count entries so the target folder can be prepared, and
		/// again to extract, because the first stream is consumed and disposed.
		/// </summary>
		void ExtractPackage(IDataExchangeJob job, string fileName, DataExchangeFolder folder) {
			System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
			long entryCount = 0;
			// If counting fails, the warning is logged and entryCount stays 0, so PrepareFolder
			// still runs, with a count of zero.
			try {
				using (System.IO.Stream countStream = _syncDataStore.OpenStream(job.JobId, DataExchangeFolder.Incoming, fileName, FileAccess.Read, 0L, 0L)) {
					entryCount = ZipFileExtractor.CountEntries(countStream);
				}
			} catch (Exception ex) {
				_logger.Log(ExchangeLogLevel.Warn, job, DecodeString("\u0083µ·¾\u0092\u009D\u0099\u0098\u0090&n|~ABYYYe*<(A\u001C\0\u0002\u001Cè«ç÷ÚÎÞÅÙ§ê¢±¥\u0083×Ô", "\u0005V\u0097Óôå") + ex, 244);
			}
			_syncDataStore.PrepareFolder(job.JobId, folder, entryCount);
			// Elapsed time uses the constant "c" TimeSpan format, for example 00:00:03.2500000;
			// the N0 count gets group separators, such as 12,345.
			_logger.Log(ExchangeLogLevel.Info, job, DecodeString("¾\u0084\u009A`o1vzCIQ_xi", "76\u00ADÒ.") + $"{entryCount:N0}" + DecodeString("", "\u0081\"¯nÌå\u0081c`:Ô\u009EÖã3") + $"{stopwatch.Elapsed:c}", 248);
			using (System.IO.Stream packageStream = _syncDataStore.OpenStream(job.JobId, DataExchangeFolder.Incoming, fileName, FileAccess.Read, 0L, 0L)) {
				// Both the package reader and every entry writer wrap their streams in 10000-byte
				// buffers.
				using (System.IO.Stream bufferedStream = new System.IO.BufferedStream(packageStream, 10000)) {
					ZipFileExtractor.Extract(bufferedStream, new Action<string>((string directoryName) => {
						_syncDataStore.CreateDirectory(job.JobId, folder, directoryName);
						return;
					}), new Func<string, System.IO.Stream>((string entryName) => {
						try {
							// Each entry is written into the target folder under its entry name.
							// If opening fails, the entry name is logged and the exception
							// rethrown, which stops the extraction.
							return new System.IO.BufferedStream(_syncDataStore.OpenStream(job.JobId, folder, entryName, FileAccess.Write, 0L, 0L), 10000);
						} catch (Exception) {
							_logger.Log(ExchangeLogLevel.Error, job, DecodeString("${#\"+(huu*04.\u001F!\u000C<%3)&#\"u#9/$\x0015\x00?::&\"\"", "5\u0095Y¾\u000EJq'>!") + entryName, 262);
							throw;
						}
					}), new Func<string, DateTime, bool>((string entryName, DateTime modified) => {
						// Returns false for every entry, whatever its name or modification time.
						return false;
					}), new Action<string>((string message) => {
						// Messages from the extractor are forwarded to the job log at Info level.
						_logger.Log(ExchangeLogLevel.Info, job, message, 268);
						return;
					}));
				}

			}
			_logger.Log(ExchangeLogLevel.Info, job, DecodeString("Íû÷ÉÔÆÐØã¿¿¨¾\u0085\u0086\u009D\u0095d$1]sG]G^&i%9.\u0004\u000F\u0018Zõáâó§\u0084", "²\u0097Çya5W/Å7a") + $"{stopwatch.Elapsed:c}", 271);
		}

		/// <summary>
		/// CommonSyncPointId must have a value; .Value throws InvalidOperationException when it is
		/// null. Only LastSyncDateTime is changed before the update is saved.
		/// </summary>
		public void UpdateCommonSyncPoint(IDataExchangeJob job) {
			using (BrainDataContext context = _connectionManager.OpenContext(job.Connection)) {
				CommonSyncPoint syncPoint = context.Find<CommonSyncPoint>(job.SyncInfo.CommonSyncPointId.Value);
				syncPoint.LastSyncDateTime = job.SyncInfo.NewSyncPointDateTime;
				context.Update<CommonSyncPoint>(syncPoint, true, false);
				context.SaveChanges();
			}
		}

		public void CleanupExchangeFiles(IDataExchangeJob job) {
			// When the KeepExchangeFiles diagnostic flag is set, the files are left in place.
			// Otherwise a failed delete is logged as an error and not rethrown, so cleanup never
			// fails the job.
			if (!DataExchangeDiagnostics.KeepExchangeFiles) {
				try {
					_syncDataStore.DeleteExchangeFiles(job.JobId);
				} catch (Exception ex) {
					_logger.Log(ExchangeLogLevel.Error, job, DecodeString("@A5\u007Fï¬·¹»äådy\"{\u007Fißº¥¨ÙYuu'Ä»åÌ§¡|v29\u001Beg2:hh\u0017\u0011", "4\u0005(n¬") + job.JobId + DecodeString("¼ÒÏ", "?ÝC\u0081¼Sý¸\u0086") + ex, 293);
				}
			}
		}
	}
}
