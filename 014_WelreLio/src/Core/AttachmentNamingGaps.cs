using System;
using System.IO;
using System.Linq;
using System.Text;

// Gaps of the attachment creation job (010 Client/AttachmentCreationOperation.cs and its group):
// declared nowhere in the tree, written from their callers.
namespace WelreLio.Core
{
    public static partial class Utils
    {
        // Characters no file system of the supported platforms takes in a name.
        private static readonly char[] IllegalFilenameCharacters =
            Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).Distinct().ToArray();

        /// <summary>
        /// The name with every character that is illegal in a file name removed, or replaced by
        /// '_'; path separators stay when allowed.
        /// </summary>
        public static string FilterIllegalFilenameCharacters(string name, bool allowPathSeparators = false, bool replaceWithUnderscore = false)
        {
            if (string.IsNullOrEmpty(name))
                return name;
            var builder = new StringBuilder(name.Length);
            foreach (char c in name)
            {
                bool separator = c == '/' || c == '\\';
                if (!IllegalFilenameCharacters.Contains(c) || (separator && allowPathSeparators))
                    builder.Append(c);
                else if (replaceWithUnderscore)
                    builder.Append('_');
            }
            return builder.ToString();
        }

        /// <summary>
        /// A title for a web link: its last path segment without extension, else its host.
        /// </summary>
        public static string GuessURLTitle(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || string.IsNullOrEmpty(uri.Host))
                return url;
            string segment = uri.Segments.Select(s => s.Trim('/')).LastOrDefault(s => s.Length > 0);
            if (segment != null)
            {
                string title = Path.GetFileNameWithoutExtension(Uri.UnescapeDataString(segment));
                if (!string.IsNullOrWhiteSpace(title))
                    return title;
            }
            return uri.Host.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? uri.Host.Substring(4) : uri.Host;
        }
    }

    public static class NamingHelper
    {
        /// <summary>
        /// Cuts a name to maxLength characters; with keepExtension a file name keeps its extension.
        /// </summary>
        public static string ClipName(string name, int maxLength, bool keepExtension)
        {
            if (name == null || name.Length <= maxLength)
                return name;
            string extension = keepExtension ? Path.GetExtension(name) : string.Empty;
            if (extension.Length >= maxLength)
                extension = string.Empty;
            return name.Substring(0, maxLength - extension.Length) + extension;
        }
    }
}

namespace WelreLio.Core.Model.Transient
{
    /// <summary>What an attachment is made from: a local file or folder, or a web link.</summary>
    public enum BasicAttachmentType
    {
        File,
        Folder,
        WebPage,
        Url
    }

    /// <summary>How the name of a web link attachment is set.</summary>
    public enum UrlUpdateType
    {
        AsProjected,
        AsEnteredByUser,
        AsDerivedFromFileName,
        AttachmentNameForFavicons,
        AttachmentNameForThought,
        KeepExisting,
        ReplaceExisting,
        SourceUrl
    }
}
