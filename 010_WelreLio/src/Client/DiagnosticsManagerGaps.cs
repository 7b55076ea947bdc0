// Gap of DiagnosticsManager.cs (declared nowhere under this name): FileManager.WriteToZipOutputStream puts a file into
// the open diagnostic bundle under an entry name; the core's brain-file utility holds the same step as AddZipEntry
// (014 Core/Files/BrainFileUtility.ZipFileMethods.cs), so the call is handed on to it.
using Ionic.Zip;

namespace WelreLio.Client
{
    public static partial class FileManagerZipEntries
    {
        extension(FileManager)
        {
            public static void WriteToZipOutputStream(ZipOutputStream zipOutputStream, string entryName, string filePath) => WelreLio.Core.Files.BrainFileUtility.AddZipEntry(zipOutputStream, entryName, filePath);
        }
    }
}
