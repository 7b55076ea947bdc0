/*
 * Runs the client side of a sync job. It uploads the local delta file in chunks, polls until the
 * server's delta is ready, downloads that delta in chunks, polls for the server merge
 * acknowledgement, commits sync points and then finalizes. Every server call goes through the
 * connector that clientLogic returns for the job's user. Most steps return a response, and a
 * failed server call is converted and returned rather than thrown, so the caller decides whether
 * to go on. Upload and download take a starting byte offset so a transfer can resume, and they
 * report the running byte count through a progress delegate.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.Client.Connectors;
using WelreLio.Client.Data;
using WelreLio.Core.Response;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Data;
using Json = Newtonsoft.Json.JsonConvert;
using WelreLio.Core.FileSystem;
using WelreLio.Client.Model;
using CoreResponses = WelreLio.Core.Response;

namespace WelreLio.Client.Sync
{
	public sealed class ClientSyncLogic
	{
		//This is the approx max chunk size for azure blob storage single block uploads. https://msdn.microsoft.com/en-us/library/dd179451.aspx
		private const int UPLOAD_CHUNK_SIZE = 2097152;
		/// <summary>
		/// Bytes requested per download call, twice the upload chunk size.
		/// </summary>
		private const int DOWNLOAD_CHUNK_SIZE = 4194304;
		/// <summary>
		/// Pause between status polls in the two wait loops, which have no timeout.
		/// </summary>
		private static readonly TimeSpan REMOTE_POLL_DELAY = TimeSpan.FromSeconds(1.0);
		private readonly IDataExchangeLogger dataExchangeLogger;

		private readonly ClientLogic clientLogic;
		private readonly SyncLogic syncLogic;
		private readonly FileManager fileManager;
		private readonly IBrainDataConnectionManager brainDataConnectionManager;
		private readonly IClientDataConnectionManager clientDataConnectionManager;

		public ClientSyncLogic(ClientLogic clientLogic,
							   SyncLogic syncLogic,
							   FileManager fileManager,
							   IBrainDataConnectionManager brainDataConnectionManager,
							   IClientDataConnectionManager clientDataConnectionManager,
							   IDataExchangeLoggerProvider dataExchangeLoggerProvider)
		{
			this.clientLogic = clientLogic;
			this.syncLogic = syncLogic;
			this.fileManager = fileManager;
			this.brainDataConnectionManager = brainDataConnectionManager;
			this.clientDataConnectionManager = clientDataConnectionManager;
			this.dataExchangeLogger = dataExchangeLoggerProvider.GetLogger($"{this.GetType().Namespace}.{nameof(ClientSyncLogic)}");
		}

		/// <summary>
		/// The server is told the full file length even when resuming. Chunks are numbered from 1,
		/// so the chunk that starts at byte 0 is sent as number 1.
		/// </summary>
		public BasicResponse UploadDeltaFileToServer(ClientSyncJob job, FileInfo fileInfo, long byteOffset, Action<long> progressDelegate)
		{
			var connector = this.clientLogic.GetServerLogicConnector(job.UserId);
			connector.InitializeClientSyncDelta(job.Id, fileInfo.Length);

			int currentInt = -1;
			long currentByte = 0;
			byte[] buffer = new byte[UPLOAD_CHUNK_SIZE];

			using (Stream readingFileStream = File.OpenRead(fileInfo.FullName))
			{
				if (byteOffset > 0)
				{
					readingFileStream.Position = byteOffset;
					// Rebuilds the chunk counter so numbering continues, which lines up only when
					// byteOffset is a multiple of UPLOAD_CHUNK_SIZE. For example, an offset of
					// 4194304 gives 2 - 1 = 1; the loop raises it to 2 and sends chunk number 3,
					// the same number a fresh upload gives that chunk.
					currentInt = (int)(byteOffset / UPLOAD_CHUNK_SIZE) - 1;
					currentByte = byteOffset;
				}

				// An empty file sends no chunks and finalizes with a chunk count of 0.
				while (currentByte < fileInfo.Length)
				{
					// copy bytes into local buffer or we will overwrite the input.
					currentInt++;
					int bytesRead = readingFileStream.Read(buffer, 0, UPLOAD_CHUNK_SIZE);

					// The buffer is reused on every pass, so only the first bytesRead bytes are
					// valid; the last chunk of the file is usually shorter. The final argument is
					// the file offset just past this chunk.
					var blobResponse = connector.WriteClientSyncDeltaChunk(job.Id, buffer, currentInt + 1, bytesRead, currentByte + bytesRead);
					if (!blobResponse.IsSuccess())
					{
						return blobResponse;
					}

					currentByte += bytesRead;
					progressDelegate(currentByte);
				}
			}

			string eTag = "";
			// currentInt + 1 is the number of the last chunk written, which equals the total chunk
			// count.
			var finalizeResponse = connector.FinalizeClientSyncDelta(job.Id, currentInt + 1, eTag);
			if (!finalizeResponse.IsSuccess())
			{
				return finalizeResponse.ConvertTo<BasicResponse>();
			}

			return BasicResponse.CreateSuccess();
		}

		/// <summary>
		/// Returns the compressed length of the server's delta, which the download step reads as
		/// job.RemoteDeltaCompressedLength.
		/// </summary>
		public GenericResponse<long> WaitForRemoteDelta(ClientSyncJob job)
		{
			var connector = this.clientLogic.GetServerLogicConnector(job.UserId);
			while (true)
			{
				var response = connector.GetCurrentSyncStatus(job.Id);
				if (!response.IsSuccess())
				{
					return response.ConvertTo<GenericResponse<long>>();
				}
				else
				{
					if (response.SyncHasFailed)
					{
						return Response<GenericResponse<long>>.CreateError("Sync failed in the cloud");
					}
					if (response.IsDeltaReady)
					{
						return GenericResponse<long>.CreateSuccess(response.DeltaCompressedLength);
					}
				}
				Thread.Sleep(REMOTE_POLL_DELAY);
			}
		}

		/// <summary>
		/// Resumes from offset and writes each chunk at the position where it starts.
		/// </summary>
		public BasicResponse DownloadDeltaFileFromServer(ClientSyncJob job, long offset, Action<long> progressDelegate)
		{
			var connector = this.clientLogic.GetServerLogicConnector(job.UserId);
			long currentByteOffset = offset;
			while (currentByteOffset < job.RemoteDeltaCompressedLength)
			{
				using (var chunkResponse = connector.GetServerSyncDeltaChunk(job.Id, currentByteOffset, DOWNLOAD_CHUNK_SIZE))
				{
					if (!chunkResponse.IsSuccess())
					{
						return chunkResponse.ConvertTo<BasicResponse>();
					}
					if (!chunkResponse.BlobExists)
					{
						return Response<BasicResponse>.CreateError("Remote delta does not exist in the cloud");
					}
					this.fileManager.SaveRemoteWorkingSyncZipChunk(job.Id, currentByteOffset, chunkResponse.Stream);
					// Advances by the bytes actually returned rather than by DOWNLOAD_CHUNK_SIZE,
					// so a short final chunk ends the loop exactly at the expected length.
					currentByteOffset += chunkResponse.Stream.Length;
					progressDelegate(currentByteOffset);
				}
			}
			// Catches a server that returned more bytes than announced, and a starting offset
			// already past the expected length.
			if (currentByteOffset != job.RemoteDeltaCompressedLength)
			{
				return Response<BasicResponse>.CreateError($"Final length of {currentByteOffset:#,0} is not equal to the expected length of {job.RemoteDeltaCompressedLength:#,0}");
			}
			return BasicResponse.CreateSuccess();
		}

		/// <summary>
		/// Same polling as WaitForRemoteDelta, but it waits for the server to report a successful
		/// merge instead of a ready delta.
		/// </summary>
		public BasicResponse WaitForRemoteAck(ClientSyncJob job)
		{
			var connector = this.clientLogic.GetServerLogicConnector(job.UserId);
			while (true)
			{
				var response = connector.GetCurrentSyncStatus(job.Id);
				if (!response.IsSuccess())
				{
					return response.ConvertTo<BasicResponse>();
				}
				else
				{
					if (response.SyncHasFailed)
					{
						return Response<BasicResponse>.CreateError("Sync failed in the cloud");
					}

					if (response.IsServerMergeSuccessful)
					{
						return BasicResponse.CreateSuccess();
					}
				}
				Thread.Sleep(REMOTE_POLL_DELAY);
			}
		}

		/// <summary>
		/// The server commits first, and local sync points are committed only if that succeeds, so
		/// the local side never commits a point the server rejected.
		/// </summary>
		public BasicResponse CommitSyncPoints(ClientSyncJob job)
		{
			var response = this.clientLogic.GetServerLogicConnector(job.UserId).CommitSyncPoints(job.Id);
			if (!response.IsSuccess())
			{
				return response;
			}
			this.syncLogic.CommitSyncPoints(job);
			return response;
		}

		/// <summary>
		/// Decides whether the client needs a new sync point. Only NodeToLibraryHistory jobs ask
		/// the local brain data, using the job's common sync point; every other job type always
		/// requests one.
		/// </summary>
		public BasicResponse Finalize(ClientSyncJob job)
		{
			var connector = this.clientLogic.GetServerLogicConnector(job.UserId);
			bool clientNeedsNewSyncPoint;
			if (job.JobType == SyncJobType.NodeToLibraryHistory)
			{
				using (var dataConnection = this.brainDataConnectionManager.GetConnection(job.AccessContext))
				{
					clientNeedsNewSyncPoint = dataConnection.NeedsNewSyncPointFromSyncPointId(job.EntityQuery.CommonSyncPointId.Value);
				}
			}
			else
			{
				clientNeedsNewSyncPoint = true;
			}
			var response = connector.FinalizeSync(job.Id, clientNeedsNewSyncPoint);
			if (!response.IsSuccess())
			{
				return response.ConvertTo<BasicResponse>();
			}
			// A new local sync point is written if either side needs one; otherwise the existing
			// point is moved forward.
			if (clientNeedsNewSyncPoint || response.Item.DidServerWriteNewSyncPoint)
			{
				this.syncLogic.WriteNewSyncPoint(job);
			}
			else
			{
				this.syncLogic.MoveSyncPointForward(job);
			}
			// don't dirty up all meta brains.
			// Also we don't need to do anything else because when a merge happens the MetaBrain
			// merger updates everything's date modified.
			if (job.AccessContext.IsUserMetaBrain)
			{
				// For user meta brains, finalizing stops here, so brain state, access entries and
				// attachment reverts are left untouched.
				return BasicResponse.CreateSuccess();
			}
			this.clientLogic.SetBrainState(job.AccessContext, Core.Model.BrainState.Loaded);

			// update brain access
			using (var clientDataConnection = this.clientDataConnectionManager.GetConnection())
			{
				// Makes the local access entries for this brain match the server's accessor map:
				// entries missing from the map are deleted, entries with a changed access type are
				// updated, unknown accessors are inserted, and everything is saved once at the
				// end.
				var currentBrainAccessEntries = clientDataConnection.GetBrainAccessEntriesForBrain(job.BrainId);
				var serverAccessors = response.Item.Accessors;

				//remove old
				foreach (var currentAccessEntry in currentBrainAccessEntries)
				{
					if (!serverAccessors.ContainsKey(currentAccessEntry.AccessorId))
					{
						clientDataConnection.Delete(currentAccessEntry);
					}
					else if (currentAccessEntry.AccessType != serverAccessors[currentAccessEntry.AccessorId])
					{
						currentAccessEntry.AccessType = serverAccessors[currentAccessEntry.AccessorId];
						clientDataConnection.Update(currentAccessEntry);
					}
				}

				//add new
				foreach (var serverAccessor in serverAccessors)
				{
					// Checks against the list loaded before the deletes; any deleted entry is
					// absent from the server map anyway, so it is never re-added here.
					if (!currentBrainAccessEntries.Where(e => e.AccessorId == serverAccessor.Key).Any())
					{
						clientDataConnection.Insert(new ClientBrainAccessEntry(job.BrainId, serverAccessor.Key, serverAccessor.Value));
					}
				}

				clientDataConnection.SaveChanges();
			}

			//clean up any pending file deletions
			using (var clientDataConnection = this.clientDataConnectionManager.GetConnection())
			{
				// Removes the pending revert record for each attachment in the job and saves after
				// each deletion.
				foreach (var localId in job.AttachmentsToRevert)
				{
					var key = AttachmentToRevert.GetId(job.UserId, job.BrainId, localId);
					clientDataConnection.Delete<AttachmentToRevert>(key);
					clientDataConnection.SaveChanges();
				}
			}
			if (job.JobType == SyncJobType.LibraryToMetaBrainUpdate || job.JobType == SyncJobType.NodeToMetaBrainUpdate)
			{
				// The server automatically updates the users brain after a meta merge completes so we have to also.
				// We could do if (result.NewMetaSyncpoint.HasValue) but who cares and if the server or client changes that behaviour having this here still
				// works correctly.
				this.clientLogic.SaveAutoSyncBrain(this.clientLogic.GetAccessContext(job.UserId, job.BrainId, false));
			}

			return BasicResponse.CreateSuccess();
		}

		/// <summary>
		/// Forwards the message to the server; the connector's result is not returned to the
		/// caller.
		/// </summary>
		public void SubmitSyncErrorReport(ClientSyncJob job, string exceptionMessage)
		{
			this.clientLogic.GetServerLogicConnector(job.UserId).SubmitSyncErrorReport(job.Id, exceptionMessage);
		}
	}
}
