// Gap: BrainStorage is declared nowhere. FileSyncDataStore names it WelreLio.Core.Brains.BrainStorage; BrainFileUtility
// (WelreLio.Core.Files), 010's BrainExportService and 015's AppConfig name it plainly: the alias below reaches them.
// BrainFileUtility, the one built caller, only holds it: no member is called yet.
global using BrainStorage = WelreLio.Core.Brains.BrainStorage;

namespace WelreLio.Core.Brains
{
    public class BrainStorage
    {
    }
}
