using System;

// Types that the Typography files name and no file declares (the font library _xx_x_xx____x_xxxx___x_/FontLibrary.cs,
// of which Typography/Fonts.cs is a listed copy, reads them).
namespace Ixlerio.Typography
{
    /// <summary>
    /// Where Fonts keeps and fetches font families: the folder of installed (downloaded) families and
    /// the address their archives and fallback fonts are downloaded from. The program sets both; no
    /// address is given in the sources.
    /// </summary>
    public static class AppPaths
    {
        public static string FontsFolder { get; set; }

        public static string FontsUrl { get; set; }
    }

    /// <summary>The file extension of a downloaded fallback font (set by the program).</summary>
    public static class FallbackFont
    {
        public static string Extension { get; set; }
    }

    /// <summary>
    /// Stand-in for the engine's layout cache that Fonts invalidates after a download (in the
    /// engine's twin it is the typeface manager's cache, whose readable copies are not built; the
    /// versions FontLibrary and the two scrambled FontManagers call it under the typeface manager's
    /// scrambled names): no layout is cached here, so Invalidate has nothing to drop.
    /// </summary>
    public class LayoutCache
    {
        public static readonly LayoutCache Instance = new LayoutCache();

        public void Invalidate()
        {
        }
    }

    /// <summary>
    /// Downloads a file in the background to a path (its folder is created) and calls onCompleted
    /// once the file is written.
    /// </summary>
    public static class Downloader
    {
        private static readonly System.Net.Http.HttpClient Client = new System.Net.Http.HttpClient();

        public static System.Threading.Tasks.Task DownloadFile(string url, bool showProgress, string path, Action onCompleted)
        {
            return System.Threading.Tasks.Task.Run(async () =>
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
                byte[] data = await Client.GetByteArrayAsync(url).ConfigureAwait(false);
                await System.IO.File.WriteAllBytesAsync(path, data).ConfigureAwait(false);
                onCompleted?.Invoke();
            });
        }
    }
}

namespace WelreLio.Sys
{
    /// <summary>Unpacks a zip archive into a folder (Fonts: a downloaded font family's archive).</summary>
    public static class ZipUtil
    {
        public static void Extract(string zipPath, string targetFolder, bool overwrite)
        {
            System.IO.Compression.ZipFile.ExtractToDirectory(zipPath, targetFolder, overwrite);
        }
    }
}
