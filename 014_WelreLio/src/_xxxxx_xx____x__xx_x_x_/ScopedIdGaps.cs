// Gap: the tag type that ScopedId (listed out as a copy of Core/RuntimeContext.cs) keeps and 010's
// BackupProgressEventArgs takes as its state, declared nowhere.
namespace WelreLio._xxxxx_xx____x__xx_x_x_
{
    public enum _xxxxx_x_xx_x__x__xx____
    {
    }
}
