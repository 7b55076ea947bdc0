/*
 * Hosts an embedded web view under an optional toolbar with back, forward and reload buttons, a
 * draggable icon and an address entry. The constructor builds only the toolbar. LoadUrl disposes
 * any previous web view, creates a fresh one, wires its navigation events, prepares the URL and
 * loads it. Events are posted to the UI loop with Application.Invoke, where UpdateNavigation
 * refreshes the address and buttons and UpdateIcon reloads the icon. The icon comes from files
 * keyed by the URL, with a background download and one retry. LayoutChildren splits the bounds
 * between toolbar and web view whenever the bounds change.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio.___xxxx____x___x___xx_x_;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._x_xxx____x___x__x_____;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public class WebViewBox : Canvas
    {
        private static readonly _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log = _x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(nameof(WebViewBox));

        private static readonly string BackIcon = NetworkUtils._xx_x_xxxxx___xx_xxx("Ð\u009AÕÛÊ×ÙÖÔÑÎØ");
        
        private const int IconSize = 20;
        private HBox _toolbar;
        private IAttachmentWebView _webView;
        private Widget _webViewWidget;
        private ____x__x_xxxx____xx_xx__ _backButton;
        private ____x__x_xxxx____xx_xx__ _forwardButton;
        private Canvas _dragHandle;
        private ImageView _iconView;
        private TextEntry _addressEntry;

        /// <summary>
        /// The default icon, resized to 20, is restored on every LoadUrl and whenever an icon file
        /// fails to load.
        /// </summary>
        private readonly Image _defaultIcon = Image.FromResource(DecodeString("#\u0016àÎáûÈÆ\u0081òØ·\u00A0¦¶\u0090É§\u0098\u009Dcna7aCJtH7+202\u0003\u0003\0UÕìò¹îËË", ",´u!&\u009Cè")).WithSize(20);

        public WebViewBox()
        {
            _toolbar = new HBox
            {
                Margin = 10,
                Spacing = 0,
                BackgroundColor = ___xxx__x___x___x_xx_._x___xx_xxx__x____x_x__,
                HeightRequest = 28
            };

            _backButton = CreateButton(BackIcon, NetworkUtils._xx_x_xxxxx___xx_xxx("ãàáâßäãáÞàß"));
            _backButton.MarginLeft = 2;
            // These button handlers use _webView without a null check, so they rely on LoadUrl
            // having created it before the toolbar is used.
            _backButton.____xx______xxxx_xx_ += delegate
            {
                _webView.GoBack();
            };
            _toolbar.PackStart(_backButton);

            _forwardButton = CreateButton(ForwardIcon, DecodeString("¨\u0083\u0097wtkg2eECO^4)", "AÉ\u0010Ï·}È"));
            _forwardButton.____xx______xxxx_xx_ += delegate
            {
                _webView.GoForward();
            };
            _toolbar.PackStart(_forwardButton);

            ____x__x_xxxx____xx_xx__ reloadButton = CreateButton(ReloadIcon, NetworkUtils._xx_x_xxxxx___xx_xxx("ßÞÛÜÜÑÖÙà"));
            reloadButton.____xx______xxxx_xx_ += delegate
            {
                _webView.Reload();
            };
            _toolbar.PackStart(reloadButton);

            // The outer box expands to fill the toolbar width left after the buttons. The inner
            // box sits inside it with a 1-pixel margin, so the outer background shows as a thin
            // edge around the icon and address entry.
            HBox hBox = new HBox
            {
                BackgroundColor = ___xxx__x___x___x_xx_.________xx__x_x_xxx_x,
                VerticalPlacement = WidgetPlacement.Center
            };
            _toolbar.PackStart(hBox, expand: true);

            HBox hBox2 = new HBox
            {
                Margin = 1,
                BackgroundColor = ___xxx__x___x___x_xx_.____x_x__x_xx___xx_x____
            };
            hBox.PackStart(hBox2, expand: true);
            
            _dragHandle = new Canvas
            {
                WidthRequest = 20,
                HeightRequest = 20,
                MarginLeft = 2,
                MarginTop = 2,
                MarginBottom = 2,
                MarginRight = 0
            };
            // The icon view sits inside the drag handle, so the page icon doubles as the thing the
            // user drags.
            _iconView = new ImageView(_defaultIcon);
            _dragHandle.AddChild(_iconView);

            ((Widget)_dragHandle).ButtonPressed += delegate(object sender, ButtonEventArgs e)
            {
                // The press is marked handled before the URL check, so it is consumed even when
                // there is no URL to drag.
                e.Handled = true;
                if (_webView.Url != null)
                {
                    DragOperation dragOperation = ((Widget)_dragHandle).CreateDragOperation();
                    dragOperation.Data.AddValue(_webView.Url);
                    // The hotspot is half the image size, which centres the drag image on the
                    // pointer; a 20x20 icon gives (10, 10).
                    dragOperation.SetDragImage(_iconView.Image, (double)_iconView.Image.Width / 2.0, (double)_iconView.Image.Height / 2.0);
                    dragOperation.AllowedActions = DragDropAction.All;
                    dragOperation.Start();
                }
            };

            hBox2.PackStart(_dragHandle);
            
            _addressEntry = new _x_xx_xxxx___x_xxx___xxx
            {
                ShowFrame = false,
                VerticalPlacement = WidgetPlacement.Center,
                MarginRight = 4,
            };
            ((Widget)_addressEntry).KeyReleased += delegate(object sender, KeyEventArgs e)
            {
                // Enter commits the address. Text that ParseUri cannot turn into a URI is replaced
                // by the web view's current URL, which discards the edit.
                if (e.Key == Key.Return || e.Key == Key.KeypadEnter)
                {
                    Uri uri = ParseUri(_addressEntry.Text);
                    if (uri != null)
                    {
                        _webView.Url = uri.AbsoluteUri;
                    }
                    else
                    {
                        _addressEntry.Text = _webView.Url;
                    }
                }
            };
            ((Widget)_addressEntry).GotFocus += delegate
            {
                // On focus, the whole text is selected so that typing replaces the address. The
                // selection is made in a callback handed to the helper with 150, and the callback
                // returns false.
                _x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(150, delegate
                {
                    _addressEntry.SelectionStart = 0;
                    _addressEntry.SelectionLength = _addressEntry.Text.Length;
                    return false;
                });
            };

            hBox2.MarginRight = 2;
            hBox2.PackStart(_addressEntry, expand: true);
            
            // Only the toolbar is added here. LoadUrl adds the web view widget, and LayoutChildren
            // places both children by hand.
            AddChild(_toolbar);
        }

        /// <summary>
        /// The web view is released before base disposal, so its widget has already been removed
        /// from the children when the canvas disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            DisposeWebView();
            base.Dispose(disposing);
        }
        
        public void LoadUrl(
            string url, 
            bool showToolbar,
            _xx________xx_x_xxxx_x_ holder)
        {
            // Text that the first check rejects and that is not an existing file is rewritten
            // through the helper. The catch block below uses the same helper as a fallback.
            if (!__x_x_x__xx_____xxxx_x_x.__xx_xxx_x_______xx_(url, false) && 
                !File.Exists(url))
            {
                url = __x_x_x__xx_____xxxx_x_x._x_x__x_xxx_x_xxx_x_xx_x(url);
            }

            // The entry shows the URL before any file prefix or placeholder expansion is applied.
            if (_addressEntry != null)
                _addressEntry.Text = url;

            _toolbar.Visible = showToolbar;

            _iconView.Image = _defaultIcon.WithSize(20);

            // Every call tears down the previous web view and creates a new one rather than
            // reusing it.
            DisposeWebView();

            _webView = _x_xxx____x___x__x_____x.WindowManager._xx___x___x_xx__x___xx(
                holder,
                null);
            _webViewWidget = Toolkit.CurrentEngine.WrapWidget(_webView) as Widget;
            
            base.AddChild(_webViewWidget);
            
            // Posted handlers recheck _webView because DisposeWebView may set it to null before
            // the posted delegate runs. The field is read at run time, so a later LoadUrl's web
            // view is the one updated.
            _webView._x___xxxx_xxxxxx__xx_ += delegate
            {
                Application.Invoke(delegate
                {
                    if (_webView != null)
                        UpdateNavigation();
                });
            };
            // This event also refreshes the icon, but only while the toolbar, the only place the
            // icon shows, is visible.
            _webView._x_x___x_xxxxxxx__x_xx_x += delegate
            {
                Application.Invoke(delegate
                {
                    if (_webView != null)
                    {
                        UpdateNavigation();
                        if (_toolbar.Visible)
                            UpdateIcon();
                    }
                });
            };
            
            // An existing local path gets a fixed prefix prepended before it reaches the web view.
            if (File.Exists(url))
                url = DecodeString("BB^\\zha", "ÉOFÄ¬ÐÊ") + url;

            url = ExpandUrlPlaceholders(url);

            // If setting the URL throws, one retry is made with the rewritten URL, and only when
            // rewriting changed it. Otherwise the exception is dropped. An exception from the
            // retry is not caught.
            try
            {
                _webView.Url = url;
            }
            catch (Exception)
            {
                var szUri = __x_x_x__xx_____xxxx_x_x._x_x__x_xxx_x_xxx_x_xx_x(url);
                if (szUri != url)
                {
                    url = szUri;
                    _webView.Url = url;
                }
            }

            if (showToolbar)
                UpdateIcon();
            
            // Layout runs at once because a new child widget was just added.
            LayoutChildren();
        }

        private string ExpandUrlPlaceholders(string url)
        {
            // Expansion happens only when a value derived from the URL through two helpers equals
            // a fixed string, ignoring case, and the static value is non-null.
            if (__x_x_x__xx_____xxxx_x_x._____x_x___x_x___x___xx_(__x_x_x__xx_____xxxx_x_x._x_xxxxxxx_x_x_x_____xxx(url))
                .Equals(DecodeString("ëÎÈÖÉ£\u00A0¾ù½\u008A\u0081", "C¢¯\nýV%0T}\u008A"), StringComparison.InvariantCultureIgnoreCase) && 
                    _xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x != null)
            {
                Guid? guid = _xx_x___xxx__x_x_x_xx_x_.Current.__xx_xx_x__x_xxx_x_xx__;
                // When the current value has no GUID, Replace gets null as the new value, which
                // removes the placeholder from the URL.
                url = url.Replace(GuidPlaceholder, guid.HasValue ? GuidHelpers.ToShortGuid(guid.Value) : null);
                url = url.Replace(IdPlaceholder, GuidHelpers.ToShortGuid(((___x__x_x____xxxx__x_xxx)_xx_x___xxx__x_x_x_xx_x_.___x_x___x__xx_x____x_x).Brain.Id));
            }
            return url;
        }
	    
	    /// <summary>
	    /// Layout is recomputed whenever the bounds change.
	    /// </summary>
	    protected override void OnBoundsChanged() => LayoutChildren();

	    /// <summary>
	    /// A visible toolbar takes a strip of its HeightRequest at the top, and the web view gets
	    /// the rest. For bounds 400 high and a toolbar of 28, the web view starts 28 down and is
	    /// 372 high. With the toolbar hidden, the web view gets the full bounds.
	    /// </summary>
	    public void LayoutChildren()
	    {
		    Rectangle bounds = base.Bounds;
		    if (_toolbar.Visible)

		    {
			    bounds.Height = _toolbar.HeightRequest;

			    __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(this, _toolbar, bounds);

			    bounds.Top = bounds.Bottom;
			    bounds.Bottom = base.Bounds.Bottom;
		    }

		    if (_webViewWidget != null)
		    {
			    __xxxx__xx____x_x_x____x.___x___x_x__xxx___x_x_xx(this, _webViewWidget, bounds);
		    }
        }

	    private static ____x__x_xxxx____xx_xx__ CreateButton(string iconName, string tooltip)
        {
	    	// Buttons are 24x24 and vertically centred. Their tooltip text is looked up through
	    	// the helper with 0 and false.
	    	return new ____x__x_xxxx____xx_xx__(iconName, null)
            {
                TooltipText = _x___x_xx____xxx_x_xxx__.GetText(tooltip, 0, false),
                WidthRequest = 24,
                HeightRequest = 24,
                VerticalPlacement = WidgetPlacement.Center
	        };
        }

        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void UpdateNavigation()
        {
            // The address entry and the enabled state of back and forward follow the web view
            // after each navigation event.
            _addressEntry.Text = _webView.Url;
            _backButton.Sensitive = _webView.CanGoBack;
            _forwardButton.Sensitive = _webView.CanGoForward;
        }
        public Uri ParseUri(string text)
        {
	        Uri uri = null;
            // If the text is not an absolute URI, a second parse tries it with a fixed prefix in
            // front. Null is returned when both parses fail.
            if (!Uri.TryCreate(text, UriKind.Absolute, out uri))
	        {
                Uri.TryCreate(NetworkUtils._xx_x_xxxxx___xx_xxx("²ÿ\u0011ø¥\u009DÛ¤®®¬") + text, UriKind.Absolute, out uri);
	        }
            return uri;
        }

        public void UpdateIcon(bool download = true)
        {
            // No icon work happens without a web view or when no blob id can be derived from its
            // URL.
            if (_webView == null)
                return;
            var blobStore = _x_xxx____x___x__x_____x.__xxxxx____x____xx___xx.____x__xxxx_xx_xx_xxxx<_xxxxxx__x_xxxxx__xxx__._x___x__x_x__xx_____x___.ICoreBlobStore>();
            var blobId = __x_x_x__xx_____xxxx_x_x._x_xxxxxxx_x_x_x_____xxx(_webView.Url);
            if (blobId == null)
                return;

            var file = _x_xxx____x___x__x_____x._____x__xxx___x__x___xx._xx_xxxxx_x____x_x_xx_x(blobId);
            // If the first file exists but cannot be loaded, the blob store is called with the id.
            // When only the second path exists, nothing is loaded.
            if (File.Exists(file))
            {
                if (!TryLoadIcon(file))
                    blobStore._xxxx__xx__xxxx_xxxx__xx(blobId);
            }
            else
            {
                file = _x_xxx____x___x__x_____x._____x__xxx___x__x___xx._x_xx____xx__xxx__xxx_(blobId);
                if (!File.Exists(file))
                {
                    // When neither file exists, a background task fetches the blob and then posts
                    // UpdateIcon(false). The retry therefore checks the files once more without
                    // starting another download, which keeps the cycle from repeating.
                    if (download)
                        _xx_xx_x_x_______xx__x_.EnableExceptionLogging(Task.Run(delegate
                        {
                            _x_xxx____x___x__x_____x.__xxxxx____x____xx___xx
                                .____x__xxxx_xx_xx_xxxx<_x__x__xxx_xxxxxx_xxx__x>().
                                    _x__x_xxxxxxx_xx_x_xx__(blobId, null);
                            Application.Invoke(delegate
                            {
                                UpdateIcon(false);
                            });
                        }));
                }
            }
        }
        public bool TryLoadIcon(string path)
        {
            try
            {
                // The loaded image is scaled to 20 to match the default icon.
                _iconView.Image = _x_xxx____x___x__x_____x._x_x_xx____x____xx_.___xx__xx_x____xxx_xxx(path, -1, -1).WithSize(20);
                return true;
            }
            catch (Exception ex)
            {
                // On failure, the path and the exception message are logged, and the default icon
                // is put back.
                Log.___x_x_x___xx_x_xxx___x_(_x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(NetworkUtils._xx_x_xxxxx___xx_xxx("è½¶©­©­ª¡ª³wᣠ¤¥¦yÏàà¬ÙëÀÞ¤=¼ë¨çùëÃà¸Ë·¯Ý¾ï¼Ç¥Û†çä\u0086Ú\u0087à~l?nc?c|jwcocr?bfAÜêÖãðÙÙá°Å´Ð½º·§¯¶ÏÑÑÐÍÓÕ°½ÕÏÚÔÕÓÜäæä±\u009bÒ×Ò©ÓÖÓ¬Í«ª»ÇÇ«ÛðÞùÔ»¢¤_"), new object[] { path, ex.Message }), 267);
                _iconView.Image = _defaultIcon.WithSize(20);
                return false;
            }
        }

        public void DisposeWebView()
        {
            // Calling this again finds both fields null and does nothing.
            if (_webView != null)
            {
                _webView._xx____x__xx__x__xxx__();
                _webView = null;
            }
            if (_webViewWidget != null)
            {
                // The widget is removed only if it is still a child, then disposed either way.
                if (Children.ToList().Contains(_webViewWidget))
                    base.RemoveChild(_webViewWidget);
                _webViewWidget.Dispose();
                _webViewWidget = null;
            }
        }

        public string CurrentUrl
        {
            get
            {
                // Returns null when no web view has been loaded or after it was disposed.
                if (_webView != null)
                {
                    return _webView.Url;
                }
                return null;
            }
        }

        public bool IsToolbarVisible => _toolbar.Visible;

        /// <summary>
        /// This placeholder and IdPlaceholder are the tokens ExpandUrlPlaceholders replaces with
        /// short GUID strings.
        /// </summary>
        public static readonly string GuidPlaceholder = NetworkUtils._xx_x_xxxxx___xx_xxx("°Ýå¬Ð\u0004\u0000Ä½À");

        private static readonly string ForwardIcon = NetworkUtils._xx_x_xxxxx___xx_xxx("ÇÌÉ¾ÊÔÚÑÔ¨ÂÏøÊÑðÂÑÚÊÒÍÎË¨¸¢µê\u008düïóôô§¡ð\u0085}Òå\u0007?+9Ã¥«¶Õ¨¨Õ¡°±È");
        private static readonly string ReloadIcon = DecodeString("\u000F\n\u000C2\u0005\u001Fìâ½ÞÄÛÄÂÒ´å\u009B´\u0081\u0080\u008B\u0086ÒFy}nSB\\aS,&39-H?\u0011\u0017íèô¹îËË", "");
        public static readonly string IdPlaceholder = NetworkUtils._xx_x_xxxxx___xx_xxx("²íØ±Æ¬\u00A0¿Æýï÷ó»ü\u0086â´¸ö¹ô½ÆªÓûÖ\u001Dø¢ÑÃîû\u009B¬æ£øûðÒ¨Ë×ÞÎÏ¡¤\u009E¥£®ö©ÚþýÕ¾»°¼¼¶ÂÆï¥Üñï¤õÿó¨é\u008eí÷ð×%õ\u009F×óì¨ôÏ\u009C½·½÷óÞßâõäoîôù¨\tÅ§Ô\u0019æ\u0019ðõñÐî\u0093´ö¸´¶¸«½³¿®ª¬¼±¶¤§­¿æâç×Óýò²ûÑ\u0090þüíãÕµìúÈÜÃÔÍ«¯»¸ð³³¾Æ©·½ðýö");
    }
}
