namespace WelreLio._x_xxx__xx_xxx___
{
    public interface INativeCoreUtilities
    {
        bool PathExists(string path);
        void OpenPath(string path, bool reveal);
        long GetFileSize(string path);
        // The members below are the ones the scrambled copies of the core call (under their own names).
        void OpenFolder(string path);
        long GetFreeSpace(string path);
        void SetFinderFlag(string path, bool value);
    }
}
