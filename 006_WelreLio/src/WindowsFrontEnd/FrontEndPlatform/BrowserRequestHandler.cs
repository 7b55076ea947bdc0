/*
 * Hooks the embedded Chromium browser's navigation and render-process callbacks. Navigations to
 * three application URL prefixes are handed to the desktop main window on the UI thread and
 * cancelled in the browser. Every other URL gets the default RequestHandler behaviour.
 */
using System;
using CefSharp;
using CefSharp.Handler;

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform;

internal sealed class BrowserRequestHandler : RequestHandler
{
    /// <summary>
    /// Raised synchronously inside the CefSharp callback. Subscribers are not marshalled to the UI
    /// thread.
    /// </summary>
    public event EventHandler<CefTerminationStatus> RenderProcessTerminated;

    protected override void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)
    {
        RenderProcessTerminated?.Invoke(this, status);
    }

    protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
    {
        var url = request.Url;
        // Prefixes are tested in order and the first match wins. Returning true cancels the
        // navigation. Each lambda captures url because Invoke only queues the work to run later.
        if (url.StartsWith(WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx.BrainCommandScheme))
        {
            Xwt.Application.Invoke(() => { WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.__x_xx___x_xx_xx__x____(url); }, true);
            return true;
        }

        if (url.StartsWith(WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx.OpenFileScheme))
        {
            Xwt.Application.Invoke(() => { WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.OpenFiles(new[] { url.Substring(WelreLio._x______xxxx_x_x__x_xx_._x___xx_x__xx__x_xx_xx.OpenFileScheme.Length) }); }, true);
            return true;
        }

        if (url.StartsWith(WelreLio.___xx_x_x_x_x__xx____x__.WebLinks.SharePrefix))
        {
            Xwt.Application.Invoke(() => { WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.HandleLink(url); }, true);
            return true;
        }

        return base.OnBeforeBrowse(chromiumWebBrowser, browser, frame, request, userGesture, isRedirect);
    }
}
