// Gap: the Windows attachment web view's (CefAttachmentWebView.cs, on CefSharp's ChromiumWebBrowser) side of the web-view
// contract (015 Design/WidgetHelper.cs IAttachmentWebView), met as the macOS views meet it (004 Gaps/AttachmentWebViewGaps.cs,
// 005 Gaps/LegacyAttachmentWebViewGaps.cs, AttachmentWKWebViewGaps.cs): Loaded and PageLoadSucceeded are the view's own
// load-finished event (_x___x_xxxx__xxx_x_x_xxx, raised when the browser's loading state turns to not loading);
// LoadSucceeded while a page is shown and no load is under way; the view hears only the loading state, no load failure, so
// it cannot tell a failed load (LoadFailed refuses); LoadStatus is the status text the host keeps on the view; Chromium
// shows the context menu and the file dialog and follows navigations itself, so the host's notices leave it nothing to do.
// - WebViewPlacement: where the view is placed, which its constructor takes; its script bridge passes page messages
//   to the host only in the preview pane and the centre (the members it reads; 015 _xxx__xx___x__x_x__xxx_.cs, not built,
//   names a third). Declared nowhere; in the namespace both callers import. Order chosen here.
using System;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public enum WebViewPlacement
    {
        preview,
        center
    }
}

namespace WelreLio.WindowsFrontEnd.FrontEndPlatform
{
    internal partial class CefAttachmentWebView
    {
        public event EventHandler<EventArgs> Loaded { add => _x___x_xxxx__xxx_x_x_xxx += value; remove => _x___x_xxxx__xxx_x_x_xxx -= value; }

        public event EventHandler<EventArgs> PageLoadSucceeded { add => _x___x_xxxx__xxx_x_x_xxx += value; remove => _x___x_xxxx__xxx_x_x_xxx -= value; }

        public string LoadStatus { get; set; }

        public bool LoadSucceeded => browser.Address != null && !browser.IsLoading;

        public bool LoadFailed => throw new NotSupportedException();

        public void OnOpenContextMenu()
        {
        }

        public void OnNavigated()
        {
        }

        public void OnNavigating()
        {
        }

        public void OnFileDialogRequest()
        {
        }
    }
}
