// Gap: StoredText names its owner's type; no file declares it and no caller names a member.
namespace WelreLio.Engine.Storage.Records
{
    public enum TextOwner
    {
    }
}
