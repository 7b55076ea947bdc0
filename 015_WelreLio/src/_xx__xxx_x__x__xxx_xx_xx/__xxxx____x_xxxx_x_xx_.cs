/*
 * Hosts a web view inside a canvas, with an optional toolbar above it holding back, forward and
 * open buttons, a draggable icon and an editable address. _xxx_x_xxxx_xx_x_x__ is the entry point:
 * it tears down any previous view, creates a new one from a source, wraps it as a native widget
 * and navigates it. View events feed back into __x__x_xxx__x____xx_xx, which copies the view's
 * address and flags into the toolbar, and into __x_x_xx_x_x_x___x_xxx, which picks the icon from a
 * local blob file. ____xxx_x_xx_x__x_x_x_x_ stacks the toolbar and the view whenever the bounds
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x_____xx__xxx_xxxx__x;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio.Design;

#pragma warning disable CS0067

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    using UI = WelreLio._xx__xxx_x__x__xxx_xx_xx._x___xxx____xxxx__x_x__x;
	
	public class __xxxx____x_xxxx_x_xx_ : Canvas
	{		
		#region Ui
		/// <summary>
		/// Edge length given to the default icon and to every image placed in iconView.
		/// </summary>
		const int IconSize = 20;
		private HBox                               toolbar;
		/// <summary>
		/// webView and nativeWidget are replaced together on each load and cleared together by
		/// _xxx_xxxx__x__xx_x____. The event callbacks check webView for null because a queued
		/// callback can run after teardown.
		/// </summary>
		private IAttachmentWebView                 webView;
		private Widget                             nativeWidget;
		private UI                                 backButton;
		private UI                                 forwardButton;
		private Canvas                             dragCanvas;
		private ImageView                          iconView;
		private TextEntry                          urlEntry;
		
		/// <summary>
		/// Builds a 24 by 24 toolbar button, centered vertically, whose tooltip text is looked up
		/// from tooltipKey.
		/// </summary>
		private static UI CreateButton(string icon, string tooltipKey)
		{
			return (UI)(new UI(icon, null) { TooltipText = _x_xxxx____xxx_x__x_x__x.GetText(tooltipKey, 0, false), WidthRequest = 24, HeightRequest = 24, VerticalPlacement = Xwt.WidgetPlacement.Center });
		}
		#endregion
		
		private Xwt.Drawing.Image defaultIcon = Xwt.Drawing.Image.FromResource(Decode("L\u001E?/\r\u0005\u0010\r\u000F»à×Ãö÷îâ¨û¢¥ÙÕ", "¡é]JkicyH¡S")).WithSize((double)IconSize);
		
		public __xxxx____x_xxxx_x_xx_() : base()
		{
			// HeightRequest here is also the height that ____xxx_x_xx_x__x_x_x_x_ reserves for the
			// toolbar at the top.
			toolbar = new HBox {
				Margin = 10,
				Spacing = 0,
				BackgroundColor = _x__x_xx__xxx_x_xx___._xx___xx_xx__x___x_xxx,
				HeightRequest = 28,
			};
			
			backButton = CreateButton(BackIconResource, Decode("'\u001E\u001C\ròíý¸ßÅÈÙ", "qÑ4í)gú:"));
			backButton.MarginLeft = 2;
			// The click handlers read the webView field at click time, so they act on whichever
			// view is current at that moment.
			backButton._xx__xxxx_xxx_x_xxxx__x += (sender, e) => webView._xx_____xx__x_x__x__x__();
			toolbar.PackStart(backButton);
			
			forwardButton = CreateButton(ForwardIconResource, Decode("\u0004?;,\u0011\u000C\u0002Y8êþäûÓÌ", "\u00AD]Áy\u008E\n\u009D+3"));
			forwardButton._xx__xxxx_xxx_x_xxxx__x += (sender, e) => webView._____xxx_xxx_x_xx_x___x();
			toolbar.PackStart(forwardButton);
			
			UI openButton = CreateButton(OpenIconResource, Decode("\u007Fó³\u0086Â»°´·Éì", "§R}Ì\u001FWÈðu\u0015þî\u0094"));
			openButton._xx__xxxx_xxx_x_xxxx__x += (sender, e) => webView._x_xxx___xxxxxx__x_xxx__();
			toolbar.PackStart(openButton);
			
			HBox addressArea = new HBox { BackgroundColor = _x__x_xx__xxx_x_xx___.__x_x_xxx__x_x_x___xxx, VerticalPlacement = Xwt.WidgetPlacement.Center };
			toolbar.PackStart(addressArea, true);
			
			HBox addressBox = new HBox { Margin = 1, BackgroundColor = _x__x_xx__xxx_x_xx___.____x_x___xxx_x_xx_xxxx };
			addressArea.PackStart( addressBox, true);
			
			dragCanvas = new Canvas { WidthRequest = 20, HeightRequest = 20, MarginLeft = 2, MarginTop = 2, MarginBottom = 2, MarginRight = 0 };
			iconView = new ImageView(defaultIcon);
			dragCanvas.AddChild(iconView);
			// Pressing the icon starts a drag that carries the current address as data, with the
			// icon as the drag image held at its center (half width, half height). With no address
			// the press is still marked handled, but no drag starts.
			dragCanvas.ButtonPressed += (sender, e) =>
			{
				e.Handled = true;
				if (webView.__x_xxx_xxx__xxxx_x_xx != null)
				{
					DragOperation dragOperation = dragCanvas.CreateDragOperation();
					dragOperation.Data.AddValue(webView.__x_xxx_xxx__xxxx_x_xx);
					dragOperation.SetDragImage(iconView.Image, iconView.Image.Width / 2, iconView.Image.Height / 2);
					dragOperation.AllowedActions = DragDropAction.Move | DragDropAction.Copy | DragDropAction.Link;
					dragOperation.Start();
				}
			};
			addressBox.PackStart(dragCanvas);
			
			urlEntry = new _xxx__x___xxxx__x_xxx_x();
			urlEntry.ShowFrame = false;
			urlEntry.VerticalPlacement = WidgetPlacement.Center;
			urlEntry.MarginRight = 4;
			// Return or keypad Enter commits the typed text: a parseable absolute URI navigates
			// the view, and anything else is discarded by restoring the view's current address.
			urlEntry.KeyReleased += (sender, e) =>
			{
				if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
				{
					Uri uri = _x_x__xx____x__xx__x_x(urlEntry.Text);
					if (uri != null)
					{
						webView.__x_xxx_xxx__xxxx_x_xx = uri.AbsoluteUri;
					}
					else
					{
						urlEntry.Text = webView.__x_xxx_xxx__xxxx_x_xx;
					}
				}
			};
			// On focus the whole text is selected, deferred through the helper with 150 instead of
			// done in the handler itself.
			urlEntry.GotFocus += (sender, e) => _x_x_x___x__x_xx__xx__x._x_x__x_xx_x_xxxx___xx_x(150, () =>
			{
				urlEntry.SelectionStart = 0;
				urlEntry.SelectionLength = urlEntry.Text.Length;
				return false;
			});
			
			addressBox.MarginRight = 2;
			addressBox.PackStart(urlEntry, true);
			
			AddChild(toolbar);
		}
		
		private static string Decode(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		
		private static readonly ILogger Logger = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(Decode("TokWnBC_\u0016{#>?/\r\u0019^5\u000CäåýÍÄÊíÄÒ³¸·«", "G×\u0011Ï\u0094¡"));
		
		private static readonly string BackIconResource = Decode("^y}]TL]Ul\r5$5\u0011\u0003\u0003TÈåîñø×\u0085ðË¯°½°®·\u0085\u009E\u0094bf|;^BIZ\u0016O(*", "ï`Ùß\u008FÁY");
		
		private static readonly string ForwardIconResource = Decode("!\u0014æÈãùöÈ\u0083ðÞ±¢¤¸®Ë¥\u009E\u009Belc9\\WCDI$:\u001B92\u0008\t\u0013\u000B®ÁáçëÂØÕ\u0096Ï¨ª", "p~\"dÝ\u0012UË\u0082i");
		
		private static readonly string ReloadIconResource = Decode("¼\u0087\u0093¿wmzt\u000FlJEV0$\"w)\n\u000F\u0012\u0019ð¤ÓêðÑÞÑÉ\u0096¦¿»¼\u0084\u009EÝµrl~9nKK", "");
		
		private static readonly string OpenIconResource = Decode("tOKwN\"#?v\u001B\u0003\u001E\u001F\u000Fíù¾ÞóÄËÖÉï\u008A½¹ª\u0097\u008E\u0080\u00ADngct|V\u0005`\\,(/1r\u0013\u0004\u0016", "´@ÉauÉi");
		
		public readonly static string ______xx__xx____xx_xxx_x = Decode("", "àôb\u000B\u0018O\u0011");
		
		/// <summary>
		/// The web view and its native wrapper are torn down before the base canvas is disposed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_xxx_xxxx__x__xx_x____();
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Loads url into a fresh web view. The order matters: the old view is torn down before the
		/// new one is created and wrapped, the event handlers are attached before navigation, and
		/// layout runs last so the new native widget gets its bounds.
		/// </summary>
		public void _xxx_x_xxxx_xx_x_x__(string url, bool showToolbar, _x____x__xxx_____x__xx_x source)
		{
			// Text that fails the helper check and does not name an existing file is converted by
			// _x_x__x_x_xxx_x_____x before use.
			if (!_x_xx_____x_xx_x__xxx_x._xxxx_x___x_xxx_x__x___(url, false) && !System.IO.File.Exists(url))
				url = _x_xx_____x_xx_x__xxx_x._x_x__x_x_xxx_x_____x(url);
			
			if (urlEntry != null)
			{
				urlEntry.Text = url;
			}
			toolbar.Visible = showToolbar;
			iconView.Image = defaultIcon.WithSize((double)IconSize);
			_xxx_xxxx__x__xx_x____();
			webView =  __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx__x___xx_xxx_x__x_xx(source, null);
			nativeWidget = Toolkit.CurrentEngine.WrapWidget ((object) webView, NativeWidgetSizing.External, true);
			AddChild(nativeWidget);
			// Both view events are marshalled to the UI thread, and the second one also refreshes
			// the icon while the toolbar is shown.
			webView.___x_x_xx_xx_xx_____xx__ += (sender, e) => Application.Invoke(() =>
			{
				if (webView == null)
					return;
				__x__x_xxx__x____xx_xx();
			}, true);
			webView._x_x_____x___xx__x_x_xx_ += (sender, e) => Application.Invoke(() =>
			{
				if (webView == null)
					return;
				__x__x_xxx__x____xx_xx();
				if (toolbar.Visible)
				{
					__x_x_xx_x_x_x___x_xxx();
				}
			}, true);
			// An existing local file path gets a decoded prefix added in front before placeholder
			// resolution.
			if (System.IO.File.Exists(url))
			{
				url = Decode("OY[[\u007Fc|", "R±É[") + url;
			}
			url = ResolvePlaceholders(url);
			try
			{
				webView.__x_xxx_xxx__xxxx_x_xx = url;
			}
			catch (Exception)
			{
				string convertedUrl = _x_xx_____x_xx_x__xxx_x._x_x__x_x_xxx_x_____x(url);
				if (convertedUrl != url)
				{
					url = convertedUrl;
					webView.__x_xxx_xxx__xxxx_x_xx = url;
				}
			}
			if (showToolbar)
			{
				__x_x_xx_x_x_x___x_xxx();
			}
			____xxx_x_xx_x__x_x_x_x_();
		}
		
		/// <summary>
		/// The two placeholder strings are replaced with formatted ids only when a value derived
		/// from url matches a decoded name (ignoring case) and ____xx___x____xx__xxxx_x is set. Any
		/// other url comes back unchanged.
		/// </summary>
		private string ResolvePlaceholders(string url)
		{
			if (_x_xx_____x_xx_x__xxx_x.__x_x_xx__x__x_xxxx_(_x_xx_____x_xx_x__xxx_x._x__xx___xx_x______x___x(url)).Equals(Decode("oJLRE_,\"}9\u000E\u0005", ""), StringComparison.InvariantCultureIgnoreCase) && _x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x != null)
			{
				Guid? currentId = _x__x__x___x_x__xxxx_x.MainWindow._x_x___x_xx_xx_x_x_xxxxx;
				// Without a current id, Replace receives null and removes that placeholder.
				url = url.Replace(______xx__xx____xx_xxx_x, currentId.HasValue ? ___xxx____xxx_xxx_xx_xx._x___x__xx_xx_x_____x__x(currentId.GetValueOrDefault()) : null);
				url = url.Replace(_xx__xx_x_x__xx_x_x_x, ___xxx____xxx_xxx_xx_xx._x___x__xx_xx_x_____x__x(_x__x__x___x_x__xxxx_x.____xx___x____xx__xxxx_x.___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx));
			}
			return url;
		}
		
		public readonly static string _xx__xx_x_x__xx_x_x_x = Decode("", "1ë\u0005\u0094");
		
		protected override void OnBoundsChanged()
		{
			____xxx_x_xx_x__x_x_x_x_();
		}
		
		/// <summary>
		/// Example: with bounds 400 high and the toolbar visible, the toolbar gets the top 28 and
		/// the native widget the remaining 372. With the toolbar hidden, the widget takes all 400.
		/// </summary>
		public void ____xxx_x_xx_x__x_x_x_x_()
		{
			Rectangle bounds = base.Bounds;
			if (toolbar.Visible)
			{
				bounds.Height = toolbar.HeightRequest;
				base.SetChildBounds(toolbar, bounds);
				bounds.Top = bounds.Bottom;
				bounds.Bottom = base.Bounds.Bottom;
			}
			if (nativeWidget != null)
				base.SetChildBounds(nativeWidget, bounds);
		}
		
		/// <summary>
		/// Copies the view's address into the entry and enables backButton and forwardButton from
		/// two view flags. It dereferences webView, so its event callers check for null first.
		/// </summary>
		public void __x__x_xxx__x____xx_xx()
		{
			urlEntry.Text = webView.__x_xxx_xxx__xxxx_x_xx;
			backButton.Sensitive = webView._xxxx____xx_x__xx__xx__;
			forwardButton.Sensitive = webView.__x_xxxx_x_x____x__xx_xx;
		}
		
		/// <summary>
		/// Returns null when the text is not absolute even after the second TryCreate with a prefix
		/// added in front. The key handler relies on that null to restore the entry.
		/// </summary>
		public Uri _x_x__xx____x__xx__x_x(string text)
		{
			Uri uri = null;
			if (!Uri.TryCreate(text, UriKind.Absolute, out uri))
			{
				Uri.TryCreate(Decode("", "") + text, UriKind.Absolute, out uri);
			}
			return uri;
		}
		
		/// <summary>
		/// Chooses iconView's image from a blob tied to the current address. If the first path
		/// exists, the file is loaded, and a failed load calls __xxx___xx___x_xx_x_x_xx on the blob
		/// store for that blob. If neither path exists and download is true, a background task
		/// calls the fetch method and then reruns this on the UI thread with download false, so
		/// each call chain starts at most one fetch.
		/// </summary>
		public void __x_x_xx_x_x_x___x_xxx(bool download = true)
		{
			if (webView == null)
				return;
			ICoreBlobStore blobStore = __x____x__x_xx_xxxx_xxx._xxxxx__xx_x___x_xxx__x_._x__x_xxxxx___x_x__xx_xx<ICoreBlobStore>();
			// With no blob id for the address, the current icon is left as it is.
			string blobId = _x_xx_____x_xx_x__xxx_x._x__xx___xx_x______x___x(webView.__x_xxx_xxx__xxxx_x_xx);
			if (blobId == null)
				return;
			string filePath = __x____x__x_xx_xxxx_xxx._xx__xxx_x__x_xxx_x___xx.__xx_____x_xx_x__xxx_x_(blobId);
			if (System.IO.File.Exists(filePath))
			{
				if (!_x____xx_x_x_x_xxx_xxx_x(filePath))
				{
					blobStore.__xxx___xx___x_xx_x_x_xx(blobId);
				}
			}
			else
			{
				filePath = __x____x__x_xx_xxxx_xxx._xx__xxx_x__x_xxx_x___xx.___x_x_xxxxxx_x__x__xxxx(blobId);
				if (!System.IO.File.Exists(filePath))
				{
					if (download)
					{						
						____xxx_xx_____xx.EnableExceptionLogging(Task.Run(() => 
						{
							__x____x__x_xx_xxxx_xxx._xxxxx__xx_x___x_xxx__x_._x__x_xxxxx___x_x__xx_xx<_x_x____xx_x_x__x_x_xxx>()._x_xxx___x___xxx__xx___x(blobId, null);
							Application.Invoke(() => __x_x_xx_x_x_x___x_xxx(false), true);
						}));
					}
				}
			}
		}
		
		/// <summary>
		/// Loads the image at path into iconView at IconSize. On any exception it logs the path and
		/// message, puts the default icon back and returns false.
		/// </summary>
		public bool _x____xx_x_x_x_xxx_xxx_x(string path)
		{
			try
			{
				iconView.Image = __x____x__x_xx_xxxx_xxx._x_x_xxxxxxxx__x__x_x_x.___xxxxx_xx_xxxxx_x_x_(path, -1, -1).WithSize((double)IconSize);
				return true;
			}
			catch (Exception ex)
			{
				Logger.____xx_x_x_______xx_xxx(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("\u0094\u00A0¼\u0083\u009D\u0080\u0092ld1{~SJ\\Ob>8>2\0L\u001F\u0015àìæøú\u0084ÂßØ§¢î®ì\u009EÐÑØ\"|?h>", ""), path, ex.Message));
				iconView.Image = defaultIcon.WithSize((double)IconSize);
				return false;
			}
		}
		
		/// <summary>
		/// Current address of the web view, or null when no view exists.
		/// </summary>
		public string ___xxx___xxxx_x_x_____
		{
			get {
				if (webView != null)
					return webView.__x_xxx_xxx__xxxx_x_xx;
				return null;
			}
		}
		
		/// <summary>
		/// Teardown used by Dispose and before each new view. Afterwards both fields are null, so a
		/// repeated call does nothing. The native widget is removed only if it is still among
		/// Children, and it is disposed in either case.
		/// </summary>
		public void _xxx_xxxx__x__xx_x____()
		{
			if (webView != null)
			{
				webView.__x_____x______x__();
				webView = null;
			}
			if (nativeWidget != null)
			{
				if (Children.ToList().Contains(nativeWidget))
					RemoveChild(nativeWidget);
				nativeWidget.Dispose();
				nativeWidget = null;
			}
		}
		
		/// <summary>
		/// Reports whether the toolbar is shown, as set by showToolbar on the last load.
		/// </summary>
		public bool _xxxx_____x__xx_xx____xx
		{
			get {
				return toolbar.Visible;
			}
		}
	}
}
