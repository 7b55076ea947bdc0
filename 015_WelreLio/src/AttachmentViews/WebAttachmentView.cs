/*
 * Hosts an embedded web view below an optional browser-style toolbar with back, forward and
 * open-in-browser buttons, a draggable page icon and an editable address entry. Load creates a
 * fresh web view on each call and replaces the previous one through CloseWebView. It wires the
 * view's navigation events to refresh the toolbar on the UI thread and normalises the address
 * before navigating. LayoutChildren stacks the toolbar on top and gives the web view the remaining
 * height. The page icon comes from a cached thumbnail, and a missing attachment can be downloaded
 * in the background once.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DesktopCore;
using WelreLio.Sys;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.AttachmentViews {
	public class WebAttachmentView : Xwt.Canvas {
		private const int IconSize = 20;
		private Xwt.HBox toolbar;
		private IAttachmentWebView webView;
		private Xwt.Widget webViewWidget;
		private ImageButton backButton;
		private ImageButton forwardButton;
		private Xwt.Canvas dragHandle;
		private Xwt.ImageView icon;
		private Xwt.TextEntry addressEntry;
		/// <summary>
		/// Fallback icon, shown after each Load and whenever a thumbnail fails to load.
		/// </summary>
		private Xwt.Drawing.Image defaultIcon = Xwt.Drawing.Image.FromResource(Unscramble("h+/\u0013*>\u000F\u0003Z?çúûãñÕ\u0082ú×\u00A0¯ª¥ó¥\u008F\u0096¸u|nuuIN\\Mn\u0010+7r\u0013\u0004\u0016", "")).WithSize(20);

		/// <summary>
		/// Creates a 24x24 centred toolbar button whose tooltip is looked up from the localization
		/// table by key.
		/// </summary>
		private static ImageButton CreateButton(string image, string tooltipKey) {
			return new ImageButton(image, null)
			{
				TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(tooltipKey, 0, false),
				WidthRequest = 24,
				HeightRequest = 24,
				VerticalPlacement = WidgetPlacement.Center
			};
		}

		public WebAttachmentView() {
			this.toolbar = new Xwt.HBox {
				Margin = new WidgetSpacing (10, 10, 10, 10),
				Spacing = 0,
				BackgroundColor = ThemeColors.ToolbarBackground,
				HeightRequest = 28,
			};
			// Buttons are packed left to right in creation order: back, forward, open in browser.
			// The address frame comes last and expands to fill the remaining width.
			this.backButton = CreateButton(BackImage, Unscramble("WnL]B]Mh\u000F58\t", "V\u0017\u0005¢½y¯"));
			this.backButton.MarginLeft = 2;
			this.backButton.Clicked += delegate(object sender, EventArgs e) {
				this.webView.GoBack();
			};
			this.toolbar.PackStart(this.backButton);
			this.forwardButton = CreateButton(ForwardImage, Unscramble("¤\u009F\u009B\u008Cpoc6YI_CZ0-", "Ñ§b\u000B®¢î]·\u00A0O\u0087v\u0011"));
			this.forwardButton.Clicked += delegate(object sender, EventArgs e) {
				this.webView.GoForward();
			};
			this.toolbar.PackStart(this.forwardButton);
			var openButton = CreateButton(OpenInBrowserImage, Unscramble("ÁøþïìÃß\u009Aé§¯¢²\u00AD\u008D", "´Ü¼5\u0091\u0012[¥"));
			openButton.Clicked += delegate(object sender, EventArgs e) {
				this.webView.OpenInBrowser();
			};
			this.toolbar.PackStart(openButton);

			var addressFrame = new HBox()
			{
				BackgroundColor = ThemeColors.AddressBarBorder,
				VerticalPlacement = WidgetPlacement.Center
			};
			this.toolbar.PackStart(addressFrame, true);
			// The inner box has a 1-pixel margin, so the frame's background shows as a one-pixel
			// border around the address area.
			var addressBox = new Xwt.HBox()
			{
				Margin = new WidgetSpacing (1, 1, 1, 1),
				BackgroundColor = ThemeColors.AddressBarBackground
			};
			addressFrame.PackStart(addressBox, true);
			this.dragHandle = new Xwt.Canvas()
			{
				WidthRequest = 20,
				HeightRequest = 20,
				MarginLeft = 2,
				MarginTop = 2,
				MarginBottom = 2,
				MarginRight = 0
			};
			this.icon = new Xwt.ImageView(this.defaultIcon);
			this.dragHandle.AddChild(this.icon);
			// Pressing the icon starts a drag that carries the current URL, with the drag image
			// centred on the pointer. The press is marked handled even when there is no URL and no
			// drag starts.
			this.dragHandle.ButtonPressed += delegate (object sender, ButtonEventArgs e)
			{
				e.Handled = true;
				if (this.webView.Url != null)
				{
					var dragOperation = this.dragHandle.CreateDragOperation();
					dragOperation.Data.AddValue(this.webView.Url);
					dragOperation.SetDragImage(this.icon.Image, this.icon.Image.Width / 2,
						this.icon.Image.Height / 2);
					dragOperation.AllowedActions = DragDropAction.All;
					dragOperation.Start();
				}
			};
			addressBox.PackStart(this.dragHandle);
			var addressEntry = this.addressEntry = new AddressEntry
			{
				ShowFrame = false,
				VerticalPlacement = WidgetPlacement.Center,
				MarginRight = 4
			};
			addressEntry.KeyReleased += (object sender, KeyEventArgs e) =>
			{
				// On Enter, an address that parses navigates the view. Otherwise the entry reverts
				// to the web view's current URL.
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					Uri uri = ParseUri(addressEntry.Text);
					if (uri != null)
					{
						this.webView.Url = uri.AbsoluteUri;
						return;
					}
					addressEntry.Text = this.webView.Url;
				}
			};
			addressEntry.GotFocus += (sender, e) =>
			{
				// After a 150 ms delay, the whole address text is selected.
				UiTimeout.Add(150, () =>
				{
					addressEntry.SelectionStart = 0;
					addressEntry.SelectionLength = addressEntry.Text.Length;
					return false;
				});
			};
			addressBox.MarginRight = 2;
			addressBox.PackStart(addressEntry, true);
			this.AddChild(this.toolbar);
		}

		/// <summary>
		/// Shuts down the web view and detaches its widget before the base disposal.
		/// </summary>
		protected override void Dispose(bool disposing) {
			this.CloseWebView();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Text that is neither a URI nor an existing file is converted to a URL first. The entry
		/// shows this form, before the file prefix and token expansion applied further down.
		/// </summary>
		public void Load(string url, bool showToolbar, WebViewMode mode) {
			if (!WelreLio.Sys.UriUtils.IsUri(url, false) &&
					!File.Exists(url)) {
				url = WelreLio.Sys.UriUtils.ToUrl(url);
			}

			if (this.addressEntry != null) {
				this.addressEntry.Text = url;
			}

			this.toolbar.Visible = showToolbar;
			// The icon is reset and any previous web view is replaced, so each Load starts with no
			// back or forward history.
			this.icon.Image = this.defaultIcon.WithSize(20);
			this.CloseWebView();
			this.webView = DesktopCore.WebViewFactory.Create(mode, null);
			this.webViewWidget = Xwt.Toolkit.CurrentEngine.WrapWidget(this.webView, Xwt.NativeWidgetSizing.External, true);
			this.AddChild(this.webViewWidget);
			this.webView.Navigated += delegate(object sender, EventArgs e) {
				// Handlers run on the UI thread and return early if CloseWebView has since nulled
				// webView.
				Xwt.Application.Invoke(() => {
					if (this.webView == null) {
						return;
					}

					this.UpdateToolbar();
				});
			};
			this.webView.LoadCompleted += delegate(object sender, EventArgs e) {
				Xwt.Application.Invoke(() => {
					if (this.webView == null) {
						return;
					}

					this.UpdateToolbar();
					if (this.toolbar.Visible) {
						this.UpdateIcon();
					}
				});
			};
			// Existing local file paths get a fixed prefix before navigation.
			if (File.Exists(url)) {
				url = Unscramble("BB^\\zha", ">ðO¥N:\u0018\u0090n") + url;
			}
			url = this.ExpandUrl(url);
			// If setting the URL throws, a second attempt uses the UriUtils.ToUrl form, but only
			// when that form differs. Otherwise the exception is swallowed.
			try {
				this.webView.Url = url;
			}
			catch (Exception) {
				if (WelreLio.Sys.UriUtils.ToUrl(url) != url) {
					url = WelreLio.Sys.UriUtils.ToUrl(url);
					this.webView.Url = url;
				}
			}
			// The icon is also refreshed later by LoadCompleted once the page finishes.
			if (showToolbar) {
				this.UpdateIcon();
			}
			this.LayoutChildren();
		}

		private string ExpandUrl(string url) {
			// This applies only when the attachment key's scheme matches one fixed value and a
			// brain is open. The thought and brain tokens are then replaced with short GUID
			// strings. With no active thought, the replacement is null, which String.Replace
			// treats as removing the token.
			if (WelreLio.Sys.UriUtils.GetScheme(WelreLio.Sys.UriUtils.GetAttachmentKey(url)).Equals(Unscramble("BU!) 8\t\t@\u0016\u0013î", "JÀãG\rx;^"), StringComparison.InvariantCultureIgnoreCase) && Session.CurrentBrain != null) {
				Guid? thoughtId = Session.Selection.ActiveThoughtId;
				url = url.Replace(ThoughtIdToken, thoughtId.HasValue ? WelreLio.Sys.GuidUtils.ToShortString(thoughtId.Value) : null);
				url = url.Replace(BrainIdToken, WelreLio.Sys.GuidUtils.ToShortString(Session.CurrentBrain.Header.Id));
			}
			return url;
		}

		protected override void OnBoundsChanged() {
			LayoutChildren();
		}

		/// <summary>
		/// The toolbar gets its requested height at the top, and the web view takes everything
		/// below it. For example, a height of 400 with the toolbar at 28 leaves 372 for the web
		/// view.
		/// </summary>
		public void LayoutChildren() {
			var bounds = this.Bounds;
			if (this.toolbar.Visible) {
				bounds.Height = this.toolbar.HeightRequest;
				SetChildBounds(this.toolbar, bounds);
				bounds.Top = bounds.Bottom;
				bounds.Bottom = Bounds.Bottom;
			}

			if (this.webViewWidget != null) {
				SetChildBounds(this.webViewWidget, bounds);
			}
		}

		/// <summary>
		/// Same routine as in the calendar HTML helper: the seed is the sum of the first four key
		/// characters, and each character i is XORed with (seed + 7i) mod 255.
		/// </summary>
		private static string Unscramble(string text, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		public void UpdateToolbar() 
		{
			this.addressEntry.Text = this.webView.Url;
			this.backButton.Sensitive = this.webView.CanGoBack;
			this.forwardButton.Sensitive = this.webView.CanGoForward;
		}

		public Uri ParseUri(string text)
		{
			// When the text is not already an absolute URI, it is retried with a fixed prefix.
			// Null is returned if both attempts fail.
			if (!Uri.TryCreate(text, UriKind.Absolute, out var uri))
			{
				Uri.TryCreate(
					$"{Unscramble("òÕÜß\u008C\u0092ë", "0Ñî©\u009C:Ü\u0018&^\u000B7")}{text}",
					UriKind.Absolute, out uri);
			}

			return uri;
		}

		/// <summary>
		/// Prefers the cached thumbnail, and a thumbnail that fails to load is invalidated in the
		/// blob store. With no thumbnail and no attachment file, a background download runs, then
		/// this method re-runs on the UI thread with download set to false, so it retries at most
		/// once.
		/// </summary>
		public void UpdateIcon(bool download = true)
		{
			if (this.webView == null) {
				return;
			}

			var blobStore = DesktopCore.ServiceLocator.Get<WelreLio.Core.Storage.ICoreBlobStore>();
			var attachmentKey = WelreLio.Sys.UriUtils.GetAttachmentKey(this.webView.Url);
			// URLs that yield no attachment key have no icon to look up.
			if (attachmentKey == null) {
				return;
			}

			var path = DesktopCore.AttachmentCache.GetThumbnailPath(attachmentKey);
			if (File.Exists(path)) {
				if (!this.TryLoadIcon(path)) {
					blobStore.InvalidateThumbnail(attachmentKey);
					return;
				}
			}
			else {
				path = DesktopCore.AttachmentCache.GetFilePath(attachmentKey);
				if (!File.Exists(path)) {
					if (download) {
						WelreLio.Sys.TaskExtensions.EnableExceptionLogging(Task.Run(() => {
							DesktopCore.ServiceLocator.Get<WelreLio.Client.IAttachmentDownloader>().Download(attachmentKey, null);

							Xwt.Application.Invoke(() => {
								this.UpdateIcon(false);
							});
						}));
					}
				}
			}
		}

		/// <summary>
		/// Loads the image at its natural size and scales it to 20. On failure it logs the path and
		/// error message, restores the default icon and returns false.
		/// </summary>
		public bool TryLoadIcon(string path) {
			try {
				this.icon.Image = DesktopCore.ImageLoader.LoadImage(path, -1, -1).WithSize(20);
				return true;
			}
			catch (Exception ex) {
				logger.Write(WelreLio.Sys.Logging.LogText.Format(Unscramble("7\u0001ãâþáõÌÄ\u0091ÛÞ³ª¼¯Â\u009E\u0098\u009E\u0092c-xtCMYYYe%>;\u0006\rO\rMù±²¹\u0082Ü\u009FÈ\u009E", "KMæò¨"), new object[] { path, ex.Message }), 276);
				this.icon.Image = this.defaultIcon.WithSize(20);
				return false;
			}
		}

		/// <summary>
		/// Each step runs only when its field is set, so repeated calls do nothing. The widget is
		/// removed only if it is still a child, and it is disposed in either case.
		/// </summary>
		public void CloseWebView() {
			if (this.webView != null) {
				this.webView.Shutdown();
				this.webView = null;
			}
            if (this.webViewWidget != null)
            {
                if (this.Children.ToList().Contains(webViewWidget))
                {
                    this.RemoveChild(webViewWidget);
                }

                webViewWidget.Dispose();
				this.webViewWidget = null;
			}
		}

		/// <summary>
		/// Null while no web view is loaded.
		/// </summary>
		public string Url {
			get {
				return this.webView != null ? this.webView.Url : null;
			}
		}

		public bool IsToolbarVisible {
			get {
				return this.toolbar.Visible;
			}
		}

		private static readonly WelreLio.Sys.Logging.ILogger logger = WelreLio.Sys.Logging.LogManager.GetLogger(UiConstants.WebAttachmentViewLogger);
		private static readonly string BackImage = UiConstants.BackIcon;
		private static readonly string ForwardImage = Unscramble("lW#\u000F&:\u000B\u0007^3\u001BöççõÑ\u0086æÛÜ£®¡÷¢\u0095\u0081\u0082\u008FayFvOKLTNm\u000C>*(\u0007\u001F\u0010Uòç÷", "\u0007\u001EÉIÈ1÷Ä3");
		private static readonly string ExportImage = UiConstants.ExportIcon;
		private static readonly string OpenInBrowserImage = UiConstants.BrowserIcon;
		/// <summary>
		/// Placeholder tokens that ExpandUrl replaces with the active thought and brain ids.
		/// </summary>
		public static readonly string ThoughtIdToken = UiConstants.ThoughtIdToken;
		public static readonly string BrainIdToken = UiConstants.BrainIdToken;
	}
}
