/*
 * Takes file system events and opens a pending scope returned as an IDisposable, optionally tagged
 * with a pair of Guids.
 */
namespace WelreLio.Client;

public interface IFileSystemEventProcessor
{
	IDisposable SetPending(Tuple<Guid, Guid>? originClientInfoTokenAndID = null);

	void FileSystemEvent(FileSystemEvent settingsAccessEntry);
}
