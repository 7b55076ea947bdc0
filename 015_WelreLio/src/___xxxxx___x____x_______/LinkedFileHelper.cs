/*
 * Maps link files, recognised by a fixed suffix, to the files they point at, and checks or deletes
 * those targets. GetLinkedFilePath does the mapping, and the other methods build on it.
 */
using System;
using System.IO;

namespace WelreLio.___xxxxx___x____x_______
{
    public static class LinkedFileHelper
    {
        public static bool IsLinkedFile(string path)
        {
            // string.EndsWith(string) uses the current culture's comparison.
            return path.EndsWith(_x_xx__xx_____xxx___x__x.__xxxx_____________xxx__
                ._xx____xxxxx__x_x_x_x_xx);
        }

        public static bool LinkedFileExists(string path)
        {
            // A non-link path is checked as it is, since GetLinkedFilePath returns it unchanged; a
            // null result makes File.Exists return false.
            return File.Exists(GetLinkedFilePath(path));
        }

        public static string GetLinkedFilePath(string path)
        {
            if (!IsLinkedFile(path))
                return path;
            var fileName = Path.GetFileName(path);
            var folderName = Directory.GetParent(path).Name;
            // The folder name is cut to its first eight characters. For example, in folder
            // abcdefghij, a file named report.pdf plus the suffix gives abcdefgh combined with
            // report.pdf, and a resolved service turns that into the returned path.
            if (folderName.Length > 8) folderName = folderName.Remove(8);
            var extensionIndex = fileName.IndexOf(
                _x_xx__xx_____xxx___x__x.__xxxx_____________xxx__._xx____xxxxx__x_x_x_x_xx);
            if (extensionIndex == -1) return null;
            fileName = Path.Combine(folderName,
                fileName.Remove(extensionIndex));
            return _xx__xx__x_x_xxx_xx_x_x_._____xx__xxxx___x___xx_.__x_x__x__x______xx_x_x<
                _x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xxxxxx_xxx_xx_xx__x_>()._xxxxxxx_x_xxx_xxx_x___(
                fileName);
        }


        public static bool DeleteLinkedFile(string path)
        {
            if (!IsLinkedFile(path) ||
                !File.Exists(GetLinkedFilePath(path))) return false;
            // Deletes the target, not the link file, and reports success by checking that the
            // target is gone.
            File.Delete(GetLinkedFilePath(path));
            return !File.Exists(GetLinkedFilePath(path));
        }
    }
}
