/*
 * String extensions that treat a path ending in a shared suffix as a stub and map it to another
 * file. The mapped name is the parent folder name cut to eight characters, combined with the file
 * name cut at the suffix. A service then turns that relative name into the final path. A path
 * without the suffix maps to itself, and DeleteCachedFile acts only on stub paths.
 */
using System;
using System.IO;
using WelreLio;

namespace WelreLio.___xx__x___x__xxx__xxx
{
    public static class CommonExtensions
    {
        public static bool IsCacheStub(this string path) =>
            path.EndsWith(_x_x___xxx_xx___xxx__x_.__xxxx__x__xx_x______x_x._x_xx__x___x___xx_xxx_x);

        public static bool CachedFileExists(this string path) =>
            File.Exists(path.GetCachedFilePath());

        public static string? GetCachedFilePath(this string path)
        {
            if (!path.IsCacheStub())
            {
                return path;
            }
            string fileName = Path.GetFileName(path);
            // The path must have a parent directory; Directory.GetParent returns null for a root,
            // and reading Name would then throw.
            string folderName = Directory.GetParent(path).Name;
            if (folderName.Length > 8)
            {
                // For example, a folder named "ProjectArchive" becomes "ProjectA".
                folderName = folderName.Remove(8);
            }

            // IndexOf finds the first occurrence of the suffix, so any text from there to the end
            // is dropped. A file name of "a" followed by the suffix leaves "a".
            int extensionIndex = fileName.IndexOf(_x_x___xxx_xx___xxx__x_.__xxxx__x__xx_x______x_x._x_xx__x___x___xx_xxx_x);
            if (extensionIndex == -1)
            {
                return null;
            }
            fileName = Path.Combine(folderName, fileName.Remove(extensionIndex));
            return _xx_____xx_xxxx_xx__xxx_.__xxx_x__xx__x__xx___x__.GetService<WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.__xx_xxx__xx_x_xxx_x_x_x>()._xxx__x_xx___x___x_x_xx(fileName);
        }

        public static bool DeleteCachedFile(this string path)
        {
            // A non-stub path returns false at once, so an ordinary file is never deleted through
            // this method.
            if (!path.IsCacheStub() || !File.Exists(path.GetCachedFilePath()))
            {
                return false;
            }
            File.Delete(path.GetCachedFilePath());
            // Reports success only when the mapped file is gone after the delete.
            return !File.Exists(path.GetCachedFilePath());
        }
    }
}
