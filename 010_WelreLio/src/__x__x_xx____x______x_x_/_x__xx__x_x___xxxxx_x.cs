/*
 * Provides a processor that never queues: its lock scope does nothing when disposed, and
 * submitting an event throws NotSupportedException.
 */
using System;
using System.Collections.Concurrent;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio._xx__xx__x_x_x___x__xxx_;

namespace WelreLio.__x__x_xx____x______x_x_
{
    public class _x__xx__x_x___xxxxx_x : IFileSystemEventProcessor
    {
        public IDisposable _x_x_x_xx__x_xx_x__x(Tuple<Guid, Guid> key)
        {
            return new NoOpDisposable();
        }

        /// <summary>
        /// Every call fails, so callers must not submit events to this processor.
        /// </summary>
        public void __x__x__x_xx_____xx___x(___x_x_xxxx__x________xx fileEvent)
        {
            throw new NotSupportedException();
        }

        private class NoOpDisposable : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
