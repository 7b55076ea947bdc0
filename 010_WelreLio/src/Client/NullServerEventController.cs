using System;

namespace WelreLio.Client
{
    public class NullServerEventController : IFileSystemEventProcessor
    {
        public IDisposable PauseProcessingOfCurrentServerEvent(Tuple<Guid, Guid> eventKey)
        {
            return new EmptyToken();
        }

        private class EmptyToken : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
