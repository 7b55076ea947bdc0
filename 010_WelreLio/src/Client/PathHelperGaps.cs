// Gap: what the client's path helper (Client/PathHelper.cs, the program's folders: its temporary folders, the working
// files, the saved accounts) is made with and reads, declared nowhere under these names:
// - AppPaths is the start's storage paths, StoragePaths (014 _xxxxxx__x_xxxxx__xxx__/__xx___xxxx__xx___xxx_x, built, registered by
//   the core registration), which the client's sync orchestrator (Sync/ClientSyncOrchestrator.3.cs) names AppPaths too;
//   PathHelper.cs takes it by the same alias. Its static DataFolderName, the client data folder's name, is hidden text in
//   the copies that give it (FileSystem/ApplicationPath.cs, ___x___________xx_x_xx/__x_x_xxx___x__xxx.cs, not built) and is left
//   unset here, as the brain file extension is (Shared.Constants.FileNames.BrainExtension, ClientLogicPartGaps.cs).
// - FilePaths: the client's file locations: its working folder is the storage paths' working folder (the only one the
//   built code gives); the signed-in account's key file: sign-in is not rebuilt, nobody is signed in, so there is none.
// - ApplicationVariables: the secret key of the account signed in during this run; nobody signs in.
// - BrainFileNames: a brain's index and database files and the export extension, handed on to the names the program holds
//   (WelreLio.Common.WelreLioParameters.IndexFileName, the brain database of 011 BrainConstants.FileNames.Database, the brain
//   file extension).
using WelreLio._xxxxxx__x_xxxxx__xxx__.__xx___xxxx__xx___xxx_x;

namespace WelreLio.Client
{
    public class FilePaths
    {
        private readonly StoragePaths _storagePaths;

        public FilePaths(StoragePaths storagePaths)
        {
            _storagePaths = storagePaths;
        }

        public string AppWorkingFolder => _storagePaths.GetWorkingFolder();

        public string CurrentSecretKeyFile => null;
    }

    public class ApplicationVariables
    {
        public string LoggedInSecretKey { get; set; }
    }

    public static class BrainFileNames
    {
        public static string IndexFile => WelreLio.Common.WelreLioParameters.IndexFileName;

        public static string DatabaseFile => WelreLio.Data.Sqlite.BrainConstants.FileNames.Database;

        public static string ExportExtension => WelreLio.Shared.Constants.FileNames.BrainExtension;
    }

    public static class PathHelperNames
    {
        extension(StoragePaths)
        {
            public static string DataFolderName => null;
        }
    }
}
