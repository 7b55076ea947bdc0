// Gap: the file-system event processor contract that this folder's processors (FileSystemEventProcessor.cs,
// NullFileSystemEventProcessor.cs) implement; declared nowhere in this version (WelreLio.Client.IFileSystemEventProcessor
// names its members otherwise and takes another event type), with the members they write.
namespace WelreLio._x____xx_x__x_____x__
{
    public interface IFileSystemEventProcessor
    {
        /// <summary>Dispose the returned handle to end the pause.</summary>
        System.IDisposable ____x_x__xx_______xxxx_x(System.Tuple<System.Guid, System.Guid> scope = null);

        void _x_x_x_x__x_xxxx_xxx_xx_(FileSystemEvent fileSystemEvent);
    }
}
