// Gap: AccessGroupReadOnlyUser keeps an accessor's access type and user type by these names (a pending user is a
// Reader of type ReadOnly); no file declares them in this namespace.
namespace WelreLio.Shared.Access.Contracts
{
    public enum AccessType
    {
        Reader,
    }

    public enum BrainAccessorUserType
    {
        ReadOnly,
    }
}
