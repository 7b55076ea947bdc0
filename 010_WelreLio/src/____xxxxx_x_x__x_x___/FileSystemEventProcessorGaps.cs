// Gap: the file-system event processor contract that the processors of this namespace implement
// (_X.NoOpFileSystemEventProcessor.cs, _X.__x_x_x__xxxx_xx_x_xx.cs) and _x_x_x__xx_xxxx_xx__x_xx.cs holds; declared nowhere
// in this version (WelreLio.Client.IFileSystemEventProcessor takes another event type), with the members they write.
namespace WelreLio.____xxxxx_x_x__x_x___;

public interface IFileSystemEventProcessor
{
    /// <summary>Dispose the returned handle to end the pause.</summary>
    System.IDisposable _x_x__x_x_____x_x__(System.Tuple<System.Guid, System.Guid> suppressedPair = null);
}
