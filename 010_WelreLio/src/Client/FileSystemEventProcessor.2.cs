/*
 * Queues file system events on attachment files and passes each one, through a worker queue, to
 * the attachment source directory verifier. Callers pause processing with a disposable PauseHandle
 * and may name a user and brain pair. While paused, incoming events whose paths don't parse as
 * attachment paths, or that belong to a named pair, are dropped instead of queued. Processing
 * parses the path again, records deleted paths with the verifier and queues the attachment id for
 * verification.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Client
{
    public class FileSystemEventProcessor : IFileSystemEventProcessor
    {
        // Join: the processor contract the registrations bind it to names the pause and the queueing SetPending and FileSystemEvent.
        IDisposable IFileSystemEventProcessor.SetPending(Tuple<Guid, Guid> originClientInfoTokenAndID) => GetPauseHandle(originClientInfoTokenAndID);
        void IFileSystemEventProcessor.FileSystemEvent(FileSystemEvent fileSystemEvent) => AddWork(fileSystemEvent);

        private readonly WelreLio.Utilities.WorkerQueue<FileSystemEvent> queue;
        /// <summary>
        /// Holds one entry for each active pause that named a pair, and duplicates are allowed.
        /// Tuple equality compares by value, so a pair stays ignored until every pause naming it
        /// has been resumed.
        /// </summary>
        private readonly List<Tuple<Guid, Guid>> userIdBrainIdTuplesToIgnoreDuringPause = new List<Tuple<Guid, Guid>>();
        private readonly ClientLogic clientLogic;

        /// <summary>
        /// Resolved when the first event is processed rather than at construction.
        /// </summary>
        private readonly Lazy<AttachmentSourceDirectoryVerifier> attachmentSourceDirectoryVerifier;

        public FileSystemEventProcessor(IDependencyResolver dependencyResolver, ClientLogic clientLogic)
        {
            this.clientLogic = clientLogic;
            this.attachmentSourceDirectoryVerifier = new Lazy<AttachmentSourceDirectoryVerifier>(() => dependencyResolver.Resolve<AttachmentSourceDirectoryVerifier>());
            // ProcessFileSystemEvent is the queue's work callback.
            this.queue = new WelreLio.Utilities.WorkerQueue<FileSystemEvent>(1, ProcessFileSystemEvent);
        }

        protected bool IsPaused
        {
            get { return queue.IsPaused; }
        }

        public PauseHandle GetPauseHandle(Tuple<Guid, Guid> userBrainToIgnore = null)
        {
            return new PauseHandle(this, userBrainToIgnore);
        }

        /// <summary>
        /// PauseHandle calls this when it is created, and Resume when it is disposed.
        /// </summary>
        protected void Pause(Tuple<Guid, Guid> userBrainToIgnore)
        {
            this.queue.Pause();
            if (userBrainToIgnore != null)
            {
                this.userIdBrainIdTuplesToIgnoreDuringPause.Add(userBrainToIgnore);
            }
        }

        protected void Resume(Tuple<Guid, Guid> userBrainToIgnore)
        {
            this.queue.Resume();
            if (userBrainToIgnore != null)
            {
                this.userIdBrainIdTuplesToIgnoreDuringPause.Remove(userBrainToIgnore);
            }
        }

        public void AddWork(FileSystemEvent fileSystemEvent)
        {
            // When not paused, events are queued without parsing, so filtering happens only during
            // a pause.
            if (IsPaused)
            {
                if (
                    !clientLogic.TryParseAttachmentPath(fileSystemEvent.FilePath, out _, out _, out _,
                        out _, out var accessContext))
                {
                    return;
                }
                if (userIdBrainIdTuplesToIgnoreDuringPause.Contains(new Tuple<Guid, Guid>(accessContext.UserId, accessContext.BrainId)))
                {
                    return;
                }
            }
            this.queue.Enqueue(fileSystemEvent);
        }

        private void ProcessFileSystemEvent(FileSystemEvent fileSystemEvent)
        {
            if (
                !clientLogic.TryParseAttachmentPath(fileSystemEvent.FilePath, out string _, out string _, out Guid attachmentId,
                    out string _, out AccessContext accessContext))
            {
                return;
            }

            // Deleted paths are recorded before the attachment id is queued.
            if (fileSystemEvent.EventType == FileSystemEventType.Deleted)
            {
                this.attachmentSourceDirectoryVerifier.Value.AddDeletedFilePath(fileSystemEvent.FilePath);
            }

            // Every parsed event, whatever its type, queues its attachment with an unknown source
            // kind.
            this.attachmentSourceDirectoryVerifier.Value.AddWork(attachmentId, WelreLio.Core.Model.Attachment.SourceKind.Unknown, accessContext);
        }

        /// <summary>
        /// Pauses on construction and resumes on Dispose, so a using block around the handle marks
        /// the span of the pause.
        /// </summary>
        public sealed class PauseHandle : IDisposable
        {
            private readonly FileSystemEventProcessor fileSystemEventProcessor;
            private readonly Tuple<Guid, Guid> userBrainToIgnore;

            public PauseHandle(FileSystemEventProcessor fileSystemEventProcessor, Tuple<Guid, Guid> userBrainToIgnore)
            {
                this.fileSystemEventProcessor = fileSystemEventProcessor;
                this.userBrainToIgnore = userBrainToIgnore;
                fileSystemEventProcessor.Pause(userBrainToIgnore);
            }

            public void Dispose()
            {
                fileSystemEventProcessor.Resume(this.userBrainToIgnore);
            }
        }
    }
}
