/*
 * Hosts a platform web view inside a canvas, with an optional toolbar holding back, forward and
 * reload buttons and an address entry with a draggable site icon. Load throws away any earlier web
 * view, creates a new one and wires its Navigated and Loaded events. Those events are sent to the
 * UI thread to refresh the address text, the button state and the favicon, and only then is the
 * URL set. LayoutChildren stacks the toolbar above the web view. The favicon comes from a cached
 * file or is fetched in the background, after which it is looked up once more with downloading
 * turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.Client;
using WelreLio.Core.Blobs;
using WelreLio.Core;
using WelreLio.Client.Formatting;
using WelreLio.Sys;
namespace WelreLio.Desktop
{
	public class WebAttachmentView : Canvas
	{
		private const int IconSize = 20;

		private HBox toolbar;
		private IAttachmentWebView webView;
		private Widget webViewWidget;
		private ToolbarButton backButton;
		private ToolbarButton forwardButton;
		private Canvas iconCanvas;
		private ImageView iconView;
		private TextEntry addressEntry;

		/// <summary>
		/// Every toolbar button is 24 by 24, centred vertically, and gets its tooltip from a
		/// localization key.
		/// </summary>
		private static ToolbarButton CreateToolbarButton(string imageResource, string tooltipKey)
		{
			return new ToolbarButton(imageResource, null)
			{
				TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(tooltipKey, 0, false),
				WidthRequest = 24.0,
				HeightRequest = 24.0,
				VerticalPlacement = WidgetPlacement.Center
			};
		}

		/// <summary>
		/// Resized to IconSize (20), the same size used wherever the icon is replaced.
		/// </summary>
		private Image defaultIcon = Image.FromResource(Decode("×âôÚíÇÄÚ\u0095\u0086¬£¼ª\u008A\u009CÝ³ohwrm\u000BmW^\0<;7>\u000C\u0006\u0017\u0017ô©Ùðþ\u008DÚßß", "(q\u0081h")).WithSize(20.0);

		public WebAttachmentView()
		{
			toolbar = new HBox
			{
				Margin = new WidgetSpacing(10.0, 10.0, 10.0, 10.0),
				Spacing = 0.0,
				BackgroundColor = Theme.ToolbarBackground,
				HeightRequest = 28.0
			};
			backButton = CreateToolbarButton(BackIconResource, Decode("ÐëÏÐÝÐÎí\u0088°»´", "z¸À\u009EÓ"));
			backButton.MarginLeft = 2.0;
			// The button handlers use webView directly, so they rely on Load having created it
			// first.
			backButton.ButtonClicked += delegate(object sender, EventArgs e)
			{
				webView.GoBack();
			};
			toolbar.PackStart(backButton, false);
			forwardButton = CreateToolbarButton(ForwardIconResource, Decode("", "Q\u008FÅvî\u0081X¡O_\tk\u0016"));
			forwardButton.ButtonClicked += delegate(object sender, EventArgs e)
			{
				webView.GoForward();
			};
			toolbar.PackStart(forwardButton, false);
			var reloadButton = CreateToolbarButton(ReloadIconResource, Decode("", ""));
			reloadButton.ButtonClicked += delegate(object sender, EventArgs e)
			{
				webView.Reload();
			};
			toolbar.PackStart(reloadButton, false);
			var hBox = new HBox
			{
				BackgroundColor = Theme.AddressBorder,
				VerticalPlacement = WidgetPlacement.Center
			};
			toolbar.PackStart(hBox, true);
			var hBox2 = new HBox
			{
				Margin = new WidgetSpacing(1.0, 1.0, 1.0, 1.0),
				BackgroundColor = Theme.AddressBackground
			};
			hBox.PackStart(hBox2, true);
			iconCanvas = new Canvas
			{
				WidthRequest = 20.0,
				HeightRequest = 20.0,
				MarginLeft = 2.0,
				MarginTop = 2.0,
				MarginBottom = 2.0,
				MarginRight = 0.0
			};
			iconView = new ImageView(defaultIcon);
			iconCanvas.AddChild(iconView);
			// Pressing the icon starts a drag that carries the current URL, with the icon centred
			// under the pointer. The press is marked handled even when there is no URL.
			iconCanvas.ButtonPressed += delegate(object sender, ButtonEventArgs e)
			{
				e.Handled = true;
				if (webView.Url != null)
				{
					var dragOperation = iconCanvas.CreateDragOperation();
					dragOperation.Data.AddValue(webView.Url);
					dragOperation.SetDragImage(iconView.Image, (double)iconView.Image.Width / 2.0, (double)iconView.Image.Height / 2.0);
					dragOperation.AllowedActions = DragDropAction.Copy | DragDropAction.Move | DragDropAction.Link;
					dragOperation.Start();
				}
			};
			hBox2.PackStart(iconCanvas, false);
			addressEntry = new AddressTextEntry
			{
				ShowFrame = false,
				VerticalPlacement = WidgetPlacement.Center,
				MarginRight = 4.0
			};
			addressEntry.KeyReleased += delegate(object sender, KeyEventArgs e)
			{
				// On Enter, a text that parses navigates to its absolute form. Otherwise the entry
				// goes back to showing the current URL.
				if (e.Key == Key.Return || e.Key == Key.KeypadEnter)
				{
					var uri = ParseUri(addressEntry.Text);
					if (uri != (Uri)null)
					{
						webView.Url = uri.AbsoluteUri;
					}
					else
					{
						addressEntry.Text = webView.Url;
					}
				}
			};
			addressEntry.GotFocus += delegate(object sender, EventArgs e)
			{
				// Selecting all the text is delayed by 150 ms instead of being done inside the
				// focus handler.
				UiTimeout.Invoke(150, delegate
				{
					addressEntry.SelectionStart = 0;
					addressEntry.SelectionLength = addressEntry.Text.Length;
					return false;
				});
			};
			hBox2.MarginRight = 2.0;
			hBox2.PackStart(addressEntry, true);
			AddChild(toolbar);
		}

		protected override void Dispose(bool disposing)
		{
			// The web view is released before the base canvas is disposed.
			DisposeWebView();
			base.Dispose(disposing);
		}

		public void Load(string url, bool showToolbar, WebViewKind kind)
		{
			// A string that is neither a URL nor an existing file is normalized first. The entry
			// shows this value before placeholders are expanded.
			if (!UrlUtils.IsUrl(url, false) && !File.Exists(url))
			{
				url = UrlUtils.NormalizeUrl(url);
			}
			if (addressEntry != null)
			{
				addressEntry.Text = url;
			}
			toolbar.Visible = showToolbar;
			iconView.Image = defaultIcon.WithSize(20.0);
			// Each Load gives a fresh web view of the requested kind, wrapped as a widget whose
			// size is set from outside by LayoutChildren.
			DisposeWebView();
			webView = DesktopApp.WebViewFactory.Create(kind, null);
			webViewWidget = Xwt.Toolkit.CurrentEngine.WrapWidget((object)webView, NativeWidgetSizing.External);
			AddChild(webViewWidget);
			webView.Navigated += delegate
			{
				// The callback may run after DisposeWebView has set webView to null, hence the
				// null check on the UI thread.
				Application.Invoke((Action)delegate
				{
					if (webView != null)
					{
						UpdateNavigationState();
					}
				}, true);
			};
			webView.Loaded += delegate
			{
				Application.Invoke((Action)delegate
				{
					if (webView != null)
					{
						UpdateNavigationState();
						if (toolbar.Visible)
						{
							UpdateFavicon();
						}
					}
				}, true);
			};
			// Existing file paths get a fixed prefix before placeholder expansion.
			if (File.Exists(url))
			{
				url = Decode("zJFT\u0002\u0010i", "zßWj)\u0001ì") + url;
			}
			url = ExpandPlaceholders(url);
			// If setting Url throws, it is retried once with the normalized form, but only when
			// normalizing changes the string. Otherwise the error is dropped.
			try
			{
				webView.Url = url;
			}
			catch (Exception)
			{
				if (UrlUtils.NormalizeUrl(url) != url)
				{
					url = UrlUtils.NormalizeUrl(url);
					webView.Url = url;
				}
			}
			if (showToolbar)
			{
				UpdateFavicon();
			}
			LayoutChildren();
		}

		private string ExpandPlaceholders(string url)
		{
			// Expansion happens only for one base domain and only while a user is signed in. A
			// null brain id makes Replace remove that placeholder altogether.
			if (UrlUtils.GetBaseDomain(UrlUtils.GetHost(url)).Equals(Decode("", ""), StringComparison.InvariantCultureIgnoreCase) && Session.CurrentUser != null)
			{
				string original = url;
				string placeholder = BrainIdPlaceholder;
				var brainId = Session.CurrentBrain.BrainId;
				url = original.Replace(placeholder, brainId.HasValue ? GuidUtils.ToCompactString(brainId.GetValueOrDefault()) : null);
				url = url.Replace(UserIdPlaceholder, GuidUtils.ToCompactString(((ClientUser)Session.CurrentUser).Account.UserId));
			}
			return url;
		}

		protected override void OnBoundsChanged()
		{
			LayoutChildren();
		}

		public void LayoutChildren()
		{
			// The toolbar takes a top strip of its HeightRequest and the web view the rest. For
			// example, 500 high bounds give the toolbar 0 to 28 and the web view 28 to 500. When
			// the toolbar is hidden, the web view gets all of the bounds.
			var bounds = base.Bounds;
			if (toolbar.Visible)
			{
				bounds.Height = toolbar.HeightRequest;
				CanvasLayout.SetChildBounds(this, toolbar, bounds);
				bounds.Top = bounds.Bottom;
				bounds.Bottom = base.Bounds.Bottom;
			}
			if (webViewWidget != null)
			{
				CanvasLayout.SetChildBounds(this, webViewWidget, bounds);
			}
		}

		/// <summary>
		/// Called after navigation events so that the address and the back and forward buttons
		/// follow the web view's history.
		/// </summary>
		public void UpdateNavigationState()
		{
			addressEntry.Text = webView.Url;
			backButton.Sensitive = webView.CanGoBack;
			forwardButton.Sensitive = webView.CanGoForward;
		}

		public Uri ParseUri(string text)
		{
			Uri uri = null;
			// Tries the text as an absolute URI, then once more with a fixed prefix added. Returns
			// null if both fail.
			if (!Uri.TryCreate(text, UriKind.Absolute, out uri))
			{
				Uri.TryCreate(Decode("", "6úÍâÇí\u000BÇô\u0014öf¾ÞÒ") + text, UriKind.Absolute, out uri);
			}
			return uri;
		}
		public void UpdateFavicon(bool download = true)
		{
			if (webView == null)
			{
				return;
			}
			var blobStore = DesktopApp.Services.Get<ICoreBlobStore>();
			string host = UrlUtils.GetHost(webView.Url);
			if (host == null)
			{
				return;
			}
			string iconPath = DesktopApp.FaviconPaths.GetIconPath(host);
			// If a cached icon fails to load, the host's blob is deleted so that a later call can
			// fetch it again.
			if (File.Exists(iconPath))
			{
				if (!TryLoadIcon(iconPath))
				{
					blobStore.Delete(host);
				}
			}
			else
			{
				iconPath = DesktopApp.FaviconPaths.GetFallbackPath(host);
				if (!File.Exists(iconPath) && download)
				{
					// The background fetch calls back on the UI thread with download set to false,
					// so a failed fetch can't start another one.
					TaskUtils.EnableExceptionLogging(Task.Run(delegate
					{
						DesktopApp.Services.Get<ICoreBlobProcessor>().Process(host, null);
						Application.Invoke((Action)delegate
						{
							UpdateFavicon(false);
						}, true);
					}));
				}
			}
		}

		public bool TryLoadIcon(string path)
		{
			try
			{
				// A failure is logged with the path and the message, and the default icon is put
				// back.
				iconView.Image = DesktopApp.ImageLoader.Load(path, -1, -1).WithSize(20.0);
				return true;
			}
			catch (Exception ex)
			{
				Logger.Log(WelreLio.Sys.Logging.LogFormat.Format(Decode("\a132.\u0011\u0005\u001C\u0014¡ëîãúÌß\u0092Î¨®¢°ü\u008F\u0085\u0090\u009Ciii5uNKV]\u001F=})aBIR\u000COø®", "Ý^e\u00A0sÅZã;\u0087%"), new object[] { path, ex.Message }), 276);
				iconView.Image = defaultIcon.WithSize(20.0);
				return false;
			}
		}
		public void DisposeWebView()
		{
			// Both fields are set to null, which makes a second call do nothing and lets pending
			// event callbacks see the view is gone. The widget is removed only if it is still a
			// child.
			if (webView != null)
			{
				webView.Release();
				webView = null;
			}
			if (webViewWidget != null)
			{
				if (base.Children.ToList().Contains(webViewWidget))
				{
					RemoveChild(webViewWidget);
				}
				webViewWidget.Dispose();
				webViewWidget = null;
			}
		}

		/// <summary>
		/// Null before Load and after DisposeWebView.
		/// </summary>
		public string CurrentUrl
		{
			get
			{
				if (webView != null)
				{
					return webView.Url;
				}
				return null;
			}
		}

		public bool IsToolbarVisible => toolbar.Visible;

		/// <summary>
		/// The logger name and the resource names are computed once with Decode when the type is
		/// first used.
		/// </summary>
		private static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("¨lnPkAN@\u001Bx&9:,0\u0016C6\tãàþÀûÇîÁÕ¶»ª¤", "ÐòSå¡;\u0098ß"));
		private static readonly string BackIconResource = Decode("»\u009E\u0098G~rsO\u0006kSN/?=)N.\u0003\u0014\u001Bæù¿ÚíÉÚÇÞ°\u009D¿¸²\u0087\u008D\u0081Ô@hs|0UBT", "i\u0002\u008EõxÄæm");
		private static readonly string ForwardIconResource = Decode("õÀÊôÏ¥¢¼÷¤\u0082\u009D\u009E\u0088k{<PMFIPOm\u0008#7(\u0015\u0008\u0006/íæüõÿ×\u0082õÕ³¿®¤¹Ê\u009B\u009C\u009E", "");
		private static readonly string ExternalIconResource = Decode("Ðã÷ÛÒÆÇÛ\u0092\u0087¯¢³«\u0089\u009DÚ²nkv}l\u0008oFT5:5%\n\n\u0003\u001F\u0018àú¡ÙíÁÅ\u009CÉ®\u00A0", "Âh\rL\u000C\u0097Õ\u0095");
		private static readonly string ReloadIconResource = Decode("¢\u0095`Na{HF\u0001rX7 &6\u0010I'\u0018\u001Däïâ¶ÝÔÂÃÈ§»\u0084¸±\u0089\u008E\u0092\u0088,[u{qDH\u001DJ//", "");

		/// <summary>
		/// Tokens that ExpandPlaceholders replaces with the compact forms of the brain and user
		/// ids.
		/// </summary>
		public static readonly string BrainIdPlaceholder = Decode("", "Ô6\u0099òZ\u0016>¥B");
		public static readonly string UserIdPlaceholder = Decode("31(ÀÁÁÉÚñâöæ", "U\u0090c#ß+Z\u008Fá");

		/// <summary>
		/// Same transform as in CalendarEventExtensions: the seed is the sum of the first four key
		/// characters, and each character is XORed with (seed + 7i) % 255.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char b = (char)(key[0] + key[1] + key[2] + key[3]);
			var array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (int)((b + (i * 7)) % 255));
			}
			return new string(array);
		}
	}
}
