// Join: ClientContainer hands the CoreFilePathResolver to Localization.Initialize as the resolver of its language
// files (the scrambled interface below is its name there); they lie in the application data folder, as the
// localization's readable copies keep them in the application's own folder.
using System.IO;

namespace WelreLio.Core.FileSystem
{
    public partial class CoreFilePathResolver : WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.IFilePathResolver
    {
        // GetFullPath
        public string GetFullPath(string fileName)
        {
            return Path.Combine(coreConfiguration.ApplicationDataDirectory, fileName);
        }
    }
}
