/*
 * Moves one sync job's data between the client and the server-side sync service, with every remote
 * call going through the SyncServiceProxy for the job's account. A job is driven through
 * StartSync, which registers it with the job tracker, then Upload and/or Download. WaitForDelta
 * and WaitForServerMerge block on one-second status polling. Finalize completes or retries the job
 * and updates the local file and deletion records to match the server's merge. Upload reads the
 * package through ISyncDataStore, while Download writes into SyncFileStore, so each transfer can
 * resume from a caller-supplied offset.
 */
using WelreLio.Client.Data;
using WelreLio.Client.Entities;
using WelreLio.Client.Services;
using WelreLio.Core.Data;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Core.Storage;

namespace WelreLio.Client.Sync
{
	public sealed class SyncTransferService
	{
		private readonly IDataExchangeLogger _logger;

		private readonly IClientLogic _clientLogic;

		private readonly DataExchangeJobTracker _jobTracker;

		private readonly ISyncDataStore _syncDataStore;

		private readonly SyncFileStore _fileStore;

		private readonly IBrainDataConnectionManager _brainDataConnectionManager;

		private readonly IClientDataConnectionManager _clientDataConnectionManager;

		private readonly SyncFileRepository _syncFileRepository;

		/// <summary>
		/// Delay between status polls in both wait loops; those loops have no timeout and end only
		/// on a failed call, a failed sync or the awaited flag.
		/// </summary>
		private static readonly System.TimeSpan PollInterval = System.TimeSpan.FromSeconds(1.0);

		/// <summary>
		/// Upload chunks are 2 MiB and download chunks are 4 MiB, so resume offsets map to
		/// different chunk numbers in each direction.
		/// </summary>
		private const int UploadChunkSize = 2097152;

		private const int DownloadChunkSize = 4194304;

		public SyncTransferService(IClientLogic clientLogic, DataExchangeJobTracker jobTracker, ISyncDataStore syncDataStore, SyncFileStore fileStore, IBrainDataConnectionManager brainDataConnectionManager, IClientDataConnectionManager clientDataConnectionManager, IDataExchangeLoggerProvider loggerProvider, SyncFileRepository syncFileRepository)
		{
			this._clientLogic = clientLogic;
			this._jobTracker = jobTracker;
			this._syncDataStore = syncDataStore;
			this._fileStore = fileStore;
			this._brainDataConnectionManager = brainDataConnectionManager;
			this._clientDataConnectionManager = clientDataConnectionManager;
			this._syncFileRepository = syncFileRepository;
			this._logger = loggerProvider.GetLogger(SyncTransferService.DecodeString("¯koSj~OC\u001Ax. 59*K?\n\u0014â¦ÌúôÁÅÆê¹©\u00AD\u0099³\u0084\u0083\u0092", ""));
		}

		/// <summary>
		/// Chunk numbers sent to the server are 1-based (chunkIndex + 1), and the last UploadChunk
		/// argument is the byte position reached after that chunk.
		/// </summary>
		public Result Upload(ClientSyncJob job, long offset, System.Action<long> progress)
		{
			SyncServiceProxy service = this._clientLogic.GetSyncService(job.AccountId);
			long length = this._syncDataStore.GetLength(job.JobId, SyncFileKind.SyncPackage, SyncFileStore.SyncFolder);
			service.BeginUpload(job.JobId, length);
			int chunkIndex = -1;
			long sent = 0L;
			byte[] buffer = new byte[SyncTransferService.UploadChunkSize];
			Result result;
			using (System.IO.Stream stream = this._syncDataStore.OpenStream(job.JobId, SyncFileKind.SyncPackage, SyncFileStore.SyncFolder, System.IO.FileAccess.Read, offset, SyncTransferService.UploadChunkSize))
			{
				// Resuming assumes earlier chunks were full-sized: offset 4194304 gives chunkIndex
				// 1, so the loop's first chunk is sent as number 3.
				if (offset > 0L)
				{
					chunkIndex = (int)(offset / SyncTransferService.UploadChunkSize) - 1;
					sent = offset;
				}
				while (sent < length)
				{
					chunkIndex++;
					int read = stream.Read(buffer, 0, SyncTransferService.UploadChunkSize);
					// On failure the method returns at once without EndUpload; the bytes already
					// acknowledged stay counted in progress, so the caller can resume from that
					// offset.
					result = service.UploadChunk(job.JobId, buffer, chunkIndex + 1, read, sent + read);
					if (!result.IsSuccess())
					{
						return result;
					}
					sent += read;
					progress(sent);
				}
			}
			// EndUpload receives the total chunk count; an empty package at offset 0 sends no
			// chunks and reports a count of 0.
			result = service.EndUpload(job.JobId, chunkIndex + 1, "");
			if (!result.IsSuccess())
			{
				return result.AsFailure<Result>();
			}
			return Result.Success(null);
		}

		public Result<long> WaitForDelta(ClientSyncJob job)
		{
			SyncServiceProxy service = this._clientLogic.GetSyncService(job.AccountId);
			while (true)
			{
				SyncStatus status = service.GetSyncStatus(job.JobId);
				if (!status.IsSuccess())
				{
					return status.AsFailure<Result<long>>();
				}
				// The failure flag is checked before readiness, so a status carrying both reports
				// failure.
				if (status.SyncHasFailed)
				{
					return ResultBase<Result<long>>.Failure(new string[]
					{
						SyncTransferService.DecodeString("#\u000E\u0010æ¬õûÈÄÊÒ\u009D\u00AD¥ò\u00AD\u0088\u0082Î\u0096\u0090k~v7\0wBP]0/q-,\u0003M2\u0012îì°©¾ðØÚÖ¨¼¦³®ÄÕÒ©dziyoI\u000BvX4&n\u001C2\u0017\u000F\u0016\n\u0016òô´ÈÁÈÞ\u0097ß«¨ó®\u0093\u0091Ï\u0097\u009Ade}4", "æ¶[w\u009B")
					});
				}
				if (status.IsDeltaReady)
				{
					// The compressed delta length is returned so the caller can size or check the
					// download that follows.
					return Result<long>.FromValue(status.DeltaCompressedLength);
				}
				System.Threading.Thread.Sleep(SyncTransferService.PollInterval);
			}
		}

		public Result Download(ClientSyncJob job, long startOffset, System.Action<long> progress)
		{
			SyncServiceProxy service = this._clientLogic.GetSyncService(job.AccountId);
			long offset = startOffset;
			// Each chunk result is disposed at the end of its iteration, after its data has been
			// written at the current offset.
			while (offset < job.DownloadLength)
			{
				using (DownloadChunkResult chunk = service.DownloadChunk(job.JobId, offset, SyncTransferService.DownloadChunkSize))
				{
					if (!chunk.IsSuccess())
					{
						return chunk.AsFailure<Result>();
					}
					// A successful chunk with no data ends the method with a failure, so the loop
					// cannot spin on a server that returns nothing.
					if (!chunk.HasData)
					{
						return ResultBase<Result>.Failure(new string[]
						{
							SyncTransferService.DecodeString("", "")
						});
					}
					this._fileStore.WriteAt(job.JobId, offset, chunk.Data);
					offset += (long)chunk.Data.Length;
					progress(offset);
				}
			}
			// The loop ends only once offset reaches or passes DownloadLength, so this check
			// catches a final chunk that overshoots the expected length.
			if (offset != job.DownloadLength)
			{
				return ResultBase<Result>.Failure(new string[]
				{
					string.Concat(new object[]
					{
						SyncTransferService.DecodeString("´\u0090oic6qAEUM(g!3|", "Uh\u008D§\u001AE'"),
						offset.ToString("#,0"),
						SyncTransferService.DecodeString("", "ä¯ð\u009B¨Éj7w¬Í"),
						job.DownloadLength.ToString("#,0")
					})
				});
			}
			return Result.Success(null);
		}

		/// <summary>
		/// Each character is XORed with (seed + i * 7) % 255, where seed is the sum of the key's
		/// first four characters; applying it again with the same key restores the text.
		/// </summary>
		private static string DecodeString(string text, string key)
		{
			char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)seed + i * 7) % 255);
			}
			return new string(array);
		}

		public Result WaitForServerMerge(ClientSyncJob job)
		{
			SyncServiceProxy service = this._clientLogic.GetSyncService(job.AccountId);
			while (true)
			{
				SyncStatus status = service.GetSyncStatus(job.JobId);
				if (!status.IsSuccess())
				{
					return status.AsFailure<Result>();
				}
				if (status.SyncHasFailed)
				{
					return ResultBase<Result>.Failure(new string[]
					{
						SyncTransferService.DecodeString("Utzx\u0002OQ^R (s3\u000FH\u001B\u001E\u0018¤èþöÕÃ\u0080\u0095ì¯¯°«ºÆ\u0098\u0087\u009E#Lxtz\u0006\u0013\u0014n6 <>*\u000C\t\0Z¿¨ßóïÂÄÀÔà\u0083¯¡½Ã£\u009F\u008Ce`||hZ\nb[^(m55\u0006I\u0004\u0005\u0007¥íôûÈÆ\u0081", "É¦p%o´Ò#ÜG>")
					});
				}
				if (status.IsServerMergeSuccessful)
				{
					return Result.Success(null);
				}
				System.Threading.Thread.Sleep(SyncTransferService.PollInterval);
			}
		}

		public Result StartSync(ClientSyncJob job)
		{
			// The job is tracked only after the server accepts the start, so a refused start
			// leaves the tracker untouched.
			Result result = this._clientLogic.GetSyncService(job.AccountId).StartSync(job.JobId);
			if (!result.IsSuccess())
			{
				return result;
			}
			this._jobTracker.Track(job);
			return result;
		}

		public Result Finalize(ClientSyncJob job)
		{
			SyncServiceProxy service = this._clientLogic.GetSyncService(job.AccountId);
			bool hasCommonSyncPoint;
			// Only pure uploads check the local brain for the common sync point, and they need
			// CommonSyncPointId set; Download and UploadThenDownload assume it exists.
			if (job.Direction == SyncDirection.Upload)
			{
				using (BrainDataConnection connection = this._brainDataConnectionManager.Open(job.Brain))
				{
					hasCommonSyncPoint = connection.HasSyncPoint(job.SyncState.CommonSyncPointId.Value);
				}
			}
			else
			{
				hasCommonSyncPoint = true;
			}
			Result<MergeInfo> mergeResult = service.CompleteSync(job.JobId, hasCommonSyncPoint);
			if (!mergeResult.IsSuccess())
			{
				return mergeResult.AsFailure<Result>();
			}
			// Without the common sync point and with an incomplete merge, the job goes back to the
			// tracker for a retry, but the local records below are still updated from this merge.
			if (hasCommonSyncPoint || mergeResult.Item.IsComplete)
			{
				this._jobTracker.Complete(job);
			}
			else
			{
				this._jobTracker.Retry(job);
			}
			// For a deleted brain the tracker update is the last step; no file records are changed
			// and nothing is reloaded.
			if (job.Brain.IsDeleted)
			{
				return Result.Success(null);
			}
			this._clientLogic.SetBrainSyncStatus(job.Brain, BrainSyncStatus.Synchronizing);
			using (ClientDataContext clientDataContext = this._clientDataConnectionManager.CreateContext())
			{
				// The server's FileVersions map is authoritative: entries it lacks are removed,
				// entries with another version are updated, and this one context is saved once at
				// the end.
				System.Collections.Generic.List<SyncFileEntry> files = this._syncFileRepository.GetFiles(job.BrainId);
				System.Collections.Generic.Dictionary<System.Guid, FileVersion> dictionary = mergeResult.Item.FileVersions;
				using (System.Collections.Generic.List<SyncFileEntry>.Enumerator enumerator = files.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						SyncFileEntry file = enumerator.Current;
						if (!dictionary.ContainsKey(file.FileId))
						{
							clientDataContext.Remove(file);
						}
						else if (file.Version != dictionary[file.FileId])
						{
							file.Version = dictionary[file.FileId];
							clientDataContext.Update(file);
						}
					}
				}
				using (System.Collections.Generic.Dictionary<System.Guid, FileVersion>.Enumerator enumerator = dictionary.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						System.Collections.Generic.KeyValuePair<System.Guid, FileVersion> pair = enumerator.Current;
						// The lookup scans the local list for each server entry, so the cost grows
						// with the product of both counts.
						if (System.Linq.Enumerable.Count<SyncFileEntry>(files, (SyncFileEntry entry) => entry.FileId == pair.Key) == 0)
						{
							clientDataContext.Add<SyncFileEntry>(new SyncFileEntry(job.BrainId, pair.Key, pair.Value));
						}
					}
				}
				clientDataContext.Save();
			}
			using (ClientDataContext deletionContext = this._clientDataConnectionManager.CreateContext())
			{
				// A separate context saves after each removal, so earlier removals persist even if
				// a later one fails.
				foreach (System.Guid key in job.DeletedFileIds)
				{
					System.Guid id = DeletedFileEntry.MakeId(job.AccountId, job.BrainId, key);
					deletionContext.Remove<DeletedFileEntry>(id);
					deletionContext.Save();
				}
			}
			// The brain is reloaded for Download and UploadThenDownload, since those bring server
			// data into the local copy.
			if (job.Direction == SyncDirection.Download || job.Direction == SyncDirection.UploadThenDownload)
			{
				this._clientLogic.ReloadBrain(this._clientLogic.FindBrain(job.AccountId, job.BrainId, false));
			}
			return Result.Success(null);
		}

		public void ReportError(ClientSyncJob job, string message)
		{
			this._clientLogic.GetSyncService(job.AccountId).ReportError(job.JobId, message);
		}
	}
}
