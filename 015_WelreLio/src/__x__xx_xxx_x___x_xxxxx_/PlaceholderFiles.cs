/*
 * Maps placeholder files, recognised by a fixed file-name suffix, to the real file they stand for
 * and checks or deletes that file. GetTargetPath builds a relative name from the parent folder and
 * the file name without the suffix, then hands it to a resolved service to produce the full path.
 * The other members all call GetTargetPath, and DeleteTarget calls it three times, resolving the
 * service each time.
 */
using WelreLio._x____xx_x__x_____x__;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio.__xx_____x___x__xx___x;
using _xx_xxx__x_xx__x__x__x__ = WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public static class PlaceholderFiles
    {
        public static bool IsPlaceholder(string path)
        {
            // This uses the single-argument EndsWith, which compares using the current culture.
            return path.EndsWith(__xx__xxx__x__xxx_x_xxx_.__xx__xx_x___xxxx_x_x);
        }

        public static bool TargetExists(string path)
        {
            return System.IO.File.Exists(GetTargetPath(path));
        }

        public static string GetTargetPath(string path)
        {
            if (!IsPlaceholder(path))
            {
                // Paths without the suffix are their own target.
                return path;
            }
            string fileName = System.IO.Path.GetFileName(path);
            string folderName = System.IO.Directory.GetParent(path).Name;
            // Only the first 8 characters of the folder name are kept. For example, a folder named
            // "abcdefghij" becomes "abcdefgh".
            if (folderName.Length > 8)
            {
                folderName = folderName.Remove(8);
            }

            int extensionIndex = fileName.IndexOf(__xx__xxx__x__xxx_x_xxx_.__xx__xx_x___xxxx_x_x);
            if (extensionIndex == -1)
            {
                return null;
            }
            // Everything from the first occurrence of the suffix onward is cut off, so "photo.jpg"
            // plus the suffix becomes "photo.jpg", joined under the shortened folder name.
            fileName = System.IO.Path.Combine(folderName, fileName.Remove(extensionIndex));
            return _xx_xxx__x_xx__x__x__x__.___xx_x___x_x__xx__xx_x_.Resolve<WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x.__xx_x_x__xxxx_xx__x____>()._x_x_xxx__x_xxxx_xxx_x_x(fileName);
        }

        public static bool DeleteTarget(string path)
        {
            if (!IsPlaceholder(path) || !System.IO.File.Exists(GetTargetPath(path)))
            {
                return false;
            }
            System.IO.File.Delete(GetTargetPath(path));
            // The result is true only when the target is gone after the delete.
            return !System.IO.File.Exists(GetTargetPath(path));
        }
    }
}
