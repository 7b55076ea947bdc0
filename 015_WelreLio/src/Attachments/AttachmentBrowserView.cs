/*
 * Hosts a web view for an attachment under an optional top bar with back, forward and reload
 * buttons, a draggable icon and an editable URL field. Load must run before anything that touches
 * the web view: it tears down any earlier web view, creates and wraps a new one, resolves the URL
 * and navigates. The web view's Navigated and LoadFinished events are passed to the UI thread,
 * where they refresh the URL field, the button states and the site icon. LayoutChildren places the
 * two children by hand from the canvas bounds, and the icon comes from a per-host cache or a
 * background download.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xwt;

namespace WelreLio.Attachments {
    public class AttachmentBrowserView : Canvas {
        private const int IconSize = 20;
        private HBox topBar;
        private IAttachmentWebView webView;
        private Widget webViewWidget;
        private WebBrowserButton backButton;
        private WebBrowserButton forwardButton;
        private Canvas dragIconCanvas;
        private ImageView dragIconView;
        private TextEntry urlEntry;

        private static WebBrowserButton CreateButton(string iconResource, string tooltip) {
            return new WebBrowserButton(iconResource, null) {
                TooltipText = Localizer.GetText(tooltip, 0, false),
                WidthRequest = 24,
                HeightRequest = 24,
                VerticalPlacement = WidgetPlacement.Center
            };
        }

        /// <summary>
        /// Fallback icon, loaded once per instance at 20 pixels; it is shown on every Load and
        /// whenever a cached site icon fails to load.
        /// </summary>
        private Xwt.Drawing.Image defaultIcon = Xwt.Drawing.Image.FromResource(Unscramble("$\u001F\u001BÇþòóÏ\u0086ëÓÎ¯¿½©Î®\u0083\u0094\u009Bax<XDCoAH\")95:\u0008\u0019Z,çë¾çðÂ", "")).WithSize(20);

        /// <summary>
        /// Builds only the top bar; the web view is created later by Load, so the button handlers
        /// assume Load has already run.
        /// </summary>
        public AttachmentBrowserView() {
            topBar = new HBox { Margin = 10, Spacing = 0, BackgroundColor = BrowserColors.BarBackground, HeightRequest = 28 };
            // Back button
            backButton = CreateButton(BackIconResource, Unscramble("ºrhyfyQ\u0004sY\\-", ""));
            backButton.MarginLeft = 2;
            backButton.Clicked += (sender, e) => {
                webView.GoBack();
            };
            topBar.PackStart(backButton);
            // Forward button
            forwardButton = CreateButton(ForwardIconResource, Unscramble("", "cP\u0095J\u000EF£"));
            forwardButton.Clicked += (sender, e) => {
                webView.GoForward();
            };
            topBar.PackStart(forwardButton);
            // Reload button
            WebBrowserButton reloadButton = CreateButton(ReloadIconResource, Unscramble("", "Uy\u0004Ó:¨|\u009E"));
            reloadButton.Clicked += (sender, e) => {
                webView.Reload();
            };
            topBar.PackStart(reloadButton);
            HBox urlFrame = new HBox { BackgroundColor = BrowserColors.UrlFrame, VerticalPlacement = WidgetPlacement.Center };
            topBar.PackStart(urlFrame, true);
            HBox urlInner = new HBox { Margin = 1, BackgroundColor = BrowserColors.UrlBackground };
            urlFrame.PackStart(urlInner, true);
            dragIconCanvas = new Canvas { WidthRequest = 20, HeightRequest = 20, MarginLeft = 2, MarginTop = 2, MarginBottom = 2, MarginRight = 0 };
            dragIconView = new ImageView(defaultIcon);
            dragIconCanvas.AddChild(dragIconView);
            // Marking the press as handled keeps it from going further; a drag starts only when
            // the web view has a URL, and it carries that URL string as its data.
            dragIconCanvas.ButtonPressed += (sender, e) => {
                e.Handled = true;
                if (webView.Url != null) {
                    var dragOperation = dragIconCanvas.CreateDragOperation();
                    dragOperation.Data.AddValue(webView.Url);
                    // Half the image size centres the drag image on the pointer, so a 20-pixel
                    // icon gets the offset 10, 10.
                    dragOperation.SetDragImage(dragIconView.Image, dragIconView.Image.Width / 2, dragIconView.Image.Height / 2);
                    dragOperation.AllowedActions = DragDropAction.Default | DragDropAction.Move | DragDropAction.Link;
                    dragOperation.Start();
                }
            };
            urlInner.PackStart(dragIconCanvas);
            urlEntry = new NativeEntry { ShowFrame = false, VerticalPlacement = WidgetPlacement.Center, MarginRight = 4 };
            // On Return or keypad Enter a text that parses as a URL becomes the new address; any
            // other text is replaced by the current web view URL.
            urlEntry.KeyReleased += (sender, e) => {
                if ((e.Key == Key.Return) || (e.Key == Key.NumPadEnter)) {
                    var uri = TryParseUrl(urlEntry.Text);
                    if (uri != null) {
                        webView.Url = uri.AbsoluteUri;
                        return;
                    }
                    urlEntry.Text = webView.Url;
                }
            };
            // Selection of the whole text is put off by 150 ms through UiTimer rather than done
            // inside the focus event.
            urlEntry.GotFocus += (sender, e) => {
                UiTimer.Schedule(150, () => {
                    urlEntry.SelectionStart = 0;
                    urlEntry.SelectionLength = urlEntry.Text.Length;
                    return false;
                });
            };
            urlInner.MarginRight = 2;
            urlInner.PackStart(urlEntry, true);
            AddChild(topBar);
        }

        /// <summary>
        /// The web view is closed and its wrapper removed before the base canvas is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            DisposeWebView();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Must run on the UI thread, since it changes widgets directly; each call replaces the
        /// earlier web view instead of reusing it.
        /// </summary>
        public void Load(string url, bool showTopBar, AttachmentRequest request) {
            // A value that is neither a web URL nor an existing file has its protocol stripped,
            // and the URL field shows this form.
            if (!WelreLio.Core.UrlUtils.IsWebUrl(url, false) && !File.Exists(url)) {
                url = WelreLio.Core.UrlUtils.RemoveProtocol(url);
            }
            if (urlEntry != null) urlEntry.Text = url;
            topBar.Visible = showTopBar;
            dragIconView.Image = defaultIcon.WithSize(20);
            // and remove the last browser window if existing:
            DisposeWebView();
            // The new web view is wrapped as a toolkit widget and added as a child; LayoutChildren
            // then gives it the space under the top bar.
            webView = Desktop.WebViewFactory.Create(request, null);
            webViewWidget = Toolkit.CurrentEngine.WrapWidget(webView, NativeWidgetSizing.External, true);
            AddChild(webViewWidget);
            webView.Navigated += (sender, e) => {
                Application.Invoke(() => {
                    // The event may arrive after DisposeWebView has cleared the field, so a null
                    // web view ends the handler.
                    if (webView == null) return;
                    UpdateNavigationState();
                }, true);
            };
            webView.LoadFinished += (sender, e) => {
                Application.Invoke(() => {
                    if (webView == null) return;
                    UpdateNavigationState();
                    if (topBar.Visible) UpdateFavIcon(true);
                }, true);
            };
            // An existing local path gets a fixed scheme prefix before token resolution, so a file
            // can be navigated like a URL.
            if (File.Exists(url))
                url = Unscramble("CE__{g`", "´µÐé\u0091Ù[Ì¾BÀ55k") + url;
            url = ResolveUrlTokens(url);
            // If setting the URL throws, one retry is made with the protocol removed, but only
            // when removing it changes the string; a second failure is not caught.
            try {
                webView.Url = url;
            } catch (Exception) {
                if (WelreLio.Core.UrlUtils.RemoveProtocol(url) != url) {
                    url = WelreLio.Core.UrlUtils.RemoveProtocol(url);
                    webView.Url = url;
                }
            }
            if (showTopBar) {
                UpdateFavIcon(true);
            }
            LayoutChildren();
        }

        /// <summary>
        /// Placeholders are replaced only when the normalized host equals a fixed name, compared
        /// case-insensitively, and a brain is open; any other URL comes back unchanged.
        /// </summary>
        private string ResolveUrlTokens(string url) {
            if (WelreLio.Core.UrlUtils.NormalizeHost(WelreLio.Core.UrlUtils.GetHost(url)).Equals(
                    Unscramble("hKOSJ^/#z8\r\u0004", "þ\rKÄ7"), StringComparison.InvariantCultureIgnoreCase) &&
                    DesktopState.CurrentBrain != null) {
                Guid? thoughtId = DesktopState.Selection.ActiveThoughtId;
                // With no active thought the replacement value is null, and string.Replace then
                // removes the placeholder instead of filling it in.
                url = url.Replace(
                    ThoughtIdPlaceholder,
                    thoughtId.HasValue ? WelreLio.Core.GuidEncoding.Encode(thoughtId.GetValueOrDefault()) : null);
                url = url.Replace(
                    BrainIdPlaceholder,
                    WelreLio.Core.GuidEncoding.Encode(DesktopState.CurrentBrain.Header.Id));
            }
            return url;
        }

        protected override void OnBoundsChanged() {
            LayoutChildren();
        }

        /// <summary>
        /// With a 500-pixel-high canvas and a visible bar, the bar gets rows 0 to 28 and the web
        /// view gets 28 to 500; with the bar hidden the web view fills the whole canvas.
        /// </summary>
        public void LayoutChildren() {
            var bounds = this.Bounds;
            if (topBar.Visible) {
                bounds.Height = topBar.HeightRequest;
                this.SetChildBounds(topBar, bounds);
                bounds.Top = bounds.Bottom;
                bounds.Bottom = this.Bounds.Bottom;
            }
            if (webViewWidget != null) this.SetChildBounds(webViewWidget, bounds);
        }

        /// <summary>
        /// Reads the web view without a null check, so it relies on Load having run and
        /// DisposeWebView not having run since.
        /// </summary>
        public void UpdateNavigationState() {
            urlEntry.Text = webView.Url;
            backButton.Sensitive = webView.CanGoBack;
            forwardButton.Sensitive = webView.CanGoForward;
        }

        /// <summary>
        /// Reverses a character-wise XOR: the first four key characters are summed into a seed, and
        /// character i is XORed with (seed + 7 * i) % 255.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++) {
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// An absolute parse is tried first, then a second try with a fixed prefix added in front
        /// of the text; null comes back when both fail.
        /// </summary>
        public Uri TryParseUrl(string text) {
            Uri uriResult = null;
            // Try create URL from string
            if (!Uri.TryCreate(text, UriKind.Absolute, out uriResult)) {
                Uri.TryCreate(
                    Unscramble("XCJ5v|u", ",%¯/g-Ï\u0007ÜÚTöÀ") + text, UriKind.Absolute, out uriResult);
            }
            return uriResult;
        }

        /// <summary>
        /// A null host, for example when no page is loaded, leaves the current icon in place.
        /// </summary>
        public void UpdateFavIcon(bool allowDownload = true) {
            if (webView == null) return;
            WelreLio.Sys.Storage.ICoreBlobStore blobStore = Desktop.Services.Get<WelreLio.Sys.Storage.ICoreBlobStore>();
            string host = WelreLio.Core.UrlUtils.GetHost(webView.Url);
            if (host == null) return;
            string iconPath = Desktop.FavIconCache.GetCachedIconPath(host);
            if (File.Exists(iconPath)) {
                // A cached icon that fails to load is removed from the blob store under the host
                // key, and the fallback icon stays shown.
                if (!TryLoadFavIcon(iconPath)) {
                    blobStore.DeleteBlob(host);
                    return;
                }
            } else {
                // With no cached icon the alternate path is checked; only when it is missing too
                // is a download started.
                iconPath = Desktop.FavIconCache.GetAlternateIconPath(host);
                if (!File.Exists(iconPath)) {
                    if (allowDownload) {
                        // The download runs on a worker thread, and the retry goes back to the UI
                        // thread with downloads turned off, so each chain starts at most one
                        // download.
                        WelreLio.Core.TaskLogging.EnableExceptionLogging(Task.Run(() => {
                            Desktop.Services.Get<WelreLio.Services.IFavIconService>().DownloadFavIcon(host, null);
                            Application.Invoke(() => {
                                UpdateFavIcon(false);
                            }, true);
                        }));
                    }
                }
            }
        }

        public bool TryLoadFavIcon(string iconPath) {
            try {
                dragIconView.Image = Desktop.ImageLoader.LoadFromFile(iconPath, -1, -1).WithSize(20);
                return true;
            } catch (Exception ex) {
                Logger.Warn(WelreLio.Core.Logging.LogFormat.Format(Unscramble("", "ô\tÊ\u0014PáâUW\u008Asì\u0081U\u0089u°Ú"), new object[] { iconPath, ex.Message }), 276);
                dragIconView.Image = defaultIcon.WithSize(20);
                return false;
            }
        }

        /// <summary>
        /// Each field is nulled after cleanup, so a second call does nothing; the widget is removed
        /// only while it is still a child of this canvas.
        /// </summary>
        public void DisposeWebView() {
            if (webView != null) {
                webView.Close();
                webView = null;
            }
            if (webViewWidget != null) {
                if (Children.ToList().Contains(webViewWidget)) {
                    RemoveChild(webViewWidget);
                }
                webViewWidget.Dispose();
                webViewWidget = null;
            }
        }

        /// <summary>
        /// Null until Load has created a web view and again after DisposeWebView.
        /// </summary>
        public string CurrentUrl {
            get {
                if (webView != null) return webView.Url;
                return null;
            }
        }

        public bool IsTopBarVisible {
            get { return topBar.Visible; }
        }

        /// <summary>
        /// Static readonly fields are set before any instance is built, so the constructor can
        /// already use the icon resource names below.
        /// </summary>
        private static readonly WelreLio.Core.Logging.ILogger Logger = WelreLio.Core.Logging.LogManager.GetLogger(Unscramble("¸\u009B\u009F@{q~p\u000BhVI*< &s&\u0019\u0013\u0010îÐë÷ÞÑÅÆËÚ´", "ëR\r¡\u0019Z@"));
        private static readonly string BackIconResource = Unscramble("\u0089\u008C\u008E°\u008B`aa8YAXYM/7`\u001C1\u0002\r\u0014\u000BQÄÿûìÑÌÂãÑª\u00A0±»\u0093Æ\u00AD\u0097\u009En\"ctF", "");
        private static readonly string ForwardIconResource = Unscramble("", "\u001CKwÔ;^HGÙ¶");
        private static readonly string ExtraIconResource = Unscramble("\u001B>8&\u0019\u0013\u0010î©ÊðïÈÞÞÈ\u0091\u008F\u00A0µ¼\u0087\u009AÞµ\u008Cizg~P}_XR'-!t.\u0018\n\u0018Sôåõ", "");
        private static readonly string ReloadIconResource = Unscramble("Sfp^QKXV\u0011\u0002('0\u0016\u0006\0Y7èíôÿÒ\u0086íÄÒ³¸·«´\u0088\u0081\u0099\u009Eey<KEKATXm:??", "÷×\u0097\u009F·");
        public static readonly string ThoughtIdPlaceholder = Unscramble("", "");
        public static readonly string BrainIdPlaceholder = Unscramble("", "Ï=ÄÜý3¢W\u009Fq´©\u0081ó");
    }
}
