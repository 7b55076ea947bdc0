/*
 * A Canvas panel that shows an attachment in a platform web view, with an optional toolbar on top
 * holding home, refresh and bookmark buttons, a draggable site icon and an address entry. Load
 * creates the web view, first tearing down any earlier one through DestroyWebView. It wires
 * Navigated and Loaded handlers that switch to the UI thread to refresh the address text and
 * button states, then assigns the URL. LayoutChildren puts the toolbar strip at the top of Bounds
 * and gives the web view the rest, and it runs again whenever the bounds change. UpdateIcon looks
 * up the host's icon in the icon cache; when the icon is missing it resolves it on a background
 * task and then calls itself once more on the UI thread with resolving turned off.
 */
using System;
using System.IO;
using System.Linq;
using Xwt;
using Xwt.Drawing;
using System.Threading.Tasks;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Core;
using WelreLio.Core.Storage;

namespace WelreLio.Gui
{
	public class AttachmentWebViewPanel: Xwt.Canvas
	{
		static readonly ILogger logger = LogManager.GetLogger ("WB.GUI.AttachmentWebViewPanel");
		/// <summary>
		/// Used as the icon canvas size and icon image size, and with 8 added (28) as the toolbar
		/// height.
		/// </summary>
		const int IconSize = 20;
		
		/// <summary>
		/// These are computed once when the type is initialized; the two public placeholders are
		/// the tokens that ResolveLinkPlaceholders replaces inside URLs.
		/// </summary>
		static readonly string HomeImage = Decode ("vAUuL$%=t%\r\u001C\u001D\tëû¼ÐÍÆÉÐÏí\u0088£·¨\u0095\u0088\u0086¯le}z~T\u0003vZ!\"~'0\u0002", "\u000FêÞIc\u009C");
		static readonly string RefreshImage = Decode ("", "jBôô\u0091$x");
		static readonly string BookmarkImage = Decode ("ËÎÈöÉ£\u00A0¾ù\u009A\u0080\u009F\u0098\u008Emy>^sDKVIo\n=9*\u0017\u000E\0-ïèâ÷ýÑ\u0084ãÝÓ©¬°õ\u0092\u0087\u0097", "");
		public static readonly string ConnectorGuidPlaceholder = Decode ("", "2~õ\t7\u0093àwfu");
		public static readonly string ThoughtNamePlaceholder = Decode (")?ÖÊÛ×ÿàûüø\u009C", "{z]#\u0093vÞ5Õe");

		Xwt.HBox toolbar;
		IAttachmentWebView webView;		
		Xwt.Widget webViewWidget;
		AtomicButton homeButton;
		AtomicButton refreshButton;
		Xwt.Canvas iconCanvas;
		Xwt.ImageView iconView;		
		/// <summary>
		/// This is the fallback icon shown before a page loads and whenever loading a cached icon
		/// fails.
		/// </summary>
		Xwt.Drawing.Image defaultIcon =
			Xwt.Drawing.Image.FromResource (Decode ("#\u0016àÎáûÈÆ\u0081òØ·\u00A0¦¶\u0090É§\u0098\u009Dcna7aCJtH7+202\u0003\u0003\0UÕìò¹îËË", "þJy´J\u001Fh\u001AAîXJ\u008D")).WithSize (AttachmentWebViewPanel.IconSize);
		TextEntry addressEntry;
		
		public AttachmentWebViewPanel ()
		{
			toolbar = new Xwt.HBox () {
				Margin = 10,
				Spacing = 0,
				BackgroundColor = Styles.ToolbarBackground,
				HeightRequest = AttachmentWebViewPanel.IconSize + 8,
			};
			
			homeButton = MakeAtomicButton (HomeImage, Decode ("ÅüúëÐÏÃ\u0096ý§®¿", ""));
			homeButton.MarginLeft = 2;
			// The click handlers read the webView field when clicked, so they act on whichever
			// view Load created most recently.
			homeButton.Clicked += (sender, e) => webView.ReloadBaseCoreAttachment ();
			toolbar.PackStart (homeButton);

			refreshButton = MakeAtomicButton (RefreshImage, Decode ("", "\u001CBtñxH\u00A0"));
			refreshButton.Clicked += (sender, e) => webView.Refresh ();
			toolbar.PackStart (refreshButton);
			
			var bookmarkAtomicButton = MakeAtomicButton (BookmarkImage, Decode ("", "zî@\u001Bp\u0080\u001E0û"));
			
			bookmarkAtomicButton.Clicked += (sender, e) => webView.Bookmark ();
			toolbar.PackStart (bookmarkAtomicButton);
			
			var addressBarBorder = new Xwt.HBox () {
				BackgroundColor = Styles.AddressBarBorder,
				VerticalPlacement = WidgetPlacement.Center
			};
			
			// The border box expands to fill the remaining toolbar width, and the inner bar's
			// 1-pixel margin lets the border colour show as a frame.
			toolbar.PackStart (addressBarBorder, true);
			
			var addressBar = new Xwt.HBox () {
				Margin = 1,
				BackgroundColor = Styles.AddressBarBackground
			};
			
			addressBarBorder.PackStart (addressBar, true);

			iconCanvas = new Xwt.Canvas () {
				WidthRequest = AttachmentWebViewPanel.IconSize,
				HeightRequest = AttachmentWebViewPanel.IconSize,
				MarginLeft = 2,
				MarginTop = 2,
				MarginBottom = 2,
				MarginRight = 0 // see textfield
			};
			iconView = new Xwt.ImageView (defaultIcon);

			iconCanvas.AddChild (iconView);
			
			// Pressing the icon drags the current URL, with the drag image offset by half its
			// width and height so it sits centred under the pointer; when Url is null, nothing is
			// dragged.
			iconCanvas.ButtonPressed += (sender, e) => {
				e.Handled = true;
				
				if (webView.Url != null) {
					var op = iconCanvas.CreateDragOperation ();
				
					op.Data.AddValue (webView.Url);

					op.SetDragImage (iconView.Image,
					                 iconView.Image.Width / 2,
					                 iconView.Image.Height / 2);
			
					op.AllowedActions = DragDropAction.All;
				
					op.Start ();
				}
			};
			
			addressBar.PackStart (iconCanvas);
			
			addressEntry = new PlainTextEntry () {
				ShowFrame = false,
				VerticalPlacement = WidgetPlacement.Center,
				MarginRight = 4
			};

			// Return or Enter navigates to the parsed absolute URI, and unparsable text is
			// replaced with the current URL.
			addressEntry.KeyReleased += (sender, e) => {
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {
					var absoluteUri = ParseAddress (addressEntry.Text);
					if (absoluteUri != null) {
						webView.Url = absoluteUri.AbsoluteUri;	
					} else {
						addressEntry.Text = webView.Url;
					}
				}
			};
			
			addressEntry.GotFocus += (sender, e) => {
				// The whole text is selected 150 ms after focus arrives, rather than inside the
				// focus handler itself.
				GuiUtil.TimerInvoke (150, ()=> {
					addressEntry.SelectionStart = 0;
					addressEntry.SelectionLength = addressEntry.Text.Length;
					return false;
				});
			};
			
			addressBar.MarginRight = 2;
			addressBar.PackStart (addressEntry, true);
			
			AddChild (toolbar);
		}
		
		/// <summary>
		/// The web view is closed and removed before the base canvas is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			DestroyWebView ();
			
			base.Dispose(disposing);
		}

		static AtomicButton MakeAtomicButton (string imageName, string tooltipKey)
		{
			return new AtomicButton (imageName, (string) null) {
				TooltipText = Localization.GetString (tooltipKey, 0, false),
				WidthRequest = 24,
				HeightRequest = 24,
				VerticalPlacement = WidgetPlacement.Center,
			};
		}

		static string Decode (string encoded, string key)
		{
			// The seed is the sum of the first four key characters, and each character is XORed
			// with (seed + 7·i) % 255, so the mask for index 0 is seed % 255 and for index 1 is
			// (seed + 7) % 255. Running the result through again with the same key gives back the
			// input.
			char seed = (char)(key [0] + key [1] + key [2] + key [3]);
			char[] chars = encoded.ToCharArray ();
			for (int i = 0; i < chars.Length; i++) {
				chars [i] = (char)(chars [i] ^ (seed + i * 7) % 255);
			}
			return new string (chars);
		}
		
		public void Load (string url, bool showToolbar, CoreAttachmentEditorUtilities.DAttachmentWebViewContextAugumentCallback contextCallback)
		{
			// Text that is neither a URL nor an existing file is normalized as a path before it is
			// shown or loaded.
			if (!UrlUtil.IsUrl (url, false) && !File.Exists (url)) {
				url = UrlUtil.NormalizePath (url);
			}
			
			if (addressEntry != null)
				addressEntry.Text = url;
			
			toolbar.Visible = showToolbar;
			
			// The icon is reset so the previous page's site icon is not shown for the new one.
			iconView.Image = defaultIcon.WithSize (AttachmentWebViewPanel.IconSize);
			
			// The old view is destroyed before the new one is created, so the canvas holds at most
			// one web view child.
			DestroyWebView ();
			
			webView = Platform.AttachmentWebViewFactory.Create (contextCallback, null);
			
			webViewWidget = Toolkit.CurrentEngine.WrapWidget (webView, NativeWidgetSizing.External, true);
			
			AddChild (webViewWidget);
			
			// Both handlers switch to the UI thread and return early if DestroyWebView has cleared
			// the field in the meantime.
			webView.Navigated += (sender, e) => Xwt.Application.Invoke (() => {
				// disposed? docking window getting closed
				if (webView == null)
					return;
				
				UpdateNavigationState ();
				});
			
			webView.Loaded += (sender, e) => Xwt.Application.Invoke (() => {	
				// disposed? docking window getting closed
				if (webView == null)
					return;
				
				UpdateNavigationState ();
				
				// if just visible reload this thing
				if (toolbar.Visible)
					UpdateIcon (true);
			});
			
			// A path to an existing file gets a fixed prefix before it is assigned as the URL.
			if (File.Exists (url)) {
				url = Decode ("WQS#w{t", "·«èä\u009CÙ\u0084½") + url;
			}
				
			url = ResolveLinkPlaceholders (url);

			// If the assignment throws, it is retried once with the normalized path, and only when
			// normalizing changes the string; otherwise the exception is swallowed.
			try {
				webView.Url = url;
			} catch (Exception) {
				// if file name from preference setting went weired			
				if (UrlUtil.NormalizePath (url) != url) {
					url = UrlUtil.NormalizePath (url);
					webView.Url = url;
				}
			}
			
			if (showToolbar)
				UpdateIcon (true);
			
			LayoutChildren ();
		}
		
		string ResolveLinkPlaceholders (string url)
		{
			// Placeholders are substituted only when the host's base domain matches a fixed value,
			// ignoring case, and a linkable is picked. A missing connector GUID replaces its
			// placeholder with null, which String.Replace treats as removing it. The picked
			// linkable is cast to Thought.
			if (UrlUtil.GetBaseDomain (UrlUtil.GetHost (url)).Equals (Decode ("", "ôäÕ\u0017¥\u000B±\u0096¾S\u0014¼°¿"), StringComparison.InvariantCultureIgnoreCase)
			    && LinkPicker.CurrentPickedLinkable != null) {
				
				var connectorGuid = LinkPicker.CurrentPickedLink.ConnectorGuid;
				url = url
					.Replace (ConnectorGuidPlaceholder, connectorGuid.HasValue ? UrlEncoding.Encode (connectorGuid.Value) : null)
						.Replace (ThoughtNamePlaceholder, UrlEncoding.Encode (((WelreLio.Model.Thought)LinkPicker.CurrentPickedLinkable).Entry.Name));
			}

			return url;
		}

		protected override void OnBoundsChanged ()
		{
			LayoutChildren ();
		}
		
		public void LayoutChildren ()
		{
			// With Bounds 400 high and the toolbar visible, the toolbar gets the top 28 and the
			// web view the remaining 372; with the toolbar hidden, the web view gets all of
			// Bounds.
			var bounds = Bounds;
				
			if (toolbar.Visible) {
				bounds.Height = toolbar.HeightRequest;
				CanvasLayout.Layout (this, toolbar, bounds);
				
				bounds.Top = bounds.Bottom;
				bounds.Bottom = Bounds.Bottom;
			}
				
			if (webViewWidget != null)
				CanvasLayout.Layout (this, webViewWidget, bounds);
		}

		public void UpdateNavigationState ()
		{
			addressEntry.Text = webView.Url;
			homeButton.Sensitive = webView.CanReloadBaseCoreAttachment;
			refreshButton.Sensitive = webView.CanRefresh;
		}

		public Uri ParseAddress (string text)
		{
			// Text that is not already an absolute URI is retried with a fixed prefix, and null is
			// returned when both attempts fail.
			Uri result = null;
			if (!Uri.TryCreate (text, UriKind.Absolute, out result))
				Uri.TryCreate (Decode ("R5<?lrK", "") + text, UriKind.Absolute, out result);
			return result;
		}

		public void UpdateIcon (bool resolveIfMissing = true)
		{
			// AttachmentWebView is disposed	
			if (webView == null)
				return;

			var blobStore = Platform.Services.Get<ICoreBlobStore> ();
			var host = UrlUtil.GetHost (webView.Url);
			
			if (host == null)
				return;
						
			var iconPath = Platform.IconCache.GetCachedIconPath (host);

			// A cached icon that exists but cannot be loaded has its host entry removed from the
			// blob store.
			if (File.Exists (iconPath)) {
				if (!TrySetIcon (iconPath))
					// if failed somehow - remove the resolved / cached item
					blobStore.Remove (host);
			} else {
				
				iconPath = Platform.IconCache.GetResolvedIconPath (host);

				if (!File.Exists (iconPath)) 
					if (resolveIfMissing)
						ReportingBase.EnableExceptionLogging (Task.Run (() => {
							Platform.Services.Get<WelreLio.Model.IIconResolver> ().ResolveIcon (host, null);
							Application.Invoke (() => UpdateIcon (false));
						}));
			}
		}

		public bool TrySetIcon (string iconPath)
		{
			try {
				// Any load failure is logged at Debug level, the default icon is restored and
				// false is returned, which makes UpdateIcon evict the cache entry.
				iconView.Image = Platform.ImageLoader.Load (iconPath, -1, -1)
					.WithSize (AttachmentWebViewPanel.IconSize);
				return true;
			} catch (Exception ex) {
				logger.Log (LogFormat.Format (Decode ("DplsmPB]W`$/ ;\u000B\u001EQ\u000F\u0017ïáñ»ÎÆÑÓ×««ó³\u008C\u0089\u0088\u0093Ý~<n \u0001\u0008\rM\u000C9i", "u¿{PlfÏ"), iconPath, ex.Message), VerbosityLevels.Debug);

				iconView.Image = defaultIcon.WithSize (AttachmentWebViewPanel.IconSize);
				return false;
			}
		}

		public void DestroyWebView ()
		{
			// Calling this repeatedly does nothing after the first call. The widget is removed
			// only if it is still a child, checked against a list snapshot, and the cleared
			// webView field is what the event handlers and UpdateIcon check.
			if (webView != null) {
				webView.Close ();
				webView = null;
			}
			
			if (webViewWidget != null) {
				if (Children.ToList ().Contains (webViewWidget))
					RemoveChild (webViewWidget);
				webViewWidget.Dispose ();
				webViewWidget = null;
			}
		}
		
		public string CurrentUrl { 
			get { 
				if (webView != null)
					return webView.Url;
				
				return null;
			}
		}

		public bool IsToolbarVisible {
			get {
				return toolbar.Visible;
			}
		}
	}
}
