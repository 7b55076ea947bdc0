using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Common.Logging;
using WelreLio.Core.Storage;
using WelreLio.DesktopCore;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.DesktopUI
{
    /// <summary>
    /// LinkField provides a url/link control with a favicon indicator and other integrated features,
    /// including link correction and drag and drop.
    /// </summary>
    public class LinkField
        : Canvas
    {
        /// <summary>
        /// Default size of the favicon image.
        /// </summary>
        private const int IconSize = 20;
        /// <summary>
        /// Horizontal box containing the icons and link field
        /// </summary>
        HBox toolBox;

        /// <summary>
        /// The web view showing the link.
        /// </summary>
        IAttachmentWebView webView;
        /// <summary>
        /// Widget wrapping the current webView
        /// </summary>
        Widget webViewWidget;
        /// <summary>
        /// Button that navigates back.
        /// </summary>
        IconButton backButton;
        /// <summary>
        /// Button that navigates forward.
        /// </summary>
        IconButton forwardButton;

        /// <summary>
        /// Canvas allows the icon to be draggable.
        /// </summary>
        Canvas iconCanvas;
        /// <summary>
        /// Image showing the website's favicon
        /// </summary>
        ImageView faviconView;
        /// <summary>
        /// Text entry holding the link url.
        /// </summary>
        TextEntry urlEntry;
        /// <summary>
        /// Returns a custom button used in the link field
        /// </summary>
        /// <param name="iconName"></param>
        /// <param name="tooltip"></param>
        /// <returns></returns>
        static IconButton CreateIconButton(string iconName, string tooltip)
        {
            return new IconButton(iconName, null)
            {
                TooltipText = WelreLio.Core.Xlat.Str(tooltip, 0, false),
                WidthRequest = 24,
                HeightRequest = 24,
                VerticalPlacement = WidgetPlacement.Center,
            };
        }
        Image defaultFavicon = Image.FromResource(DecodeString("3\u0006\u0010>ñëøö±âÈÇÐ¶¦\u00A0ù\u0097\u0088\u008D\u0094\u009Fq'QszdXG[\" \"33\u0010E%\u001Câ©þûû", ""))
            .WithSize(IconSize);
        /// <summary>
        /// Returns a new LinkField, primarily used as a URL box.
        /// </summary>
        public LinkField()
        {

            toolBox = new HBox()
            {
                Margin = (WidgetSpacing)10,
                Spacing = 0,
                BackgroundColor = Palette.ToolbarBackground,
                HeightRequest = 28,
            };

            backButton = CreateIconButton(backIcon, DecodeString("7\u000Eìýâýí\u0088ïÕØ©", "\u0010UEÊªg"));
            backButton.MarginLeft = 2;
            backButton.Clicked += (sender, e) =>
            {
                webView.GoBack();

            };
            toolBox.PackStart(backButton);

            forwardButton = CreateIconButton(forwardIcon, DecodeString("", ""));
            forwardButton.Clicked += (sender, e) =>
            {
                webView.GoForward();

            };
            toolBox.PackStart(forwardButton);


            var reloadButton = CreateIconButton(reloadIcon, DecodeString("ºrhyfyQ\u0004c]Y4('3", "ÅWÒ\tçè)\u009Eä®"));
            reloadButton.Clicked += (sender, e) =>
            {
                webView.Reload();

            };
            toolBox.PackStart(reloadButton);

            var editingBox = new HBox
            {
                BackgroundColor = Palette.EditingBackground,
                VerticalPlacement = WidgetPlacement.Center
            };
            toolBox.PackStart(editingBox, true);

            //the box lists the icon image and the text box for the link field
            var favBox = new HBox { Margin = 1, BackgroundColor = Palette.FieldBackground };
            editingBox.PackStart(favBox, true);

            //create icon drag image
            iconCanvas = new Canvas()
            {
                WidthRequest = IconSize,
                HeightRequest = IconSize,
                MarginLeft = 2,
                MarginTop = 2,
                MarginBottom =2,
                MarginRight = 0,
            };
            faviconView = new ImageView(defaultFavicon);
            iconCanvas.AddChild(faviconView);

            iconCanvas.ButtonPressed += (sender, e) =>
            {
                e.Handled = true;
                if (webView.Url != null)
                {
                    var dragOperation = iconCanvas.CreateDragOperation();
                    dragOperation.Data.AddValue(webView.Url);
                    dragOperation.SetDragImage(faviconView.Image, faviconView.Image.Width / 2, faviconView.Image.Height / 2);
                    dragOperation.AllowedActions = DragDropAction.Copy | DragDropAction.Move | DragDropAction.Link;
                    dragOperation.Start();
                }
            };
            favBox.PackStart(iconCanvas);

            //textbox where the user enters the link url, and shows the website fetched by the browser.
            urlEntry = new LinkEntry
            {
                ShowFrame =false,
                VerticalPlacement = WidgetPlacement.Center,
                MarginRight = 4,
            };

            urlEntry.KeyReleased += (sender, e) =>
            {
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                {
                    var uri =ToAbsoluteUri(urlEntry.Text);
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
            urlEntry.GotFocus += (sender, e) =>
            {
                //this is a hack to get xwt to scroll the text right after the textentry is created and gets focus by default.
                UiTimer.Timeout(150, () =>
                {
                    urlEntry.SelectionStart = 0;
                    urlEntry.SelectionLength = urlEntry.Text.Length;
                    return false;
                });
            };
            favBox.MarginRight = 2;
            favBox.PackStart(urlEntry,true);

            AddChild(toolBox);
        }

        protected override void Dispose(bool disposing)
        {
            ShutdownWebView();
            base.Dispose(disposing);
        }


        public void Load(string url, bool showToolbar, WebViewMode mode)
        {

            if (!UrlUtil.IsUrl(url, false) && !File.Exists(url))
            {
                url = UrlUtil.FixUrl(url);

            }

            if (urlEntry != null)
                urlEntry.Text = url;

            toolBox.Visible = showToolbar;

            faviconView.Image = defaultFavicon.WithSize(IconSize);


            ShutdownWebView();
            webView = Services.WebViewFactory.Create(mode, null);
            webViewWidget = Xwt.Toolkit.CurrentEngine.WrapWidget(webView, NativeWidgetSizing.External);
            AddChild(webViewWidget);
            webView.NavigationChanged += (sender, e) => Xwt.Application.Invoke(() =>
            {
                if (webView == null) return;
                UpdateFromWebView();
            });

            webView.LoadFinished += (sender, e) => Xwt.Application.Invoke(() =>
            {
                if (webView == null) return;
                UpdateFromWebView();
                if (toolBox.Visible)
                {
                    UpdateFavicon();
                }
            });


            if (File.Exists(url))
            {
                url = DecodeString("jzvD\u0012\0\u0019", "") + url;
            }
            url = ResolveBrainLink(url);

            try
            {
                webView.Url = url;
            }
            catch (Exception)
            {
                //fix the link if it fails
                if (UrlUtil.FixUrl(url) != url)
                {
                    url = UrlUtil.FixUrl(url);
                   webView.Url = url;
                }
            }
            if (showToolbar)
            {
                UpdateFavicon();
            }
            LayoutChildren();
        }

        string ResolveBrainLink(string link)
        {

            if (
                UrlUtil.GetScheme(
                   UrlUtil.Normalize(
                       link)
                   ).Equals(
                       DecodeString("^Y]]4,=5L\n\u001F\u001A", ""), StringComparison.InvariantCultureIgnoreCase))
            {
                //transform the link into a token path relative link that is current for its database

                //replace the path for this database in the url
                if (BrainSession.CurrentBrain != null)
                {
                    var brainId = BrainSession.Settings.BrainId;
                    link = link.Replace(
                        BrainIdToken,
                        brainId.HasValue ? IdFormat.ToShortString(brainId.Value) : null);


                    //replace the prefix for this database
                    link = link.Replace(
                        HomeIdToken,
                        IdFormat.ToShortString(
                        ((Brain)BrainSession.CurrentBrain).Header.HomeId));

                }
            }

            return link;
        }

        protected override void OnBoundsChanged()
        {
            LayoutChildren();
        }
        public void LayoutChildren()
        {
            var bounds = Bounds;

            if (toolBox.Visible)
            {
                bounds.Height = toolBox.HeightRequest;

                LayoutHelper.SetChildBounds(
                    this,
                    toolBox,
                    bounds);

                bounds.Top = bounds.Bottom;
                bounds.Bottom = Bounds.Bottom;
            }

            if (webViewWidget != null)
            {
                LayoutHelper.SetChildBounds(
                this,
                webViewWidget,
                bounds);
            }
        }

        /// <summary>
        /// Sync the link text and navigation buttons to the web view.
        /// </summary>
        public void UpdateFromWebView()
        {
            urlEntry.Text = webView.Url;
            backButton.Sensitive = webView.CanGoBack;
            forwardButton.Sensitive = webView.CanGoForward;
        }


        public Uri ToAbsoluteUri(string text)
        {
            Uri uri = null;
            if (!Uri.TryCreate(text, UriKind.Absolute, out uri))
            {

                Uri.TryCreate(DecodeString("", "}\u009EI&u¼\u0090X\u00AD") + text, UriKind.Absolute, out uri);
            }
            return uri;
        }

        public void UpdateFavicon(bool allowFetch = true)
        {
            if (webView == null)
                return;

            var blobStore = Services.Locator.Get<ICoreBlobStore>();

            var inUrl = UrlUtil.Normalize(webView.Url);
            if (inUrl == null)
                return;
            var f = Services.FaviconCache.GetCachedPath(inUrl);
            if (File.Exists(f))
            {
                // already hit this at least once
                if (!TryLoadFavicon(f))
                {
                    blobStore.Delete(inUrl);
                    return;
                }
            }
            else
            {
                f = Services.FaviconCache.GetFailedPath(inUrl);
                if (!File.Exists(f))
                {
                    if (allowFetch)
                    {
                        // only try to get it once.
                        TaskUtil.EnableExceptionLogging(Task.Run(() =>
                        {
                            var fetcher = Services.Locator.Get<WelreLio.DesktopCore.FaviconFetcher>();
                            fetcher.Fetch(inUrl, null);

                            Application.Invoke(() =>
                            {
                                //then try to get the image again...
                                UpdateFavicon(false);

                            });
                        }));
                    }
                }
            }
        }


        public bool TryLoadFavicon(string path)
        {
            try
            {
                faviconView.Image = Services.ImageLoader.Load(
                   path, -1, -1).WithSize(IconSize);
                return true;
            }
            catch (Exception ex)
            {
                log.Error(LogText.Format(
                    DecodeString("\u001C\u0018\u0004\u000B\u0005\u0008êåÿ¸üÇØÓÓ¶é§¿·\u0089\u0089Ó\u0096mht~pB\u000CZW /*v&T\u0016HY\u00A0¥õ¤á\u0081",
                                                    "\u008BS¡Øé"), path, ex.Message));
                faviconView.Image = defaultFavicon.WithSize(IconSize);
                return false;
            }

        }

        /// <summary>
        /// Shutdown the web view and remove its widget
        /// </summary>
        public void ShutdownWebView()
        {
            if (webView != null)
            {
                webView.Close();
                webView = null;
            }

            if (webViewWidget != null)
            {
                if (Children.Contains(webViewWidget))
                    RemoveChild(webViewWidget);
                webViewWidget.Dispose();
                webViewWidget = null;
            }

        }



        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] =
                    (char)(chars[i] ^
                    ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }

        /// <summary>
        /// The url shown by the web view, or null.
        /// </summary>
        public string CurrentUrl
        {
            get
            {
                if (webView != null)
                    return webView.Url;
                return null;
            }
        }

        /// <summary>
        /// Whether the toolbar is shown.
        /// </summary>
        public bool IsToolbarVisible
        {
            get { return toolBox.Visible; }
        }

        /// <summary>
        /// Used to log about errors loading favicons
        /// </summary>
        static readonly ILogger log = LogManager.GetLogger(DecodeString("!\u0014æÈãùöÈ\u0083ðÞ±¢¤¸®Ë®\u0081\u009BkgGr|g^\\M2-=", ""));

        /// <summary>
        /// Icon of the back button
        /// </summary>
        static readonly string backIcon = DecodeString("©miQh@AA\u0018y!89-\u000F\u0017@<\u0011âíôë±äßÛÌ±¬¢\u0083±\u008A\u0080\u0091\u009Bp'Rv}N\u0002CT&", "");

        /// <summary>
        /// Icon of the forward button
        /// </summary>
        static readonly string forwardIcon = DecodeString(".éíÍäüÍÅ\u009Cý¥´¥¡³\u0093Ä¸\u0095a`kf2aX^OL#?\04\r\u0005\u0012\u0016\u000C«ÊüèÖÉÝÒ\u0093´¥µ", "@dõßÎ\u001Cl¨î~");

        static readonly string reservedText = DecodeString("ðÃ×û²¦§»ò§\u008F\u0082\u0093th~;UNKV]Lh\u000F&4\u0015\u001A\u0015\u0005*êãÿøÀÚ\u0081ùÍ¡¥ü©\u008E\u0080", "ÄéÕ ×\u0086");

        /// <summary>
        /// Icon of the reload button
        /// </summary>
        static readonly string reloadIcon = DecodeString("", "ìÁB=º\u0086");

        /// <summary>
        /// Token in links replaced by the id of the open database
        /// </summary>
        public static readonly string BrainIdToken = DecodeString("\u0088\u008B¶©¡¥E\\YSA", "íýuvl\u009BçÒ3·ù.\u001E\u001B");

        /// <summary>
        /// Token in links replaced by the home id of the open database
        /// </summary>
        public static readonly string HomeIdToken = DecodeString("", "\u0081´±:µ`c7\u0007bGò");
    }
}
