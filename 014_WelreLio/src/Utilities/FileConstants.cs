namespace WelreLio.Utilities
{
    // Gap, written from the callers (FileTypeHelper.GetViewerType
    // compares a file's extension with it): a plain readable name for the program's own files.
    public static class FileConstants
    {
        public const string NativeExtension = ".welrelio";
    }
}
