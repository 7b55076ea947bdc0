using System;

namespace WelreLio.Client
{
    public class NullServerEventController : IFileSystemEventProcessor
    {
        public IDisposable PauseProcessingOfCurrentServerEvent(Tuple<Guid, Guid> eventKey)
        {
            return new EmptyToken();
        }

        // The processor's pending state is this controller's pause (its twins name the member so); a null controller ignores file-system events.
        IDisposable IFileSystemEventProcessor.SetPending(Tuple<Guid, Guid>? eventKey) => PauseProcessingOfCurrentServerEvent(eventKey);
        void IFileSystemEventProcessor.FileSystemEvent(FileSystemEvent fileSystemEvent) { }

        private class EmptyToken : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
