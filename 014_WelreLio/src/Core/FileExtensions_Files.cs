/*
 * Maps file paths and loose type words to content-type strings using two static lookup tables
 * built once, when the class is first used. GetMimeType takes the extension from a path with
 * Path.GetExtension and looks it up in the extension table. When there is no extension or no
 * entry, it returns a fallback text that Setup builds from two literals. GetMimeTypeFromFileType
 * looks a word up in the second table and returns an empty string on a miss. Both methods throw
 * ArgumentNullException for null input, and neither writes to the tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace WelreLio.Core
{
    public partial class FileExtensions_Files
    {
        /// <summary>
        /// Keys carry the leading dot because Path.GetExtension returns the extension that way,
        /// e.g. "a/b.png" gives ".png". The dictionary uses the default ordinal, case-sensitive
        /// comparer, so ".JPG" finds no entry, and the mixed-case keys ".ICA" and ".IDML" match
        /// only in exactly that case. Many extensions share a value, but a repeated key would make
        /// the initializer throw when the type is first touched.
        /// </summary>
        private static readonly Dictionary<string, string> fileExtToMimeType = new()
        {
            { ".3gp", "video/3gpp" },
            { ".7z", "application/x-7z-compressed" },
            { ".aac", "audio/aac" },
            { ".abw", "application/x-abiword" },
            { ".arc", "application/x-freearc" },
            { ".avi", "video/x-msvideo" },
            { ".azw", "application/vnd.amazon.ebook" },
            { ".bin", "application/octet-stream" },
            { ".bmp", "image/bmp" },
            { ".bz", "application/x-bzip" },
            { ".bz2", "application/x-bzip2" },
            { ".bzip2", "application/x-bzip" },
            { ".cab", "application/vnd.ms-cab-compressed" },
            { ".csh", "application/x-csh" },
            { ".css", "text/css" },
            { ".csv", "text/csv" },
            { ".cvp", "application/cvp" },
            { ".doc", "application/msword" },
            { ".docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
            { ".eml", "message/rfc822" },
            { ".emz", "application/x-msmetafile" },
            { ".eps", "application/postscript" },
            { ".epub", "application/epub+zip" },
            { ".gif", "image/gif" },
            { ".gz", "application/gzip" },
            { ".gzip", "application/gzip" },
            { ".htm", "text/html" },
            { ".html", "text/html" },
            { ".htt", "text/webviewhtml" },
            { ".htx", "text/html" },
            { ".ICA", "application/x-ica" },
            { ".ico", "image/vnd.microsoft.icon" },
            { ".ics", "text/calendar" },
            { ".IDML", "application/vnd.adobe.indesign-idml-package" },
            { ".jar", "application/java-archive" },
            { ".jnlp", "application/x-java-jnlp-file" },
            { ".jpe", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".jpg", "image/jpeg" },
            { ".js", "text/javascript" },
            { ".json", "application/json" },
            { ".jsonld", "application/ld+json" },
            { ".lgl", "application/x-Logingear" },
            { ".m4a", "audio/mp4" },
            { ".m3u", "audio/mpegurl" },
            { ".md", "text/plain" },
            { ".mdx", "text/plain" },
            { ".mhtml", "message/rfc822" },
            { ".mid", "audio/mid" },
            { ".midi", "audio/midi" },
            { ".mov", "video/quicktime" },
            { ".mp3", "audio/mpeg" },
            { ".mp4", "video/mp4" },
            { ".mpeg", "video/mpeg" },
            { ".mpg", "video/mpeg" },
            { ".mpga", "audio/mpeg" },
            { ".mpp", "application/vnd.ms-project" },
            { ".msg", "message/rfc822" },
            { ".mso", "application/x-mso" },
            { ".mson", "application/x-mson" },
            { ".msp", "application/x-msp" },
            { ".mst", "application/x-mmst" },
            { ".odp", "application/vnd.oasis.opendocument.presentation" },
            { ".ods", "application/vnd.oasis.opendocument.spreadsheet" },
            { ".odt", "application/vnd.oasis.opendocument.text" },
            { ".ogg", "audio/basic" },
            { ".ogv", "video/ogg" },
            { ".one", "application/msonenote" },
            { ".onetoc", "application/msonenote" },
            { ".oom", "application/x-oom" },
            { ".org", "text/plain" },
            { ".otf", "font/otf" },
            { ".pbk", "application/x-pbk" },
            { ".pco", "application/x-pco" },
            { ".pdf", "application/pdf" },
            { ".pgp", "application/pgp-encrypted" },
            { ".png", "image/png" },
            { ".pps", "application/vnd.ms-powerpoint" },
            { ".ppsx", "application/vnd.openxmlformats-officedocument.presentationml.slideshow" },
            { ".ppt", "application/vnd.ms-powerpoint" },
            { ".pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation" },
            { ".prm", "application/x-prm" },
            { ".ps", "application/postscript" },
            { ".rar", "application/vnd.rar" },
            { ".recipe", "application/x-Recipe" },
            { ".rjs", "application/x-rjs" },
            { ".rss", "application/rss+xml" },
            { ".rst", "text/plain" },
            { ".rtf", "application/rtf" },
            { ".scd", "application/x-scd" },
            { ".scp", "application/x-scp" },
            { ".ser", "application/java-serialized-object" },
            { ".set", "application/set" },
            { ".sh", "application/x-sh" },
            { ".shtml", "text/html" },
            { ".sitd", "application/x-sitdesigner" },
            { ".slk", "application/x-slk" },
            { ".sql", "application/x-sql" },
            { ".svg", "image/svg+xml" },
            { ".swf", "application/x-shockwave-flash" },
            { ".tar", "application/x-tar" },
            { ".tbk2", "application/x-tbk" },
            { ".tbk", "application/x-tbk" },
            { ".tgz", "application/x-compressed" },
            { ".tif", "image/tiff" },
            { ".tiff", "image/tiff" },
            { ".tml", "text/tml" },
            { ".toml", "application/toml" },
            { ".ttf", "font/ttf" },
            { ".txp", "text/txp" },
            { ".txt", "text/plain" },
            { ".url", "text/x-uri" },
            { ".vdx", "application/vnd.visio" },
            { ".vsd", "application/vnd.visio" },
            { ".vsdm", "application/vnd.ms-visio.drawing.macroEnabled.12" },
            { ".vsdx", "application/vnd.visio" },
            { ".vss", "application/vnd.visio" },
            { ".vst", "application/vnd.visio" },
            { ".vstm", "application/vnd.ms-visio.template.macroEnabled.12" },
            { ".vstx", "application/vnd.ms-visio.template.macroEnabled.12" },
            { ".vsx", "application/vnd.visio" },
            { ".vtx", "application/vnd.visio" },
            { ".wav", "audio/x-wav" },
            { ".webm", "video/webm" },
            { ".webp", "image/webp" },
            { ".woff", "font/woff" },
            { ".woff2", "font/woff2" },
            { ".wma", "audio/x-ms-wma" },
            { ".wmv", "video/x-ms-wvx" },
            { ".wps", "application/vnd.ms-works" },
            { ".wri", "application/x-wri" },
            { ".xht", "application/xhtml+xml" },
            { ".xhtm", "application/xhtml+xml" },
            { ".xhtml", "application/xhtml+xml" },
            { ".xls", "application/vnd.ms-excel" },
            { ".xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
            { ".xml", "text/xml" },
            { ".x-png", "image/png" },
            { ".yaml", "application/x-yaml" },
            { ".yml", "application/x-yaml" },
            { ".zip", "application/zip" },
        };

        /// <summary>
        /// Values are fragments of content types, not whole ones: the "video/", "image/" and
        /// "audio/" entries are top-level prefixes ending in a slash, while the others are subtype
        /// names with no top-level part. Keys are case-sensitive, so "Video" misses. Both
        /// "speadsheet" and "spreadsheet" map to the same value, so either spelling resolves.
        /// </summary>
        private static readonly Dictionary<string, string> fileTypeToMimePart = new()
        {
            { "video", "video/" },
            { "image", "image/" },
            { "speadsheet", "vnd.ms-excel" },
            { "spreadsheet", "vnd.ms-excel" },
            { "excel", "vnd.ms-excel" },
            { "word", "vnd.ms-word" },
            { "presentation", "vnd.ms-powerpoint" },
            { "powerpoint", "vnd.ms-powerpoint" },
            { "audio", "audio/" },
        };

        /// <summary>
        /// Get a content type using the extension.
        /// ex. "hello/world.png" will return "image/png"
        /// </summary>
        /// <param name="filePath">File path you want to get the content type.</param>
        /// <returns>String content type based on the file extension.</returns>
        public static string GetMimeType(string filePath)
        {
            // Only null is rejected here; an empty string passes on and yields the fallback,
            // because its extension is empty.
            if (filePath is null)
            {
                // The parameter name given to the exception is built by Setup rather than taken
                // from nameof.
                throw new ArgumentNullException(Setup("\u009DjftV~KH", "¬8\u009A|Nc¹\u008FS÷®n"));
            }

            // The extension starts at the last dot of the final path segment and includes the dot.
            // For example, "dir/archive.tar.gz" gives ".gz", so multi-part extensions resolve by
            // their last part only. A name with no dot gives an empty extension.
            string extension = Path.GetExtension(filePath);
            // The emptiness check skips the lookup for names without an extension and sends them
            // straight to the fallback.
            if (!string.IsNullOrEmpty(extension)
                && fileExtToMimeType.TryGetValue(extension, out string? result))
            {
                return result;
            }

            // The fallback for unknown or missing extensions is rebuilt by Setup on every such
            // call, not cached.
            return Setup("h`grLORN('!y2\u0007\u001F\u0017\r\u00ADôúçùÂÇ", "๻ԶߠऌśŦޙצࠐ֋ڳƼŝ\u084aӜʹեӭƗږୱ");
        }

        /// <summary>
        /// Gets the content type part from a simple string.
        /// "video" = "video/"
        /// "speadsheet" = "vnd.ms-excel"
        /// </summary>
        /// <param name="fileType">File type you want to get the content type.</param>
        /// <returns>String content type part based on the file type, or an empty string.</returns>
        public static string GetMimeTypeFromFileType(string fileType)
        {
            // Unlike GetMimeType, this method names the parameter with nameof.
            if (fileType is null) throw new ArgumentNullException(nameof(fileType));
            // A miss returns string.Empty rather than null, so callers can use the result without
            // a null check. For example, "Word" misses while "word" gives "vnd.ms-word".
            return fileTypeToMimePart.TryGetValue(fileType, out var result) ? result : string.Empty;
        }

        /// <summary>
        /// Rebuilds readable text by XOR-ing each character of value with a mask that moves with
        /// its position. The seed comes from the key's first four character codes; the mask for
        /// index i is (seed + 7*i) % 255. For a seed of 300, the first three masks are 45, 52 and
        /// 59. Masks stay within 0..254, so only the low eight bits of each character change. XOR
        /// undoes itself, so applying the same key twice returns the input.
        /// </summary>
        private static string Setup(string value, string key)
        {
            // The char cast keeps only the low 16 bits of the sum before it widens back to int,
            // e.g. a sum of 65,600 becomes a seed of 64.
            int seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var buffer = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                int mask = (seed + i * 7) % 255;
                buffer.Append((char)(value[i] ^ mask));
            }
            return buffer.ToString();
        }
    }
}
