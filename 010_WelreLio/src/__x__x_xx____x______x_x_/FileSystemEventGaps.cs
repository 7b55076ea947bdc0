// Gap: the file-system event contract of this scrambled copy of WelreLio.Client, declared nowhere under these names:
// the kind of a change (005's file watcher sets Created, Deleted and Modified on ___x_x_xxxx__x________xx, and
// __xxxxxx_x__xx___x_x____.cs tests the fourth) and the processor interface that _x__xx__x_x___xxxxx_x.cs and
// __xxxxxx_x__xx___x_x____.cs implement, with the members they write. WelreLio.Client.FileSystemEventType and
// IFileSystemEventProcessor are the readable versions; they cannot stand in here, as 005 names the kind by this full
// name, the kind has a fourth member, and the processor takes this copy's event type.
namespace WelreLio.__x__x_xx____x______x_x_
{
    public enum _xxx_x__x_xxx_xxxx____
    {
        Created,
        Deleted,
        Modified,
        __xxxx_x__xx___xx_xxx_xx
    }

    public interface IFileSystemEventProcessor
    {
        /// <summary>Dispose the returned handle to end the pause.</summary>
        System.IDisposable _x_x_x_xx__x_xx_x__x(System.Tuple<System.Guid, System.Guid> key);

        void __x__x__x_xx_____xx___x(___x_x_xxxx__x________xx fileEvent);
    }
}
