// Gaps of AccessControl/: types its records carry that no file declares. ActivityRecord.Target holds a
// WelreLio._x____xx_x__x_____x__.RemoteItem; SearchRequestEventArgs.SelectedNodes a list of
// WelreLio._xx_xx_x___xxx_x_xx__.BackupRecord. Their callers read no member of them.
namespace WelreLio._x____xx_x__x_____x__
{
    public class RemoteItem
    {
    }
}

namespace WelreLio._xx_xx_x___xxx_x_xx__
{
    public class BackupRecord
    {
    }
}

// Gaps of AccessControl/DocumentTextExtractor.cs (its only caller): the indexing limits it reads, the temp folder
// it extracts archives into, the archive unpacker, the MindManager reader, the text cleaners of Ixlerio and the
// logger names it writes to (handed on to WelreLio.Sys.Logging). Declared nowhere.
namespace WelreLio.Sys
{
    public class IndexingSettings
    {
        public long MaxFileSize { get; set; } = 50 * 1000 * 1000L;
        public long MaxTextLength { get; set; } = 1000 * 1000L;
    }

    public static class DirectoryHelper
    {
        public class TempFolderProvider
        {
            private readonly string folder;

            public TempFolderProvider(string folder = null)
            {
                this.folder = folder ?? System.IO.Path.GetTempPath();
            }

            public string GetTempDirectory()
            {
                System.IO.Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static class Directory2
        {
            public static void Delete(string path, bool recursive) => System.IO.Directory.Delete(path, recursive);
        }
    }
}

namespace WelreLio.Common
{
    public static class FileSystemHelper
    {
        // Unpacks a zip archive (the mind map formats the extractor reads) into the folder.
        public static void Extract(System.IO.Stream stream, string directory)
        {
            System.IO.Compression.ZipFile.ExtractToDirectory(stream, directory, true);
        }
    }
}

namespace WelreLio.Sys.Import.MindManager
{
    using System.Xml.Linq;

    public class MindManagerTextExtractor
    {
        // A MindManager map is a zip whose Document.xml holds each topic's text in a PlainText attribute.
        public string Extract(System.IO.Stream stream, string tempDirectory)
        {
            string folder = System.IO.Path.Combine(tempDirectory, System.Guid.NewGuid().ToString());
            WelreLio.Common.FileSystemHelper.Extract(stream, folder);
            try
            {
                var text = new System.Text.StringBuilder();
                foreach (string file in System.IO.Directory.GetFiles(folder, "Document.xml", System.IO.SearchOption.AllDirectories))
                    foreach (var attribute in XDocument.Load(file).Descendants().Attributes("PlainText"))
                        text.AppendLine(attribute.Value);
                return text.ToString();
            }
            finally
            {
                System.IO.Directory.Delete(folder, true);
            }
        }
    }
}

namespace WelreLio.Common.Logging
{
    public static class LoggerFactory
    {
        public static ILogger CreateLogger(string name) => LogManager.GetLogger(name);
    }

    public class Messages : WelreLio.Sys.Logging.LogMessage { }
}

namespace Ixlerio.Text
{
    public static partial class TextNormalizer
    {
        // Text for the index: markup dropped and entities decoded (stripHtml), runs of white space made one
        // space (singleLine). No caller sets the second flag.
        public static string Normalize(string text, bool singleLine, bool keepMarkup, bool stripHtml)
        {
            if (string.IsNullOrEmpty(text))
                return text ?? "";
            if (stripHtml && !keepMarkup)
            {
                text = System.Text.RegularExpressions.Regex.Replace(text, "<(script|style)[^>]*>.*?</\\1>", " ",
                    System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                text = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", " "));
            }
            text = singleLine
                ? System.Text.RegularExpressions.Regex.Replace(text, "\\s+", " ")
                : System.Text.RegularExpressions.Regex.Replace(text, "[ \\t]+", " ");
            return text.Trim();
        }
    }
}

namespace Ixlerio
{
    public static partial class StringUtils
    {
        // Drops control characters (removeControl) and trims the ends (trim).
        public static string Clean(string text, bool removeControl, bool trim)
        {
            if (text == null)
                return "";
            if (removeControl)
                text = new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(text, c => !char.IsControl(c) || c == '\n')));
            return trim ? text.Trim() : text;
        }
    }
}
