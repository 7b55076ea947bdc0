// Gap: the brain data connection manager of this namespace (IBrainDataConnectionManager) hands out a brain's data
// connection and its sync file access coordinator by these types, declared nowhere in WelreLio.Core.DataStore; no
// caller reads a member of them.
namespace WelreLio.Core.DataStore
{
    public class BrainDataConnection
    {
    }

    public class SyncFileAccessCoordinator
    {
    }
}

// Gap: the blob store contract of this namespace (ICoreBlobStore.cs, which nothing implements yet) answers with these
// results and addresses blobs by these locations and kinds, declared nowhere; no caller reads a member of them. Its
// plain outcome is the built WelreLio.Core.Results.OperationResult (alias in ICoreBlobStore.cs).
namespace WelreLio.Core.DataStore
{
    public class ReadResult
    {
    }

    public class WriteResult
    {
    }

    public class OperationResult<T>
    {
    }

    public enum BlobKind
    {
    }

    public class BlobLocation
    {
        public enum Scope
        {
        }
    }
}
