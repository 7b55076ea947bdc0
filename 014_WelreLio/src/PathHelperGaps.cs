// Gap: WMCoreSettings takes its folders' full paths through PathHelper.GetFullPath, which PathHelper does not hold;
// it hands on to WelreLio.Sys.PathUtil.Normalize.
namespace WelreLio
{
    public partial class PathHelper
    {
        public static string GetFullPath(string path) => WelreLio.Sys.PathUtil.Normalize(path);
    }
}
