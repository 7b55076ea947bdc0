/*
 * Groups platform-dependent helpers: picking files or folders, a temporary folder, formatting
 * sizes, opening a path externally and checking whether a path is accessible.
 */
using System.Collections.Generic;

namespace WelreLio._xx_x_____x___x
{
	public interface INativeClientUtilities
	{
		List<string> PickFiles(string title, string filter, bool allowMultiple, bool pickFolders);

		string GetTemporaryFolder();

		string FormatFileSize(long size);

		void OpenExternally(string path);

		bool IsPathAccessible(string path);
	}
}
