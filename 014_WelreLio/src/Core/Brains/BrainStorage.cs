// Gap: BrainStorage is declared nowhere. FileSyncDataStore names it WelreLio.Core.Brains.BrainStorage; BrainFileUtility
// (WelreLio.Core.Files), 010's BrainExportService and 015's AppConfig name it plainly: the alias below reaches them.
// BrainFileUtility's methods (src/Core/Files/BrainFileUtility.BrainFileUtilityMethods.cs) ask it for the brains
// folder, a brain's folder (FileSyncDataStore and BrainExportService ask the same), and the folder and file of a file
// written in chunks by its id. As the other copies of the brain paths lay them out (___xx_x_x_x_x__xx____x__/
// _x_xx__xx__x___x___x_x_/_x_x__x__x_xxx__xx_x____.cs, Core/IO/FileUtilities.cs' GetPartialFileFolder/GetPartialFilePath):
// one folder per brain id under the brains folder (as the built BrainFilePathResolverFactory gives it), and a file's
// chunks in a folder of its own under the short root folder, named by the first 22 characters of the id in base 64.
// The copies name the chunk file by a hidden name (here it is named by the file id) and cut the folder name to 5
// characters on Windows without long paths (BrainStorage is given no platform description, so it does not).
global using BrainStorage = WelreLio.Core.Brains.BrainStorage;

using System;
using System.IO;

namespace WelreLio.Core.Brains
{
    public class BrainStorage
    {
        private readonly WelreLio.Core.IO.BrainStorageSettings settings;

        public BrainStorage(WelreLio.Core.IO.BrainStorageSettings settings)
        {
            this.settings = settings;
        }

        public string GetBrainsDirectory()
        {
            return settings.BrainsFolderPath;
        }

        public string GetBrainDirectory(Guid brainId)
        {
            return Path.Combine(GetBrainsDirectory(), brainId.ToString());
        }

        public string GetFileDirectory(Guid fileId)
        {
            return Path.Combine(settings.ShortRootFolderPath, Convert.ToBase64String(fileId.ToByteArray()).Substring(0, 22));
        }

        public string GetFilePath(Guid fileId)
        {
            return Path.Combine(GetFileDirectory(fileId), fileId.ToString());
        }
    }
}
