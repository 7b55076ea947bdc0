/*
 * Maps a path ending in the cache extension to the location of its cached file, then checks or
 * deletes that file. GetCachedFilePath builds a relative name from at most eight characters of the
 * parent folder and the file name cut at the extension. A resolved service turns that name into
 * the final path; other paths come back unchanged.
 */
using System;
using WelreLio._xxx_____xx_x_x_xx__x;


namespace WelreLio.__x_xxxx____xx_xxx_xx {

	public static class CachedFileTools {

		public static bool HasCacheExtension(string path) {
			return path.EndsWith(_____xx__xx_xxxx__xxx._x_x_xx_x_xx__xx_xx_xx_x);
		}
		
		public static bool CachedFileExists(string path) {
			return System.IO.File.Exists(GetCachedFilePath(path));
		}
		
		public static string GetCachedFilePath(string path) {
			// A path without the extension is its own cached path, so CachedFileExists then tests
			// the path itself.
			if (!HasCacheExtension(path)) {
				return path;
			}
			var filename = System.IO.Path.GetFileName(path);
			var dirname = System.IO.Directory.GetParent(path).Name;
			// A parent folder named "abcdefghij" becomes "abcdefgh".
			if (dirname.Length > 8) {
				dirname = dirname.Remove(8);
			}
			// Remove(index) drops the first occurrence of the extension and everything after it.
			var index = filename.IndexOf(_____xx__xx_xxxx__xxx._x_x_xx_x_xx__xx_xx_xx_x);
			if (index == -1) {
				return null;
			}
			filename = System.IO.Path.Combine(dirname, filename.Remove(index));
			return __xx_x___xx_xxx_x____x.____xx_x___xxxxx_x_x___._xx___xxxx_x___x__xx_x_<__xx__x_x_xx_x____x__x__.__x_xxxxx_xxxx__x_x_>()._x__x__x_xx____xxx__xx_x(filename);
		}
		
		public static bool DeleteCachedFile(string path) {
			// Returns false without deleting anything when the path lacks the extension or its
			// cached file is absent.
			if (!HasCacheExtension(path) || !System.IO.File.Exists(GetCachedFilePath(path))) {
				return false;
			}
			System.IO.File.Delete(GetCachedFilePath(path));
			// The result reports whether the file is gone after the delete.
			return !System.IO.File.Exists(GetCachedFilePath(path));
		}
	}
}
