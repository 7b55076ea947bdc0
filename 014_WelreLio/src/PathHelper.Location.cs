using System.IO;

namespace WelreLio
{
    // The other half of PathHelper (src/PathHelper.cs) handles the brain's folders; this half
    // normalizes an attachment's location, as Attachment.NeedsLocationNormalization calls it.
    public partial class PathHelper
    {
        /// <summary>
        /// Internal locations are relative and use '/'; external ones use this system's separator.
        /// </summary>
        public static string NormalizeLocation(string location, bool isExternal, bool trimTrailingSeparator)
        {
            if (string.IsNullOrEmpty(location))
                return location;
            var separator = isExternal ? Path.DirectorySeparatorChar : '/';
            var normalized = location.Replace('\\', separator).Replace('/', separator);
            if (trimTrailingSeparator && normalized.Length > 1)
                normalized = normalized.TrimEnd(separator);
            return normalized;
        }
    }
}
