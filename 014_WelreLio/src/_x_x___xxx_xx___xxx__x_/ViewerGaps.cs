// Gaps: names that ViewerResolver and 015's widgets (___xx__x___x__xxx__xxx) take from this namespace and from
// WelreLio.___x_xx_x___xx__x__x, declared nowhere; only the members a built file calls.
// _______x_xx__xx_x: the platform flags. Its flag IsMac is the Mac's: the readable twin of 015
// _x__xxxxxxxx__xx_x____.cs (Dialogs/0x89d6...Program.cs) makes the same 45/50 height choice on WelreLio.Sys.Platform.IsMac,
// which it hands on to.
// AsyncWebHelper: the web helper (WelreLio.Utilities.WebHelper, which FileTypeHelper
// calls, under another name) in the awaited form that ViewerResolver.IsPlayableUrlAsync and 010's WebLinkIconFetcher (.Result, StatusCode,
// ContentType) call and that WebHelper lacks: WebHelper's response, off the calling thread; null when it can't be had.
namespace WelreLio._x_x___xxx_xx___xxx__x_
{
    public static class _______x_xx__xx_x
    {
        public static bool IsMac => WelreLio.Sys.Platform.IsMac;
    }
}

namespace WelreLio.___x_xx_x___xx__x__x
{
    public static class AsyncWebHelper
    {
        public static System.Threading.Tasks.Task<System.Net.HttpWebResponse> GetResponseAsync(string url, int timeout)
            => System.Threading.Tasks.Task.Run(() => WelreLio.Utilities.WebHelper.GetResponse(url, timeout) as System.Net.HttpWebResponse);
    }
}
