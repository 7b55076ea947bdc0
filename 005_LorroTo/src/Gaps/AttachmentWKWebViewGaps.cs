// Gap: the WKWebView attachment view's (AttachmentWKWebView.cs) side of the web-view contract (015 Design/WidgetHelper.cs
// IAttachmentWebView), met as its siblings meet it (004 Gaps/AttachmentWebViewGaps.cs, LegacyAttachmentWebViewGaps.cs
// here): Loaded and PageLoadSucceeded are the view's NavigationFinished (raised when its navigation delegate hears
// DidFinishNavigation); LoadSucceeded while a page is shown and no load is under way; its navigation delegate takes no
// failure callback, so it cannot tell a failed load (LoadFailed refuses); LoadStatus is the status text the host keeps
// on the view; WebKit shows the context menu and the file dialog and follows navigations itself, so the host's notices
// leave it nothing to do. AttachmentViewMode is declared in LegacyAttachmentWebViewGaps.cs.
using System;

namespace LorroTo
{
	public partial class AttachmentWKWebView
	{
		public event EventHandler<EventArgs> Loaded { add => NavigationFinished += value; remove => NavigationFinished -= value; }

		public event EventHandler<EventArgs> PageLoadSucceeded { add => NavigationFinished += value; remove => NavigationFinished -= value; }

		public string LoadStatus { get; set; }

		public bool LoadSucceeded => Url != null && !IsLoading;

		public bool LoadFailed => throw new NotSupportedException ();

		public void OnOpenContextMenu ()
		{
		}

		public void OnNavigated ()
		{
		}

		public void OnNavigating ()
		{
		}

		public void OnFileDialogRequest ()
		{
		}
	}
}
