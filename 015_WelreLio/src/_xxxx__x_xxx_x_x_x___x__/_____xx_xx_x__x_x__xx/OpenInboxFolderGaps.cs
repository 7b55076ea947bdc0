// Gap: what View.OpenInboxFolder (OpenInboxFolderCommand.cs) calls and nobody declares. The command reads the inbox folder
// of the user of the window in front from App.BrainService (MainWindowGaps.cs, UserBrainsClient) and hands it to Util's
// OpenPath, which the export window (ExportWindow.cs) also calls on a written file; the readable twin opens the folder with
// DesktopUtils.OpenPath (Desktop/Windows/_MainWindowTabContent_._CommandsProvider_.cs). OpenPath hands the path to the
// registered native utilities' OpenFolder (the built INativeCoreUtilities, as BrainFileUtility opens brain folders).
// The inbox folder needs the user's account key: ClientLogic.GetAccountKey (010 ClientBrainFilePathResolverFactoryGaps.cs).
namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public static partial class _xx_x_x______x____xx__
    {
        /// <summary>OpenPath: opens a file or folder with the system's program for it.</summary>
        public static void OpenPath(string path) => WelreLio.App.Services.Resolve<WelreLio.Core.INativeCoreUtilities>().OpenFolder(path);
    }
}
