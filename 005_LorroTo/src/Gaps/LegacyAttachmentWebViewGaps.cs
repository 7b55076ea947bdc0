// Gap: what the macOS attachment web views of 005 (LegacyAttachmentWebView.cs on the legacy WebKit WebView,
// AttachmentWKWebView.cs on WKWebView; NativeDesktopUtilities.cs makes them) use and nobody declares, and the legacy
// view's side of the web-view contract (015 Design/WidgetHelper.cs IAttachmentWebView).
// - AttachmentViewMode: what the page's script bridge may do, as the legacy view's bridge reads it: Prerelease reads
//   local attachments as base64, Release and Debug send messages. The same role as the 004 sibling's BridgeAccessLevel
//   (LocalFiles; Messaging, Full), under the names these files read. Default is the kind the desktop utilities make the
//   WKWebView view for (NativeDesktopUtilities.CreateAttachmentWebView; the scrambled copy's kind holds it at the same step).
// - FileUtility.ReadFileAsBase64 is the sibling's Base64FileCodec.ReadFileAsBase64 (the same call at the same step of
//   the same bridge), and AttachmentUrlProtocol the AppCacheUrlProtocol the sibling registers in its static constructor.
//   UiTimer is the UI loop's timer of 015 (Widgets/Gaps.cs), which names this view among its callers.
// - The contract, as the 004 sibling (004 Gaps/AttachmentWebViewGaps.cs) meets it on the same WebView: Loaded and
//   PageLoadSucceeded are the view's NavigationFinished (raised on WebKit's FinishedLoad); LoadSucceeded while a page is
//   shown and no load is under way; the legacy view takes no load-failure callback (LoadFailed refuses); LoadStatus is
//   the status text the host keeps on the view; WebKit shows the context menu and the file dialog and follows
//   navigations itself, so the host's notices leave it nothing to do.
global using FileUtility = LorroTo.Base64FileCodec;
global using AttachmentUrlProtocol = LorroTo.AppCacheUrlProtocol;
global using UiTimer = WelreLio.UiTimer;

using System;

namespace LorroTo
{
	public enum AttachmentViewMode
	{
		Default,
		Prerelease,
		Release,
		Debug
	}

	public partial class LegacyAttachmentWebView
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
