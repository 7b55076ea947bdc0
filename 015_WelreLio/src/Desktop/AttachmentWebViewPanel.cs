/*
 * Hosts a native web view below an optional toolbar and loads URLs, local files or blob store
 * items into it. A second class turns a calendar event into HTML. The constructor builds the
 * toolbar once. Each Load call replaces the web view, normalizes the address, fills in
 * placeholders and routes the view's navigation events back onto the UI thread. UpdateLayout
 * splits the canvas between toolbar and view whenever its bounds change. LoadThumbnail fills the
 * drag handle with a small preview, downloading the blob in the background if needed. Load must
 * run before the toolbar controls are used, because their handlers dereference the current web
 * view.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using Xwt;
using Xwt.Drawing;

using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Core;
using WelreLio.Core.BlobStore;
using WelreLio.Core.Calendar;
using WelreLio.Client;

namespace WelreLio.Desktop {
    /// <summary>
    /// The canvas places its children by hand in UpdateLayout. It owns the web view and its wrapper
    /// widget and releases both on Dispose.
    /// </summary>
    public class AttachmentWebViewPanel : Canvas {

        #region Logger

        /// <summary>
        /// Shared by all instances and used only to warn when a thumbnail image cannot be loaded.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger (DecodeString("QdvXSIFX\u0013\0.!2\u0014\u0008\u001E[>ñëøöÈÃÏöÉ\u00AD¾£²¬", "c\u0014=P\u0003º"));

        #endregion

        #region Fields

        /// <summary>
        /// Side length in pixels of the drag handle and of every image shown in it; the default
        /// icon and all thumbnails are resized to it.
        /// </summary>
        private const int IconSize = 20;

        private static readonly string BackIconName = DecodeString("", "^¤³Þ\u0090ü");
        private static readonly string ForwardIconName = DecodeString("", "");
        private static readonly string ExtraIconName = DecodeString("©miQh@AA\u0018y!89-\u000F\u0017@<\u0011âíôë±äßÛÌ±¬¢\u0083±\u008A\u0080\u0091\u009Bp'_g{K\u0002CT&", "\u00A0Xx\u008Cv\u001DHð");
        private static readonly string ReloadIconName = DecodeString("\u0082µ\u0081©\u0080\u0098hf!RxW@FV0i\u00078=\u0004\u000F\u0002V=ôâãèÇÛäØÑ©®²¨Ïº\u008A\u009A\u0092dh=jOO", "\u0098¢t'_\u0089\u001BR*");
        /// <summary>
        /// Tokens that ResolveUrl replaces with the active thought id and the current brain id,
        /// both formatted by GuidHelper.ToUrlString.
        /// </summary>
        public static readonly string ThoughtIdPlaceholder = DecodeString("", "Öh\u0005þú4üD");
        public static readonly string BrainIdPlaceholder = DecodeString("", "ÖM\u001B\u000FÄË\\Ëî\u008D!\u0008\u00AD");

        private HBox toolbar;

        /// <summary>
        /// Null before the first Load and after DestroyWebView, which the navigation event handlers
        /// check for.
        /// </summary>
        private IAttachmentWebView webView;

        /// <summary>
        /// Toolkit wrapper around webView that is actually added to the canvas; it is created and
        /// destroyed together with the view.
        /// </summary>
        private Widget webViewWidget;

        private IconButton backButton;
        private IconButton forwardButton;
        private Canvas dragHandle;
        private ImageView thumbnailView;
        private TextEntry urlEntry;

        #endregion

        #region Constructor

        public AttachmentWebViewPanel() {
            #region Init Commands UI

            // HeightRequest also serves as the toolbar's height in UpdateLayout.
            toolbar = new HBox {
                Margin = 10,
                Spacing = 0,
                BackgroundColor = ThemeColors.ToolbarBackground,
                HeightRequest = 28
            };

            // Back and forward are kept in fields so UpdateNavigationState can enable them from
            // the view's history; reload is never disabled.
            backButton = CreateButton (BackIconName, DecodeString("ËâøéÖÉÁ\u0094\u0083©¬½", "\u0094Z\u001C~")); {

                backButton.MarginLeft = 2;

                backButton.Clicked += (sender, e) => {

                    webView.GoBack ();
                };
            }

            toolbar.PackStart (backButton);

            forwardButton = CreateButton (ForwardIconName, DecodeString("", "¥¼7¸\u009F~IÞñÕÊÞ")); {

                forwardButton.Clicked += (sender, e) => {

                    webView.GoForward ();
                };
            }

            toolbar.PackStart (forwardButton);

            IconButton reloadButton = CreateButton (ReloadIconName, DecodeString("·\u008Ek|a|R\t|PZ1/\"0", "")); {

                reloadButton.Clicked += (sender, e) => {

                    webView.Reload ();
                };
            }

            toolbar.PackStart (reloadButton);

            var urlBorder = new HBox {
                BackgroundColor = ThemeColors.UrlBoxBorder,
                VerticalPlacement = WidgetPlacement.Fill
            };

            toolbar.PackStart (urlBorder, true);

            var urlBox = new HBox {
                Margin = 1,
                BackgroundColor = ThemeColors.UrlBoxBackground
            };

            urlBorder.PackStart (urlBox, true);

            dragHandle = new Canvas {
                WidthRequest = IconSize,
                HeightRequest = IconSize,
                MarginLeft = 2,
                MarginTop = 2,
                MarginBottom = 2,
                MarginRight = 0
            };

            // defaultIcon has a field initializer, so it is already set when the constructor body
            // reaches this line.
            thumbnailView = new ImageView (defaultIcon);

            dragHandle.AddChild (thumbnailView);

            // The press is always marked handled. A drag starts only when the view has an address,
            // carries that address, and allows copy, move or link.
            dragHandle.ButtonPressed += (sender, e) => {

                e.Handled = true;

                if (webView.Url != null) {

                    var dragOperation = dragHandle.CreateDragOperation ();

                    dragOperation.Data.AddValue (webView.Url);

                    // The hotspot is the image centre, so a 20 by 20 thumbnail is held at 10, 10.
                    dragOperation.SetDragImage (thumbnailView.Image, (double)thumbnailView.Image.Width / 2, (double)thumbnailView.Image.Height / 2);

                    dragOperation.AllowedActions = DragDropAction.Copy | DragDropAction.Move | DragDropAction.Link;
                    dragOperation.Start ();
                }
            };

            urlBox.PackStart (dragHandle);

            urlEntry = new UrlTextEntry () {
                ShowFrame = false,
                VerticalPlacement = WidgetPlacement.Center,
                MarginRight = 4
            };

            // Enter navigates to the parsed address. Text that fails to parse even with the
            // fallback prefix is replaced by the view's current address.
            urlEntry.KeyReleased += (sender, e) => {

                // Enter
                if (e.Key == Key.Return || e.Key == Key.NumPadEnter) {

                    var uri = ParseUri (urlEntry.Text);

                    if (uri != null) {

                        webView.Url = uri.AbsoluteUri;
                    }
                    else {

                        urlEntry.Text = webView.Url;
                    }
                }
            };

            urlEntry.GotFocus += (sender, e) => {

                // The select-all runs once, 150 ms after focus arrives, rather than inside the
                // focus handler; returning false stops the timer from repeating.
                UiTimer.Timeout (150, () => {

                    // Highlight full URL
                    urlEntry.SelectionStart = 0;
                    urlEntry.SelectionLength = urlEntry.Text.Length;

                    return false;
                });
            };

            urlBox.MarginRight = 2;

            urlBox.PackStart (urlEntry, true);

            #endregion

            AddChild (toolbar);
        }


        /// <summary>
        /// Builds a 24 by 24 icon button whose tooltip text is passed through the localizer.
        /// </summary>
        private static IconButton CreateButton (string iconName, string tooltip) {

            return new IconButton (iconName) {
                TooltipText = Localizer.GetText (tooltip, 0, false),
                WidthRequest = 24,
                HeightRequest = 24,
                VerticalPlacement = WidgetPlacement.Center
            };
        }

        /// <summary>
        /// Tears down the web view and its wrapper before the base canvas is disposed.
        /// </summary>
        protected override void Dispose (bool disposing) {

            DestroyWebView ();
            
            base.Dispose (disposing);
        }

        #endregion

        #region Methods

        private Xwt.Drawing.Image defaultIcon = Image.FromResource (DecodeString("", "jFgy\u0017Ñ"))
                                                .WithSize (IconSize);
                        
        /// <summary>
        /// Shows url in a fresh web view, in this order: map bare names to the blob store, show the
        /// address, set toolbar visibility, reset the thumbnail, replace the old view, hook its
        /// events, prefix existing files, fill placeholders, navigate with one fallback, then fetch
        /// the thumbnail and lay out.
        /// </summary>
        public void Load (string url, bool showToolbar, WebViewKind kind) {

            // Prepend .BlobStore folder if string is not a URL and is not an absolute path
            if (
                !UrlHelper.IsUrl (url, false) &&
                !File.Exists (url)
            ) {
                url = UrlHelper.ToBlobStorePath (url);
            }


            if (urlEntry != null) {
                urlEntry.Text = url;
            }


            toolbar.Visible = showToolbar;
            // Resets the handle to the default icon so an earlier thumbnail does not stay while
            // the new address loads.
            thumbnailView.Image = defaultIcon.WithSize (IconSize);


            // The old view is removed before the new one is created, so only one wrapper is ever a
            // child of the canvas.
            DestroyWebView ();

            webView = AppServices.WebViews.Create (kind, null);

            webViewWidget = Toolkit.CurrentEngine.WrapWidget (
                    webView, 
                    NativeWidgetSizing.External
                );

            AddChild (webViewWidget);

            // Both handlers marshal onto the UI thread and return early if the panel's view field
            // has been cleared in the meantime.
            webView.Navigated += (sender, e) => {

                Xwt.Application.Invoke (() => {

                    if (webView == null) return;

                    UpdateNavigationState ();

                }, true);
            };

            webView.Loaded += (sender, e) => {

                Xwt.Application.Invoke (() => {

                    if (webView == null) return;

                    UpdateNavigationState ();

                    if (toolbar.Visible) {
                        LoadThumbnail ();
                    }

                }, true);
            };


            // Pre .BlobStore folder existed. '/' is not allowed in file names, so two slashes means absolute path.
            if (File.Exists (url)) {

                url = DecodeString("®¦º¸ÞÄÝ", "") + url;
            }


            url = ResolveUrl (url);
                        
            // If navigation throws, one retry uses the blob store path. When that path equals url,
            // the exception is dropped without a retry. A failure in the retry propagates to the
            // caller.
            try {
                webView.Url = url;
            } catch (Exception) {

                // Recalculate the file system access if the first try failed
                if (UrlHelper.ToBlobStorePath (url) != url) {
                    // Second try
                    url = UrlHelper.ToBlobStorePath (url);

                    webView.Url = url;
                }
            }


            if (showToolbar) {
                LoadThumbnail ();
            }

            
            UpdateLayout ();
        }

        /// <summary>
        /// Placeholders are replaced only for URLs whose file extension matches a fixed value and
        /// only while a brain is open; other URLs come back unchanged. With no active thought,
        /// Replace with a null value removes the thought placeholder entirely.
        /// </summary>
        private string ResolveUrl (string url) {

            if (
                UrlHelper.GetExtension (UrlHelper.GetFileName (url)).Equals (DecodeString("", ""), StringComparison.InvariantCultureIgnoreCase)
                && AppState.CurrentBrain != null
            ) {
                Guid? activeThoughtId = AppState.Selection.ActiveThoughtId;
                url = url.Replace (ThoughtIdPlaceholder, activeThoughtId.HasValue ? GuidHelper.ToUrlString (activeThoughtId.Value) : null);
                // The cast assumes the current brain is a BrainSession and throws otherwise.
                url = url.Replace (BrainIdPlaceholder, GuidHelper.ToUrlString (((BrainSession)AppState.CurrentBrain).Brain.Id));
            }

            return url;
        }

        /// <summary>
        /// Children are placed by hand, so every bounds change must rerun the layout.
        /// </summary>
        protected override void OnBoundsChanged () {

            UpdateLayout ();
        }

        #region Local Helpers

        /// <summary>
        /// XORs each character with (s + 7i) mod 255, where s is the sum of the key's first four
        /// characters cast to char; the key needs at least four characters. For example, if those
        /// four sum to 100, index 0 is XORed with 100 and index 1 with 107. Applying it twice with
        /// the same key returns the input.
        /// </summary>
        private static string DecodeString (string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] sb = text.ToCharArray ();

            for (int i = 0; i < sb.Length; i++) {
                sb[i] = (char)(sb[i] ^ ((seed + i * 7) % 255));
            }

            return new string (sb);
        }

        /// <summary>
        /// The toolbar gets a strip at the top as tall as its HeightRequest and the web view gets
        /// the rest; with the toolbar hidden, the view fills the whole bounds.
        /// </summary>
        public void UpdateLayout () {

            var bounds = base.Bounds;

            if (toolbar.Visible) {

                bounds.Height = toolbar.HeightRequest; // Update Height after toggling group visibility
                LayoutHelper.PlaceChild (this, toolbar, bounds);
                // The rectangle now starts at the toolbar's lower edge and is stretched back to
                // the canvas bottom. For bounds 0 to 500, the toolbar takes 0 to 28 and the view
                // 28 to 500.
                bounds.Top = bounds.Bottom;
                bounds.Bottom = base.Bounds.Bottom; // We want to set the heightrequested childs to their height and the rest until the bottom of the canvas available
            }

            if (webViewWidget != null) {

                LayoutHelper.PlaceChild (this, webViewWidget, bounds);
            }
        }

        /// <summary>
        /// Mirrors the view's address and history into the URL entry and the back and forward
        /// buttons; requires a live web view.
        /// </summary>
        public void UpdateNavigationState () {

            urlEntry.Text = webView.Url;

            backButton.Sensitive = webView.CanGoBack;
            forwardButton.Sensitive = webView.CanGoForward;
        }

        /// <summary>
        /// Returns the text as an absolute URI, or retries once with a fixed prefix prepended, or
        /// returns null when both attempts fail.
        /// </summary>
        public System.Uri ParseUri (string text) {

            Uri uri = null;

            if (!Uri.TryCreate (text, UriKind.Absolute, out uri)) {

                Uri.TryCreate (DecodeString("", "\u0087i\\¶ôRÌW@e") + text, UriKind.Absolute, out uri);
            }

            return uri;
        }

        /// <summary>
        /// There are three cases. A stored thumbnail is shown, or invalidated if it cannot be
        /// decoded. A cached blob without a thumbnail stops here. Otherwise the blob is downloaded
        /// in the background and the method runs again on the UI thread with allowDownload false,
        /// so each call starts at most one download.
        /// </summary>
        public void LoadThumbnail (bool allowDownload = true) {

            if (webView == null) return;

            var blobStore = AppServices.Container.Get<ICoreBlobStore> ();

            var fileName = UrlHelper.GetFileName (webView.Url);
            // Addresses without a file name have no thumbnail to look up.
            if (fileName == null) return;

            var thumbnailPath = AppServices.BlobPaths.GetThumbnailPath (fileName);


            if (File.Exists (thumbnailPath)) {

                if (!TryShowThumbnail (thumbnailPath)) { // Corrupted file
                    blobStore.InvalidateThumbnail (fileName);
                }
            }
            else {

                thumbnailPath = AppServices.BlobPaths.GetCachePath (fileName);
                if (File.Exists (thumbnailPath)) return;


                if (allowDownload) {

                    // The download runs on a thread-pool task whose exceptions go to TaskHelper's
                    // logging; the follow-up is posted back to the UI thread because it touches
                    // widgets.
                    TaskHelper.EnableExceptionLogging (Task.Run (() => {

                        AppServices.Container.Get<IBlobDownloader> ().Download (fileName, null);

                        Xwt.Application.Invoke (() => {

                            LoadThumbnail (false);
                        }, true);
                    }));
                }
            }
        }

        /// <summary>
        /// Loads the image at its own size, then scales it to IconSize. On any failure it logs the
        /// path and message, restores the default icon and returns false.
        /// </summary>
        public bool TryShowThumbnail (string path) {

            try {

                thumbnailView.Image = AppServices.Images.Load (path, -1, -1)
                                                .WithSize (IconSize);

                return true;
            }
            catch (Exception ex) {

                Logger.Warn (LogText.Format (DecodeString("", "¹iVÇ\u0007»U¢tÚF%3"), path, ex.Message));

                thumbnailView.Image = defaultIcon.WithSize (IconSize);
                return false;
            }
        }

        /// <summary>
        /// Each part is released only if present, so calls after the first do nothing. The widget
        /// is removed from the canvas only while it is still a child, then disposed.
        /// </summary>
        public void DestroyWebView () {

            if (webView != null) {

                webView.Destroy ();
                webView = null;
            }

            if (webViewWidget != null) {

                if (Children.ToList ().Contains (webViewWidget)) {
                    RemoveChild (webViewWidget);
                }
                webViewWidget.Dispose ();

                webViewWidget = null;
            }
        }

        #endregion
        #endregion

        #region Properties

        /// <summary>
        /// Null whenever no web view exists, such as before Load or after DestroyWebView.
        /// </summary>
        public string Url {

            get { 

                if (webView != null) {
                    return webView.Url;
                }

                return null;
            }    
        }

        public bool IsToolbarVisible {

            get {

                return toolbar.Visible;
            }
        }
        #endregion
    }


    internal static class CalendarEventExtensions {

        #region Methods

        /// <summary>
        /// Builds an HTML fragment from the encoded summary and formatted date range, then adds
        /// location and description only when non-empty, each followed by fixed markup.
        /// </summary>
        public static string ToHtml (this CalendarEvent calendarEvent) {

            var sb = new System.Text.StringBuilder ();

            sb.Append (DecodeString("âè", "LP.ö¦Íº\u0089¤") + Ixlerio.Web.HtmlUtility.Encode (calendarEvent.Summary, false) + DecodeString("0", "4èt¨þ\u0087ê»"));
            sb.Append (DecodeString("", "\u008B]õLªkgk\u0088j") + Ixlerio.Web.HtmlUtility.Encode (WelreLio.Client.Formatting.DateFormatter.FormatRange (calendarEvent.LocalStartDateTime, calendarEvent.LocalEndDateTime, calendarEvent.IsAllDay, true, true, false), false) + DecodeString("Í", "kóÇ\u00A0xzB?C"));

            if (!string.IsNullOrEmpty (calendarEvent.Location)) {

                sb.Append (Ixlerio.Web.HtmlUtility.Encode (calendarEvent.Location, false) + DecodeString("áø", "/\u0012èÁR\t±{\u0090ç"));
            }

            if (!string.IsNullOrEmpty (calendarEvent.Description)) {

                sb.Append (Ixlerio.Web.HtmlUtility.Encode (calendarEvent.Description, false) + DecodeString("ì", "¸vnI\u0013\u008Dz\\"));
            }

            return sb.ToString ();
        }

        /// <summary>
        /// Same algorithm as the panel's copy, which is private and so unreachable from this class.
        /// </summary>
        static string DecodeString(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] sb = text.ToCharArray();

            for (int i = 0; i < sb.Length; i++) {
                sb[i] = (char)(sb[i] ^ ((seed + i * 7) % 255));
            }

            return new string(sb);
        }
        #endregion
    }
}
