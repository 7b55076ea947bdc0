using System;
using CefSharp;
using CefSharp.Handler;

namespace WelreLio._____x_xx_x__x____xxxx_x._______x__xx___xx_xx__;

internal sealed class BrowserRequestHandler : RequestHandler
{
    public event EventHandler<CefTerminationStatus> RenderProcessTerminated;

    protected override void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)
    {
        RenderProcessTerminated?.Invoke(this, status);
    }

    protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
    {
        var url = request.Url;
        if (url.StartsWith(WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx._xxxx_x_xx____x__xxxx_xx))
        {
            Xwt.Application.Invoke(() => { WelreLio._xxxx__x_xxx_x_x_x___x__.__xx_x__xx____x___x_____.__x_xx___x_xx_xx__x____(url); }, true);
            return false;
        }

        if (url.StartsWith(WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx._x_x___xx_xx__xx_x__xx_x))
        {
            Xwt.Application.Invoke(() => { WelreLio._xxxx__x_xxx_x_x_x___x__.__xx_x__xx____x___x_____.___xxxx___x_______x___(new[] { url.Substring(WelreLio._xx_x_____x___x._xx_xx_x_xxx_xxxxxxxxxx._x_x___xx_xx__xx_x__xx_x.Length) }); }, true);
            return false;
        }

        if (url.StartsWith(WelreLio._____x__x__x__xxx_______._x_x_x_______x____x__xx.__x_x__xx__xxxxxxx_x____))
        {
            Xwt.Application.Invoke(() => { WelreLio._xxxx__x_xxx_x_x_x___x__.__xx_x__xx____x___x_____._xxx__xxxx____x_x_x_x_xx(url); }, true);
            return false;
        }

        return base.OnBeforeBrowse(chromiumWebBrowser, browser, frame, request, userGesture, isRedirect);
    }
}
