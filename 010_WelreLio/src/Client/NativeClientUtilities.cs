/*
 * Platform client services: file search with internal and external switches, default font,
 * byte-size text, brain folder monitoring and remote path checks.
 */
using System.Collections.Generic;

namespace WelreLio.Client
{
    public partial interface INativeClientUtilities
    {
        List<string> FileSearch(string searchPath, string query, bool searchInternal, bool searchExternal);
        string GetDefaultFont();
        string GetByteSizeString(long numberOfBytes);
        void InitializeBrainFileMonitor(string brainsDirectory);
        bool IsRemotePath(string path);
    }

    public enum FileSystemEventType { Created, Deleted, Modified }
}
