/*
 * Filters file events and feeds them to a lazily resolved uploader through a queue built with
 * concurrency one. Callers take a disposable lock scope, which calls one queue method when created
 * and its counterpart when disposed, and can register a Guid pair to suppress in the meantime.
 * While the queue reports locked, an incoming event is looked up through the client logic and
 * dropped if the lookup fails or its Guid pair is suppressed; otherwise it is queued. The queue
 * callback looks the path up again and hands the results to the uploader.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio.__x__x_xx____x______x_x_
{
    public class __xxxxxx_x__xx___x_x____ : IFileSystemEventProcessor
    {
        private readonly _xx____xx_xxx_xx_x____<___x_x_xxxx__x________xx> _uploadQueue;

        private readonly IClientLogic _clientLogic;

        private readonly Lazy<__xx_x__x____xxx_xx_xxx_> _uploader;

        /// <summary>
        /// Duplicates are allowed: taking the same pair twice adds it twice, and each release
        /// removes one copy, so suppression lasts until the last matching scope is disposed.
        /// </summary>
        private readonly List<Tuple<Guid, Guid>> _suppressedKeys = new List<Tuple<Guid, Guid>>();

        public __xxxxxx_x__xx___x_x____(IDependencyResolver dependencyResolver, IClientLogic clientLogic)
        {
            _clientLogic = clientLogic;
            // The uploader is resolved when a processed event first reads Value, not in the
            // constructor.
            _uploader = new Lazy<__xx_x__x____xxx_xx_xxx_>(() =>
                                                               dependencyResolver._x_xxxxx_______xx__<__xx_x__x____xxx_xx_xxx_>());
            _uploadQueue = new _xx____xx_xxx_xx_x____<___x_x_xxxx__x________xx>(
                1, // Only one file upload at once
                ProcessFileEvent
            );
        }

        protected bool IsLocked => _uploadQueue._xx__xxxxx___xx____xx_x;

        /// <summary>
        /// Dispose the returned scope to release the lock; a null key takes the lock without
        /// suppressing anything.
        /// </summary>
        public IDisposable _x_x_x_xx__x_xx_x__x(Tuple<Guid, Guid> key = null)
        {
            return new LockScope(this, key);
        }

        public sealed class LockScope : IDisposable
        {
            private readonly __xxxxxx_x__xx___x_x____ _processor;
            private readonly Tuple<Guid, Guid> _key;

            public LockScope(__xxxxxx_x__xx___x_x____ processor, Tuple<Guid, Guid> key)
            {
                _processor = processor;
                _key = key;

                processor.AcquireLock(key);
            }

            public void Dispose()
            {
                _processor.ReleaseLock(_key);
            }
        }

        protected void AcquireLock(Tuple<Guid, Guid> key)
        {
            _uploadQueue.__xx_x___x__x_______x();

            if (key != null)
            {
                _suppressedKeys.Add(key);
            }
        }

        protected void ReleaseLock(Tuple<Guid, Guid> key)
        {
            _uploadQueue.____x_x__x__xxx__xx_xxx();

            if (key != null)
            {
                _suppressedKeys.Remove(key);
            }
        }

        public void __x__x__x_xx_____xx___x(___x_x_xxxx__x________xx fileEvent)
        {
            if (IsLocked)
            {
                if (!_clientLogic.___x_x_x__x__xxx__x__(fileEvent.__xxxxx____x__xxxx__x_xx, out _, out _,
                                                        out _, out _, out var info))
                {
                    return;
                }

                // Tuple compares its items by value, so this fresh tuple matches a registered key
                // that holds the same two Guids.
                if (_suppressedKeys.Contains(new Tuple<Guid, Guid>(
                    info.__xxx__xxx_x_x_xxxxx_x_,
                    info._xx_xxx___xx_xx_x__xx__
                )))
                {
                    return;
                }
            }


            _uploadQueue._x_x__x___x___x_xxx_x___(fileEvent);
        }

        private void ProcessFileEvent(___x_x_xxxx__x________xx fileEvent)
        {
            // Events queued while unlocked were never looked up, so the lookup happens here; if it
            // fails, processing ends without calling the uploader.
            if (!_clientLogic.___x_x_x__x__xxx__x__(fileEvent.__xxxxx____x__xxxx__x_xx, out _,
                                                    out _, out var id, out _,
                                                    out var info))
            {
                return;
            }

            if (fileEvent.___xx__xxx_x__x__xxxx_ == _xxx_x__x_xxx_xxxx____.__xxxx_x__xx___xx_xxx_xx)
            {
                _uploader.Value.__x_xx_xxxxx___x_____(fileEvent.__xxxxx____x__xxxx__x_xx);
            }

            _uploader.Value._xxxxx_____xx__xx___x___(id, (__xxxx_x______x_x__xx_xx._xxx_x_x_xx___xxx____)(-1), info);
        }
    }
}
