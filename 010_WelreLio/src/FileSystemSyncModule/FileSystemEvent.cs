/*
 * Holds a changed path and its `SyncStatus` for an event processor.
 */
namespace WelreLio.FileSystemSyncModule;

public class FileSystemEvent
{
    public string Path { get; set; }
    public SyncStatus Status { get; set; }
}
