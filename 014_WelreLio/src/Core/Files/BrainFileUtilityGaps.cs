// Gap: BrainFileUtility's methods (BrainFileUtility.BrainFileUtilityMethods.cs: OpenBrainsFolder, OpenBrainFolder) hand a
// folder to the native utilities' OpenFolder, which the core's INativeCoreUtilities (Core/CoreContracts.cs) does not
// declare; the other copies of the file utilities call it the same way (CoreFileUtilities.cs, the scrambled
// DatabaseFolderHelpers), and the scrambled copy of the contract declares it (_x_xxx__xx_xxx___/INativeCoreUtilities.cs).
namespace WelreLio.Core
{
    public partial interface INativeCoreUtilities
    {
        void OpenFolder(string path);
    }
}
