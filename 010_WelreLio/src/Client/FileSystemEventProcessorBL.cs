/*
 * Filters file system events and feeds them to a single-item processing queue that hands each
 * accepted event to the migrator host. A caller suspends processing by taking a Disposable from
 * SuspendProcessingForUploadFile, which stops the queue and records the upload track. Disposing it
 * restarts the queue and forgets the track. While the queue is enabled, events for paths the
 * client logic cannot parse, or for recorded tracks, are dropped.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.ConcurrentQueue;
using WelreLio.Core.DependencyInjection;

namespace WelreLio.Client
{
    public class FileSystemEventProcessorBL : IFileSystemEventProcessor
    {
        private readonly SingleItemProcessingQueue<FileSystemEvent> _processingQueue;
        private readonly IClientLogic _clientLogic;
        private readonly Lazy<IMigratorHost> _migratorHostLazy;
        /// <summary>
        /// Tracks with an open suspension. A track suspended twice appears twice, and each resume
        /// removes one occurrence, matched by value through Tuple equality.
        /// </summary>
        private readonly List<Tuple<Guid, Guid>> _inProgressUploadTrackIdStackList = new List<Tuple<Guid, Guid>>();

        public FileSystemEventProcessorBL(IDependencyResolver dependencyResolver, IClientLogic clientLogic)
        {
            _clientLogic = clientLogic;
            // The migrator host is resolved on first use inside DoProccessEvent, not at
            // construction.
            _migratorHostLazy = new Lazy<IMigratorHost>(() => dependencyResolver.ResolveNamed<IMigratorHost>());
            _processingQueue = new SingleItemProcessingQueue<FileSystemEvent>(1, DoProccessEvent);
        }

        protected bool InProcessMode =>_processingQueue.ProcessingEnable;

        public IDisposable SuspendProcessingForUploadFile(Tuple<Guid, Guid> uploadTrack = null)
        {
            return new Disposable(this, uploadTrack);
        }

        protected void StartSuspendProcessing(Tuple<Guid, Guid> uploadTrackId)
        {
            // The queue is stopped even when no track is given; a null track is simply not
            // recorded.
            _processingQueue.Stop();
            if (uploadTrackId != null)
            {
                _inProgressUploadTrackIdStackList.Add(uploadTrackId);
            }
        }

        protected void ResumeProcessing(Tuple<Guid, Guid> uploadTrack)
        {
            // The queue restarts on every call, even while another suspension is still open.
            _processingQueue.StartProcssing();
            if (uploadTrack != null)
            {
                _inProgressUploadTrackIdStackList.Remove(uploadTrack);
            }
        }

        public void ProccessEvent(FileSystemEvent fileSystemEvent)
        {
            // Filtering applies only while the queue is enabled; events that arrive while it is
            // stopped are inserted unfiltered.
            if (InProcessMode) //if inprocess mode - check if the file change is related to migration feature and skip it
            {
                if (!_clientLogic.ExtractRelevantFolderAndTrackIdFromValidUploadedFile(fileSystemEvent.FileSystemPath, out _, out _, out Guid trackId, out _, out UploadTrackId uploadTrackId))
                {
                    return;
                }
                // A new tuple is built from the parsed folder and backupset IDs, so it matches by
                // value: (F, B) equals a track passed to SuspendProcessingForUploadFile as (F, B).
                if (_inProgressUploadTrackIdStackList.Contains(new Tuple<Guid, Guid>(uploadTrackId.FolderRecID, uploadTrackId.BackupsetRecID)))
                {
                    return;
                }
            }
            _processingQueue.InsertItemToProccess(fileSystemEvent);
        }

        private void DoProccessEvent(FileSystemEvent fileSystemEvent)
        {
            Guid activateRecId;
            string localFileSystemPath, fileSystemPartButFileName, fileName;
            UploadTrackId uploadTrackId;

            // Paths that fail to parse are ignored. Of the parsed values, only the record ID and
            // the upload track are used.
            if (!_clientLogic.ExtractRelevantFolderAndTrackIdFromValidUploadedFile(fileSystemEvent.FileSystemPath,
                                                                                    out localFileSystemPath, out fileSystemPartButFileName, out activateRecId, out fileName,
                                                                                    out uploadTrackId))
            {
                return;
            }

            // A Created event registers the path as a new uploader before the upload event is
            // sent. All event types are reported to ProccessUploadEvent as CreatedOrChanged.
            if (fileSystemEvent.FileSystemEventType == FileSystemEventType.Created)
            {
                _migratorHostLazy.Value.RegisterNewFileUploader(fileSystemEvent.FileSystemPath);
            }
            _migratorHostLazy.Value.ProccessUploadEvent(activateRecId, WelreLio.Core.ConcurrentQueue.MigratorEventType.CreatedOrChanged, uploadTrackId);
        }

        /// <summary>
        /// Construction suspends at once, and each Dispose call resumes with the same track. A
        /// using block keeps the two paired.
        /// </summary>
        public sealed class Disposable : IDisposable
        {
            private readonly FileSystemEventProcessorBL _owner;
            private readonly Tuple<Guid, Guid> _uploadTrack;

            public Disposable(FileSystemEventProcessorBL owner, Tuple<Guid, Guid> uploadTrack)
            {
                _owner = owner;
                _uploadTrack = uploadTrack;
                owner.StartSuspendProcessing(uploadTrack);
            }

            public void Dispose()
            {
                _owner.ResumeProcessing(_uploadTrack);
            }
        }

    }
}
