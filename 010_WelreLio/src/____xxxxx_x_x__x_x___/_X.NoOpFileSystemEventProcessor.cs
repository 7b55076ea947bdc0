/*
 * Implements the event processor interface with no effect: every event is ignored, and suppression
 * hands back a disposable whose Dispose does nothing.
 */
namespace WelreLio.____xxxxx_x_x__x_x___;

public class NoOpFileSystemEventProcessor : IFileSystemEventProcessor
{
    public System.IDisposable _x_x__x_x_____x_x__(System.Tuple<System.Guid, System.Guid> suppressedPair)
    {
        return new NoOpDisposable();
    }

    private class NoOpDisposable : System.IDisposable
    {
        public void Dispose()
        {
        }
    }

    public void __x_____xxx__x___xx_x_xx(_xx___xxx__xxx_x__xxx__x fileEvent)
    {
    }
}
