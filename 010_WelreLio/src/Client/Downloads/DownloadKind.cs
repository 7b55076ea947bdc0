// The kind that DownloadItemEventArgs carries; no file of the tree declares it and its callers only hand it on.

namespace WelreLio.Client.Downloads
{
    public enum DownloadKind
    {
    }
}
