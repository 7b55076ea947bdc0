// Gap: DataFileDescriptor keeps a data file's kind and origin by these names; no file declares them.
namespace WelreLio.Shared.Access.Updaters
{
    public enum DataFileKind
    {
    }

    public enum DataFileOrigin
    {
    }
}

// Gap: the storage format of a brain's relevant data context (BrainsRelevantDataContext parses it from an int),
// declared nowhere.
namespace WelreLio.Shared.Access.Updaters
{
    public enum DataStorageFormat
    {
    }
}
