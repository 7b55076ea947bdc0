namespace WelreLio._x_xxx__xx_xxx___
{
    public interface INativeCoreUtilities
    {
        bool PathExists(string path);
        void OpenPath(string path, bool reveal);
        long GetFileSize(string path);
    }
}
