// The status type of RestoreItem.Status; no file of the tree declares it and no caller names a value.

namespace WelreLio.Client.ServerDataChangeRestorManager
{
    public enum GenericStatus
    {
    }
}
