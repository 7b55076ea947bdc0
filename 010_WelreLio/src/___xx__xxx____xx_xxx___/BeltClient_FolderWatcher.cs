/*
 * Routes file-system change events to a sync service through a queue, and can suppress them for a
 * scope. Callers submit events to QueuedFileSystemEventProcessor. While suppression is active, an
 * event is dropped if client logic cannot resolve its path, or if the path's Guid pair matches a
 * registered suppressed item; otherwise it is enqueued. The queue hands each event to
 * ProcessEvent, which resolves the path again and calls the sync service. SuppressionScope starts
 * suppression when created and ends it when disposed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xx_x_xx___x_xx__xx__;
using WelreLio._x___xx___x_x_xxxx_xxx___;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio.garvabex;
using WelreLio._x__x__xxx__xxxx_____xxx._xxxxx__xx__xx_xx_xx____;

namespace WelreLio.___xx__xxx____xx_xxx___
{
    public class FileSystemEventInfo
    {
        public string Path { get; set; }
        public ____xx_____xxx__xx__xx_ ChangeType { get; set; }
    }
    /// <summary>
    /// Implements the processor interface with no effect: suppression returns a disposable whose
    /// Dispose does nothing, and submitted events are discarded.
    /// </summary>
    public class NullFileSystemEventProcessor : IFileSystemEventProcessor
    {
        public IDisposable _xx_x_x_x___x____x_x____(Tuple<Guid, Guid> suppressedItem)
        {
            return new EmptyDisposable();
        }
        public void _xx_____xx_x_xxxx___xx(FileSystemEventInfo eventInfo)
        {
        }
        private class EmptyDisposable : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
    public class QueuedFileSystemEventProcessor : IFileSystemEventProcessor
    {
        readonly __xx_xxxx__x_x_x_xx___xx<FileSystemEventInfo> _eventQueue;
        readonly IClientLogic _clientLogic;
        readonly Lazy<_xxxx___x__xxxxx__x__x_> _syncService;
        /// <summary>
        /// Tuples compare by component value, so a newly built pair with the same Guids matches a
        /// stored one; List.Remove drops only the first match, so a pair registered twice needs two
        /// disposals.
        /// </summary>
        readonly List<Tuple<Guid, Guid>> _suppressedItems = new List<Tuple<Guid, Guid>>();
        public QueuedFileSystemEventProcessor(IDependencyResolver dependencyResolver, IClientLogic clientLogic)
        {
            _clientLogic = clientLogic;
            // Lazy delays resolving the sync service until the first processed event.
            _syncService = new Lazy<_xxxx___x__xxxxx__x__x_>(() => dependencyResolver.__xxx_xxx__x_x___x_xx_x<_xxxx___x__xxxxx__x__x_>());
            // Every dequeued event is passed to ProcessEvent.
            _eventQueue = new __xx_xxxx__x_x_x_xx___xx<FileSystemEventInfo>(1, ProcessEvent);
        }
        protected bool IsSuppressed { get { return _eventQueue._xxxx__xx__x_xxx____x_x_; } }
        public IDisposable _xx_x_x_x___x____x_x____(Tuple<Guid, Guid> suppressedItem = null)
        {
            return new SuppressionScope(this, suppressedItem);
        }
        protected void BeginSuppression(Tuple<Guid, Guid> item)
        {
            _eventQueue._x_x_x_x__x__x___x____x();
            if (item != null) { _suppressedItems.Add(item); }
        }
        protected void EndSuppression(Tuple<Guid, Guid> item)
        {
            _eventQueue.__xxx___x___xx_xx_x__();
            if (item != null) { _suppressedItems.Remove(item); }
        }
        public void _xx_____xx_x_xxxx___xx(FileSystemEventInfo eventInfo)
        {
            // Events arriving while not suppressed skip both checks and are always enqueued.
            if (IsSuppressed)
            {
                if (!_clientLogic.__xxx_x___xxxx_x_x__xxxx(eventInfo.Path, out var first, out var second, out var id, out var third,
                    out var info)) { return; }
                if (_suppressedItems.Contains(new Tuple<Guid, Guid>(info.___xx_x___xx__xxx_____, info.__x_xxxxx_____x_xxxx_xxx))) { return; }
            }
            _eventQueue._xx_x_x_x_xx_xx_xxx_xxxx(eventInfo);
        }
        void ProcessEvent(FileSystemEventInfo eventInfo)
        {
            // The path is resolved again here because the suppression check keeps none of its
            // outputs; paths that cannot be resolved are ignored.
            if (!_clientLogic.__xxx_x___xxxx_x_x__xxxx(eventInfo.Path, out var first, out var second, out var id,
                out var third, out var info)) { return; }
            if (eventInfo.ChangeType == ____xx_____xxx__xx__xx_._x__x_____________x___xx) { _syncService.Value._xx_x_x_xx_xxx__x_x_x_x(eventInfo.Path); }
            // unchecked lets the constant -1 convert even if the target type's underlying range
            // cannot hold it.
            _syncService.Value._xx_xx_xxxx_x_x__xx_xx(id, unchecked((WelreLio.garvabex._x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__)(-1)), info);
        }
        public sealed class SuppressionScope : IDisposable
        {
            readonly QueuedFileSystemEventProcessor _processor;
            readonly Tuple<Guid, Guid> _item;
            public SuppressionScope(QueuedFileSystemEventProcessor processor, Tuple<Guid, Guid> item)
            {
                _processor = processor;
                _item = item;
                // Suppression begins in the constructor, so a using block over this scope pairs
                // the Begin call with the End call made in Dispose.
                processor.BeginSuppression(item);
            }
            public void Dispose() { _processor.EndSuppression(_item); }
        }
    }
}
