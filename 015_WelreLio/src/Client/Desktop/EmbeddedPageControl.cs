/*
 * Hosts a platform web view inside a canvas, with an optional toolbar of back, forward and reload
 * buttons, a draggable icon and an address entry above it. InitializeForAttachment destroys any
 * previous web view, creates a new one, subscribes to its address-change and load-complete events
 * and loads the given address. Those events run their work back on the UI thread to refresh the
 * entry, the button sensitivity and the icon. LayoutChildren places the toolbar above the web view
 * whenever the bounds change. A separate extension class builds an HTML fragment from a calendar
 * event, escaping each text field.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Xwt;
using Xwt.Drawing;

using WelreLio.Data.SQLite;
using WelreLio.Core.Search.ContentProviders;
using WelreLio.Core.KnowledgeManagement;
using WelreLio.Core.Data;
using WelreLio.Core.Data.Extensions;
using WelreLio.Core.DataExchange.Converters;
using WelreLio.Core.Services;
using WelreLio.Client.SQLite;
using WelreLio.Core.Extensions;
using WelreLio.Core.Audit;

namespace WelreLio.Client.Desktop
{
	/// <summary>
	/// Children are placed by hand in LayoutChildren rather than packed, so the toolbar and the web
	/// view widget must both stay children of this canvas.
	/// </summary>
	public class EmbeddedPageControl : Canvas
	{
		private static readonly ILogger _log = LogManager.GetLogger(Decode(")-,78=*", ""));

		private const int _buttonSizeWithoutMargin = 20;

		private readonly HBox _buttonBox;
		private IAttachmentWebView _webView;
		private Widget _webViewWidget;
		private readonly FlatButton _backButton;
		private readonly FlatButton _forwardButton;
		private readonly Canvas _attachButtonCanvas;
		private readonly ImageView _attachImage;
		private readonly TextEntry _urlTextBox;
		
		/// <summary>
		/// Buttons add 2 pixels of padding on each side of the icon size, so each button requests
		/// 20 + 2*2 = 24 pixels in both directions.
		/// </summary>
		private static FlatButton CreateButton(string label, string tooltipKey)
		{
			return new FlatButton(label, null) {
				TooltipText = ResourceUtilities.GetString(tooltipKey),
				WidthRequest = _buttonSizeWithoutMargin + 2*2,
				HeightRequest = _buttonSizeWithoutMargin + 2*2,
				VerticalPlacement = WidgetPlacement.Center
			};
		}

		/// <summary>
		/// Default icon, also restored by InitializeForAttachment and whenever a cached icon file
		/// fails to load.
		/// </summary>
		private Image _attachIcon = Image.FromResource(Decode("\u008A\u008D\u0089±\u0088c`~9Z@_XN.8a\u001F0\u0005\u000C\u0017\n®ÆêñÝ×ÞÐÛ×«¨º¯Ì¾\u0095\u0095Ðvcs", "")).WithSize(_buttonSizeWithoutMargin);

		public EmbeddedPageControl()
		{
			// LayoutChildren reserves exactly this 28-pixel HeightRequest at the top for the
			// toolbar.
			_buttonBox = new HBox {
				Margin = 10,
				Spacing = 0,
				BackgroundColor = ColorTheme.ToolbarBackground,
				HeightRequest = 28,
			};

			_backButton = CreateButton(_backButtonLabel, Decode("÷Î¬½¢½\u00ADÈ¯\u0095\u0098h", "G:7üwmv"));
			_backButton.MarginLeft = 2;
			_backButton.Clicked += (sender, e) => _webView.GoBack();
			_buttonBox.PackStart(_backButton);

			_forwardButton = CreateButton(_forwardButtonLabel, Decode("«\u0082\u0098\u0089uhf5dFB@_7(", "¤Íõ\u0081\u009A_8O9("));
			_forwardButton.Clicked += (sender, e) => _webView.GoForward();
			_buttonBox.PackStart(_forwardButton);

			FlatButton reloadButton = CreateButton(_reloadButtonLabel, Decode("éÀÖ·´«§ò±\u008F\u0097\u008Aetf", ""));
			reloadButton.Clicked += (sender, e) => _webView.Reload();
			_buttonBox.PackStart(reloadButton);

			HBox urlFrame = new HBox {
				BackgroundColor = ColorTheme.UrlBoxBorder,
				VerticalPlacement = WidgetPlacement.Center
			};
			// Only the address frame expands, so the three buttons keep their fixed size and the
			// address area takes the remaining width.
			_buttonBox.PackStart(urlFrame, expand: true);

			// The 1-pixel margin lets the frame's border colour show as a thin outline around the
			// inner box.
			HBox urlBox = new HBox {
				Margin = 1,
				BackgroundColor = ColorTheme.UrlBoxBackground
			};
			urlFrame.PackStart(urlBox, expand: true);

			_attachButtonCanvas = new Canvas {
				WidthRequest = _buttonSizeWithoutMargin,
				HeightRequest = _buttonSizeWithoutMargin,
				MarginLeft = 2,
				MarginTop = 2,
				MarginBottom = 2,
				MarginRight = 0
			};

			_attachImage = new ImageView(_attachIcon);
			_attachButtonCanvas.AddChild(_attachImage);

			// Pressing the icon starts a drag that carries the current address, so the page can be
			// dropped elsewhere as a copy, move or link; the press is marked handled so it goes no
			// further.
			_attachButtonCanvas.ButtonPressed += (sender, e) => {
				e.Handled = true;

				if (_webView.Url != null) {
					var operation = _attachButtonCanvas.CreateDragOperation();
					operation.Data.AddValue(_webView.Url);
					// The drag hotspot is the image centre, for example (10, 10) for a 20×20 icon.
					operation.SetDragImage(_attachImage.Image, _attachImage.Image.Width / 2, _attachImage.Image.Height / 2);
					operation.AllowedActions = DragDropAction.Copy | DragDropAction.Move | DragDropAction.Link;
					operation.Start();
				}
			};
			urlBox.PackStart(_attachButtonCanvas);

			_urlTextBox = new URLEntry {
				ShowFrame = false,
				VerticalPlacement = WidgetPlacement.Center,
				MarginRight = 4
			};
			// Enter commits the typed address; text that cannot be parsed even with the scheme
			// prefix is replaced by the view's current address.
			_urlTextBox.KeyReleased += (sender, e) => {
				if (e.Key == Key.Return ||
					e.Key == Key.NumPadEnter) {

					var url = UrlToUriFixHttpProtocol(_urlTextBox.Text);
					if (url != null) {
						_webView.Url = url.AbsoluteUri;
					}
					else {
						_urlTextBox.Text = _webView.Url;
					}
				}
			};
			_urlTextBox.GotFocus += (sender, e) => {
				UiScheduler.QueueAction(150, () => {
					_urlTextBox.SelectionStart = 0;
					_urlTextBox.SelectionLength = _urlTextBox.Text.Length;
					return false; /* Run once. */
				});
			};
			urlBox.MarginRight = 2;
			urlBox.PackStart(_urlTextBox, expand: true);

			AddChild(_buttonBox);
		}

		/// <summary>
		/// The web view is torn down before base disposal, while its widget is still a child of
		/// this canvas.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			CleanUpWebView();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Can be called more than once; each call replaces the previous web view. Addresses that
		/// are neither internet-protocol addresses nor existing files are normalized first.
		/// </summary>
		public void InitializeForAttachment(string url, bool showButtons, IKnowledgeBrain brain)
		{
			if (!url.IsInternetProtocol() &&
				(!File.Exists(url))) {

				url = url.NormalizeUrl();
			}

			if (_urlTextBox != null) {
				_urlTextBox.Text = url;
			}

			_buttonBox.Visible = showButtons;

			// Resets to the default icon so the previous page's icon does not remain.
			_attachImage.Image = _attachIcon.WithSize(_buttonSizeWithoutMargin);

			CleanUpWebView();

			_webView = Platform.WebViewFactory.CreateAttachmentWebView(brain, null);

			_webViewWidget = Toolkit.CurrentEngine.WrapWidget(_webView, NativeWidgetSizing.External);
			AddChild(_webViewWidget);

			// The handlers hand their work to the UI thread, and the queued action checks for null
			// because CleanUpWebView may run before it does.
			_webView.UrlChanged += delegate {

				Application.Invoke(() => {
					if (_webView == null) { return; }

					UpdateWebViewStatus();
				});
			};
			_webView.PageLoadCompleted += delegate {

				Application.Invoke(() => {
					if (_webView == null) { return; }

					UpdateWebViewStatus();

					// The icon is refreshed only while the toolbar is visible.
					if (_buttonBox.Visible) {
						UpdateAttachIcon();
					}
				});
			};

			// Existing local file paths get a fixed prefix before loading.
			if (File.Exists(url)) {
				url = Decode("",  "") + url;
			}

			url = ConvertToCorrectUrl(url);
			// If setting the address throws, the normalized form is tried once, but only when it
			// differs; otherwise the exception is swallowed and the view keeps its state.
			try {
				_webView.Url = url;
			}
			catch (Exception) {
				if (url.NormalizeUrl() != url) {
					url = url.NormalizeUrl();
					_webView.Url = url;
				}
			}

			if (showButtons) {
				UpdateAttachIcon();
			}

			LayoutChildren();
		}

		/// <summary>
		/// For live links of one attachment type, and only with an open brain, the two placeholder
		/// tokens are replaced by the short forms of the account id and brain guid. With no account
		/// id, Replace receives null and removes the token.
		/// </summary>
		private string ConvertToCorrectUrl(string url)
		{
			if (url.GetAttachmentGuidFromLiveLink().GetAttachmentType().Equals(Decode("äÿûÇÞÒÓ¯æ¬¹°", "MeÌ\u0011ÐÌ\u00A0-"), StringComparison.InvariantCultureIgnoreCase) &&
				CurrentSession.Brain != null) {
				Guid? accountId = CurrentSession.Account.Id;
				url = url.Replace(AccountIdToken, accountId.HasValue ? GuidExtensions.ToShortString(accountId.GetValueOrDefault()) : null);
				url = url.Replace(BrainIdToken, GuidExtensions.ToShortString(((Brain)CurrentSession.Brain).TrkBrainConfiguration.BrainGuid));
			}

			return url;
		}

		protected override void OnBoundsChanged()
		{
			LayoutChildren();
		}

		/// <summary>
		/// Example: with bounds 500 high and the toolbar visible, the toolbar gets 0–28 and the web
		/// view 28–500; with the toolbar hidden, the web view gets all 500.
		/// </summary>
		public void LayoutChildren()
		{
			var bounds = Bounds;

			if (_buttonBox.Visible) {
				bounds.Height = _buttonBox.HeightRequest;

				this.PlaceChild(_buttonBox, bounds);
				// Moving Top to the toolbar's bottom and then pinning Bottom to the full bounds
				// leaves the remaining height for the web view.
				bounds.Top = bounds.Bottom;
				bounds.Bottom = Bounds.Bottom;
			}

			if (_webViewWidget != null) {
				this.PlaceChild(_webViewWidget, bounds);
			}
		}

		public void UpdateWebViewStatus()
		{
			_urlTextBox.Text = _webView.Url;
			_backButton.Sensitive = _webView.CanGoBack;
			_forwardButton.Sensitive = _webView.CanGoForward;
		}

		/// <summary>
		/// Returns null when both parses fail. A bare host name fails the absolute parse and is
		/// retried with a fixed scheme prefix.
		/// </summary>
		public Uri UrlToUriFixHttpProtocol(string urlString)
		{
			Uri url;
			if (!Uri.TryCreate(urlString, UriKind.Absolute, out url)) {
				Uri.TryCreate(Decode("CFM0}az", "") + urlString, UriKind.Absolute, out url);
			}

			return url;
		}

		public void UpdateAttachIcon(bool retrieveIfMissing = true)
		{
			if (_webView == null) {
				return;
			}

			var blobStore = Platform.Services.Resolve<ICoreBlobStore>();
			string attachmenIdentity = _webView.Url.GetAttachmentGuidFromLiveLink();
			if (attachmenIdentity == null) { /* It's not a live link. */
				return;
			}

			// Looks for a cached icon first; if that file will not load, the attachment is queued
			// for deletion from the blob store.
			string localPath = Platform.LocalFiles.GetIconPath(attachmenIdentity);
			if (File.Exists(localPath)) {
				/* The native image control tends to crash on larger icons, so avoid this. */
				if (!SafeUpdateImageWithFilename(localPath)) {
					blobStore.EnterItemForDeleteAsync(attachmenIdentity);
					return;
				}
			}
			else {
				// With no icon but an existing blob, the method returns without changing the
				// image.
				localPath = Platform.LocalFiles.GetBlobPath(attachmenIdentity);
				if (!File.Exists(localPath)) {
					if (retrieveIfMissing) {
						// Fetches the attachment on a worker task, then runs this method again on
						// the UI thread with retrieveIfMissing false, so a fetch that produces no
						// file does not start another fetch.
						TaskLogging.EnableExceptionLogging(Task.Run(() =>
						{
							Platform.Services.Resolve<IAttachmentRetriever>().RetrieveAttachment(attachmenIdentity, null);

							Application.Invoke(() => {
								UpdateAttachIcon(false);
							});
						}));
					}

					return;
				}
			}
		}

		/// <summary>
		/// Any loading failure is logged with the file name and message, restores the default icon
		/// and returns false.
		/// </summary>
		public bool SafeUpdateImageWithFilename(string filename)
		{
			try {
				_attachImage.Image = Platform.ImageLoader.LoadImageFromFilename(filename, -1, -1).WithSize(_buttonSizeWithoutMargin);
				return true;
			}
			catch (Exception x) {
				_log.Error(LogMessage.Format(Decode("\u009F\u0099\u008B\u008A\u0086\u0089lc}:BIZQU0k%1\t\u000B\u000BU\u0010ìëõññÁ\u008DÝÖ£®µ÷¥Õ\u0091ÉÚ\"+k&c\u0007", "úsD(È5\u0082bH»¢"), filename, x.Message));

				_attachImage.Image = _attachIcon.WithSize(_buttonSizeWithoutMargin);
				return false;
			}
		}

		/// <summary>
		/// Null before InitializeForAttachment and after CleanUpWebView.
		/// </summary>
		public string CurrentUrl {
			get { return _webView?.Url; }
		}

		public bool ShowsButtons {
			get { return _buttonBox.Visible; }
		}

		/// <summary>
		/// XORs each character with (seed + i*7) % 255, where seed is the sum of the key's first
		/// four characters, so the key needs at least four. With seed 100, index 0 uses 100, index
		/// 22 uses 254 and index 23 wraps to 6. Running it again with the same key restores the
		/// input.
		/// </summary>
		private static string Decode(string encoded, string key)
		{
			char seed = (char)(
				key[0] +
				key[1] +
				key[2] +
				key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
			return new string(chars);
		}

		/// <summary>
		/// Can be called repeatedly; once both fields are null it does nothing. The widget is
		/// removed only if it is still a child, and is disposed either way.
		/// </summary>
		public void CleanUpWebView()
		{
			if (_webView != null) {
				_webView.Destroy();
				_webView = null;
			}

			if (_webViewWidget != null) {
				if (Children.ToList().Contains(_webViewWidget)) {
					RemoveChild(_webViewWidget);
				}
				_webViewWidget.Dispose();
				_webViewWidget = null;
			}
		}

		private readonly static string _backButtonLabel = Decode("%\u0010\u001AÄÿõòÌ\u0087ôÒÍ®¸¼ªÏ¡\u0082\u0097\u009A`\u007F=XSGXEX6\u001F=6\u000C\u0005\u000F\u0007RÁëòó±ÖÃÓ", "\\Þ`Õ¡yµD");
		private readonly static string _forwardButtonLabel = Decode("ÜçóßÖÊÛ×î\u0083«¦·\u0097\u0085\u0081ÖIjoryP\u0004sJP1>1)6\u0006\u001F\u001B\u001Cäþ½ÜÎÚØ×Ï\u00A0å¢·\u0087", "");
		private readonly static string _reloadButtonLabel = Decode("NIMmD\\-%|\u001D\u0005\u0014\u0005\u0001\u0013ó¤ØõþÁÈÇ\u0095\u0080»¿\u00A0\u00AD\u0080\u009E§\u0095mervl\u000B~VV.)+x-\n\u000C", "ù\u001C*ÙÆkWy½");
		/// <summary>
		/// Placeholders that ConvertToCorrectUrl replaces with identifiers from the current
		/// session.
		/// </summary>
		public readonly static string AccountIdToken = Decode("#ÖÙÔÊÀáøýÿ\u009D", "Ñ7¤ÎÓ");
		public readonly static string BrainIdToken = Decode("<(#96ÈÒÓÎëíï", "|A\"\u0083");

	}

	static class CalendarEventHtmlExtensions
	{
		/// <summary>
		/// Appends the summary and the date range, then the location and description only when they
		/// are non-empty. Each field is escaped before it is joined with fixed markup.
		/// </summary>
		public static string ToHtml(this ClientCalendarEvent @event)
		{
			var content = new System.Text.StringBuilder();

			content.Append(Decode(" *", "\u0015RCX\u008FnX\u0098\rsQé\t") + Ixlerio.TextTools.EscapeForHtml(@event.Summary) + Decode("\u009F", ""));
			content.Append(Decode("\u001Egk", "") + Ixlerio.TextTools.EscapeForHtml(NaturalDateTimeRange.ToString(@event.LocalStartDateTime, @event.LocalEndDateTime, @event.IsAllDay, true, true, false))
			+ Decode("Á", "Øø\"×¼¬"));

			if (!string.IsNullOrEmpty(@event.Location)) {
				content.Append(Ixlerio.TextTools.EscapeForHtml(@event.Location) + Decode("\u0080\u009B", ""));
			}

			if (!string.IsNullOrEmpty(@event.Description)) {
				content.Append(Ixlerio.TextTools.EscapeForHtml(@event.Description) + Decode("!", ""));
			}

			return content.ToString();
		}

		/// <summary>
		/// Same routine as in the control, private to this class.
		/// </summary>
		private static string Decode(string encoded, string key)
		{
			char seed = (char)(
				key[0] +
				key[1] +
				key[2] +
				key[3]);
            char[] chars = encoded.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
			}
			return new string(chars);
		}
	}
}
