/*
 * Carries one file system change, its path and change type, through the processor's queue.
 */
namespace WelreLio._x____xx_x__x_____x__
{
    public class FileSystemEvent
    {
        public string Path { get; set; }
        public WelreLio.Client.FileSystemEventType ChangeType { get; set; }
    }
}
