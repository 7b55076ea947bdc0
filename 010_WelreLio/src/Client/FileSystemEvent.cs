/*
 * Carries a file path and the kind of change reported for it.
 */
namespace WelreLio.Client
{
    public class FileSystemEvent
    {
        public string FilePath { get; set; }
        public FileSystemEventType EventType { get; set; }
    }
}
