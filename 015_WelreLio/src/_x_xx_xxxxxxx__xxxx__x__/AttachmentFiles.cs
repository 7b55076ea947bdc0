namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    ///<summary>Various methods to simplify the access to extracted attachment files.</summary>
    public static class AttachmentFiles
    {
        ///<summary>Detects a file name for a protected node extracted attachment.</summary>
        public static bool IsExtractedFile(string path)
        {
            return path.EndsWith(WelreLio._xx__xx___xxxx_x___x____.___xx_x_x____xx_________._____xx_x__x_x_x__xx_xxx);
        }

        ///<summary>Checks if the actual file exists.</summary>
        public static bool ActualFileExists(string path)
        {
            return System.IO.File.Exists(GetActualPath(path));
        }

        ///<summary>Gets the full path minus the extracted file suffix, which will be the actual name.</summary>
        ///<returns>The name of the file as ValviDex would know it, based on the full path.</returns>
        public static string GetActualPath(string path)
        {
            if (!IsExtractedFile(path))
            {
                return path;
            }
            else
            {
                var fileName = System.IO.Path.GetFileName(path);
                var folderName = System.IO.Directory.GetParent(path).Name;
                if (folderName.Length > 8) folderName = folderName.Remove(8);
                var suffixIndex = fileName.IndexOf(WelreLio._xx__xx___xxxx_x___x____.___xx_x_x____xx_________._____xx_x__x_x_x__xx_xxx);
                if (suffixIndex == -1)
                {
                    return null;
                }
                else
                {
                    fileName = System.IO.Path.Combine(folderName, fileName.Remove(suffixIndex));

                    return _x__x_x__x_xxxx________x._xx___xxxxxxx_x__x___.Resolve<WelreLio._xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_.__x_x_______x__x_xxxx___>()._x______xxxxxx_x_xx_xx_x(fileName);
                }
            }
        }

        ///<summary>Delete the actual file behind an extracted attachment.</summary>
        ///<returns>Whether or not the file was, in the end, deleted.</returns>
        public static bool DeleteActualFile(string path)
        {
            if (IsExtractedFile(path) && System.IO.File.Exists(GetActualPath(path)))
            {
                System.IO.File.Delete(GetActualPath(path));
                return !System.IO.File.Exists(GetActualPath(path));
            }
            else { return false; }
        }
    }
}
