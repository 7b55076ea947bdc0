/*
 * Declares native-client helpers: reading and try-setting the local www root folder, size labels
 * and restarting the client.
 */
namespace WelreLio.Client
{
	public interface INativeClientUtilities
	{
		string GetLocalWwwRootServerFolder();

		string GetSizeLabel(long number);

		void RestartNativeClient(string series);

		bool TrySetLocalWwwRootServerFolder(string value);
	}
}
