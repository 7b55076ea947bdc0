/*
 * Two event processors are defined here: one ignores every event, and the other queues events and
 * synchronizes the sync each event's path resolves to. Suspending the queued processor pauses its
 * `SignaledDeque` and can record a source/destination pair. While it is paused, an incoming event
 * is dropped if its path does not resolve or its manifest's pair is recorded; any other event is
 * still enqueued. `SuspendScope` pauses when it is constructed and resumes when it is disposed, so
 * suspension fits a using block.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Common;
using WelreLio.Concurrency;

namespace WelreLio.FileSystemSyncModule;

/// <summary>
/// Satisfies the processor contract without doing anything: events are discarded, and `Suspend`
/// hands back a scope whose `Dispose` is empty.
/// </summary>
public class NullEventProcessor : IFileSystemEventProcessor
{
    public IDisposable Suspend(Tuple<Guid, Guid> syncPair)
    {
        return new NullScope();
    }

    public void Process(FileSystemEvent fileEvent)
    {
    }

    private class NullScope : IDisposable
    {
        public void Dispose()
        {
        }
    }
}

public class QueuedEventProcessor : IFileSystemEventProcessor
{
    private readonly IClientLogic _clientLogic;
    private readonly Lazy<FileSystemSyncService> _syncService;
    /// <summary>
    /// This is a list, so suspending the same pair twice stores it twice, and each resume removes
    /// only one copy. Tuples compare by value, so the new tuple built in `Process` matches a stored
    /// pair.
    /// </summary>
    private readonly List<Tuple<Guid, Guid>> _suspendedPairs = new();
    private readonly SignaledDeque<FileSystemEvent> _queue;

    public QueuedEventProcessor(
        IDependencyResolver dependencyResolver,
        IClientLogic clientLogic)
    {
        _clientLogic = clientLogic;
        // The service is resolved only when the first queued event is processed, not at
        // construction.
        _syncService = new Lazy<FileSystemSyncService>(() => dependencyResolver.Resolve<FileSystemSyncService>());

        _queue = new SignaledDeque<FileSystemEvent>(1, ProcessQueued);
    }

    protected bool IsSuspended => _queue.IsPaused;

    public IDisposable Suspend(Tuple<Guid, Guid> syncPair = null)
    {
        return new SuspendScope(this, syncPair);
    }

    /// <summary>
    /// Every call here must be matched by `OnResume`; `SuspendScope` pairs them for callers.
    /// </summary>
    protected void OnSuspend(Tuple<Guid, Guid> syncPair)
    {
        // NOTE: Lock out so we don't accept new commands...
        _queue.Pause();
        if (syncPair != null)
        {
            _suspendedPairs.Add(syncPair);
        }
    }
    protected void OnResume(Tuple<Guid, Guid> syncPair)
    {
        _queue.Resume();
        if (syncPair != null)
        {
            _suspendedPairs.Remove(syncPair);
        }
    }

    public void Process(FileSystemEvent fileEvent)
    {
        if (IsSuspended)
        {
            // While paused, an unresolvable path is dropped here instead of being queued. An event
            // from a suspended pair is also dropped, so changes made during that pair's own work
            // are not queued again.
            if (
                !_clientLogic.TryResolvePath(fileEvent.Path,
                    out string sourcePath, out string destinationPath, out Guid syncId,
                    out string relativePath, out Manifest manifest) ||
                _suspendedPairs.Contains(new Tuple<Guid, Guid>(manifest.SourceId,
                    manifest.DestinationId)))
            {
                return;
            }
        }

        _queue.Enqueue(fileEvent);
    }

    private void ProcessQueued(FileSystemEvent queuedEvent)
    {
        // Paths are resolved again when dequeued, and an event whose path no longer maps to a sync
        // is skipped.
        if (
            !_clientLogic.TryResolvePath(queuedEvent.Path,
                out _, out _, out Guid syncId, out _,
                out Manifest manifest))
        {
            return;
        }

        // An event with `SyncStatus.None` carries no known change, so metadata is refreshed before
        // the full-scope synchronize.
        if (queuedEvent.Status == SyncStatus.None)
        {
            _syncService.Value.RefreshMetadata(queuedEvent.Path);
        }

        _syncService.Value.Synchronize(syncId, SyncJob.Options.Scope.All, manifest);
    }

    /// <summary>
    /// Construction calls `OnSuspend` immediately; disposal calls `OnResume` with the same pair.
    /// </summary>
    public sealed class SuspendScope : IDisposable
    {
        private readonly QueuedEventProcessor _processor;
        private readonly Tuple<Guid, Guid> _syncPair;

        public SuspendScope(QueuedEventProcessor processor, Tuple<Guid, Guid> syncPair)
        {
            _processor = processor;
            _syncPair = syncPair;
            processor.OnSuspend(syncPair);
        }

        public void Dispose()
        {
            _processor.OnResume(_syncPair);
        }
    }
}
