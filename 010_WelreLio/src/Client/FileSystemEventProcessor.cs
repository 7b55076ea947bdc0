/*
 * Defines a file system event record (path plus event type) and a processor whose suspension does
 * nothing: the returned handle's Dispose has no effect.
 */
using System;
namespace WelreLio.Client
{
    public class FileSystemEvent
    {
        public string FileSystemPath { get; set; }
        public FileSystemEventType FileSystemEventType { get; set; }
    }

    public class FileSystemEventProcessor : IFileSystemEventProcessor
    {
        public IDisposable SuspendProcessingForUploadFile(Tuple<Guid, Guid> uploadTrack)
        {
            return new Disposable();
        }
        class Disposable : IDisposable
        {
            public void Dispose() { }
        }
    }

}
