using System;
using System.IO;
using System.Linq;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Attachments
{
    /// <summary>
    /// A panel that permits to set and edit links (for attachments).
    /// It also displays the containing webpage/file (if available).
    /// </summary>
    public class LinkDesignPanel : Canvas
    {
        #region ' Attributes '

        /// <summary>
        /// The size of the icon at the left of the URL entry field.
        /// It corresponds to the favicon, if available.
        /// </summary>
        private const int FaviconSize = 20;

        /// <summary>
        /// The container of the toolbar.
        /// </summary>
        private HBox urlBar;

        /// <summary>
        /// The current webview.
        /// </summary>
        private IAttachmentWebView webView;

        /// <summary>
        /// The webview, wrapped in an engine <see cref="Widget"/>.
        /// </summary>
        private Widget webViewWidget;

        /// <summary>
        /// The back button.
        /// </summary>
        private ToolbarButton backButton;

        /// <summary>
        /// The forward button.
        /// </summary>
        private ToolbarButton forwardButton;

        /// <summary>
        /// The container around the favicon image view.
        /// </summary>
        private Canvas faviconContainer;

        /// <summary>
        /// The favicon image view.
        /// </summary>
        private ImageView faviconView;

        /// <summary>
        /// The URL entry field.
        /// </summary>
        private TextEntry urlEntry;

        /// <summary>
        /// The logger of the panel.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("WelreLio.Desktop.__xx_xx_xx_xxxx__x_xxx.LinkDesignPanel", "5¯Åæ'rÞî\u0091\u0015ì~jZ"));

        /// <summary>
        /// The image of the Back button.
        /// </summary>
        private static readonly string BackImage = DecodeString("client_secret_3d5774c8-715d-447d-8dbc-443f1271258f", "¾\u0087¡Ùè.S\u009CÑ²ì");

        /// <summary>
        /// The image of the Forward button.
        /// </summary>
        private static readonly string ForwardImage = DecodeString("y\\^\0;1>0K(\u0016\têüàæ³íÆÓÞ¥´à\u0097®\u008C\u009D\u0082\u009DrSazpAKC\u0016y)?#:\u0010\r^\u0007\u0010â", "Ð¿KQæ\u0081¤û¡ï\u009B\u009Aû");

        private static readonly string ReservedImage = DecodeString("", "Ý\u001C\u009C¯´<½0");

        /// <summary>
        /// The image of the Refresh button.
        /// </summary>
        private static readonly string RefreshImage = DecodeString("ÝøòÜ×ÍÚÔï\u008Cª¥¶\u0090\u0084\u0082×HenqxW\u0005pK/0=0.7\u0005\u001E\u0014\u001DçÿºÉÇÅßÖÚë¼½½", "P\u008CãÈÂÎ+");

        /// <summary>
        /// The placeholder of the user id in a URL.
        /// </summary>
        public static readonly string GuidPlaceholder = DecodeString("\u008A\u0089°¯£§GRGQC", "ô(ãÔæ6");

        /// <summary>
        /// The placeholder of the access token in a URL.
        /// </summary>
        public static readonly string TokenPlaceholder = DecodeString(">*=74ÊÔÕÌéãñ", "1vÌìÓ\u0017ºìî");

        /// <summary>
        /// An empty image of 20x20.
        /// </summary>
        private Image emptyImage = Image.FromResource(DecodeString("\u0004?;'\u001E\u0012\u0013ï¦ËóîÏßÝÉî\u008E£´»\u0086\u0099ß¹dcOahBIYUZ(9z\u000C\u0007\u000B^\u0007\u0010â", "$ö.\u0007Ù/LÑ_")).WithSize(FaviconSize);

        #endregion

        #region ' Explicit constructors '

        /// <summary>
        /// Creates a basic link design panel.
        /// </summary>
        public LinkDesignPanel()
        {
            // Initialize the HBox container
            urlBar = new HBox()
            {
                Margin = 10,
                Spacing = 0,
                BackgroundColor = ThemeColors.ToolbarBackground,
                HeightRequest = 28,
            };

            // Initialize the back button
            backButton = CreateToolbarButton(BackImage, DecodeString("ZmIZG^0g\u00126=\u000E", ""));
            backButton.MarginLeft = 2;
            backButton.Clicked += delegate (object sender, EventArgs e)
            {
                webView.GoBack();
            };
            urlBar.PackStart(backButton);

            // Initialize the next/forward button
            forwardButton = CreateToolbarButton(ForwardImage, DecodeString("ÀûÿàíÀÞ\u009Dü®º¸·¯\u0080", "\"\u0094xS\u0095Çb-:ùÞ\u001C~"));
            forwardButton.Clicked += delegate (object sender, EventArgs e)
            {
                webView.GoForward();
            };
            urlBar.PackStart(forwardButton);

            // Initialize the refresh button
            var randomButton = CreateToolbarButton(RefreshImage, DecodeString("imgRefresh", "ÝyÉð\\ß\u0010"));
            randomButton.Clicked += delegate (object sender, EventArgs e)
            {
                webView.Reload();
            };
            urlBar.PackStart(randomButton);

            var xhBox1 = new HBox()
            {
                BackgroundColor = ThemeColors.UrlBorder,
                VerticalPlacement = WidgetPlacement.Center,
            };
            {
                urlBar.PackStart(xhBox1, true);
                var xhBox2 = new HBox()
                {
                    Margin = 1,
                    BackgroundColor = ThemeColors.UrlBackground,
                };
                {
                    xhBox1.PackStart(xhBox2, true);
                    // Define image
                    faviconContainer = new Canvas() // It acts like an invisible panel
                    {

                        WidthRequest = FaviconSize,
                        HeightRequest = FaviconSize,
                        MarginLeft = 2,
                        MarginTop = 2,
                        MarginBottom = 2,
                        MarginRight = 0,
                    };
                    faviconView = new ImageView(emptyImage);
                    faviconContainer.AddChild(faviconView);
                    faviconContainer.ButtonPressed += delegate (object sender, ButtonEventArgs e)
                    {
                        e.Handled = true;
                        if (webView.Url != null)
                        {
                            var dragOp = faviconContainer.CreateDragOperation();
                            dragOp.Data.AddValue(webView.Url);
                            dragOp.SetDragImage(faviconView.Image, faviconView.Image.Width / 2, faviconView.Image.Height / 2);
                            dragOp.AllowedActions = DragDropAction.All;
                            dragOp.Start();
                        }
                    };
                    xhBox2.PackStart(faviconContainer);
                    // Set the URL
                    urlEntry = new SearchTextEntry() // Same colors as the "Search entry field"
                    {
                        ShowFrame = false, // No border
                        VerticalPlacement = WidgetPlacement.Center,
                        MarginRight = 4,
                    };
                    urlEntry.KeyReleased += delegate (object sender, KeyEventArgs e)
                    {
                        // Enter
                        if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                        {
                            var uri = BuildUri(urlEntry.Text);
                            if (uri != null)
                            {
                                webView.Url = uri.AbsoluteUri;
                            }
                            else
                            {
                                urlEntry.Text = webView.Url;
                            }
                        }
                    };
                    urlEntry.GotFocus += delegate (object sender, EventArgs e)
                    {
                        // The GotFocus event can occurs at the same time as the construction of the URL bar, so after 150 ms, do:
                        UiTimer.Schedule(150, () =>
                        {
                            urlEntry.SelectionStart = 0;
                            urlEntry.SelectionLength = urlEntry.Text.Length;
                            return false;
                        });
                    };
                    xhBox2.MarginRight = 2;
                    xhBox2.PackStart(urlEntry, true);
                }
            }

            AddChild(urlBar);
        }

        #endregion

        #region ' Finalizer/Destructor /Dispose '

        protected override void Dispose(Boolean disposing)
        {
            // Free other state (managed objects)
            ReleaseWebView(); // Removes the handlers.

            base.Dispose(disposing);
        }

        #endregion

        #region ' Methods '

        /// <summary>
        /// Creates a button of the toolbar.
        /// </summary>
        private static ToolbarButton CreateToolbarButton(String image, String tooltipKey)
        {
            return new ToolbarButton(image, (String)null)
            {
                TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(tooltipKey, 0, false),
                WidthRequest = 24,
                HeightRequest = 24,
                VerticalPlacement = WidgetPlacement.Center,
            };
        }

        /// <summary>
        /// Decodes an encoded string.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (seed + i * 7) % 255);
            }

            return new string(array);
        }

        /// <summary>
        /// Sets the design of the element.
        /// </summary>
        public void SetDesign(String url, Boolean showUrlBar, WebViewMode mode)
        {
            if (!UrlUtils.IsValidUrl(url, false) && !File.Exists(url))
            {
                url = UrlUtils.EscapeUrl(url);
            }

            // Set the URL (visible after the next line)
            if (urlEntry != null) // Dispose check
            {
                urlEntry.Text = url;
            }
            // URL bar visible/invisible
            urlBar.Visible = showUrlBar;

            faviconView.Image = emptyImage.WithSize(FaviconSize);
            ReleaseWebView(); // Removes the handlers and prevent memory leaks

            webView = WelreLio.Platform.WebViewFactory.Create(mode, null);
            webViewWidget = Toolkit.CurrentEngine.WrapWidget(webView, NativeWidgetSizing.External, true);

            AddChild(webViewWidget);

            webView.Navigated += (sender, e) => Xwt.Application.Invoke(() =>
            {
                if (webView == null) return;
                RefreshNavigation();
            }, true);

            webView.Loaded += (sender, e) => Xwt.Application.Invoke(() =>
            {
                if (webView == null) return;
                RefreshNavigation();
                if (this.urlBar.Visible)//No need to refresh the favicon if the URL bar is closed
                {
                    // Update the favicon now that the page is loaded.
                    _ = 0;
                    UpdateFavicon(true);
                }
            }, true);

            // If we have a local address, use the file: prefix
            if (File.Exists(url))
            {
                url = DecodeString("file://", "") + url;
            }
            url = CompleteUrl(url);
            try
            {
                webView.Url = url;// Here, webView is not null.
            }
            catch (Exception) // Uri != Url (the Url must be escaped: "work & calendars" => "work%20&%20calendars")
            {
                if (UrlUtils.EscapeUrl(url) != url)
                {
                    url = UrlUtils.EscapeUrl(url);
                    webView.Url = url;// Here, webView is not null.
                }
            }

            // Side function: update the favicon every time the control is displayed.
            if (showUrlBar)
            {
                UpdateFavicon(true);
            }

            // Refresh
            LayoutChildren();
        }

        /// <summary>
        /// Fills the placeholders of the URL with the data of the current session.
        /// </summary>
        private String CompleteUrl(String url)
        {
            if (UrlUtils.GetHostName(UrlUtils.Normalize(url)).Equals(DecodeString("\u0081\u0094ai`xII\0VS.", "²íD\u0011{È+\u00AD?¿0"), StringComparison.InvariantCultureIgnoreCase) && AppState.Session != null)
            {
                Guid? userId = AppState.CurrentUser.Id;
                url = url.Replace(GuidPlaceholder, userId.HasValue ? StringUtils.ToUrlValue(userId.GetValueOrDefault()) : null);
                url = url.Replace(TokenPlaceholder, StringUtils.ToUrlValue(((WelreLio.Client.ClientSession)AppState.Session).Credentials.AccessToken));
            }

            return url;
        }

        /// <summary>
        /// Lays out the children when the bounds change.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            LayoutChildren();
        }

        /// <summary>
        /// Sets the bounds of the URL bar and of the web view.
        /// </summary>
        public void LayoutChildren()
        {
            Rectangle bounds = base.Bounds;

            // Set the bounds of the URL bar
            if (urlBar.Visible)
            {
                bounds.Height = urlBar.HeightRequest;

                LayoutHelper.SetChildBounds(this,
                    urlBar,
                    bounds);

                // Update the bounds of the other element
                bounds.Top = bounds.Bottom;
                bounds.Bottom = base.Bounds.Bottom;
            }

            if (webViewWidget != null) // Disposed control
            {
                LayoutHelper.SetChildBounds(this,
                    webViewWidget,
                    bounds);
            }
        }

        /// <summary>
        /// Updates the URL bar and the navigation buttons.
        /// </summary>
        public void RefreshNavigation()
        {
            // Update the URL that Back & Forward buttons can modify
            urlEntry.Text = webView.Url;

            // Update the back/foward buttons
            backButton.Sensitive = webView.CanGoBack;
            forwardButton.Sensitive = webView.CanGoForward;
        }

        /// <summary>
        /// Builds a <see cref="Uri"/> based on a text.
        /// </summary>
        public Uri BuildUri(String text)
        {
            Uri uri = null!;
            if (!Uri.TryCreate(text, UriKind.Absolute, out uri))
            {
#pragma warning disable CA1806 // Do not ignore method results
                Uri.TryCreate(DecodeString("ZM47tzs", "\u0091\u001C¯ÔÛÞ") + text, UriKind.Absolute, out uri);
#pragma warning restore CA1806 // Do not ignore method results
            }
            return uri;
        }

        /// <summary>
        /// Fetches the favicon for the current web page.
        /// </summary>
        public void UpdateFavicon(Boolean allowDownload = true)
        {
            if (webView == null) return; // Disposal check.

            var blobStore = WelreLio.Platform.ServiceLocator.Get<WelreLio.Core.Storage.ICoreBlobStore>();
            var url = UrlUtils.Normalize(webView.Url);
            if (url == null)
            {
                return;
            }
            String faviconPath = WelreLio.Platform.FaviconCache.GetCachedPath(url);

            if (File.Exists(faviconPath))
            {
                // Already viewed pages favicon, we don't check if outdated.
                if (!LoadFavicon(faviconPath))
                {
                    blobStore.InvalidateFavicon(url);
                }
            }
            else
            {
                faviconPath = WelreLio.Platform.FaviconCache.GetFallbackPath(url);
                if (File.Exists(faviconPath) == false)
                {
                    if (allowDownload)
                    {
                        TaskLogger.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() =>
                        {
                            WelreLio.Platform.ServiceLocator.Get<WelreLio.Client.FaviconService>().DownloadFavicon(url, (String)null);
                            Xwt.Application.Invoke(() => UpdateFavicon(false), true);
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the favicon for a particular web page.
        /// </summary>
        /// <returns>
        /// True: success.
        /// False: failure. A default image is set in that case.
        /// </returns>
        public Boolean LoadFavicon(String path)
        {
            try
            {
                faviconView.Image = WelreLio.Platform.ImageLoader.Load(path, -1, -1).WithSize(FaviconSize);
                return true;
            }
            catch (Exception ex) // Silently fail
            {
                Logger.Warning(WelreLio.Sys.Logging.MessageFormatter.Format(DecodeString("½xdkehJE_\u0018\\'833\u0016I\u0007\u001F\u0017éé³öÎÉËßÓ£ë»´\u0081\u0080\u008BÕ\u00874v(9\0\u0005U\u0004Aa", "\u0014Äé6°Û$ûÅ"), new object[] { path, ex.Message }), 276);
                faviconView.Image = emptyImage.WithSize(FaviconSize);
            }
            return false;
        }

        /// <summary>
        /// Releases the web view and removes it from the panel.
        /// </summary>
        public void ReleaseWebView()
        {
            // Remove and dispose the old web view.
            if (webView != null)
            {
                webView.Unload();
                webView = null;
            }
            if (webViewWidget != null)
            {
                if (Children.ToList().Contains(webViewWidget))
                {
                    RemoveChild(webViewWidget);
                }
                webViewWidget.Dispose();
                webViewWidget = null;
            }
        }

        /// <summary>
        /// The URL of the current web view.
        /// </summary>
        public String CurrentUrl
        {
            get
            {
                if (webView != null)
                {
                    return webView.Url;
                }
                return null!;
            }
        }

        /// <summary>
        /// Whether the URL bar is visible.
        /// </summary>
        public Boolean IsUrlBarVisible
        {
            get
            {
                return this.urlBar.Visible;
            }
        }

        #endregion
    }
}
