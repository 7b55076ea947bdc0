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
