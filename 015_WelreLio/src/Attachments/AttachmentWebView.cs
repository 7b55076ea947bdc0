/*
 * Hosts an embedded web view under an optional toolbar with back, forward and reload buttons, a
 * draggable page icon and a URL entry. The constructor builds only the toolbar. Load discards any
 * previous view, asks a factory for a new one and wraps it as an Xwt widget. It then subscribes to
 * two view events that refresh navigation state on the UI thread, and finally sets the normalized
 * URL. LayoutChildren stacks the toolbar above the web widget and runs again whenever the bounds
 * change. RefreshIcon looks for a cached icon for the page and can start one background fetch that
 * retries without fetching again.
 */
using Ixlerio;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.____xx__x__x__x__x;
using WelreLio.____xx__x__x__x__x._x___x_x_x_____xxxx__x_x;
using WelreLio._x_x___x_xx_xx_xx______x;
using WelreLio._x_x___x_xx_xx_xx______x._xxxx_xx_x___xxxx___x;
using WelreLio._x_x___x_xx_xx_xx______x._xxxxxx_x_____x_x_x_x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._x___x_x_x_____xxxx__x_x;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._x____xx__x_xx_x_xx___xx;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._x____x__xxx____x_xx____;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xxx_x__x___xxxxx____x__;
using WelreLio._xxxxxxx__xx_xx__xx_x_x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Attachments
{
	public class AttachmentWebView : Canvas
	{
		private const int IconSize = 20;
		private HBox _toolbar;
		/// <summary>
		/// This stays null until Load runs and is null again after CloseWebView, which is why the
		/// callbacks queued in Load check it before use.
		/// </summary>
		private IAttachmentWebView _webView;
		private Xwt.Widget _webWidget;
		private _x_xx______x_x_xxx___x_x _backButton;
		private _x_xx______x_x_xxx___x_x _forwardButton;
		private Canvas _dragCanvas;
		private ImageView _iconView;
		private TextEntry _urlEntry;
		/// <summary>
		/// Every toolbar button shares this 24x24, vertically centred shape, with its tooltip
		/// looked up as localized text by key.
		/// </summary>
		private static _x_xx______x_x_xxx___x_x CreateToolbarButton(string imageResource, string tooltipKey)
		{
			return new _x_xx______x_x_xxx___x_x(imageResource, (string)null)
			{
				TooltipText = _x__x__x_xx_x__x_x.GetText(tooltipKey, 0, false),
				WidthRequest = 24.0,
				HeightRequest = 24.0,
				VerticalPlacement = WidgetPlacement.Center
			};
		}
		/// <summary>
		/// The default icon is shown before a page icon is found and is restored whenever loading a
		/// page icon fails.
		/// </summary>
		private Image _defaultIcon = Image.FromResource(DecodeString("", "\u000C ®\u0089[lËcÏ;Q\u007FæM\u0080ÜS")).WithSize(20.0);
		/// <summary>
		/// No web view is created here, only the toolbar and its handlers. The view and its widget
		/// are created in Load.
		/// </summary>
		public AttachmentWebView()
		{
			this._toolbar = new HBox
			{
				Margin = 10.0,
				Spacing = 0.0,
				BackgroundColor = _xx_xxxx__x_____xx_x__x.______xx____x__xx_xx_x__,
				HeightRequest = 28.0
			};
			this._backButton = CreateToolbarButton(BackImageResource, DecodeString("", "(\u000EÏÄ¬\u0016±Í"));
			this._backButton.MarginLeft = 2.0;
			this._backButton._x_x___xxxxxxx__________ += delegate(object sender, EventArgs e)
			{
				this._webView.GoBack();
			};
			this._toolbar.PackStart(this._backButton);
			this._forwardButton = CreateToolbarButton(ForwardImageResource, DecodeString("?öäåêÅÕ\u0080óÓ±½°ª»", ""));
			this._forwardButton._x_x___xxxxxxx__________ += delegate(object sender, EventArgs e)
			{
				this._webView.GoForward();
			};
			this._toolbar.PackStart(this._forwardButton);
			_x_xx______x_x_xxx___x_x reloadButton = CreateToolbarButton(ReloadImageResource, DecodeString("", "ËF3\u0089q^z;Ñp"));
			reloadButton._x_x___xxxxxxx__________ += delegate(object sender, EventArgs e)
			{
				this._webView.Reload();
			};
			this._toolbar.PackStart(reloadButton);
			// The outer box expands to take the toolbar width left after the buttons. The inner
			// box, with a 1-unit margin and its own background, frames the icon and the URL entry
			// as one field.
			HBox hBox = new HBox
			{
				BackgroundColor = _xx_xxxx__x_____xx_x__x.__xxx_x__xx__x__x_x_xxxx,
				VerticalPlacement = WidgetPlacement.Center
			};
			this._toolbar.PackStart(hBox, true);
			HBox hBox2 = new HBox
			{
				Margin = 1.0,
				BackgroundColor = _xx_xxxx__x_____xx_x__x.___xxx_x_x__x_xx___xx_
			};
			hBox.PackStart(hBox2, true);
			this._dragCanvas = new Canvas
			{
				WidthRequest = 20.0,
				HeightRequest = 20.0,
				MarginLeft = 2.0,
				MarginTop = 2.0,
				MarginBottom = 2.0,
				MarginRight = 0.0
			};
			this._iconView = new ImageView(this._defaultIcon);
			this._dragCanvas.AddChild(this._iconView);
			// Pressing the icon starts a drag that carries the current URL and is allowed to copy,
			// move or link. The icon image is centred under the pointer. Marking the event handled
			// happens even when there is no URL and no drag starts.
			this._dragCanvas.ButtonPressed += delegate(object sender, ButtonEventArgs e)
			{
				e.Handled = true;
				if (this._webView.Url != null)
				{
					DragOperation dragOperation = this._dragCanvas.CreateDragOperation();
					dragOperation.Data.AddValue(this._webView.Url);
					dragOperation.SetDragImage(this._iconView.Image, (double)this._iconView.Image.Width / 2.0, (double)this._iconView.Image.Height / 2.0);
					dragOperation.AllowedActions = (DragDropAction.Copy | DragDropAction.Move | DragDropAction.Link);
					dragOperation.Start();
				}
			};
			hBox2.PackStart(this._dragCanvas);
			this._urlEntry = new _____xx_xxxx______xx_xx
			{
				ShowFrame = false,
				VerticalPlacement = WidgetPlacement.Center,
				MarginRight = 4.0
			};
			// On Return or keypad Enter, valid input navigates to its absolute URI. Input that
			// cannot be parsed is replaced by the view's current URL.
			this._urlEntry.KeyReleased += delegate(object sender, KeyEventArgs e)
			{
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					Uri uri = this.ParseUserUrl(this._urlEntry.Text);
					if (uri != null)
					{
						this._webView.Url = uri.AbsoluteUri;
						return;
					}
					this._urlEntry.Text = this._webView.Url;
				}
			};
			// Focusing the entry schedules a callback through the helper with argument 150. The
			// callback selects the whole text, so typing replaces the URL, and it returns false.
			this._urlEntry.GotFocus += delegate(object sender, EventArgs e)
			{
				_x__xxx_x_x__xxxx__xxx__._x_xxx_xx_xxxx___xxxx_x_(150, delegate
				{
					this._urlEntry.SelectionStart = 0;
					this._urlEntry.SelectionLength = this._urlEntry.Text.Length;
					return false;
				});
			};
			hBox2.MarginRight = 2.0;
			hBox2.PackStart(this._urlEntry, true);
			base.AddChild(this._toolbar);
		}
		/// <summary>
		/// The web view and its widget are released before the base canvas is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.CloseWebView();
			base.Dispose(disposing);
		}
		/// <summary>
		/// A URL that fails the helper check and is not an existing file is first rewritten by the
		/// same helper used in the catch block below. Each call replaces any earlier web view, and
		/// the handlers are attached before Url is set, so the first navigation's events reach
		/// them.
		/// </summary>
		public void Load(string url, bool showToolbar, _xx_xxx_xxxx___x_x___xx options)
		{
			if (!______xx_xxxxx___x_x____._x_xxx_x_xx__x___xx___xx(url, false) && !File.Exists(url))
			{
				url = ______xx_xxxxx___x_x____.____xx__x_x__xx____x_xx(url);
			}
			if (this._urlEntry != null)
			{
				this._urlEntry.Text = url;
			}
			this._toolbar.Visible = showToolbar;
			// The icon is reset so the previous page's icon does not stay visible while the new
			// page loads.
			this._iconView.Image = this._defaultIcon.WithSize(20.0);
			this.CloseWebView();
			this._webView = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xxxx_xxx__xx_xxx_xxx_xx(options, null);
			this._webWidget = Toolkit.CurrentEngine.WrapWidget(this._webView, NativeWidgetSizing.External, true);
			base.AddChild(this._webWidget);
			// Both handlers marshal onto the UI thread with Application.Invoke. A callback that
			// runs after CloseWebView finds the view null and does nothing.
			this._webView.__xxx_____xx_x_xxxx_x_x_ += delegate(object sender, EventArgs e)
			{
				Xwt.Application.Invoke(delegate
				{
					if (this._webView == null)
					{
						return;
					}
					this.UpdateNavigationState();
				}, true);
			};
			// This event also refreshes the page icon, but only when the toolbar, which is the
			// only place the icon appears, is visible.
			this._webView._xx___x_xx_x_x__xxx_x___ += delegate(object sender, EventArgs e)
			{
				Xwt.Application.Invoke(delegate
				{
					if (this._webView == null)
					{
						return;
					}
					this.UpdateNavigationState();
					if (this._toolbar.Visible)
					{
						this.RefreshIcon(true);
					}
				}, true);
			};
			// An existing local file path gets a fixed prefix before it is handed to the view.
			if (File.Exists(url))
			{
				url = DecodeString("\u009Djft\"0\t", "") + url;
			}
			url = this.ExpandUrlPlaceholders(url);
			// If assigning Url throws, one retry is made with the helper-rewritten URL, and only
			// when rewriting changes it. When it does not, the exception is swallowed. An
			// exception from the retry itself propagates out of Load.
			try
			{
				this._webView.Url = url;
			}
			catch (Exception)
			{
				if (______xx_xxxxx___x_x____.____xx__x_x__xx____x_xx(url) != url)
				{
					url = ______xx_xxxxx___x_x____.____xx__x_x__xx____x_xx(url);
					this._webView.Url = url;
				}
			}
			if (showToolbar)
			{
				this.RefreshIcon(true);
			}
			this.LayoutChildren();
		}
		/// <summary>
		/// Only URLs whose derived value equals a fixed string, compared ignoring case, are
		/// expanded, and only when a static object is present. AccountIdToken becomes the formatted
		/// account id. If there is no id, String.Replace with null removes the token. BrainIdToken
		/// becomes a value taken from that object. Any other URL is returned unchanged.
		/// </summary>
		private string ExpandUrlPlaceholders(string url)
		{
			if (______xx_xxxxx___x_x____.________x__x__xx__x_x_x_(______xx_xxxxx___x_x____._xxxxxx__xxx___x_xxx_(url)).Equals(DecodeString("", ""), StringComparison.InvariantCultureIgnoreCase) && __x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___ != null)
			{
				string text = url;
				string text2 = AccountIdToken;
				Guid? accountId = __x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x._x_xxx______x___xxxx_xxx;
				url = text.Replace(text2, (accountId != null) ? _x____x__xxx____x_xx____.___x___x__x_x__x_x__x__x(accountId.GetValueOrDefault()) : null);
				url = url.Replace(BrainIdToken, _x____x__xxx____x_xx____.___x___x__x_x__x_x__x__x(((__xxxxx_xxx__x_x_xxx_xxx)__x_xx____xxx_x__xx___x._x_x__xxxx_xx______xx___).__x____x__xx_x_xx_xx__x._xxx_xx_x_xxx__xx___x_));
			}
			return url;
		}
		protected override void OnBoundsChanged()
		{
			this.LayoutChildren();
		}
		/// <summary>
		/// With the toolbar visible and bounds from 0 to 400 high, the toolbar gets 0–28 (its
		/// requested height) and the web widget 28–400. With the toolbar hidden, the web widget
		/// gets the whole bounds.
		/// </summary>
		public void LayoutChildren()
		{
			Rectangle bounds = this.Bounds;
			if (this._toolbar.Visible)
			{
				bounds.Height = this._toolbar.HeightRequest;
				_x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(this, this._toolbar, bounds);
				bounds.Top = bounds.Bottom;
				bounds.Bottom = this.Bounds.Bottom;
			}
			if (this._webWidget != null)
			{
				_x__x_x______xx__xxx__x._xx___x_x_x__xx__x____xx(this, this._webWidget, bounds);
			}
		}
		/// <summary>
		/// This dereferences the web view without a check, so callers must already hold a live
		/// view, as the Load callbacks ensure.
		/// </summary>
		public void UpdateNavigationState()
		{
			this._urlEntry.Text = this._webView.Url;
			this._backButton.Sensitive = this._webView.CanGoBack;
			this._forwardButton.Sensitive = this._webView.CanGoForward;
		}
		/// <summary>
		/// Text that is not an absolute URI is retried with a fixed prefix in front. If both
		/// attempts fail, the result is null, which makes the Enter handler restore the current
		/// URL.
		/// </summary>
		public Uri ParseUserUrl(string text)
		{
			Uri result = null;
			if (!Uri.TryCreate(text, UriKind.Absolute, out result))
			{
				Uri.TryCreate(DecodeString("öÑØÃ\u0080îç", "=\u0089©.Ø\u0016RÊÍ)Q") + text, UriKind.Absolute, out result);
			}
			return result;
		}
		/// <summary>
		/// A key is derived from the page URL, and a null key leaves the icon unchanged. If the
		/// first cached path exists but will not load, the key is passed to the blob store. If it
		/// is missing and the second path is also missing, a background task fetches the icon and
		/// then reruns this method on the UI thread with downloadIfMissing false, so one call
		/// starts at most one fetch. In every other case the method returns with the icon
		/// unchanged.
		/// </summary>
		public void RefreshIcon(bool downloadIfMissing = true)
		{
			if (this._webView == null)
			{
				return;
			}
			ICoreBlobStore blobStore = __x_x_xx____x____xx_x_x._x_xxxxxx_x__x___xxx_xxx.__xxx_x____xxxxxx__x_xxx<ICoreBlobStore>();
			string text = ______xx_xxxxx___x_x____._xxxxxx__xxx___x_xxx_(this._webView.Url);
			if (text == null)
			{
				return;
			}
			string path = __x_x_xx____x____xx_x_x.__x____x__x_xx_xxx_x_x_x._xxxx_x____x_x____x_x_x(text);
			if (File.Exists(path))
			{
				if (!this.TrySetIcon(path))
				{
					blobStore.__x_x_xx___xx_xxxxx_x___(text);
					return;
				}
			}
			else
			{
				path = __x_x_xx____x____xx_x_x.__x____x__x_xx_xxx_x_x_x._x__x__xx_xxx_xx____x__(text);
				if (!File.Exists(path) && downloadIfMissing)
				{
					_xxx_x__x___xxxxx____x__.EnableExceptionLogging(Task.Run(delegate
					{
						__x_x_xx____x____xx_x_x._x_xxxxxx_x__x___xxx_xxx.__xxx_x____xxxxxx__x_xxx<_xxxxxx_x_____x_x_x_x_xx>().____x_____x_xxx__xxxxxx(text, null);
						Application.Invoke(delegate
						{
							this.RefreshIcon(false);
						}, true);
					}));
					return;
				}
			}
		}
		/// <summary>
		/// The image is loaded at its natural size (-1, -1) and scaled to 20. Any exception is
		/// logged with the path and message, the default icon is restored and false is returned.
		/// </summary>
		public bool TrySetIcon(string path)
		{
			bool result;
			try
			{
				this._iconView.Image = __x_x_xx____x____xx_x_x._x_x___x___xxxx_x__xx_x._______x___xx_xx___x__x_(path, -1, -1).WithSize(20.0);
				result = true;
			}
			catch (Exception ex)
			{
				Log._x_xxx_x_xx_xx__x__xx__(WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(DecodeString("\u0019\u001B\t\u0014\u0008\u000Bïâú»ÁÈÅÐÖ±ì¤²\u0088\u0084\u008AÖ\u0091jmwsOO\u000F_P%,7y\u001BW\u0013O\\£¨ê©â\u0084", "ärû\t*×E})"), new object[]
				{
					path,
					ex.Message
				}), 266);
				this._iconView.Image = this._defaultIcon.WithSize(20.0);
				result = false;
			}
			return result;
		}
		/// <summary>
		/// This is the same seed-and-XOR routine as in the exporter: a seed from the first four key
		/// characters, XORed into each character at (seed + 7*i) % 255.
		/// </summary>
		private static string DecodeString(string encoded, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = encoded.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] ^= (char)((c + (char)i * '\a') % '\u00ff');
			}
			return new string(array);
		}
		/// <summary>
		/// The fields are nulled after release, so a second call does nothing. The widget is
		/// removed only while it is still a child, and it is disposed either way.
		/// </summary>
		public void CloseWebView()
		{
			if (this._webView != null)
			{
				this._webView.__xxxx_xx_x___x_xx_x_x_x();
				this._webView = null;
			}
			if (this._webWidget != null)
			{
				if (base.Children.ToList<Xwt.Widget>().Contains(this._webWidget))
				{
					base.RemoveChild(this._webWidget);
				}
				this._webWidget.Dispose();
				this._webWidget = null;
			}
		}
		/// <summary>
		/// This returns null when no web view is loaded.
		/// </summary>
		public string Url
		{
			get
			{
				if (this._webView != null)
				{
					return this._webView.Url;
				}
				return null;
			}
		}
		public bool IsToolbarVisible
		{
			get
			{
				return this._toolbar.Visible;
			}
		}
		private static readonly ILogger Log = WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x._xxxxxxxxxx_xx_x___xxx_x.GetLogger(DecodeString("\u0096¡µ\u0095¬\u0084\u0085\u009DÔFlc|jJ\\\u001Dx3)&8\n\u0001\t0\u000Bïðýðî", ""));
		/// <summary>
		/// Static fields initialize in the order written, before any constructor runs, so these
		/// resource names are ready when the constructor builds the buttons. The two token fields
		/// are the placeholders that ExpandUrlPlaceholders replaces.
		/// </summary>
		private static readonly string BackImageResource = DecodeString("¬hbLg}JD\u001F|Z5& 4\u0012G9\u001A\u001Fâéà´ãÚÀÁÎ¡¹\u0086¶\u008F\u008B\u008C\u0094\u008E*IszK\t^[[", "");
		private static readonly string ForwardImageResource = DecodeString("", "\u0006ëbq<ÅÏ");
		private static readonly string ReloadImageResource = DecodeString("ÞùýÝÔÌÝÕì\u008Dµ¤µ\u0091\u0083\u0083ÔKdqp{V\u0002qH.?<3/0\u0004\u001D\u0015âæü»ÎÆÆÞÙÛè½º¼", "÷ÊpW\u009F");
		public static readonly string AccountIdToken = DecodeString("\u0087\u008Aµ¨¦¤D_X\\@", "");
		public static readonly string BrainIdToken = DecodeString("¶²¥¿OCK\\w`th", "\u00A0bÏ\u0017.\u0005");
	}
}
