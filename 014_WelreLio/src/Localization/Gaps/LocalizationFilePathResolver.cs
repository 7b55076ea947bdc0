// Gap: Localization.Initialize's resolver (ClientContainer hands it the CoreFilePathResolver) turns a file name into the
// full path of the file in the program's folders; declared nowhere. WelreLio.Core.FileSystem.CoreFilePathResolver implements it.
namespace WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x
{
    public partial interface IFilePathResolver
    {
        // GetFullPath
        string GetFullPath(string fileName);
    }
}
