/*
 * Filters incoming file system events into a queue whose callback, ProcessEvent, resolves each
 * path through clientLogic and hands the item to a lazily resolved file handler. Callers suspend
 * the queue by disposing-style scopes: SuspendScope calls Suspend when created and Resume when
 * disposed. While suspended, events whose path resolves to no item, or whose item's id pair is a
 * recorded scope, are dropped before queuing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x____xx_x__x_____x__
{
    public class FileSystemEventProcessor : IFileSystemEventProcessor
    {
        private readonly WelreLio._xx_xx__xx__xxxxx_x_xx__._xxxx_____xx_x_xxx_x____<FileSystemEvent> eventQueue;
        private readonly IClientLogic clientLogic;
        /// <summary>
        /// Lazy defers resolving the handler from dependencyResolver until the first processed
        /// event needs it.
        /// </summary>
        private readonly Lazy<__xxx__x_x_xxxx_xxx_x> fileHandler;
        /// <summary>
        /// Tuple equality is by value, so Contains and Remove match pairs built separately with
        /// Tuple.Create.
        /// </summary>
        private readonly List<Tuple<Guid, Guid>> suspendedScopes = new List<Tuple<Guid, Guid>>();

        public FileSystemEventProcessor(WelreLio.Core.IDependencyResolver dependencyResolver, IClientLogic clientLogic)
        {
            this.clientLogic = clientLogic;
            fileHandler = new(() => dependencyResolver.__x_x_x__xxx_x__xx__x_x_<__xxx__x_x_xxxx_xxx_x>());
            // The queue is given 1 and ProcessEvent as its callback for dequeued events.
            eventQueue = new WelreLio._xx_xx__xx__xxxxx_x_xx__._xxxx_____xx_x_xxx_x____<FileSystemEvent>(1, ProcessEvent);
        }

        protected bool IsSuspended => eventQueue._xxxxx__xx_x___xx_x_xx__;

        /// <summary>
        /// A null scope suspends the queue without recording a pair, so no item is singled out for
        /// dropping.
        /// </summary>
        public IDisposable ____x_x__xx_______xxxx_x(Tuple<Guid, Guid> scope = null)
        {
            return new SuspendScope(this, scope);
        }

        protected void Suspend(Tuple<Guid, Guid> scope)
        {
            eventQueue._____x_x_xx_xx__x_x_xx_();

            if (scope != null)
            {
                suspendedScopes.Add(scope);
            }
        }

        protected void Resume(Tuple<Guid, Guid> scope)
        {
            eventQueue.__x__x__xxxxxxxxx_();

            if (scope != null)
            {
                // Remove drops only the first matching pair, so a scope added twice needs two
                // Resume calls to clear it.
                suspendedScopes.Remove(scope);
            }
        }

        public void _x_x_x_x__x_xxxx_xxx_xx_(FileSystemEvent fileSystemEvent)
        {
            // Outside suspension, every event is enqueued without a path lookup.
            if (IsSuspended)
            {
                if (!clientLogic.___xx_xxx_xxx_x__xxxx_x_(fileSystemEvent.Path, out _, out _, out _, out _, out var item))
                {
                    return;
                }

                if (suspendedScopes.Contains(Tuple.Create(item._x__xx_xxxx__x_xx__x___, item.___x___x___xxxxxxx__xxxx)))
                {
                    return;
                }
            }

            eventQueue.__x_xxxx___xxxxxxxxxx__x(fileSystemEvent);
        }

        private void ProcessEvent(FileSystemEvent fileSystemEvent)
        {
            if (!clientLogic.___xx_xxx_xxx_x__xxxx_x_(fileSystemEvent.Path, out _, out _, out var itemId, out _, out var item))
            {
                return;
            }

            // For this one change type the handler first receives the path, before the call made
            // for every resolved event.
            if (fileSystemEvent.ChangeType == __x_x_x______xxxx._____x_xxxx_xxxx_)
            {
                fileHandler.Value.____xxx_xxxx_x__x__x_xx(fileSystemEvent.Path);
            }

            // -1 is cast unchecked to the handler's enum type for the second argument.
            fileHandler.Value._x_____xxxxx_x___x____(itemId, unchecked((WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__)(-1)), item);
        }

        public sealed class SuspendScope : IDisposable
        {
            private readonly FileSystemEventProcessor owner;
            private readonly Tuple<Guid, Guid> scope;

            public SuspendScope(FileSystemEventProcessor owner, Tuple<Guid, Guid> scope)
            {
                this.owner = owner;
                this.scope = scope;
                owner.Suspend(scope);
            }

            public void Dispose()
            {
                owner.Resume(scope);
            }
        }
    }
}
