/*
 * Implements IFileSystemEventProcessor with no effect: events are ignored and suspension returns a
 * disposable that does nothing.
 */
using System;

namespace WelreLio._x____xx_x__x_____x__
{
    public class NullFileSystemEventProcessor : IFileSystemEventProcessor
    {
        public IDisposable ____x_x__xx_______xxxx_x(Tuple<Guid, Guid> scope)
        {
            // A new instance per call lets callers keep their using blocks unchanged.
            return new EmptyDisposable();
        }

        public void _x_x_x_x__x_xxxx_xxx_xx_(FileSystemEvent fileSystemEvent)
        {
        }

        private class EmptyDisposable : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
